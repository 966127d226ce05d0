/*
 * Drives the standings screen shown after a tournament game. It reads the current tournament DTO
 * and finished game from TournamentManager, then exposes the player's best score, the top cutoff
 * and the prizes the player qualifies for or has won. Initialize runs on Start and again before
 * every transition in, so the screen follows the manager's current state, and a once-a-second
 * coroutine keeps the re-entry countdown live. Qualification compares the larger of the game score
 * and the stored high score with Standings[0] for the grand prize and Standings[1] for an
 * honorable mention. The wording switches on whether the tournament status is still Active. Public
 * actions re-enter the tournament, optionally through a rewarded video, open leaderboards or leave
 * the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class StandingsViewModel : ViewModel
{
    /// <summary>
    /// Replaced on each Initialize from TournamentManager.CurrentHistory; when null, most text
    /// properties return null.
    /// </summary>
    ClientTournamentDto _tournamentDto = null;
	/// <summary>
	/// The just-finished game; its Player1 score counts toward qualification alongside the stored
	/// high score.
	/// </summary>
	Game _game = null;
    Sprite _trophyImage;

    public StandingsViewModel()
    {
    }

    public string HeaderTitle
    {
        get
        {
            return LocalizationManager.GetString("StandingsHeader", "Standings", "Header for the Standings page");
        }
    }

    protected override void Start()
    {
        Initialize();

        // Only a view that is active and on top of the view stack reacts, so a back press meant
        // for another screen does not navigate from this one.
        DomainEvents.RegisterDomainEventHandler((HardwareBackEvent evt) =>
        {
            if (this.IsActiveAndOnTopOfViewStack())
            {
                NavigateBack();
            }
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Started on every enable; the loop stops by itself when the GameObject goes inactive.
        StartCoroutine(RefreshTimerCor());
    }

    IEnumerator RefreshTimerCor()
    {
        while (this.gameObject.activeInHierarchy)
        {
            // Both texts depend on the server clock, so they are re-raised every second rather
            // than on data change.
            RaisePropertyChanged(nameof(EnterAgainTimeRemaining), EnterAgainTimeRemaining);
            RaisePropertyChanged(nameof(EnterAgainCostTime), EnterAgainCostTime);
            yield return new WaitForSeconds(1);
        }
    }

    void Initialize()
    {
		var m = CommonServiceFactory.GetService<TournamentManager>();
		_tournamentDto = m.CurrentHistory;
		_game = m.CurrentGame;

		// ScratchersRewardAmount needs a game, so _game is checked before it is read; the amount
		// is computed once for the test and again for the toast.
		if (_game != null && ScratchersRewardAmount > 0)
		{
			CommonServiceFactory.GetService<ToasterManager>().Enqueue(new[] { new ScratcherToast(ScratchersRewardAmount) });
		}
		
        // Without an icon URL no sprite request is made, and _trophyImage is not reset here.
        if (_tournamentDto != null && _tournamentDto.TournamentMetadata != null && _tournamentDto.TournamentMetadata.IconUrl != null)
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_tournamentDto.TournamentMetadata.IconUrl, texture =>
            {
                // The sprite may arrive after Initialize, so TrophyImage is raised here.
                _trophyImage = texture;
                RaisePropertyChanged(nameof(TrophyImage), TrophyImage);
            });
        }

        // Raised only after both fields and the icon request are in place.
        RaisePropertyChanged();
    }

    public override void OnWillTransitionIn()
    {
        base.OnWillTransitionIn();
        // Re-reading here lets a reused view pick up the tournament and game that
        // TournamentManager holds now, not the ones from when it was last shown.
        Initialize();
    }
    
    void OnLoaded () 
    {
        // Makes this instance reachable through CommonServiceFactory and as Views.StandingsView.
        CommonServiceFactory.Register<StandingsViewModel>(this);
        CommonServiceFactory.GetService<Views>().StandingsView = this;
    }

    public virtual void NavigateBack()
    {
        // Pop receives the main menu view, unlike ClickClose, which calls Pop without a target.
        CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<Views>().MainMenu);
    }

	int ScratchersRewardAmount
	{
		get
		{
			// Requires a non-null _game; Initialize checks it first.
			return _game.ComputeScratchersRewardAmount();
		}
	}

    public string EventName
    {
        get
        {
            return _tournamentDto == null || _tournamentDto.TournamentMetadata == null ? null : _tournamentDto.TournamentMetadata.Name;
        }
    }

    public int? Score
    {
        get 
        {
			// Falls back to 0 when there is no game or player, so this getter never yields null.
			return _game == null || _game.Player1 == null ? 0 : _game.Player1.Score;
        }
    }

    public string QualifiedText
    {
        get
        {
            if (_tournamentDto != null)
            {
              // Checked in this order so a score meeting both cutoffs gets the grand-prize text,
              // not the honorable mention.
              if(QualifyForGrandPrize)
              {
                  return TournamentAvailable ?
                      LocalizationManager.GetString("QualifiedForGrandPrize", "You're currently qualified for the grand prize!", "Shown on standings view if tournament has not ended and player has high score") :
                      LocalizationManager.GetString("WonGrandPrize", "You won the grand prize!", "Shown on standings view if tournament has ended and player won grand prize.");
              }
              else if (QualifyForHonorableMentionPrize)
              {
                  // Otherwise qualified for some position, just say honorable mention
                  return TournamentAvailable ? 
                      LocalizationManager.GetString("QualifiedForHonorableMention", "You're qualified for an honorable mention!", "Shown on standings view if tournament has not ended and player has honorable mention") : 
                      LocalizationManager.GetString("ReceivedHonorableMention", "You won an honorable mention!", "Shown on standings view if tournament has ended and player received an honorable mention");
              }
              else
              {
                  // Also reached when Standings is empty or the game is missing, since both
                  // qualification properties return false then.
                  return TournamentAvailable ? 
                      LocalizationManager.GetString("NotQualifiedForGPrize", "You're not qualified for a prize", "Shown on standings view if tournament has not ended and player does not qualify for a prize") : 
                      LocalizationManager.GetString("DidNotWinPrize", "You didn't win a prize.", "Shown on standings view if tournament has ended and player did not win a prize");
              }
            }
            // Null only when there is no tournament DTO.
            return null;
        }
    }

    public string ScoreToBeatText
    {
        get 
        {
			// Standings[0] is the top cutoff, so its RankScore is shown as the score to beat.
			return _tournamentDto == null || _tournamentDto.Standings.IsNullOrEmpty() ? null : string.Format(LocalizationManager.GetString("ScoreToBeat", "Score to Beat:<color=greeen>{0}</color>", "The current top score for the tournament on standings view"), _tournamentDto.Standings[0].RankScore);
        }
    }

    public string ScoreToBeatPrizeText
    {
        get 
	    { 
		    if (_tournamentDto != null && _tournamentDto.Standings != null)
		    {
			    if(TournamentAvailable)
			    {
				    // Shows at most the first three rewards of Standings[0]. Counts use
				    // NullSafeCount, so a null Rewards list falls through to the null branch.
				    // Example: two rewards give "Win {first} + {second}!" with the default text.
				    if (_tournamentDto.Standings[0].Rewards.NullSafeCount() > 2)
					    return string.Format(LocalizationManager.GetString("WinThreeGrandPrizes", "Win {0} + {1} + {2}!", "Grand prizes line shown when tournament has not ended - three prizes"), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key),
						    GetCommodityString((int)_tournamentDto.Standings[0].Rewards[1].Quantity, _tournamentDto.Standings[0].Rewards[1].Key), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[2].Quantity, _tournamentDto.Standings[0].Rewards[2].Key));
				    else if (_tournamentDto.Standings[0].Rewards.NullSafeCount() == 2)
					    return string.Format(LocalizationManager.GetString("WinTwoGrandPrizes", "Win {0} + {1}!", "Grand prizes line shown when tournament has not ended - two prizes"), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key),
						    GetCommodityString((int)_tournamentDto.Standings[0].Rewards[1].Quantity, _tournamentDto.Standings[0].Rewards[1].Key));
				    else if (_tournamentDto.Standings[0].Rewards.NullSafeCount() == 1)
					    return string.Format(LocalizationManager.GetString("WinOneGrandPrize", "Win {0}!", "Grand prize line shown when tournament has not ended - one prize"), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key));
				    else
					    return null;                    
			    }
			    else // Tournament ended, results will be in
			    {
				    // Same layout as the active branch, but with the ended-tournament wording.
				    if(_tournamentDto.Standings[0].Rewards.NullSafeCount() > 2)
					    return string.Format(LocalizationManager.GetString("ThreeGrandPrizes", "{0} + {1} + {2}!", "Grand prizes line shown when tournament has ended - three prizes"), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key),
						    GetCommodityString((int)_tournamentDto.Standings[0].Rewards[1].Quantity, _tournamentDto.Standings[0].Rewards[1].Key), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[2].Quantity, _tournamentDto.Standings[0].Rewards[2].Key));
				    else if (_tournamentDto.Standings[0].Rewards.NullSafeCount() == 2)
					    return string.Format(LocalizationManager.GetString("TwoGrandPrizes", "{0} + {1}!", "Grand prizes line shown when tournament has ended - two prizes"), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key),
						    GetCommodityString((int)_tournamentDto.Standings[0].Rewards[1].Quantity, _tournamentDto.Standings[0].Rewards[1].Key));
				    else if (_tournamentDto.Standings[0].Rewards.NullSafeCount() == 1)
					    return string.Format(LocalizationManager.GetString("OneGrandPrize", "{0}!", "Grand prize line shown when tournament has ended - one prize"), GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key));
				    else
                        return null;
			    }
		    }
		    else
		    {
			    // Also reached when Standings is null.
			    return null;
		    }
        }
    }

    public string HighScoreText
    {
        get 
        {
			if (_tournamentDto == null || _tournamentDto.PlayerData == null || _game == null || _game.Player1 == null)
	        {
		        return null;
	        }
	        
			// Example: a game score of 450 against a stored high score of 380 shows 450; a null
			// stored high score counts as 0, so the game score is shown.
			int score = _game.Player1.Score > _tournamentDto.PlayerData.HighScore.GetValueOrDefault() ? _game.Player1.Score : (int)_tournamentDto.PlayerData.HighScore.GetValueOrDefault();
			return _tournamentDto == null || _tournamentDto.PlayerData == null ? null : string.Format(LocalizationManager.GetString("YourHighScore", "Your High Score: <color=yellow>{0}</color>", "The current top score for the tournament on standings view"), score.ToString());
        }
    }

    public string HighScorePrizeText
    {
        get 
        {
            if (_tournamentDto != null && _tournamentDto.Standings != null)
	        {
                // The qualification properties guarantee the index read below exists: at least one
                // standing for the grand prize and at least two for the honorable mention.
                if (QualifyForGrandPrize || QualifyForHonorableMentionPrize)
                {
                    // Holds up to three formatted rewards from the standing the player qualified
                    // for.
                    var commodityStrings = new string[3];

                    // Gets the correct array and puts it into the commodity array for labeling
                    if (QualifyForGrandPrize)
                    {
                        // A qualifying standing without rewards yields no prize line.
                        if(_tournamentDto.Standings[0].Rewards.NullSafeCount() < 1) {return null;}
                        commodityStrings[0] = GetCommodityString((int)_tournamentDto.Standings[0].Rewards[0].Quantity, _tournamentDto.Standings[0].Rewards[0].Key);
                        if (_tournamentDto.Standings[0].Rewards.NullSafeCount() >= 2)
                        {
                            commodityStrings[1] = GetCommodityString((int)_tournamentDto.Standings[0].Rewards[1].Quantity, _tournamentDto.Standings[0].Rewards[1].Key);
                        }
                        if (_tournamentDto.Standings[0].Rewards.NullSafeCount() >= 3)
                        {
                            commodityStrings[2] = GetCommodityString((int)_tournamentDto.Standings[0].Rewards[2].Quantity, _tournamentDto.Standings[0].Rewards[2].Key);
                        }
                    }
                    else
                    {
                        // Standings[1] is the honorable-mention cutoff, used when the grand prize
                        // is not reached.
                        if(_tournamentDto.Standings[1].Rewards.NullSafeCount() < 1) {return null;}
                        commodityStrings[0] = GetCommodityString((int)_tournamentDto.Standings[1].Rewards[0].Quantity, _tournamentDto.Standings[1].Rewards[0].Key);
                        if (_tournamentDto.Standings[1].Rewards.NullSafeCount() >= 2)
                        {
                            commodityStrings[1] = GetCommodityString((int)_tournamentDto.Standings[1].Rewards[1].Quantity, _tournamentDto.Standings[1].Rewards[1].Key);
                        }
                        if (_tournamentDto.Standings[1].Rewards.NullSafeCount() == 3)
                        {
                            commodityStrings[2] = GetCommodityString((int)_tournamentDto.Standings[1].Rewards[2].Quantity, _tournamentDto.Standings[1].Rewards[2].Key);
                        }
                    }

				    if(TournamentAvailable)
				    {
				        // Selects the same standing whose rewards filled commodityStrings, so the
				        // count matches the filled slots.
				        int index = 0;
                        if (!QualifyForGrandPrize && QualifyForHonorableMentionPrize)
                        {
                            index = 1;
                        }
					    if (_tournamentDto.Standings[index].Rewards.NullSafeCount() > 2)
						    return string.Format(LocalizationManager.GetString("CouldWinThreeGrandPrizes", "You could win {0} + {1} + {2}!", "Prize line shown on standings view if player is qualified for a prize -- three prizes"), commodityStrings[0], commodityStrings[1], commodityStrings[2]);
					    else if (_tournamentDto.Standings[index].Rewards.NullSafeCount() == 2)
						    return string.Format(LocalizationManager.GetString("CouldWinTwoGrandPrizes", "You could win {0} + {1}!", "Prize line shown on standings view if player is qualified for a prize -- two prizes"), commodityStrings[0], commodityStrings[1]);
					    else if (_tournamentDto.Standings[index].Rewards.NullSafeCount() == 1)
						    return string.Format(LocalizationManager.GetString("CouldWinOneGrandPrize", "You could win {0}!", "Prize line shown on standings view if player is qualified for a prize -- one prize"), commodityStrings[0]);
					    else
						    return null;
				    }
				    else
				    {
                        int index = 0;
                        if (!QualifyForGrandPrize && QualifyForHonorableMentionPrize)
                        {
                            index = 1;
                        }
					    // Uses "> 1" where the active branch tests "== 2"; both select the
					    // two-reward format for exactly two rewards, because more than two is
					    // handled first.
					    if (_tournamentDto.Standings[index].Rewards.NullSafeCount() > 2)
						    return string.Format(LocalizationManager.GetString("YouWonThreeGrandPrizes", "You Won {0} + {1} + {2}!", "Prizes won by player shown when tournament has ended -- three prizes"), commodityStrings[0], commodityStrings[1], commodityStrings[2]);
					    else if (_tournamentDto.Standings[index].Rewards.NullSafeCount() > 1)
						    return string.Format(LocalizationManager.GetString("YouWonTwoGrandPrizes", "You Won {0} + {1}!", "Prizes won by player shown when tournament has ended - two prizes"), commodityStrings[0], commodityStrings[1]);
					    else if (_tournamentDto.Standings[index].Rewards.NullSafeCount() == 1)
						    return string.Format(LocalizationManager.GetString("YouWonOneGrandPrize", "You Won {0}!", "Prizes won by player shown when tournament has ended - one prize"), commodityStrings[0]);
					    else
						    return null;
				    }
                }
				else // Says "TryAgain" if you don't qualify for any prize
                {
                    // Shown whenever Standings exists but neither cutoff is reached, whatever the
                    // tournament status.
                    return LocalizationManager.GetString("TryAgain", "Try Again!", "Shown on standings view when player did not win a prize.");
                }
	        }
            else
            {
                return null;
            }
        }
    }

    public string EnterAgainCost
    {
        get
        {
            if (_tournamentDto != null && _tournamentDto.TournamentMetadata != null && !_tournamentDto.TournamentMetadata.EntryCost.IsNullOrEmpty())
            {
                // Shows only the first entry cost, with its quantity truncated to int.
                return GetCommodityString((int)_tournamentDto.TournamentMetadata.EntryCost[0].Quantity, _tournamentDto.TournamentMetadata.EntryCost[0].Key);
            }
            return null;
        }
    }

    public string EnterAgainCostTime
    {
        // Combines the cost and the remaining time into one line; a part whose property returns
        // null is formatted as empty.
        get { return string.Format(LocalizationManager.GetString("EnterTournamentCostAndTimeLeft", "{0} - Closes in {1}", "Cost and time left to re enter a daily tournament."),
                EnterAgainCost,
                EnterAgainTimeRemaining);
        }
    }

    public string EnterAgainTimeRemaining
    {
        get
        {
            if(_tournamentDto != null && _tournamentDto.TournamentMetadata != null && _tournamentDto.TournamentMetadata.End != null)
            {
                // Measured against the approximate server time, not the device clock.
                TimeSpan timeRemaining = _tournamentDto.TournamentMetadata.End.Value - NetworkService.ApproximateServerTime;
                return timeRemaining.FriendlyText();
            }
            return null;
        }
    }

	public bool QualifyForGrandPrize
    {
        get
        {
			if (_tournamentDto == null || _tournamentDto.PlayerData == null || _game == null || _game.Player1 == null)
            {
                return false;
            }
            int score = _game.Player1.Score > _tournamentDto.PlayerData.HighScore.GetValueOrDefault() ? _game.Player1.Score : (int)_tournamentDto.PlayerData.HighScore.GetValueOrDefault();
            // Example: a best score of 1200 against a Standings[0].RankScore of 1200 qualifies,
            // because the test is inclusive.
            return !_tournamentDto.Standings.IsNullOrEmpty() && score >= _tournamentDto.Standings[0].RankScore;
        }
    }

	public bool QualifyForHonorableMentionPrize
    {
        get
        {
			if (_tournamentDto == null || _tournamentDto.PlayerData == null || _game == null || _game.Player1 == null)
            {
                return false;
            }
            int score = _game.Player1.Score > _tournamentDto.PlayerData.HighScore.GetValueOrDefault() ? _game.Player1.Score : (int)_tournamentDto.PlayerData.HighScore.GetValueOrDefault();
            // Requires at least two standings before reading Standings[1].
            return _tournamentDto.Standings.NullSafeCount() > 1 && score >= _tournamentDto.Standings[1].RankScore;
        }
    }

    public bool TournamentAvailable
    {
        get
        {
	        // Only the Active status counts as available; every other status selects the ended
	        // wording in the texts above.
	        return _tournamentDto != null && _tournamentDto.TournamentMetadata != null && _tournamentDto.TournamentMetadata.Status == TournamentStatus.Active;
        }
    }

    public bool ResultsPending
    {
        get
        {
	        // True only for the Final status, which TournamentAvailable treats as ended.
	        return _tournamentDto != null && _tournamentDto.TournamentMetadata != null && _tournamentDto.TournamentMetadata.Status == TournamentStatus.Final;
        }
    }
    public Sprite TrophyImage
    {
        get { return _trophyImage == null ? null : _trophyImage; }
    }

	private string GetCommodityString(int quantity, string categoryKey)
	{
		string commodityString = string.Empty;
		// The quantity text comes first, followed by whatever CommodityStringHelper returns for
		// the category key.
		commodityString += quantity.ThousandsFormattedString();
		commodityString += CommodityStringHelper.GetSprite(categoryKey);

		return commodityString;
	}

	public void ClickClose()
	{
		CommonServiceFactory.GetService<RootViewStack>().Pop();
	}

	public void EnterTournament()
	{
        // Re-enters the same tournament by Id with the rematch start context.
        CommonServiceFactory.GetService<TournamentManager>().EnterTournament(_tournamentDto.TournamentMetadata.Id,StartContext.rematch);
	}
	
	void EnterTournamentWithIncentivizedVideoOverride()
	{
        CommonServiceFactory.GetService<TournamentManager>().EnterTournamentWithIncentivizedVideoOverride(_tournamentDto.TournamentMetadata.Id, StartContext.rematch);
	}

	public void EnterLeaderboards()
	{
		CommonServiceFactory.GetService<TournamentManager>().EnterLeaderboards(_tournamentDto);
	}

	public bool IsIncentivizedVideoAvailable
	{
		get
		{
		    // Needs both the player's entitlement in the tournament data and an ad ready for the
		    // tournament-entry context.
		    return _tournamentDto != null && _tournamentDto.PlayerData != null && _tournamentDto.PlayerData.CanUseIncentivizedVideo && CommonServiceFactory.GetService<AdsManager> ().IsIncentivizedAdAvailable (IncentivizedVideoContext.TournamentEntry);
		}
	}

	public void WatchVideo()
	{
		// The tournament is entered only when the callback reports that the ad unlocked entry;
		// otherwise nothing happens.
		CommonServiceFactory.GetService<AdsManager>().ShowIncentivizedAd(IncentivizedVideoContext.TournamentEntry, (unlockedTournament) => {
			if(unlockedTournament)
			{
				// Uses the manager's video-override entry instead of EnterTournament.
				EnterTournamentWithIncentivizedVideoOverride();	
			}
		});
	}
}
