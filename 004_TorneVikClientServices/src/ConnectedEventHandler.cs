/*
 * Declares a handler type that receives only the sending object.
 */
namespace TorneVik.Client.Services
{
    delegate void ConnectedEventHandler(object sender);
}
