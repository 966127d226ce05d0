using System;
using System.Collections;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using UnityEngine;
using TorneVik.Common;
using static TorneVik.Common.Errors;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.Modules;

/// <summary>
/// Board view model for a single-player challenge game. It mirrors the device player's board into
/// the server game model, submits each turn through the challenge manager, and rebuilds the local
/// game from the server's reply.
/// </summary>
public class LuckyDiceGameBoardViewModel : BasePvEGameBoardViewModel
{
	private LuckyDiceChallengeManager _luckyDiceManager;
	private BossChallengeDto _luckyDice;
	private PvEGameModel _luckyDiceGameModel;
	private bool _waitingForLuckyDiceTurn;
	private bool _showOpponentBanner;
	private string _opponentIsPlaying;
	
	protected override void OnLoaded()
	{
		CommonServiceFactory.Register<LuckyDiceGameBoardViewModel>(this);
	}

	public BossChallengeDto LuckyDiceInfo
	{
		get { return _luckyDice; }
	}

	public PvEGameModel LuckyDiceGameModel
	{
		get { return _luckyDiceGameModel; }
		set { _luckyDiceGameModel = value; }
	}

	public virtual bool WaitingForLuckyDiceTurn
	{
		get { return _waitingForLuckyDiceTurn; }
		set 
		{
			_waitingForLuckyDiceTurn = value;
			this.RaisePropertyChanged("WaitingForLuckyDiceTurn", _waitingForLuckyDiceTurn);

			// Range(1, 10) returns 1..9, so the banner shows on 3 of 9 values, about one wait in
			// three. It never shows when exactly 12 turns remain, and only when the flag turns
			// true.
			bool showBanner = _waitingForLuckyDiceTurn && TurnsRemaining != 13 - 1 && UnityEngine.Random.Range(1, 10) <= 3;
			if (showBanner)
			{
				StartCoroutine(TimedShowOpponentBanner());
			}
		}
	}

	public virtual bool ShowOpponentBanner
	{
		get { return _showOpponentBanner; }
		set
		{
			_showOpponentBanner = value;
			this.RaisePropertyChanged("ShowOpponentBanner", ShowOpponentBanner);
		}
	}

	public virtual string OpponentIsPlaying
	{
		get
		{
			// Bindings get null until a game has been set, even if a banner text is already
			// stored.
			if (_game == null) { return null; }
			return _opponentIsPlaying;
		}
		set
		{
			_opponentIsPlaying = value;
			this.RaisePropertyChanged("OpponentIsPlaying", OpponentIsPlaying);
		}
	}

	private IEnumerator TimedShowOpponentBanner()
	{
		// Range(1, 3) returns 1 or 2 for the key suffix. For example, opponent 40 and player 25
		// gives +15, which picks a winning-moment key. A difference of exactly ±10 falls through
		// to the small-margin texts: -10..-1 uses the SmallWin key, and 0..10 uses the SmallLoss
		// key.
		int scoreDiff = TotalOpponentScore - TotalPlayerScore;
		if (scoreDiff > 10 || scoreDiff < -10)
		{
			int showText = UnityEngine.Random.Range(1, 3);
			OpponentIsPlaying = LocalizationManager.GetString(scoreDiff > 10 ? string.Format("LuckyDiceNorsavanWinningMoment{0}", showText) : string.Format("LuckyDiceNorsavanLosingMoment{0}", showText), null, null);
		}
		else if (scoreDiff < 0)
		{
			OpponentIsPlaying = LocalizationManager.GetString("LuckyDiceNorsavanSmallWinMoment", "You’re really getting the hang of this.", "Text shown when Norsavan is winning by a small margin in lucky dice");
		}
		else
		{
			OpponentIsPlaying = LocalizationManager.GetString("LuckyDiceNorsavanSmallLossMoment", "I think you’re warmed up now.", "Text shown when Norsavan is losing by a small margin in lucky dice");
		}

		// The loop body runs once: the banner stays up for 3 seconds and is then lowered.
		ShowOpponentBanner = true;
		while (ShowOpponentBanner)
		{
			yield return new WaitForSeconds(3f);
			ShowOpponentBanner = false;
		}
	}

