/*
 * Holds the Dice Duels menu shell: which of three sub-menus is shown, plus the active season's
 * title, subtitle, marquee image and time left until the season ends. Start subscribes to the
 * ranked-play manager and reads the current season. Each "SeasonsUpdated" event reads it again,
 * starts loading the season background as the marquee and raises a whole-model refresh. OnLoaded
 * registers the model, opens Main and pushes this view when a "/rankedPlay/open" deep link on host
 * "game" arrives. Reading SeasonExpires schedules a coroutine that raises it again, so the
 * countdown keeps itself running while the view is active.
 */
using System;
using System.Collections;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class DiceDuelsMenuViewModel : ViewModel
{
    private DiceDuelsMenuState _menuState;
    /// <summary>
    /// Lets the first OnEnable skip the season refresh, because Start reads the season itself.
    /// </summary>
    private bool _hasEnabledBefore;

    /// <summary>
    /// Declaration order matters: MenuState stores the integer value, NextMenu and PrevMenu step
    /// through it, and the setter clamps it between Leaderboard and Prizes.
    /// </summary>
    public enum DiceDuelsMenuState
    {
		Leaderboard,
        Main,
        Prizes,
    };

    private RankedPlayManager _rankedPlayManager;
    private UserService _userService;
    private TorneVik.Dice.Common.RankedPlaySeasonModel _activeSeason;
    private Sprite _topMarquee;
    private Coroutine _updateSeasonTimerCor;

    public DiceDuelsMenuViewModel()
    {
    }

    protected override void Start()
    {
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        _rankedPlayManager.OnPropertyChanged += GetActiveSeason;
        GetActiveSeason("SeasonsUpdated");
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (!_hasEnabledBefore)
        {
            _hasEnabledBefore = true;
            return;
        }

        if(_rankedPlayManager != null)
        {
            _rankedPlayManager.UpdateSeasons(true);
        }
    }

    public TorneVik.Dice.Common.RankedPlaySeasonModel ActiveSeason
    {
        get { return _activeSeason; }
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        if (this.isActiveAndEnabled)
        {
            CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.DiceDuelsDisplayed);
        }
    }

    public Sprite TopMarquee
    {
        get { return _topMarquee; }
    }

    public string SeasonTitle
    {
        get
        {
            if (_activeSeason != null)
            {
                return _activeSeason.Season.Name;
            }

            return string.Empty;
        }
    }

    public string SeasonSubtitle
    {
        get
        {
            if (_activeSeason != null)
            {
                return _activeSeason.Season.BannerSubtitle;
            }
            return "Dice Duels";
        }
    }

    public string SeasonExpires
    {
        get
        {
            // Measured against the approximate server clock. A season that has already ended, or
            // an inactive view, yields an empty string.
            if (_activeSeason != null && isActiveAndEnabled)
            {
                var timeSpan = _activeSeason.Season.EndDate - NetworkService.ApproximateServerTime;
                var time = string.Empty;
                if (timeSpan.CompareTo(TimeSpan.Zero) > 0)
                {
                    // Over a minute, the text shows days, hours and minutes and refreshes every 60
                    // s, so 1 day 2 h 5 m gives "01d 02h 05m". Otherwise it shows seconds and
                    // refreshes every second, so 42 s gives "42s ".
                    if (timeSpan.CompareTo(new TimeSpan(0, 1, 0)) > 0)
                    {
                        time += timeSpan.Days > 0 ? timeSpan.Days.ToString("00") + "d " : string.Empty;
                        time += timeSpan.Hours > 0 ? timeSpan.Hours.ToString("00") + "h " : string.Empty;
                        time += timeSpan.Minutes > 0 ? timeSpan.Minutes.ToString("00") + "m" : string.Empty;
                        this.StartOrRestartCoroutine(ref _updateSeasonTimerCor, UpdateSeasonExpires(60f));
                    }
                    else
                    {
                        time += timeSpan.Seconds > 0 ? timeSpan.Seconds.ToString("00") + "s " : string.Empty;
                        this.StartOrRestartCoroutine(ref _updateSeasonTimerCor, UpdateSeasonExpires(1f));
                    }
                } 

                return time;
            }
            return string.Empty;
        }
    }

    public IEnumerator UpdateSeasonExpires(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isActiveAndEnabled)
        {
            // Reading SeasonExpires inside this call schedules the next tick.
            RaisePropertyChanged("SeasonExpires", SeasonExpires);
        }
    }

    public void GetActiveSeason(string propertyName)
    {
        if (propertyName == "SeasonsUpdated")
        {
            _activeSeason = _rankedPlayManager.ActiveSeason;
            // The marquee changes only when the season has a background URL. Otherwise the
            // previous sprite stays.
            if (_activeSeason != null && _activeSeason.Season.BackgroundImageUrl != null)
            {
                CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_activeSeason.Season.BackgroundImageUrl, (Sprite texture) =>
                {
                    this._topMarquee = texture;
                    RaisePropertyChanged("TopMarquee", TopMarquee);
                });
            }
            RaisePropertyChanged(null, null);
        }
    }

    protected virtual void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        MenuState = (int)DiceDuelsMenuState.Main;

		DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>((evt) =>
		{
			// The host is compared case-sensitively, while the path is compared ignoring case.
			if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/rankedPlay/open", StringComparison.InvariantCultureIgnoreCase))
			{
				CommonServiceFactory.GetService<RootViewStack>().Push(this, false, true);
			}
			return;
		});
    }

    public void OpenLeaderboardMenu()
    {
		MenuState = (int)DiceDuelsMenuState.Leaderboard;
    }

    public void OpenMainMenu()
    {
        MenuState = (int)DiceDuelsMenuState.Main;
    }

    public void OpenPrizesMenu()
    {
        MenuState = (int)DiceDuelsMenuState.Prizes;
    }

    private void NextMenu()
    {
        // Relies on the MenuState setter's clamp, so stepping past Prizes or before Leaderboard
        // stays at that end.
        MenuState++;
    }

    private void PrevMenu()
    {
        MenuState--;
    }

    public int MenuState
    {
        get
        {
            return ((int)_menuState);
        }

        // Out-of-range values are clamped to 0 to 2 before the cast.
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            if (value > (int)DiceDuelsMenuState.Prizes)
            {
                value = (int)DiceDuelsMenuState.Prizes;
            }
            _menuState = (DiceDuelsMenuState)value;
            RaisePropertyChanged("MenuState", MenuState);
        }
    }
}
