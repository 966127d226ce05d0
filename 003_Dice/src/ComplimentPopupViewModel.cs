/*
 * Shows a popup about another player's vanity dice or frame and lets the user send that player a
 * chat compliment. SetData stores a ComplimentDto, clears the complimented flag and calls Refresh.
 * Refresh shows a default sprite chosen by item type; for non-classic items it then asks
 * VanityItemManager for the real sprite and raises ItemImage again when the callback arrives.
 * Refresh does nothing while the object is inactive, and OnEnable runs it again, so data set while
 * hidden appears once the popup is shown. Compliment finds the most recent game with the target
 * player and posts a localized message naming the item.
 */
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class ComplimentPopupViewModel : ViewModel
{
    /// <summary>
    /// Cell for the detailed view; it only receives the item through the two-argument SetData.
    /// </summary>
    [SerializeField]
    private VanityCollectionCellViewModel _detailedCell;
    
    protected virtual void OnLoaded()
    {
        // Registers this instance with CommonServiceFactory so other code can look the popup up as
        // a service.
        CommonServiceFactory.Register<ComplimentPopupViewModel>(this);
    }

    public override void SetData(object data)
    {
        base.SetData(data);
        // data must be a ComplimentDto or null; any other type makes this cast throw
        // InvalidCastException.
        _data = (ComplimentDto)data;
        // Each new target starts un-complimented, so HasComplimented is false again after reuse.
        _hasComplimented = false;
        Refresh();
    }

    /// <summary>
    /// Sets the view flag and feeds the detailed cell, then delegates to the one-argument SetData,
    /// which casts the data again and refreshes.
    /// </summary>
    public void SetData(object data, bool showDetailedView)
    {
        ShowDetailedCell = showDetailedView;
        _data = (ComplimentDto)data;
        if (_data != null) {
            // For a classic item this passes a null item to the cell.
            _detailedCell.SetData(_data.item);
        }
        SetData(data);
    }

    protected void Refresh()
    {
        // Without data there is nothing to bind; while inactive the refresh is left to OnEnable.
        if (_data == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        // The placeholder is shown at once so the image is never stale while the real sprite
        // loads.
        _image = _data.itemType == VanityItem.VanityItemType.VanityDice 
            ? CommonServiceFactory.GetService<StaticImages>().DefaultDieSprite 
            : CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        
        if (!_data.IsClassic) {
            // The callback may run later and overwrites _image; a null texture falls back to the
            // frame default.
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(_data.item.CommodityKey, (texture) => {
                if (texture == null) {
                    _image = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
                }
                else {
                    _image = texture;
                }
                
                RaisePropertyChanged("ItemImage", ItemImage);
            });
        }
        else {
            // Classic items have no commodity key, so the placeholder stays and is announced
            // immediately.
            RaisePropertyChanged("ItemImage", ItemImage);
        }   
        RaisePropertyChanged("ItemName", ItemName);
        RaisePropertyChanged("HasComplimented", HasComplimented);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Refresh();
    }

    public void Compliment()
    {
        // The flag is set before the game lookup, so it stays true even when the alert below is
        // shown.
        _hasComplimented = true;
        RaisePropertyChanged("HasComplimented", HasComplimented);
        // Only games against this player that have a last move date are considered, and the one
        // with the latest date is taken.
        var game = CommonServiceFactory.GetService<GamesManager>().GameSummaries
            .Where(g => g.OpponentUserId == _data.targetUser.UserId && g.LastMoveDate.HasValue)
            .MaxBy(g => g.LastMoveDate.Value, true);
        
        if (game == null) {
            DomainEvents.Raise(new AlertEvent {
                Title = LocalizationManager.GetString("CannotComplimentTitle", "Sorry!", "Shown when the user is unable to compliment buddy."),
                Message = LocalizationManager.GetString("CannotComplimentMessage", "You cannot compliment your buddy at this time. Please try again later!", "Message shown when the user is unable to compliment buddy.")
            });
            return;
        }
        
        string message = null;
        if (_data.itemType == VanityItem.VanityItemType.VanityDice) {
            message = LocalizationManager.GetString("ComplimentMessageDice", "I love your {0} Dice!", "A chat compliment a user can give to another about the dice item named {0}");
        }
        else {
            message = LocalizationManager.GetString("ComplimentMessageFrame", "I love your {0} Frame!", "A chat compliment a user can give to another about the frame item named {0}");
        }

        var itemName = _data.item != null ? _data.item.CommodityName : LocalizationManager.GetString("ClassicItem", "Classic", "Name for a classic dice/frame.");
        Conversation.SendMessage(game.GameId,
                                 _data.targetUser.UserId,
                                 string.Format(message, itemName),
                                 null);
    }

    public void Close()
    {
        // Closes by popping the top view of the root stack, so it assumes this popup is on top.
        CommonServiceFactory.GetService<RootViewStack>().Pop(null);
    }

    public bool HasComplimented
    {
        get
        {
            return _hasComplimented;
        }
    }
    
    public Sprite ItemImage
    {
        get
        {
            return _image;
        }
    }

    public string ItemName
    {
        get
        {
            // A null item means a classic item, which is shown under the localized name "Classic".
            return _data.item != null ? _data.item.CommodityName : LocalizationManager.GetString("ClassicItem", "Classic", "Name for a classic dice/frame.");
        }
    }

    public bool ShowDetailedCell {
        get
        {
            return _showDetailedCell;
        }
        set
        {
            _showDetailedCell = value;
            // The change is raised on every set, even when the value is unchanged.
            RaisePropertyChanged("ShowDetailedCell", ShowDetailedCell);
        }
    }
    
    public class ComplimentDto
    {
        public VanityItem item;
        public PlayerDto targetUser;
        public VanityItem.VanityItemType itemType;
        
        public bool IsClassic
        {
            get
            {
                // Classic is defined only by the item being null; itemType still says whether it
                // is dice or a frame.
                return item == null;
            }
        }
    }
    
    private ComplimentDto _data;
    private bool _hasComplimented;
    private Sprite _image;
    private bool _showDetailedCell;
}