	protected void Awake()
	{
		// The field stays null until the service is registered. Until then SubmitTurnWithFlag
		// sends nothing.
		ServiceUtility.WaitForService<LuckyDiceChallengeManager>(mgr =>
		{
			_luckyDiceManager = CommonServiceFactory.GetService<LuckyDiceChallengeManager>();
		});
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Lower a banner that was cut short, so it is not still raised when the board shows again.
		if (ShowOpponentBanner)
		{
			ShowOpponentBanner = false;
		}
	}

	/// <summary>
	/// Counts the board cells that are filled, where -1 marks an empty cell. With no model the
	/// count is 0. For example, 3 filled categories gives 3.
	/// </summary>
	protected override int GetTurnCount()
	{
		int turnCount = 0;

		if (_luckyDiceGameModel != null)
		{
			for (int i = 0; i < _luckyDiceGameModel.Player.State.GameBoard.Length; i++)
			{
				if (_luckyDiceGameModel.Player.State.GameBoard[i] != -1)
					turnCount++;
			}
		}
		
		return turnCount;
	}

	/// <summary>
	/// Sets all the VM objects to be in the lucky dice state we are given
	/// This is how we run "loadGEME" of the lucky dice data
	/// 
	/// This sets the opponent to lucky dice series, and everything else to 
	/// what it would normally be to run a single device game like we normally do
	/// </summary>
	/// <param name="gameModel">Game model.</param>
	/// <param name="luckyDiceInfoModel">Lucky dice info model.</param>
	public void SetLuckyDiceGame(PvEGameModel gameModel, BossChallengeDto luckyDiceInfoModel, bool isInitialState = false)
	{
		_luckyDiceGameModel = gameModel; //this stays in tune with the server object

		// force "LuckyDice is true" settings, as that doesn't get sent in the turn game response
		_luckyDice = luckyDiceInfoModel;
		_universalGameID = gameModel.Id;
		
		// A new Game is built from the server model on every call, so any local game state is
		// replaced.
		PvEGamesModel playerGame = new PvEGamesModel(gameModel, luckyDiceInfoModel);

		Game = new Dice.Client.Modules.Game.Game(playerGame, null, luckyDiceInfoModel);
		
		// Check game status and sync up UI
		_universalGameID = gameModel.Id;
		Game.GameId = gameModel.Id;
	}

