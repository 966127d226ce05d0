/*
 * Handler type receiving the arguments of a started network request.
 */
namespace TorneVik.Client.Services
{
    public delegate void NetworkRequestStartedHandler(NetworkRequestStartedEventArgs args);
}
