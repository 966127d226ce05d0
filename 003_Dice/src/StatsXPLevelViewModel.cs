/*
 * Supplies the stats screen's level panel: player name, XP figures, progress toward the next level
 * and the level badge, plus buttons that open the leaderboard and awards views. Each enable starts
 * Setup. Setup waits until services are initialized and the player is ready, then until vanity
 * items have loaded, then until AwardsManager has user progress, and only then raises a change so
 * bindings read real values. Until that happens, the getters return empty text, zero or the level
 * 1 badge.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.Collections;
using RentaFen;

public class StatsXPLevelViewModel : ViewModel
{
	private UserService _userService;
	// whether the view model has been loaded yet
	public bool IsLoaded { get { return _awardsManager != null && _awardsManager.AwardsPopulated; } }

	private UserAchievementsV4Dto _userProgress;

	private AwardsManager _awardsManager;

	protected override void OnEnable()
	{
		base.OnEnable();
		StartCoroutine(Setup());
	}

	private IEnumerator Setup()
	{
		_userService = CommonServiceFactory.GetService<UserService>();
		var authManager = CommonServiceFactory.GetService<AuthenticationManager>();

		// Each wait in this coroutine polls once per frame, and they run strictly in this order.
		yield return new WaitWhile(() =>
		{
			return !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay;
		});

		var vanItemManager = CommonServiceFactory.GetService<VanityItemManager>();
		bool levelVanityItemDataLoaded = vanItemManager.HasFinishedLoadingItems;
		while (!levelVanityItemDataLoaded)
		{
			levelVanityItemDataLoaded = vanItemManager.HasFinishedLoadingItems;
			yield return null;
		}

		_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
		_userProgress = _awardsManager.UserProgress;

		// The first read may already succeed. Otherwise this polls every frame, so the change
		// notification below fires only with non-null progress.
		while (_userProgress == null)
		{
			yield return null;
			_userProgress = _awardsManager.UserProgress;
		}

		//Update the view with achievement progress
		RaisePropertyChanged();

		//Wait for the vanity items to load
		while (!vanItemManager.HasSetEquippedVanityItems)
		{
			yield return null;
		}
	}

	public string PlayerName {
		get { return _userService == null ? string.Empty : _userService.User.Name; }
	}

	/// <summary>
	/// The Total XP Earned this Level 
	/// </summary>
	public int TotalXPEarnedThisLevel {
		get { return _userProgress == null ? 0 : _userProgress.StarsInInventory; }
	}

	/// <summary>
	/// Displays name and current XP
	/// </summary>
	public string PlayerInformation {
		// Fills the localized template with the name and XP. For a player named X with 1200 stars,
		// the default text gives "X | 1200 XP".
		get { return string.Format(LocalizationManager.GetString("AchievementsPlayerInformation", "{0} | {1} XP", "Player name and current xp displayed on achievements view"), PlayerName, TotalXPEarnedThisLevel); }
	}
		
	/// <summary>
	/// The total XP needed to level up
	/// </summary>
	public int TotalXPToNextLevel {
		get { return _awardsManager == null || _awardsManager.NextLevel == null ? 0 : _awardsManager.NextLevel.MetricQuantity; }	
	}

	public string XPToNextLevelInfo {
		get {
			// The needed XP uses thousands separators, and the level shown is the current level
			// plus one. At level 4 with 1500 needed, the default text reads "1,500 XP needed to
			// reach level 5".
			return _awardsManager == null ? string.Empty : string.Format(LocalizationManager.GetString("StatsViewXPToNextLevelInfo", "<color=#008000ff>{0} XP</color> <color=#0679A5FF>needed to reach level {1}</color>", "Text displayed in the stats view to indicate the players XP needed till the next level"), CurrentXPToNextLevel.ToString("n0"), _awardsManager.Level + 1);
		}
	}

	/// <summary>
	/// Amount of XP needed to reach the next level
	/// </summary>
	public int CurrentXPToNextLevel {
		// Remaining XP is the target minus progress, with progress truncated to int. A target of
		// 1000 and progress of 250.6 give 750.
		get { return _awardsManager == null || _awardsManager.NextLevel == null ? 0 : _awardsManager.NextLevel.MetricQuantity - (int)_awardsManager.NextLevel.MetricProgress; }
	}

	/// <summary>
	/// Returns a number between 0 and 1 that's the proportion of current XP earned this level and the total amount required
	/// for the next level.
	/// </summary>
	public float ProgressPercentage {
		get {
			// TotalXPToNextLevel is zero when NextLevel is null, so this check also prevents a
			// null NextLevel from being read and prevents division by zero. Progress 250 of 1000
			// gives 0.25.
			if (_awardsManager != null && TotalXPToNextLevel != 0)
			{
				return ((float)_awardsManager.NextLevel.MetricProgress / TotalXPToNextLevel);
			}
			return 0f; 
		}
		set {}
	}

	public int StarsInInventory {
		get { return _userProgress == null ? 0 : _userProgress.StarsInInventory; }
	}

	public Sprite RankBadge {
		get {
			var staticImages = CommonServiceFactory.GetService<StaticImages>();
			// Until Setup assigns the awards manager, the level 1 badge is shown.
			return _awardsManager == null ? staticImages.LevelBadgeImageSprite(1) : staticImages.LevelBadgeImageSprite(_awardsManager.Level);
		}
	}

	public void OpenLeaderboard()
	{
		RaiseTrigger("StatsButton");
		CommonServiceFactory.GetService<StatsManager>().HasOpenedLeaderboardsMenu = true;
		CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().StatsLeaderboardView, false, true);
	}

	public void OpenAchievements()
	{
		CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().AwardsView, false, true);
	}

	/// <summary>
	/// Lets a caller replace the progress that Setup read. Setting it raises no change
	/// notification.
	/// </summary>
	public UserAchievementsV4Dto UserProgress {
		set { _userProgress = value; }
	}

	public string PlayerXP {
		get { 
			// Reads AwardsManager directly from the service factory, so it does not depend on
			// Setup having run. It returns null, not empty text, when there is no progress.
			var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			var amount = awardsManager.UserProgress;
			return amount == null ? null : amount.StarsInInventory.ToString("n0"); }
	}
}
