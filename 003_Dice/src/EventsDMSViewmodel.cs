/*
 * Backs the DMS events screen: a live season countdown, the list of defeated masters for the
 * active season, and the towers that are currently active. Start subscribes to the season manager,
 * the towers manager and the login event, asks for a season refresh and loads the history. After
 * that, a season change or a login reloads the history, and a towers change raises ActiveDMS
 * again. While the screen is enabled, a coroutine raises the countdown once every
 * TimerRefreshSeconds; it is stopped on disable and restarted on enable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;
using Dice.Client.DiceMasters;

public class EventsDMSViewmodel : ViewModel
{
    /// <summary>
    /// Null until the first history response arrives; HasRewards and DefeatedMasters read it
    /// through null-safe helpers.
    /// </summary>
    private List<DefeatedMasterModel> _masters;

    private const float TimerRefreshSeconds = 1;
    Coroutine _refreshTimerRoutine;

    public EventsDMSViewmodel()
    {
    }

    protected override void Start()
    {
        CommonServiceFactory.GetService<DMSSeasonManager>().OnPropertyChanged +=
            property =>
                {
                    // A season change updates both the countdown and the history, because the
                    // history request is keyed by the active season.
                    if (property == DMSSeasonManager.SeasonProperty)
                    {
                        RaisePropertyChanged("ChallengeEndTimer", ChallengeEndTimer);

                        ReloadRewardHistory();
                    }
                };
        CommonServiceFactory.GetService<TowersManager>().OnPropertyChanged +=
            delegate(string propertyName)
                {
                    if (propertyName == "Towers")
                    {
                        RaisePropertyChanged("ActiveDMS", ActiveDMS);
                    }
                };

        CommonServiceFactory.GetService<DMSSeasonManager>().UpdateSeasons(true);

        ReloadRewardHistory();

        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt => ReloadRewardHistory());
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Stops any routine still held, so that a second enable never leaves two timers running.
        if(_refreshTimerRoutine != null)
        {
            StopCoroutine(_refreshTimerRoutine);
            _refreshTimerRoutine = null;
        }

        _refreshTimerRoutine = StartCoroutine(RefreshTimerRoutine());
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        // The towers refresh and the FTUE check run only if the screen is still active when its
        // transition ends.
        if (isActiveAndEnabled)
        {
            RaisePropertyChanged("ActiveDMS", ActiveDMS);

            CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.DMSMenu);
        }
    }

    protected void OnDisable()
    {
        if (_refreshTimerRoutine != null)
        {
            StopCoroutine(_refreshTimerRoutine);
            _refreshTimerRoutine = null;
        }
    }

    public void ReloadRewardHistory()
    {
        DmsSeasonDto season = CommonServiceFactory.GetService<DMSSeasonManager>().ActiveSeason;
        // With no active season yet, nothing is requested; the season-change handler set up in
        // Start calls this again later.
        if (season == null)
            return;
        NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetDMSHistory(season.Season.SeasonKey, 10, null, response =>
        {
            // A failed or empty response leaves the previous list and its bindings unchanged.
            if (response.Error == null && response.Data != null)
            {
                _masters = response.Data.DefeatedMasters;
                
                RaisePropertyChanged("DefeatedMasters", DefeatedMasters);
                RaisePropertyChanged("HasRewards", HasRewards);
            }
        });

        NetworkService.QueueNetworkRequest(request);
    }

    public void OnLoaded()
    {
        CommonServiceFactory.Register<EventsDMSViewmodel>(this);
    }

    public bool HasRewards
    {
        get { return _masters.NullSafeAny(); }
    }

    public IEnumerable<DefeatedMasterModel> DefeatedMasters
    {
        get { return _masters.NullSafeEnumerable(); }
    }

    public string ChallengeEndTimer
    {
        get
        {

            DmsSeasonDto season = CommonServiceFactory.GetService<DMSSeasonManager>().ActiveSeason;
            // Text is shown only inside the season window, with the start included and the end
            // excluded; outside it, the result is null.
            if (season != null && season.Season != null && season.Season.StartDate <= NetworkService.ApproximateServerTime && season.Season.EndDate > NetworkService.ApproximateServerTime)
            {
                TimeSpan endsIn = season.Season.EndDate - NetworkService.ApproximateServerTime;

                // The largest nonzero unit picks the format. For example, 1 day 3 hours 20 minutes
                // gives "1d 3h 20m", and 0 days 2 hours 5 minutes 9 seconds gives "2h 5m 9s".
                if (endsIn.Days > 0)
                {
                    return string.Format(LocalizationManager.GetString("SeasonEndsInDays2", "Season Ends in: {0}d {1}h {2}m", "Shown on banner in DMS Lobby when season has at least one day left before expiring."), endsIn.Days, endsIn.Hours, endsIn.Minutes);
                }

                if (endsIn.Hours > 0)
                {
                    return string.Format(LocalizationManager.GetString("SeasonEndsInHours2", "Season Ends in: {0}h {1}m {2}s", "Shown on banner in DMS Lobby when season has at least one hour left before expiring."), endsIn.Hours, endsIn.Minutes, endsIn.Seconds);
                }

                if (endsIn.Minutes > 0)
                {
                    return string.Format(LocalizationManager.GetString("SeasonEndsInMinutes2", "Season Ends in: {0}m {1}s", "Shown on banner in DMS Lobby when season has at least one minute left before expiring."), endsIn.Minutes, endsIn.Seconds);
                }

                return string.Format(LocalizationManager.GetString("SeasonEndsInSeconds2", "Season Ends in: {0}s", "Shown on banner in DMS Lobby when season has less than a minute before expiring."), endsIn.Seconds);
            }

            return null;
        }
    }


    private IEnumerator<WaitForSeconds> RefreshTimerRoutine()
    {
        // Raises before the first wait, so the countdown updates as soon as the screen is enabled.
        while (true)
        {
            RaisePropertyChanged("ChallengeEndTimer", ChallengeEndTimer);
            yield return new WaitForSeconds(TimerRefreshSeconds);
        }
    }

    public IEnumerable<TowerInfoModel> ActiveDMS
    {
        get
        {
            // Evaluated lazily, so IsActive is checked each time the result is enumerated.
            return CommonServiceFactory.GetService<TowersManager>().Towers.Where(x => x.IsActive());
        }
    }
}
