/*
 * Runs the scripted tutorial game on top of the regular game board view model. It builds a local
 * game with two empty boards and hands itself to one static TutorialFlow. The flow scripts the
 * board through the public setters. The current flow step is consulted when the player rolls
 * (RollCheck), taps a score cell (OnScoreClicked) or changes held dice (AllDiceSelected).
 * ProgressTutorial moves the flow on after rolls, submits and scroll waits. Overrides of CanRoll,
 * CanSubmit, HaveBonusRolls and DevicePlayerHasRolled let the flow gate the base rules. Coroutines
 * handle delayed callbacks, re-enabling Next, resetting the "roll first" message and waiting for
 * the board to scroll, and shade rectangles mask the board around one score cell.
 */
using Dice.Client;
using Dice.Client.Modules;
using RentaFen;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using Opencoding.CommandHandlerSystem;

/// <summary>
/// Tutorial game board. The flow lives in a static field, so showing the view again restarts the
/// existing flow instead of creating a new one.
/// </summary>
public class TutorialGameboardViewModel : DMSGameBoardViewModel
{
	public TutorialGameboardViewModel() {}

	/// <summary>
	/// Upper and lower shades are resized vertically so that together they cover the board except
	/// one highlighted score cell; _totalShadeArea supplies the full height they split.
	/// </summary>
	[SerializeField]
	private RectTransform _upperShade;
	[SerializeField]
	private RectTransform _lowerShade;
	[SerializeField]
	private RectTransform _totalShadeArea;

	/// <summary>
	/// Its vertical normalized position is copied every frame in Update so
	/// ScrollToNormalizedPositionY can wait on it.
	/// </summary>
	[SerializeField]
	private ScrollRect _gameboardRect;

	/// <summary>
	/// When this is not assigned, ShowTutorialPopup does nothing and TutorialPopupActive stays
	/// false.
	/// </summary>
	[SerializeField]
	private OnboardingDialogViewModel _tutorialPopup;
	
	/// <summary>
	/// Created once in OnWillTransitionIn and shared by every instance of this view model.
	/// </summary>
	private static TutorialFlow _flow;
	
	/// <summary>
	/// Per-die hold locks: a true entry makes HoldDie and ToggleDieHeld ignore that die unless
	/// FreePlay is set.
	/// </summary>
	private bool[] _heldDiceLocks;
	/// <summary>
	/// Per-die target hold state; CheckAllDiceHeld reports to the current step whether every entry
	/// is true.
	/// </summary>
	private bool[] _desiredDiceState;
	/// <summary>
	/// Per-category lock flags; the single-category SetGameboardLock overload writes into this
	/// array, so the array overload must run first.
	/// </summary>
	private bool[] _gameboardLocks;
	/// <summary>
	/// Categories last set wiggling, kept so stopping the animation can send each one its Normal
	/// trigger.
	/// </summary>
	private RollCategory[] _animtedCells;
	/// <summary>
	/// One-based die arrow indices currently shown; when it becomes empty ShowDieArrows is turned
	/// off.
	/// </summary>
	private List<int> _shownArrow = new List<int>();
	private List<int> _animatedDie;
	/// <summary>
	/// When true, HaveBonusRolls reports false, and Roll jumps the sequence number to 3 once it
	/// reaches 2.
	/// </summary>
	private bool _disableBonusRolls;

	/// <summary>
	/// The pending DelayAction coroutine and its callback, kept so the wait can be cancelled or
	/// fired early. Only the most recent delay is tracked.
	/// </summary>
	private Coroutine _delayedAction;
	private Action _delayedCallback;
	public bool HasShownBonusHint;

	private bool _tutorialPopupActive;

	/// <summary>
	/// Cached by Update from _gameboardRect and read by the scroll-wait coroutine.
	/// </summary>
	private float _scrolledVerticalNormalizedPositionY;

	/// <summary>
	/// When true, hold locks are ignored and HoldDie skips the scripted arrow, wiggle and all-held
	/// tracking.
	/// </summary>
	public bool FreePlay;

	/// <summary>
	/// Selects which footer button StartBounce and StopBounce animate.
	/// </summary>
	public enum FooterButtons
	{
		ROLL,
		PLAY,
		NEXT
	}
	
	/// <summary>
	/// Listens for screen layout changes so OrientationChange can scroll back to the focused score
	/// cell after a rotation.
	/// </summary>
	protected override void Start() {
		base.Start();
        DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>((evt) => {
			OrientationChange();
		});

	}

	protected RectTransform TotalShadeArea
	{
		get
		{
			return _totalShadeArea;
		}
	}

	/// <summary>
	/// Marks every turn event produced here as a tutorial turn.
	/// </summary>
	protected override PlayedTurnEvent CreatePlayedTurnEvent() {
		var e = base.CreatePlayedTurnEvent();
		e.IsTutorial = true;
		return e;
	}
	
	/// <summary>
	/// Always asks the base for tutorial images, whatever argument the caller passes.
	/// </summary>
	protected override void LoadImages(bool isTutorial = false)
	{
		base.LoadImages(true);
	}

	#region Arrow Controls
	/// <summary>
	/// Turns off the roll and score arrows and every die arrow at once.
	/// </summary>
	public void ClearAllArrows()
	{
		ShowRollArrows = false;
		ShowScoreArrows = false;
		HideAllDieArrows();
	}

	/// <summary>
	/// Each flag setter below stores the value and raises a change with the new value so bound
	/// views update; these arrow flags are driven by the flow and by the die-arrow helpers.
	/// </summary>
	private bool _showScoreArrows;
	public bool ShowScoreArrows {
		get {
			return _showScoreArrows;
		}
		set {
			_showScoreArrows = value;
			RaisePropertyChanged( "ShowScoreArrows", ShowScoreArrows );
		}
	}
	
	private bool _showRollArrows;
	public bool ShowRollArrows {
		get {
			return _showRollArrows;
		}
		set {
			_showRollArrows = value;
			RaisePropertyChanged( "ShowRollArrows", ShowRollArrows );
		}
	}

	private bool _showDieArrows;
	public bool ShowDieArrows {
		get {
			return _showDieArrows;
		}
		set {
			_showDieArrows = value;
			RaisePropertyChanged( "ShowDieArrows", ShowDieArrows );
		}
	}
	
	/// <summary>
	/// ShowDie1Arrow to ShowDie5Arrow are one-based, so ShowDie1Arrow belongs to die index 0.
	/// </summary>
	private bool _showDie1Arrow;
	public bool ShowDie1Arrow {
		get {
			return _showDie1Arrow;
		}
		set {
			_showDie1Arrow = value;
			RaisePropertyChanged( "ShowDie1Arrow", ShowDie1Arrow );
		}
	}
	
