using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.DiceMasters;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using TorneVik.Dice.Common;
using Opencoding.CommandHandlerSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using RentaFen;
using Dice.Client.Analytics;

/** Defines the state the game is in based on available action/actors */
public class DMSGameBoardViewModel: BasePvEGameBoardViewModel
{
	private const float WaitingForDmsTurnDelay						= 2f;
	private GameModel _DMSGameModel;
	private TowerInfoModel _tower;
	private TowerMasterImages _masterImages							= new TowerMasterImages();
	private bool _waitingForDMSTurn;
	private TowerSkinColorSettings _colorSettings;

	private Sprite _masterBackgroundTexture;
	private bool _isRequestingRewind;
	private int _currentGameInitialMasterTierIndex;
	private int _currentGameInitialMasterIndex;
	protected bool _dmsConsequenceEnabled;

	[SerializeField] private ViewModel _freshStartNux;

	// Unity Callbacks

	public DMSGameBoardViewModel() {}

	/// <summary>
	/// Registers this board as a shared service, so other screens reach this instance through
	/// CommonServiceFactory.
	/// </summary>
	protected override void OnLoaded()
	{
		CommonServiceFactory.Register<DMSGameBoardViewModel>(this);
		this._dmsConsequenceEnabled = true;			// for design-time debugging. Set to false for the DMS ribbon to go away, while still having the DMS gameboard available. Will be overriden by RCV's.

		// Fires on every property change, so the fresh-start NUX can start whenever a rewind
		// becomes possible while its panel is hidden.
		this.AddOnPropertyChangedListener((prop, obj) => {
			if(!_freshStartNux.gameObject.activeInHierarchy && this.CanRewind)
				NewUserExperienceManager.StartDMSGameboardFreshStartNUX();
		});

		// The back button ends the fresh-start NUX only while this board is active.
		DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>(evt => {
			if(this.gameObject.activeInHierarchy) NewUserExperienceManager.CompleteDMSGameboardFreshStartNUX();
		});

		// Starts with the fresh-start NUX panel hidden.
		_freshStartNux.TransitionOut();
	}

