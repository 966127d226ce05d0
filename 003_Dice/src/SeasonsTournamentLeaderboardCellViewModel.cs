/*
 * Presents one row of a seasons tournament leaderboard. SetData takes an entry, works out whether
 * it is the current user's row and whether its rank is in the top five, clears the cached sprites
 * and calls LoadImages to fill them again. Sprites that arrive through callbacks are stored and
 * announced with RaisePropertyChanged, and the sprite getters fall back to StaticImages defaults
 * while a field is still null. The text getters read the stored entry directly, and CreatePVPGame
 * starts a game against the row's player and opens the gameboard once the game exists.
 */
using System.Text;

using RentaFen;

using Dice.Client.Modules.Localization;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

using Dice.Client.Modules.Game;

public class SeasonsTournamentLeaderboardCellViewModel : ViewModel
{
    private TorneVik.Common.LeaderboardEntry<DiceUserInfo> _leaderboardEntry;
    private SeasonsLeaderboardViewModel _seasonVM;

    private Sprite _profileImage;
    private Sprite _vanityFrame;
    private Sprite _levelBadge;
    private Sprite _rankImage;
    private bool _isSearching;
    private int _levelBadgeLevel = 1;
    private bool _isTopFive;
    private bool _isRankOne;
    private Color _badgeTitleColor = Color.black;
    private bool _isDeviceUser;

    public SeasonsTournamentLeaderboardCellViewModel()
    {
    }

    protected override void Start()
    {
        base.Start();

        // On each version change only UserNameText is raised again; no other property is
        // re-announced here.
        RegisterVersionChangeHandler(evt =>
        {
            RaisePropertyChanged("UserNameText", UserNameText);
        });
    }

    public override void SetData(object data)
    {
        _leaderboardEntry = data as TorneVik.Common.LeaderboardEntry<TorneVik.Dice.Common.DiceUserInfo>;
        // True when the entry's UserId equals the UserId of the UserInfo service, and false with
        // no entry. It drops the presence prefix in UserNameText and makes IsUserPlayable false.
        _isDeviceUser = _leaderboardEntry != null && _leaderboardEntry.UserId == CommonServiceFactory.GetService<TorneVik.Common.UserInfo>().UserId;
        _seasonVM = CommonServiceFactory.GetService<SeasonsLeaderboardViewModel>();
        // A rank of 5 or below counts as top five: rank 5 gives true, rank 6 gives false, and a
        // rank of 0 or below also passes.
        _isTopFive = _leaderboardEntry != null && !(_leaderboardEntry.Rank > 5);
        _isRankOne = _leaderboardEntry != null && _leaderboardEntry.Rank == 1 ? true : false;

        // Each image is fetched only while its field is still null. Every SetData clears the
        // images first, so they are fetched again for the new entry.
        _profileImage = null;
        _vanityFrame = null;
        _levelBadge = null;
        _rankImage = null;
        LoadImages();
        RaisePropertyChanged();
    }

    private void LoadImages()
    {
        // A remote picture URL is used when present; otherwise a default picture chosen from the
        // player's UserId is set at once and announced.
        if (_profileImage == null && _leaderboardEntry != null)
        {
            if (!string.IsNullOrEmpty(_leaderboardEntry.Player.UserPicture.Medium))
            {
                // The sprite is stored only when the callback runs, so until then
                // UserProfilePicture returns the generic default sprite.
                CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSpriteAsync(_leaderboardEntry.Player.UserPicture.Medium, texture =>
                {
                    _profileImage = texture;
                    RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
                });
            }
            else
            {
                _profileImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_leaderboardEntry.Player.UserId);
                RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
            }

        }

        if (_vanityFrame == null && _leaderboardEntry != null)
        {
            // The frame is built from the player's equipped vanity items; until the callback
            // stores it, UserVanityFrame returns the default frame.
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

        // Only top-five rows get a rank image, picked by the entry's rank; other rows keep
        // _rankImage null and UserRankImage returns the rank 1 sprite.
        if (_rankImage == null && _isTopFive)
        {
            if (_leaderboardEntry != null)
            {
                _rankImage = CommonServiceFactory.GetService<StaticImages>().LeaderboardTopFiveRankSprite((int)_leaderboardEntry.Rank);
            }
            else
            {
                _levelBadge = CommonServiceFactory.GetService<StaticImages>().LeaderboardTopFiveRankSprite(1);
            }
        }
    }

    public bool IsUserPlayable
    {
        get
        {
            // A row is playable only on a non-global list, with an entry loaded, and when it is
            // not the current user's own row.
            return _seasonVM != null && !_seasonVM.IsGlobalList && _leaderboardEntry != null && !_isDeviceUser;
        }
    }

    public bool IsTopFive
    {
        get { return _isTopFive; }
    }

    public bool IsRankOne
    {
        get { return _isRankOne; }
    }

    public void CreatePVPGame()
    {
        // _isSearching blocks repeated taps: it is set before CreateGame and cleared only inside
        // its callback, so a second call before the callback runs does nothing.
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

    public void ShowStats()
    {
        var views = CommonServiceFactory.GetService<Views>();
        if (views.StatsView != null)
        {
            // Reads the entry's player without a null check, so SetData must have stored an entry
            // first.
            views.StatsView.SetStatsSettings(false, false, _leaderboardEntry.Player.FromDiceUserInfo());
           CommonServiceFactory.GetService<RootViewStack>().Push(views.StatsView);
        }
    }

    public string RankText
    {
        // Formatted with "n0": rank 1234 shows as "1,234" under a culture that groups with commas;
        // no entry gives an empty string.
        get { return _leaderboardEntry == null ? string.Empty : _leaderboardEntry.Rank.ToString("n0"); }
    }

    public string UserNameText
    {
        get
        {
            if (_leaderboardEntry != null && _leaderboardEntry.Player != null)
            {
                string userName = string.Empty;
                // The current user's row shows the bare name; other rows get the presence string
                // joined to the name with no separator.
                if (!_isDeviceUser)
                {
                    userName = _leaderboardEntry.Player.GetPresenceString();
                }
                return userName + _leaderboardEntry.Player.Name;
            }
            else
                return LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...", "Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
        }
    }

    public string ScoreText
    {
        get 
        {
            if (_leaderboardEntry != null)
            {
                // Dms seasons use the crown sprite text, others the trophy. Score 12345 gives
                // "12,345", then a space and the sprite text, or "12,345" alone if the sprite text
                // is empty.
                string sprite = _seasonVM.SeasonDisplayType == SeasonsLeaderboardViewModel.SeasonType.Dms ? CommodityStringHelper.GetSprite("EventCurrencyCrown") : CommodityStringHelper.GetSprite("EventCurrencyTrophy");

                if (string.IsNullOrEmpty(sprite))
                {
                    return _leaderboardEntry.Score.ToString("n0");
                }
                else
                {
                    return _leaderboardEntry.Score.ToString("n0") + " " + sprite;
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
            if (_vanityFrame != null)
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

    public Sprite UserRankImage
    {
        get
        {
            if (_rankImage != null)
            {
                return _rankImage;
            }
            else
                return CommonServiceFactory.GetService<StaticImages>().LeaderboardTopFiveRankSprite(1);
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