	private bool _showDie2Arrow;
	public bool ShowDie2Arrow {
		get {
			return _showDie2Arrow;
		}
		set {
			_showDie2Arrow = value;
			RaisePropertyChanged( "ShowDie2Arrow", ShowDie2Arrow );
		}
	}
	
	private bool _showDie3Arrow;
	public bool ShowDie3Arrow {
		get {
			return _showDie3Arrow;
		}
		set {
			_showDie3Arrow = value;
			RaisePropertyChanged( "ShowDie3Arrow", ShowDie3Arrow );
		}
	}
	
	private bool _showDie4Arrow;
	public bool ShowDie4Arrow {
		get {
			return _showDie4Arrow;
		}
		set {
			_showDie4Arrow = value;
			RaisePropertyChanged( "ShowDie4Arrow", ShowDie4Arrow );
		}
	}
	
	private bool _showDie5Arrow;
	public bool ShowDie5Arrow {
		get {
			return _showDie5Arrow;
		}
		set {
			_showDie5Arrow = value;
			RaisePropertyChanged( "ShowDie5Arrow", ShowDie5Arrow );
		}
	}
	#endregion
		
	#region Score Update Management
	/// <summary>
	/// Notifies the new player total, then refreshes every board property through RefreshCells.
	/// </summary>
	public void UpdatePlayerScore()
	{
		RaisePropertyChanged("TotalPlayerScore", TotalPlayerScore);
		RefreshCells();
	}
	
	public void UpdateOpponentScore()
	{
		RaisePropertyChanged("TotalOpponentScore", TotalOpponentScore);
	}
	#endregion

	#region Cell Lock Management
	/// <summary>
	/// Changes only the first cell whose category matches; when nothing matches, nothing changes.
	/// </summary>
	public void SetLockCell(RollCategory category, bool isLocked)
	{
		foreach(GameBoardCellViewModel cell in _cells)
		{
			if(cell.RollCategory == category)
			{
				cell.SetPendingScoreLock(isLocked);
				break;
			}
		}
	}

	/// <summary>
	/// Gives every cell an explicit lock state. For example, LockAllCellsExcept(RollCategory.SIXES)
	/// unlocks SIXES and locks all other cells. With no arguments, every cell is locked.
	/// </summary>
	public void LockAllCellsExcept(params RollCategory[] unlockedCategories)
	{
		foreach(GameBoardCellViewModel cell in _cells)
		{
			bool isUnlocked = false;
			foreach (RollCategory category in unlockedCategories)
			{
				if (cell.RollCategory == category)
				{
					isUnlocked = true;
					break;
				}
			}

			if (!isUnlocked)
			{
				cell.SetPendingScoreLock(true);
			}
			else
			{
				cell.SetPendingScoreLock(false);
			}
		}
	}

	public void SetLockAllCells(bool isLocked)
	{
		foreach(GameBoardCellViewModel cell in _cells)
		{
			cell.SetPendingScoreLock(isLocked);
		}
	}
	#endregion
		
	#region Submit Management
	/// <summary>
	/// Also raises CanSubmit, because the CanSubmit override reads this field.
	/// </summary>
	private bool _disableSubmitTurns = false;
	public bool SubmitTurnsDisabled {
		get {
			return _disableSubmitTurns;
		}
		set {
			_disableSubmitTurns = value;
			RaisePropertyChanged("SubmitTurnsDisabled",SubmitTurnsDisabled);
			RaisePropertyChanged("CanSubmit",CanSubmit);
		}
	}
	#endregion
	
	#region Roll Controls	
	/// <summary>
	/// Also set by the DisableNext setter, so the overlay follows the Next button's disabled state.
	/// </summary>
	private bool _nextButtonOverlay;
	public bool NextButtonOverlay {
		get {
			return _nextButtonOverlay;
		}
		set {
			_nextButtonOverlay = value;
			RaisePropertyChanged("NextButtonOverlay", NextButtonOverlay);
		}
	}
	
	private bool _rollButtonOverlay;
	public bool RollButtonOverlay {
		get {
			return _rollButtonOverlay;
		}
		set {
			_rollButtonOverlay = value;
			RaisePropertyChanged("RollButtonOverlay", RollButtonOverlay);
		}
	}

	private bool _ignoreBaseCanRoll = false;
	private bool _overrideCanRoll = false;
	/// <summary>
	/// With ignoreBase true, CanRoll returns canRollOverride; with false, the override is ignored.
	/// The roll overlay mirrors the resulting CanRoll value, so SetCanRoll(true, false) leaves both
	/// CanRoll and the overlay false.
	/// </summary>
	public void SetCanRoll(bool ignoreBase, bool canRollOverride)
	{
		_ignoreBaseCanRoll = ignoreBase;
		_overrideCanRoll = canRollOverride;
		RaisePropertyChanged("CanRoll", CanRoll);
		RollButtonOverlay = _ignoreBaseCanRoll ? canRollOverride : base.CanRoll;
	}
	
	public override bool CanRoll
	{
		get {
			if(_ignoreBaseCanRoll) {
				return _overrideCanRoll;
			}
			
			return base.CanRoll;
		}
	}

	/// <summary>
	/// Raises DevicePlayerHasRolled because that override returns false while this is set.
	/// </summary>
	private bool _forceHideRoll = false;
	public bool ForceHideRoll {
		get {
			return _forceHideRoll;
		}
		set {
			_forceHideRoll = value;
			RaisePropertyChanged("DevicePlayerHasRolled", DevicePlayerHasRolled);
		}
	}
	
	public override bool DevicePlayerHasRolled
	{
		get {
			if(ForceHideRoll) {
				return false;
			}
			
			return base.DevicePlayerHasRolled;
		}
	}
	
	private bool _showNext = false;
	private bool _disableNext = false;
	private bool _showRoll = false;
	
	public bool ShowNext {
		get {
			return _showNext;
		}
		set {
			_showNext = value;
			RaisePropertyChanged("ShowNext", ShowNext);
		}
	}

	/// <summary>
	/// Mirrors the value into NextButtonOverlay so the overlay covers the button while it is
	/// disabled.
	/// </summary>
	public bool DisableNext { 
		get { return _disableNext;} 
			
		set {
			_disableNext = value;
			RaisePropertyChanged( "DisableNext", DisableNext );
			NextButtonOverlay = value;
		}
	}

	public bool ShowRoll {
		get {
			return _showRoll;
		}
		set {
			_showRoll = value;
			RaisePropertyChanged("ShowRoll", ShowRoll);
		}
	}
	
	/// <summary>
	/// Start the device player's turn
	/// </summary>
	public void StartDevicePlayerTurn()
	{
		// On the first turn, when TurnCount is 0, no trigger is raised.
		if(Game.DevicePlayer.State.TurnCount > 0) {
			RaiseTrigger("DevicePlayerTurn", null);
		}
	}

