/*
 * Runs one row in the PvP wagering opponent list, showing a suggested buddy's name, profile
 * picture, vanity frame and vanity dice. SetData hands the data to the base class first. Then,
 * unless the shared SelectBuddiesChallengeManager is in gifting mode, it casts the data to a
 * wagering cell model and starts three image loads. Each load raises its own property change when
 * its callback arrives. SelectBuddy records the choice and the buddy's current pictures on the
 * shared manager, closes the view and passes the buddy to PVPWageringManager.
 */
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client;

public class SelectBuddyPVPWageringCellViewModel : SelectBuddyCellViewModel
{
    private SelectBuddyCellPVPWageringModel _data;
    private string _gamesPlayed;

    public SelectBuddyPVPWageringCellViewModel()
        : base()
    {
    }

    public string BuddyName
    {
        get { return (_data != null && _data.buddy != null) ? _data.buddy.Name : string.Empty;}
    }

    public string GamesPlayed
    {
        get { return _gamesPlayed; }
    }

    public override void SetData(object data)
    {
        base.SetData(data);
        // Null data or gifting mode leaves the previous _data and pictures in place; any non-null
        // object of another type makes the cast throw.
        if(data != null && !_selectBuddiesChallengeManager.IsGiftingGame)
        {
            _data = (SelectBuddyCellPVPWageringModel)data;
            RefreshData();
        }
    }

    private void RefreshData()
    {
        UpdateBuddyPicture();
        UpdateBuddyVanityFrame();
        UpdateBuddyVanityDice();
    }

    public void SelectRandomBuddy()
    {
        // Only sets the shared flag; no buddy is chosen here.
        _selectBuddiesChallengeManager.IsFeelLucky = true;
    }

    public override void SelectBuddy()
    {
        // A direct pick clears the random-pick flag before the selection is recorded.
        _selectBuddiesChallengeManager.IsFeelLucky = false;
        if(_selectBuddiesChallengeManager != null)
        {
            _selectBuddiesChallengeManager.BuddySelected = true;
            if(_data != null)
            {
                // Copies whatever has loaded so far, which may still be the default profile
                // sprite.
                _selectBuddiesChallengeManager.LastSelectedFriendProfilePicture = BuddyPicture;
                _selectBuddiesChallengeManager.LastSelectedFriendFramePicture = BuddyVanityFrame;

                // The view is closed before the opponent is handed to PVPWageringManager.
                OnCloseSelectPVPWageringBuddy();
                CommonServiceFactory.GetService<PVPWageringManager>().OnOpponentSelected(_data.buddy);
            }
        }
    }

    protected override void UpdateBuddyVanityFrame()
    {
        if(_data != null && _data.buddy != null)
        {
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_data.buddy.EquippedVanityItems, texture=>
            {
                // A null result from the loader falls back to the shared default frame sprite.
                if(texture == null)
                {
                    _buddyVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
                }
                else
                {
                    _buddyVanityFrame = texture;
                } 
                RaisePropertyChanged("BuddyVanityFrame", _buddyVanityFrame);
            });
        }
    }
    
    protected override void UpdateBuddyVanityDice()
    {
        if(_data != null && _data.buddy != null && _data.buddy.EquippedVanityItems != null)
        {
            string key = _data.buddy.EquippedVanityItems.GetCommodityKeyForVanityDice();
            CommonServiceFactory.GetService<Dice.Client.Modules.Economy.CommodityAssetManager>().StartGetDiceThumbnailSprite(key, texture =>
            {
                _vanityDicePicture = texture;
                RaisePropertyChanged("VanityDicePicture",_vanityDicePicture);
            });
        }
    }

    protected override void UpdateBuddyPicture()
    {
        TextureManager textureManager = CommonServiceFactory.GetService<TextureManager>();		
		StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
		// Releases the previously downloaded texture, but not the shared default sprite, before it
		// is replaced.
		if(_buddyPicture != null && _buddyPicture != staticImages.DefaultProfilePictureSprite)
		{
			textureManager.ReleaseTexture(_buddyPicture.texture);	
		}	
        if(_data != null)
        {
            // The default picture stays in place if the object is inactive, has no URL, or until
            // the download callback replaces it.
            _buddyPicture = staticImages.DefaultProfilePictureSprite;
            if(_data.buddy != null)
            {
                if(gameObject.activeInHierarchy && !string.IsNullOrEmpty(_data.buddy.PictureUrlSmall))
                {			
                    StartCoroutine(textureManager.GetSprite(_data.buddy.PictureUrlSmall, texture => {
                                        _buddyPicture = texture;
                                        RaisePropertyChanged("BuddyPicture", _buddyPicture);
                                    }));
                }
            }
        }
    }

    private void UpdateGamesPlayed()
    {
        if(_data != null)
        {
            if(_data.buddy != null)
            {
                _gamesPlayed = "0";
                RaisePropertyChanged("GamesPlayed", _gamesPlayed);
            }
        }
    }

    private void OnCloseSelectPVPWageringBuddy()
    {        
        // Closes the view that SelectBuddyPVPWageringViewModel registers on Views in its OnLoaded.
        CommonServiceFactory.GetService<Views>().SelectBuddyPVPWageringView.TransitionOut(false);
    }
}
