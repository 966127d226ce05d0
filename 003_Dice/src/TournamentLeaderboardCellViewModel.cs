/*
 * Backs one row of the tournament leaderboard. SetData takes the row's entry and copies
 * DeviceUser, HasPlayed and IsGlobalList state from the TournamentLeaderboardViewModel service;
 * the user's own row on the global tab reports itself upward with SetDeviceUserCell and returns at
 * once, while other rows, after a rank-1 row reports SetFirstUserCell, clear their sprites and
 * reload them. LoadImages fetches the profile picture, vanity frame and level badge, raising a
 * property change as each arrives. The text getters lay out ranks below 100 differently from
 * higher ones, IsUserPlayable decides whether the challenge button shows, and CreatePVPGame and
 * InviteToTournament act on the row's player.
 */
using RentaFen;
using TorneVik.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using UnityEngine;

public class TournamentLeaderboardCellViewModel : ViewModel
{
	private LeaderboardUserInfoEntry _leaderboardEntry;
	/// <summary>
	/// _deviceUser and _hasPlayed are copied from TournamentLeaderboardViewModel on each SetData
	/// call.
	/// </summary>
	private LeaderboardUserInfoEntry _deviceUser;
	private TournamentLeaderboardViewModel _tournamentVM;
	private Sprite _profileImage;
	private Sprite _vanityFrame;
	private Sprite _levelBadge;
	private int _levelBadgeLevel = 1;
	private Color _badgeTitleColor = Color.black;
	private bool _isSearching;
	private bool _hasPlayed;
	private bool _isDeviceUser;
	/// <summary>
	/// Starts true; RankText clears it for ranks of 100 or more.
	/// </summary>
	private Boolean _showRank = true;
	private ScrollToMeOnCall _scrollingComponent;

	public TournamentLeaderboardCellViewModel()
	{
	}

	#region ViewModel methods

	protected override void Start()
	{
		base.Start();
		// Refreshes the name binding whenever the version-change handler fires.
		RegisterVersionChangeHandler(evt =>
		{
			RaisePropertyChanged("UserNameText", UserNameText);
		});
	}

	public override void SetData(object data)
	{
		// Data of another type leaves the entry null, which the getters show as a loading row.
		_leaderboardEntry = data as LeaderboardUserInfoEntry;
		_tournamentVM = CommonServiceFactory.GetService<TournamentLeaderboardViewModel>();
		_deviceUser = _tournamentVM.DeviceUser;
		_hasPlayed = _tournamentVM.HasPlayed;
		_isDeviceUser = false;
		if (_leaderboardEntry != null && _deviceUser != null)
		{
			// The user's own row is recognized only on the global tab; elsewhere it takes the
			// normal path.
			if (_leaderboardEntry.UserId == CommonServiceFactory.GetService<UserService>().User.Id &&
			    _tournamentVM.IsGlobalList)
			{
				_isDeviceUser = true;
				RaisePropertyChanged("IsDeviceUser", IsDeviceUser);
				SendMessageUpwards("SetDeviceUserCell", this);
				// For the user's own row the sprite fields keep their earlier values and only
				// IsDeviceUser is announced.
				return;
			}
			// Rank-1 rows report themselves upward and still load their images.
			if (_leaderboardEntry.Rank == 1)
			{
				SendMessageUpwards("SetFirstUserCell", this);
			}
		}
		// Every SetData clears the images first, so they are fetched again for the new entry.
		_profileImage = null;
		_vanityFrame = null;
		_levelBadge = null;
		LoadImages();
		// A null property name refreshes all bindings at once.
		RaisePropertyChanged(null, null);
	}

