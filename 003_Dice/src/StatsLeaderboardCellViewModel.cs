/*
 * Presents one row of a stats leaderboard ranked by XP. SetData stores the entry, compares it with
 * the device user held by StatsLeaderboardViewModel, clears the cached sprites and reloads them in
 * LoadImages, whose callbacks store each sprite and raise its change. Rows ranked 100 or more use
 * another layout: RankText hides the rank column, UserNameText shows the rank number, and SubText
 * carries the player's name with the XP. IsUserPlayable decides which rows offer a game, and
 * CreatePVPGame starts one and opens the gameboard.
 */
using System.Text;

using RentaFen;

using Dice.Client.Modules.Localization;
using TorneVik.Common;
using TorneVik.Dice.Common;

using UnityEngine;

using Dice.Client.Modules.Game;

public class StatsLeaderboardCellViewModel : ViewModel
{
    private LeaderboardUserInfoEntry _leaderboardEntry;
    /// <summary>
    /// Read from StatsLeaderboardViewModel on each SetData; used to flag the own row and, on the
    /// global list, to find rows within two ranks of it.
    /// </summary>
    private LeaderboardUserInfoEntry _deviceUser;
    private Sprite _profileImage;
    private Sprite _vanityFrame;
    private Sprite _levelBadge;
    private bool _isSearching;
    private int _levelBadgeLevel = 1;
    private bool _showRank = true;
    private Color _badgeTitleColor = Color.black;
    private bool _isDeviceUser;

    public StatsLeaderboardCellViewModel()
    {
    }

    protected override void Start()
    {
        base.Start();

        // Both properties raised here may contain localized text.
        RegisterVersionChangeHandler(evt =>
        {
            RaisePropertyChanged("UserNameText", UserNameText);
            RaisePropertyChanged("SubText", SubText);
        });
    }

    public override void SetData(object data)
    {
        _leaderboardEntry = data as LeaderboardUserInfoEntry;
        _deviceUser = CommonServiceFactory.GetService<StatsLeaderboardViewModel>().DeviceUser;

        // This is the only place _isDeviceUser is set; a reused cell clears it first.
        _isDeviceUser = false;
        // The IsDeviceUser change is raised here only for the true case.
        if (_leaderboardEntry != null && _deviceUser != null && _leaderboardEntry.UserId == _deviceUser.UserId)
        {
            _isDeviceUser = true;
            RaisePropertyChanged("IsDeviceUser", IsDeviceUser);
        }

        // Every SetData clears the images first, so they are fetched again for the new entry.
        _profileImage = null;
        _vanityFrame = null;
        _levelBadge = null;
        LoadImages();
        RaisePropertyChanged();
    }

    public bool IsDeviceUser
    {
        get { return _isDeviceUser; }
    }

    private void LoadImages()
    {
        if (_profileImage == null && _leaderboardEntry != null)
        {
            // UserPicture is checked for null before its Medium URL is read.
            if (_leaderboardEntry.Player.UserPicture != null && !string.IsNullOrEmpty(_leaderboardEntry.Player.UserPicture.Medium))
            {
                CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSpriteAsync(_leaderboardEntry.Player.UserPicture.Medium, texture =>
                {
                    _profileImage = texture;
                    RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
                });
            }
            else
            {
                // The default picture is assigned without raising UserProfilePicture here; it is
                // set before the RaisePropertyChanged() call that ends SetData.
                _profileImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_leaderboardEntry.Player.UserId);
            }

        }

