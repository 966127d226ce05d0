/*
 * Holds the data bound to a leaderboard screen with two tabs. The global tab shows top rows plus
 * an optional slice of rows near the signed-in user, and the buddies tab shows Facebook friends.
 * When enabled after StatsManager reports the menu was opened, it clears all state and queues up
 * to three network requests. Each response stores its rows, picks out the user's own row as
 * DeviceUser, and calls CalcEmptyCells, which pads the lists with filler cells and ends in
 * LoadEntries to raise change notifications. LoadMoreGlobal and LoadMoreNearby page further rows
 * and do nothing while the shared _isLoading flag is set.
 */
using RentaFen;
using Dice.Client.Modules.Localization;
using TorneVik.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Networking;
using TorneVik.Client;
using TorneVik.Client.Services;

public class StatsLeaderboardViewModel : ViewModel
{
	/// <summary>
	/// Page size for LoadMoreGlobal and LoadMoreNearby; a page returning fewer rows than this is
	/// taken as the end of that list.
	/// </summary>
	private const int AmountToLoad = 20;
	// Amount of rows to display.
	private const int TimeToCheck = 60;

	/// <summary>
	/// Rows each list area is padded to; CalcEmptyCells fills whatever the real rows leave free
	/// with EmptyLeaderboardCell fillers.
	/// </summary>
	private const int EmptyCellMaxCount = 7;

	private StatsManager _statsManager;
	/// <summary>
	/// Initial loads replace these lists with the response's own list; the LoadMore methods append
	/// pages to them.
	/// </summary>
	private List<LeaderboardUserInfoEntry> _globalEntries = new List<LeaderboardUserInfoEntry>();
	private List<LeaderboardUserInfoEntry> _buddiesEntries = new List<LeaderboardUserInfoEntry>();
	private List<LeaderboardUserInfoEntry> _nearbyEntries = new List<LeaderboardUserInfoEntry>();
	private List<EmptyLeaderboardCell> _emptyGlobalCells = new List<EmptyLeaderboardCell>();
	private List<EmptyLeaderboardCell> _emptyBuddyCells = new List<EmptyLeaderboardCell>();
	/// <summary>
	/// Last row seen in a global or nearby response whose UserId equals the signed-in user's id;
	/// null until such a row arrives.
	/// </summary>
	private LeaderboardUserInfoEntry _deviceUser;
	private bool _hasMoreGlobal;
	private bool _hasMoreNearby;
	/// <summary>
	/// Count of global rows loaded; LoadMoreGlobal asks from this plus one. Example: the first
	/// request returns 5 rows, so the tail is 5 and the next page asks for 20 rows from 6.
	/// </summary>
	private int _globalTailIndex;
	/// <summary>
	/// Seeded from the rank of the last nearby row, then grown by each nearby page's row count.
	/// </summary>
	private int _nearbyTailIndex;
	private bool _isGlobalList = true;
	// Default displays global list
	private bool _isLoading;
	/// <summary>
	/// Cleared once the user's own row turns up in a global page; after that nearby rows are
	/// neither counted for fillers nor offered for paging.
	/// </summary>
	private bool _showNearbyUsers = true;
	/// <summary>
	/// Active and inactive tab text colors; GlobalListTextColor and BuddyListTextColor swap them
	/// according to IsGlobalList.
	/// </summary>
	private Color32 _activeListTextColor = new Color32(46, 101, 138, 255);
	private Color32 _inactiveListTextColor = new Color32(240, 231, 231, 255);

	public string HeaderTitle
	{
		get { return LocalizationManager.GetString("LeaderboardsHeader", "Leaderboards", "Header for the Leaderboards page"); }
	}

	#region ViewModel methods

	void Awake()
	{
		// A Facebook connection discards and refetches the buddies list.
		DomainEvents.RegisterDomainEventHandler<FacebookConnectedEvent>(evt => { ReloadBuddies(); });
	}

