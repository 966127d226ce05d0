/*
 * Handler type receiving the sender and its new ConnectionState.
 */
namespace TorneVik.Client.Services
{
    delegate void ConnectionStateChangedEventHandler(object sender, ConnectionState state);
}
