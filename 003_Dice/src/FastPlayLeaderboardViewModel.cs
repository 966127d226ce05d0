/*
 * Drives the fast play tournament leaderboard screen. On enable, if the fast play manager has
 * current standings, it resets its state and queues two requests: the top five entries of the room
 * and five entries near the signed-in user. Each response callback stores its entries, picks out
 * the signed-in user's entry, updates the flags that decide whether the nearby list is shown,
 * advances a tail index for paging, and then pads the view with placeholder rows. LoadMore and
 * LoadMoreNearby fetch ten more entries each and share one loading flag. Cells report their own
 * rows back so FastPlayViewMyScore can switch the scroll between the user's row and the leader's
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Collections;
using TorneVik.Common;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Networking;

public class FastPlayLeaderboardViewModel : RentaFen.ViewModel
{
	#region Private

	/// <summary>
	/// OnLeaderboardLoaded replaces this reference with the response's list, and
	/// OnLeaderboardMoreLoaded then appends later pages to that list.
	/// </summary>
	private List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> _leaderboardEntries = new List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry>();
	private List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> _nearbyEntries = new List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry>();
	/// <summary>
	/// Placeholder rows. CalcEmptyCells rebuilds them, and a short page adds one more.
	/// </summary>
	private List<EmptyLeaderboardCell> _emptyCells = new List<EmptyLeaderboardCell>();
	
	private FastPlayManager _fastPlayManager;
	/// <summary>
	/// The signed-in user's entry, taken from whichever response contains their id. Cells read it
	/// through DeviceUser to mark their own row.
	/// </summary>
	private TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry _deviceUser;
	
	private FastPlayLeaderboardCellViewModel _deviceUserCell;
	private FastPlayLeaderboardCellViewModel _firstUserCell;
	
	/// <summary>
	/// Count of main entries fetched so far, so the next page starts at tail + 1. For example, a
	/// first page of 5 entries gives a tail of 5, so LoadMore asks for 10 entries starting at 6.
	/// </summary>
	private int _leaderboardTailIndex = 0;
	/// <summary>
	/// The first nearby page adds the rank of its last entry, and later pages add their counts. For
	/// example, nearby ranks 40 to 44 give a tail of 44, so LoadMoreNearby starts at 45.
	/// </summary>
	private int _nearbyTailIndex = 0;
	/// <summary>
	/// Shared by both load-more paths, so only one page request is pending at a time.
	/// </summary>
	private bool _isLoading;
	
	private bool _hasMoreEntries = false;
	private bool _hasMoreNearby;

	/// <summary>
	/// Page size, and also the end test: a page with fewer than 10 entries means there is nothing
	/// more to load.
	/// </summary>
	private const int AmountToLoad = 10;
	private bool _showNearbyUsers = true;
	private bool _viewNearby = true;
	private bool _viewNearbyActive = false;

	private const int TimeToCheck = 60;
	/// <summary>
	/// The number of rows the placeholders fill the view up to.
	/// </summary>
	private const int EmptyCellMaxCount = 6;

	#endregion

	public FastPlayLeaderboardViewModel() {
	}

	public string HeaderTitle {
		get {
			return LocalizationManager.GetString("LeaderboardsHeader", "Leaderboards", "Header for the Leaderboards page");
		}
	}

	/// <summary>
	/// Load entries.
	/// </summary>
	private void LoadEntries() {
		// Only raises change notifications so the bound views re-read the lists and flags. Nothing
		// is fetched here.
		RaisePropertyChanged("LeaderboardEntries", this.LeaderboardEntries);
		RaisePropertyChanged("NearbyEntries", this.NearbyEntries);
		RaisePropertyChanged("HasMoreEntries", HasMoreEntries);
		RaisePropertyChanged("HasMoreNearby", HasMoreNearby);
		RaisePropertyChanged("EmptyCells", EmptyCells);
		RaisePropertyChanged("ViewNearbyActive", ViewNearbyActive);
	}

	/// <summary>
	/// Will return a list of the Leaderboard entries we currently have, 10 at a time
	/// </summary>
	/// <value>The leaderboard entries.</value>
	public IEnumerable<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> LeaderboardEntries { 
		get { 
			return _leaderboardEntries;
		} 
	}

	/// <summary>
	/// Gets the nearby entries.
	/// </summary>
	/// <value>The nearby entries.</value>
	public IEnumerable<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> NearbyEntries {
		get {
			return _nearbyEntries;
		}
	}

	/// <summary>
	/// Gets the empty cells, dependant on how many cells were loaded.
	/// </summary>
	/// <value>The empty cells.</value>
	public IEnumerable<EmptyLeaderboardCell> EmptyCells {
		get {
			return _emptyCells;
		}
	}

	protected override void OnEnable () {
		base.OnEnable();
		if (this._fastPlayManager == null) {
			this._fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
		}
		// Without standings nothing is reset or requested, and the previous state stays on screen.
		if (this._fastPlayManager.CurrentStandings != null) {
			// Clears the lists and tails before the requests go out, so their callbacks start
			// counting from zero.
			ResetLeaderboardValues();
		
			//Send a request for the leaderboard, then for nearby players.
			TorneVik.Client.Services.NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayLeaderboardEntries(this._fastPlayManager.CurrentStandings.RoomId, 1, 5, OnLeaderboardLoaded);
			TorneVik.Client.Services.NetworkService.QueueNetworkRequest(request);

			// ResetLeaderboardValues has just set this flag to true, so the nearby request is
			// always queued here.
			if (_showNearbyUsers) {
				request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayNearbyLeaderboardEntries(this._fastPlayManager.CurrentStandings.RoomId, CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>().User.Id, 5, OnNearbyLoaded);
				TorneVik.Client.Services.NetworkService.QueueNetworkRequest(request);
			}
		}
	}

	/// <summary>
	/// For example, 3 main entries, no more to load and no nearby list give 6 - 3 = 3 placeholders.
	/// With 5 entries, more to load and 5 nearby entries, the result is 6 - 5 - 1 - 5 = -5, so
	/// there are none.
	/// </summary>
	private void CalcEmptyCells() {
		int emptyCellAmount = EmptyCellMaxCount;
		//Get the count for cells that will be displayed.
		if (!_leaderboardEntries.IsNullOrEmpty()) {
			emptyCellAmount -= _leaderboardEntries.Count;
		}
		// Counts the row used by the load-more control.
		if (_hasMoreEntries) {
			emptyCellAmount -= 1;
		}
		if (ShowNearbyUsers && !_nearbyEntries.IsNullOrEmpty()) {
			emptyCellAmount -= _nearbyEntries.Count;
		}

		_emptyCells.Clear();
		if (emptyCellAmount > 0) {
			for (int i = 0; i < emptyCellAmount; i++) {
				_emptyCells.Add(new EmptyLeaderboardCell());
			}
		}
		// Notifies the views after rebuilding, so every response path ends with a refresh.
		LoadEntries();
	}

	public void LoadMore() {	
		if (!_isLoading) {
			_isLoading = true;
			// Asks for the page that follows the entries already held, and OnLeaderboardMoreLoaded
			// clears the flag.
			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayLeaderboardEntries(this._fastPlayManager.CurrentStandings.RoomId, _leaderboardTailIndex + 1, AmountToLoad, OnLeaderboardMoreLoaded);
			NetworkService.QueueNetworkRequest(request);
		}
	}

	public void LoadMoreNearby() {
		if (!_isLoading) {
			_isLoading = true;
			// Uses the same ranked-entries request as LoadMore, but starts after _nearbyTailIndex.
			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFastPlayLeaderboardEntries(this._fastPlayManager.CurrentStandings.RoomId, _nearbyTailIndex + 1, AmountToLoad, OnNearbyMoreLoaded);
			NetworkService.QueueNetworkRequest(request);
		}
	}

	private void OnLoaded() {
		//Register this leaderboard with the common services.
		CommonServiceFactory.Register(this);

		Views views = CommonServiceFactory.GetService<Views>();

		//Update the reference to this leaderboard.
		views.FastPlayLeaderboardView = this;
	}

	/// <summary>
	/// Resets the internal leaderboard state.
	/// </summary>
	private void ResetLeaderboardValues() {
		// Leaves _deviceUser, the empty cells and the stored cell references as they are.
		// CalcEmptyCells rebuilds the placeholders on the next response.
		_leaderboardEntries.Clear();
		_nearbyEntries.Clear();
		
		_showNearbyUsers = true;
		_hasMoreEntries = false;
		_hasMoreNearby = false;

		_leaderboardTailIndex = _nearbyTailIndex = 0;	
		RaisePropertyChanged(null, null);
	}

	public void EnterTournament() {	
		// Starts a new fast play game in the current tier at that tier's entry cost.
		CommonServiceFactory.GetService<FastPlayManager>().CreateFastPlayGame(
			CommonServiceFactory.GetService<FastPlayManager>().CurrentStandings.SitAndGoTier.TierId,
			CommonServiceFactory.GetService<FastPlayManager>().CurrentStandings.SitAndGoTier.EntryCommodityQuantity,
			CommonServiceFactory.GetService<FastPlayManager>().CurrentStandings.SitAndGoTier.EntryCommodityKey,
			TorneVik.Common.StartContext.FastPlayEnterTournament);
	}

	//Has more entries per the leaderboard.
	public bool HasMoreEntries {
		get {
			return _hasMoreEntries;
		}
	}

	//Has more entries per the leaderboard.
	public bool HasMoreNearby {
		get {
			// True only when more nearby pages exist and the nearby list is shown at all.
			return _hasMoreNearby && _showNearbyUsers ? true : false;
		}
	}

	//Retrieve if we have nearby users.
	public bool ShowNearbyUsers {
		get {
			return _showNearbyUsers;
		}
	}

	public bool ViewNearbyActive {
		get {
			return _viewNearbyActive;
		}
	}

	public float ButtonTextAlpha {
		get {
			if (_viewNearbyActive) {
				return .5f;
			}
			return 1f;
		}
	}

	public string TournamentName {
		get {
			if (this._fastPlayManager != null && this._fastPlayManager.CurrentStandings != null && this._fastPlayManager.CurrentStandings.SitAndGoTier != null) {
				return string.Format(LocalizationManager.GetString("FastPlayLeaderboardTierName", "Fast Play: {0}", "Tier name shown on the fast play tournament leaderboard"), this._fastPlayManager.CurrentStandings.SitAndGoTier.TierName);
			}
			return string.Empty;
		}
	}
	
	public string EnterTournamentText {
		get {
			// With no standings or tier there is no text. A positive entry cost is shown as its
			// quantity followed by the commodity sprite.
			if (this._fastPlayManager.CurrentStandings == null || this._fastPlayManager.CurrentStandings.SitAndGoTier == null) return null;
			if (this._fastPlayManager.CurrentStandings.SitAndGoTier.EntryCommodityQuantity > 0) {
				return string.Format(LocalizationManager.GetString("EnterCostText", "Enter Again! {0}{1}", "Display cost to enter tournament early."), this._fastPlayManager.CurrentStandings.SitAndGoTier.EntryCommodityQuantity, CommodityStringHelper.GetSprite(this._fastPlayManager.CurrentStandings.SitAndGoTier.EntryCommodityKey));
			} else {
				return LocalizationManager.GetString("EnterText", "Enter", "Enter String to be used anywhere with enter text.");
			}
		}
	}

	//Called when this leaderboard is active, assign the deviceUserCell reference, so the view can view the deviceUser.
	public void SetFastPlayDeviceUserCell(FastPlayLeaderboardCellViewModel userCell) {
		// Called by the cell through SendMessageUpwards when its entry's user id matches
		// DeviceUser.
		this._deviceUserCell = userCell;
	}

	//Called when this leaderboard is active, assign the firstUserCell reference, so the view can view the first user.
	public void SetFastPlayFirstUserCell(FastPlayLeaderboardCellViewModel userCell) {
		// Called by the cell whose entry has rank 1.
		this._firstUserCell = userCell;
	}
	
	//Get the leaderboard entry for the user, regardless if they have the highest score or not.
	public TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry DeviceUser {
		get {
			return _deviceUser;
		}
	}

	//Scroll to either the device user, or the first user
	public void FastPlayViewMyScore() {
		// Toggles the target: the first call scrolls to the user's row, the next one scrolls to
		// the leader's row. The flag flips only when the target cell exists, so the button text
		// stays the same otherwise.
		if (_viewNearby) {
			if (_deviceUserCell != null) {
				_viewNearby = false;
				_deviceUserCell.BeginScrollTo();
				RaisePropertyChanged("ViewMyScoreText", ViewMyScoreText);
			}
		} else {
			if (_firstUserCell != null) {
				_viewNearby = true;
				_firstUserCell.BeginScrollTo();
				RaisePropertyChanged("ViewMyScoreText", ViewMyScoreText);
			}
		}
	}


	public string ViewMyScoreText {
		get {
			if (_viewNearby) {
				return LocalizationManager.GetString("FastPlayLeaderboardsViewMyScoreButton", "View My Score", "Displayed on the button when the button will scroll to the playes cell.");
			} else {
				return LocalizationManager.GetString("FastPlayLeaderboardsViewLeadersButton", "View Leaders", "Displayed on the button when the button will scroll to the leaders.");
			}
		}
	}

	private void OnLeaderboardLoaded(TorneVik.Common.Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> response) {
		if (response.Error == null && response.Data != null) {
			// Handles the first page, which asked for 5 entries starting at rank 1.
			_leaderboardEntries = response.Data.Leaderboard;
			foreach (var entry in _leaderboardEntries) {
				// Matches on the standings' user id, while the other callbacks match on the
				// UserService user's id.
				if (entry.UserId == _fastPlayManager.CurrentStandings.UserId) {
					_deviceUser = entry;
					// The user already appears in the top entries, so the nearby list and its
					// button are hidden.
					_viewNearbyActive = false; //The user is in the leaderboard, so for ui, don't show the nearby button
					_showNearbyUsers = false; //Don't show the nearby users.
					RaisePropertyChanged("ShowNearbyUsers", ShowNearbyUsers);
					RaisePropertyChanged("ViewNearbyActive", ViewNearbyActive);
					RaisePropertyChanged("HasMoreNearby", HasMoreNearby);
					RaisePropertyChanged("ButtonTextAlpha", ButtonTextAlpha);
				}
			}
			// Set after any successful first page, whatever its size. Only a short or failed later
			// page clears it.
			_hasMoreEntries = true;

			_leaderboardTailIndex += response.Data.Leaderboard.Count;
			CalcEmptyCells();
		} else {
			// Placeholders are still computed on failure, so the view shows empty rows.
			CalcEmptyCells();
		}
	}

	private void OnNearbyLoaded(TorneVik.Common.Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> response) {
		if (response.Error == null && response.Data != null && response.Data.Leaderboard != null) {
			_nearbyEntries = response.Data.Leaderboard;

			foreach (var entry in _nearbyEntries) {
				if (entry.UserId == CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>().User.Id) {
					_deviceUser = entry;
					// Copies _showNearbyUsers, so it stays false if the top-entries response was
					// handled first and found the user.
					_viewNearbyActive = _showNearbyUsers; //Since we have nearbyusers, that means we aren't in the tournament.
				}
			}

			_hasMoreNearby = true; //Show more nearby players.
			if (_nearbyEntries.Count > 0) {
				// Adds a rank, not a count, so paging continues after the last nearby rank
				// received.
				_nearbyTailIndex += (int)_nearbyEntries[_nearbyEntries.Count - 1].Rank;
			}
			CalcEmptyCells();
		} else {
			CalcEmptyCells();
		}
	}

	private void OnLeaderboardMoreLoaded(TorneVik.Common.Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> response) {
		// Cleared before the response is checked, so a failed page does not block later requests.
		_isLoading = false;
		if (response.Error == null && response.Data != null && response.Data.Leaderboard != null) {
			_leaderboardTailIndex += response.Data.Leaderboard.Count;

			//If we haven't gotten enough leaderboard entries, that means there aren't more to load.
			if (response.Data.Leaderboard.Count < AmountToLoad) {
				_hasMoreEntries = false;
				_emptyCells.Add(new EmptyLeaderboardCell());
			} 

			foreach (var entry in response.Data.Leaderboard) {
				if (entry.UserId == CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>().User.Id) {
					_deviceUser = entry;
					_showNearbyUsers = false; //Don't show nearby users, they are in the leaderboard.
					// Once the user appears in the main list, the nearby rows are dropped and
					// hidden.
					_nearbyEntries.Clear();
					RaisePropertyChanged("ShowNearbyUsers", ShowNearbyUsers);
					RaisePropertyChanged("HasMoreNearby", HasMoreNearby);
				}
			}
			_leaderboardEntries.AddRange(response.Data.Leaderboard);
			LoadEntries();
		} else {
			// A failed page stops further paging of the main list.
			_hasMoreEntries = false;
			RaisePropertyChanged("HasMoreEntries", HasMoreEntries);
		}
	}

	private void OnNearbyMoreLoaded(TorneVik.Common.Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> response) {
		// There is no failure branch here, so after an error _hasMoreNearby keeps its value and
		// the user can request again.
		_isLoading = false;
		if (response.Error == null && response.Data != null) {
			_nearbyTailIndex += response.Data.Leaderboard.Count;

			//If we haven't gotten enough leaderboard entries, that means there aren't more to load.
			if (response.Data.Leaderboard.Count < AmountToLoad) {
				_hasMoreNearby = false;
				_emptyCells.Add(new EmptyLeaderboardCell());
			} 

			foreach (var entry in response.Data.Leaderboard) {
				if (entry.UserId == CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>().User.Id) {
					_deviceUser = entry;
				}
			}

			// Appends after the device-user scan, and LoadEntries then notifies the views without
			// rebuilding the placeholders.
			_nearbyEntries.AddRange(response.Data.Leaderboard);
			LoadEntries();
		}
	}
}
