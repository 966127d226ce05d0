/*
 * Contract for a reward naming a commodity key with a decimal quantity.
 */
namespace TorneVik.Common
{
  public interface ICommodityDecimalReward
  {
    string Key { get; set; }
    decimal Quantity { get; set; }
  }
}
