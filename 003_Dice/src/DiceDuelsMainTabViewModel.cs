/*
 * Backs the main Dice Duels tab with bindable properties: player name, profile picture and frame,
 * ranked stats, rank icons, play button text, recent ranked games and a free-duel countdown. Start
 * registers the model and subscribes to the ranked-play and games managers, whose change events
 * re-raise property notifications. OnEnable starts the Setup coroutine, which waits for services
 * and authentication, shows default images, then swaps in the user picture and equipped vanity
 * frame as they load. The countdown lives in _nextFreeTimeRemaining, and reading NextFreeTitle
 * schedules a coroutine that decrements it and reads the title again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class DiceDuelsMainTabViewModel : ViewModel
{
    private RankedPlayManager _rankedPlayManager;
    private StaticImages _staticImages;
    private RankedPlaySeasonModel _activeSeason;
    private UserService _userService;
    private Sprite _playerProfilePicture;
    private Sprite _playerProfileFrame;
    private GamesManager _gamesManager;
    /// <summary>
    /// Upper bound on how many ranked games RankedGames returns.
    /// </summary>
    private int _maxRecentGames = 20;
    /// <summary>
    /// Seconds until the next free ante. -1 means it must be reloaded from the active season on the
    /// next NextFreeTitle read, and 0 means no countdown is running.
    /// </summary>
    private int _nextFreeTimeRemaining = -1;
    /// <summary>
    /// Each countdown step is started through StartOrRestartCoroutine against this one field.
    /// </summary>
    private Coroutine _nextFreeTimeCoroutine;

    public DiceDuelsMainTabViewModel()
    {
    }

    protected override void Start()
    {
        CommonServiceFactory.Register(this);

        _staticImages = CommonServiceFactory.GetService<StaticImages>();

        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        _rankedPlayManager.OnPropertyChanged += RankedPlayUpdate;

        _gamesManager = CommonServiceFactory.GetService<GamesManager>();
        // Any games-manager change refreshes the RankedGames binding, whatever property name it
        // carries.
        _gamesManager.OnPropertyChanged += (propertyName) =>
        {
            RaisePropertyChanged("RankedGames", this.RankedGames);
        };

        // Seeds _activeSeason and raises a refresh right away, without waiting for the manager's
        // first event.
        RankedPlayUpdate("SeasonsUpdated");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Setup runs on every enable, so the picture and frame are reloaded each time the tab is
        // shown.
        StartCoroutine(this.Setup());

        // Unity calls OnEnable before Start, so on the first enable both managers are still null
        // and these steps are skipped. Start covers that case, and later enables request fresh
        // seasons and re-raise the games list.
        if(_rankedPlayManager != null)
        {
            _rankedPlayManager.UpdateSeasons(true);
        }

        if(_gamesManager != null)
        {
            RaisePropertyChanged("RankedGames", this.RankedGames);
        }
    }

    IEnumerator Setup()
    {
        _userService = CommonServiceFactory.GetService<UserService>();

        // Waits until the services are initialized and authentication is ready, because the user
        // is read immediately afterwards.
        yield return new WaitWhile(() => { return ( !AppConfig.IsTorneVikServicesInitialized || !CommonServiceFactory.GetService<AuthenticationManager>().IsReadyToPlay ); });
        // A default picture keyed by user id is shown first. It is replaced below only when a
        // large picture URL exists.
        _playerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_userService.User.Id);
        _playerProfileFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("ProfileImage", this.ProfileImage);
        RaisePropertyChanged("Frame", this.Frame);
        if (_userService.User != null && _userService.User.UserPicture.Large != null)
        {
            
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_userService.User.UserPicture.Large, true, (Sprite texture) =>
            {
                this._playerProfilePicture = texture;
                RaisePropertyChanged("ProfileImage", this.ProfileImage);
            });
        }

        var vanItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        var result = vanItemManager.HasSetEquippedVanityItems;
        // Polls once per frame until the vanity manager reports that equipped items are set, since
        // the frame lookup below depends on them.
        while (!result)
        {
            result = vanItemManager.HasSetEquippedVanityItems;
            yield return null;
        }

        // Looks up the equipped key in the "VanityFrames" domain and loads its sprite, replacing
        // the default frame when the callback fires.
        StartCoroutine(vanItemManager.GetEquippedCommodityKeyFromDomain(
                   "VanityFrames", (string key) =>
                   {
                       CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, (texture) =>
                       {
                           this._playerProfileFrame = texture;
                           RaisePropertyChanged("Frame", this.Frame);
                       });
                   }));

    }

    public void RankedPlayUpdate(string propertyName)
    {
        // A null property name is raised here as the whole-model refresh after a season change.
        if(propertyName == "SeasonsUpdated")
        {
            _activeSeason = _rankedPlayManager.ActiveSeason;
            _nextFreeTimeRemaining = -1;  //reset this to get new time on property change.
            RaisePropertyChanged(null, null);
        }
        else if (propertyName == "QueuedTierUp")
        {
            // "QueuedTierUp" refreshes only the rank icons and progress. Any other property name
            // is ignored.
            RaisePropertyChanged("RankIcon", this.RankIcon);
            RaisePropertyChanged("NextRankIcon", this.NextRankIcon);
            RaisePropertyChanged("GamesToNextRank", GamesToNextRank);
        }
    }

    public float GamesToNextRank
    {
        get
        {
            if (_rankedPlayManager == null)
                return 0;

            return _rankedPlayManager.GamesToNextRank;
        }
        // Writes are discarded. The value always comes from the ranked-play manager, or 0 before
        // Start.
        set { }
    }

    public string PlayerName
    {
        get
        {
            var userService = CommonServiceFactory.GetService<UserService>();
            if (userService != null && userService.User != null)
            {
                return userService.User.Name;
            }
            return string.Empty;
        }
    }

    public string RankedWins
    {
        get
        {
            if (_activeSeason != null)
            {
                // "{0:n0}" adds group separators and drops decimals, so 12345 shows as "12,345"
                // under en-US culture.
                return string.Format("{0:n0}", _activeSeason.Player.Rank.Wins);
            }
            return "0";
        }
    }

    public string AverageScore
    {
        get
        {
            if (_activeSeason != null)
            {
                return string.Format("{0:n0}", _activeSeason.Player.AverageScore);
            }
            return "0";
        }
    }

    public Sprite ProfileImage
    {
        get
        {
            return _playerProfilePicture;
        }
    }

    public Sprite Frame
    {
        get
        {
            return _playerProfileFrame;
        }
    }

    public Sprite RankIcon
    {
        get
        {
            if (_activeSeason != null && _staticImages != null)
            {
                // Expects a tier and a level. Any other array length falls through to the default
                // rank icon.
                int[] tierAndLevel = _rankedPlayManager.GetTierAndLevel(_activeSeason);
                if (tierAndLevel.Length == 2)
                {
                    var sprite = _staticImages.GetSeasonIconSprite(tierAndLevel[0], tierAndLevel[1]);
                    return sprite;
                }
            }

            return CommonServiceFactory.GetService<StaticImages>().DefaultRankIconSprite;
        }
    }

    public Sprite NextRankIcon
    {
        get
        {
            // Falls back to the default rank icon when the manager has no next-rank image.
            var sprite = _rankedPlayManager.GetNextRankImage();
            if(sprite != null)
            {
                return sprite;
            }

            return CommonServiceFactory.GetService<StaticImages>().DefaultRankIconSprite;
        }
    }

    public void CreateRankedGameButtonPressed()
    {
        _rankedPlayManager.CreateRankedGame(StartContext.CasualDefaultRanked);
    }

    public string PlayText
    {
        get
        {
            // Until a current tier is known, the button reads "Please wait".
            if (_rankedPlayManager != null && _rankedPlayManager.GetCurrentTier() != null)
            {
                if (!_activeSeason.Player.HasFreeAnte)
                {
                    var ante = _rankedPlayManager.GetCurrentTier().AnteCost;
                    var spriteString = string.Empty;
                    // Builds the ante part of the label: a quantity of 50 gives " 50 " followed by
                    // the commodity sprite, placed into "Play Ranked -{0}".
                    spriteString += " " + ante.Quantity + " ";
                    spriteString += CommodityStringHelper.GetSprite(ante.CommodityKey);
                    return string.Format(LocalizationManager.GetString("DiceDuelsPlay", "Play Ranked -{0}", "Text shown on the play button in the DiceDuelsMenu"), spriteString);
                }
                else
                {
                    return LocalizationManager.GetString("DiceDuelsPlayFree", "Play Ranked - FREE", "Text shown on the play button in the DiceDuelsMenu when the player has free entry");
                }

            }
            return "Please wait";
        }
    }

    public IEnumerable<GameInfoDto> RankedGames
    {
        get
        {
            // Deferred query: keeps only ranked games and orders them so the most recent last move
            // comes first.
            var games = from game in _gamesManager.GameSummaries
                        where game.IsRanked
                        orderby game.LastMoveDate descending
                        select game;
            // Caps the list at _maxRecentGames, which is the 20 newest games with the default
            // value.
            if (games.Count() > _maxRecentGames)
            {
                return games.Take(_maxRecentGames);
            }
            return games;
        }
    }

    public bool HasFreeDuel
    {
        get
        {
            // With no season or no positive countdown this reports true. Only a running countdown
            // defers to the season's HasFreeAnte flag.
            if (_activeSeason != null && _nextFreeTimeRemaining > 0)
            {
                return _activeSeason.Player.HasFreeAnte;
            }
            return true;
        }
    }

    public string NextFreeTitle
    {
        get
        {
            // The first read after a reset loads the seconds from the season, clamped to at least
            // 0. It then notifies HasFreeDuel, because that property depends on this value.
            if (_nextFreeTimeRemaining == -1 && _activeSeason != null && _activeSeason.Player != null)
            {
                _nextFreeTimeRemaining = Mathf.Max(0, _activeSeason.Player.RemainingSecondsBeforeNextFreeAnte);
                RaisePropertyChanged("HasFreeDuel", HasFreeDuel);
            }

            // TimeSpan(0, 0, s) splits the seconds into days, hours, minutes and seconds. Zero
            // parts are left out of the text, and at 0 the time text is empty.
            var timeSpan = new TimeSpan(0, 0, _nextFreeTimeRemaining);
            var displayTime = string.Empty;
            if (_nextFreeTimeRemaining > 0)
            {
                // Over an hour, the text shows days, hours and minutes and ticks every 60 s, so
                // 5400 gives "01h 30m". Otherwise it shows minutes and seconds and ticks every
                // second, so 125 gives "02m 05s".
                if (_nextFreeTimeRemaining > 3600)
                {
                    displayTime += timeSpan.Days > 0 ? timeSpan.Days.ToString("00") + "d " : string.Empty;
                    displayTime += timeSpan.Hours > 0 ? timeSpan.Hours.ToString("00") + "h " : string.Empty;
                    displayTime += timeSpan.Minutes > 0 ? timeSpan.Minutes.ToString("00") + "m" : string.Empty;
                    // Ticks are scheduled only while the component is active, since a coroutine
                    // cannot be started on an inactive object.
                    if (isActiveAndEnabled)
                    {
                        this.StartOrRestartCoroutine(ref _nextFreeTimeCoroutine, UpdateNextFreeTime(60));
                    }
                }
                else
                {
                    displayTime += timeSpan.Minutes > 0 ? timeSpan.Minutes.ToString("00") + "m " : string.Empty;
                    displayTime += timeSpan.Seconds > 0 ? timeSpan.Seconds.ToString("00") + "s" : string.Empty;
                    if (isActiveAndEnabled)
                    {
                        this.StartOrRestartCoroutine(ref _nextFreeTimeCoroutine, UpdateNextFreeTime(1));
                    }
                }
            }

            return string.Format(LocalizationManager.GetString("NextFreeTitle", "Next FREE Dice Duel in: {0}", "Title text displayed for the dice duels next free duel header"), displayTime);
        }
    }

    public IEnumerator UpdateNextFreeTime(float delay)
    {
        // After the delay, subtracts the elapsed seconds and reads NextFreeTitle again, which
        // schedules the next tick. The chain stops once the count is no longer positive or the
        // view is disabled.
        yield return new WaitForSeconds(delay);

        if (_nextFreeTimeRemaining > 0 && isActiveAndEnabled)
        {
            _nextFreeTimeRemaining -= (int)delay;
            RaisePropertyChanged("NextFreeTitle", NextFreeTitle);
        }
    }
}