        if (_vanityFrame == null && _leaderboardEntry != null)
        {
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_leaderboardEntry.Player.EquippedVanityItems, texture =>
                {
                    _vanityFrame = texture;
                    RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
                });
        }

        // Badge sprite, level and title colour are set together so the three raised properties
        // agree; with no entry all three use level 1.
        if (_levelBadge == null)
        {
            if (_leaderboardEntry != null)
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

    public bool IsUserPlayable
    {
        get
        {
            // On the global list a row is playable only near the device user: device rank 10 makes
            // ranks 8, 9, 11 and 12 playable, but not 10 or 13. A device rank of 0 or below, or
            // ShowNearbyUsers off, makes no row playable.
            if (CommonServiceFactory.GetService<StatsLeaderboardViewModel>().IsGlobalList)
            {
                if (_leaderboardEntry != null && _deviceUser != null
                    && _leaderboardEntry.Rank != _deviceUser.Rank && _deviceUser.Rank > 0
                    && _leaderboardEntry.Rank <= (_deviceUser.Rank + 2) && _leaderboardEntry.Rank >= (_deviceUser.Rank - 2)
                    && CommonServiceFactory.GetService<StatsLeaderboardViewModel>().ShowNearbyUsers)
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // On other lists any row other than the device user's own is playable, but only
                // once DeviceUser is known.
                if (_leaderboardEntry != null && _deviceUser != null && _leaderboardEntry.UserId != _deviceUser.UserId)
                {
                    return true;
                }
                else
                    return false;
            }
        }

    }

    public bool ShowRank
    {
        get { return _showRank; }
    }

    public void CreatePVPGame()
    {
        // _isSearching is set before CreateGame and cleared only in its callback, so repeated taps
        // before the callback runs do nothing.
        if (!_isSearching)
        {
            _isSearching = true;

            if (_leaderboardEntry != null)
            {
                CommonServiceFactory.GetService<GamesManager>().CreateGame(
                    _leaderboardEntry.Player.Name, (err, newGame) =>
                    {
                        _isSearching = false;
                        // With no game returned no gameboard is opened; err is not read here.
                        if (newGame != null)
                        {
                            CommonServiceFactory.GetService<Dice.Client.GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
                            {
                                gameboardView.Game = newGame;
                                gameboardView.Show(false);
                            });
                        }
                    }, TorneVik.Common.StartContext.LeaderboardCell);
            }
        }
    }

    public string RankText
    {
        get
        {
            // Reading this getter changes _showRank; ShowRank is raised on this branch only when
            // the flag flips back to true, so repeated reads for a low rank raise nothing.
            if (_leaderboardEntry != null && _leaderboardEntry.Rank < 100)
            {
                if (!_showRank)
                {
                    _showRank = true;
                    RaisePropertyChanged("ShowRank", ShowRank);
                }
                return _leaderboardEntry.Rank.ToString("n0");
            }
            else
            {
                // Reading this property for rank 100 or more, or with no entry, hides the rank
                // column. Reading it again with a rank below 100 shows the column again.
                _showRank = false;
                RaisePropertyChanged("ShowRank", ShowRank);
                return string.Empty;
            }
        }
    }

    public string UserNameText
    {
        get
        {
            if (_leaderboardEntry != null && _leaderboardEntry.Player != null)
            {
                // From rank 100 on, the name slot shows the rank instead: rank 150 gives "150",
                // and the name moves to SubText.
                if (_leaderboardEntry.Rank < 100)
                {
                    string userName = string.Empty;
                    // The device user's row shows the bare name; other rows get the presence
                    // string joined to the name with no separator.
                    if (!_isDeviceUser)
                    {
                        userName = _leaderboardEntry.Player.GetPresenceString();
                    }
                    return userName + _leaderboardEntry.Player.Name;
                }
                else
                    return _leaderboardEntry.Rank.ToString("n0");
            }
            else
                return LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...", "Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
        }
    }

    public string SubText
    {
        get
        {
            if (_leaderboardEntry != null)
            {
                if (_leaderboardEntry.Rank < 100)
                {
                    // Rank below 100: only the XP, so score 2500 gives "2,500 XP" with the
                    // fallback format string.
                    return string.Format(LocalizationManager.GetString("AwardsLeaderboardCellSubText", "{0:n0} XP", "Shown as the XP text on a leaderboard cell when the cell is loaded from the server"), _leaderboardEntry.Score);
                }
                else
                {
                    // Rank 100 or more: the name, with its presence prefix except on the device
                    // user's row, goes before the XP, as "Name 2,500 XP" with the fallback format.
                    string userName = string.Empty;
                    if (!_isDeviceUser)
                    {
                        userName = _leaderboardEntry.Player.GetPresenceString();
                    }

                    string playerName = userName + _leaderboardEntry.Player.Name;
                    return string.Format(LocalizationManager.GetString("AwardsLeaderboardCellHighRankSubText", "{0} {1:n0} XP", "Shown as the XP text on a leaderboard cell when the users rank is higher than 99"), playerName, _leaderboardEntry.Score);
                }
            }
            else
                return null;
        }
    }

    /// <summary>
    /// Each sprite getter returns the loaded sprite or a default, so bound views get a default
    /// image while a load is pending.
    /// </summary>
    public Sprite UserProfilePicture
    {
        get 
        {
            if (_profileImage != null)
                return _profileImage;
            else
                return CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
        }
    }

    public Sprite UserVanityFrame
    {
        get
        {
            if (_vanityFrame!= null)
                return _vanityFrame;
            else
                return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        }
    }

    public Sprite UserLevelIcon
    {
        get
        {
            if (_levelBadge != null)
                return _levelBadge;
            else
                return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
        }
    }

    public int LevelBadgeLevel
    {
        get { return _levelBadgeLevel; }
    }

    public Color BadgeTitleColor
    {
        get { return _badgeTitleColor; }
    }

}