	private void LoadImages()
	{
		// Each sprite loads only while its field is null. SetData clears these fields first.
		if (_profileImage == null && _leaderboardEntry != null)
		{
			// A non-empty medium picture URL is fetched asynchronously; otherwise a default
			// picture chosen by the player's id is set at once.
			if (_leaderboardEntry.Player.UserPicture != null && string.IsNullOrEmpty(_leaderboardEntry.Player.UserPicture.Medium) == false)
			{
				CommonServiceFactory.GetService<TextureManager>()
					.GetSpriteAsync(_leaderboardEntry.Player.UserPicture.Medium, true, texture =>
					{
						_profileImage = texture;
						RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
					});
			}
			else
			{
				_profileImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_leaderboardEntry.Player.UserId);
			}
		}
		if (_vanityFrame == null)
		{
			// A non-empty "VanityFrames" value is loaded by commodity key; an empty value sets the
			// default profile picture instead.
			if (_leaderboardEntry != null && _leaderboardEntry.Player.EquippedVanityItems != null && _leaderboardEntry.Player.EquippedVanityItems.Items.IsNullOrEmpty() == false && _leaderboardEntry.Player.EquippedVanityItems.Items.ContainsKey("VanityFrames"))
			{
				var frame = _leaderboardEntry.Player.EquippedVanityItems.Items["VanityFrames"].ToString();
				if (string.IsNullOrEmpty(frame) == false)
				{
					CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(frame, texture =>
					{
						_vanityFrame = texture;
						RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
					});
				}
				else
				{
					_profileImage = CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
				}
			}
			// Every non-null entry also loads a frame from the equipped items, so when both calls
			// answer, the later callback's sprite stays.
			if (_leaderboardEntry != null)
			{
				CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_leaderboardEntry.Player.EquippedVanityItems, texture =>
				{
					_vanityFrame = texture;
					RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
				});
			}
		}
		if (_levelBadge == null)
		{
			if (_leaderboardEntry != null)
			{
				// Badge sprite, level number and title color all come from StarLevel, or from
				// level 1 without an entry.
				_levelBadge = CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_leaderboardEntry.Player.StarLevel);
				_levelBadgeLevel = _leaderboardEntry.Player.StarLevel;
				_badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_leaderboardEntry.Player.StarLevel);
			}
			else
			{
				_levelBadge = CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
				_levelBadgeLevel = 1;
				_badgeTitleColor = CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(1);
			}
			RaisePropertyChanged("UserLevelIcon", UserLevelIcon);
			RaisePropertyChanged("LevelBadgeLevel", LevelBadgeLevel);
			RaisePropertyChanged("BadgeTitleColor", BadgeTitleColor);
		}
	}

	#endregion

	#region UI methods


	public bool ShowButton
	{
		get { return IsUserPlayable; }
	}

	public bool IsUserPlayable
	{
		get
		{
			if (_tournamentVM != null && _tournamentVM.IsGlobalList && _leaderboardEntry != null)
			{
				if (_isDeviceUser)
				{
					return false;
				}

				// Before the user has played, anyone ranked 5 or better can be challenged.
				if (!_hasPlayed && _leaderboardEntry.Rank <= 5)
				{
					return true;
				}

				// Example: with the user at rank 12, rows ranked 7 to 17 are playable; a user with
				// rank 0 gets no window.
				if (_deviceUser != null && _deviceUser.Rank > 0 && _leaderboardEntry.Rank <= _deviceUser.Rank + 5 && _leaderboardEntry.Rank >= _deviceUser.Rank - 5)
				{
					return true;
				}

				return false;
			}
			// Off the global tab every row but the user's own is playable.
			if (_leaderboardEntry != null && _leaderboardEntry.UserId != CommonServiceFactory.GetService<UserService>().User.Id)
			{
				return true;
			}

			return false;
		}
	}

	public bool ShowRank
	{
		get { return _showRank; }
	}

	public bool IsDeviceUser
	{
		get { return _isDeviceUser; }
	}
	public void CreatePVPGame()
	{
		// Repeat taps are ignored until CreateGame's callback resets _isSearching.
		if (!_isSearching)
		{
			_isSearching = true;
			if (_leaderboardEntry != null)
			{
				CommonServiceFactory.GetService<GamesManager>().CreateGame(_leaderboardEntry.Player.Name, (err, newGame) =>
				{
					_isSearching = false;
					if (newGame != null)
					{
						CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
						{
							gameboardView.Game = newGame;
							gameboardView.Show();
						});
					}
				}, StartContext.LEADERBOARD_PLAYER);
			}
		}
	}

	public void InviteToTournament()
	{
		if (_leaderboardEntry != null)
		{
			List<int> userIdList = new List<int>();
			userIdList.Add(_leaderboardEntry.Player.UserId);
			// Invites this row's player to the current tournament.
			CommonServiceFactory.GetService<TournamentManager>().Invite(CommonServiceFactory.GetService<TournamentManager>().CurrentTournament.TournamentMetadata.Id, userIdList);
		}
	}

	/// <summary>
	/// Example: rank 7 gives "7"; rank 1234 gives an empty string and hides the rank badge.
	/// </summary>
	public string RankText
	{
		get
		{
      if (_leaderboardEntry != null && _leaderboardEntry.Rank < 100)
      {
        return _leaderboardEntry.Rank.ToString("n0");
      }
      _showRank = false;
      RaisePropertyChanged("ShowRank",ShowRank);
      return string.Empty;
		}
	}

	public string UserNameText
	{
		get
		{
			if (_leaderboardEntry != null && _leaderboardEntry.Player != null)
			{
			  // From rank 100 up the columns shift: the name slot shows the rank, such as "1,234"
			  // under a comma-grouping culture, and ScoreText carries the name and score.
			  if (_leaderboardEntry.Rank < 100)
			  {
          // Other players' names get the presence prefix; the user's own row shows the bare name.
          string username = _isDeviceUser ? string.Empty : _leaderboardEntry.Player.GetPresenceString();
          return username + _leaderboardEntry.Player.Name;
			  }
        return _leaderboardEntry.Rank.ToString("n0");
			}
			else
			{
				// Shown while no entry has been set.
				return LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...", "Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
			}
		}
	}

	public string ScoreText
	{
		get
		{
			if (_leaderboardEntry != null)
			{
				if (_leaderboardEntry.Rank < 100)
				{
					return _leaderboardEntry.Score.ToString("n0");
				}
				string username = _isDeviceUser ? string.Empty : _leaderboardEntry.Player.GetPresenceString();
				return username + _leaderboardEntry.Player.Name + " " + _leaderboardEntry.Score.ToString("n0");
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Each image getter falls back to a default sprite from StaticImages while its field is null.
	/// </summary>
	public Sprite UserProfilePicture
	{
		get
		{
			if (_profileImage != null)
			{
				return _profileImage;
			}
			return CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
		}
	}

	public Sprite UserVanityFrame
	{
		get
		{
			if (_vanityFrame != null)
			{
				return _vanityFrame;
			}

			return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
		}
	}
	public Sprite UserLevelIcon
	{
		get
		{
			if (_levelBadge != null)
			{
				return _levelBadge;
			}
			return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(1);
		}
	}

	public int LevelBadgeLevel
	{
		get { return _levelBadgeLevel; }
	}
	public Color BadgeTitleColor
	{
		get { return _badgeTitleColor; }
	}

	public void BeginScrollTo()
	{
		// Reuses the object's ScrollToMeOnCall or adds one, then scrolls with the top anchor set.
		_scrollingComponent = gameObject.GetComponent<ScrollToMeOnCall>();
		if (_scrollingComponent == null)
		{
			_scrollingComponent = gameObject.AddComponent<ScrollToMeOnCall>();
		}
		if (_scrollingComponent != null)
		{
			_scrollingComponent.SetAnchorTop(true);
			_scrollingComponent.BeginScroll();
		}
	}

	#endregion
} // Class : TournamentLeaderboardCellViewModel
