/*
 * Backs the screen for the tournament manager's current tournament. OnEnable copies
 * TournamentManager.CurrentTournament, raises a general property change and starts a one-second
 * loop that refreshes CountdownText. Enter and leaderboard actions go through the manager with the
 * stored tournament, or log a warning when either is missing. The other properties format the
 * name, score, entry cost and leader standings, falling back to localized placeholder text when
 * there is no tournament.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class TournamentViewModel : ViewModel 
{
    private ClientTournamentDto _tournament;

    private string _enterTournamentText;

    private TournamentManager _tm;
    protected override void OnEnable()
    {
        base.OnEnable();
        // Fetched on every enable; if it is null, _tournament keeps whatever an earlier enable
        // stored.
        _tm = CommonServiceFactory.GetService<TournamentManager>();
        if(_tm != null)
        {
            _tournament = _tm.CurrentTournament;
            // update 'em all (tournamentname, playerscore, enter text and solo buttons
            RaisePropertyChanged();
        }
        
        StartCoroutine(UpdateTimedValues());
    }

    /// <summary>
    /// Registers with the service factory and sets itself as the Views service's TournamentView.
    /// </summary>
    private void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().TournamentView = this;
    }

    /// <summary>
    /// Waits before each refresh, so the first update comes one second after enable. The loop has
    /// no exit and ends only when Unity stops the coroutine.
    /// </summary>
    private IEnumerator UpdateTimedValues()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            RaisePropertyChanged("CountdownText", CountdownText);
        }
    }

    public void EnterLeaderboards()
    {
        if (_tm != null && _tournament != null)
        {
            _tm.EnterLeaderboards(_tournament);
        }
        else
        {
            Debug.LogWarning("Ignoring attempt to enter leaderboards because required state is null");
        }
    }

    /// <summary>
    /// Issuing a challenge does the same thing as entering the tournament.
    /// </summary>
    public void IssueChallenge()
    {
        EnterTournament();
    }
    
    public void EnterTournament()
    {
        if (_tm != null && _tournament != null)
        {
            // Enters by metadata id with the tournament start context.
            _tm.EnterTournament(_tournament.TournamentMetadata.Id, StartContext.Tournament);
        }
        else
        {
            Debug.LogWarning("Ignoring attempt to enter tournament because required state is null");
        }
    }

    bool IsEnterable
    {
        get
        {
            // True only strictly between Start and LastEntry, and false when LastEntry is missing.
            // It reads _tournament without a null check, so callers check for null first, as
            // CountdownText does.
            return _tournament.TournamentMetadata.LastEntry != null &&
                   NetworkService.ApproximateServerTime < _tournament.TournamentMetadata.LastEntry &&
                   NetworkService.ApproximateServerTime > _tournament.TournamentMetadata.Start;
        }
    }

    public bool IsPremium
    {
        get { return _tournament == null ? false : _tournament.TournamentMetadata.Type == TournamentType.Pro; }
    }

    public string CountdownText
    {
        get
        {
            // Null when the tournament cannot be entered now. Because IsEnterable already requires
            // Start < now < LastEntry, the inner checks pass and the time until LastEntry is
            // returned, e.g. a LastEntry two hours away gives a 02:00:00 span.
            if (_tournament != null && _tournament.TournamentMetadata != null && IsEnterable)
            {
                if (_tournament.TournamentMetadata.Start < NetworkService.ApproximateServerTime)
                {

                    if (_tournament.TournamentMetadata.LastEntry != null && NetworkService.ApproximateServerTime < _tournament.TournamentMetadata.LastEntry)
                    {

                        var futureDate = _tournament.TournamentMetadata.LastEntry - NetworkService.ApproximateServerTime;
                        return futureDate.Value.FriendlyText();
                    }
                }
                return LocalizationManager.GetString("NoTournament", "No Current Tournament", "Shown in tournament view when no time to display.");
            }
            return null;
        }
    }

    public string TournamentName
    {
        get
        {
            if (_tournament != null && _tournament.TournamentMetadata != null && _tournament.TournamentMetadata.Name != null)
            {
                return _tournament.TournamentMetadata.Name;
            }
            return LocalizationManager.GetString("NoCurrentTournament", "No Current Tournament", "Displayed in place of tournament name when there is no tournament.");
        }
    }

    public string PlayerScore
    {
        get
        {
            // hilite player's score in gold using rich text.  yah, a bit icky to embed it but we can't change the label's hilite color
            string scoreHiliteFormatString = LocalizationManager.GetString("MyTournamentScore", "My Score: <color=yellow>{0}</color>", "Formated score string showing current score in the tournament.");
            if (_tournament != null && _tournament.PlayerData != null)
            {
                long? score = _tournament.PlayerData.HighScore;
                // A missing or non-positive high score is shown as 0; ThemesDatabase.CurrentTheme
                // is passed as a second argument, which the default format, having only {0}, does
                // not use.
                return string.Format(
                    scoreHiliteFormatString,
                    (score != null && score.Value > 0 ? _tournament.PlayerData.HighScore : 0),
                    ThemesDatabase.CurrentTheme
                );
            }
            return LocalizationManager.GetString("TournamentNotEntered", "Tournament not Entered", "Displayed in place of score when there is no tournament.");
        }
    }

    public string EnterTournamentText
    {
        get
        {
            if (_tournament == null || _tournament.TournamentMetadata == null)
            {
                return null;
            }

            // Only the first entry cost is shown, e.g. a quantity of 50 followed by that
            // commodity's sprite text. No cost list, an empty list or a free entry gives the free
            // text.
            if (_tournament.TournamentMetadata.EntryCost != null
                && _tournament.TournamentMetadata.EntryCost.Count > 0 && !_tournament.HasFreeEntry())
            {
                return string.Format(LocalizationManager.GetString("EnterCostText", "Enter {0}{1}", "Display cost to enter tournament early."),
                    _tournament.TournamentMetadata.EntryCost[0].Quantity,
                    CommodityStringHelper.GetSprite(_tournament.TournamentMetadata.EntryCost[0].Key)
                    );
            }
            else
            {
                return LocalizationManager.GetString("EnterFreeText", "Enter FREE!", "Enter free String to be used in tournament view when you have a free entrance.");
            }
        }
    }

    public IEnumerable<TournamentRankStanding> TournamentCells
    {
        get
        {
            // Yields leaders in the order stored on the tournament, and nothing when there is no
            // tournament or no leader list.
            if (_tournament != null && _tournament.TournamentLeaders != null)
            {
    
                foreach (TournamentRankStanding hs in _tournament.TournamentLeaders)
                {
                    yield return hs;
                }
            }
        }
    }
}