	/// <summary>
	/// Raises notifications only for the lists of the selected tab, but always for the paging flags
	/// and filler lists; the tab toggles call it so a newly selected list is pushed to the
	/// bindings.
	/// </summary>
	private void LoadEntries()
	{
		if (IsGlobalList)
		{
			RaisePropertyChanged("GlobalEntries", GlobalEntries);
			RaisePropertyChanged("NearbyEntries", NearbyEntries);
		}
		else
		{
			RaisePropertyChanged("BuddiesEntries", BuddiesEntries);
		}

		RaisePropertyChanged("HasMoreGlobal", HasMoreGlobal);
		RaisePropertyChanged("HasMoreNearby", HasMoreNearby);
		RaisePropertyChanged("EmptyGlobalCells", EmptyGlobalCells);
		RaisePropertyChanged("EmptyBuddyCells", EmptyBuddyCells);
	}

	public IEnumerable<LeaderboardUserInfoEntry> GlobalEntries
	{
		get { return _globalEntries.AsEnumerable(); }
	}

	public IEnumerable<LeaderboardUserInfoEntry> NearbyEntries
	{
		get { return _nearbyEntries; }
	}

	public IEnumerable<LeaderboardUserInfoEntry> BuddiesEntries
	{
		get { return _buddiesEntries.AsEnumerable(); }
	}

	public IEnumerable<EmptyLeaderboardCell> EmptyGlobalCells
	{
		get { return _emptyGlobalCells; }
	}

	public IEnumerable<EmptyLeaderboardCell> EmptyBuddyCells
	{
		get { return _emptyBuddyCells; }
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// StatsManager is resolved on the first enable and kept afterwards.
		if (_statsManager == null)
		{
			_statsManager = CommonServiceFactory.GetService<StatsManager>();
		}
		//Prevents calling the entries on a frame before the begin (render)
		if (_statsManager.HasOpenedLeaderboardsMenu || (_statsManager.HasOpenedLeaderboardsMenu && _globalEntries.IsNullOrEmpty()))
		{
			// Clears earlier lists and tail indexes before requesting, so rows from a previous
			// opening cannot mix with the new responses.
			ResetLeaderboardValues();
			var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
				.GetAwardsLeaderboardEntries(LeaderboardLoadBehavior.SeedTailMoreHead, 1, 5,
					response =>
					{
						if (response.Error == null && response.Data != null && response.Data.Leaderboard != null)
						{
							_globalEntries = response.Data.Leaderboard;

							foreach (var user in _globalEntries)
							{
								if (user.UserId == CommonServiceFactory.GetService<UserService>().User.Id)
								{
									_deviceUser = user;
								}
							}

							// Any successful first load assumes more rows exist; only a short page
							// in LoadMoreGlobal clears this.
							_hasMoreGlobal = true;
							_globalTailIndex += response.Data.Leaderboard.Count;
							CalcEmptyCells();
						}
						else
						{
							// Failures still recalculate fillers, which also raises the
							// notifications so the view shows padded lists.
							CalcEmptyCells();
						}
					});
			NetworkService.QueueNetworkRequest(request);
			if (_showNearbyUsers)
			{
				// Requests 5 rows around the signed-in user's id.
				request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
				.GetAwardsNearbyLeaderboardEntries(LeaderboardLoadBehavior.SeedHeadMoreTail, CommonServiceFactory.GetService<UserService>().User.Id, 5,
					response =>
					{
						if (response.Error == null && response.Data != null && response.Data.Leaderboard != null)
						{
							_nearbyEntries = response.Data.Leaderboard;
							foreach (var user in _nearbyEntries)
							{
								if (user.UserId == CommonServiceFactory.GetService<UserService>().User.Id)
								{
									_deviceUser = user;
								}
							}

							_hasMoreNearby = true;
							if (_nearbyEntries.Count > 0)
							{
								// Example: from the reset value 0, a last nearby row of rank 42
								// makes the tail 42, so LoadMoreNearby asks from 43.
								_nearbyTailIndex += (int) _nearbyEntries[_nearbyEntries.Count - 1].Rank;
							}
							CalcEmptyCells();
						}
						else
						{
							CalcEmptyCells();
						}
					});
				NetworkService.QueueNetworkRequest(request);
			}
			// Buddies are only requested while Facebook is connected; otherwise the buddies list
			// stays empty from the reset.
			if (CommonServiceFactory.GetService<FacebookManager>().IsConnected)
			{
				request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
					.GetAwardsBuddiesLeaderboardEntries(LeaderboardLoadBehavior.SeedHeadMoreTail,
						response =>
						{
							if (response.Error == null && response.Data != null)
							{
								_buddiesEntries = response.Data.Leaderboard;
								CalcEmptyCells();
							}
							else
							{
								CalcEmptyCells();
							}
						});
				NetworkService.QueueNetworkRequest(request);
			}
		}
	}

