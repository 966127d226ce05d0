/*
 * Contract for objects carrying a settable user id for feature checks.
 */
namespace TorneVik.Common
{
  public interface IShouldBeFeatureChecked
  {
    int UserId { get; set; }
  }
}
