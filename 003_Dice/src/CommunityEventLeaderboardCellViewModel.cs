/*
 * Backs one row of the community event leaderboard. SetData takes a leaderboard entry, compares it
 * with the device user held by the registered CommunityEventLeaderboardViewModel, and starts
 * resolving the profile picture, vanity frame and level badge. Sprites loaded asynchronously raise
 * their own change notifications when their callbacks arrive, while sprites taken directly from
 * StaticImages are covered by the unnamed notification at the end of SetData. The text properties
 * format rank, name and score from the entry, and IsUserPlayable and CreatePVPGame decide whether
 * to start a match against the shown player and then start it.
 */
using TorneVik.Common;
using RentaFen;
using System;
using UnityEngine;
using TorneVik.Client.Services;
using Dice.Client.Modules.Game;
using Dice.Client;
using Dice.Client.Modules.Localization;
using TorneVik.Dice.Common;


public class CommunityEventLeaderboardCellViewModel : ViewModel
{
    /// <summary>
    /// Entry this cell displays; it is null until SetData receives a LeaderboardDiceUserInfoEntry,
    /// and every getter falls back to a loading or default value while it is null.
    /// </summary>
    LeaderboardDiceUserInfoEntry _leaderboardEntry;
    /// <summary>
    /// The leaderboard's entry for the local player, copied from the list view model on every
    /// SetData; IsUserPlayable uses its rank as the reference rank.
    /// </summary>
    LeaderboardDiceUserInfoEntry _deviceUser;
    int _levelBadgeLevel = 1;
    Color _badgeTitleColor = Color.black;
    /// <summary>
    /// Set while a game request from CreatePVPGame is pending, so repeated taps start only one
    /// request.
    /// </summary>
    bool _isSearching;
    bool _isDeviceUser;
    /// <summary>
    /// Starts true and is cleared by the RankText getter for ranks of 100 or more.
    /// </summary>
    bool _showRank = true;

    Sprite _profileImage;
    Sprite _vanityFrame;
    Sprite _levelBadge;

    public CommunityEventLeaderboardCellViewModel(){

    }

    /// <summary>
    /// Data that is not a LeaderboardDiceUserInfoEntry leaves the entry null, so the cell shows its
    /// loading text and default images.
    /// </summary>
    public override void SetData (object data)
    {
        _leaderboardEntry = data as LeaderboardDiceUserInfoEntry;
        // Relies on the list view model having registered itself with CommonServiceFactory in its
        // OnLoaded before any cell is filled.
        _deviceUser = CommonServiceFactory.GetService<CommunityEventLeaderboardViewModel>().DeviceUser;

        // Both entries must be present. The flag is cleared first, so a reused cell drops it.
        _isDeviceUser = false;
        if(_leaderboardEntry != null && _deviceUser != null && _leaderboardEntry.UserId == _deviceUser.UserId)
        {
            _isDeviceUser = true;
            RaisePropertyChanged("IsDeviceUser",IsDeviceUser);
        }

        LoadImages();

        // Sent with no property name after LoadImages, because the default profile picture and the
        // classic frame are assigned there without a notification of their own.
        RaisePropertyChanged(null,null);
    }
    public bool IsDeviceUser
    {
        get{ return _isDeviceUser; }
    }

