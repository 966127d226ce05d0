/*
 * A gameboard for tournament and fast-play (sit-and-go) games. It registers itself as a service.
 * After each segue it loads the tournament DTO or the fast-play tier model, which feeds
 * PrizeScore, OpponentScoreText and TournamentName. At game over it refreshes standings and
 * scratchers and raises GameOverEvent. ScoreTurn applies the turn's state changes to the local
 * player before submitting it, then refreshes tournaments and inventory on success, or clears
 * scores and alerts on failure.
 */
using RentaFen;
using System;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Game;
using Dice.Client;
using Dice.Client.Modules.UI;
using TorneVik.Dice.Common;

public class TournamentGameBoardViewModel : BaseGameBoardViewModel {

    /// <summary>
    /// Filled asynchronously by TournamentManager after a segue; null while loading and for
    /// fast-play games.
    /// </summary>
    private ClientTournamentDto _tournamentInfo;
    /// <summary>
    /// Tier model for fast-play games; each segue sets at most one of these two fields.
    /// </summary>
    private SitAndGoTierModel _fastPlayInfo;

	protected override void OnLoaded() {
        // Registration lets other code find this board through CommonServiceFactory.
        CommonServiceFactory.Register<TournamentGameBoardViewModel>(this);

	}

    public override void Show(bool ignoreOngoingTransition = false) {
        // In portrait the base Show runs with its transition; in landscape the object is activated
        // and HandleSegueComplete is called directly.
        if (!CommonServiceFactory.GetService<ScreenManager>().IsLandscape) {
            base.Show(ignoreOngoingTransition);
            return;
        }

        gameObject.SetActive(true);
        IsVisible = true;
        HandleSegueComplete();

    }

    public virtual string PopupMessage {
        get { return string.Empty; }
    }

    public override void Roll() {
        
        // When the triple replay button is shown and replays remain, Roll activates the replay
        // instead of rolling.
        if (ShowTripleReplayButton && _game.DevicePlayer.DoOverStatus.NumberRemainingInGame > 0) {
            _gamesManager.ActivatePvPTripleReplay(_game, OnSuccessfulTripleReplay);
            return;
        }
        base.Roll();
    }

    public string OpponentScoreText {
        get { 
            // Tournament games label the score "Prize Score"; other games label it "Average
            // Score", which matches PrizeScore's fast-play branch.
            if(_game != null && _game.TournamentId != null) {
                return LocalizationManager.GetString("TournamentPrizeScore", "Prize Score", "Prize score text on tournament gameboard");
            } else {
                return LocalizationManager.GetString("TournamentAverageScore", "Average Score", "Average Score text on tournament gameboard");
            }
        }
    }

