/*
 * String constants for commodity category keys, so callers compare keys against one shared
 * spelling rather than repeated literals.
 */
namespace TorneVik.Common
{
  public static class CategoryKeys
  {
    public const string IAPCurrency = "IAPCurrency";
    public const string Coins = "Coins";
    public const string PowerUps = "PowerUps";
    public const string Advertisements = "Advertisements";
    public const string Achievements = "Achievements";
    public const string MachineUnlocks = "MachineUnlocks";
    public const string MachineUnlockKeys = "MachineUnlockKeys";
    public const string Tournaments = "Tournaments";
    public const string Energy = "Energy";
    public const string Themes = "Themes";
    public const string Scratchers = "Scratchers";
    public const string EventCurrency = "EventCurrency";
    public const string VanityDice = "VanityDice";
    public const string DiamondDice = "DiamondDice";
    public const string VanityFrames = "VanityFrames";
    /// <summary>
    /// The constant's name is singular but its value ends in 's', so code matching on the raw
    /// string must use RedemptionTokens.
    /// </summary>
    public const string RedemptionToken = "RedemptionTokens";
  }
}
