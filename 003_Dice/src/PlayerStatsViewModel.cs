using System.Collections.Generic;
using System.Linq;
using TorneVik.Common;
using Dice.Client.StatsResponseExtensions;
using Dice.Client.Modules.Achievements;

public class PlayerStatsViewModel : RentaFen.ViewModel
{
	/// <summary>
	/// This caps the number of recent-game bars and sets how many scores feed AverageScore.
	/// </summary>
	public const int LastXGamesCount = 5;

	/// <summary>
	/// Stat manager so we can query the required stats neeeded for this view
	/// </summary>
	protected StatsManager _statsManager;
	/// <summary>
	/// User service for the current player
	/// </summary>
	protected TorneVik.Client.Services.UserService _userService;
	/// <summary>
	/// Texture Manager for the current player
	/// </summary>
	protected Dice.Client.TextureManager _textureManager;
	/// <summary>
	/// The Vanity Item Manager For The Current Player
	/// </summary>
	protected VanityItemManager _vanityItemManager;
	/// <summary>
	/// CommodityAsset Manager For The Current Player
	/// </summary>
	protected Dice.Client.Modules.Economy.CommodityAssetManager _commodityAssetManager;
	/// <summary>
	/// Awards Manager For The Current Player
	/// </summary>
	protected AwardsManager _awardsManager;
	/// <summary>
	/// Player info manager
	/// </summary>
	protected PlayerInfoManager _playerInfoManager;
	/// <summary>
	/// Static Images Manager to get item images out of player dto's
	/// </summary>
	protected StaticImages _staticImages;
	/// <summary>
	/// Class containing all the stats recorded for a given player
	/// </summary>
	protected TorneVik.Common.StatsResponse _playerStatsData;
	/// <summary>
	/// The player XP data for showing the progress bar.
	/// </summary>
	protected Dice.Client.LocalDtos.XP _playerXpData;

	private int _userId;
	/// <summary>
	/// Profile Image
	/// </summary>
	protected UnityEngine.Sprite _playerProfilePicture;
	/// <summary>
	/// Vanity Frame
	/// </summary>
	protected UnityEngine.Sprite _playerVanityFrame;
	/// <summary>
	/// Vanity Dice
	/// </summary>
	protected UnityEngine.Sprite _playerVanityDice;
	
	/// <summary>
	/// Player's Name
	/// </summary>
	protected string _playerName;

	/// <summary>
	/// Whether or not the stat manager is busy getting stats for the given player.
	/// </summary>
	protected bool _isLoadingPlayerStats = false;
	/// <summary>
	/// Whether or not the stat manager is busy getting XP progress for the given player.
	/// </summary>
	protected bool _isLoadingPlayerXp = false;

    /// <summary>
	/// The player info model, something we need to load all the data
	/// </summary>
    protected TorneVik.Dice.Common.PlayerDto _playerDto;
	/// <summary>
	/// Last 5 games player played, one stat bar per game score
	/// </summary>
	protected List<Dice.Client.LocalDtos.StatsBarDto> _lastXGames;
	/// <summary>
	/// List of DTO's that contain stats data on how many times this player played each hand out of the last X HandsPlayed games
	/// </summary>
	protected List<Dice.Client.LocalDtos.StatsBarDto> _handsPlayedList;
	/// <summary>
	/// Sprite for the highest scoring DMS a user holds
	/// </summary>
	protected UnityEngine.Sprite _highestDMSProfilePicture;

	#region Initiation
	protected bool _hasRegisteredWithServiceFactory = false;

    protected override void Start()
    {
		// The flag ensures this instance is only registered with the service factory once.
		if (!_hasRegisteredWithServiceFactory)
		{
			CommonServiceFactory.Register<PlayerStatsViewModel>(this);
			_hasRegisteredWithServiceFactory = true;
		}
        base.Start();

		_statsManager = CommonServiceFactory.GetService<StatsManager>();
		_userService = CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>();
		_textureManager = CommonServiceFactory.GetService<Dice.Client.TextureManager>();
		_vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
		_commodityAssetManager = CommonServiceFactory.GetService<Dice.Client.Modules.Economy.CommodityAssetManager>();
		_awardsManager = CommonServiceFactory.GetService<AwardsManager>();
		_playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
		_staticImages = CommonServiceFactory.GetService<StaticImages>();

		//flip the is loading ability to true so we block before we get data back
		_isLoadingPlayerStats = true;
		_isLoadingPlayerXp = true;
		
		// The device player's level is read from the awards manager, so the level badge and text
		// are raised again when a level-up happens.
		TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<Dice.Client.LeveledUpEvent>((evt) =>
		{
			RaisePropertyChanged("PlayerBadgeRank", this.PlayerBadgeRank);
			RaisePropertyChanged("PlayerLevel", this.PlayerLevel);
		});

		TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<Dice.Client.UserNameUpdatedEvent>((evt) =>
		{
			_playerName = evt.NewUserName;
			RaisePropertyChanged("StatsPlayerName", this.StatsPlayerName);
		});
		
		//listen for a version change so we can properly display the player name
		this.RegisterVersionChangeHandler((evt) =>
		{
			RaisePropertyChanged("StatsPlayerName", this.StatsPlayerName);
		});
	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();
	}
	#endregion 

