/*
 * Drives one cell of a vanity collection for a VanityItem given through SetData, exposing bindable
 * properties that are raised through RaisePropertyChanged. Setting the item loads its thumbnail,
 * looks up its achievement and works out whether it is unlocked. CheckEquipped runs on Start and
 * OnEnable: it waits until the manager has set the equipped items and then asks which commodity
 * key is equipped in the cell's domain. After that, an equip-change event handler keeps IsEquipped
 * current and a new-item event handler keeps IsNewItem current. Button methods send messages to
 * parent objects, equip through the VanityItemManager, or run a confirmed store purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.DownloadableContent;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;

/// <summary>
/// View model for each individual vanity collection cell
/// </summary>
public class VanityCollectionCellViewModel : ViewModel
{
    /// <summary>
    /// Achievement for this item's commodity key, looked up in UpdateAllProperties; when it is null
    /// every Achievement property falls back to an empty string or zero.
    /// </summary>
    AchievementWithProgress _achievementProgress;
    VanityItemManager _vanityItemManager;
    DownloadableContentManager _downloadableContentManager;
    TextureManager _textureManager;

    Color _mainTextColor;
    Color _highlightTextColor;

    /// <summary>
    /// Set once an earned achievement has been reported to the manager, so later item updates do
    /// not unlock the item for the session or refetch all items again.
    /// </summary>
    bool _hasClaimedLocally = false;

    IDomainEventHandler<VanityDetailsItemEquipChangeEvent> _itemEquipChangeHandler;
    IDomainEventHandler<VanityItemNewEvent> _itemNewHandler;

    public VanityCollectionCellViewModel()
    {

    }

    protected override void Start()
    {
        base.Start();

        // The manager may already be set if RawItemData was assigned before Start.
        if (_vanityItemManager == null)
        {
            _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        }

        // Theme colours come from the colour database, falling back to black and green when an
        // entry is missing; they tint the description, title, progress and button strings.
        var textColorEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorDarkTextOnLightModal");
        if (textColorEntry != null)
        {
            _mainTextColor = textColorEntry.colorValue;
        }
        else
        {
            _mainTextColor = Color.black;
        }

        var hightlightColorEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast");
        if (hightlightColorEntry != null)
        {
            _highlightTextColor = hightlightColorEntry.colorValue;
        }
        else
        {
            _highlightTextColor = Color.green;
        }

        // Unity calls OnEnable before Start, so on first activation this check is started twice;
        // each run only sets IsDiceCell and IsEquipped from the manager's answer.
        StartCoroutine(CheckEquipped());

        _itemEquipChangeHandler = DomainEvents.RegisterDomainEventHandler<VanityDetailsItemEquipChangeEvent>(evt =>
        {
            // An unpurchased store item never shows as equipped, whatever the event says.
            if (IsStoreItemAndNotPurchased)
            {
                return;
            }

            // A dice cell reacts only to dice-domain events and a frame cell only to events from
            // other domains.
            if (IsDiceCell != (evt.domain == VanityItemManager.VanityDiceDomain))
            {
                return;
            }

            // A cell with no item data stands for the classic item of its domain, so it counts as
            // equipped when the event's item equals ClassicDie or ClassicFrame.
            if (RawItemData == null)
            {
                IsEquipped = ((IsDiceCell && evt.itemEquipped == VanityItemManager.ClassicDie) || (!IsDiceCell && evt.itemEquipped == VanityItemManager.ClassicFrame));
            }
            else {
                // Otherwise the cell is equipped exactly when the event's item has this item's
                // commodity key, so equipping any other item in the domain turns this cell off.
                IsEquipped = evt.itemEquipped.CommodityKey == RawItemData.CommodityKey;
            }
        });


        _itemNewHandler = DomainEvents.RegisterDomainEventHandler<VanityItemNewEvent>(evt =>
        {
            // The event is raised for a single commodity key, so only cells holding that key take
            // its flag.
            if (RawItemData != null)
            {
                if (evt.CommodityKey == RawItemData.CommodityKey)
                {
                    IsNewItem = evt.IsNew;
                }
            }
        });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // The handlers capture this cell, so they are removed when it is destroyed.
        DomainEvents.UnregisterDomainEventHandler(_itemEquipChangeHandler);
        DomainEvents.UnregisterDomainEventHandler(_itemNewHandler);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_vanityItemManager == null)
        {
            _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        }

        StartCoroutine(CheckEquipped());
    }

    IEnumerator CheckEquipped()
    {
        // Unpurchased store items are marked unequipped at once, without waiting on the manager.
        if (IsStoreItemAndNotPurchased)
        {
            IsEquipped = false;
            yield break;
        }

        // Polls once per frame until the manager has set the equipped items.
        while (!_vanityItemManager.HasSetEquippedVanityItems)
        {
            yield return null;
        }

        // With no item data, IsDiceCell and IsEquipped keep their current values.
        if (RawItemData != null)
        {
            // The item's domain decides the cell kind: VanityDice makes a dice cell, and any other
            // domain makes a frame cell whose equipped key is asked for in the frame domain.
            if (RawItemData.VanityDomain == VanityItem.VanityItemType.VanityDice)
            {
                IsDiceCell = true;

                // The manager's coroutine passes the equipped key to the callback, which sets
                // IsEquipped to whether it matches this item's key.
                StartCoroutine(_vanityItemManager.GetEquippedCommodityKeyFromDomain(VanityItemManager.VanityDiceDomain, key =>
                {
                    if (key == RawItemData.CommodityKey)
                    {
                        IsEquipped = true;
                    }
                    else {
                        IsEquipped = false;
                    }
                }));
            }
            else {
                IsDiceCell = false;

                StartCoroutine(_vanityItemManager.GetEquippedCommodityKeyFromDomain(VanityItemManager.VanityFrameDomain, key =>
                {
                    if (key == RawItemData.CommodityKey)
                    {
                        IsEquipped = true;
                    }
                    else {
                        IsEquipped = false;
                    }
                }));
            }
        }
    }

    VanityItem _rawItemData;
    /// <summary>
    /// Assigning the item recomputes every derived property, so this setter is the entry point for
    /// new data.
    /// </summary>
    public VanityItem RawItemData
    {
        get
        {
            return _rawItemData;
        }

        set
        {
            _rawItemData = value;
            UpdateAllProperties();
        }
    }

    void UpdateAllProperties()
    {
        // Services are fetched here because this can run from SetData before Start.
        if (_vanityItemManager == null)
        {
            _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        }
        if (_downloadableContentManager == null)
        {
            _downloadableContentManager = CommonServiceFactory.GetService<DownloadableContentManager>();
        }
        if (_textureManager == null)
        {
            _textureManager = CommonServiceFactory.GetService<TextureManager>();
        }

        if (RawItemData != null)
        {
            // The texture load may finish asynchronously after the rest of this method has run.
            LoadItemTexture();

            _achievementProgress = _vanityItemManager.GetAchievementForCommodityKey(RawItemData.CommodityKey);
            // Store items count as unlocked only once purchased; all other items ask the manager.
            if (IsStoreItem)
            {
                IsUnlocked = ((StorefrontVanityDie)_rawItemData).Purchased;
            }
            else {
                IsUnlocked = _vanityItemManager.IsItemUnlocked(RawItemData);
            }

            // An achievement already UNLOCKED or CLAIMED means the item was earned, so it is
            // unlocked for the local session and all items are refetched, at most once per cell.
            // The domain name comes from IsDiceCell, which stays false until CheckEquipped has set
            // it.
            if (_hasClaimedLocally == false)
            {
                if (_achievementProgress != null)
                {
                    if (_achievementProgress.Status == AchievementStatus.UNLOCKED || _achievementProgress.Status == AchievementStatus.CLAIMED)
                    {
                        _hasClaimedLocally = true;

                        string domain = IsDiceCell ? VanityItem.VanityItemType.VanityDice.ToString() : VanityItem.VanityItemType.VanityFrames.ToString();

                        TorneVik.Common.CommonServiceFactory.GetService<VanityItemManager>().UnlockItemForLocalSession(domain, _rawItemData);
                        TorneVik.Common.CommonServiceFactory.GetService<VanityItemManager>().FetchAllVanityItems();
                    }
                }
            }
        }

        // Raised after all fields are updated, so bound views read the new values.
        RaisePropertyChanged();

        // Invoke finds the method by its name string, so renaming DeferredUpdateArrowProperties
        // silently stops this arrow refresh, which runs 0.3 seconds later.
        Invoke("DeferredUpdateArrowProperties", 0.3f);
    }

    void DeferredUpdateArrowProperties()
    {
        RaisePropertyChanged("ShowPreviousArrow", ShowPreviousArrow);
        RaisePropertyChanged("ShowNextArrow", ShowNextArrow);
    }

    void LoadItemTexture()
    {
        // The classic dice and frame use built-in sprites. Every other item needs a thumbnail from
        // the downloadable content manifest.
        if (RawItemData.CommodityKey == VanityItemManager.ClassicVanityDiceCommodityKey)
        {
            ItemTexture = CommonServiceFactory.GetService<StaticImages>().DefaultDieSprite;
            IsLoading = false;
        }
        else if (RawItemData.CommodityKey == VanityItemManager.ClassicVanityFrameCommodityKey)
        {
            ItemTexture = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
            IsLoading = false;
        }
        else {
            IsLoading = true;
            TorneVik.Common.ContentItem item = _downloadableContentManager.GetContentManifestItem(RawItemData.CommodityKey);

            if (item != null)
            {
                string textureUrl = null;

                // Thumbnail URLs are tried largest first (large, then medium, then small), and the
                // first non-empty one is loaded.
                if (!string.IsNullOrEmpty(item.ThumbnailLargeUrl))
                {
                    textureUrl = item.ThumbnailLargeUrl;
                }
                else if (!string.IsNullOrEmpty(item.ThumbnailMediumUrl))
                {
                    textureUrl = item.ThumbnailMediumUrl;
                }
                else if (!string.IsNullOrEmpty(item.ThumbnailSmallUrl))
                {
                    textureUrl = item.ThumbnailSmallUrl;
                }

                if (string.IsNullOrEmpty(textureUrl))
                {
                    Debug.LogError("Vanity item [" + RawItemData.CommodityKey + "] has no Thumbnail Url");
                    IsLoading = false;
                }
                else
                {
                    // IsLoading stays true until this callback delivers the sprite.
                    _textureManager.GetSpriteAsync(textureUrl, texture =>
                    {
                        ItemTexture = texture;
                        IsLoading = false;
                    });
                }
            }
            else
            {
                // An item missing from the manifest stops loading and shows no texture.
                IsLoading = false;
            }
        }
    }


    Sprite _itemTexture;
    public Sprite ItemTexture {
        get {
            return _itemTexture;
        }
        set {
            _itemTexture = value;
            RaisePropertyChanged("ItemTexture", ItemTexture);
        }
    }

    public String ItemName
    {
        get
        {
            if (_rawItemData != null)
            {
                string raw = _rawItemData.CommodityName;

                // The raw name "classic" is replaced by the localized classic dice name. All other
                // names are shown as stored.
                if (raw == "classic")
                {
                    raw = LocalizationManager.GetString("ClassicDiceName", "Classic", "The name of the default dice commodity that the user can see when equipping dice");
                }
                return raw;
            }
            return String.Empty;
        }
    }

    public string ItemDescription
    {
        get
        {
            // Store items have no description.
            if (IsStoreItem)
            {
                return String.Empty;
            }

            if (HasAchievementInfo)
            {
                // The achievement description shows while the item is locked, or once it is
                // unlocked with progress at or past the target. For example, 5 of 5 shows the
                // description, while an unlocked item at 3 of 5 shows nothing.
                if (IsUnlocked == false || (IsUnlocked && AchievementCurrentProgress >= AchievementTotalRequired))
                {
                    {
                        return CommodityStringHelper.ColorString(_achievementProgress.Description, _mainTextColor);
                    }
                }
            }

            return String.Empty;
        }
    }

    public bool HasAchievementInfo
    {
        get
        {
            if (_achievementProgress != null)
            {
                return true;
            }
            return false;
        }
    }

    public bool ShowAchievementProgress
    {
        get
        {
            // Progress shows only for locked items, and only when the achievement asks for it.
            if (_achievementProgress != null && !IsUnlocked)
            {
                return _achievementProgress.ShowProgress;
            }

            return false;
        }
    }

    public string AchievementTitle
    {
        get
        {
            if (_achievementProgress != null)
            {
                return _achievementProgress.Title;
            }
            return String.Empty;;
        }
    }

    public string AchievementDescription
    {
        get
        {
            if (_achievementProgress != null)
            {
                return _achievementProgress.Description;
            }
            return String.Empty;
        }
    }

    public long AchievementCurrentProgress
    {
        get
        {
            if (_achievementProgress != null)
            {
                return _achievementProgress.MetricProgress;
            }
            return 0;
        }
    }

    public int AchievementTotalRequired
    {
        get
        {
            if (_achievementProgress != null)
            {
                return _achievementProgress.MetricQuantity;
            }
            return 0;
        }
    }

    public string FormattedDescriptionString
    {
        get
        {
            // The title is in the main colour, followed by the progress in the highlight colour;
            // for example, 3 of 10 appends " (3/10)".
            return CommodityStringHelper.ColorString(AchievementTitle, _mainTextColor) + CommodityStringHelper.ColorString(" (" + AchievementCurrentProgress + "/" + AchievementTotalRequired + ")", _highlightTextColor);
        }
    }

    public float ProgressPercentage {
        get {
            // Float division: 3 of 10 gives 0.3. With no achievement both values are 0, and 0/0 in
            // float gives NaN.
            return ((float)AchievementCurrentProgress / (float)AchievementTotalRequired);

        }

        set {

        }
    }

    public string CloseColored
    {
        get
        {
            return CommodityStringHelper.ColorString(LocalizationManager.GetString("CloseVanityItemButtonLabel", "Close", "The label on a button to close a vanity item"), _mainTextColor);
        }
    }

    public string PurchaseWithDiamondsColored
    {
        get
        {
            return CommodityStringHelper.ColorString(LocalizationManager.GetString("PurchaseWithDiamondsLabel", "Purchase with Diamonds!", "Label that says Purchase with DIamonds, on the store page."), _mainTextColor);
        }
    }

    bool _isUnlocked;
    /// <summary>
    /// Setting IsUnlocked also raises IsUnlockedAndNotEquipped, which depends on both IsUnlocked
    /// and IsEquipped.
    /// </summary>
    public bool IsUnlocked {
        get {
            return _isUnlocked;
        }
        set {
            _isUnlocked = value;

            RaisePropertyChanged("IsUnlocked", IsUnlocked);
            RaisePropertyChanged("IsUnlockedAndNotEquipped", IsUnlockedAndNotEquipped);
        }
    }

    public bool IsUnlockedAndNotEquipped
    {
        get {
            return IsUnlocked && !IsEquipped;
        }
    }

    bool _isEquipped = false;
    /// <summary>
    /// Setting IsEquipped also raises IsUnlockedAndNotEquipped, for the same reason as IsUnlocked.
    /// </summary>
    public bool IsEquipped {
        get {
            return _isEquipped;
        }
        set {
            _isEquipped = value;

            RaisePropertyChanged("IsEquipped", IsEquipped);
            RaisePropertyChanged("IsUnlockedAndNotEquipped", IsUnlockedAndNotEquipped);
        }
    }

    bool _isLoading;
    public bool IsLoading {
        get {
            return _isLoading;
        }
        set {
            _isLoading = value;

            RaisePropertyChanged("IsLoading", IsLoading);
        }
    }

    bool _isDiceCell;
    public bool IsDiceCell {
        get {
            return _isDiceCell;
        }
        set {
            _isDiceCell = value;

            RaisePropertyChanged("IsDiceCell", IsDiceCell);
        }
    }

    public void OnOpenDetailedView()
    {
        // The new flag is cleared through an event rather than directly, so every cell holding
        // this commodity key updates, this one included.
        DomainEvents.Raise(new VanityItemNewEvent() { 
            CommodityKey = _rawItemData.CommodityKey,
            IsNew = false 
        });

        // SendMessageUpwards passes the item to an OpenDetailedView method on this object or its
        // parents; DontRequireReceiver means nothing fails if no such method exists.
        SendMessageUpwards("OpenDetailedView", RawItemData, SendMessageOptions.DontRequireReceiver);
    }

    public void OnCloseDetailedView()
    {
        SendMessageUpwards("CloseDetailedView", RawItemData, SendMessageOptions.DontRequireReceiver);
    }

    public void OnEquipDetailedView()
    {
        VanityItemManager itemManager = TorneVik.Common.CommonServiceFactory.GetService<VanityItemManager>(); 
        VanityItem.VanityItemType itemType;

        // The type is chosen by whether the commodity key contains "dice" in any letter case. Any
        // other key is treated as a frame.
        if (RawItemData.CommodityKey.ToLower().Contains("dice"))
        {
            itemType = VanityItem.VanityItemType.VanityDice;
        }
        else {
            itemType = VanityItem.VanityItemType.VanityFrames;
        }

        if (itemManager != null)
        {
            // Choosing a classic item unequips its domain instead of equipping the item itself.
            if (RawItemData.CommodityKey == VanityItemManager.ClassicVanityDiceCommodityKey)
            {
                itemManager.UnequipItem(VanityItemManager.VanityDiceDomain);
            }
            else if (RawItemData.CommodityKey == VanityItemManager.ClassicVanityFrameCommodityKey)
            {
                itemManager.UnequipItem(VanityItemManager.VanityFrameDomain);
            }
            else {
                itemManager.EquipItem(itemType.ToString(), RawItemData); 
            }
        }

    }

    public bool ShowPreviousArrow
    {
        get
        {
            // The first sibling hides the previous arrow and the last sibling hides the next
            // arrow. For example, index 4 among 5 children is last.
            if (transform.GetSiblingIndex() == 0)
            {
                return false;
            }
            else {
                return true;
            }

        }
    }

    public bool ShowNextArrow
    {
        get
        {
            if (transform.GetSiblingIndex() == transform.parent.childCount - 1) 
            {
                return false;
            }
            else {
                return true;
            }
        }
    }

    public override void SetData(object data)
    {
        base.SetData(data);

        // Non-VanityItem data makes this cast throw. Null data leaves RawItemData null, and the
        // cell shows empty.
        RawItemData = (VanityItem)data;
    }


    /// <summary>
    /// Serialized so a starting value can be set in the Unity inspector.
    /// </summary>
    [SerializeField]
    bool _isNewItem;

    public bool IsNewItem
    {
        get { 
            return _isNewItem;
        }
        set { 
            _isNewItem = value;

            RaisePropertyChanged("IsNewItem", IsNewItem);
        }
    }

    public bool IsStoreItemAndNotPurchased
    {
        get
        {
            // The as-cast yields null for non-store items, but the && only reads Purchased after
            // IsStoreItem is true.
            return IsStoreItem && !(_rawItemData as StorefrontVanityDie).Purchased;
        }
    }

    public bool IsStoreItem
    {
        get
        {
            return _rawItemData is StorefrontVanityDie;
        }
    }

    public bool IsFacebook
    {
        get
        {
            return _rawItemData.IsFacebook;
        }
    }

    public bool IsLocked
    {
        get { 
            // Here, locked means neither a store item nor a Facebook item; IsUnlocked is not read.
            return (!IsStoreItem && !IsFacebook);
        }
    }

    public string UnlockButtonText
    {
        get
        {
            // Fills the format with the cost and the sprite for the cost commodity.
            return string.Format(LocalizationManager.GetString("BuyDiceButtonText", "Unlock {0} {1}", "Button text allowing a user to buy dice."),
                                                               Cost, CommodityStringHelper.GetSprite(CommodityKey, null));
        }
    }

    public int Cost 
    {
        get 
        { 
            // Non-store items report a cost of -1 and an empty cost key.
            return IsStoreItem ? ((StorefrontVanityDie)_rawItemData).Cost : -1; 
        }
    }

    public string CommodityKey 
    {
        get 
        { 
            return IsStoreItem ? ((StorefrontVanityDie)_rawItemData).CostCommodityKey : string.Empty; 
        }
    }

    public bool DisplayBuyLabel
    {
        get
        {
            return (IsStoreItem && !((StorefrontVanityDie)_rawItemData).Purchased);
        }
    }

    /// <summary>
    /// The time is captured before the request so the inventory update after the purchase is
    /// stamped with the time the request was made, on the device clock that stamps the other
    /// inventory updates. The balance check is skipped when the cost key is empty.
    /// </summary>
    public void OnBuy()
    {
        if (IsStoreItem)
        {
            DateTime requestTime = DateTime.UtcNow;
            var requiredComKey = ((StorefrontVanityDie)_rawItemData).CostCommodityKey;

            // When the balance is short, the shortfall is shown. For example, a cost of 50 with 30
            // held asks for 20 more, and the alert points to the DiamondStore.
            if (!string.IsNullOrEmpty(requiredComKey) &&
               CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(requiredComKey) < Cost)
            {
                int currentAmount = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(requiredComKey);
                int amountNeeded = Cost - currentAmount;
                InsufficientInventoryViewModel.Show(amountNeeded, requiredComKey, 
                                                    LocalizationManager.GetString("InsufficientBuyVanityCommodity", 
                                                                                  "purchase this item", 
                                                                                  "Shown as the action text when the user doesn't have enough inventory to purchase a vanity item"), 
                                                    "DiamondStore");
            }
            else
            {
                // Otherwise a confirmation alert is raised. Only accepting it starts the purchase;
                // dismissing it does nothing.
                DomainEvents.Raise(new AlertEvent
                                        {
                                            Title = string.Format(LocalizationManager.GetString("BuyVanityItemConfirmTitle",
                                                                                          "Buy {0} ?",
                                                                                          "The title of the confirmation for purchasing a vanity item"), ItemName), 
                								            Message = string.Format(LocalizationManager.GetString("BuyVanityItemConfirmBody", 
                                                                                                  "Spend {0:n0}{1} to buy {2} ?",
                                                                                                  "The body of the confirmation for purchasing a vanity item"), 
                                                                                  Cost, CommodityStringHelper.GetSprite(((StorefrontVanityDie)_rawItemData).CostCommodityKey, null), ItemName),
                								            ActionLabel =  LocalizationManager.GetString("BuyVanityItemConfirmYes", 
                                                                                         "Yes", 
                                                                                         "The yes button label for the buy vanity item confirmation"),
                								            DeclineLabel = LocalizationManager.GetString("BuyVanityItemConfirmNo", 
                                                                                         "No", 
                                                                                         "The no button label for the buy vanity item confirmation"),
                								            OnAccept = () =>
                								            {
                                                                // The busy popup is released first in the response
                                                                // callback, on success and on error alike.
                                                                var popup = new IndeterminateOperationPopup(LocalizationManager.GetString("PurchasingDicePopup",
                                                                                                                                          "Completing your purchase...",
                                                                                                                                          "The loading box while a user buys dice."));

                                                                NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                                                                                                   .PurchaseInternal(((StorefrontVanityDie)_rawItemData).StoreListing.Name,
                									                                      delegate(Response<TorneVik.Common.PurchaseResponse> response) {

                                                                              popup.ReleaseReservation();

                                                                              if(response.Error != null) 
                                                                              {
                                                                                  //Error occured
                                                                  				  Debug.Log(response.Error.Message);
                                                                                  // An insufficient-funds error gets its own alert.
                                                                                  // Any other error gets a generic purchase-failed
                                                                                  // alert.
                                                                                  if (response.Error.ErrorCode == TorneVik.Common.Errors.Economy.InsufficientFunds.ErrorCode)
                                                                                  {
                                                                                      DomainEvents.Raise(new AlertEvent
                                      {
                                                                              Title = LocalizationManager.GetString("CannotAffordDiceTitle", "Sorry!", "The title of an alert box when you cannot afford the dice."),
                                          Message = LocalizationManager.GetString("CannotAffordDiceMessage", "You do not have enough Diamonds to make this purchase.", "The body of an alert box when you cannot afford the dice.")
                                                                });
                                                                              }
                                                                              else
                                                                              {
                                                                                  DomainEvents.Raise(new AlertEvent
                                      {
                                          Title = LocalizationManager.GetString("PurchaseFailedAlertTitle", "Sorry!", "The title of an alert box when purchasing had errors"),
                                          Message = LocalizationManager.GetString("PurchaseFailedAlertMessage", 
                                                                                  "We are unable to complete your purchase right now. Please try again soon.", 
                                                                                  "The body of an alert box when purchasing had errors")
                                      });
                                                                              }
                                                                          }
                                                                          else {

                                                                              // On success the cell is marked new and unlocked,
                                                                              // the detail view closes, and the collection,
                                                                              // session unlocks and header are updated. The
                                                                              // session unlock always uses the dice domain.
                                                                              IsNewItem = true;
                                                                              IsUnlocked = true;
                                                                              OnCloseDetailedView();

                                                                              CommonServiceFactory.GetService<VanityCollectionViewModel>().VanityItemPurchased(_rawItemData);
                                                                              CommonServiceFactory.GetService<VanityItemManager>().UnlockItemForLocalSession(
                                                VanityItem.VanityItemType.VanityDice.ToString(), _rawItemData);
                                                                              CommonServiceFactory.GetService<HeaderViewModel>().RefreshHeaderInventory();

                                                                              // The inventory returned with the purchase is passed
                                                                              // to the inventory service stamped with requestTime,
                                                                              // then all vanity items are refetched.
                                                                              Inventory purchaseInventory = new Inventory(response.Data.TransactionResponse.Inventory);

                                                                              CommonServiceFactory.GetService<InventoryService>().UpdateInventory(purchaseInventory, requestTime);
                                                                              CommonServiceFactory.GetService<VanityItemManager>().FetchAllVanityItems();
                                                                          }
                                                                      }));
                								            },
                								            OnDismiss = () => 
                								            {
                                                                
                								            },
                                                IsConfirm = true
                                        });
            }
        }
    }

    public void ConnectToFacebook()
    {
        CommonServiceFactory.GetService<VanityItemManager>().FacebookItemSignIn();
    }
}