	private void ReloadBuddies()
	{
		// Cleared even when no request follows.
		_buddiesEntries.Clear();
		if (_statsManager.HasOpenedLeaderboardsMenu && CommonServiceFactory.GetService<FacebookManager>().IsConnected)
		{
			// Sharing this flag also makes LoadMoreGlobal and LoadMoreNearby ignore taps until the
			// buddies response arrives.
			_isLoading = true;
			var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
				.GetAwardsBuddiesLeaderboardEntries(LeaderboardLoadBehavior.SeedHeadMoreTail,
					response =>
					{
						_isLoading = false;
						if (response.Error == null && response.Data != null)
						{
							_buddiesEntries = response.Data.Leaderboard;
							CalcEmptyCells();
						}
						else
						{
							CalcEmptyCells();
						}
					});
			NetworkService.QueueNetworkRequest(request);
		}
	}

	/// <summary>
	/// Example for the global tab: 2 global rows, _hasMoreGlobal set and 3 shown nearby rows give 7
	/// - 2 - 1 - 3 = 1 filler; a count of zero or below adds none.
	/// </summary>
	private void CalcEmptyCells()
	{
		int globalEmptyCount = EmptyCellMaxCount;
		if (!_globalEntries.IsNullOrEmpty())
		{
			globalEmptyCount -= _globalEntries.Count;
		}
		// While more global rows exist, one slot is reserved.
		if (_hasMoreGlobal)
		{
			globalEmptyCount--;
		}
		// Nearby rows take slots only while they are shown.
		if (ShowNearbyUsers)
		{
			if (!_nearbyEntries.IsNullOrEmpty())
			{
				globalEmptyCount -= _nearbyEntries.Count;
			}
		}
		_emptyGlobalCells.Clear();
		if (globalEmptyCount > 0)
		{
			for (int i = 0; i < globalEmptyCount; i++)
			{
				_emptyGlobalCells.Add(new EmptyLeaderboardCell());
			}
		}
		int buddyEmptyCount = EmptyCellMaxCount;
		if (!_buddiesEntries.IsNullOrEmpty())
		{
			buddyEmptyCount -= _buddiesEntries.Count;
		}
		_emptyBuddyCells.Clear();
		if (buddyEmptyCount > 0)
		{
			for (int i = 0; i < buddyEmptyCount; i++)
			{
				_emptyBuddyCells.Add(new EmptyLeaderboardCell());
			}
		}
		// Every response path ends here, so notifications are raised whether the request succeeded
		// or failed.
		LoadEntries();
	}
	#endregion

	#region LoadMore methods
	private void ResetLeaderboardValues()
	{
		_globalEntries.Clear();
		_nearbyEntries.Clear();
		_buddiesEntries.Clear();
		// Restores the defaults: nearby rows shown, no further pages, global tab selected.
		_showNearbyUsers = true;
		_hasMoreGlobal = false;
		_hasMoreNearby = false;
		_globalTailIndex = _nearbyTailIndex = 0;
		_isGlobalList = true;
		RaisePropertyChanged(null, null); //resets all bindings
	}

	#endregion

	#region UI methods

	/// <summary>
	/// Makes this instance reachable through CommonServiceFactory and the Views service.
	/// </summary>
	void OnLoaded()
	{
		CommonServiceFactory.Register(this);
		CommonServiceFactory.GetService<Views>().StatsLeaderboardView = this;
	}

	public Color32 GlobalListTextColor
	{
		get { return IsGlobalList ? _activeListTextColor : _inactiveListTextColor; }
	}

	public Color32 BuddyListTextColor
	{
		get { return IsGlobalList ? _inactiveListTextColor : _activeListTextColor; }
	}

	/// <summary>
	/// Fires the button trigger, updates IsGlobalList and both tab colors, then pushes the selected
	/// tab's lists.
	/// </summary>
	public void ToggleGlobalList()
	{
		RaiseTrigger("ListSelectButton");
		_isGlobalList = true;
		RaisePropertyChanged("IsGlobalList", IsGlobalList);
		RaisePropertyChanged("GlobalListTextColor", GlobalListTextColor);
		RaisePropertyChanged("BuddyListTextColor", BuddyListTextColor);
		LoadEntries();
	}

