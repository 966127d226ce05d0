/*
 * Drives the weekly challenge lobby screen. It builds one score-sorted list of cells from buddies,
 * milestones, the end goal and the player, gives each cell a mountain, sky or rainbow background
 * and a rank, and exposes player-facing strings that views bind to through RaisePropertyChanged.
 * Awake sizes the cell buffer and restores the stored player index, OnEnable rebuilds the list
 * through UpdateList, and OnLoaded forwards the manager's score and timer updates once that
 * service exists. Show waits, behind a loading operation, until the manager reports the lobby
 * ready and then pushes the view. One frame after each rebuild, the previous index, current index
 * and cell count go to OnListUpdatedCallback, and the current index is then kept as the previous
 * one in PlayerPrefs.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using RentaFen;
using UnityEngine;
using TorneVik.Client;
using Dice.Client;
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.RecurringChallenges;
using Opencoding.CommandHandlerSystem;
using Dice.Client.Modules.Localization;
using TorneVik.Dice.Common;

/// <summary>
/// WC lobby control.
/// </summary>
public class WeeklyChallengeLobbyViewModel : ScrollableLobbyViewModel<WeeklyChallengeLobbyCellModel>
{
	/// <summary>
	/// Ranks greater than this are text ranks, so HasTextRank is true from rank 4 onward.
	/// </summary>
	public const int TextRankStart = 3;
	/// <summary>
	/// PlayerPrefs key written by the PreviousPlayerIndex setter; Awake reads it back with -1 as
	/// the default.
	/// </summary>
	public const string PreviousPlayerIndexKey = "_previousWcPlayerIndex";

	#region Members
	/// <summary>
	/// Assigned in OnLoaded once the service is available. GoalProgress, InitializeList and
	/// UpdateList also dereference its CurrentChallenge directly, so they expect a current
	/// challenge to exist.
	/// </summary>
	private WeeklyChallengeManager _weeklyChallengeManager;

	// Player property
	private Sprite _playerRankSprite;
	/// <summary>
	/// One-based position of the player among buddies and the player; milestones and the end goal
	/// take no rank.
	/// </summary>
	private int _playerRank;
	/// <summary>
	/// -1 means no earlier position is known, which ListUpdatedCallback treats as the bottom cell.
	/// </summary>
	private int _previousPlayerIndex = -1;
	/// <summary>
	/// Loading indicator created by Show only when the lobby isn't ready yet; otherwise it stays
	/// null.
	/// </summary>
	private IndeterminateOperation _op;
	/// <summary>
	/// Index of the Me cell in the sorted _cells list; assigning through PlayerIndex moves the old
	/// value into PreviousPlayerIndex.
	/// </summary>
	private int _playerIndex = -1;
	/// <summary>
	/// Copied from the Me cell's AnchorLeft on each rebuild.
	/// </summary>
	protected bool _playerAnchorLeft;

	// Buddy toast when I overrank some buddies
	private int _passedBuddyToastCooldown = 0; // ConfigManager.PassedBuddyToastCoolDown
	/// <summary>
	/// Awake backdates this by twice the cooldown, so the first cooldown check passes.
	/// </summary>
	private DateTime _lastBuddyToastDateTime; // Last time a toast showed

	// Callback for slider when the value has changed
	public Action<float> OnSliderValueChangedCallback;

	// Static images cache
	private WeeklyChallengeStaticImages _wcStaticImages;

	#endregion

	#region Properties

	/// <summary>
	/// List of WC lobby items
	/// </summary>
	/// <value>The wc lobby cells data.</value>
	public IEnumerable<WeeklyChallengeLobbyCellModel> WeeklyChallengeLobbyCellsData {
		get {
			return _cells;
		}
	}
		
	/// <summary>
	/// Are we past current score?
	/// </summary>
	/// <value><c>true</c> if goal met; otherwise, <c>false</c>.</value>
	public bool GoalMet {
		get {
			if (_weeklyChallengeManager.CurrentChallenge != null) {
				return _weeklyChallengeManager.CurrentChallenge.CurrentScore >= _weeklyChallengeManager.CurrentChallenge.Goal;
			}
			return false;
		}
	}

	/// <summary>
	/// Player rank image.
	/// </summary>
	/// <value>The sprite.</value>
	public Sprite PlayerRankSprite {
		get {
			return _playerRankSprite;
		}
	}

	/// <summary>
	/// Player score
	/// </summary>
	/// <value>The player score.</value>
	public string PlayerScore {
		get {
			var retVal = string.Empty;
			if (_weeklyChallengeManager.CurrentChallenge != null) {
				retVal = string.Format(LocalizationManager.GetString("WeeklyChallengeScore", "{0} pts", "Scores shown in the weekly challenge lobby."), _weeklyChallengeManager.RealTimeScore);
			}
			return retVal;
		}
	}

	/// <summary>
	/// Remaing time.
	/// </summary>
	/// <value>The remaining time.</value>
	public string RemainingTime {
		get {
			var retVal = string.Empty;
			if (_weeklyChallengeManager.CurrentChallenge != null) {
				retVal = string.Format(LocalizationManager.GetString("WcWeekEnds", "Week Ends In: {0}", "To display before the timer in the lobby"), _weeklyChallengeManager.CurrentChallengeTimeLeft);
			}
			return retVal;
		}
	}

	/// <summary>
	/// The end goal score
	/// </summary>
	/// <value>End goal score</value>
	public string EndGoalScore {
		get {
			var retVal = string.Empty;
			if (_weeklyChallengeManager.CurrentChallenge != null) {
				retVal = string.Format(LocalizationManager.GetString("WeeklyChallengeScore", "{0} pts", "Scores shown in the weekly challenge lobby."), _weeklyChallengeManager.CurrentChallenge.Goal);
			}
			return retVal;
		}
	}

	/// <summary>
	/// Gets the goal progress container content.
	/// </summary>
	/// <value>The goal progress.</value>
	public string GoalProgress {
		get {
			// Picks one of three messages: score zero, below goal with the manager's percentage,
			// or goal reached or passed.
			if (_weeklyChallengeManager.CurrentChallenge.CurrentScore == 0) {
				return LocalizationManager.GetString("WeeklyChallengeGoalProgressZero", "Start rolling to get rewards!", "To display in the lobby speech bubble when the user current score = 0");
			} else if (_weeklyChallengeManager.CurrentChallenge.CurrentScore < _weeklyChallengeManager.CurrentChallenge.Goal) {
				return string.Format(LocalizationManager.GetString("WeeklyChallengeGoalProgress", "You are {0}% there! Keep Going!", "To be display in the weekly challenge lobby when the goal is not reached,"), _weeklyChallengeManager.GoalProgressPercentage);
			}
			return LocalizationManager.GetString("WeeklyChallengeKeepRolling", "Keep playing to maintain your position.", "To display in the lobby speech bubble when the user current score is over the current goal");
		}
	}

	// My player index in weekly challenge tiles.
	public int PlayerIndex 
	{ 
		get
		{
			return _playerIndex;
		}
		
		set
		{
			// Every assignment shifts the old index into PreviousPlayerIndex, whose setter also
			// writes PlayerPrefs.
			PreviousPlayerIndex = _playerIndex;
			_playerIndex = value;
		} 
	}

	// My previous player index in weekly challenge tiles.
	int PreviousPlayerIndex 
	{ 
		get
		{
			return _previousPlayerIndex;
		}
		
		set
		{
			_previousPlayerIndex = value;
			// Persisted so Awake can start the next load from the last known position.
			PlayerPrefs.SetInt(PreviousPlayerIndexKey, _previousPlayerIndex);
		} 
	}

	// If the player is climbing up the mountain. Will hide the rocks and display the player switching position. 
	private bool _isPlayerClimbing;
	public bool IsPlayerClimbing {
		get {
			return _isPlayerClimbing;
		}
		set {
			// Notifies only on a real change, so repeated scroll events with the same state raise
			// nothing.
			if(_isPlayerClimbing != value) {
				_isPlayerClimbing = value;
				RaisePropertyChanged("IsPlayerClimbing", IsPlayerClimbing);
			}
		}
	}

	/// <summary>
	/// The caret sprite
	/// </summary>
	/// <value>The caret.</value>
	public Sprite Caret {
		get {
			// Null hides the caret while the player is climbing; the scroll handler re-raises
			// Caret after changing IsPlayerClimbing.
			return (_isPlayerClimbing) ? null : CommonServiceFactory.GetService<WeeklyChallengeStaticImages>().Caret;
		}
	}

	/// <summary>
	/// Do we have a text rank?
	/// </summary>
	public bool HasTextRank {
		get {
			return (_playerRank > TextRankStart);
		}
	}

	public string PlayerRank {
		get {
			return _playerRank.ToString();
		}
	}

	/// <summary>
	/// False: Player bubble on the right, True:Player bubble on the left
	/// </summary>
	public bool PlayerAnchorLeft {
		get {
			return _playerAnchorLeft;
		}
	}
	#endregion


	#region Callbacks
	public void OnLoaded() 
	{
		// Registers this lobby in Views so other screens can reach it.
		CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView = this;

		// The delegate runs once the manager service exists; the subscription maps the manager's
		// own property names onto this view's RemainingTime and PlayerScore bindings.
		ServiceUtility.WaitForService<WeeklyChallengeManager>(delegate(WeeklyChallengeManager weeklyManager) {
			_weeklyChallengeManager = weeklyManager;
			_textureManager = CommonServiceFactory.GetService<TextureManager>();

			if (_weeklyChallengeManager != null) {
				_weeklyChallengeManager.OnPropertyChanged += delegate(string propertyName) {
					if (propertyName == "WeeklyChallengeTimeLeftUpdate") {
						RaisePropertyChanged("RemainingTime", RemainingTime);
					} else if (propertyName == "WeeklyChallengeScoreUpdate") {
						RaisePropertyChanged("PlayerScore", PlayerScore);
					}
				};
			}
		});

		// Scroll events only change climbing state while this lobby is on top of the root view
		// stack.
		DomainEvents.RegisterDomainEventHandler<LobbyScrollingEvent>(delegate(LobbyScrollingEvent evt) {
			if(CommonServiceFactory.GetService<RootViewStack>().Current == this) {
				IsPlayerClimbing = evt.IsClimbing;
				RaisePropertyChanged("Caret", Caret);
			}
		});
	}
	protected void Awake() {
		GetBaseServices();
		_wcStaticImages = CommonServiceFactory.GetService<WeeklyChallengeStaticImages>();

		// Pre-creates empty placeholder cells sized for every possible entry.
		InitializeList();

		RaisePropertyChanged("GoalProgress", GoalProgress);
		RaisePropertyChanged("PlayerName", PlayerName); // PlayerName can have new emojis to command and need to be refreshed

		var configManager = CommonServiceFactory.GetService<ConfigManager>();
		_passedBuddyToastCooldown = configManager.PassedBuddyToastCoolDown;
		// For example, a 30-minute cooldown sets the last toast 60 minutes back, so the cooldown
		// part of CanShowPassedBuddyToast passes at once.
		_lastBuddyToastDateTime = DateTime.Now.AddMinutes((-2 * _passedBuddyToastCooldown));
		Scrollrect.onValueChanged.AddListener(delegate(Vector2 vector2) {
			OnSliderValueChangedInvokeCallback();
		});
		// Both indexes start from the stored value, so the first rebuild's PlayerIndex assignment
		// records it as the previous position.
		_previousPlayerIndex = _playerIndex = PlayerPrefs.GetInt(PreviousPlayerIndexKey, -1);
	}

	public override void HandleSegueComplete() {
		base.HandleSegueComplete();

		// An active lobby runs the weekly challenge first-time check with false, where ShowHelp
		// passes true; an inactive one drops any climbing state.
		if (isActiveAndEnabled) {
			var triggerManager = CommonServiceFactory.GetService<FtueManager>();
			triggerManager.CheckFtue(ScreenTrigger.ViewWeeklyChallenge, false);
		} else {
			IsPlayerClimbing = false;
		}
	}

	public IEnumerator Show()
	{
		InitializeIndeterminateOperation();

		// Polled each frame until the manager reports the lobby ready.
		yield return new WaitWhile(delegate() {
			return !IsWeeklyChallengeLobbyReady;
		});

		FinishIndeterminateOperation();

		CommonServiceFactory.GetService<RootViewStack>().Push(this, false, true);
	}

	void InitializeIndeterminateOperation() {
		if (!IsWeeklyChallengeLobbyReady) {
			// No loading operation is raised when data is already ready;
			// FinishIndeterminateOperation then sees a null _op.
			this._op = new IndeterminateOperation() {
				Text = string.Empty,
				CurrentStatus = IndeterminateOperation.Status.Underway
			};
			DomainEvents.Raise(new IndeterminateOperationChangedEvent(this._op));
		}
	}

	void FinishIndeterminateOperation() {
		// Completion is raised only for an operation still underway, so a finished one is not
		// announced twice.
		if (this._op != null && this._op.CurrentStatus == IndeterminateOperation.Status.Underway) {
			this._op.CurrentStatus = IndeterminateOperation.Status.Complete;
			DomainEvents.Raise(new IndeterminateOperationChangedEvent(this._op));
		}
	}

	#endregion

	#region Protected Methods
	private bool IsWeeklyChallengeLobbyReady {
		get {
			return _weeklyChallengeManager != null && _weeklyChallengeManager.IsWeeklyChallengeLobbyReady;
		}
	}

	protected override void OnEnable() {
		base.OnEnable();

		RaisePropertyChanged("GoalProgress", GoalProgress);
		// Rebuilds cells and ranks on every enable so positions match the current scores.
		SetPlayerVanityFrame(false);
		UpdateList();
		if ( _userService.User != null )
		{
			PlayerDto playerDto = _userService.User.DeviceUserInfoToPlayerDto();
			// The picture is fetched asynchronously only when a non-empty medium URL exists; the
			// callback stores the sprite and raises PlayerPicture.
			if ( (playerDto != null) && (playerDto.PictureUrlMedium != null) && (0 < playerDto.PictureUrlMedium.Length) )
			{
				_textureManager.GetSpriteAsync( playerDto.PictureUrlMedium, delegate(Sprite texture) {
					_playerPicture = texture;
					RaisePropertyChanged("PlayerPicture", PlayerPicture);
				} );
			}
		}
	}
	
	/// <summary>
	/// Shows the milestone prize.
	/// </summary>
	/// <param name="milestone">Milestone.</param>
	void ShowMilestonePrize(RecurringChallengeMilestoneDto milestone)
	{
		// Does nothing if the milestone info view isn't registered; the score is set before the
		// push so the view opens on that milestone.
		if (CommonServiceFactory.ServiceExists<WeeklyChallengeMilestoneInfosViewModel>()) {
			CommonServiceFactory.GetService<WeeklyChallengeMilestoneInfosViewModel>().SetScore(milestone.Score);
			CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<WeeklyChallengeMilestoneInfosViewModel>(), true, true);	
		}
	}

	/// <summary>
	/// First time initialization of cell list
	/// </summary>
	private void InitializeList() {
		// Upper bound of cells: player and end goal plus every buddy and milestone, e.g. 5 buddies
		// and 3 milestones give 10. UpdateList may use fewer, since it drops zero-progress
		// buddies.
		var playerCells = 2; // player + end goal
		if (_weeklyChallengeManager.CurrentChallengeBuddies != null) {
			playerCells += _weeklyChallengeManager.CurrentChallengeBuddies.Count;
		}
		if (_weeklyChallengeManager.CurrentChallenge.Milestones != null) {
			playerCells += _weeklyChallengeManager.CurrentChallenge.Milestones.Count;
		}
		_cells = new List<WeeklyChallengeLobbyCellModel>(playerCells);

		// Initilize a lot of dummy cells with no data. UpdateList will update the low side of the buffer.
		for(var i=0; i<playerCells; i++) {
			_cells.Add(new WeeklyChallengeLobbyCellModel());
		}
	}

	/// <summary>
	/// Initializes the data. 
	/// Sorts the list according to player score
	/// </summary>
	private void UpdateList() {
		var scoreList = new List<WeeklyChallengeLobbyCellModel>(_cells.Capacity);
		// Buddies
		if (_weeklyChallengeManager.CurrentChallengeBuddies != null) {
			foreach (var rub in _weeklyChallengeManager.CurrentChallengeBuddies) {
				// Do not show people with zero scores
				if (rub.Progress > 0) {
					scoreList.Add(new WeeklyChallengeLobbyCellModel(WeeklyChallengeLobbyCellModel.CellType.Buddy, rub.Progress, rub.User));
				}
			}
		}
		
		// Milestones
		if (_weeklyChallengeManager.CurrentChallenge.Milestones != null) {
			foreach(var milestone in _weeklyChallengeManager.CurrentChallenge.Milestones) {
				scoreList.Add(new WeeklyChallengeLobbyCellModel(WeeklyChallengeLobbyCellModel.CellType.Milestone, milestone.Score));
			}
		}
		
		scoreList.Add(new WeeklyChallengeLobbyCellModel(WeeklyChallengeLobbyCellModel.CellType.EndGoal, _weeklyChallengeManager.CurrentChallenge.Goal));
		scoreList.Add(new WeeklyChallengeLobbyCellModel(WeeklyChallengeLobbyCellModel.CellType.Me, _weeklyChallengeManager.RealTimeScore));
		
		// LINQ ordering is stable, so equal scores keep insertion order: buddies, then milestones,
		// end goal, and the player last. A player tied with a buddy sits below that buddy.
		scoreList = scoreList.OrderByDescending(o => o.Score).ToList();

		// Backgrounds
		var mountainTilesCount = _wcStaticImages.GetWeeklyChallengeMountainTilesCount();
		var skyTilesCount = _wcStaticImages.GetWeeklyChallengeSkyTilesCount();
		var rainbowTilesCount = _wcStaticImages.GetWeeklyChallengeRainbowTilesCount();
		var currentRank = 0;
		var scoreSkyList = new List<WeeklyChallengeLobbyCellModel>();
		for(var i=0; i<scoreList.Count; i++) {
			// Cells at or above the goal are set aside for the sky pass; the rest cycle through
			// mountain tiles by index, e.g. with 4 tiles index 6 uses tile 2. Even indices anchor
			// left.
			if (scoreList[i].Score >= _weeklyChallengeManager.CurrentChallenge.Goal) {
				scoreSkyList.Add(scoreList[i]);
			} else {
				scoreList[i].BackgroundTile = _wcStaticImages.GetWeeklyChallengeMountainTile(i % mountainTilesCount);
				scoreList[i].CaretPosition = _wcStaticImages.GetWeeklyChallengeMountainTileCaretPosition(i % mountainTilesCount);
				if (i%2 == 0)
					scoreList[i].AnchorLeft = true;
			}
			
			// Text Rank
			var rankIndex = Mathf.Clamp(currentRank, 0, _wcStaticImages.WeeklyChallengeRankCount - 1);
			// Only Me and Buddy cells advance currentRank, so milestones and the end goal never
			// shift the ranks shown.
			if (scoreList[i].Type == WeeklyChallengeLobbyCellModel.CellType.Me) {
				_playerAnchorLeft = scoreList[i].AnchorLeft;
				_playerRank = currentRank + 1;
				_playerRankSprite = _wcStaticImages.GetWeeklyChallengeRank(rankIndex);
				RaisePropertyChanged("PlayerRank", PlayerRank);
				RaisePropertyChanged("HasTextRank", HasTextRank);
				currentRank++;
				PlayerIndex = i;
			} else if (scoreList[i].Type == WeeklyChallengeLobbyCellModel.CellType.Buddy) {
				scoreList[i].Rank = _wcStaticImages.GetWeeklyChallengeRank(rankIndex);
				scoreList[i].CellRank = currentRank + 1;
				currentRank++;
			}
		}
		
		// Because the list is sorted descending, the sky cells are exactly the first
		// scoreSkyList.Count entries, so scoreList[i] and scoreSkyList[i] are the same cell in
		// this loop.
		var rainbowListCount = scoreSkyList.Count;
		// Rainbow tiles appear only once the player's real-time score reaches the goal; otherwise
		// IsRainbow is cleared.
		var rainbowed = _weeklyChallengeManager.RealTimeScore >= _weeklyChallengeManager.CurrentChallenge.Goal;
		
		for(var i=0; i<scoreSkyList.Count; i++) {
			// add rainbow tiles if completed
			if (rainbowed) {
				if(rainbowTilesCount > 0) {
					scoreList[i].RainbowTile = _wcStaticImages.GetWeeklyChallengeRainbowTile((rainbowListCount - i) % rainbowTilesCount);
					scoreList[i].CaretPosition = _wcStaticImages.GetWeeklyChallengeRainbowTileCaretPosition((rainbowListCount - i) % rainbowTilesCount);
					scoreList[i].IsRainbow = true;
				}
			} else {
				scoreList[i].IsRainbow = false;
			}
			
			// populate tiles
			scoreList[i].BackgroundTile = _wcStaticImages.GetWeeklyChallengeSkyTile((rainbowListCount - i) % skyTilesCount);
			if (i%2 == 0)
				scoreList[i].AnchorLeft = true;
			if (scoreSkyList[i].Type == WeeklyChallengeLobbyCellModel.CellType.Me) {
				_playerAnchorLeft = scoreList[i].AnchorLeft;
			}
		}
		
		// Copy scorelist to lobby cell
		CopySortedListToDisplayedList(scoreList);
		SetCellIndexes();

		RaiseAllPropertiesChanged();
		
		// Reporting happens in a coroutine that waits one frame.
		StartCoroutine(ListUpdatedCallback());
	}

	IEnumerator ListUpdatedCallback() {
		yield return null;
		if (OnListUpdatedCallback != null) {
			// If no PreviousPlayerIndex set it to bottom.
			if (PreviousPlayerIndex == -1) {
				// With no known earlier position, the move is reported as starting from the bottom
				// cell.
				PreviousPlayerIndex = _cells.Count - 1;
			}
			OnListUpdatedCallback(PreviousPlayerIndex, PlayerIndex, _cells.Count);
			// The current index becomes the previous one, so the next rebuild reports only new
			// movement; this also writes PlayerPrefs.
			PreviousPlayerIndex = PlayerIndex;
		}
	}

	/// <summary>
	/// Sets the player index by list.
	/// </summary>
	/// <param name="scoreList">Scorelist.</param>
	private void SetPlayerIndexByList(List<WeeklyChallengeLobbyCellModel> scoreList) {
		// Finds the first Me cell and shifts the indexes by direct field writes, so nothing is
		// written to PlayerPrefs.
		for(var i=0; i<scoreList.Count; i++) {
			if (scoreList[i].Type == WeeklyChallengeLobbyCellModel.CellType.Me) {
				_previousPlayerIndex = _playerIndex;
				_playerIndex = i;
				break;
			}
		}
	}

	/// <summary>
	/// Gets the number of buddies passed.
	/// </summary>
	/// <returns>The number of buddies passed.</returns>
	private int GetNumberOfBuddiesPassed() {
		// Positive when the player moved up. It counts every cell between the two positions,
		// milestones and the end goal included.
		return (_previousPlayerIndex - _playerIndex);
	}

	/// <summary>
	/// Copies the sorted.
	/// </summary>
	/// <param name="sortedList">Sorted list.</param>
	private void CopySortedListToDisplayedList(List<WeeklyChallengeLobbyCellModel> sortedList) {
		// Grows the buffer with null entries, which the loop below replaces with new cells.
		if (sortedList.Count > _cells.Count) {
			_cells.Capacity = sortedList.Count;
			var dummyCells = new WeeklyChallengeLobbyCellModel[sortedList.Count - _cells.Count];
			_cells.AddRange(dummyCells);
		}
		var max = sortedList.Count;
		for(var i=0; i<max; i++) {
			if(_cells[i] == null) {
				_cells[i] = new WeeklyChallengeLobbyCellModel();
			}
			_cells[i].AnchorLeft = sortedList[i].AnchorLeft;
			_cells[i].Buddy = sortedList[i].Buddy;
			_cells[i].CaretPosition = sortedList[i].CaretPosition;
			_cells[i].RainbowTile = sortedList[i].RainbowTile;
			_cells[i].IsRainbow = sortedList[i].IsRainbow;
			_cells[i].Rank = sortedList[i].Rank;
			_cells[i].Score = sortedList[i].Score;
			_cells[i].Type = sortedList[i].Type;
			_cells[i].BackgroundTile = sortedList[i].BackgroundTile;
			_cells[i].CellRank = sortedList[i].CellRank;
		}
		// Trims leftover cells, e.g. a 10-cell buffer with 7 sorted entries loses entries 7 to 9.
		_cells.RemoveRange(sortedList.Count, _cells.Count - sortedList.Count);
	}
	
	/// <summary>
	/// Sets the index of the cells to the right index.
	/// </summary>
	private void SetCellIndexes() {
		for(var i=0 ; i<_cells.Count; i++) {
			if (_cells[i] != null) {
				_cells[i].Index = i;
			}
		}
	}

	// Back button has been pressed
	public void NavigateBack()
	{
		// Both triggers are raised before the view pops back to the main menu.
		RaiseTrigger("NavigateBack", null);
		RaiseTrigger("HeaderButton", null);
		CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<Views>().MainMenu);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Trigger Help popup
	/// </summary>
	public void ShowHelp()
	{
		var triggerManager = CommonServiceFactory.GetService<FtueManager>();
		triggerManager.CheckFtue(ScreenTrigger.ViewWeeklyChallenge, true);
	}

	/// <summary>
	/// Show Challenge infos
	/// </summary>
	public void ShowWeeklyChallengeInfos() {
		// Guard flag shared with WeeklyChallengeLobbyCellViewModel: while it is set, further calls
		// do nothing. It is set even when the info service is missing.
		if (!WeeklyChallengeLobbyCellViewModel.MilestonePressed) {
			WeeklyChallengeLobbyCellViewModel.MilestonePressed = true;

			if (CommonServiceFactory.ServiceExists<WeeklyChallengeInfosViewModel>()) {
				CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<WeeklyChallengeInfosViewModel>(), true, true);
			}
		}
	}

	/// <summary>
	/// Opens the me stats.
	/// </summary>
	public void OpenMeStats()
	{
		var viewManager = CommonServiceFactory.GetService<Views>();
		if (viewManager.StatsView != null) {
			// Only opens when Views holds a stats view.
			viewManager.StatsView.SetStatsSettings(false, false, null, null, 0, false, true, -1, 0f);
			CommonServiceFactory.GetService<RootViewStack>().Push(viewManager.StatsView, false, true);
		}
	}

	/// <summary>
	/// Raise event when the slider value has changed
	/// </summary>
	void OnSliderValueChangedInvokeCallback() {
		if (OnSliderValueChangedCallback!=null) {
			// Passes the scroll rect's vertical normalized position, which Unity gives as 0 at the
			// bottom and 1 at the top.
			OnSliderValueChangedCallback(Scrollrect.verticalNormalizedPosition);
		}
	}

	#endregion

	#region Command
	[CommandHandler(Name= "reset_toast_cooldown", Description ="Reset the cooldown of the Passed Buddy Toast")]
	public void ResetToastCooldown() {
		// Backdates the last toast by exactly one cooldown, so the next cooldown check passes.
		_lastBuddyToastDateTime = DateTime.Now.AddMinutes(-1 * _passedBuddyToastCooldown);
	}
	#endregion

	#region Private Methods
	/// <summary>
	/// A lower index means higher in the descending list, so true means the player climbed.
	/// </summary>
	private bool PlayerHasAdvancedRank { get { return (_playerIndex < _previousPlayerIndex); } }
	// ----------------------------------------------------------- //
	private bool CanShowPassedBuddyToast {
		get {
			// Evaluate cooldown
			var timeSpanInMinutes = (int)(DateTime.Now - _lastBuddyToastDateTime).TotalMinutes;
			var canShowToast = timeSpanInMinutes >= _passedBuddyToastCooldown && PlayerHasAdvancedRank;
			
			if (canShowToast) {
				// Set next updated time
				_lastBuddyToastDateTime = DateTime.Now;
			}
			
			return canShowToast;
		}
	}
	#endregion
}
