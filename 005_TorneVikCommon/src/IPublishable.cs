/*
 * Contract for objects that supply a string id used for publishing.
 */
namespace TorneVik.Common
{
  public interface IPublishable
  {
    string GetPublishableId();
  }
}
