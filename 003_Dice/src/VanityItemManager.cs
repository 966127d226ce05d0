/*
 * Tracks every vanity die and frame the client knows about, which ones the player owns and which
 * are equipped, and keeps the server in step. FetchAllVanityItems rebuilds the item maps from the
 * commodity manifest, then queues an inventory request per domain and an equipped-items request.
 * It counts them, so HasFinishedLoadingItems turns true and "VanityMaps" is raised when the last
 * one returns. Fetches run on login, after the inventory loads, after equip changes, Facebook
 * sign-in and achievement claims. Lookups resolve the classic keys to shared static items and fall
 * back to them when nothing is equipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.DownloadableContent;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

/// <summary>
/// The player's vanity dice and frames: every item of each domain from the commodity manifest,
/// which of them the player owns (inventory), and which is equipped. An empty slot means the
/// classic item. Items can also be awarded by achievements.
/// </summary>
[RegisteredSingleton]
public class VanityItemManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Domain names serve as keys of the per-domain maps here and as manifest categories.
    /// </summary>
    public const string VanityDiceDomain = "VanityDice";
    public const string VanityFrameDomain = "VanityFrames";
    public const string ClassicVanityDiceCommodityKey = "VanityDice.Classic";
    public const string ClassicVanityFrameCommodityKey = "VanityFrames.Classic";
    /// <summary>
    /// Equipped by EquipFacebookItem.
    /// </summary>
    public const string FacebookVanityDiceCommodityKey = "Social.VanityDice";
    public const string FacebookVanityFrameCommodityKey = "Social.VanityFrame.1";

    // Named "Classic", as the game names a classic item where it has none (the compliment, the
    // collection's cells).
    public static readonly VanityItem ClassicDie = new VanityItem(ClassicVanityDiceCommodityKey).WithName("Classic");
    public static readonly VanityItem ClassicFrame = new VanityItem(ClassicVanityFrameCommodityKey).WithName("Classic");

    /// <summary>
    /// Awake builds every per-domain map from this list, so a domain outside it throws
    /// KeyNotFoundException in the lookups.
    /// </summary>
    private static readonly string[] Domains = { VanityDiceDomain, VanityFrameDomain };

    /// <summary>
    /// Domain, then commodity key, then item; each domain's map is cleared and refilled on every
    /// fetch.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, VanityItem>> _allItems = new Dictionary<string, Dictionary<string, VanityItem>>();
    /// <summary>
    /// Owned keys per domain; fetches and local unlocks only add to these sets and nothing removes
    /// from them.
    /// </summary>
    private readonly Dictionary<string, HashSet<string>> _unlockedKeys = new Dictionary<string, HashSet<string>>();
    /// <summary>
    /// Filled by UpdateAchievementMap; an item awarded by several achievements maps to the last one
    /// seen.
    /// </summary>
    private readonly Dictionary<string, AchievementWithProgress> _achievementsByCommodityKey = new Dictionary<string, AchievementWithProgress>();
    /// <summary>
    /// Starts empty, so lookups give the classic items until the first equipped response succeeds.
    /// </summary>
    private EquippedVanityItems _equipped = new EquippedVanityItems();
    /// <summary>
    /// Fetch requests still in flight; IsUpdating is true while any remain.
    /// </summary>
    private int _pendingRequests;

    /// <summary>
    /// Set when the first full fetch completes and never reset, so it stays true through later
    /// fetches.
    /// </summary>
    public bool HasFinishedLoadingItems { get; private set; }

    public bool HasSetEquippedVanityItems { get; private set; }

    public bool IsUpdating
    {
        get { return _pendingRequests > 0; }
    }

    public bool IsClassicDieEquipped
    {
        // Reference comparison with the shared classic item, which GetVanityItem returns for the
        // classic key and GetEquippedVanityItem falls back to.
        get { return GetEquippedVanityItem(VanityDiceDomain) == ClassicDie; }
    }

    public bool IsClassicFrameEquipped
    {
        get { return GetEquippedVanityItem(VanityFrameDomain) == ClassicFrame; }
    }

    private void Awake()
    {
        CommonServiceFactory.Register(this);
        // Each domain gets its maps before any fetch can run.
        foreach (var domain in Domains)
        {
            _allItems[domain] = new Dictionary<string, VanityItem>();
            _unlockedKeys[domain] = new HashSet<string>();
        }
        // Refetches on every login.
        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt => FetchAllVanityItems());
    }

    /// <summary>
    /// A new user logs in before the commodity manifest has arrived, so the items are fetched
    /// again once the inventory and the manifest are loaded.
    /// </summary>
    private IEnumerator Start()
    {
        var inventoryManager = CommonServiceFactory.GetService<Dice.Client.Modules.Economy.InventoryManager>();
        // Waits for the inventory to load, then fetches once more.
        yield return new WaitUntil(() => inventoryManager.IsLoaded);
        FetchAllVanityItems();
    }

    public void UpdateVanityItems()
    {
        FetchAllVanityItems();
    }

    /// <summary>
    /// Reloads every item of both domains (those the commodity manifest lists, once it is
    /// loaded), the player's owned items and the equipped ones.
    /// </summary>
    public void FetchAllVanityItems()
    {
        // The manifest may still be null, in which case the maps hold only the items the inventory
        // responses add.
        var manifest = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest;
        var requestFactory = CommonServiceFactory.GetService<DiceNetworkRequestFactory>();
        var userId = CommonServiceFactory.GetService<UserService>().User.Id;
        foreach (var domain in Domains)
        {
            var items = _allItems[domain];
            // Cleared at once, so lookups miss owned items until their inventory response arrives.
            items.Clear();
            if (manifest != null)
            {
                foreach (var commodity in manifest.GetCommoditiesByCategory(domain))
                {
                    items[commodity.Key] = VanityItem.FromCommodityDto(commodity);
                }
            }

            // Copied into a local so each callback writes to its own domain.
            var itemDomain = domain;
            // Counted before the request is queued, so every callback's decrement has a matching
            // increment.
            _pendingRequests++;
            NetworkService.QueueNetworkRequest(requestFactory.GetVanityItemInventory(userId, domain, response =>
            {
                if (response.Error == null && response.Data != null && response.Data.Items != null)
                {
                    foreach (var info in response.Data.Items)
                    {
                        _unlockedKeys[itemDomain].Add(info.CommodityKey);
                        // Inventory entries replace manifest entries with the same key and add
                        // keys the manifest lacks.
                        _allItems[itemDomain][info.CommodityKey] = VanityItem.FromInventoryItem(info);
                    }
                }
                RequestDone();
            }));
        }

        _pendingRequests++;
        NetworkService.QueueNetworkRequest(requestFactory.GetEquippedItems(response =>
        {
            // A failed response keeps the previous equipped map and leaves
            // HasSetEquippedVanityItems unchanged.
            if (response.Error == null && response.Data != null)
            {
                _equipped = response.Data;
                HasSetEquippedVanityItems = true;
            }
            // Runs on failure too, so the count always returns to zero.
            RequestDone();
        }));
    }

    private void RequestDone()
    {
        _pendingRequests--;
        // Overlapping fetches share this counter: two fetches make 6 pending requests, and the
        // change is raised once, when all 6 have returned.
        if (_pendingRequests == 0)
        {
            HasFinishedLoadingItems = true;
            RaisePropertyChanged("VanityMaps");
        }
    }

    public VanityItem GetVanityItem(string domain, string commodityKey)
    {
        // The classic keys match whatever domain is passed in.
        if (commodityKey == ClassicVanityDiceCommodityKey)
        {
            return ClassicDie;
        }
        if (commodityKey == ClassicVanityFrameCommodityKey)
        {
            return ClassicFrame;
        }
        VanityItem item;
        // A null key or an unknown item gives null; a domain not in Domains throws.
        return commodityKey != null && _allItems[domain].TryGetValue(commodityKey, out item) ? item : null;
    }

    public VanityItem GetEquippedVanityItem(string domain)
    {
        // Any domain other than dice is read as the frame domain.
        var key = domain == VanityDiceDomain ? _equipped.GetCommodityKeyForVanityDice() : _equipped.GetCommodityKeyForVanityFrame();
        // Falls back to the classic item when the key names no loaded item, for example before the
        // first fetch.
        return GetVanityItem(domain, key) ?? (domain == VanityDiceDomain ? ClassicDie : ClassicFrame);
    }

    public VanityItem GetEquippedVanityItemForCurrentPlayer(string domain)
    {
        return GetEquippedVanityItem(domain);
    }

    public VanityItem GetEquippedVanityItemForSuggestedUser(SuggestedUser user, string domain)
    {
        // A null user gives a null key and therefore the classic item.
        var key = user == null ? null : domain == VanityDiceDomain ? user.EquippedVanityItems.GetCommodityKeyForVanityDice() : user.EquippedVanityItems.GetCommodityKeyForVanityFrame();
        return GetVanityItem(domain, key) ?? (domain == VanityDiceDomain ? ClassicDie : ClassicFrame);
    }

    public IEnumerator GetEquippedCommodityKeyFromDomain(string domain, Action<string> callback)
    {
        // Yields until the first successful equipped-items response, then reports the equipped
        // key.
        yield return new WaitUntil(() => HasSetEquippedVanityItems);
        callback(GetEquippedVanityItem(domain).CommodityKey);
    }

    public List<VanityItem> GetAllVanityItemsList(string domain)
    {
        // A new list on every call, so callers may change it freely.
        return _allItems[domain].Values.ToList();
    }

    public IEnumerable<VanityItem> GetUnlockedVanityItemsList(string domain)
    {
        // Lazy: filtered only when enumerated, so it reflects ownership at that moment.
        return _allItems[domain].Values.Where(IsItemUnlocked);
    }

    public Dictionary<string, VanityItem> GetLockedVanityItems(string domain)
    {
        return _allItems[domain].Values.Where(item => !IsItemUnlocked(item)).ToDictionary(item => item.CommodityKey);
    }

    public List<VanityItem> GetLockedVanityItemsList(string domain)
    {
        return GetLockedVanityItems(domain).Values.ToList();
    }

    /// <summary>
    /// The locked item with the highest feature priority.
    /// </summary>
    public VanityItem GetFirstFeaturedVanityItem(string domain)
    {
        // Items without a priority are never featured; the result is null when every featured item
        // is owned.
        return _allItems[domain].Values.Where(item => item.FeaturePriority.HasValue && !IsItemUnlocked(item))
            .OrderByDescending(item => item.FeaturePriority.Value).FirstOrDefault();
    }

    /// <summary>
    /// Owned as the last fetch found it, or as the inventory holds it now: an item credited since
    /// (a prize, a gift, a credit) is owned before the items are fetched again.
    /// </summary>
    public bool IsItemUnlocked(VanityItem item)
    {
        // A null inventory gives null here, which the last test treats as not owned.
        var owned = CommonServiceFactory.GetService<InventoryService>().Inventory?.Get(item.CommodityKey);
        // Checked in order: the classic items, always-available items, keys owned at the last
        // fetch or unlocked locally, then a positive quantity in the live inventory. The item's
        // VanityDomain is turned into text to pick the set of owned keys, so it must match an
        // entry in Domains.
        return item.Equals(ClassicDie) || item.Equals(ClassicFrame) || item.IsAlwaysAvailable || _unlockedKeys[item.VanityDomain.ToString()].Contains(item.CommodityKey) || owned != null && owned.Quantity > 0;
    }

    /// <summary>
    /// Shows an item as owned right away, before the inventory is fetched again.
    /// </summary>
    public void UnlockItemForLocalSession(string domain, VanityItem item)
    {
        if (item != null)
        {
            // Added to the same set the fetches add to, so the unlock lasts through later fetches.
            _unlockedKeys[domain].Add(item.CommodityKey);
            RaisePropertyChanged("VanityMaps");
        }
    }

    public void EquipItem(string domain, VanityItem item)
    {
        // Set locally before the request, so GetEquippedVanityItem reports the new item at once;
        // the response starts a full fetch whether or not it succeeded.
        _equipped.Items[domain] = item.CommodityKey;
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().EquipItem(domain, item, response => FetchAllVanityItems()));
        DomainEvents.Raise(new VanityDetailsItemEquipChangeEvent { itemEquipped = item, domain = domain });
        RaisePropertyChanged("EquippedVanityItems");
    }

    public void UnequipItem(string domain)
    {
        _equipped.Items.Remove(domain);
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().UnEquipItem(domain, response => FetchAllVanityItems()));
        // After unequipping, the event reports the classic item as the one equipped.
        DomainEvents.Raise(new VanityDetailsItemEquipChangeEvent { itemEquipped = domain == VanityDiceDomain ? ClassicDie : ClassicFrame, domain = domain });
        RaisePropertyChanged("EquippedVanityItems");
    }

    public void EquipFacebookItem(string domain)
    {
        // Uses the loaded item when there is one, otherwise a bare item holding only the key.
        EquipItem(domain, GetVanityItem(domain, domain == VanityDiceDomain ? FacebookVanityDiceCommodityKey : FacebookVanityFrameCommodityKey) ?? new VanityItem(domain == VanityDiceDomain ? FacebookVanityDiceCommodityKey : FacebookVanityFrameCommodityKey));
    }

    /// <summary>
    /// The Facebook items are unlocked by connecting the account to Facebook.
    /// </summary>
    public void FacebookItemSignIn()
    {
        // Both callbacks passed to the connect call fetch the items again.
        CommonServiceFactory.GetService<FacebookManager>().ConnectCurrentAccount(true, null, FetchAllVanityItems, FetchAllVanityItems);
    }

    public void LoadVanityFrameSprite(EquippedVanityItems equippedItems, Action<Sprite> callback)
    {
        // Takes the frame key from the given equipped items, or the classic key when none is set.
        LoadVanityFrameSpriteFromCommodityKey(equippedItems.GetCommodityKeyForVanityFrame(), callback);
    }

    /// <summary>
    /// The classic frame, or a frame without downloaded art, shows the built-in frame.
    /// </summary>
    public void LoadVanityFrameSpriteFromCommodityKey(string commodityKey, Action<Sprite> callback)
    {
        // The classic key skips the manifest lookup and goes straight to the default frame.
        var contentItem = commodityKey == ClassicVanityFrameCommodityKey ? null : CommonServiceFactory.GetService<DownloadableContentManager>().GetContentManifestItem(commodityKey);
        if (contentItem == null)
        {
            callback(CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite);
            return;
        }
        // Downloads with caching; a failed download also falls back to the default frame.
        CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(contentItem.ThumbnailLargeUrl, true, sprite => callback(sprite ?? CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite));
    }

    /// <summary>
    /// Maps each vanity item to the achievement that awards it, once the awards are loaded.
    /// </summary>
    public IEnumerator UpdateAchievementMap()
    {
        var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        // Waits until the awards list exists.
        yield return new WaitUntil(() => awardsManager.AllAwardsInProgress != null);
        // Cleared only after the wait, so the old mappings stay readable until then.
        _achievementsByCommodityKey.Clear();
        foreach (var achievement in awardsManager.AllAwardsInProgress)
        {
            foreach (var key in VanityRewardKeys(achievement))
            {
                _achievementsByCommodityKey[key] = achievement;
            }
        }
    }

    public AchievementWithProgress GetAchievementForCommodityKey(string commodityKey)
    {
        AchievementWithProgress achievement;
        // Null for items that no achievement awards, or before the map is built.
        return _achievementsByCommodityKey.TryGetValue(commodityKey, out achievement) ? achievement : null;
    }

    public bool IsVanityDiceAwardingAchievement(Achievement achievement)
    {
        // Only rewards that are loaded dice items count.
        return VanityRewardKeys(achievement).Any(key => _allItems[VanityDiceDomain].ContainsKey(key));
    }

    public bool IsVanityItemAwardingAchievement(Achievement achievement)
    {
        // True for any reward key that matches a loaded die or frame.
        return VanityRewardKeys(achievement).Any();
    }

    /// <summary>
    /// Completes the achievements that award a vanity item and are ready to be claimed.
    /// </summary>
    public void ClaimPendingVanityItemAchievements()
    {
        var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        var pending = awardsManager.AllAwardsInProgress
            .Where(achievement => achievement.Status == AchievementStatus.ReadyForCompletion && IsVanityItemAwardingAchievement(achievement))
            .ToList();
        if (pending.Count > 0)
        {
            // Completions are recorded in one batch, then the items are fetched again so the new
            // ones show as owned.
            awardsManager.RecordAchievementCompletion(pending);
            FetchAllVanityItems();
        }
    }

    private IEnumerable<string> VanityRewardKeys(Achievement achievement)
    {
        if (achievement.AchievementRewards == null)
        {
            return Enumerable.Empty<string>();
        }
        // Reward keys not loaded in either domain are ignored, so these checks depend on a
        // finished fetch.
        return achievement.AchievementRewards.Select(reward => reward.CommodityKey)
            .Where(key => key != null && Domains.Any(domain => _allItems[domain].ContainsKey(key)));
    }
}
