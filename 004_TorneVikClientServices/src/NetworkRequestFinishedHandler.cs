/*
 * Handler type receiving the arguments of a finished network request.
 */
namespace TorneVik.Client.Services
{
    public delegate void NetworkRequestFinishedHandler(NetworkRequestFinishedEventArgs args);
}