	/// <summary>
	/// Called to refresh the stats, only if we have a player attached and are active to load the data
	/// </summary>
	public void Refresh()
	{
		// Nothing is fetched until the view is active and a player has been assigned.
		if (this.isActiveAndEnabled && PlayerDto != null)
		{
			if (_statsManager == null)
			{
				_statsManager = CommonServiceFactory.GetService<StatsManager>();
			}

			// The fetch completes later through OnGetStats and OnGetXP. RefreshAllProperties below
			// raises the data held now, and each callback raises again when its data arrives.
			this.IsLoadingPlayerStats = true;
			
			_statsManager.FetchStatsAndXp(_userId, true, this.OnGetStats, this.OnGetXP);
			LoadImages();

			this.RefreshAllProperties();
		}
	}


	public int UserId
	{
		get
		{
			return _userId;
		}
		set
		{
			_userId = value;
			if (_userService == null)
			{
				// IsDevicePlayer dereferences _userService, and UserId can be set through
				// PlayerDto before Start has run, so the service is fetched here if it is missing.
				_userService = CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>();
			}
		}
	}

	/// <summary>
	/// The player dto, which has the basics we need to grab all the info for this player from the server
	/// </summary>
	public TorneVik.Dice.Common.PlayerDto PlayerDto
	{
		get
		{
			return _playerDto;
		}
		set
		{
			// The value must not be null, because its Name and UserId are read directly. UserId is
			// set before SetDefaultImages because the default profile picture is chosen by UserId.
			_playerDto = value;
			this.StatsPlayerName = _playerDto.Name;
			this.UserId = _playerDto.UserId;
			SetDefaultImages();
		}
	}
	/// <summary>
	/// callback for the stats mananger getting the stats
	/// </summary>
	/// <param name="stats"></param>
	public void OnGetStats(TorneVik.Common.StatsResponse stats)
	{
		this.IsLoadingPlayerStats = false;
		this.PlayerStatsData = stats;
	}
	/// <summary>
	/// callback for the stats manager getting the xp progress.
	/// </summary>
	/// <param name="xp"></param>
	public void OnGetXP(Dice.Client.LocalDtos.XP xp)
	{
		_isLoadingPlayerXp = false;
		PlayerXPData = xp;
	}
	/// <summary>
	/// If this view is busy loading the player stats data or not. This is useful for blocking the UI from trying to show data that is invalid
	/// </summary>
	public bool IsLoadingPlayerStats
	{
		get
		{
			return _isLoadingPlayerStats;
		}
		protected set
		{
			_isLoadingPlayerStats = value;
			
			this.RaisePropertyChanged("IsLoadingPlayerStats", this.IsLoadingPlayerStats);
		}
	}

	/// <summary>
	/// The stats for this player
	/// </summary>
	public TorneVik.Common.StatsResponse PlayerStatsData
	{
		get
		{
			return _playerStatsData;
		}
		set
		{
			_playerStatsData = value;
			this.RefreshAllProperties();
		}
	}

	/// <summary>
	/// The xp data to display the xp progress.
	/// </summary>
	public Dice.Client.LocalDtos.XP PlayerXPData
	{
		get
		{
			return _playerXpData;
		}
		set
		{
			_playerXpData = value;
			this.RefreshXPProperties();
		}
	}

