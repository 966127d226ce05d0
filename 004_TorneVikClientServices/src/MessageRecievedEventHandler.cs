/*
 * Handler type receiving the sender and one PusherEvent.
 */
namespace TorneVik.Client.Services
{
    delegate void MessageRecievedEventHandler(object sender, PusherEvent evt);
}