    public override void HandleSegueComplete() {

        base.HandleSegueComplete();

        // Data loads only when the board is active and visible.
        if(!isActiveAndEnabled || !IsVisible) return;

        // Force UI to clear array of standings, so the cells can fade-away before NEW data takes over.
        _tournamentInfo = null;
        _fastPlayInfo = null;

        // TournamentId wins over SitAndGoTierId. Tournament data arrives in a callback, so the
        // three properties are raised again when it lands. The fast-play model is read
        // synchronously.
        if(Game.TournamentId != null) {

            var tourneyManager = CommonServiceFactory.GetService<TournamentManager>();
            tourneyManager.GetDto(Game.TournamentId, dto => {
                _tournamentInfo = dto;
                RaisePropertyChanged("PrizeScore", PrizeScore);
                RaisePropertyChanged("OpponentScoreText", OpponentScoreText);
                RaisePropertyChanged("TournamentName", TournamentName);
            });
            CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.EnteredTournamentGameBoard, false);
        } else if(Game.SitAndGoTierId != null) {
            var fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
            _fastPlayInfo = fastPlayManager.GetModelForTierId((int)Game.SitAndGoTierId);
            RaisePropertyChanged("PrizeScore", PrizeScore);
            RaisePropertyChanged("OpponentScoreText", OpponentScoreText);
            RaisePropertyChanged("TournamentName", TournamentName);
            CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.EnteredFastPlayGameBoard, false);
        }

    }

    /// <summary>
    /// Does nothing unless IsGameOver. A fast-play room is checked before a tournament. On the
    /// fast-play path, standings, GameOverEvent and scratchers wait until the entries report an
    /// update; on the tournament path they run once the DTO arrives.
    /// </summary>
    protected override void RaiseGameOverEvent() {

        if(IsGameOver) {
            if(Game.SitAndGoRoomId != null) {
                var fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
                fastPlayManager.GetRecentPlayerEntries(null, true, updated => {
                    if(updated) {
                        fastPlayManager.SwapToFastPlayStandings(fastPlayManager.GetModelForRoomId(Game.SitAndGoRoomId));
                        // Force refresh of status. Might be game over, so need to update accordingly
                        DomainEvents.Raise(new GameOverEvent { Game = _game });

                        // Fast Play always needs to update Scratchers.
                        CommonServiceFactory.GetService<ScratchersManager>().UpdateScratchers();
                        // The toast amount is computed locally from the finished game, and the
                        // claim is sent separately.
                        if(_game != null && _game.ComputeScratchersRewardAmount() > 0) {
                            // Quickly show toast for reward based on local knowledge from the completed play.
                            CommonServiceFactory.GetService<ToasterManager>().Enqueue(new ScratcherToast(_game.ComputeScratchersRewardAmount()));
                            // Fire off a claim for the non-guaranteed scratchers.
                            CommonServiceFactory.GetService<EventManager>().ClaimRewardsForGameId(_game.GameId);
                        }

                    }
                });

            } else if(Game.TournamentId != null) {
                var tourneyManager = CommonServiceFactory.GetService<TournamentManager>();
                tourneyManager.GetDto(Game.TournamentId, dto => {
                    tourneyManager.EnterTournamentStandings(dto, _game);

                    // Scratchers need to update.
                    CommonServiceFactory.GetService<ScratchersManager>().UpdateScratchers();
                    if(_game != null && _game.ComputeScratchersRewardAmount() > 0) {
                        // Quickly show toast for reward based on local knowledge from the completed play.
                        CommonServiceFactory.GetService<ToasterManager>().Enqueue(new ScratcherToast(_game.ComputeScratchersRewardAmount()));
                        // Fire off a claim for the non-guaranteed scratchers.
                        CommonServiceFactory.GetService<EventManager>().ClaimRewardsForGameId(_game.GameId);
                    }

                    // Force refresh of status. Might be game over, so need to update accordingly
                    DomainEvents.Raise(new GameOverEvent { Game = _game } );

                });

            }

        }
        

    }

    /// <summary>
    /// Example with standings rank scores [900, 700, 500], scanned from the last entry: a high
    /// score of 600 returns 700, and a high score of 950 returns 0. When there is no high score the
    /// last entry, 500, is returned. Empty standings return 0. Fast-play games return the tier's
    /// average score.
    /// </summary>
    public long PrizeScore {
        get {
            if(_tournamentInfo != null) {
                if(_tournamentInfo.Standings.IsNullOrEmpty()) return 0;
                // Check for ties, if the players score passed a standings threshold when the list was first loaded.
                if(_tournamentInfo.PlayerData != null && _tournamentInfo.PlayerData.HighScore != null) {
                    for(int i = _tournamentInfo.Standings.Count - 1; i >= 0; --i) {
                        if(_tournamentInfo.PlayerData.HighScore < _tournamentInfo.Standings[i].RankScore) {
                            return _tournamentInfo.Standings[i].RankScore;
                        }
                    }
                    return 0;
                }
                // In case the Player has not yet played.
                return _tournamentInfo.Standings[_tournamentInfo.Standings.Count - 1].RankScore;

            } else if(_fastPlayInfo != null) {
                return _fastPlayInfo.AverageScore;
            }
            return 0;

        }
     
    }

    /// <summary>
    /// Returns the "no turns" text when LastMove is empty; otherwise it builds the banner from the
    /// device player's name, last roll points and localized category.
    /// </summary>
    public override string LastTurnPlayed {
        get {
            if(String.IsNullOrEmpty(_game.LastMove)) {
                return LocalizationManager.GetString("NoTurns", "No turns have been made", "Detail text in game cells in the main menu, shown in place of the opponent's last move");
            }
            
            var rollString = LocalizationManager.GetString("LastRollString", "~, ~", "String to show for last roll").LeanFormat(_game.DevicePlayer.LastRoll.Points, RollCategoryLocalizedNames.GetLocalizedName((RollCategory)_game.DevicePlayer.LastRoll.CategoryOrdinal));
            return string.Format(LocalizationManager.GetString("LastTurnPlayedText", "{0} played {1}", "Shown on the gameboard banner to display the last player's move"), _game.DevicePlayer.DisplayName, rollString);
        }
    }

    public override void ScoreTurn() {

        base.ScoreTurn();
        
        // The base call decides whether a submission started; nothing below runs otherwise.
        if (!IsSubmittingTurn) {
            return;
        }

        //Adjust device player's state here to correspond to the dice that were rolled and the score that was chosen
        ClientGameState state = _game.DevicePlayer.State;
        state.NeedsToPlay = true;
        state.TurnOver = true;

        state.TurnCount++;
        // The timestamp bytes are read as a UInt64 in the machine's byte order and written back
        // plus one. A null timestamp counts as 0, so the result is 1.
        UInt64 currentTimestamp = state.Timestamp != null ? BitConverter.ToUInt64(state.Timestamp, 0) : 0;
        state.Timestamp = BitConverter.GetBytes(currentTimestamp + 1); // Normally the server does this after every transaction, so we mimic that behavior here

        // Stores the chosen score in the board slot indexed by the scoring category.
        state.GameBoard[(int)_scoreType] = _score;

        if(_game.DevicePlayer == Game.Player2) {
            Game.IsGameAccepted = true; //if the player is the challenged player, update the accepted flag to not resend challenge notification
        }

        //Shared
        Game.LastMoveDate = NetworkService.ApproximateServerTime;
        //Calculate score totals and refresh scoreboards
        int number = 0;
        // The total adds each cell's device score plus 50 for each cell with a Yahtzee bonus.
        // Example: cells of 20, 30 and 50, one of them with a bonus, give 150.
        for (int i = 0; i < Cells.Length; i++) {
            int basePoints = Cells[i].DevicePlayerScore;
            int bonusPoints = Cells[i].HasYahtzeeBonus ? 50 : 0;
            number += basePoints;
            number += bonusPoints;
        }
        _game.DevicePlayer.Score = number;
        //Populate DevicePlayer rolls going in the opposite direction as in TurnState to match server format
        int numRolls = state.Rolls.Count;
        Roll[][] newRolls = new Roll[numRolls][];
        for (int i = 0; i < newRolls.Length; i++) {
            // Each entry copies one roll list from the turn state into an array.
            newRolls[i] = state.Rolls[i].ToArray();
        }
        Game.DevicePlayer.Rolls = newRolls;
        int[] currentTurn = new int[5];
        for (int i = 0; i < 5; i++) {
            // Takes the five die values of the last roll, so at least one roll with five dice is
            // required.
            currentTurn[i] = Game.DevicePlayer.State.Rolls[Game.DevicePlayer.State.Rolls.Count - 1][i].Die;
        }
        Game.DevicePlayer.State.CurrentTurn = currentTurn;
        //Actually submit the turn
        CommonServiceFactory.GetService<GamesManager>().SubmitTurn(
            Game, false, false, _usedBonusRoll, _disableRollValidation, (error, updatedGame) => {

                // Resume turn submission state regardless of result.
                _disableRollValidation = false;

                if(error != null) {
                    // On error the chosen score is cleared. An expired tournament gets its own
                    // alert; any other error gets a generic one.
                    ClearAllScores();
                    IsSubmittingTurn = false;
                    
                    if(error.ErrorCode == Errors.Tournaments.TournamentGameNotPlayable.ErrorCode) {
                        DomainEvents.Raise(new AlertEvent {
                            Title = LocalizationManager.GetString("TournamentNotPlayableTitle", "This tournament has expired", "Shown when the player tries to play a turn on an expired tournament game."),
                            Message = LocalizationManager.GetString("TournamentNotPlayableMessage", "The game you are trying to play is no longer playable.", "This message is shown when the player tries to play a turn on an expired tournament game.")
                        });
                    } else {
                        DomainEvents.Raise(new AlertEvent {
                            Title = LocalizationManager.GetString("SubmitTurnError", "Unable to Submit Turn", "Shown when there is a server error submitting a turn from the game board"),
                            Message = LocalizationManager.GetString("SubmitTurnErrorMessage", "We ran into an error while submitting your turn. Please try again in a moment.", "This message is called when an error is recieved while submitting a turn.")
                        });
                    }

                } else {

                    // Force refresh of tournaments. Moving the dialog to set is important, because it refresh the data on members of the UI, 
                    // but this wasn't updating the sort-order, which happens during refresh.
                    var service = CommonServiceFactory.GetService<TournamentManager>();
                    service.UpdateTournaments(true);

                    // The inventory refresh is queued at normal priority, and only a failure shows
                    // an alert.
                    NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory(inventoryError => {
                        if(inventoryError != null) {
                            DomainEvents.Raise(new AlertEvent {
                                Title = LocalizationManager.GetString("InventoryRefreshError", "Sorry!", "Shown as the title of a popup message when there's an error refreshing the player's inventory"),
                                Message = LocalizationManager.GetString("InventoryRefreshErrorMessage", "We ran into an error while updating your account. Please try again in a moment.", "Shown as the body of a popup message when there's an error refreshing the player's inventory")
                            });
                        }
                    }, NetworkRequestPriority.Normal));
                    // Reports the end-of-turn overlay with the count of games waiting on this
                    // player, which is zero when the list is null.
                    DomainEvents.Raise(new EndOfTurnoverlayShownEvent { NumTurnsWaitingOnMe = YourTurnGames.NullSafeCount(), Action = EndOfTurnoverlayShownEvent.EndOfTurnAction.PlayTournamentTurn });
                }
                // Turn submission is cleared on both paths.
                IsSubmittingTurn = false;
            });
    }

    public string TournamentName {
        get {
            // Uses the tournament's metadata name first, then the fast-play tier name in a
            // localized format, and otherwise a generic label.
            if(_tournamentInfo != null && _tournamentInfo.TournamentMetadata != null) {
                return _tournamentInfo.TournamentMetadata.Name;
            } else if(_fastPlayInfo != null && _fastPlayInfo.TierMetadata != null && _fastPlayInfo.TierMetadata.TierName != null) {
                return string.Format(LocalizationManager.GetString("SeasonsTournamentFastPlayName"), _fastPlayInfo.TierMetadata.TierName);
            } else {
                return LocalizationManager.GetString("Tournament");
            }

        }
    }
}
