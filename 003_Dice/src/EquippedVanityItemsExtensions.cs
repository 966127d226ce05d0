/*
 * Extension methods that read the equipped commodity key for the dice or frame domain, falling
 * back to that domain's classic key.
 */
using TorneVik.Common;

/// <summary>
/// The equipped item of each vanity domain; an empty domain means the classic item.
/// </summary>
public static class EquippedVanityItemsExtensions
{
    public static string GetCommodityKeyForVanityDice(this EquippedVanityItems items)
    {
        return GetCommodityKey(items, VanityItemManager.VanityDiceDomain, VanityItemManager.ClassicVanityDiceCommodityKey);
    }

    public static string GetCommodityKeyForVanityFrame(this EquippedVanityItems items)
    {
        return GetCommodityKey(items, VanityItemManager.VanityFrameDomain, VanityItemManager.ClassicVanityFrameCommodityKey);
    }

    private static string GetCommodityKey(EquippedVanityItems items, string domain, string classicKey)
    {
        string key;
        // Null items, a null map, a missing domain or an empty key all give the classic key.
        if (items != null && items.Items != null && items.Items.TryGetValue(domain, out key) && !string.IsNullOrEmpty(key))
        {
            return key;
        }
        return classicKey;
    }
}