	/// <summary>
	/// In landscape this skips base.Show and finishes the segue at once, so the FTUE checks in
	/// HandleSegueComplete run in the same call.
	/// </summary>
	public override void Show(bool ignoreOngoingTransition = false)
	{
		// intercept this if we're in landscape mode, because the FTUE messages play
		// too soon as we're still in the middle of a transition. To get around this,
		// immediately complete any potential transitions by calling these methods instead.
		if(CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
		{
			gameObject.SetActive(true);
			IsVisible = true;
			this.HandleSegueComplete();
		}
		else // standard show; segues normally since we're in portrait mode.
			base.Show(ignoreOngoingTransition);
	}

	public void TransitionFreshStartNux(bool transitionIn)
	{
		// Requests made while the board is inactive or the panel is mid-transition are dropped,
		// not queued.
		if (!this.gameObject.activeInHierarchy || _freshStartNux.IsTransitioning) return;

		if(transitionIn)
			_freshStartNux.Transition();
		else
			_freshStartNux.TransitionOut();
	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();

		if (this.isActiveAndEnabled && IsVisible)
		{
			CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.Gameboard, false);

			// straight-up Master show app, not queued.
			if(_dmsConsequenceEnabled && this.TurnsRemaining == 13)
			{
				// do it differently for portrait/landscape modes.
				if(!CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
					CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<DMSPrePostViewModel>(), true);
				else
					MojoApplication.StartApplicationCoroutine(PushDMSPrePostDeferred());
			}

			if(NewUserExperienceManager.HasFinishedDMSGameboardNUX)
				CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.Gameboard, false);
		}
	}

	// When we are in landscape mode, we need to delay pushing the DMSPrePostViewModel
	// until all UI transitions to/from the Gameboard are complete.
	private IEnumerator PushDMSPrePostDeferred()
	{
		// Waits one frame so the push lands after the landscape gameboard transition.
		yield return null; // delay one frame. "skip transitions" will guarantee this pushes synchronously with the gameboard transition.

		CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<DMSPrePostViewModel>(), true);
	}

	// Public API

	/** Sets up the game and towerModels needed for text and calculations. isInitialState is for use when loading the open game to initialize the data to submit later. */
	public void SetDMSGame(GameModel gameModel, TowerInfoModel towerModel, bool isInitialState = false, bool isFreshStart = false)
	{
		_DMSGameModel = gameModel;
		_tower = towerModel;
		_colorSettings = TowerSkinColorSettings.Get(towerModel);
		// _universalGameID must be set before the Game is built, because the new Game is given the
		// same id right after.
		_universalGameID = towerModel.Status.GameId;

		var pveModel = new PvEGamesModel(gameModel, towerModel);
		base.Game = new Dice.Client.Modules.Game.Game(pveModel, towerModel, null);

		// Fix for null reference exception in GameboardTower.
		base.Game.GameId = _universalGameID;

		// Records the starting tier and master indices and preloads the pre/post screen. The
		// status indices must be in range for the tower's Tiers and MasterChallenges.
		if(isInitialState) // this won't matter during the rewind fade anim, but in case the user leaves the screen that will have saved the fresh-start state to restore when the back to gameboard segue happens later otherwise.
		{
			_currentGameInitialMasterTierIndex = towerModel.Status.TierIndex;
			_currentGameInitialMasterIndex = towerModel.Status.MasterChallengeIndex;
			// note this will also preload the prepost model in advance of being pushed.
			CommonServiceFactory.GetService<DMSPrePostViewModel>().SetData(new DMSPrePostViewModel.DMSPrePostDto()
			{
				state = isFreshStart ? DMSPrePostViewModel.DMSPrePostDto.DisplayState.FreshStart : DMSPrePostViewModel.DMSPrePostDto.DisplayState.Pre,
				tower = _tower,
				gameModel = _DMSGameModel,
				tier = _tower.Tower.Tiers[_tower.Status.TierIndex],
				master = _tower.Tower.Tiers[_tower.Status.TierIndex].MasterChallenges[_tower.Status.MasterChallengeIndex]
			});

		}

		if(isFreshStart) UpdateRollPopupVisibility();
	}

	protected override void LoadImages(bool isTutorial = false)
	{
		base.LoadImages(isTutorial);

		// Master images are set only when the current master has theme settings. The gradient
		// sprite is cached, so existing colors are not rebuilt here.
		if (_tower != null && _tower.Tower.Tiers[_tower.Status.TierIndex].MasterChallenges[_tower.Status.MasterChallengeIndex].Master.ThemeSettings != null)
		{
			_masterImages.Tower = _tower;
			RaisePropertyChanged("MasterBackgroundTexture", MasterBackgroundTexture);
		}
	}

	public override bool IsGamePlayable
	{
		get
		{
			bool isGameActive = base.IsGamePlayable;

			// Falls back to the entry window: server time must compare above EntryStartTime and
			// not above EntryEndTime.
			if(!isGameActive && _tower != null && _tower.Status != null)
			{
				// treat the game as active while the current server time lies within the tower's entry window,
				// even if the game data has not been refreshed yet.
				isGameActive = NetworkService.ApproximateServerTime.CompareTo(_tower.Status.EntryStartTime) >= 1 &&
								NetworkService.ApproximateServerTime.CompareTo(_tower.Status.EntryEndTime) < 1;
			}

			return isGameActive;
		}
	}

	// colors are pulled from the tower when SetDMSGame is called, so there's proper color initialization before binding.
	public virtual Color BlurColor					{ get { return _colorSettings.EndGameBlurTintColor; } }
	public virtual Color DifficultyContainerBackgroundColor	{ get { return _colorSettings.DifficultyContainerBackgroundColor; } }

	public virtual string DiceMasterIsPlaying
	{
		get
		{
			if (_game == null) return null;
			// When the device player is current this names the opponent, otherwise the device
			// player.
			return (_game.CurrentPlayerId == _game.DevicePlayer.UserId ? _game.OpponentPlayer.DisplayName : _game.DevicePlayer.DisplayName) + " " + LocalizationManager.GetString("IsPlaying", "is playing...", "Shown after the player submits a turn to a DMS Game");
		}
	}

	protected override bool WaitingForOpponentTurn { get { return WaitingForDMSTurn; } }

	/** Clearing is delayed by 2s; The player should see the game board until the "player is playing" text goes away. */
	public virtual bool WaitingForDMSTurn
	{
		get { return _waitingForDMSTurn; }
		set
		{
			_waitingForDMSTurn = value;

			// While inactive no coroutine runs, so the change is not announced.
			if(this.isActiveAndEnabled)
				StartCoroutine(AnimateWaitingForDmsTurn(_waitingForDMSTurn));
		}
	}

	/// <summary>
	/// Setting true is announced at once; clearing is announced only after about 2 s of scaled
	/// frame time.
	/// </summary>
	public IEnumerator AnimateWaitingForDmsTurn(bool isStart)
	{
		if(!isStart)
		{
			var waitingTime = 0f;
			while (waitingTime < WaitingForDmsTurnDelay)
			{
				waitingTime += Time.deltaTime;
				yield return null;
			}
		}

		RaisePropertyChanged("WaitingForDMSTurn", WaitingForDMSTurn);
	}

	// DMS Specific

	public GameModel DMSGameModel { get { return _DMSGameModel; } }

	/** Checks the DMS game model if the player can rewind this game. */
	public virtual bool CanRewind { get { return _DMSGameModel != null && _DMSGameModel.ShowRewindPrompt; } }

	public int CurrentGameInitialMasterTierIndex { get { return _currentGameInitialMasterTierIndex; } }
	public int CurrentGameInitialMasterIndex { get { return _currentGameInitialMasterIndex; } }

	public Sprite MasterBackgroundTexture
	{
		get
		{
			// Built once and reused. Row y = 0 is the bottom color and row i gets i / 256 of the
			// way to the top color, so row 128 is the halfway mix. The top row stops at 255/256,
			// never the pure top color.
			if (_masterBackgroundTexture == null)
			{
				Color bottomColor = _masterImages.MasterBottomColor;
				Color topColor = _masterImages.MasterTopColor;

				const int height = 256;

				// create a 1x256 texture to form the gradient
				var tex = new Texture2D(1, height);

				// calculate the gradient color for each pixel
				for (int i = 0; i < tex.height; i++)
				{
					var c = Color.Lerp(bottomColor, topColor, (float)i / tex.height);
					tex.SetPixel(0, i, c);
				}

				tex.Apply();

				_masterBackgroundTexture = TextureManager.BuildSprite(tex, Vector4.zero);
			}

			return _masterBackgroundTexture;
		}
	}

	/** Determines if the DMS tower rewind is free to use. */
	public virtual bool FreeRewindAvailable
	{
		// Free when there is no cost, the cost is 0, or the cost key is null or empty. It is
		// always false while _game is null.
		get { return _game != null && (!_DMSGameModel.RewindCost.HasValue || _DMSGameModel.RewindCost.Value == 0 || _DMSGameModel.RewindCostKey == null || _DMSGameModel.RewindCostKey.Length == 0); }
	}

	public virtual string StreakText
	{
		get { return _game == null ? null : CommonServiceFactory.GetService<DMSPrePostViewModel>().StreakText; }
	}

	public virtual Sprite StreakPrizeBannerTexture
	{
		get { return _game == null ? null : CommonServiceFactory.GetService<DMSPrePostViewModel>().StreakPrizeBannerTexture; }
	}

	public virtual string FreshStartCost
	{
		get
		{
			if(FreeRewindAvailable) return "~:~".LeanFormat(LocalizationManager.GetString("LabelFreshStart", null, null), LocalizationManager.GetString("Free", null, null));

			// The price and commodity sprite are shown only when both the key and the cost are
			// present; otherwise only the label.
			if (_DMSGameModel.RewindCostKey != null && _DMSGameModel.RewindCost.HasValue)
			{
				var sprite = CommodityStringHelper.GetSprite(_DMSGameModel.RewindCostKey);
				return "~:~ ~".LeanFormat(LocalizationManager.GetString("LabelFreshStart", null, null), _DMSGameModel.RewindCost.Value, sprite);
			}

			return LocalizationManager.GetString("LabelFreshStart", null, null);
		}

	}

	/** takes a lot less iterations to get the turn count if we use this instead of GetTurnIndex().
	 * However, a reliance upon Player1.state is needed, so we don't use this until the model is fully-committed to a rewind. */
	protected override int GetTurnCount()
	{
		// Counts the cells of Player1's board that are not -1. It is 0 while _game is null.
		var count = 0;

		if(_game != null)
			for(var i = 0; i < _DMSGameModel.Player1.State.GameBoard.Length; i++)
				if(_DMSGameModel.Player1.State.GameBoard[i] != -1)
					count++;

		return count;
	}

	public virtual void PressRiskIt()
	{
		NewUserExperienceManager.CompleteDMSGameboardFreshStartNUX();

		// Both CanRewind and SubheaderState change here, because SubheaderState depends on
		// CanRewind.
		_DMSGameModel.ShowRewindPrompt = false;
		RaisePropertyChanged("CanRewind", CanRewind);
		RaisePropertyChanged("SubheaderState", SubheaderState);
	}

	[CommandHandler(Name = "showfreshstart", Description = "Show the fresh start animation. Does NOT actually use a fresh start, just for display.")]
	public virtual void ShowFreshStart()
	{
		RaiseTrigger("FreshStart");
	}

	/// <summary>
	/// Submits the turn to the online MP game
	/// </summary>
	public override void SubmitTurnWithFlag(bool isTutorial, bool? autoplayWin)
	{
		// Returns unless this is a tutorial, or a submit is in progress with a tower set. It also
		// returns whenever _scoreType is null.
		if (!(isTutorial || (IsSubmittingTurn && _tower != null)) || _scoreType == null) return;

		// Kept so the previous game can be restored if the server rejects the turn.
		_backupGame = _game;

		var page = _game.DevicePlayer.State;
		// The turn changes the game in place, so what it changes is kept to be put back.
		var backupNeedsToPlay = page.NeedsToPlay;
		var backupTurnOver = page.TurnOver;
		var backupTurnCount = page.TurnCount;
		var backupTimestamp = page.Timestamp;
		var backupBoardScore = page.GameBoard[(int)_scoreType];
		var backupLastMoveDate = Game.LastMoveDate;
		var backupScore = _game.DevicePlayer.Score;
		var backupRolls = _game.DevicePlayer.Rolls;
		int backupBoardIndex = (int)_scoreType;
		page.NeedsToPlay = true;
		page.TurnOver = true;
		page.TurnCount++;
		// A null timestamp counts as 0. The first 8 bytes are read as a UInt64 and the value is
		// bumped by one, so 5 becomes 6.
		var timestamp = page.Timestamp == null ? 0 : BitConverter.ToUInt64(page.Timestamp, 0);
		page.Timestamp = BitConverter.GetBytes(timestamp + 1);
		page.GameBoard[(int)_scoreType] = _score; // Update the right cell with the record score

		// Update the canned player data so it properly displays the data on the client
		if(_DMSGameModel != null)
		{
			// Must run before GetTurnCount feeds DmsSubmitTurn below, which counts Player1's
			// cells. Three filled cells send turn index 2.
			page.GameBoard.CopyTo(_DMSGameModel.Player1.State.GameBoard, 0);
			_DMSGameModel.Player1.State.TurnCount = page.TurnCount;
		}

		// When the device player is the second player, mark the game as accepted
		if(_game.DevicePlayer == Game.Player2)
		{
			Game.IsGameAccepted = true;
		}

		// Update the remote state
		Game.LastMoveDate = NetworkService.ApproximateServerTime;

		// Count up the scores for the local player
		int playerScore = 0;
		for(int i = 0; i < Cells.Length; i++)
		{
			int rawScore = Cells[i].DevicePlayerScore;
			// Each cell with the bonus adds 50.
			int bonusScore = Cells[i].HasYahtzeeBonus ? 50 : 0;
			playerScore += rawScore + bonusScore;
		}
		// An upper score of 63 or more adds 35; 62 adds nothing.
		playerScore += (_game.DevicePlayer.State.GetUpperScoreForBonus() > 62 ? 35 : 0);
		_game.DevicePlayer.Score = playerScore;

		// Copy the rolls
		Roll[][] rolls = new Roll[page.Rolls.Count][];
		for(int i = 0; i < rolls.Length; i++)
		{
			rolls[i] = page.Rolls[i].ToArray();
		}
		_game.DevicePlayer.Rolls = rolls;

        // DMS only
		// Waiting for DMS to respond
		if (isTutorial == false)
		{
			WaitingForDMSTurn = true;

			// Send the move to the server
			Action<Response<PlayTurnResponse>> onTurnSubmitted = (Response<PlayTurnResponse> playTurnResponse) =>
			{
				_disableRollValidation = false;
				// Cleared before the error check, so both failure and success end the submit
				// state.
				IsSubmittingTurn = WaitingForDMSTurn = false;

				if(playTurnResponse != null && playTurnResponse.Error != null && !string.IsNullOrEmpty(playTurnResponse.Error.Message))
				{
					// On error this restores the backup game, clears scores and returns before the
					// inventory refresh and state updates.
					_game = _backupGame;
					page.NeedsToPlay = backupNeedsToPlay;
					page.TurnOver = backupTurnOver;
					page.TurnCount = backupTurnCount;
					page.Timestamp = backupTimestamp;
					page.GameBoard[backupBoardIndex] = backupBoardScore;
					_game.LastMoveDate = backupLastMoveDate;
					_game.DevicePlayer.Score = backupScore;
					_game.DevicePlayer.Rolls = backupRolls;
					if(_DMSGameModel != null)
					{
						page.GameBoard.CopyTo(_DMSGameModel.Player1.State.GameBoard, 0);
						_DMSGameModel.Player1.State.TurnCount = page.TurnCount;
					}
					ClearAllScores();
					if (playTurnResponse.Error.ErrorCode == TorneVik.Common.Errors.MasterShowdown.ChallengeExpired.ErrorCode ||
						playTurnResponse.Error.ErrorCode == Errors.MasterShowdown.TowerExpired.ErrorCode)
					{
						DomainEvents.Raise(new AlertEvent
						{
							Title = LocalizationManager.GetString("ChallengeExpiredTitle",
							"This challenge has expired",
							"Shown when a DMS game has expired and the player tries to play a turn."),
							Message = LocalizationManager.GetString("ChallengeExpiredMessage",
							"The game you are trying to play is no longer playable.",
							"This message is shown when a DMS game has expired and the player tries to play a turn.")
						});
					}
					else
					{
						DomainEvents.Raise(new AlertEvent
						{
							Title = LocalizationManager.GetString("SubmitTurnError",
							"Unable to Submit Turn",
							"Shown when there is a server error submitting a turn from the game board"),
							Message = LocalizationManager.GetString("SubmitTurnErrorMessage",
							"We ran into an error while submitting your turn. Please try again in a moment.",
							"This message is called when an error is recieved while submitting a turn.")
						});
					}
					RaisePropertyChanged();

					return;
				}

				NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<InventoryService>().UpdateInventory(inventoryError => {

					if (inventoryError != null)
					{
						DomainEvents.Raise(new AlertEvent
						{
							Title = LocalizationManager.GetString("InventoryRefreshError",
							"Sorry!",
							"Shown as the title of a popup message when there's an error refreshing the player's inventory"),
							Message = LocalizationManager.GetString("InventoryRefreshErrorMessage",
							"We ran into an error while updating your account. Please try again in a moment.",
							"Shown as the body of a popup message when there's an error refreshing the player's inventory")
						});
					}

				}, NetworkRequestPriority.High));

				if(playTurnResponse.Data.States == null || playTurnResponse.Data.States.Length == 0)
				{
					Debug.LogWarning("Response from DmsSubitTurn contained no updated games - ignoring");
				}
				else
				{
					if (playTurnResponse.Data.RewardsGranted.NullSafeAny())
						CommonServiceFactory.GetService<AwardsManager>().UpdateAwards(true);

					List<AchievementWithProgress> recordedAchievements = null;
					recordedAchievements = new List<AchievementWithProgress>(playTurnResponse.Data.CompletedAchievements.NullSafeEnumerable());

					if (recordedAchievements != null && recordedAchievements.Count > 0)
					{
						CommonServiceFactory.GetService<AwardsManager>().UpdateAwards(true);
						CommonServiceFactory.GetService<AwardsManager>().RecordAchievementCompletion(recordedAchievements);
						// Every completed achievement is recorded, but at most the first three
						// produce toasts.
						if (recordedAchievements.Count > 3)
							recordedAchievements = recordedAchievements.GetRange(0, 3);

						List<Toast> toasts = new List<Toast>();
						foreach (var achievement in recordedAchievements)
						{
							if (achievement == null)
								continue;

							// Vanity toasts are queued through their own callback, not through the
							// toasts list. Scopes other than Daily, Standard and Master get no
							// toast.
							if (CommonServiceFactory.GetService<VanityItemManager>().IsVanityDiceAwardingAchievement(achievement))
								new VanityItemUnlockedToast(achievement, VanityItemManager.VanityDiceDomain, (Toast[] unlockedToasts) => CommonServiceFactory.GetService<ToasterManager>().Enqueue(unlockedToasts));
							else
							{
								if (achievement.Scope == AchievementScope.Daily)
								{
									DailyAchievementToast achievementToast = new DailyAchievementToast(achievement);
									toasts.Add(achievementToast);
								}
								else if (achievement.Scope == AchievementScope.Standard || achievement.Scope == AchievementScope.Master)
								{
									AchievementToast achievementToast = new AchievementToast(achievement);
									toasts.Add(achievementToast);
								}
							}
						}
						CommonServiceFactory.GetService<ToasterManager>().Enqueue(toasts);
					}

					_currentRollSequenceNumber = 0;
					if (_tower != null)
					{
						// The tower status is read from the last state and the game from the
						// second state.
						_tower.Status = playTurnResponse.Data.States[playTurnResponse.Data.States.Length - 1].TowerStatus;
						var dmsGame = playTurnResponse.Data.States[1].Game;
						SetDMSGame(dmsGame, _tower);
						Entities<TowerInfoModel>.RaiseEntityChanged(_tower);
					}

					// Exactly three states raise the game-over event.
					if (playTurnResponse.Data.States.Length == 3)
					{
						DomainEvents.Raise(new DMSGameOverEvent() { Game = _game, Tower = _tower });
					}

					if (IsGameOver)
					{
						var prePostModel = CommonServiceFactory.GetService<DMSPrePostViewModel>();
						prePostModel._data.gameModel = _DMSGameModel;

						// Lose condition
						if (_DMSGameModel.Status == PvEGameStatus.Loss || _DMSGameModel.Status == PvEGameStatus.TowerExpired)
						{
							prePostModel._data.state = DMSPrePostViewModel.DMSPrePostDto.DisplayState.PostLoss;
						}
						// Win condition
						else if (_DMSGameModel.Status == PvEGameStatus.Win)
						{
							prePostModel._data.state = DMSPrePostViewModel.DMSPrePostDto.DisplayState.PostWinMaster;
						}

						CommonServiceFactory.GetService<RootViewStack>().Push(prePostModel, true);
						Game = null;
					}
				}
			};
			// A non-null autoplayWin sends an autoplay request instead of the scored turn.
			if (autoplayWin.HasValue)
			{
				NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsAutoPlay(_tower.Tower.Id, autoplayWin.Value, onTurnSubmitted));
			}
			else
			{
				NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsSubmitTurn(_tower.Tower.Id, _tower.Status.GameId, GetTurnCount() - 1, Game.DevicePlayer.Rolls, (int)_scoreType, _disableRollValidation, onTurnSubmitted));
			}
		}
		else
		{
			// The tutorial path sends nothing to the server; it only ends the submit.
			IsSubmittingTurn = false;
		}
	}

	/// <summary>
	/// Copies the game board data from the equivalent DMS game object.
	/// </summary>
	public override void CopyGameBoardData()
	{
		// Mirrors the board into Player1 so that GetTurnCount sees the same cells.
		if(_DMSGameModel != null)
		{
			_state.GameBoard.CopyTo(_DMSGameModel.Player1.State.GameBoard, 0);
			_DMSGameModel.Player1.State.TurnCount = _state.TurnCount;
		}
	}

	// Rewinding

	public bool IsRequestingRewind
	{
		set
		{
			_isRequestingRewind = value;
			RaisePropertyChanged("IsRequestingRewind", IsRequestingRewind);
		}
		get { return _isRequestingRewind; }
	}

	/** Sends a request to the server to rewind game state and setup the gameboard. */
	public void RequestRewindDMSGame()
	{
		// The NUX is completed even when a rewind request is already in flight.
		NewUserExperienceManager.CompleteDMSGameboardFreshStartNUX();

		// Guards against duplicate requests. The flag is cleared on both success and failure.
		if(IsRequestingRewind == false)
		{
			IsRequestingRewind = true;

			CommonServiceFactory.GetService<TowersManager>().RequestRewindDMSGame(_tower, DMSGameModel, (success, game) =>
			{
				IsRequestingRewind = false;
				if (success)
				{
					RaiseTrigger("FreshStart");
					SetDMSGame(game, _tower, true, true);
				}
			});
		}
	}

	public void OnSuccessfulTripleReplay(MutateGameResponse dmsGame, Error error)
	{
		// Runs even when dmsGame is null or an error is given.
		TripleReplaySetUp(dmsGame, null, error);
		if (dmsGame != null)
		{
			_tower.Status = dmsGame.TowerStatus;

			// Removes cached rolls under the old game id, before SetDMSGame replaces
			// _universalGameID with the new status's id.
			_gamesManager.RemoveCachedGameRolls(_universalGameID);
			SetDMSGame(dmsGame.Game, _tower);

			RaisePropertyChanged();
		}
	}

	public override void Roll()
	{
		PvEDiceRollLogic();
	}

	//Handles dice roll logic for PvE games
	public override void PvEDiceRollLogic()
	{
		NewUserExperienceManager.CompleteDMSGameboardNUX(true); // DMS NUX Progress - Completed
		// Triple replay runs only when its button is shown, uses remain, and none is in progress.
		// The flag is set before the request to block repeats.
		if (ShowTripleReplayButton && _game.DevicePlayer.DoOverStatus.NumberRemainingInGame > 0 && !_isUsingTripleReplay)
		{
			_isUsingTripleReplay = true;
			_gamesManager.ActivateDMSTripleReplay(_tower.Tower.Id, _game, _tower.Status.GameId, OnSuccessfulTripleReplay);
		}
		else
			base.PvEDiceRollLogic();
	}

	// Public Properties



	public TowerInfoModel GameboardTower { get { return _tower; } }

	public string FreshStartNuxText { get {
		var text = LocalizationManager.GetString("FreeFreshStartTextBolded", "Oh no, <b>{0}</b> is pulling ahead! Use a <b>Fresh Start!</b> to save your Streak Chest!", "Shown during fresh start, when free");
		return string.Format(text, OpponentName); } }
	public string FreshStartText { get { return LocalizationManager.GetString("PayFreshStartText", "Don't risk your Streak Chest! Fresh Start now for another chance to win!", "Shown during fresh start when it costs something."); } }

	protected override void RaiseBonusRollUsedEvent(bool isFree)
    {
        BonusRollUsedEvent bonusEvent = new BonusRollUsedEvent()
        {
            Tower = _tower,
			WasFree = isFree,
			IsTournament = !string.IsNullOrEmpty(_game.TournamentId),
			IsPremiumTournament = (_game.TournamentType ?? 0) == TournamentType.HSPremiumTier
        };
        DomainEvents.Raise(bonusEvent);
    }

    public override SubheaderStateType SubheaderState
    {
        get
        {
            // While a rewind can be offered, the bonus-roll inventory subheader replaces the base
            // one.
            if (CanRewind)
                return SubheaderStateType.BonusRollInventory;
            return base.SubheaderState;
        }

    }
}