	/// <summary>
	/// Console commands for inspecting the roll state at runtime.
	/// </summary>
	[CommandHandler(Name = "logrollstate", Description = "Print the gameboard's current RollState to the log")]
	public void LogRollState() {
		Debug.Log("RollState = "+RollState);
	}

	[CommandHandler(Name = "updaterollstate", Description = "Print the gameboard's current RollState to the log")]
	public void UpdateRollState() {
		// Forces the base roll/play animation state to refresh before logging it.
		UpdateRollPlayAnimationState(true);
		Debug.Log("RollState = "+RollState);
	}

	/// <summary>
	/// The last category passed to ScrollToScore, kept so OrientationChange can scroll to it again.
	/// </summary>
	public TorneVik.Dice.Common.RollCategory _focusCategory {get;set;}
	private void OrientationChange() {
		// Re-scrolls only in the state Roll leaves after the final roll with bonus rolls disabled
		// (sequence number 3), and only while rolls still move the tutorial on.
		if(isActiveAndEnabled && _flow != null && !_disableProgressTutorialOnRoll && _currentRollSequenceNumber == 3 && _disableBonusRolls) {
			ScrollToScore(_focusCategory);
		}
	}
	/// <summary>
	/// Records the category before scrolling so a later layout change can repeat the scroll.
	/// </summary>
	public override void ScrollToScore(TorneVik.Dice.Common.RollCategory scoreCategory) {
		_focusCategory = scoreCategory;

		base.ScrollToScore(scoreCategory);
	}

	#endregion

	#region Tutorial UI
	private bool _showPlay = false;
	private bool _hideFullButtons = false;
	private string _currentTutorialMessage;
	private bool _showHeader = false;
	private bool _showOpponentsRoll = false;
	private bool _showDiceRoll = false;
	private bool _showTutorialMessage = false;
	private bool _showTutorialMessageGameboard = false;
	private bool _scoreboardScrolls = true;
	private bool _rollBouncing = false;
	
	public bool ShowPlay {
		get {
			return _showPlay;
		}
		set {
			_showPlay = value;
			RaisePropertyChanged("ShowPlay", ShowPlay);
		}
	}
	
	/// <summary>
	/// Reads true if either this flag or ShowPlayButton is true, so setting it false falls back to
	/// the base button state.
	/// </summary>
	public bool HideFullButtons {
		get {
			return _hideFullButtons ? _hideFullButtons : ShowPlayButton;
		}
		set {
			_hideFullButtons = value;
			RaisePropertyChanged("HideFullButtons", HideFullButtons);
		}
	}
	
	public string CurrentTutorialMessage {
		get {
			return _currentTutorialMessage;
		}
		set {
			_currentTutorialMessage = value;
			RaisePropertyChanged( "CurrentTutorialMessage", CurrentTutorialMessage );
		}
	}

	public bool ShowHeader {
		get {
			return _showHeader;
		}
		set {
			// Tells child view models to force their popup display before the header appears.
			if(value == true) {
				RaiseMessageToChildViewModels("SetForceDisplayPopupEnabled", null);
			}

			_showHeader = value;
			RaisePropertyChanged( "ShowHeader", ShowHeader );
		}
	}
	
	public bool ShowOpponentsRoll {
		get {
			return _showOpponentsRoll;
		}
		set {
			_showOpponentsRoll = value;
			RaisePropertyChanged( "ShowOpponentsRoll", ShowOpponentsRoll );
		}
	}
	
	public bool ShowDiceRoll {
		get {
			return _showDiceRoll;
		}
		set {
			_showDiceRoll = value;
			RaisePropertyChanged( "ShowDiceRoll", ShowDiceRoll );
		}
	}
	
	public bool ShowTutorialMessage {
		get {
			return _showTutorialMessage;
		}
		set {
			_showTutorialMessage = value;
			RaisePropertyChanged( "ShowTutorialMessage", ShowTutorialMessage );
		}
	}
	
	public bool ShowTutorialMessageGameboard {
		get {
			return _showTutorialMessageGameboard;
		}
		set {
			_showTutorialMessageGameboard = value;
			RaisePropertyChanged( "ShowTutorialMessageGameboard", ShowTutorialMessageGameboard );
		}
	}

	/// <summary>
	/// Disabling submits here overrides whatever the base rules allow.
	/// </summary>
	public override bool CanSubmit {
		get {
			if(_disableSubmitTurns) {
				return false;
			}

			return base.CanSubmit;
		}
	}
	
	public bool ScoreboardScrolls {
		get {
			return _scoreboardScrolls;
		}
		set {
			_scoreboardScrolls = value;
			RaisePropertyChanged( "ScoreboardScrolls", ScoreboardScrolls );
		}
	}
	#endregion

	#region Animation/Bounce
	/// <summary>
	/// Scroll view to the lower section
	/// </summary>
	public void ScrollToLowerSection() {
		// Raises the LowerSectionScroll trigger.
		RaiseTrigger("LowerSectionScroll", null);
	}

	/// <summary>
	/// Starts the bounce.
	/// </summary>
	/// <param name="elemToBounce">Elem to bounce.</param>
	public void StartBounce(FooterButtons elemToBounce) {
		// Guarded by _rollBouncing, so repeated calls for ROLL fire RollBounce only once. PLAY and
		// NEXT fire their trigger on every call.
		switch(elemToBounce) {
		case FooterButtons.ROLL:
			if(!_rollBouncing) {
				RaiseTrigger("RollBounce", null);
				_rollBouncing = true;
			}
			break;

		case FooterButtons.PLAY:
			RaiseTrigger("PlayBounce", null);
			break;
		
		case FooterButtons.NEXT:
			RaiseTrigger("NextBounce", null);
			break;
		}
	}

	/// <summary>
	/// Stops the bounce.
	/// </summary>
	/// <param name="elemToBounce">Elem to bounce.</param>
	public void StopBounce(FooterButtons elemToBounce) {
		// ROLL sends RollNormal only while a bounce is running, keeping the bounce and normal
		// triggers paired.
		switch(elemToBounce) {
		case FooterButtons.ROLL:
			if(_rollBouncing) {
				RaiseTrigger("RollNormal", null);
				_rollBouncing = false;
			}
			break;
		
		case FooterButtons.PLAY:
			RaiseTrigger("PlayNormal", null);
			break;
		
		case FooterButtons.NEXT:
			RaiseTrigger("NextNormal", null);
			break;
		}
	}
	#endregion //Animation/Bounce
	
