/*
 * Displays one tournament cell. SetData stores the tournament DTO and picks its icon, either a
 * static default or an asynchronously fetched sprite. While the object is active, a coroutine
 * refreshes the end timer each second. Prize and entry-cost text are built from the first
 * standing's rewards and the metadata's cost list. Clicks hand the tournament to
 * TournamentManager, either to show its details or to enter it.
 */
using UnityEngine;
using System;

using TorneVik.Common;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using System.Collections;
using System.Collections.Generic;

public class TournamentCellViewModel : RentaFen.ViewModel
{
    private const int MAX_REWARD_ITEMS = 4;

    private ClientTournamentDto _tournament;
    private Sprite _tournamentIcon;
    private Coroutine _updateTimerRoutine;

	public TournamentCellViewModel()
	{
	}

    public override void SetData(object data)
    {
        _tournament = data as ClientTournamentDto;

        if (_tournament == null)
        {
            return;
        }

        // When metadata or its icon URL is missing, a static default is used: the premium icon for
        // PremiumSitAndGo and the regular tournament icon otherwise, including when metadata is
        // null.
        if (_tournament.TournamentMetadata == null || _tournament.TournamentMetadata.IconUrl == null)
        {
            StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
            if (_tournament.TournamentMetadata != null && _tournament.TournamentMetadata.Type == TournamentType.PremiumSitAndGo)
            {
                _tournamentIcon = staticImages.DefaultPremiumTournamentIconSprite;
            }
            else
            {
                _tournamentIcon = staticImages.DefaultTournamentIconSprite;
            }
        }
        else
        {
            CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSpriteAsync(_tournament.TournamentMetadata.IconUrl, delegate (Sprite texture)
            {
                _tournamentIcon = texture;
                // Raises Image with the fetched sprite, which is the same value the Image getter
                // returns.
                RaisePropertyChanged("Image", _tournamentIcon);
            });
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The handle is passed by reference so the helper can track and replace the timer
        // coroutine each time the cell is enabled.
        this.StartOrRestartCoroutine(ref _updateTimerRoutine, RefreshTimerCor());
    }

    #region Bindings
    public Sprite Image               { get { return _tournamentIcon == null ? null : _tournamentIcon; } }
    public string Name                { get { return _tournament == null || _tournament.TournamentMetadata == null ? null : _tournament.TournamentMetadata.Name; } }
    public string PrizeLine
    {
        get
        {
            // Returns null with no tournament, no standings, or no rewards on the first standing.
            // These count checks guard the indexing below.
            if (_tournament == null || _tournament.Standings.NullSafeCount() == 0 || _tournament.Standings[0].Rewards.NullSafeCount() == 0)
            {
                return null;
            }

            var rewards = new List<TournamentCommodity>();
            rewards.AddRange(_tournament.Standings[0].Rewards);

            // Prizes are capped at MAX_REWARD_ITEMS. With 6 rewards, only the first 4 are shown,
            // with 3 separators between them.
            var count = Mathf.Min(rewards.Count, MAX_REWARD_ITEMS);
            string prizes = LocalizationManager.GetString("WinPrefix", "Win: ", "The prefix before a set of prizes that can be won. Include a space at the end.");
            for (int i = 0; i < count; i++)
            {
                // Items whose category key contains VanityDice or VanityFrames show only their
                // sprite. Every other item gets its quantity text before the sprite.
                if (!rewards[i].CategoryKey.Contains("VanityDice") && !rewards[i].CategoryKey.Contains("VanityFrames"))
                {
                    prizes += ((int)rewards[i].Quantity).ThousandsFormattedString();
                }
                prizes += rewards[i].Key.GetSprite();
                // Adds a separator after each shown item except the last one counted.
                if ((i != (count -1) ) )
                {
                    prizes += " + ";
                }
            }
            return prizes;
        }
    }
    public string FastPlayButtonEnterText { get { return LocalizationManager.GetString("FastPlayButtonText", "Enter", "FastPlayCellButtonText"); } }
    /// <summary>
    /// Returns the same localized string, with the same key, as FastPlayButtonEnterText.
    /// </summary>
    public string ButtonText { get { return LocalizationManager.GetString("FastPlayButtonText", "Enter", "FastPlayCellButtonText"); } }
    public string EndTimer
    {
        get
        {
            // Returns null when there is no end time, so the cell shows no timer.
            if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.End.HasValue == false)
            {
                return null;
            }

            TimeSpan timeSpan;
            // At or after the end time, the localized "PlayNow" text replaces the countdown.
            if (_tournament.TournamentMetadata.End != null && _tournament.TournamentMetadata.End <= NetworkService.ApproximateServerTime)
            {
                return LocalizationManager.GetString("PlayNow");
            }

            // An end 90 seconds after server time gives a 1.5-minute span, which FriendlyText
            // formats and the result is placed into "Ends in: {0}".
            timeSpan = _tournament.TournamentMetadata.End.Value - NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), timeSpan.FriendlyText());
        }
    }

    IEnumerator RefreshTimerCor()
    {
        // The timer is raised before the first wait, so it shows right away on enable. The loop
        // ends once the object is no longer active in the hierarchy.
        while (gameObject.activeInHierarchy)
        {
            RaisePropertyChanged("EndTimer", EndTimer);
            yield return new WaitForSeconds(1);
        }
    }

    public string EntryCost
    {
        get
        {
            // A free entry takes priority over any listed cost.
            if (HasFreeEntry)
            {
                return LocalizationManager.GetString("FastPlayFreeText", "FREE", "Cost text on Fast play cell - FREE");
            }
            if (_tournament != null && _tournament.TournamentMetadata != null && _tournament.TournamentMetadata.EntryCost.NullSafeCount() > 1)
            {
                // With two or more costs, only the first two are shown, joined by a space. With
                // costs of 50 and 10, this gives "50A 10B", where A and B are the GetSprite
                // strings.
                return EntryCostOne + " " + EntryCostTwo;
            }
            else
            {
                return EntryCostOne;
            }
        }
    }

    public string EntryCostOne
    {
        get
        {
            if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.EntryCost.NullSafeCount() == 0)
            {
                return null;
            }

            // The quantity is followed directly by its sprite text, with no space between them.
            return string.Format("{0}{1}", _tournament.TournamentMetadata.EntryCost[0].Quantity, _tournament.TournamentMetadata.EntryCost[0].Key.GetSprite());
        }
    }

    public string EntryCostTwo
    {
        get
        {
            if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.EntryCost.NullSafeCount() < 2 )
            {
                return null;
            }

            return string.Format("{0}{1}", _tournament.TournamentMetadata.EntryCost[1].Quantity, _tournament.TournamentMetadata.EntryCost[1].Key.GetSprite());
        }
    }

    public bool HasFreeEntry
    {
        get
        {
            // False when there is no tournament or no player data; otherwise the DTO decides.
            return _tournament == null || _tournament.PlayerData == null ? false : _tournament.HasFreeEntry();
        }
    }
    #endregion

    public void ClickOnTournamentCell()
    {
        CommonServiceFactory.GetService<TournamentManager>().EnterTournamentDetails(_tournament);
    }

    public void EnterTournament()
    {
        RaiseTrigger("FastPlayDetails");
        // Enters the tournament by its metadata Id, with StartContext.LaunchEvent as the start
        // context; the FastPlayDetails trigger fires first.
        CommonServiceFactory.GetService<TournamentManager>().EnterTournament(_tournament.TournamentMetadata.Id, StartContext.LaunchEvent);
    }
}
