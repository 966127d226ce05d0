/*
 * String keys for commodities, equipped vanity slots and scratchers, kept as constants so every
 * caller shares one spelling of each identifier.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dice.Client.Modules.Economy
{
    public class CommodityDefinitions
    {
        public const string CommodityKeyBonusRolls = "BonusRoll";
        public const string CommodityKeyDiamonds = "DiamondDice";
        public const string CommodityKeyStars = "Stars";
        public const string EquippedVanityFrames = "VanityFrames";
        public const string EquippedVanityDice = "VanityDice";
        public const string Scratchers = "Scratchers";
        public const string UnknownScratcher = "UnknownScratcher";
        public const string CommodityKeyNoAds = "NoAds";
        public const string USPenny = "USP";
    }
}