	#region Transition
	#region Lifecycle
	protected override void OnLoaded() {
		// Registers this instance as a service so other code can reach the tutorial board through
		// the factory.
		CommonServiceFactory.Register<TutorialGameboardViewModel>(this);
		_dmsConsequenceEnabled = false;
	}
	public override void OnWillTransitionIn() {
		base.OnWillTransitionIn();
		
		// The first transition builds the game and the flow. Later ones rebuild the game and reset
		// every property only if the flow had already started. Navigation is locked in every case.
		if(_flow == null) {
			CreateBasicGameData();
			_flow = new TutorialFlow(this);
		}
		else if(_flow.TutorialStarted) {
			CreateBasicGameData();
			ResetProperties();
		}
		
		IsNavigationLocked = true;
	}
	
	/// <summary>
	/// The tutorial's game: the player against the tutorial opponent, both boards empty, the
	/// player to roll first. The tutorial is played before anyone logs in, so the player is
	/// the logged-in user only if there is one.
	/// </summary>
	private void CreateBasicGameData() {
		var user = CommonServiceFactory.GetService<UserService>().User;
		var name = user != null ? user.Name : LocalizationManager.GetString("You", "You", "Name of the player in the tutorial game before logging in");
		// A user id of 0 and the localized fallback name stand for the player when nobody is
		// logged in.
		var player = new PlayerDto { UserId = user != null ? user.Id : 0, Name = name, DisplayName = user != null ? user.DisplayName : name, State = ClientGameState.Initial() };
		var opponentName = LocalizationManager.GetString("TutorialOpponentName", "Tutor", "Name of the opponent in the tutorial game");
		// The opponent is given user id -1.
		var opponent = new PlayerDto { UserId = -1, Name = opponentName, DisplayName = opponentName, State = ClientGameState.Initial() };
		Game = new Dice.Client.Modules.Game.Game(new GameDto { GameId = "tutorial", Status = GameStatus.Playing, CurrentPlayerId = player.UserId, Player1 = player, Player2 = opponent });
	}

	public override void Show(bool ignoreOngoingTransition=false) {
        // Pushes onto the root view stack and then restarts the existing flow from its first
        // state; nothing restarts if the flow has not been created yet.
        CommonServiceFactory.GetService<RootViewStack>().Push(this, false);
		IsVisible = true;
		
		if(_flow != null) {
			_flow.Restart(this);
		}
	}

	protected override void OnDisable() {
		base.OnDisable();
		// Leaving the board always clears the global tutorial flag.
		NewUserExperienceManager.IsTutorial = false;
	}
	
	private void ResetProperties()
	{
		// Coroutines are stopped first so pending delayed callbacks, Next re-enabling and message
		// resets cannot fire into the reset state.
		StopAllCoroutines();
		
		_disableBonusRolls = false;
		HasShownBonusHint = false;
		
		FreePlay = false;
		
		ShowScoreArrows = false;
		ShowRollArrows = false;

		ShowDieArrows = false;
		
		// Backing fields are written directly to avoid one notification per property; the single
		// RaisePropertyChanged(null, null) at the end covers them. ShowRollCount ends up false
		// here although its field starts true.
		_disableSubmitTurns = false;
		
		_overrideCanRoll = false;
		_forceHideRoll = false;

		_showNext = false;
		_disableNext = false;
		_showRoll = false;
		
		_showPlay = false;
		_hideFullButtons = false;
		_currentTutorialMessage = string.Empty;
		_showHeader = false;
		_showOpponentsRoll = false;
		_showDiceRoll = false;
		_showTutorialMessage = false;
		_showTutorialMessageGameboard = false;
		_scoreboardScrolls = true;
		
		_rollBouncing = false;

		_showRollCount = false;
		
		_disableProgressTutorialOnRoll = false;
		
		_detectPlayFirstTurn = false;

		_delayedAction = null;
		_delayedCallback = null;
		
		ClearAllScores();
		ClearAllOppScores();
		SetLockAllCells(false);
		
		HideAllDieArrows();

		RaisePropertyChanged(null,null);
	}
	#endregion //Lifecycle
	
	public void TrySkip()
	{
		// Fires the SkipBtn trigger, then asks for confirmation; Skip runs only when the player
		// accepts.
		RaiseTrigger("SkipBtn", null);
		
		DomainEvents.Raise(new AlertEvent(){
			Title = LocalizationManager.GetString("SkipDialogTitle", "Skip", "Title of the dialog that allows the user to skip the tutorial"),
			Message = LocalizationManager.GetString("SkipDialogMessage", "Are you sure you want to skip?", "Message of the dialog that allows the user to skip the tutorial"),
			OnAccept = () => {
				Skip();
			},
			IsConfirm = true,
			IsConfirmOnRight = true,
			ActionLabel = LocalizationManager.GetString("Yes", "Yes", "Used on confirm dialogs to accept"),
			DeclineLabel = LocalizationManager.GetString("No", "No", "Used on confirm dialogs to decline")
		});
	}
	
	/// <summary>
	/// Skips the tutorial. This will push or present the login screen as needed.
	/// </summary>
	public virtual void Skip()
	{
		var vs = CommonServiceFactory.GetService<RootViewStack>();
		var views = CommonServiceFactory.GetService<Views>();
		
		// The tutorial end-of-game overlay must have CanDismiss set before Dismiss when it is on
		// top.
		if(views.TutorialEOGO != null && views.TutorialEOGO.IsActiveAndOnTopOfViewStack())
		{
			views.TutorialEOGO.CanDismiss = true;
			views.TutorialEOGO.Dismiss();
		}
		
		// Pops the view stack when this board is on top; otherwise transitions out directly.
		if(IsActiveAndOnTopOfViewStack())
		{
			vs.Pop(null);
		}
		else
		{
			TransitionOut(false);
		}
		
		var user = CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>();
		// The login scene and the TutorialCompletedEvent with Skipped set happen only for a player
		// who is not logged in.
		if(!user.IsLoggedIn)
		{
			CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<LoginViewModel>( (vm) => {
				LoginViewModel.Show(this, null);
			});
			
			DomainEvents.Raise(new TutorialCompletedEvent(){Skipped = true});
			NewUserExperienceManager.IsTutorial = false;
		}
	}
	#endregion //Transition
	
	#region Tutorial Methods
	/// <summary>
	/// Refreshes all gameboard properties
	/// </summary>
	public void RefreshCells()
	{
		// Passes true to the base refresh, unlike the state setters below, which pass false.
		base.RefreshAllProperties(true);
	}
	
	public virtual void SetOpponentProfilePicture(Sprite opponentProfilePicture)
	{
		OpponentProfilePicture = opponentProfilePicture;
	}

	public virtual void SetOpponentName(string name)
	{
		Game.OpponentPlayer.Name = name;
		Game.OpponentPlayer.DisplayName = name;
	}
	
	/// <summary>
	/// Replaces the whole player state and refreshes the board without the full-refresh flag.
	/// </summary>
	public virtual void SetPlayerState(ClientGameState playerState)
	{
		Game.DevicePlayer.State = playerState;
		RefreshAllProperties(false);
	}
	
