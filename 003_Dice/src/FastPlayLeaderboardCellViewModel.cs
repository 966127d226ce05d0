using UnityEngine;
using System.Text;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;

/// <summary>
/// Each cell holds data for one player
/// </summary>
public class FastPlayLeaderboardCellViewModel : RentaFen.ViewModel
{
	#region Private
	
	/// <summary>
	/// The leaderboard entry for this cell.
	/// </summary>
	private TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry _leaderboardEntry;

	private TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry _deviceUser;
	private AvatarViewModel _avatar;
	private bool _isSearching;
	private bool _isDeviceUser;
	private RentaFen.ScrollToMeOnCall _scrollingComponent;
	private Color _badgeTitleColor = Color.black;
	private bool _showRank = true;

	#endregion


	public FastPlayLeaderboardCellViewModel()
	{
	}

	protected override void Start() {
		base.Start();
		// These two texts are re-raised when the version changes because they use presence or
		// localized strings.
		this.RegisterVersionChangeHandler(versionEvent => {
			RaisePropertyChanged("ScoreText", this.ScoreText);
			RaisePropertyChanged("UserNameText", this.UserNameText);
		});
	}

	public override void SetData(object data)
	{
		_leaderboardEntry = data as TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry;
		// DeviceUser is read when the cell is bound. If the leaderboard response has not set it
		// yet, no device-user or rank-1 registration happens for this cell.
		_deviceUser = CommonServiceFactory.GetService<FastPlayLeaderboardViewModel>().DeviceUser;
		_isDeviceUser = false;
		if (_leaderboardEntry != null && _deviceUser != null) {
			//If the cell is this users, set the leaderboard view to reference this cell as somewhere to scroll to.
			if (_leaderboardEntry.UserId == _deviceUser.UserId) {
				_isDeviceUser = true;
				RaisePropertyChanged("IsDeviceUser", IsDeviceUser);
				// DontRequireReceiver means nothing fails when no ancestor handles the message.
				// The leaderboard view model receives it when it sits above the cell.
				this.SendMessageUpwards("SetFastPlayDeviceUserCell",this, SendMessageOptions.DontRequireReceiver);
			}
			//If the cell is the first user, set the leaderboard view to reference this cell as somewhere to scroll to.
			if (_leaderboardEntry.Rank == 1) {
				this.SendMessageUpwards("SetFastPlayFirstUserCell",this, SendMessageOptions.DontRequireReceiver);
			}
		}
		//Set the avatar.
		if (_avatar = this.GetComponentInChildren<AvatarViewModel>()) {
			if (_avatar.gameObject.activeSelf && _leaderboardEntry != null) {
				_avatar.SetPlayer(_leaderboardEntry.Player.UserInfoToPlayerDto());
			}
		}
		// A null property name refreshes every binding on this cell.
		RaisePropertyChanged(null, null);	
	}
	
	public bool IsUserPlayable {
		get {
			// Only another player within five ranks either way of the device user can be
			// challenged. For example, device rank 12 allows ranks 7 to 17. Both entries must be
			// set.
			return _leaderboardEntry != null && _deviceUser != null && !_isDeviceUser && _leaderboardEntry.Rank <= _deviceUser.Rank + 5 &&
				_leaderboardEntry.Rank >= _deviceUser.Rank - 5;
		}
	}

	//When we don't have a rank, to be shown. This will be used to hide elements with the rank.
	public bool ShowRank {
		get {
			return _showRank;
		}
	}

	public bool IsDeviceUser {
		get {
			return _isDeviceUser;
		}
	}

	//Create a PvP game for this user.
	public void CreatePVPGame() {
		// _isSearching blocks repeated taps until the create-game callback runs. The callback
		// clears it on both error and success.
		if (!_isSearching) {
			_isSearching = true;
			if (_leaderboardEntry != null) {
				CommonServiceFactory.GetService<GamesManager>().CreateGame(_leaderboardEntry.Player.Name, (err, newGame) => {
					_isSearching = false;
					if (newGame != null) {
						CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView => {
							gameboardView.Game = newGame;
							gameboardView.Show();
						});
					}
				}, StartContext.LeaderboardSearch);
			}
		}
	}

	//Return the rank as text to display, this will be hidden if the value is false.
	public string RankText {
		get {
			if (this._leaderboardEntry != null && this._leaderboardEntry.Rank < 100) {
				return this._leaderboardEntry.Rank.ToString("n0");
			}
			// Ranks of 100 or more, or a missing entry, hide the rank column. Nothing in this
			// class sets _showRank back to true.
			_showRank = false;
			RaisePropertyChanged("ShowRank", ShowRank);
			return string.Empty;
		}
	}

	//Open the stats for the user.
	public void OpenStats() {
		if (!CommonServiceFactory.GetService<RootViewStack>().Current.IsTransitioning) {
			ServiceUtility.WaitForService<StatsHeaderViewModel>(statsView => {
				this.RaiseTrigger("HeaderButton");
				statsView.SetStatsSettings(false, false, _leaderboardEntry.Player.UserInfoToPlayerDto());
				CommonServiceFactory.GetService<RootViewStack>().Push(statsView, false, true);
			});
		}
	}

	//Return the username as text to display. If we haven't recieved a rank from the server yet, return "Loading".
	public string UserNameText {
		get {
			if (this._leaderboardEntry != null && this._leaderboardEntry.Player != null) {
				if (this._leaderboardEntry.Rank < 100) {
					string prefix = _isDeviceUser ? string.Empty : this._leaderboardEntry.Player.GetPresenceString();
					return prefix + this._leaderboardEntry.Player.Name;
				}
				// From rank 100 the name column shows the rank, and ScoreText carries the name.
				// For example, rank 1234 shows "1,234" here.
				return this._leaderboardEntry.Rank.ToString("n0");
			}
			return LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...", "Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
		}
	}

	//Return the score as text to display.
	public string ScoreText {
		get {
			if (this._leaderboardEntry != null) {
				if (this._leaderboardEntry.Rank < 100) {
					return this._leaderboardEntry.Score.ToString("n0");
				} else {
					string prefix = _isDeviceUser ? string.Empty : this._leaderboardEntry.Player.GetPresenceString();
					// For the same row this gives something like "Name 5,000". "n0" groups digits
					// by the current culture.
					return prefix + this._leaderboardEntry.Player.Name + " " + this._leaderboardEntry.Score.ToString("n0");
				}
			}
			return null;
		}
	}

	public void BeginScrollTo() {
		// ScrollToMeOnCall is added on first use and reused afterwards. Anchor top scrolls the
		// cell to the top of the view.
		_scrollingComponent = gameObject.GetComponent<RentaFen.ScrollToMeOnCall>();
		if (_scrollingComponent == null) {
			_scrollingComponent = gameObject.AddComponent<RentaFen.ScrollToMeOnCall>();
		}
		if (_scrollingComponent != null) {
			_scrollingComponent.SetAnchorTop(true);
			_scrollingComponent.BeginScroll();
		}
	}

	public Color BadgeTitleColor {
		get {
			return _badgeTitleColor;
		}
	}
}