	/// <summary>
	/// Force a refresh on all the properties
	/// </summary>
	[UnityEngine.ContextMenu("RefreshAllProperties")]
	protected virtual void RefreshAllProperties()
	{
		// The lists are rebuilt before the change is raised, so bindings read the new data.
		LoadHighestDMSImage();
		
		ParseLastTenGames();
		ParseHandsPlayedPerGame();
		RaisePropertyChanged(null, null);
	}
	protected virtual void RefreshXPProperties()
	{
		LoadHighestDMSImage();
		
		RaisePropertyChanged(null, null);
	}
	#region Images
	/// <summary>
	/// Set default images
	/// </summary>
	protected virtual void SetDefaultImages()
	{
		if (_staticImages == null)
		{
			// Fetched here if needed because this can run from the PlayerDto setter before Start.
			_staticImages = CommonServiceFactory.GetService<StaticImages>();
		}
		PlayerProfilePicture = _staticImages.GetDefaultProfilePicture(UserId);
		PlayerVanityFrame = _staticImages.DefaultVanityFrameSprite;
		PlayerVanityDice = _staticImages.DefaultDieSprite;
	}
	
	
	/// <summary>
	/// Loads the images we need for this player, they should already be sitting in local cache
	/// </summary>
	protected virtual void LoadImages()
	{
		if (_textureManager == null)
		{
			_textureManager = CommonServiceFactory.GetService<Dice.Client.TextureManager>();
		}
		if (_vanityItemManager == null)
		{
			_vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
		}
		string pictureUrl = GetPictureUrl();
		// Profile pictures are tried from large to medium to small. When none is set, the default
		// picture stays.
		if (_playerDto != null && !string.IsNullOrEmpty(pictureUrl))
		{
			_textureManager.GetSpriteAsync(pictureUrl, true, (texture) =>
			{
				PlayerProfilePicture = texture;
			});
		}
		if (_playerDto.EquippedVanityItems != null)
		{
			_vanityItemManager.LoadVanityFrameSprite(_playerDto.EquippedVanityItems, (texture) =>
			{
				// The field is written directly rather than through the setter, so a null result
				// stays null here. The getter still returns the default frame in that case.
				_playerVanityFrame = texture;
				RaisePropertyChanged("PlayerVanityFrame", this.PlayerVanityFrame);
			});
			string diceCommodityKey = EquippedVanityItemsExtensions.GetCommodityKeyForVanityDice(_playerDto.EquippedVanityItems);
			// On the device player's own profile, the locally equipped dice item takes the place
			// of the key carried in the dto.
			if (IsDevicePlayer)
			{
				diceCommodityKey = _vanityItemManager.GetEquippedVanityItem(VanityItem.VanityItemType.VanityDice.ToString()).CommodityKey;
			}
			CommonServiceFactory.GetService<Dice.Client.Modules.Economy.CommodityAssetManager>().StartGetDiceThumbnailSprite(diceCommodityKey, (texture) =>
			{
				PlayerVanityDice = texture;
			});
		}
		else if (IsDevicePlayer)
		{
			//use the currently equipped value for these keys
			_vanityItemManager.StartCoroutine(_vanityItemManager.GetEquippedCommodityKeyFromDomain(VanityItem.VanityItemType.VanityFrames.ToString(), (key) =>
			{
				_vanityItemManager.LoadVanityFrameSpriteFromCommodityKey(key, (texture) =>
				{
					_playerVanityFrame = texture;
					RaisePropertyChanged("PlayerVanityFrame", this.PlayerVanityFrame);
				});
			}));
			
			_vanityItemManager.StartCoroutine(_vanityItemManager.GetEquippedCommodityKeyFromDomain(VanityItem.VanityItemType.VanityDice.ToString(), (key) =>
			{
				CommonServiceFactory.GetService<Dice.Client.Modules.Economy.CommodityAssetManager>().StartGetDiceThumbnailSprite(key, (texture) =>
				{
					PlayerVanityDice = texture;
				});
			}));
		}
	}
	private string GetPictureUrl()
	{
		return string.IsNullOrEmpty(_playerDto.PictureUrlLarge) ? 
			string.IsNullOrEmpty(_playerDto.PictureUrlMedium) ? 
				string.IsNullOrEmpty(_playerDto.PictureUrlSmall) ? 
					string.Empty : 
					_playerDto.PictureUrlSmall
				: _playerDto.PictureUrlMedium
			: _playerDto.PictureUrlLarge;
	}
	/// <summary>
	/// Hook for loading the highest dms image; does nothing here
	/// </summary>
	protected virtual void LoadHighestDMSImage()
	{
	}
	#endregion

	#region Properties for Binding
	/// <summary>
	/// A Sprite for the Player's Profile pic
	/// </summary>
	public UnityEngine.Sprite PlayerProfilePicture
	{
		get
		{
			// A temporary sprite for the signed-in user overrides both the loaded picture and the
			// default, but only when this profile is that user's own.
			if (DynamicImages.PlayerTempProfileSprite != null &&
				_playerDto.UserId == TorneVik.Common.Singleton<TorneVik.Client.Services.UserService>.Instance.User.Id)
			{
				return DynamicImages.PlayerTempProfileSprite;
			}
			if (_playerProfilePicture == null && _staticImages != null)
			{
				//if we dont have one to show yet, show a default one
				return _staticImages.GetDefaultProfilePicture(UserId);
			}
			return _playerProfilePicture;
		}
		private set 
		{
			// A null sprite is replaced by the default whenever StaticImages is available, so the
			// field stays null only when that service is missing.
			if (value == null && _staticImages != null)
			{
				_playerProfilePicture = _staticImages.GetDefaultProfilePicture(UserId);
			}
			else
			{
				_playerProfilePicture = value;
			}
			
			RaisePropertyChanged("PlayerProfilePicture", this.PlayerProfilePicture);
		}
	}
	