	public virtual void SetOpponentState(ClientGameState opponentState)
	{
		Game.OpponentPlayer.State = opponentState;
		RefreshAllProperties(false);
	}

	public virtual void SetBonusRollUsed(bool used)
	{
		_usedBonusRoll = used;
		// Writes the base field directly, then notifies UsedBonusRoll.
		RaisePropertyChanged("UsedBonusRoll", UsedBonusRoll);
	}
	
	public virtual void SetPlayerTurnCount(int turnCount)
	{
		Game.DevicePlayer.State.TurnCount = turnCount;
	}
	
	public virtual void SetOpponentTurnCount(int turnCount)
	{
		Game.OpponentPlayer.State.TurnCount = turnCount;
	}
	
	/// <summary>
	/// Keeps two parallel forms of the same rolls: the nested list in the state and an array of
	/// arrays on the player. For example, two rolls of five dice give Rolls a length of 2, with
	/// each inner array of length 5.
	/// </summary>
	public virtual void SetPlayerRolls(List<List<Roll>> rolls)
	{
		Game.DevicePlayer.State.Rolls = rolls;
		List<Roll[]> r = new List<Roll[]>();
		foreach (var roll in rolls)
		{
			r.Add(roll.ToArray());
		}
		Game.DevicePlayer.Rolls = r.ToArray();
	}
	
	public virtual void SetOpponentLastRoll(LastRollDto lastRoll)
	{
		Game.OpponentPlayer.LastRoll = lastRoll;

		// Sends the opponent's dice and die skin to child view models so the opponent roll
		// animates, then refreshes both last-turn banners.
		RaiseMessageToChildViewModels("PlayerRolled",new PlayerRolledEvent() { 
			Game = _game, 
			DieSkin = _opponentDieSkin, 
			Rolls = _game.OpponentPlayer.LastRoll.Dice, 
			SkipAnimation = false } );
		RaisePropertyChanged("LastTurnPlayed", LastTurnPlayed);
		RaisePropertyChanged("LastOpponentTurnPlayed", LastOpponentTurnPlayed);
	}
	
	/// <summary>
	/// Board arrays are indexed by (int)RollCategory; the single-score setters below write one
	/// slot, so a board of sufficient length must have been set first.
	/// </summary>
	public virtual void SetPlayerGameboard(int[] gameboard)
	{
		Game.DevicePlayer.State.GameBoard = gameboard;
		RefreshGameBoard(true);
	}
	
	public virtual void SetOpponentGameboard(int[] gameboard)
	{
		Game.OpponentPlayer.State.GameBoard = gameboard;
		RefreshGameBoard(true);
	}
	
	public virtual void SetPlayerGameboardScore(RollCategory scoreCategory, int score)
	{
		Game.DevicePlayer.State.GameBoard[(int)scoreCategory] = score;
		RefreshGameBoard(true);
	}
	
	public virtual void SetOpponentGameboardScore(RollCategory scoreCategory, int score)
	{
		Game.OpponentPlayer.State.GameBoard[(int)scoreCategory] = score;
		RefreshGameBoard(true);
	}
	
	public virtual void SetPlayerRolledDie(int[] diceRolled)
	{
		Game.DevicePlayer.RolledDice = diceRolled;
	}
	
	public virtual void SetDieHeldStates(bool[] heldDice)
	{
		// Only the first five entries are used, and each goes through HoldDie, so locks and
		// scripted tracking still apply.
		for(var i = 0; i < heldDice.Length; i++) {
			if(i < 5) {
				HoldDie(i, heldDice[i]);
			}
		}
	}
	
	#region Roll Controls
	/// <summary>
	/// Starts true, but ResetProperties sets it to false.
	/// </summary>
	private bool _showRollCount = true;
	public bool ShowRollCount {
		get {
			return _showRollCount;
		}
		set {
			_showRollCount = value;
			RaisePropertyChanged("ShowRollCount", ShowRollCount);
		}
	}
	
	/// <summary>
	/// Shows 2 minus the sequence number. For example, -1 shows "3", 0 shows "2" and 1 shows "1".
	/// Past the second roll it shows "0", or FREE when the player has game bonus rolls.
	/// </summary>
	public override string RollsRemaining {
		get {
			if((_game != null) && _game.DevicePlayer.GameBonusRollCount > 0) {
				return _currentRollSequenceNumber > 1 ? LocalizationManager.GetString("FreeCaps", "FREE", "Shown as the cost on a button when the cost is free should be capitalized") : string.Format("{0:D}", (2 - _currentRollSequenceNumber));
			}
			return _currentRollSequenceNumber > 1 ? "0" : (2 - _currentRollSequenceNumber).ToString();
		}
	}
	
	public virtual void SetDieHoldLocks(bool[] holdEnabledDie)
	{
		// Both arrays are clones, so later changes by the caller do not affect them. The desired
		// state starts as the locks, and any die already held also counts as desired. For example,
		// locks {true,false,false,false,false} with die 2 held give {true,false,true,false,false}.
		// The input must be at least as long as _heldDice.
		_heldDiceLocks = (bool[])holdEnabledDie.Clone();
		_desiredDiceState = (bool[])holdEnabledDie.Clone();
		for(int i = 0; i < _heldDice.Length; i++) {
			if(!_desiredDiceState[i] && _heldDice[i] != 0) {
				_desiredDiceState[i] = true;
			}
		}
	}
	
	public virtual void EnableSubmitTurns()
	{
		SubmitTurnsDisabled = false;
	}
	#endregion //RollControls

	public virtual void SetGameboardLock(bool[] gameboardLocks)
	{
		_gameboardLocks = gameboardLocks;
	}
	
	public virtual void SetGameboardLock(RollCategory scoreCategory, bool locked)
	{
		_gameboardLocks[(int)scoreCategory] = locked;
	}
	
	public void SetGameboardCellsAnimated(bool animated, params RollCategory[] categories)
	{
		if(animated) {
			_animtedCells = categories;
			for(var i=0; i<categories.Length;i++) {
				RaiseTrigger(categories[i].ToString() + "Wiggle", null);
			}
		}
		else {
			for(var i=0; _animtedCells != null && i<_animtedCells.Length;i++) {
				RaiseTrigger(_animtedCells[i].ToString() + "Normal", null);
			}
			_animtedCells = new RollCategory[0];
		}
	}

	/// <summary>
	/// Slots are one-based, so HoldDie passes index + 1 and die 0 gets "Die1Wiggle".
	/// </summary>
	public void SetGameboardDieAnimated(bool animated, params int[] slots) {
		if(animated) {
			for(var i=0; i<slots.Length;i++) {
				RaiseTrigger("Die"+slots[i] + "Wiggle", null);
			}
		} else {
			for(var i=0; i<slots.Length;i++) {
				RaiseTrigger("Die"+slots[i] + "Normal", null);
			}
		}
	}

