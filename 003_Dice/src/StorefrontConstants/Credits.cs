/*
 * Classifies commodity keys by case-sensitive substring tests. A key is a vanity die when it
 * contains VanityDice, a vanity frame when it contains .VF or VanityFrame, and a vanity item when
 * either test matches.
 */
namespace StorefrontConstants
{
    public static class Credits
    {
        public static bool IsVanityDie(string commodityKey)
        {
            return commodityKey.Contains("VanityDice");
        }

        public static bool IsVanityFrame(string commodityKey)
        {
            return commodityKey.Contains(".VF") || commodityKey.Contains("VanityFrame");
        }

        public static bool IsVanityItem(string commodityKey)
        {
            return IsVanityDie(commodityKey) || IsVanityFrame(commodityKey);
        }
    }
}
