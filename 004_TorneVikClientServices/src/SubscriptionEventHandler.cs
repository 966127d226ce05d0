/*
 * Declares another handler type that receives only the sending object.
 */
namespace TorneVik.Client.Services
{
    delegate void SubscriptionEventHandler(object sender);
}
