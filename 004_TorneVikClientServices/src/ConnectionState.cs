/*
 * The states a connection moves through, including waiting before reconnecting.
 */
namespace TorneVik.Client.Services
{
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        WaitingToReconnect
    }
}