	public override void ToggleDieHeld(int index) {
		// Locked dice ignore taps unless FreePlay is on; indexes beyond the lock array fall
		// through to the base.
		if(!FreePlay && _heldDiceLocks != null && index < _heldDiceLocks.Length && _heldDiceLocks[index] == true) {
			return;
		}

		base.ToggleDieHeld(index);
	}

	/// <summary>
	/// Any non-zero _heldDice entry counts as held; the event is flagged as a tutorial event.
	/// </summary>
	protected override void RaiseHeldDiceChanged() {
		var diceHeld = new bool[_heldDice.Length];
		for(var i=0; i <_heldDice.Length;i++) {
			diceHeld[i] = _heldDice[i] > 0;
		}

		DomainEvents.Raise(new PlayerHeldDiceChangedEvent() {
			DiceHeld = diceHeld,
			isTutorial = true
		});
	}

	public int[] HeldDice {
		get {
			return _heldDice;
		}
	}

	public void HideAllDieArrows() {
		ShowDieArrows = false;
		ShowDie1Arrow = false;
		ShowDie2Arrow = false;
		ShowDie3Arrow = false;
		ShowDie4Arrow = false;
		ShowDie5Arrow = false;
	}

	/// <summary>
	/// Tracks which arrows are on. ShowDieArrows is only cleared here, once the set becomes empty,
	/// and is never set; ShowDiceArrows turns it on. An index outside 1 to 5 is tracked but changes
	/// no arrow property.
	/// </summary>
	public void ShowDiceArrow(int arrowIndex, bool show = true)
	{
		if( show == true && !_shownArrow.Contains(arrowIndex)) {
			_shownArrow.Add(arrowIndex);
		}
		else if( show == false && _shownArrow.Contains(arrowIndex)) {
			_shownArrow.Remove(arrowIndex);
		}

		if(_shownArrow.Count == 0) {
			ShowDieArrows = false;
		}

		switch(arrowIndex) {
		case 1:
			ShowDie1Arrow = show;
			break;
		case 2:
			ShowDie2Arrow = show;
			break;
		case 3:
			ShowDie3Arrow = show;
			break;
		case 4:
			ShowDie4Arrow = show;
			break;
		case 5:
			ShowDie5Arrow = show;
			break;
		}
	}
	
	/// <summary>
	/// Takes zero-based die indices and clears every arrow first, so [0, 3] leaves only arrows 1
	/// and 4 shown.
	/// </summary>
	public void ShowDiceArrows(List<int> arrowsToShow)
	{
		HideAllDieArrows();
		
		ShowDieArrows = true;
		foreach (var die in arrowsToShow)
		{
			var arrowIndex = die + 1;
			ShowDiceArrow(arrowIndex, true);
		}
	}
	
	public int GetCurrentRollSequenceNumber()
	{
		return _currentRollSequenceNumber;
	}

	public virtual void SetCurrentRollSequenceNumber(int currentRollSequenceNumber)
	{
		_currentRollSequenceNumber = currentRollSequenceNumber;
	}
	
	public virtual void SetRollsRemaining(int rollsRemaining)
	{
		// Inverse of the RollsRemaining display: 2 remaining gives sequence 0, and 0 remaining
		// gives sequence 2.
		_currentRollSequenceNumber = (2 - rollsRemaining);
		RaisePropertyChanged("RollsRemaining",RollsRemaining);
	}
	
	public virtual void SetDisableBonusRolls(bool disableBonusRolls)
	{
		_disableBonusRolls = disableBonusRolls;
	}
	
	public virtual void SetPlayerScore(int score)
	{
		Game.DevicePlayer.Score = score;
	}
	
	public virtual void SetOpponentScore(int score)
	{
		Game.OpponentPlayer.Score = score;
	}
	
	public virtual void ProgressTutorial()
	{
		// Does nothing when the flow is missing or the current step has no progress action.
		if( _flow != null && _flow.CurrentStep.ProgressTutorial != null ) {
			_flow.CurrentStep.ProgressTutorial();
		}
	}
	
	public virtual void SetNumDieUsed(int numDieUsed)
	{
		_numDieUsed = numDieUsed;
	}
	
	public override bool HaveBonusRolls {
		get {
			if(_disableBonusRolls) {
				return false;
			}

			return base.HaveBonusRolls;
		}
	}
	
	public override string LastTurnPlayed {
		get {
			string lastTurnPlayed = null;
			if(_game != null)
			{
				if(string.IsNullOrEmpty(_game.LastMove))
				{
					lastTurnPlayed = LocalizationManager.GetString("NoTurns");
				}
				else
				{
					// When the device player is the current player, the opponent made the last
					// move, and the reverse. For example, with the opponent named "Tutor" it reads
					// "Tutor played" followed by the move. The result is null when there is no
					// game.
					var lastPlayer = _game.CurrentPlayerId == _game.DevicePlayer.UserId ? _game.OpponentPlayer.DisplayName : _game.DevicePlayer.DisplayName;
					var move = _game.LastMove;
					lastTurnPlayed = string.Format(LocalizationManager.GetString("LastTurnPlayedText", "{0} played {1}", "Shown on the gameboard banner to display the last player's move"), lastPlayer, move);
				}
			}

			return lastTurnPlayed;
		}
	}

	/// <summary>
	/// When true, Roll no longer calls ProgressTutorial, and OrientationChange stops re-scrolling.
	/// </summary>
	protected bool _disableProgressTutorialOnRoll = false;
	public bool DisableProgressTutorialOnRoll {
		get {
			return _disableProgressTutorialOnRoll;
		}
		set {
			_disableProgressTutorialOnRoll = value;
			RaisePropertyChanged( "DisableProgressTutorialOnRoll", DisableProgressTutorialOnRoll );
		}
	}

	public override void Roll () {
		// Needs CanRoll and a passing RollCheck on the current step; a null RollCheck means any
		// roll is allowed. _flow must already exist here.
		if(CanRoll && (_flow.CurrentStep.RollCheck == null || _flow.CurrentStep.RollCheck())) {
			// Clears every hold lock before rolling; the desired state then keeps only dice that
			// are already held.
			SetDieHoldLocks(new bool[5] {false, false, false, false, false});
			StopBounce(FooterButtons.ROLL);
			DomainEvents.Raise(new PlayerRollsSkipAnimEvent() { SkipRollAnimation = false, HeldDice = _heldDice });
			RollLogic(true);
			// Turning off gameboard click detection also finishes any pending "roll first"
			// message.
			if(_currentRollSequenceNumber > -1) {
				DetectGameboardClick = false;
			}

			// With bonus rolls disabled, reaching sequence 2 ends the rolling by moving to 3 and
			// marking the turn bonus used. A full property refresh follows.
			if(_disableBonusRolls && _currentRollSequenceNumber >= 2) {
				_currentRollSequenceNumber = 3;
                _usedTurnBonus = true;
				RaisePropertyChanged(null,null);
			}
			if(_disableProgressTutorialOnRoll != true) {
				ProgressTutorial();
			}
		}
	}