	public override void SubmitTurnWithFlag(bool isTutorial, bool? autoplay)
	{
		// The base submit changes the game in place, so what it changes is kept to be put back.
		ClientGameState page = _game.DevicePlayer.State;
		var backupNeedsToPlay = page.NeedsToPlay;
		var backupTurnOver = page.TurnOver;
		var backupTurnCount = page.TurnCount;
		var backupTimestamp = page.Timestamp;
		int backupBoardIndex = _scoreType.HasValue ? (int)_scoreType.Value : 0;
		var backupBoardScore = page.GameBoard[backupBoardIndex];
		var backupLastMoveDate = Game.LastMoveDate;
		var backupScore = _game.DevicePlayer.Score;
		var backupRolls = _game.DevicePlayer.Rolls;

		// Submit the current turn to the game manager and update the view
		base.SubmitTurnWithFlag(isTutorial, autoplay);

		// This is read after the base submit, so it already includes the turn just scored. It is
		// copied into the model before the request, so GetTurnCount below counts it.
		ClientGameState currentState = _game.DevicePlayer.State;


		if (_luckyDiceGameModel != null)
		{
			currentState.GameBoard.CopyTo(_luckyDiceGameModel.Player.State.GameBoard, 0);
			_luckyDiceGameModel.Player.State.TurnCount = currentState.TurnCount;
		}

		// Set before the request so the opponent wait, and possibly a taunt banner, start at once.
		WaitingForLuckyDiceTurn = true;

		var updateCurrentChallengeCallback = new Action<Response<BossChallengeTurnResponse>>((playTurnResponse) =>
		{
			// re-enable roll validation
			_disableRollValidation = false;
			// no longer loading, turn submitted and (hopefully) accepted
			WaitingForLuckyDiceTurn = IsSubmittingTurn = false;

			// On an error the game is restored from the backup, the board scores are cleared, the
			// challenge list is refreshed and an alert is shown. The reply data is never touched
			// on this path.
			if (playTurnResponse != null && playTurnResponse.Error != null && !string.IsNullOrEmpty(playTurnResponse.Error.Message))
			{
				//Rallback the game to what it was before this last bad submit
				_game = _backupGame;
				page.NeedsToPlay = backupNeedsToPlay;
				page.TurnOver = backupTurnOver;
				page.TurnCount = backupTurnCount;
				page.Timestamp = backupTimestamp;
				page.GameBoard[backupBoardIndex] = backupBoardScore;
				_game.LastMoveDate = backupLastMoveDate;
				_game.DevicePlayer.Score = backupScore;
				_game.DevicePlayer.Rolls = backupRolls;
				if (_luckyDiceGameModel != null)
				{
					page.GameBoard.CopyTo(_luckyDiceGameModel.Player.State.GameBoard, 0);
					_luckyDiceGameModel.Player.State.TurnCount = page.TurnCount;
				}

				//Remove all displayed scores from the UI game board
				ClearAllScores();

				// force a re-grabbing of the sevice list to display the updated state for the challenge tile in the hub
				_luckyDiceManager.UpdateChallenges((error, game) =>
				{
					// Refresh the challenge info when there is no error or when a game came back.
					if (error == null || game != null)
					{
						_luckyDiceManager.UpdateChallengeInfo(null);
					}
				});

				// Both "not found" and "already active" are shown to the player as an expired
				// challenge.
				if (playTurnResponse.Error.ErrorCode ==
				    BossChallenge.BossChallengeNotFound.ErrorCode ||
				    playTurnResponse.Error.ErrorCode ==
				    BossChallenge.BossChallengeGameAlreadyActive.ErrorCode)
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent()
					{
						Title =
							LocalizationManager.GetString("LuckyDiceChallengeAlreadyActiveErrorTitleText", "This challenge has expired", "Shown when a DMS game has expired and the player tries to play a turn."),
						Message = LocalizationManager.GetString("LuckyDiceChallengeAlreadyActiveErrorMessageText", "The game you are trying to play is no longer playable.", "This message is shown when a DMS game has expired and the player tries to play a turn.")
					});
				}
				else
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent()
					{
						Title = LocalizationManager.GetString("SubmitTurnError", "Unable to Submit Turn", "Shown when there is a server error submitting a turn from the game board"),
						Message = LocalizationManager.GetString("SubmitTurnErrorMessage", "We ran into an error while submitting your turn. Please try again in a moment.", "This message is called when an error is recieved while submitting a turn."),
					});
				}

