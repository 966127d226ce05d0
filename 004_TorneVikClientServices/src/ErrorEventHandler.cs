/*
 * Handler type receiving the sender and a PusherException describing the failure.
 */
namespace TorneVik.Client.Services
{
    delegate void ErrorEventHandler(object sender, PusherException error);
}