	/// <summary>
	/// Stops any pending delayed action.
	/// </summary>
	public void ClearDelayedAction() {
		if(_delayedAction != null) {
			StopCoroutine(_delayedAction);
			_delayedAction = null;
		}
	}

	/// <param name="timeToDelay">Time to delay.</param>
	/// <param name="delayedCallback">Delayed callback.</param>
	public void DelayAction(float timeToDelay, Action delayedCallback) {
		_delayedAction = StartCoroutine( Delayed(timeToDelay, delayedCallback) );
	}

	/// <summary>
	/// Stores the callback before waiting so AdvanceDelayedAction can reach it, and clears both
	/// fields after the callback returns.
	/// </summary>
	private IEnumerator Delayed(float timeToDelay, Action delayedCallback) {
		_delayedCallback = delayedCallback;

		yield return new WaitForSeconds(timeToDelay);

		delayedCallback();

		_delayedCallback = null;
		_delayedAction = null;
	}

	/// <summary>
	/// Advances the delayed action by triggering it immediately.
	/// </summary>
	public void AdvanceDelayedAction() {
		// Stops the coroutine and then runs the callback now so it does not fire a second time.
		// Because the clear happens before the callback, any delayed action it starts keeps
		// running.
		if(_delayedCallback != null) {
			var callback = _delayedCallback;
			ClearDelayedAction();
			_delayedCallback = null;
			callback();
		}
	}

	/// <summary>
	/// Disables Next and enables it again after the given delay.
	/// </summary>
	public void DelayNextEnable(float delayTime) {
		DisableNext = true;
		StartCoroutine(DelayedNextEnable(delayTime));
	}

	private IEnumerator DelayedNextEnable(float delayTime) {
		yield return new WaitForSeconds(delayTime);
		DisableNext = false;
	}

	/// <summary>
	/// Submits the turn.
	/// </summary>
	public override void SubmitTurn () {
		// Whether a score was chosen is read before ScoreTurn runs; the post-submit effects start
		// only in that case.
		bool hasScore = _scoreType.HasValue;
		ScoreTurn();
		// The SubmitTurnWithFlag override also calls ProgressTutorial, so a submit moves the flow
		// on once, before the OpponentTurn trigger.
		SubmitTurnWithFlag(true, null);
		
		if (hasScore) {
			StartCoroutine(PostSubmitTurnEffects(true));
		}
		RaiseTrigger("OpponentTurn", null);
	}

	public override void SubmitTurnWithFlag(bool isTutorial, bool? autoPlayWin) {
		base.SubmitTurnWithFlag(isTutorial, autoPlayWin);
		
		ProgressTutorial();
	}

	/// <summary>
	/// Clears both submitting flags and all pending scores once the scripted opponent turn is done.
	/// </summary>
	public virtual void DMSTurnFinished() {
		IsSubmittingTurn = WaitingForDMSTurn = false;
		ClearAllScores();
	}

	public override void HoldDie(int index, bool isHeld) {
		// The lock array is created with five false entries when none has been set, so the first
		// hold is never blocked.
		if(_heldDiceLocks == null) {
			_heldDiceLocks = new bool[5];
		}

		if(!FreePlay && _heldDiceLocks != null && index < _heldDiceLocks.Length && _heldDiceLocks[index] == true) {
			return;
		}

		base.HoldDie(index, isHeld);

		// Used for post turn scripted holdding
		if(!FreePlay) {
			// In scripted mode, releasing a die makes it wiggle and shows its arrow, and holding
			// it stops both. CheckAllDiceHeld then reads _desiredDiceState, which SetDieHoldLocks
			// creates.
			if(_heldDiceLocks != null && index < _heldDiceLocks.Length && _desiredDiceState != null && index < _desiredDiceState.Length) {
				_desiredDiceState[index] = isHeld;
				if(isHeld == false) {
					SetGameboardDieAnimated(true, (index + 1));
					ShowDiceArrow(index+1, true);
				} else {
					SetGameboardDieAnimated(false, (index + 1));
					ShowDiceArrow(index+1, false);
				}
			}
			CheckAllDiceHeld();
		}
	}

	/// <summary>
	/// Reports false at the first die not yet in its desired state, and reports true only when
	/// every die is.
	/// </summary>
	private void CheckAllDiceHeld() {
		for(var i=0; i < _desiredDiceState.Length; i++) {
			if(_desiredDiceState[i] == false) {
				_flow.CurrentStep.AllDiceSelected(false);
				return;
			}
		}
		_flow.CurrentStep.AllDiceSelected(true);
	}

	public virtual void SetHeldDiceArray(int[] heldDice)
	{
		_heldDice = heldDice;
	}