	public void ToggleBuddyList()
	{
		RaiseTrigger("ListSelectButton");
		_isGlobalList = false;
		RaisePropertyChanged("IsGlobalList", IsGlobalList);
		RaisePropertyChanged("GlobalListTextColor", GlobalListTextColor);
		RaisePropertyChanged("BuddyListTextColor", BuddyListTextColor);
		LoadEntries();
	}

	public void LoadMoreGlobal()
	{
		if (!_isLoading)
		{
			_isLoading = true;
			// Requests the next AmountToLoad rows after the last loaded global row.
			var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
				.GetAwardsLeaderboardEntries(LeaderboardLoadBehavior.SeedHeadMoreTail, _globalTailIndex + 1, AmountToLoad,
					response =>
					{
						_isLoading = false;
						if (response.Error == null && response.Data != null)
						{
							// An empty page arrives as no list, since protobuf writes no entries for it.
							response.Data.Leaderboard = response.Data.Leaderboard ?? new List<LeaderboardUserInfoEntry>();
							_globalTailIndex += response.Data.Leaderboard.Count;
							// A short page stops global paging and adds one filler, matching the
							// slot CalcEmptyCells reserved while more rows existed.
							if (response.Data.Leaderboard.Count < AmountToLoad)
							{
								_hasMoreGlobal = false;
								_emptyGlobalCells.Add(new EmptyLeaderboardCell());
							}
							foreach (var user in response.Data.Leaderboard)
							{
								if (user.UserId == CommonServiceFactory.GetService<UserService>().User.Id)
								{
									_deviceUser = user;
									// Finding the user in the global list hides nearby rows;
									// HasMoreNearby then reads false too.
									_showNearbyUsers = false;
									RaisePropertyChanged("ShowNearbyUsers", ShowNearbyUsers);
									RaisePropertyChanged("HasMoreNearby", HasMoreNearby);
								}
							}
							_globalEntries.AddRange(response.Data.Leaderboard);
							LoadEntries();
						}
					});
			NetworkService.QueueNetworkRequest(request);
		}
	}

	/// <summary>
	/// Pages the nearby list from _nearbyTailIndex plus one; a short page stops nearby paging and
	/// adds a filler to the global tab's list, where nearby rows appear.
	/// </summary>
	public void LoadMoreNearby()
	{
		// Ignores taps while any load is pending, as LoadMoreGlobal does.
		if (_isLoading)
		{
			return;
		}
		_isLoading = true;
		var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
			.GetAwardsLeaderboardEntries(LeaderboardLoadBehavior.SeedHeadMoreTail, _nearbyTailIndex + 1, AmountToLoad,
				response =>
				{
					_isLoading = false;
					if (response.Error == null && response.Data != null)
					{
						response.Data.Leaderboard = response.Data.Leaderboard ?? new List<LeaderboardUserInfoEntry>();
						_nearbyTailIndex += response.Data.Leaderboard.Count;
						if (response.Data.Leaderboard.Count < AmountToLoad)
						{
							_hasMoreNearby = false;
							_emptyGlobalCells.Add(new EmptyLeaderboardCell());
						}
						foreach (var user in response.Data.Leaderboard)
						{
							if (user.UserId == CommonServiceFactory.GetService<UserService>().User.Id)
							{
								_deviceUser = user;
							}
						}
						_nearbyEntries.AddRange(response.Data.Leaderboard);
						LoadEntries();
					}
				});
		NetworkService.QueueNetworkRequest(request);
	}

	public bool IsGlobalList
	{
		get { return _isGlobalList; }
	}

	public bool HasMoreGlobal
	{
		get { return _hasMoreGlobal; }
	}

	public bool HasMoreNearby
	{
		// False whenever nearby rows are hidden, even if more pages exist.
		get { return _hasMoreNearby && _showNearbyUsers; }
	}

	public bool ShowNearbyUsers
	{
		get { return _showNearbyUsers; }
	}

	public LeaderboardUserInfoEntry DeviceUser
	{
		get { return _deviceUser; }
	}

	#endregion
} // Class : StatsLeaderboardViewModel