				// update the UI (other view models can't observe this instance and updated anything on their own)
				RaisePropertyChanged();
				return;
			}
			
			// trigger an inventory update, this is not serialized with the play turn request because inventory is
			// controlled by a separate pipeline providing visual feedback to them
			NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory(inventoryError =>
			{
				if (inventoryError != null)
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent()
					{
						Title = LocalizationManager.GetString("InventoryRefreshError", "Sorry!", "Shown as the title of a popup message when there's an error refreshing the player's inventory"),
						Message = LocalizationManager.GetString("InventoryRefreshErrorMessage", "We ran into an error while updating your account. Please try again in a moment.", "Shown as the body of a popup message when there's an error refreshing the player's inventory")
					});
				}
			}));
			
			// With no states the local game is left as it was and no game-over check runs.
			if (playTurnResponse.Data.States == null || playTurnResponse.Data.States.Length == 0)
			{
				Debug.LogWarning("Response from LuckyDice turn contained no updated games - ignoring");
			}
			else
			{
				// The roll sequence restarts for each accepted turn. The challenge status and the
				// game come from the last state.
				_currentRollSequenceNumber = 0;
				
				// update the current lucky dice challenge, this will determine if the user has more turns left or not
				if (_luckyDice != null)
				{
					// the last game state will be the game that is in the plays, all other games should
					// be treated as the opponent (aka KindGirl).  We can't assume there is an opponent, and some
					// logic here would have to be changed to support two boss challenges
					
					// we need the boss status of the final game state
					_luckyDice.Status = playTurnResponse.Data.States[playTurnResponse.Data.States.Length-1].Game.Status;
					
					// set the current game of play

					//PlayTurn on the server returns: [0] = current player state, [1] = Boss/Opponent state
					var luckyDiceGame = playTurnResponse.Data.States[playTurnResponse.Data.States.Length-1].Game;
					
					// set the server state, which force syncs up the game and tower info objects which are what the
					// view model use to display data to the user.
					SetLuckyDiceGame(luckyDiceGame, _luckyDice);
					// Observers of the challenge entity are notified only after its status and
					// game are updated.
					Entities<BossChallengeDto>.RaiseEntityChanged(_luckyDice);
				}
				

				// If the game is complete, raise event
				if (IsGameOver)
				{
					// This is checked after the rebuild, so IsGameOver reflects the server's
					// state.
					DomainEvents.Raise(new LuckyDiceGameOverEvent() {Game = _game, LuckyDiceInfo = _luckyDice});
				}
			}
		});
		
		// Without the manager nothing is sent and the callback never runs.
		if (_luckyDiceManager != null)
		{
			// Any value, true or false, takes the autoplay path.
			if (autoplay.HasValue)
			{
				_luckyDiceManager.SubmitAutoplayTurn(autoplay, updateCurrentChallengeCallback);
			}
			else
			{
				// The turn index is zero-based. Once the copied board has 3 filled cells, this
				// sends turn 2.
				_luckyDiceManager.SubmitTurn(_luckyDiceGameModel.Id, GetTurnCount() - 1, Game.DevicePlayer.Rolls, (int) _scoreType, _disableRollValidation, updateCurrentChallengeCallback);
			}
		}
	}
	/// <summary>
	/// The game is valid exactly when challenge info has been set.
	/// </summary>
	public override bool IsGameModelValid()
	{
		// PvE games do not have the persitent state of versus games, and thus can never become "invalid"
		return _luckyDice != null;
	}

	public override void Roll()
	{
		PvEDiceRollLogic();
	}

	public override void PvEDiceRollLogic()
	{
		// complete lucky dice gameboard onboarding when player initiates roll
		NewUserExperienceManager.CompleteLuckyDiceGameboardNUX(true);

		// The flag is set before the request, so further rolls while the request is in flight do
		// not start a second triple replay.
		if (ShowTripleReplayButton &&
			_game.DevicePlayer.DoOverStatus.NumberRemainingInGame > 0 &&
			!_isUsingTripleReplay)
		{
			_isUsingTripleReplay = true;
			_gamesManager.ActivateLuckyDiceTripleReplay(_game.GameId, _game, OnSuccessfulTripleReplay);
		}
		else
		{
			base.PvEDiceRollLogic();
		}
	}

	/// <summary>
	/// Ignored when no challenge is loaded. Cached rolls are dropped before the game is rebuilt
	/// from the server copy, and the status is copied after the rebuild.
	/// </summary>
	public void OnSuccessfulTripleReplay(PvEMutateGameResponse luckyDiceGame, Error error)
	{
		if (_luckyDice != null)
		{
			TripleReplaySetUp(null, luckyDiceGame, error);

			// make any updates necessary to any data downloaded from the server that hasn't been 
			// updated yet locally
			_gamesManager.RemoveCachedGameRolls(_universalGameID);
				
			if (luckyDiceGame != null && luckyDiceGame.Game != null)
			{
				SetLuckyDiceGame(luckyDiceGame.Game, _luckyDice);
				_luckyDice.Status = luckyDiceGame.Game.Status;
			}
				
			// Update the UI
			RaisePropertyChanged();
		}
	}

	#region Version Versus Overrides

	

	/// <summary>
	/// Specifies that it is equal to whether we are waiting for a lucky dice turn or not
	/// </summary>
	protected override bool WaitingForOpponentTurn
	{
		get { return WaitingForLuckyDiceTurn; }
	}

	#endregion
}