	/// <summary>
	/// A Sprite for the Player's Profile border
	/// </summary>
	public UnityEngine.Sprite PlayerVanityFrame
	{
		get
		{
			if (_playerVanityFrame == null && _staticImages != null)
			{
				//default to a default sprite if we have none currently
				return _staticImages.DefaultVanityFrameSprite;
			}
			return _playerVanityFrame;
		}
		private set 
		{
			if (value == null && _staticImages != null)
			{
				_playerVanityFrame = _staticImages.DefaultVanityFrameSprite;
			}
			else
			{
				_playerVanityFrame = value;
			}
			
			RaisePropertyChanged("PlayerVanityFrame", this.PlayerVanityFrame);
		}
	}
	/// <summary>
	/// A Sprite for the Player's Profile badge or rank
	/// </summary>
	public UnityEngine.Sprite PlayerBadgeRank
	{
		get
		{
			if (_staticImages != null)
			{
				//if we got the player dto, load that players level, else load the device players level only if we are this player, meaning they are the device player
				if (_playerDto != null)
				{
					if (this.IsDevicePlayer)
						return _staticImages.LevelBadgeImageSprite(_awardsManager.Level);
					else
						return _staticImages.LevelBadgeImageSprite(_playerDto.Level);
				}
				else
					return _staticImages.LevelBadgeImageSprite(1);
			}
			return null;
		}
	}

	/// <summary>
	/// A number to display as the players level
	/// </summary>
	public string PlayerLevel
	{
		get
		{
			if (_playerDto != null)
			{
				if (this.IsDevicePlayer)
					return _awardsManager.Level.ToString();
				else
					return _playerDto.Level.ToString();
			}
			return "1";
		}
	}

	/// <summary>
	/// A Sprite for the Player's current vanity dice
	/// </summary>
	public UnityEngine.Sprite PlayerVanityDice
	{
		get
		{
			if (_playerVanityDice == null && _staticImages != null)
			{
				//default to a default sprite if we have none currently
				return _staticImages.DefaultDieSprite;
			}
			return _playerVanityDice;
		}
		private set
		{
			if (value == null && _staticImages != null)
			{
				_playerVanityDice = _staticImages.DefaultDieSprite;
			}
			else
			{
				_playerVanityDice = value;
			}

			RaisePropertyChanged("PlayerVanityDice", this.PlayerVanityDice);
		}
	}

	/// <summary>
	/// The player's name, using locale when appropriate
	/// </summary>
	public string StatsPlayerName
	{
		get
		{
			// A presence prefix is added only for other players, never on the device player's own
			// profile.
			string presence = (_userService != null && _playerDto != null && !IsDevicePlayer)?_playerDto.GetPresenceString():string.Empty;
			
			return presence + _playerName;
		}
		private set 
		{
			_playerName = value;
			RaisePropertyChanged("StatsPlayerName", this.StatsPlayerName);
		}
	}

	/// <summary>
	/// Text to display average score
	/// </summary>
	public string PlayerAverageScore
	{
		get
		{
			int avgScore = 0;
			
			if (this.PlayerStatsData != null)
			{
				avgScore = PlayerStatsData.GetInt("AverageScore");
			}
			
			return Dice.Client.Modules.Localization.LocalizationManager.GetString("PlayerAverageScore", "Avg. Score: ~", "Average score shown on stats screen")
				.LeanFormat(avgScore);
		}
	}
	
	/// <summary>
	/// The list of behaviors traits the player is rewarded over their stats life time
	/// </summary>
	public System.Collections.Generic.IEnumerable<TorneVik.Common.UserBehaviorDto> PlayerTraits
	{
		get
		{
			if (PlayerStatsData != null) {
				if (PlayerStatsData.Behaviors != null) {
					// The body runs on each enumeration, so it always reflects the current stats
					// data.
					foreach (var behavior in PlayerStatsData.Behaviors) {
						yield return behavior;
					}
				}
			}
		}
	}
	/// <summary>
	/// Whether or not to display the traits table at all
	/// </summary>
	public bool HasTraits
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return PlayerStatsData.Behaviors.NullSafeCount() > 0;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Player's Xp progress floating value on a scale of 0-1, 1 being progress to the next level
	/// </summary>
	public float PlayerXPProgress
	{
		get
		{
			if (this.PlayerXPData != null)
			{
				// The XP count is the player's total, so it is shown against the total that the
				// player's next level asks for, as the awards header does. No next level shows full.
				var nextLevel = NextLevelAward;
				return nextLevel == null || nextLevel.MetricQuantity == 0 ? 1.0f : (float)PlayerXPData.XpCount / (float)nextLevel.MetricQuantity;
			}
			if (_awardsManager != null && _userService != null && IsDevicePlayer)
			{
				// Guards the division below, which would otherwise give infinity or NaN. A zero
				// target shows the bar as full.
				if (_awardsManager.XpForNextLevel == 0)
				{
					return 1.0f;
				}
				// Progress through the current level as a 0-1 fraction: 300 of 1200 XP gives 0.25.
				return (float)_awardsManager.XpForCurrentLevel / (float)_awardsManager.XpForNextLevel;
			}
			return 0;
		}
	}

