/*
 * Contract for a reward pairing a commodity key with an integer quantity.
 */
namespace TorneVik.Common
{
  public interface ICommodityReward
  {
    string CommodityKey { get; set; }
    int Quantity { get; set; }
  }
}
