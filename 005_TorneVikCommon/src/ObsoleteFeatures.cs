/*
 * Feature-name string constants; each value equals its constant's name.
 */
namespace TorneVik.Common
{
  public static class ObsoleteFeatures
  {
    public const string MsgPackPromoConfig = "MsgPackPromoConfig";

    public const string ApnsNotificationPacking = "ApnsNotificationPacking";
  }
}