	/// <summary>
	/// The level award after the player's level, or null without one (or without the awards).
	/// </summary>
	private AchievementWithProgress NextLevelAward
	{
		get { return _awardsManager == null || _playerDto == null ? null : _awardsManager.LevelAwards.Find(award => award.GetLevelAchievementMetadataDto().Level == (IsDevicePlayer ? _awardsManager.Level : _playerDto.Level) + 1); }
	}

	/// <summary>
	/// What the player's xp needs to hit to next level
	/// </summary>
	public int XpUntillNextLevel
	{
		get
		{
			if (this.PlayerXPData != null)
			{
				// XP still needed: the total that the player's next level asks for, less the count.
				var nextLevel = NextLevelAward;
				return nextLevel == null ? 0 : nextLevel.MetricQuantity - PlayerXPData.XpCount;
			}
			if (_awardsManager != null && _userService != null && IsDevicePlayer)
			{
				// XP still needed: a target of 1200 with 300 earned gives 900.
				return _awardsManager.XpForNextLevel - _awardsManager.XpForCurrentLevel;
			}
			return 0;
		}
	}

	/// <summary>
	/// Player's total wins
	/// </summary>
	public int StatsPlayerWins
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "Wins");
			}
			return 0;
		}
	}
	
	/// <summary>
	/// Player's total games played
	/// </summary>
	public int TotalGamesPlayed
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "TotalGames");
			}
			return 0;
		}
	}
	
	/// <summary>
	/// Player's highest score
	/// </summary>
	public int HighestScore
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "HighestScore");
			}
			return 0;
		}
	}

	/// <summary>
	/// How many games the user got a 5 of a kind on several occasions
	/// </summary>
	public int Multi5OfaKinds
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "MultiFiveOfAKindGames");
			}
			return 0;
		}
	}

	/// <summary>
	/// How many times the user has eligibly celebrated a community event they have achieved their time for
	/// </summary>
	public int CommunityCelebrations
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "CommunityEventQualifications");
			}
			return 0;
		}
	}

	/// <summary>
	/// A sprite for their highest DMS title.
	/// </summary>
	public UnityEngine.Sprite HighestDMS
	{
		get
		{
			// The sprite is returned only once stats have been loaded, even if it was set earlier.
			if (PlayerStatsData != null)
			{
                return _highestDMSProfilePicture;
			}		
			return null;
		}
		private set 
		{
			_highestDMSProfilePicture = value;
			RaisePropertyChanged("HighestDMS", HighestDMS);
		}
	}

	/// <summary>
	/// All P2P fast play wins
	/// </summary>
	public int FastPlayWins
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "WinFastPlay");
			}
			return 0;
		}
	}

	/// <summary>
	/// Total Tournament prizes
	/// </summary>
	public int TournamentPrizes
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "WinTournament");
			}
			return 0;
		}
	}
	
	/// <summary>
	/// How many points a player has played in every game played lifetime.
	/// </summary>
	public int LifetimePointsPlayedTorneVik
	{
		get
		{
			if (PlayerStatsData != null)
			{
				return StatsResponseExtensions.GetInt(PlayerStatsData, "TotalScore");
			}
			return 0;
		}
	}

	/// <summary>
	/// The last X games formatted for display
	/// </summary>
	public string LastXGamesLabel
	{
		get
		{
			// Exactly one game uses the singular text. Zero or several games use the counted text.
			if (_lastXGames.NullSafeCount() == 1)
			{
				return string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("PlayerStatsLastGameLabel", "Last Game - Avg. Score {0}", "Shown above the bottom segment of the stats page to provice the last game if there is only one"), AverageScore);
			}
			else
			{
				return string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("PlayerStatsLastXGamesLabel", "Last {0} Games - Avg. Score {1}", "Shown above the bottom segment of the stats page to provice the last X games and their score average"), _lastXGames.NullSafeCount(), AverageScore);
			}
		}
	}
	
	/// <summary>
	/// Average score of the last games shown
	/// </summary>
	public int AverageScore
	{
		get
		{
			float avgScore = 0;
			if (_lastXGames != null && _lastXGames.Count > 0)
			{
				int total = _lastXGames.NullSafeCount();
				for (int i = 0; i < total; i++)
				{
					avgScore += _lastXGames[i].CurrentValue;
				}
				//get the true average
				avgScore /= total;
			}
			else
			{
				avgScore = 0;
			}
			
			return UnityEngine.Mathf.RoundToInt(avgScore);
		}
	}

	private int MaxScore(System.Collections.Generic.List<int> scores)
	{
		// Starting at 0 means an empty or null list, or one with only negative scores, gives a max
		// of 0.
		int maxScore = 0;
		if (scores != null)
		{
			int total = scores.NullSafeCount();
			for (int i = 0; i < total; i++)
			{
				if (scores[i] > maxScore)
				{
					maxScore = scores[i];
				}
			}
		}
		return maxScore;
	}
	#region Parsing
	protected void ParseLastTenGames()
	{
		if (_lastXGames == null)
		{
			_lastXGames = new System.Collections.Generic.List<Dice.Client.LocalDtos.StatsBarDto>();
		}
		else
		{
			_lastXGames.Clear();
		}
		if (PlayerStatsData != null && PlayerStatsData.Stats != null)
		{
			string lastGamesStr = PlayerStatsData.GetString("LastTenGames");
			System.Collections.Generic.List<int> lastGamesInt = new System.Collections.Generic.List<int>();
				
			if (!string.IsNullOrEmpty(lastGamesStr))
			{
				int index = 0;
				// Entries are taken as the text before each comma: "120,95,abc,210," yields 120,
				// 95 and 210, since "abc" fails TryParse and is skipped. Only the first
				// LastXGamesCount (5) parsed scores are kept, though the scan still runs to the
				// end of the string.
				while (lastGamesStr.IndexOf(",", index) >= 0)
				{
					string sub = lastGamesStr.Substring(index, lastGamesStr.IndexOf(",", index) - index);
	            	index = lastGamesStr.IndexOf(",", index) + 1;
					int score = 0;
					if (int.TryParse(sub, out score))
					{
						if (lastGamesInt.Count < LastXGamesCount)
						{
							lastGamesInt.Add(score);
						}
					}
				}
				// Every bar shares the highest kept score as its MaxValue, so bars are scaled
				// against the best of these games. For scores 80, 200 and 150, the 200 bar is full
				// and the 80 bar is 40% of it.
				int maxScore = MaxScore(lastGamesInt);
				for (int i = 0; i < lastGamesInt.NullSafeCount(); i++)
				{
					var dto = new Dice.Client.LocalDtos.StatsBarDto();
					dto.CurrentValue = lastGamesInt[i];
					dto.MaxValue = maxScore;
					dto.IsPercent = false;
					_lastXGames.Add(dto);
				}
			}
		}
		RaisePropertyChanged("Last5Games", Last5Games);
	}
	
	protected void ParseHandsPlayedPerGame()
	{
		if (_handsPlayedList == null)
		{
			_handsPlayedList = new System.Collections.Generic.List<Dice.Client.LocalDtos.StatsBarDto>();
		}
		else
		{
			_handsPlayedList.Clear();
		}
		if (PlayerStatsData != null)
		{
			var dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("UpperSectionBonus", "Upper Section Bonus", "Upper section bonus description on stats screen");
			// The stat is a 0-1 fraction scaled to a whole percent: 0.237 becomes 24. MaxValue is
			// fixed at 100 so every hand bar uses the same scale. The order of the bars added
			// below is the order they are shown.
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("UpperBonusesPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
			
			dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("ThreeOfAKindSection", "Three of a Kind", "Three of a kind section on stats page");
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("ThreeOfAKindsPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
			
			dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("FourOfAKindSection", "Four of a Kind", "Four of a kind section on stats page");
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("FourOfAKindsPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
			
			dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("FullHouse", "Full House", "Full House score category");
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("FullHousesPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
			
			dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("SmallStraight", "Small Straight", "Small Straight score category");
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("SmallStraightsPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
			
			dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("LargeStraight", "Large Straight", "Large Straight score category");
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("LargeStraightsPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
			
			dto = new Dice.Client.LocalDtos.StatsBarDto();
			dto.BarHeader = Dice.Client.Modules.Localization.LocalizationManager.GetString("FiveOfAKindSection", "Five of a Kind", "Five of a kind section on stats page");
			dto.CurrentValue = UnityEngine.Mathf.RoundToInt(PlayerStatsData.GetFloat("YahtzeesPct") * 100.0f);
			dto.MaxValue = 100;
			dto.IsPercent = true;
			_handsPlayedList.Add(dto);
		}
		RaisePropertyChanged("HandsPlayedList", HandsPlayedList);
	}
	#endregion

	/// <summary>
	/// List of the player's scores over their last 5 games
	/// </summary>
	public System.Collections.Generic.IEnumerable<Dice.Client.LocalDtos.StatsBarDto> Last5Games
	{
		get
		{
			// Empty until the first parse. After that, the returned sequence is the live list, so
			// it changes whenever parsing runs again.
			if (_lastXGames == null)
			{
				return System.Linq.Enumerable.Empty<Dice.Client.LocalDtos.StatsBarDto>();
			}
			return _lastXGames.AsEnumerable<Dice.Client.LocalDtos.StatsBarDto>();
		}
	}
	/// <summary>
	/// List of DTO's that contain stats data on how many times this player played each hand out of the last X HandsPlayed games
	/// </summary>
	/// <returns></returns>
	public System.Collections.Generic.IEnumerable<Dice.Client.LocalDtos.StatsBarDto> HandsPlayedList
	{
		get
		{
			// Empty until the first parse. After that, the returned sequence is the live list,
			// which is cleared and refilled on each parse.
			if (_handsPlayedList == null)
			{
				return System.Linq.Enumerable.Empty<Dice.Client.LocalDtos.StatsBarDto>();
			}
			return _handsPlayedList.AsEnumerable<Dice.Client.LocalDtos.StatsBarDto>();
		}
	}
	#endregion
	
	/// <summary>
	/// return boolean if there is an active tournament season to check to see if we show the tournaments button or not
	/// </summary>
	public bool HasActiveTournamentSeason
	{
		get
		{
			// Checking that the service exists first means a missing service gives false.
			if (TorneVik.Common.CommonServiceFactory.ServiceExists<TournamentManager>())
			{
				return TorneVik.Common.CommonServiceFactory.GetService<TournamentManager>().ActiveSeason == null ? false : true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// return boolean if there is an active DMS season to check to see if we show the DMS button or not
	/// </summary>
	public bool HasActiveDMSSeason
	{
		get
		{
			if (TorneVik.Common.CommonServiceFactory.ServiceExists<DMSSeasonManager>())
			{
				return TorneVik.Common.CommonServiceFactory.GetService<DMSSeasonManager>().ActiveSeason == null ? false : true;
			}
			return false;
		}
	}
	
    /// <summary>
    /// Open the dice view
    /// </summary>
    public virtual void OpenDice()
    {
        // On the device player's own profile this opens the dice menu. On another player's profile
        // it opens a compliment for their dice instead.
        if (IsDevicePlayer)
        {
			Views views = CommonServiceFactory.GetService<Views>();
			if (views != null && views.AwardsView != null)
			{
	            views.AwardsView.OpenDiceMenu(true);
				CommonServiceFactory.GetService<RootViewStack>().Push(views.AwardsView, false, true);
			}
        }
        else
        {
        	ComplimentVanityDice(_playerDto);
        }
    }
	
    /// <summary>
    /// Open the frames view
    /// </summary>
    public virtual void OpenFrames()
    {
        // On the device player's own profile this opens the frames menu. On another player's
        // profile it opens a compliment for their frame instead.
        if (IsDevicePlayer)
        {
			Views views = CommonServiceFactory.GetService<Views>();
			if (views != null && views.AwardsView != null)
			{
	            views.AwardsView.OpenFramesMenu();
				CommonServiceFactory.GetService<RootViewStack>().Push(views.AwardsView, false, true);
			}
        }
        else
        {
        	ComplimentVanityFrame(_playerDto);
        }
    }
	
    /// <summary>
    /// Open the awards view
    /// </summary>
    public void OpenAwards()
    {
		Views views = CommonServiceFactory.GetService<Views>();
		if (views != null && views.AwardsView != null)
		{
        	views.AwardsView.OpenAwardsMenu();
			CommonServiceFactory.GetService<RootViewStack>().Push(views.AwardsView, false, true);
		}
    }
	
	/// <summary>
	/// Open the currently active event
	/// </summary>
	public void OpenEvents()
	{
		// The current event is read before the view is pushed, then its details are opened on the
		// pushed view.
		TorneVik.Common.CommunityEventModel eventInfo = TorneVik.Common.CommonServiceFactory.GetService<CommunityEventManager>().CurrentEvent;
		Views views = CommonServiceFactory.GetService<Views>();
		if(views != null && views.CommunityEventView != null)
		{
			CommonServiceFactory.GetService<RootViewStack>().Push(views.CommunityEventView,false,true);
		    TorneVik.Common.CommonServiceFactory.GetService<CommunityEventManager>().OpenCommunityEventDetails(eventInfo);
		}
	}
	
	/// <summary>
	/// Open the DMS tower
	/// </summary>
	public void OpenDMSTower()
	{
		Dice.Client.Modules.Game.TowersManager towersManager = CommonServiceFactory.GetService<Dice.Client.Modules.Game.TowersManager>();
		System.Collections.Generic.List<TorneVik.Dice.Common.TowerInfoModel> towers = new System.Collections.Generic.List<TorneVik.Dice.Common.TowerInfoModel>(towersManager.Towers);
		if (towers != null && towers.Count > 0)
		{
			// Only the first tower is ever opened. The list is a copy of the manager's towers.
			TorneVik.Dice.Common.TowerInfoModel tower = towers[0];
			if (tower != null)
			{
				this.RaiseTrigger("OpenTower", null);
				DMSTowerViewModel dmsTowerViewModel = CommonServiceFactory.GetService<Views>().DMSTowerView;
				dmsTowerViewModel.Tower = tower;
				CommonServiceFactory.GetService<RootViewStack>().Push(dmsTowerViewModel, false, true);
			}
		}
	}
	
	protected void ComplimentVanityFrame(TorneVik.Dice.Common.PlayerDto player)
	{
		// Compliments are offered only when the "DiceUXV5" feature is absent.
		if (!TorneVik.Common.Singleton<TorneVik.Client.Services.FeatureService>.Instance.HasFeature("DiceUXV5"))
		{
			string equippedTypeKey = string.Empty;
			if (player.EquippedVanityItems != null && player.EquippedVanityItems.Items != null)
			{
				// When the frame key is missing, TryGetValue sets equippedTypeKey to null, not to
				// the empty string.
				player.EquippedVanityItems.Items.TryGetValue(VanityItem.VanityItemType.VanityFrames.ToString(), out equippedTypeKey);
			}
			VanityItem item = _vanityItemManager.GetVanityItem(VanityItem.VanityItemType.VanityFrames.ToString(), equippedTypeKey);
			// The popup is shown only when a matching vanity item is found.
			if (item != null)
			{
				ComplimentPopupViewModel complimentPopup = CommonServiceFactory.GetService<ComplimentPopupViewModel>();
				complimentPopup.SetData(new ComplimentPopupViewModel.ComplimentDto()
				                        {
					itemType = VanityItem.VanityItemType.VanityFrames,
					targetUser = player,
					item = item
				}, false);
				CommonServiceFactory.GetService<RootViewStack>().Push(complimentPopup, true, true);
			}
		}
	}
	
	protected void ComplimentVanityDice(TorneVik.Dice.Common.PlayerDto player)
	{
		if (!TorneVik.Common.Singleton<TorneVik.Client.Services.FeatureService>.Instance.HasFeature("DiceUXV5"))
		{
			string equippedTypeKey = string.Empty;
			if (player.EquippedVanityItems != null && player.EquippedVanityItems.Items != null)
			{
				// When the dice key is missing, TryGetValue sets equippedTypeKey to null, not to
				// the empty string.
				player.EquippedVanityItems.Items.TryGetValue(VanityItem.VanityItemType.VanityDice.ToString(), out equippedTypeKey);
			}
			VanityItem item = _vanityItemManager.GetVanityItem(VanityItem.VanityItemType.VanityDice.ToString(), equippedTypeKey);
			if (item != null)
			{
				ComplimentPopupViewModel complimentPopup = CommonServiceFactory.GetService<ComplimentPopupViewModel>();
				complimentPopup.SetData(new ComplimentPopupViewModel.ComplimentDto()
				                        {
					itemType = VanityItem.VanityItemType.VanityDice,
					targetUser = player,
					item = item
				}, false);
				CommonServiceFactory.GetService<RootViewStack>().Push(complimentPopup, true, true);
			}
		}
	}

	private bool IsDevicePlayer
	{
		get
		{
			// True when this profile belongs to the signed-in user. It needs _userService to be
			// set.
			return (UserId == _userService.User.Id);
		}
	}

	public bool ShowFacebookConnect
	{
		get
		{
			// Shown only on the device player's own profile while the account is not connected.
			return (this.IsDevicePlayer && !CommonServiceFactory.GetService<FacebookManager>().IsConnected);
		}
	}
	
	public void ConnectToFacebook()
	{
		CommonServiceFactory.GetService<FacebookManager>().ConnectCurrentAccount(true, null, null, () => 
               	{
    				// Raised again when the connect call reports back, so the button reflects the
    				// new connection state.
    				RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);   
               	});
	}    
}
