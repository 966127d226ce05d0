/*
 * Shows the free daily tournament as an end-of-turn promotion, with its remaining time, the prizes
 * for first place and a play button. Start and OnEnable both get the TournamentManager service and
 * call GetTournament. GetTournament caches the free daily entry, notifies bindings and restarts a
 * timer coroutine that ticks once per second. Start also runs GetTournament again whenever the
 * manager reports a "Tournaments" change. The bound getters read only the cached _freeDaily, so
 * they return null until a tournament has been fetched.
 */
using System.Collections;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using System;

/// <summary>
/// Hooks into ViewModel pattern to display data in tournament end of turn prefab.
/// </summary>
public class EndOfTurnTournamentPrefab : ViewModel
{    
    private TournamentManager _tournamentManager;
    /// <summary>
    /// Cached free daily tournament. While it is null, every display getter returns null and
    /// OnClickPlay does nothing.
    /// </summary>
    private ClientTournamentDto _freeDaily;

    /// <summary>
    /// Handle of the UpdateTimer coroutine, kept so GetTournament can pass it to
    /// StartOrRestartCoroutine on each fetch.
    /// </summary>
    private Coroutine _updateTimerRoutine;

    public EndOfTurnTournamentPrefab()
    {
    }

    protected override void Start()
    {
        base.Start();
        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        GetTournament();

        _tournamentManager.OnPropertyChanged += propertyName =>
        {
            if (propertyName == "Tournaments")
            {
                GetTournament();
            }
        };
    }

    protected override void OnEnable()
    {     
        base.OnEnable();
        // In Unity, OnEnable runs before Start, so the service is looked up here too if it is
        // still missing.
        if(_tournamentManager == null)
        {
            _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        }
        GetTournament();
    }

    private void GetTournament()
    {
        if (_tournamentManager != null)
        {
            _freeDaily = _tournamentManager.GetFreeDaily();
            // A null property name is passed, as RefreshAllProperties also does, instead of naming
            // each bound property that depends on _freeDaily.
            RaisePropertyChanged(null, null);
            // The handle is passed by reference, so the field ends up holding the newly started
            // timer.
            this.StartOrRestartCoroutine(ref this._updateTimerRoutine, this.UpdateTimer());
        }
    }

    public bool HasTimer
    {        
        // True exactly when TimeRemaining produces text, that is, while the tournament has an end
        // time that is still in the future.
        get { return TimeRemaining != null; }
    }

    /// <summary>
    /// Time remaining in tournament.
    /// </summary>
    public string TimeRemaining
    {
        get
        {
            string timeRemainingText = null;
            if (_freeDaily != null && _freeDaily.TournamentMetadata != null)
            {
                if (_freeDaily.TournamentMetadata.End != null)
                {
                    DateTime? tournamentEnd = _freeDaily.TournamentMetadata.End;
                    // Measured against the approximate server clock, not the device clock. For an
                    // end 90 seconds past that time the span is 90 s and text is produced; an end
                    // that has already passed leaves the result null.
                    TimeSpan timeRemaining = tournamentEnd.Value - NetworkService.ApproximateServerTime;
                    if (timeRemaining.TotalSeconds > 0)
                    {
                        timeRemainingText = LocalizationManager.GetString("EndOfTurnPromoTimer", "~ left", "Timer shown on end of turn promo").LeanFormat(timeRemaining.FriendlyText());
                    }
                }
            }  

            return timeRemainingText;
        }
    }

    private IEnumerator UpdateTimer()
    {
        while (true)
        {
            // Ticks once per second for as long as the coroutine runs. Only TimeRemaining is
            // raised again, because the other properties change only on a new fetch.
            yield return new WaitForSeconds(1);
            RaisePropertyChanged("TimeRemaining", TimeRemaining);
        }
    }

    /// <summary>
    /// Prizes for top standing.
    /// </summary>
    public string PrizeText
    {
        get
        {
            // No tournament, no standings, or no rewards for the first standing all mean there is
            // no prize text.
            if (_freeDaily == null || _freeDaily.Standings.NullSafeCount() == 0 || _freeDaily.Standings[0].Rewards.NullSafeCount() == 0)
            {
                return null;
            }

            // handle multiple rewards
            if (_freeDaily.Standings[0].Rewards.NullSafeCount() > 1)
            {
                // Only the first two rewards of the first standing appear, even if it has more.
                return "~ + ~".LeanFormat(PrizeOne, PrizeTwo);
            }

            return "~".LeanFormat(PrizeOne);
        }

    }

    /// <summary>
    /// First reward for top standing.
    /// </summary>
    public string PrizeOne
    {
        get
        {
            if (_freeDaily == null || _freeDaily.Standings.NullSafeCount() == 0 || _freeDaily.Standings[0].Rewards.NullSafeCount() == 0 || _freeDaily.Standings[0].Rewards[0].Key == null || _freeDaily.Standings[0].Rewards[0].CategoryKey == null)
            {
                return null;
            }

            var item = _freeDaily.Standings[0].Rewards[0];
            // Vanity dice and frames are shown as the sprite alone. Any other reward is prefixed
            // with its quantity: a quantity of 500 gives "500" followed by the sprite text.
            if (item.CategoryKey.Contains("VanityDice") || item.CategoryKey.Contains("VanityFrames"))
            {
                return CommodityStringHelper.GetSprite(item.Key);
            }
            return string.Format("{0}{1}", item.Quantity, CommodityStringHelper.GetSprite(item.Key));
        }
    }

    /// <summary>
    /// Second reward for top standing.
    /// </summary>
    public string PrizeTwo
    {
        get
        {
            // Needs at least two rewards on the first standing. PrizeText asks for this value only
            // in that case.
            if (_freeDaily == null || _freeDaily.Standings.NullSafeCount() == 0 || _freeDaily.Standings[0].Rewards.NullSafeCount() < 2 || _freeDaily.Standings[0].Rewards[1].CategoryKey == null)
            {
                return null;
            }  
            var item = _freeDaily.Standings[0].Rewards[1];
            if (item.CategoryKey.Contains("VanityDice") || item.CategoryKey.Contains("VanityFrames"))
            {
                return CommodityStringHelper.GetSprite(item.Key);
            }
            return string.Format("{0}{1}", item.Quantity, CommodityStringHelper.GetSprite(item.Key));
        }
    }

    /// <summary>
    /// Click handler for joining promoted tournament.
    /// </summary>
    public void OnClickPlay()
    {
        if (_tournamentManager != null && _freeDaily != null)
        {
            // The root view stack is popped before the tournament is entered, and the entry is
            // tagged with the promo start context.
            CommonServiceFactory.GetService<RootViewStack>().Pop(null);
            _tournamentManager.EnterTournament(_freeDaily.TournamentMetadata.Id, StartContext.TournamentPromo);
        }
    }
}