    /// <summary>
    /// Each of the three images is resolved only while its field is still null. Remote pictures and
    /// non-classic frames arrive through callbacks that store the sprite and raise that property,
    /// and defaults come straight from StaticImages.
    /// </summary>
    void LoadImages()
    {
        // If we haven't loaded the profile picture yet, create it
        if (_profileImage == null)
        {
            // If we have a facebook picture, use it
            if (_leaderboardEntry != null && _leaderboardEntry.Player != null && _leaderboardEntry.Player.UserPicture != null && !String.IsNullOrEmpty(_leaderboardEntry.Player.UserPicture.Medium))
            {
                CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_leaderboardEntry.Player.UserPicture.Medium, (texture) =>
                {
                    _profileImage = texture;
                    RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
                });
            }
            else // No facebook picture, so we'll use the default one
            {
                // Without an entry or player, -1 is passed as the id to GetDefaultProfilePicture.
                int userId = (_leaderboardEntry != null && _leaderboardEntry.Player != null) 
                    ? _leaderboardEntry.Player.UserId
                    : -1;

                _profileImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId);
            }
        }

        // If we haven't loaded the vanity frame yet, create it
        if(_vanityFrame == null) 
        {
            // With no entry or player the field stays null, and UserVanityFrame falls back to the
            // default frame sprite.
            if (_leaderboardEntry != null && _leaderboardEntry.Player != null)
            {
                string commodityKey = _leaderboardEntry.Player.EquippedVanityItems.GetCommodityKeyForVanityFrame();

                // The classic frame key is served from the built-in default sprite instead of a
                // load through VanityItemManager.
                if (commodityKey != VanityItemManager.ClassicVanityFrameCommodityKey)
                {
                    CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(commodityKey, (texture) =>
                    {
                        _vanityFrame = texture;
                        RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
                    });
                }
                else // Classic vanity frame
                {
                    _vanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
                }
            }
        }

        // If we haven't loaded the level badge yet, create it
        if(_levelBadge == null)
        {
            if(_leaderboardEntry != null && _leaderboardEntry.Player != null)
            {
                _levelBadge = CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_leaderboardEntry.Player.StarLevel);
                _levelBadgeLevel = _leaderboardEntry.Player.StarLevel;
                _badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_levelBadgeLevel);
            }
            else
            {
                _levelBadge = CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
                _levelBadgeLevel = 1;
                _badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(1);
            }

            RaisePropertyChanged("UserLevelIcon", UserLevelIcon);
            RaisePropertyChanged("LevelBadgeLevel", LevelBadgeLevel);
            RaisePropertyChanged("BadgeTitleColor", BadgeTitleColor);
        }
    }

    /// <summary>
    /// The local player's own row, and any row without both entries, is never playable. Otherwise a
    /// row within five ranks of the device user is playable; device rank 10 allows ranks 5 to 15,
    /// and rank 10 itself falls through to the list check. Rows that fall through are unplayable in
    /// the global list and playable in the buddies list. A device rank of 0 or less skips the
    /// window test.
    /// </summary>
    public bool IsUserPlayable
    {
        get
        {
            if(_leaderboardEntry != null && _deviceUser != null)
            {
                if(_leaderboardEntry.UserId == CommonServiceFactory.GetService<UserService>().User.Id)
                {
                    return false;
                }
                else if(_leaderboardEntry.Rank != _deviceUser.Rank &&
                    _deviceUser.Rank > 0 &&
                    _leaderboardEntry.Rank <= _deviceUser.Rank + 5 &&
                    _leaderboardEntry.Rank >= _deviceUser.Rank - 5)
                {
                    return true;
                }
                else if(CommonServiceFactory.GetService<CommunityEventLeaderboardViewModel>().IsGlobalList)
                {  
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        } 
    }

    public bool ShowRank{ get{ return _showRank;} }

    /// <summary>
    /// Asks GamesManager for a game using the shown player's name. When a game comes back, the PVP
    /// gameboard view model is fetched, given the game and shown. The searching flag is cleared in
    /// the callback whether or not a game was created.
    /// </summary>
    public void CreatePVPGame()
    {
        if( !_isSearching)
        {
            _isSearching = true;

            if(_leaderboardEntry != null)
            {
                CommonServiceFactory.GetService<GamesManager>().CreateGame(_leaderboardEntry.Player.Name,(err, newGame) => {
                    _isSearching = false;
                    
                    if (newGame != null)
                    {
                        CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) => {
                            gameboardView.Game = newGame;
                            gameboardView.Show(false);
                        });
                    }
                });
            }
        }
    }


    /// <summary>
    /// Ranks below 100 return formatted; 42 gives "42". Reading the text for a rank of 100 or more,
    /// or with no entry, also clears ShowRank and notifies it. 1500 gives "1,500", using the
    /// current culture's group separator.
    /// </summary>
    public string RankText
    {
        get
        {
            if(_leaderboardEntry != null && _leaderboardEntry.Rank < 100)
            {
                return _leaderboardEntry.Rank.ToString("n0");
            }
            else
            {
                _showRank = false;
                RaisePropertyChanged("ShowRank",ShowRank);
                return _leaderboardEntry != null ? _leaderboardEntry.Rank.ToString("n0") : string.Empty;
            }
        }
    }
    /// <summary>
    /// Falls back to a localized loading label until both the entry and its player are set.
    /// </summary>
    public string UserNameText
    {
        get
        {
            if (_leaderboardEntry != null && _leaderboardEntry.Player != null)
                return _leaderboardEntry.Player.Name;
            else
                return LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...",
                    "Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
        }
    }
    /// <summary>
    /// Score with group separators, followed by the string CommodityStringHelper returns for the
    /// current event's commodity key; null with no entry.
    /// </summary>
    public string ScoreText
    {
        get
        {
            if (_leaderboardEntry != null) {
                return string.Format("{0:n0}{1}",_leaderboardEntry.Score,CommodityStringHelper.GetSprite(CommonServiceFactory.GetService<CommunityEventManager>().CurrentEvent.CommodityKey));
            }

            else
            {
                return null;
            }
        }
    }
    public Sprite UserProfilePicture
    {
        get
        {
            return _profileImage;
        }
    }
    /// <summary>
    /// Falls back to the default frame sprite while nothing is stored, for example while a remote
    /// frame load is still pending.
    /// </summary>
    public Sprite UserVanityFrame 
    { 
        get 
        { 
            if(_vanityFrame != null)
            {
                return _vanityFrame;
            }
            else
            {
                return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite; 
            }
        } 
    }
    /// <summary>
    /// Falls back to the level-1 badge before LoadImages has stored one.
    /// </summary>
    public Sprite UserLevelIcon 
    { 
        get 
        { 
            if(_levelBadge != null)
            {
                return _levelBadge;
            }
            else
            {
                return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
            }
        } 
    }
    public int LevelBadgeLevel
    {
        get{ return _levelBadgeLevel; }
    }
    public Color BadgeTitleColor
    {
        get{ return _badgeTitleColor; }
    }
}
