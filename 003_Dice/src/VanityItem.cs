/*
 * Models a vanity die or frame, identified by its commodity key. Instances come either from
 * commodity DTOs or from inventory entries. Inventory entries prefer the commodity manifest's data
 * and fall back to the inventory's own name. Equality and hashing use only the commodity key, so
 * items built from either source match in sets and dictionaries.
 */
using System;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class VanityItem
{
    public enum VanityItemType { VanityDice, VanityFrames }
    /// <summary>
    /// Filled on the first VanityDomain read and never reset, so later changes to CommodityKey
    /// don't change the domain.
    /// </summary>
    private VanityItemType? _domainCache;

    public VanityItem(string commodityKey)
    {
        CommodityKey = commodityKey;
    }

    public virtual string CommodityKey { get; set; }
    public virtual string CommodityName { get; set; }
    public DateTime? UnlockDate { get; set; }
    public VanityFramesMetadata VanityFramesMetadata { get; set; }
    public int? FeaturePriority { get; set; }
    public bool IsAlwaysAvailable { get; set; }

    public VanityItemType VanityDomain
    {
        get
        {
            if (_domainCache.HasValue)
            {
                return _domainCache.Value;
            }
            // A key containing "dice" in any letter case counts as a die, and any other key as a
            // frame: "Social.VanityDice" gives VanityDice, while "Social.VanityFrame.1" gives
            // VanityFrames.
            return (_domainCache = (CommodityKey.ToLower().Contains("dice") ? VanityItemType.VanityDice : VanityItemType.VanityFrames)).Value;
        }
    }

    public VanityItem WithName(string name)
    {
        CommodityName = name;
        return this;
    }

    public bool IsFacebook { get { return CommodityKey == "Social.VanityDice" || CommodityKey == "Social.VanityFrame.1"; } }

    public static VanityItem FromCommodityDto(DiceCommodityDto commodityDto)
    {
        var item = new VanityItem(commodityDto.Key);
        item.CommodityName = commodityDto.Name;
        item.FeaturePriority = commodityDto.FeaturePriority;
        
        // Frame metadata is attached only when both the name and the level are present; otherwise
        // it stays null.
        if (commodityDto.FrameName != null && commodityDto.FrameLevel.HasValue)
        {
            item.VanityFramesMetadata = new VanityFramesMetadata(commodityDto.FrameName, commodityDto.FrameLevel.Value);
        }
        
        return item;
    }

    public static VanityItem FromInventoryItem(InventoryInfo inventoryInfo)
    {
        var commodity = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest?.GetCommodity(inventoryInfo.CommodityKey);
        if (commodity != null)
        {
            var item = FromCommodityDto(commodity);
            // In both paths, the inventory entry's modified date serves as the unlock date.
            item.UnlockDate = inventoryInfo.ModifiedDate;
            return item;
        }
        return new VanityItem(inventoryInfo.CommodityKey) { CommodityName = inventoryInfo.CommodityName, UnlockDate = inventoryInfo.ModifiedDate };
    }

    public override int GetHashCode()
    {
        // Null or empty keys fall back to reference hashing.
        if (string.IsNullOrEmpty(CommodityKey))
        {
            return base.GetHashCode();
        }
        return CommodityKey.GetHashCode();
    }

    public override bool Equals(Object obj)
    {
        if (obj == null)
        {
            return false;
        }

        var p = obj as VanityItem;
        if (p == null)
        {
            return false;
        }

        return (p.CommodityKey == CommodityKey);
    }

    public bool Equals(VanityItem p)
    {
        if ((object)p == null)
        {
            return false;
        }

        return (p.CommodityKey == CommodityKey);
    }
}
