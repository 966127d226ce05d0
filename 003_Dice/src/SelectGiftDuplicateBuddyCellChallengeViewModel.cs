/*
 * View model for one suggested buddy's cell in the duplicate-gifting list. SetData stores the
 * cell's model and refreshes the buddy's picture, vanity frame and vanity dice, each reporting its
 * result through RaisePropertyChanged, some later from callbacks. SelectBuddy writes the choice
 * into the shared challenge manager, tells the gifting view model it is being returned to, then
 * transitions the buddy list out.
 */
using UnityEngine;
using TorneVik.Common;
using Dice.Client;

/// <summary>
/// A suggested player in the gifting game's buddy list. Selecting the player makes them the one
/// the duplicate die is given to, and the list closes over the gifting panel.
/// </summary>
public class SelectGiftDuplicateBuddyCellChallengeViewModel : SelectBuddyCellViewModel
{
    private SelectGiftDuplicateBuddyCellChallengeModel _data;

    public string BuddyName
    {
        // Name, games played and AlreadyOwned fall back to empty text and false before data is set
        // or when the model has no buddy.
        get { return (_data != null && _data.buddy != null) ? _data.buddy.User.Name : string.Empty; }
    }

    public string GamesPlayed
    {
        get { return (_data != null && _data.buddy != null) ? _data.buddy.GamesPlayed.ToString() : string.Empty; }
    }

    public bool AlreadyOwned
    {
        get { return _data != null && _data.buddy != null && _data.buddy.AlreadyOwned; }
    }

    public override void SetData(object data)
    {
        base.SetData(data);
        // base.SetData runs first with the same object; the cast throws if the data is of another
        // type.
        _data = (SelectGiftDuplicateBuddyCellChallengeModel)data;
        UpdateBuddyPicture();
        UpdateBuddyVanityFrame();
        UpdateBuddyVanityDice();
    }

    public override void SelectBuddy()
    {
        // Clears IsFeelLucky, marks a buddy as chosen and stores this cell's picture, frame and
        // buddy as the last selection before the views change.
        _selectBuddiesChallengeManager.IsFeelLucky = false;
        _selectBuddiesChallengeManager.BuddySelected = true;
        _selectBuddiesChallengeManager.LastSelectedFriendProfilePicture = BuddyPicture;
        _selectBuddiesChallengeManager.LastSelectedFriendFramePicture = BuddyVanityFrame;
        _selectBuddiesChallengeManager.GiftDuplicateBuddySelectedInList = _data.buddy;
        // The gifting view model is told first, then the buddy list transitions out.
        CommonServiceFactory.GetService<Views>().RChallengeGiftDuplicateViewModel.OnComingBack();
        CommonServiceFactory.GetService<Views>().SelectBuddyGiftDuplicateView.TransitionOut(false);
    }

    protected override void UpdateBuddyPicture()
    {
        // The default picture is shown at once and replaced if the download returns, so the
        // property changes twice. The download starts only on an active cell, because coroutines
        // can't start on an inactive object.
        _buddyPicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_data.buddy.User.UserId);
        if (gameObject.activeInHierarchy && _data.buddy.User.UserPicture != null && !string.IsNullOrEmpty(_data.buddy.User.UserPicture.Small))
        {
            // This overload doesn't cache, so each cell downloads its own copy.
            StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_data.buddy.User.UserPicture.Small, texture =>
            {
                _buddyPicture = texture;
                RaisePropertyChanged("BuddyPicture", _buddyPicture);
            }));
        }
        RaisePropertyChanged("BuddyPicture", _buddyPicture);
    }

    protected override void UpdateBuddyVanityFrame()
    {
        CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_data.buddy.User.EquippedVanityItems, texture =>
        {
            _buddyVanityFrame = texture;
            RaisePropertyChanged("BuddyVanityFrame", _buddyVanityFrame);
        });
    }

    protected override void UpdateBuddyVanityDice()
    {
        // The extension returns the classic dice key when the buddy has nothing equipped.
        string key = _data.buddy.User.EquippedVanityItems.GetCommodityKeyForVanityDice();
        CommonServiceFactory.GetService<Dice.Client.Modules.Economy.CommodityAssetManager>().StartGetDiceThumbnailSprite(key, texture =>
        {
            _vanityDicePicture = texture;
            RaisePropertyChanged("VanityDicePicture", _vanityDicePicture);
        });
    }
}