	public virtual void HighlightRollCategory(RollCategory scoreCategory)
	{
		Debug.Log("HighlightRollCategory " + scoreCategory);

		if (_totalShadeArea != null)
		{
			// Skipped while the shade area has zero height, before the layout has sized it.
			if (Math.Abs(_totalShadeArea.rect.height) > float.Epsilon)
			{
				var cellRectTransform = GetRectTransformOfScoreCell(scoreCategory);
				// Cell y positions are negative going down. For example, a cell at y -300 and 100
				// high gives an upper shade of 300 - 50 = 250. With a 1000 high area, the lower
				// shade is 1000 - (300 + 50) = 650, which leaves the cell uncovered.
				_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -1 * cellRectTransform.localPosition.y - (cellRectTransform.rect.height / 2f));
				_lowerShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _totalShadeArea.rect.height - (-1 * cellRectTransform.localPosition.y + (cellRectTransform.rect.height / 2f)));
			}
		}
	}

	/// <summary>
	/// Editor context-menu check that leaves only SIXES unshaded.
	/// </summary>
	[ContextMenu("TestShade")]
	public void TestShade()
	{
		SetUpperShadeRollCategory(RollCategory.SIXES);
		SetLowerShadeRollCategory(RollCategory.SIXES);
	}

	public virtual void SetUpperShadeRollCategory(RollCategory scoreCategory)
	{
		Debug.Log("SetUpperShadeRollCategory " + scoreCategory);

		if (_totalShadeArea != null)
		{
			if (Math.Abs(_totalShadeArea.rect.height) > float.Epsilon)
			{
				var cellRectTransform = GetRectTransformOfScoreCell(scoreCategory);
				_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -1 * cellRectTransform.localPosition.y - (cellRectTransform.rect.height / 2f));
			}
		}
	}

	public virtual void SetLowerShadeRollCategory(RollCategory scoreCategory)
	{
		Debug.Log("SetLowerShadeRollCategory " + scoreCategory);

		if (_totalShadeArea != null)
		{
			if (Math.Abs(_totalShadeArea.rect.height) > float.Epsilon)
			{
				var cellRectTransform = GetRectTransformOfScoreCell(scoreCategory);
				_lowerShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _totalShadeArea.rect.height - (-1 * cellRectTransform.localPosition.y + (cellRectTransform.rect.height / 2f)));
			}
		}
	}

	[ContextMenu("Shade entire board")]
	public virtual void ShadeEntireBoard()
	{
		Debug.Log("ShadeEntireBoard");

		if (_totalShadeArea != null)
		{
			if (Math.Abs(_totalShadeArea.rect.height) > float.Epsilon)
			{
				// The upper shade takes the whole height and the lower one collapses to zero.
				_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,  _totalShadeArea.rect.height);
				_lowerShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0f);
			}
		}
	}

	[ContextMenu("Reveal entire board")]
	public virtual void ClearShades()
	{
		Debug.Log("ClearShades");
		// Unlike the other shade methods, this runs without the height check.
		_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
		_lowerShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
	}
	
	[ContextMenu("Start listening to scrolling to a specified y")]
	public void StartListeningToScrollToNormalizedPositionY(float y)
	{
		// Unity cannot start a coroutine on an inactive object, so no wait is started while
		// inactive.
		if (isActiveAndEnabled)
		{
			StartCoroutine(ScrollToNormalizedPositionY(y));
		}
	}
	
	protected void Update()
	{
		if (_gameboardRect != null)
		{
			_scrolledVerticalNormalizedPositionY = _gameboardRect.normalizedPosition.y;
		}
	}

	private IEnumerator ScrollToNormalizedPositionY(float y)
	{
		if (_gameboardRect != null)
		{
			// A ScrollRect's normalized y runs from 1 at the top to 0 at the bottom. With y 0.3,
			// the wait lasts until the board is scrolled to 0.3 or lower. Without a scroll rect,
			// the tutorial moves on at once.
			yield return new WaitWhile(() => _scrolledVerticalNormalizedPositionY > y);
		}
		ProgressTutorial();
	}

	/// <summary>
	/// Returns the first cell with the category, or null after logging a warning.
	/// </summary>
	protected RectTransform GetRectTransformOfScoreCell(RollCategory scoreCategory)
	{
		for(int i = 0; i < Cells.Length; ++i)
		{
			if(Cells[i].RollCategory == scoreCategory)
				return Cells[i].GetComponent<RectTransform>();
		}
		Debug.LogWarning("No RectTransform available for " + scoreCategory);
		return null;
	}

	/// <summary>
	/// Only tells the current step about the tap; the locked cell itself is not scored.
	/// </summary>
	public void LockedCellClicked(RollCategory category) {
		if(_flow != null && _flow.CurrentStep != null && _flow.CurrentStep.OnScoreClicked != null) {
			_flow.CurrentStep.OnScoreClicked(category);
		}
	}

	public override int PlayDice(RollCategory category) {
		// The current step sees the chosen category before the base scores it.
		if(_flow != null && _flow.CurrentStep != null && _flow.CurrentStep.OnScoreClicked != null) { 
			_flow.CurrentStep.OnScoreClicked(category);
		}

		return base.PlayDice(category);;
	}
	
	public bool DetectGameboardClick {
		get {
			return _detectPlayFirstTurn;
		}
		set {
			// Any pending "roll first" reset runs first, so the previous message comes back before
			// detection changes.
			ClearRollReset();
			_detectPlayFirstTurn = value;
			RaisePropertyChanged( "DetectGameboardClick", DetectGameboardClick );
		}
	}
	
	private bool _detectPlayFirstTurn;
	private Action _rollReset = null;
	private Coroutine _rollResetDelay = null;
	/// <summary>
	/// Seconds that the "roll first" message stays up.
	/// </summary>
	private float _beforeRollMsgDuration = 2f;
	public void PlayedDiceBeforeRoll()
	{
		// A reset of the message is already pending
		if(_rollReset != null) return;
		
		// The current message state is saved so it can be restored; the early return above ensures
		// it is saved only once, and never saves the temporary message.
		bool origShowingTutorialMessage = _showTutorialMessage;
		bool origShowingGBMessage = _showTutorialMessageGameboard;
		string origTextMessage = _currentTutorialMessage;
		
		ShowRollArrows = true;
		ShowHeader = true;
		// If the gameboard message is already showing, the new text goes there instead of opening
		// the general message.
		if(!origShowingGBMessage)
		{
			ShowTutorialMessage = true;
		}
		CurrentTutorialMessage = LocalizationManager.GetString("PlayBeforeRollText",
		                                                       "Please Roll first in order to unlock the game board",
		                                                       "Shown during the tutorial when the player selects a gameboard cell before rolling.");
		
		_rollResetDelay = StartCoroutine(BeforeRollReset(origShowingTutorialMessage, origShowingGBMessage, origTextMessage));
	}
	
	private IEnumerator BeforeRollReset(bool origShowingTutorialMessage, bool origShowingGBMessage, string origTextMessage)
	{
		// Stored as a field so ClearRollReset can restore early. The previous text comes back if a
		// message was showing; otherwise both messages are hidden.
		_rollReset = () => {
			ShowRollArrows = false;
			if(origShowingTutorialMessage || origShowingGBMessage)
			{
				CurrentTutorialMessage = origTextMessage;
			}
			else
			{
				ShowTutorialMessageGameboard = false;
				ShowTutorialMessage = false;
			}
		};
		
		yield return new WaitForSeconds(_beforeRollMsgDuration);
		
		_rollReset();
		
		ClearRollReset();
	}
	
	private void ClearRollReset()
	{
		// Runs the restore and stops the timer, so the message is put back exactly once even when
		// cut short.
		if(_rollReset != null)
		{
			_rollReset();
			StopCoroutine(_rollResetDelay);
			_rollReset = null;
			_rollResetDelay = null;
		}
	}

	public bool TutorialPopupActive {
		get {
			return _tutorialPopupActive;
		}
	}

	public void ShowTutorialPopup(OnboardingDialogViewModel.OnboardingSpecialPrompt promptType) {
		if(_tutorialPopup != null) {
			_tutorialPopupActive = true;
			RaisePropertyChanged("TutorialPopupActive", TutorialPopupActive);
			_tutorialPopup.DisplayTutorialPopup(promptType);
		}
	}

	public void DismissTutorialPopup() {
		// Only clears the flag; the popup view itself is not touched here.
		_tutorialPopupActive = false;
		RaisePropertyChanged("TutorialPopupActive", TutorialPopupActive);
	}
	#endregion
}
