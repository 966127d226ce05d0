/*
 * Drives the player-versus-player dice game board, adding online, ranked and pass-and-play local
 * games and an onboarding flow on top of the base board view model. Setting Game recomputes the
 * local and ranked flags, may show a one-time challenge confirmation, schedules the end-of-turn
 * overlay and raises DevicePlayerTurn or OpponentTurn when turn ownership flips. ScoreTurn writes
 * the scored turn into the device player's state. It then either finishes a local turn on the
 * client, through a delayed coroutine or inline, or submits it through GamesManager and restores
 * backed-up values if that call fails. Onboarding steps from OnboardingManager drive two dialog
 * views and several bound properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;

/// <summary>
/// Game board for games against another player; the local flag switches turn handling from server
/// submission to on-device play.
/// </summary>
public class PVPGameBoardViewModel : BaseGameBoardViewModel 
{
	/// <summary>
	/// PlayerPrefs key holding a comma-joined list of game ids whose challenge confirmation has
	/// already been shown.
	/// </summary>
	private const string gameIdsShownConfirmationKey = "Cymetec.GameIdsShownConfirmation";

	protected bool _isLocalGame;
	protected bool _isRankedGame;
	/// <summary>
	/// Turns taken by both players together in a local game; TurnsRemaining divides it by two, and
	/// the local turn completion increments it.
	/// </summary>
	protected int _localTurnCount;

	/// <summary>
	/// Bindings whose segues are enabled only while this board is on top of the RootViewStack, as
	/// set in HandleSegueComplete.
	/// </summary>
	public ActiveBinding[] useSegueOnlyWhenActive;
	[SerializeField]
	private OnboardingDialogViewModel _onboardingPvpGameboardView;
	[SerializeField]
	private OnboardingDialogViewModel _onboardingPvpBehindRollGameboardView;
	/// <summary>
	/// Set while DelayForLocalGameSubmitEffect waits out the dice animation; it keeps that
	/// coroutine from starting twice and stops ScoreTurn from building another submission in the
	/// meantime.
	/// </summary>
	private bool _isWaitingForLocalGameSubmitTurn = false;

	protected override void OnLoaded()
	{
		base.OnLoaded();
		// Registers this instance so other code can fetch the board through
		// CommonServiceFactory.GetService.
		CommonServiceFactory.Register<PVPGameBoardViewModel>(this);
	}

	protected override void Start()
	{
		base.Start();

		// Hide pvp onboarding by default on the game board
		if (_onboardingPvpGameboardView != null)
		{
			_onboardingPvpGameboardView.Deactivate();
		}

		// Hide pvp behind roll onboarding by default on the game board
		if (_onboardingPvpBehindRollGameboardView != null)
		{
			_onboardingPvpBehindRollGameboardView.Deactivate();
		}

		// The handler below is subscribed once here and reacts to three onboarding notifications:
		// start of the next step, a dialog button tap and completion.
		_onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
		_onboardingManager.OnPropertyChanged += (propertyName) => {
			if (propertyName == OnboardingManager.OnboardingStartNextStep)
			{
				// Step popups are shown only when both dialog views are assigned in the inspector;
				// otherwise start-of-step notifications are ignored.
				if (_onboardingPvpGameboardView != null && _onboardingPvpBehindRollGameboardView != null)
				{
					if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby)
					{
						// The back-button indicator is made non-showable first and made showable
						// again only when the ShowInactiveIndicator coroutine calls back, which
						// then refreshes ShowPvpBackInactiveIndicator.
						_onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby);
						MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(() => {
								_onboardingManager.MakeInactiveIndicatorShowable(true, OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby);
								RaisePropertyChanged("ShowPvpBackInactiveIndicator", ShowPvpBackInactiveIndicator);
							}));
						_onboardingPvpGameboardView.DisplayNextOnboardingPopup();
						_onboardingPvpGameboardView.EnableDialogPopup(true);
						_onboardingPvpGameboardView.DialogType = OnboardingDialogViewModel.OnboardingDialogType.Default;
					}
					else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchGuideBuddyTurn)
					{
						_onboardingPvpGameboardView.DisplayNextOnboardingPopup();
						_onboardingPvpGameboardView.EnableDialogPopup(true);
						_onboardingPvpGameboardView.DialogType = OnboardingDialogViewModel.OnboardingDialogType.ButtonBelow;
					}
					else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNextGamesInstruction || 
							_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNewGameInstruction)
					{
						RaisePropertyChanged("OnboardingBehindRollPopupOverlayActive", OnboardingBehindRollPopupOverlayActive);
						_onboardingPvpBehindRollGameboardView.DisplayNextOnboardingPopup();
						_onboardingPvpBehindRollGameboardView.EnableDialogPopup(true);
						// Both Eoto steps use the behind-roll dialog; only the next-games step
						// places it bottom-left.
						_onboardingPvpBehindRollGameboardView.DialogType = (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNextGamesInstruction)
							? OnboardingDialogViewModel.OnboardingDialogType.BottomLeft : OnboardingDialogViewModel.OnboardingDialogType.Default;
					}
					else
					{
						// Any other step hides both onboarding dialogs and refreshes the indicator
						// and overlay bindings so nothing stale remains on screen.
						_onboardingPvpBehindRollGameboardView.Deactivate();
						_onboardingPvpGameboardView.Deactivate();
						RaisePropertyChanged("ShowPvpBackInactiveIndicator", ShowPvpBackInactiveIndicator);
						RaisePropertyChanged("OnboardingBehindRollPopupOverlayActive", OnboardingBehindRollPopupOverlayActive);
					}
				}
			}
			else if (propertyName == OnboardingManager.OnboardingDialogButtonTap)
			{
				// Tapping the dialog button during the buddy-turn step moves onboarding on to
				// guiding the player back to the lobby, which can change whether the back button
				// is enabled.
				if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchGuideBuddyTurn)
				{
					_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby);
					RaisePropertyChanged("BackButtonEnabled", BackButtonEnabled);
					_onboardingPvpBehindRollGameboardView.DialogType = OnboardingDialogViewModel.OnboardingDialogType.Default;
				}
			}
			else if (propertyName == OnboardingManager.OnboardingCompleted)
			{
				if (_onboardingPvpGameboardView != null)
				{
					_onboardingPvpGameboardView.Deactivate();
					RaisePropertyChanged("ShowPvpBackInactiveIndicator", ShowPvpBackInactiveIndicator);
				}
			}
		};
	}

	public override void NavigateBack ()
	{
		// After the base navigation, onboarding is advanced depending on which gameboard
		// onboarding the manager says should be completed; the smart-match case queues two steps
		// in order.
		base.NavigateBack ();

		if (_onboardingManager != null)
		{
			if (_onboardingManager.ShouldCompleteSmartMatchPvpGameboard)
			{
				_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby);
				_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.TurnsModuleInstruction);
			}
			else if (_onboardingManager.ShouldCompleteBuddiesPvpGameboard)
			{
				_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.BuddiesGamePlayTurn);
			}
		}
	}

	public override Dice.Client.Modules.Game.Game Game
	{
		get
		{
			return base.Game;
		}
		set
		{
			// The turn owner is captured before the base setter runs so the end of this setter can
			// detect a change and raise the matching trigger.
			bool wasTurn = IsPlayerTurn;
			base.Game = value;
			
			if (Game != null && Game.IsLocalGame())
			{
				_isLocalGame = true;
			}
			else
			{
				_isLocalGame = false;
			}

			_isRankedGame = Game != null && Game.IsRanked;
			RaisePropertyChanged("IsRankedGame", IsRankedGame);
			// The unread message count drops to zero when the game is cleared.
			UnreadMessageCount = Game == null ? 0 : _gamesManager.GetUnreadMessageCount(_game.GameId);

			// The end-of-turn overlay is handled by a coroutine, so it waits until
			// IsWaitingToShowEoto is false rather than showing immediately.
			MojoApplication.StartApplicationCoroutine(ShowEotoDeferred());

			// The challenge confirmation appears only for a pending request where the device user
			// is Player2 and the game id is not yet in the stored shown list.
			if (Game != null && Game.Status == GameStatus.RequestPending && Game.Player2.UserId == Game.DevicePlayer.UserId && !HasSeenConfirmationForGame(Game))
			{
				bool isDice5 = Singleton<FeatureService>.Instance.HasFeature("DiceUXV5");

				// The game is recorded as shown before the dialog opens, so the prompt is not
				// repeated even if the dialog is never answered; gifting games are recorded too
				// but get no dialog.
				MarkGameShownConfirmation(Game);
				
				// The analytics event is built once and shared by both dialog callbacks, each of
				// which sets ActionButton before raising it, and only when the DiceUXV5 feature is
				// on.
				var analytics = new UXV5AnalyticsEvent()
				{
					ScreenType = "main_lobby",
					ModuleName = "play_turns",
					CardType = "pvp",
					CardPosition = 0,
					ActionType = "click"
				};

				if (!Game.IsGiftingGame)
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent() 
					{
						Title = LocalizationManager.GetString("ChallengeConfirmDialogTitle", "Challenge!", "Shown as the title of the confirm dialog to accept a match"),
						Message = string.Format(LocalizationManager.GetString("ChallengeConfirmDialogMessage", "{0} has challenged you to a game of Dice! Do you accept?", "Shown as the message of the confirm dialog to accept a match"), Game.OpponentPlayer.DisplayName),
						ActionLabel = LocalizationManager.GetString("Yes", "Yes", "Used on confirm dialogs to accept"),
						DeclineLabel = LocalizationManager.GetString("No", "No", "Used on confirm dialogs to decline"),
						DisableBackButtonDismiss = true,
						OnAccept = () => {
							if (isDice5)
							{
								analytics.ActionButton = "accept";
								DomainEvents.Raise<UXV5AnalyticsEvent>(analytics);
							}

							// Accepting only changes the game locally to accepted and in progress;
							// no request is sent here.
							Game.IsGameAccepted = true;
							Game.Status = GameStatus.InProgress;
						},
						OnDismiss = () => {
							// Dismissing sends a SubmitTurn with the second flag set to true,
							// which the error text describes as declining. On success the updated
							// game replaces this one and a game-over event follows; either way
							// IsSubmittingTurn is cleared.
							CommonServiceFactory.GetService<GamesManager>().SubmitTurn(Game, true, false, _usedBonusRoll, false, (error, updatedGame) => {
								if (error != null)
								{
									DomainEvents.Raise<AlertEvent>(new AlertEvent() {
										Title = LocalizationManager.GetString("DeclineMatchError", "Unable to Decline Game", "Shown when there is a server error declining a game"),
										Message = LocalizationManager.GetString("DeclineMatchErrorMEssage", "We ran into an error while declining the game. Please try again in a moment.", "This message is called when an error is recieved while declining a game.")
									});
								}
								else
								{
									if (isDice5)
									{
										analytics.ActionButton = "decline";
										DomainEvents.Raise<UXV5AnalyticsEvent>(analytics);
									}

									Game = updatedGame;
									RaiseGameOverEvent();
								}
								
								IsSubmittingTurn = false;
							});
						},
						IsConfirm = true
					});
				}
			}

			// Only a real change of turn owner raises a trigger, so setting the same game again
			// animates nothing.
			if (IsPlayerTurn != wasTurn)
			{
				if (IsPlayerTurn)
				{
					RaiseTrigger("DevicePlayerTurn", null);
				}
				else
				{
					RaiseTrigger("OpponentTurn", null);
				}
			}
		}
	}

	private IEnumerator ShowEotoDeferred()
	{
		// Polls each frame until the base board no longer holds back the end-of-turn overlay.
		yield return new WaitWhile(() => { return IsWaitingToShowEoto; });
	
		// The overlay is reached through WaitForService, so this also works if that view model
		// registers later; it is shown when it applies to the current game and closed if it is
		// open but no longer applies.
		ServiceUtility.WaitForService<EndOfTurnOverlayPvpViewModel>((overlayView) => {
			if (overlayView.ShouldShow(_game))
			{
				overlayView.Show(false);
			}
			else if (overlayView.IsShown)
			{
				overlayView.Close();
			}
		});
	}

	private bool HasSeenConfirmationForGame(Game game)
	{
		// The stored value is split on commas and searched with Array.IndexOf for the game id.
		var confirmedGameIds = UnityEngine.PlayerPrefs.GetString(gameIdsShownConfirmationKey).Split(',');
		return System.Array.IndexOf(confirmedGameIds, game.GameId) > 0;
	}

	private void MarkGameShownConfirmation(Game game)
	{
		// Keeps at most 10 ids: with 10 stored, the oldest is dequeued before the new id is
		// enqueued, so the list stays at 10 and the oldest game may be prompted again later.
		var confirmedGameIds = new Queue<string>(UnityEngine.PlayerPrefs.GetString(gameIdsShownConfirmationKey).Split(','));
		const int maxCount = 10;
		if (confirmedGameIds.Count >= maxCount)
			confirmedGameIds.Dequeue();
		confirmedGameIds.Enqueue(game.GameId);
		UnityEngine.PlayerPrefs.SetString(gameIdsShownConfirmationKey, string.Join(",", confirmedGameIds.ToArray()));
	}

	public override bool HaveBonusRolls
	{
		get
		{
			// Local games never offer bonus rolls, whatever the base class would report.
			if (IsLocalGame)
			{
				return false;
			}

			return base.HaveBonusRolls;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Flags are reset when the board is disabled; the next Game assignment recomputes them.
		_isLocalGame = false;
		_isRankedGame = false;
	}

	public override void Show(bool ignoreOngoingTransition = false)
	{
		// In landscape the board skips the base show transition, becomes visible at once and runs
		// the segue-complete handling directly.
		if (CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
		{
			IsVisible = true;
			HandleSegueComplete();
		}
		else
		{
			base.Show(ignoreOngoingTransition);
		}
	}

	public override void Roll()
	{
		// While the triple replay button is shown, a roll tap activates triple replay through
		// GamesManager instead of rolling, and the flag blocks a second activation until it
		// completes.
		if (ShowTripleReplayButton && !_isUsingTripleReplay)
		{
			_isUsingTripleReplay = true;
			
			_gamesManager.ActivatePvPTripleReplay(_game, OnSuccessfulTripleReplay);
		}
		else
		{
			base.Roll();

			// In a local game, once the sequence number reaches 2 after a roll it is forced to 3
			// and the turn bonus is marked used, which ends rolling for this turn.
			if (IsLocalGame && _currentRollSequenceNumber >= 2)
			{
				_currentRollSequenceNumber = 3;
				_usedTurnBonus = true;
				RaisePropertyChanged(null, null);
			}
		}
	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();
		// Each binding re-evaluates on every segue completion, so segues turn off as soon as
		// another view is pushed above this board.
		foreach(ActiveBinding binding in useSegueOnlyWhenActive)
		{
			if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
			{
				binding.EnableSegues();
			}
			else
			{
				binding.DisableSegues();
			}
		}

		if (Game != null)
		{
			_isRankedGame = Game.IsRanked;
			RaisePropertyChanged("IsRankedGame", IsRankedGame);
		}

		// The expiry and onboarding checks run only when this board is actually showing: on top of
		// the view stack, or visible in landscape.
		if (this.IsActiveAndOnTopOfViewStack() || 									//Iphone/Ipad
			(CommonServiceFactory.GetService<ScreenManager>().IsLandscape && IsVisible))	//Ipad Landscape
		{	
			if (IsRankedGame && Game.Status != GameStatus.ExpiredRanked)
			{
				//check to see if this game has expired
				//handles the case where the device resigns the game
				//but the server doesn't end up seeing it
				if (Game.TimeLimitLastTurnDate.HasValue &&
				    NetworkService.ApproximateServerTime >= Game.TimeLimitLastTurnDate.Value.AddMinutes(Game.TurnTimeLimitMinutes.Value))
				{
					// The device resigns locally only if it is still in progress and the device
					// player's turn, then refreshes roll and promo bindings and raises the
					// game-over event.
					if (Game.Status == GameStatus.InProgress && IsPlayerTurn)
					{
						Game.ResigningPlayerId = Game.DevicePlayer.UserId;
						Game.Status = GameStatus.Resigned;
						Game.GameOverDate = NetworkService.ApproximateServerTime;

						RaisePropertyChanged("CanRoll", CanRoll);
						RaisePropertyChanged("ShowPromos", ShowPromos);
						RaiseGameOverEvent();
					}
				}
				else
				{
					CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.GameBoard);
				}
			}
			else
			{
				CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.GameBoard);
			}

			// When the opponent is to play, the end-of-turn overlay is shown here as well as after
			// a turn is submitted.
			if (_game.CurrentPlayerId != _game.DevicePlayer.UserId && CommonServiceFactory.GetService<EndOfTurnOverlayPvpViewModel>().ShouldShow(_game))
			{
				CommonServiceFactory.GetService<EndOfTurnOverlayPvpViewModel>().Show(false);
			}
		}
	}

	/// <summary>
	/// Starts a new pass-and-play game on this board (both boards empty, player 1 to play), unless
	/// keepCurrentGame is set and the board already holds a local game.
	/// </summary>
	public void PrepareLocalGame(bool keepCurrentGame = false)
	{
		// The keepCurrentGame check lets a caller resume an existing local game instead of wiping
		// it.
		if (keepCurrentGame && _game != null && _game.IsLocalGame())
		{
			return;
		}
		// The same empty board from a fresh initial state is used for both players, and a new GUID
		// becomes the game id.
		var emptyBoard = ClientGameState.Initial().GameBoard;
		var localGame = LocalGameDataExtensions.Create(Guid.NewGuid().ToString(), emptyBoard, emptyBoard, null, null, false, null, 0, 0);
		PrepareLocalGame(LocalGameDataExtensions.GenerateLocalGameFromData(localGame));
	}

	public void PrepareLocalGame(Game game)
	{
		_isLocalGame = true;

		game.SetLocalStatus(true);
		// Both players' turn counts are summed; for example 5 and 4 give 9, so TurnsRemaining
		// shows floor(13 - 4.5) = 8.
		_localTurnCount = game.Player1.State.TurnCount + game.Player2.State.TurnCount;
		// Assigned last so the Game setter sees the local status and count already prepared.
		Game = game;
	}

	protected override void LoadImages(bool isTutorial = false)
	{
		// The tutorial flag is ignored; this board always loads the non-tutorial images.
		base.LoadImages(false);
	}

	public bool IsLocalGame
	{
		get
		{
			return _isLocalGame;
		}
	}

	public bool IsRankedGame
	{
		get
		{
			return _isRankedGame;
		}
	}

	public override string PlayerName
	{
		get
		{
			if (IsLocalGame)
			{
				// In a local game the device player's own name is used instead of the base class
				// name.
				return _game == null ? null : _game.DevicePlayer.Name;
			}

			return base.PlayerName;
		}
	}

	public override int TurnsRemaining
	{
		get
		{
			if (IsLocalGame)
			{
				// Each round is two local turns, one per player: a count of 0 gives 13, 3 gives
				// floor(11.5) = 11, and 26 gives 0.
				return Mathf.FloorToInt(13 - _localTurnCount * 0.5f);
			}

			return base.TurnsRemaining;
		}
	}

	public virtual void OpenPlayerStats()
	{
		if (_game == null)
		{
			return;
		}

		// Onboarding can block the profile tap; with no onboarding manager the tap is always
		// allowed.
		if (_onboardingManager == null || _onboardingManager.IsPlayerProfileTapEnabled)
		{
			// The header trigger fires even in a local game, which then returns before any stats
			// view is pushed.
			RaiseTrigger("HeaderButton", null);

			if (IsLocalGame)
			{
				return;
			}

			var views = CommonServiceFactory.GetService<Views>();

			if (views.StatsView != null)
			{
				// The first stats setting is true only when the opponent has a user id above zero.
				if (Game.OpponentPlayer.UserId > 0)
				{
					views.StatsView.SetStatsSettings(true, true, null, null, 0, false, true);
				}
				else
				{
					views.StatsView.SetStatsSettings(false, true, null, null, 0, false, true);
				}

				CommonServiceFactory.GetService<RootViewStack>().Push(views.StatsView, false, true);
			}
		}
	}

	public virtual void OpenRivalStats()
	{
		// Local games have no rival stats, so the tap is ignored.
		if (_game == null || IsLocalGame)
		{
			return;
		}

		var views = CommonServiceFactory.GetService<Views>();
		views.StatsView.SetStatsSettings(true, true, null, null, 0, false, true, 1, .1f);
		
		CommonServiceFactory.GetService<RootViewStack>().Push(views.StatsView, false, true);
	}

	private IEnumerator DelayForLocalGameSubmitEffect()
	{
		// Runs only for local games and only once at a time; a second start while waiting exits at
		// once.
		if (!_isLocalGame || _isWaitingForLocalGameSubmitTurn)
		{
			yield break;
		}

		_isWaitingForLocalGameSubmitTurn = true;

		// Waits for the dice roll animation to finish before swapping in the next player's dice.
		yield return new WaitForSeconds(_dieRollAnimationDuration);

		_isWaitingForLocalGameSubmitTurn = false;
		
		//Generate the next roll
		for (var i = 0; i < _game.DevicePlayer.RolledDice.Length; i++)
		{
			// Random.Range with integers excludes the upper bound, so each die gets a value from 1
			// to 6.
			_game.DevicePlayer.RolledDice[i] = UnityEngine.Random.Range(1, 7);
		}

		_game.DevicePlayer.LastRoll = new LastRollDto();
		_game.DevicePlayer.LastRoll.Category = _scoreType.Value;
		// The last roll shows the five dice of the final roll recorded for the device player this
		// turn.
		_game.DevicePlayer.LastRoll.Dice = new int[] {
			Game.DevicePlayer.Rolls[Game.DevicePlayer.Rolls.Length - 1][0].Die,
			Game.DevicePlayer.Rolls[Game.DevicePlayer.Rolls.Length - 1][1].Die,
			Game.DevicePlayer.Rolls[Game.DevicePlayer.Rolls.Length - 1][2].Die,
			Game.DevicePlayer.Rolls[Game.DevicePlayer.Rolls.Length - 1][3].Die,
			Game.DevicePlayer.Rolls[Game.DevicePlayer.Rolls.Length - 1][4].Die };
		_game.DevicePlayer.LastRoll.Points = _score;
		_game.LastRoll = _game.DevicePlayer.LastRoll;
		_game.LastMoveDate = NetworkService.ApproximateServerTime;

		// The game ends once both players have taken all 13 turns; equal scores mark it tied,
		// otherwise completed.
		if (_game.DevicePlayer.State.TurnCount == 13 && _game.OpponentPlayer.State.TurnCount == 13)
		{
			_game.GameOverDate = NetworkService.ApproximateServerTime;
			if (_game.Player1.Score == _game.Player2.Score)
				_game.Status = GameStatus.Tied;
			else
				_game.Status = GameStatus.Completed;
			_game.WinningPlayerId = _game.DevicePlayer.Score > _game.OpponentPlayer.Score ? _game.DevicePlayer.UserId : _game.OpponentPlayer.UserId;

			Game.DevicePlayer.State.GameOver = true;
			Game.OpponentPlayer.State.GameOver = true;

			//Handle Game over Stuff
			DomainEvents.Raise<GameOverEvent>(new GameOverEvent() { Game = _game });
		}

		// Counting the turn here moves TurnsRemaining down by half a round.
		_localTurnCount++;
		
		_game.LastMove = LocalizationManager.GetString("LastRollString", "~, ~", "String to show for last roll").LeanFormat(_game.LastRoll.Points, RollCategoryLocalizedNames.GetLocalizedName((RollCategory)_game.LastRoll.CategoryOrdinal));
		// Turn ownership passes to the other seat so the next player plays on the same device.
		_game.CurrentPlayerId = _game.OpponentPlayer.UserId;

		_game.DevicePlayer.GameBonusRollCount = 1;

		// Roll state is reset twice, before and after the first refresh, and the second
		// RefreshAllProperties runs after the held-dice arrays are cleared, so bindings end on an
		// empty hand.
		_currentRollSequenceNumber = -1;
		_numDieUsed = 0;
		
		_scoreType = null;
		IsSubmittingTurn = false;
		
		ClearAllScores();

		RefreshAllProperties(false);
		
		_usedBonusRoll = false;
		_isBonusRoll = false;
		_usedTurnBonus = false;
		_currentRollSequenceNumber = -1;
		_numDieUsed = 0;
		System.Array.Clear(_heldDice, 0, _heldDice.Length);
		System.Array.Clear(_currentValues, 0, _currentValues.Length);
		System.Array.Clear(_heldCountedDice, 0, _heldCountedDice.Length);
		RaiseHeldDiceChanged();

		_scoreType = null;
		RefreshAllProperties(false);
		
		// The finished local turn is saved to the GamesManager cache so the game can be resumed.
		_gamesManager.UpdateCachedLocalGame(Game, false, false);
	}

	public override void ScoreTurn()
	{
		// The base scoring runs first; the checks below then decide whether and how the turn is
		// posted.
		base.ScoreTurn();

		// A ranked game past its turn deadline is resigned locally, the summary updated and the
		// player alerted, and nothing is submitted.
		if (IsRankedGame && Game.TimeLimitLastTurnDate.HasValue && NetworkService.ApproximateServerTime >= Game.TimeLimitLastTurnDate.Value.AddMinutes(Game.TurnTimeLimitMinutes.Value))
		{
			if (Game.Status == GameStatus.InProgress && IsPlayerTurn)
			{
				Game.ResigningPlayerId = Game.DevicePlayer.UserId;
				Game.Status = GameStatus.Resigned;

				_gamesManager.UpdateGameSummary(Game);

				DomainEvents.Raise<AlertEvent>(new AlertEvent() 
				{
					Title = LocalizationManager.GetString("NoLongerPlayTitle", "Can No Longer Play", "Title shown when the user tries to play a turn after a ranked game has expired"),
					Message = LocalizationManager.GetString("NoLongerPlayErrorMessage", "This game has been closed and can't be continued", "Message shown when the user tries to play a turn after a ranked game has expired")
				});

				IsSubmittingTurn = false;
				return;
			}
		}

		// The waiting flag keeps a local turn whose animation delay is still running from being
		// built again.
		if (IsSubmittingTurn && !_isWaitingForLocalGameSubmitTurn)
		{
			// Each value changed below is copied first so the server error callback can put it
			// back.
			Dice.Client.Modules.Game.Game backupGame = Game;

			ClientGameState newState = _game.DevicePlayer.State;
			var backupNeedsToPlay = newState.NeedsToPlay;
			var backupTurnOver = newState.TurnOver;
			var backupTurnCount = newState.TurnCount;
			var backupTimestamp = newState.Timestamp;
			var backupBoardScore = newState.GameBoard[(int)_scoreType.Value];
			var backupCurrentTurn = newState.CurrentTurn;
			var backupIsGameAccepted = Game.IsGameAccepted;
			var backupLastMoveDate = Game.LastMoveDate;
			var backupScore = Game.DevicePlayer.Score;
			var backupRolls = Game.DevicePlayer.Rolls;
			int backupBoardIndex = (int)_scoreType.Value;
			newState.NeedsToPlay = true;
			newState.TurnOver = true;
			newState.TurnCount++;
			// The timestamp is stored as eight bytes read as an unsigned 64-bit count and bumped
			// by one; a null timestamp counts as 0, so the first write is 1.
			ulong timestamp = (ulong)(newState.Timestamp == null ? 0 : BitConverter.ToUInt64(newState.Timestamp, 0));
			newState.Timestamp = BitConverter.GetBytes(timestamp + 1);
			newState.GameBoard[(int)_scoreType.Value] = _score;
			Game.DevicePlayer.State = newState;

			// Guarantee status is InProgress if player has played the first turn.
			if (_game.DevicePlayer == Game.Player2)
			{
				// Playing a turn as Player2 implies the challenge was accepted.
				Game.IsGameAccepted = true;
			}
			Game.LastMoveDate = NetworkService.ApproximateServerTime;
			
			// Compute Score
			int score = 0;
			// Each cell with a Yahtzee bonus adds 50 on top of its score; for example cells
			// totalling 200 with one bonus and an upper sum of 63 give 200 + 50 + 35 = 285.
			for (int i = 0; i < Cells.Length; i++)
			{
				int cellScore = Cells[i].DevicePlayerScore;
				int cellYahtzeeScore = Cells[i].HasYahtzeeBonus ? 50 : 0;
				score += cellScore + cellYahtzeeScore;
			}
			// The 35 bonus applies when the upper section sum is 63 or more.
			score += ((newState.GetUpperScoreForBonus() > 62) ? 35 : 0);

			Game.DevicePlayer.Score = score;

			// The state's roll lists are copied into arrays for the device player's Rolls.
			var rolls = new Roll[newState.Rolls.Count][];
			for (int i = 0; i < rolls.Length; i++)
			{
				rolls[i] = newState.Rolls[i].ToArray();
			}
			Game.DevicePlayer.Rolls = rolls;

			//For service level validation that the turn in progress is the most recent turn
			var lastTurn = new int[5];
			// The five dice of the latest roll become CurrentTurn.
			for(var i = 0; i < 5; i++)
			{
				lastTurn[i] = Game.DevicePlayer.State.Rolls[Game.DevicePlayer.State.Rolls.Count-1][i].Die;
			}
			Game.DevicePlayer.State.CurrentTurn = lastTurn;			

			if (_isLocalGame)
			{
				IsSubmittingTurn = false;
				// When the board is active the finish waits for the dice animation in a coroutine;
				// when inactive the same steps run inline at once, since a coroutine cannot start
				// on an inactive object.
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(DelayForLocalGameSubmitEffect());
					return;
				}
				else
				{
					// Generate the next roll
					for (var i = 0; i < _game.DevicePlayer.RolledDice.Length; i++)
					{
						_game.DevicePlayer.RolledDice[i] = UnityEngine.Random.Range(1, 7);
					}

					_game.DevicePlayer.LastRoll = new LastRollDto();
					_game.DevicePlayer.LastRoll.Category = _scoreType.Value;
					// Unlike the delayed path, these dice come from the rolls array built just
					// above.
					_game.DevicePlayer.LastRoll.Dice = new int[] {
						rolls[rolls.Length - 1][0].Die,
						rolls[rolls.Length - 1][1].Die,
						rolls[rolls.Length - 1][2].Die,
						rolls[rolls.Length - 1][3].Die,
						rolls[rolls.Length - 1][4].Die };
					_game.DevicePlayer.LastRoll.Points = _score;
					_game.LastRoll = _game.DevicePlayer.LastRoll;
					_game.LastMoveDate = NetworkService.ApproximateServerTime;

					if (_game.DevicePlayer.State.TurnCount == 13 && _game.OpponentPlayer.State.TurnCount == 13)
					{
						_game.GameOverDate = NetworkService.ApproximateServerTime;
						if (_game.Player1.Score == _game.Player2.Score)
							_game.Status = GameStatus.Tied;
						else
							_game.Status = GameStatus.Completed;
						_game.WinningPlayerId = _game.DevicePlayer.Score > _game.OpponentPlayer.Score ? _game.DevicePlayer.UserId : _game.OpponentPlayer.UserId;

						Game.DevicePlayer.State.GameOver = true;
						Game.OpponentPlayer.State.GameOver = true;

						//Handle Game over Stuff
						DomainEvents.Raise<GameOverEvent>(new GameOverEvent() { Game = _game });
					}

					_localTurnCount++;
					
					_game.LastMove = LocalizationManager.GetString("LastRollString", "~, ~", "String to show for last roll").LeanFormat(_game.LastRoll.Points, RollCategoryLocalizedNames.GetLocalizedName((RollCategory)_game.LastRoll.CategoryOrdinal));
					_game.CurrentPlayerId = _game.OpponentPlayer.UserId;

					_game.DevicePlayer.GameBonusRollCount = 1;

					_currentRollSequenceNumber = -1;
					_numDieUsed = 0;
					
					_scoreType = null;
					
					ClearAllScores();

					RefreshAllProperties(false);
					
					_usedBonusRoll = false;
					_isBonusRoll = false;
					_usedTurnBonus = false;
					_currentRollSequenceNumber = -1;
					_numDieUsed = 0;
					System.Array.Clear(_heldDice, 0, _heldDice.Length);
					System.Array.Clear(_currentValues, 0, _currentValues.Length);
					System.Array.Clear(_heldCountedDice, 0, _heldCountedDice.Length);
					RaiseHeldDiceChanged();

					_scoreType = null;
					RefreshAllProperties(false);
					
					_gamesManager.UpdateCachedLocalGame(Game, false, false);
					
					return;
				}
			}

			// The last two flags pass the bonus roll use and the roll validation setting; the
			// validation override is cleared as soon as the call returns, whatever the outcome.
			CommonServiceFactory.GetService<GamesManager>().SubmitTurn(Game, false, false, _usedBonusRoll, _disableRollValidation, (error, updatedGame) =>  {
				_disableRollValidation = false;
				if (error != null)
				{
					// On failure every backed-up value is restored, the scores are cleared and
					// IsSubmittingTurn is reset before an alert explains the error.
					_game = backupGame;
					newState.NeedsToPlay = backupNeedsToPlay;
					newState.TurnOver = backupTurnOver;
					newState.TurnCount = backupTurnCount;
					newState.Timestamp = backupTimestamp;
					newState.GameBoard[backupBoardIndex] = backupBoardScore;
					newState.CurrentTurn = backupCurrentTurn;
					_game.IsGameAccepted = backupIsGameAccepted;
					_game.LastMoveDate = backupLastMoveDate;
					_game.DevicePlayer.Score = backupScore;
					_game.DevicePlayer.Rolls = backupRolls;
					ClearAllScores();
					IsSubmittingTurn = false;
					
					// An expired game gets its own message; any other error gets the generic
					// submit failure.
					if (error.ErrorCode == Errors.Turns.GameExpired.ErrorCode)
					{
						DomainEvents.Raise<AlertEvent>(new AlertEvent() {
							Title = LocalizationManager.GetString("GameExpiredErrorTitle", "This game has expired.", "Shown when the PvP game the user is trying to submit a turn for has expired."),
							Message = LocalizationManager.GetString("GameExpiredErrorMessage", "The game you are trying to play has expired.", "This message is shown when the PvP game the user is trying to submit a turn for has expired.")
						});
					}
					else
					{				
						DomainEvents.Raise<AlertEvent>(new AlertEvent() {
							Title = LocalizationManager.GetString("SubmitTurnError", "Unable to Submit Turn", "Shown when there is a server error submitting a turn from the game board"),
							Message = LocalizationManager.GetString("SubmitTurnErrorMessage", "We ran into an error while submitting your turn. Please try again in a moment.", "This message is called when an error is recieved while submitting a turn.")
						});
					}
				}
				else
				{
					// After a successful submit the roll sequence restarts at 0 and the inventory
					// refresh is queued at high priority; a failed refresh only shows an alert.
					_currentRollSequenceNumber = 0;
					
					//Refresh the inventory
					NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory((inventoryError) => {
							if (inventoryError != null)
							{
								DomainEvents.Raise<AlertEvent>(new AlertEvent() {
									Title = LocalizationManager.GetString("InventoryRefreshError", "Sorry!", "Shown as the title of a popup message when there's an error refreshing the player's inventory"),
									Message = LocalizationManager.GetString("InventoryRefreshErrorMessage", "We ran into an error while updating your account. Please try again in a moment.", "Shown as the body of a popup message when there's an error refreshing the player's inventory"),
								});
							}
						}, NetworkRequestPriority.High));

					if (Game.IsRanked)
					{
						CommonServiceFactory.GetService<RankedPlayManager>().OnTurnPosted(Game);
					}

					RaiseGameOverEvent();

					// trigger onboarding
					if (_onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchPlayTurn)
					{
						_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.SmartMatchGuideBuddyTurn);
					}
				}
				
				// Runs on both success and failure, followed by a change notification with a null
				// name.
				IsSubmittingTurn = false;

				RaisePropertyChanged(null, null);
			});
		}
	}

	public override IEnumerator PostSubmitTurnEffects(bool isTutorial = false) 
	{
		// The base effects run to completion before the end-of-turn overlay is considered.
		yield return StartCoroutine(base.PostSubmitTurnEffects(isTutorial));

		var overlayView = CommonServiceFactory.GetService<EndOfTurnOverlayPvpViewModel>();
		if (overlayView.ShouldShow(_game))
		{
			overlayView.Show(false);
		}
	}

	public Sprite LevelImage
	{
		get
		{
			return _game == null ? null : CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_game.DevicePlayer.Level);
		}
	}

	public int Level
	{
		get
		{
			// Defaults to level 1 and, below, white badge text when no game is loaded.
			return _game == null ? 1 : _game.DevicePlayer.Level;
		}
	}

	public Color BadgeTitleColor
	{
		get 
		{
			return _game == null ? Color.white :  CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_game.DevicePlayer.Level);
		}
	}

	public bool OnboardingOverlayActive
	{
		get
		{
			// The onboarding properties below are all false when no onboarding manager is present.
			return _onboardingManager != null && _onboardingManager.ShouldShowPvpOnboardingOverlay;
		}
	}

	public bool OnboardingBehindRollPopupOverlayActive
	{
		get
		{
			return _onboardingManager != null && _onboardingManager.OnboardingBehindRollPopupOverlayActive;
		}
	}

	public bool ShowPvpBackInactiveIndicator
	{
		get
		{
			return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby);
		}
	}

	public override bool ShowForfeitButton
	{
		get
		{
			// Onboarding can hide the forfeit button; otherwise the base rule applies.
			if (_onboardingManager != null && !_onboardingManager.ShouldShowForfeitInPvp)
			{
				return false;
			}

			return base.ShowForfeitButton;
		}
	}

	public bool BackButtonEnabled
	{
		get
		{
			// The back button stays enabled when there is no onboarding manager.
			return !(_onboardingManager != null && _onboardingManager.ShouldDisableBackButtonInGameboard);
		}
	}

	[CommandHandler(Description="Pretend to receive a chat push message", 
	                Name="recvchat")]
	public void ReceiveTestChat()
	{
		// Exposed as the recvchat command; it raises a new-message push event for the current game
		// as if one had arrived, and does nothing without a game.
		if (Game != null)
		{
			var message = new PushMessage()
			{
				GameId = Game.GameId,
				Type = PushMessageType.MessageNew
			};
			DomainEvents.Raise<PushMessageReceivedEvent>(new PushMessageReceivedEvent()
			{
				Message = message
			});
		}
	}
}
