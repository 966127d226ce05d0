/*
 * Drives one main-menu cell for a tiered tower challenge of dice masters, built from a
 * TowerInfoModel passed to SetData. SetData works out the current tier and master, asks for the
 * tower game, and starts the skin and avatar downloads. Those downloads fill sprite fields from
 * async callbacks and raise a property change for each one that arrives. A domain event handler
 * registered in Start re-runs SetData when a newer model for the same tower id arrives. A
 * once-per-second coroutine refreshes the countdown text. OpenTower and OpenDmsGame are the two
 * user actions: one pushes the tower view, the other downloads the game and shows the gameboard.
 */
using System.Collections;
using RentaFen;
using Dice.Client;
using UnityEngine;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.DiceMasters;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice;
using TorneVik.Dice.Common;
using Dice.Client.DiceMasters;
using System.Collections.Generic;
using Dice.Client.Modules;

public class DMSCellViewModel : ViewModel
{
	/// <summary>
	/// Readonly and created inline, so it is never null. It holds the master's avatar and colours,
	/// and DownloadImages points it at the current tower.
	/// </summary>
	private readonly TowerMasterImages _masterSettings = new TowerMasterImages();

	private TowerInfoModel _tower;
	private TowerMainMenuSettings _menuSettings;
	private TowerSkinTextSettings _textSettings;
	private string _dmsName;
	private int _tierIndex;
	private int _diceMasterIndex;
	private Sprite _DMSButtonTexture;
	private Sprite _DMSButtonHighlightTexture;
	private Sprite _DMSBackgroundTexture;
	private Sprite _DMSBackgroundHighlightTexture;
	private Sprite _DMS2BackgroundTexture;
	private Sprite _DMS2BackgroundHighlightTexture;
	private Sprite _DMS2BackgroundTitleTexture;
	private Sprite _DMS2CellBackgroundTexture;
	/// <summary>
	/// Set when the avatar path changes while the object is inactive. OnEnable then does the
	/// deferred download and clears the flag.
	/// </summary>
	private bool _isMasterAvatarStale;
	private static readonly Color commodityColor = new Color(0.011764706f, 0.34901962f, 0.5764706f, 1f);
	private IDomainEventHandler<DomainEntityReceivedEvent<TowerInfoModel>> _towerReceivedHandler;
	/// <summary>
	/// Last GameInfo text pushed to bindings. The timer coroutine compares against it so it raises
	/// change events only when the text actually changes.
	/// </summary>
	private string _previousGameInfo;
	/// <summary>
	/// Starts at int.MinValue so the first DownloadGame call always passes the frame check. After
	/// that it allows at most one download request per frame.
	/// </summary>
	private int _previousDownloadGameRequestFrame = -2147483648;

	private Dictionary<string, string> _skinImagePaths;
	private Dictionary<string, string> _skinText;

	protected override void Start()
	{
		base.Start();
		// The handler ignores every event until SetData has assigned _tower. After that it only
		// reacts to models whose tower id matches, so other cells' towers are skipped.
		_towerReceivedHandler = DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<TowerInfoModel>>(evt =>
		{
			if (_tower != null && evt.Entity.Tower.Id == _tower.Tower.Id)
			{
				SetData(evt.Entity);
				RaisePropertyChanged();
			}
		});
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Catches up on an avatar change that DownloadImages could not start while inactive,
		// because a coroutine can't be started on an inactive object.
		if (_isMasterAvatarStale)
		{
			DownloadMasterAvatar();
			_isMasterAvatarStale = false;
		}
		// Each enable starts a new timer loop.
		StartCoroutine(UpdateTimedValues());
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		DomainEvents.UnregisterDomainEventHandler(_towerReceivedHandler);
	}

	private IEnumerator UpdateTimedValues()
	{
		// Polls once a second. GameInfo is rebuilt on each tick, and TimeRemaining is raised
		// together with it, so a change in GameInfo also refreshes the tower countdown.
		while (true)
		{
			yield return new WaitForSeconds(1);
			var newGameInfo = GameInfo;
			if (newGameInfo != _previousGameInfo)
			{
				RaisePropertyChanged("GameInfo", newGameInfo);
				RaisePropertyChanged("TimeRemaining", TimeRemaining);
				_previousGameInfo = newGameInfo;
			}
		}
	}

	[SupportedDataTypes(typeof(TowerInfoModel))]
	public override void SetData(object data)
	{
		base.SetData(data);
		_tower = (TowerInfoModel)data;
		_tierIndex = _tower.Status.TierIndex;
		_diceMasterIndex = _tower.Status.MasterChallengeIndex;
		// A master index equal to or past the tier's challenge count means the tier is finished,
		// so the cell moves to the first master of the next tier. Example: a tier with 3
		// challenges and MasterChallengeIndex 3 gives tier+1 and master 0.
		if(_diceMasterIndex >= _tower.Tower.Tiers[_tierIndex].MasterChallenges.Length) {
			_diceMasterIndex = 0;
			_tierIndex++;
		}
		// The game request runs as a coroutine, so it is only started when the object is active in
		// the hierarchy and the tower is active.
		if (gameObject.activeInHierarchy && _tower.IsActive())
		{
			StartCoroutine(DownloadGame());
		}
		// The name is read only after the tier and master indices are adjusted, so it names the
		// master the player faces next.
		_dmsName = _tower.Tower.Tiers[_tierIndex].MasterChallenges[_diceMasterIndex].Master.Name;
		RaisePropertyChanged();
		RaisePropertyChanged("TimeRemaining", TimeRemaining);
		DownloadImages();
	}

	private IEnumerator DownloadGame()
	{
		// The frame guard stops several SetData calls in one frame from each asking for the game.
		if (_tower.Tower != null && Time.frameCount > _previousDownloadGameRequestFrame)
		{
			_previousDownloadGameRequestFrame = Time.frameCount;
			CommonServiceFactory.GetService<TowersManager>().DownloadTowerGame(_tower, (error, game) =>
			{
				// On success, the data is not stored here. The cell only re-raises GameInfo and
				// TimeRemaining so bindings re-read them.
				if (error != null || game == null)
				{
					DomainEvents.Raise(new AlertEvent { Title = LocalizationManager.GetString("OpenGameErrorTitle"), Message = LocalizationManager.GetString("OpenGameErrorMessage") });
				}
				else
				{
					RaisePropertyChanged("GameInfo", GameInfo);
					RaisePropertyChanged("TimeRemaining", TimeRemaining);
				}
			});
		}
		yield return null;
	}

	public void OpenTower()
	{
        // Without a status the tower view has nothing to show, so the click is ignored. The view
        // instance comes from the shared Views service and is handed this model before it is
        // pushed.
        if (_tower != null && _tower.Status != null)
        {
            RaiseTrigger("OpenTower");
		    var tower = CommonServiceFactory.GetService<Views>().DMSTowerView;
		    tower.Tower = _tower;
            CommonServiceFactory.GetService<RootViewStack>().Push(tower);
            RaiseTrigger("GameCellClickSFX");
	    }
	}

	public void OpenDmsGame()
	{
		// The popup and the fullscreen "in" transition stay up until the download callback. The
		// callback releases both before either the alert or the gameboard path runs.
		var popup = new IndeterminateOperationPopup(LocalizationManager.GetString("LoadingDMSGame")); //Loading Dice Master Showdown Game...
		DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
		CommonServiceFactory.GetService<TowersManager>().DownloadTowerGame(_tower, (error, game) =>
		{
			popup.ReleaseReservation();
			DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
		    if (error != null||game == null)
			{
				DomainEvents.Raise(new AlertEvent { Title = LocalizationManager.GetString("OpenGameErrorTitle"), Message = LocalizationManager.GetString("OpenGameErrorMessage") });
			}
			else
			{
				// The gameboard view model is delivered asynchronously. SetDMSGame must run before
				// Show so the board opens with this game and tower.
				CommonServiceFactory.GetService<GameboardsLoader>().GetDMSGameboardViewModel(gameboardView =>
				{
                    gameboardView.SetDMSGame(game, _tower, true);
				    gameboardView.Show();
				});
			}
		});
	}

	public bool PlayableDMSGame
	{
		get { return _tower != null && _tower.IsActive(); }
	}

	public bool IsDefaultTower
	{
		// A tower counts as default when it lacks either a start date or an end date.
		get { return !_tower.Tower.StartDate.HasValue || !_tower.Tower.EndDate.HasValue; }
	}

	public string CurrentDMSName
	{
		get { return _dmsName; }
	}

	public Sprite DMSAvatar
	{
		get { return _masterSettings.MasterAvatar; }
	}

	public Sprite DMSButton
	{
		get { return _DMSButtonTexture; }
	}

	public Sprite DMSButtonHighlight
	{
		get { return _DMSButtonHighlightTexture; }
	}

	public Sprite DMSMainMenuBackground
	{
		get { return _DMSBackgroundTexture; }
	}

	public Sprite DMSMainMenuBackgroundHighlight
	{
		get { return _DMSBackgroundHighlightTexture; }
	}

	public string CurrentDMSTierText
	{
        get
        {
            if (_tower != null)
            {
                // The shown level counts down as masters are beaten. Example: with 5 challenges,
                // index 0 shows level 5 and index 4 shows level 1.
                return string.Format(LocalizationManager.GetString("MasterLevel"), _tower.Tower.Tiers[_tierIndex].Name, _tower.Tower.Tiers[_tierIndex].MasterChallenges.Length - _diceMasterIndex); //level - number of master challenges minus current index = current level
            }
            else
            {
                return string.Empty;
            }
        }
	}

	public Color MainMenuTitleColor
	{
		// Until DownloadImages loads menu settings, the colour getters fall back to gray and the
		// text getters to empty strings.
		get { return _menuSettings == null ? Color.gray : _menuSettings.MainMenuTitleColor; }
	}

	public Color MainMenuSubtitleColor
	{
		get { return _menuSettings == null ? Color.gray : _menuSettings.MainMenuSubtitleColor; }
	}

	public Color DMSProfileStroke
	{
		get { return _masterSettings.MasterStrokeColor; }
	}

	public Color MainMenuBackgroundColor
	{
		get { return _menuSettings == null ? Color.gray : _menuSettings.MainMenuBackgroundColor; }
	}

	public Color MainMenuBackgroundHighlightColor
	{
		get { return _menuSettings == null ? Color.gray : _menuSettings.MainMenuBackgroundHighlightColor; }
	}

	public string LockedMasterName
	{
		get { return _textSettings == null ? string.Empty : _textSettings.LockedMasterName; }
	}

	public string MainMenuTitleFontPath
	{
		get { return _textSettings == null ? string.Empty : _textSettings.MainMenuTitleFontPath; }
	}

	public string MainMenuTitleFontName
	{
		get { return _textSettings == null ? string.Empty : _textSettings.MainMenuTitleFontName; }
	}

	public string MainMenuSubtitleText
	{
		// An empty skin subtitle is treated like a missing one and falls back to the localized
		// default.
		get { return _textSettings == null || string.IsNullOrEmpty(_textSettings.MainMenuSubtitleText) ? LocalizationManager.GetString("DMMainMenuSubtitle") : _textSettings.MainMenuSubtitleText; } //Play Now!
	}

	public string FtueAdvertisementTopText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtueAdvertisementTopText; }
	}

	public string FtueAdvertisementTitleText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtueAdvertisementTitleText; }
	}

	public string FtueAdvertisementBottomText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtueAdvertisementBottomText; }
	}

	public string FtuePage1TitleText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtuePage1TitleText;}
	}

	public string FtuePage1BodyText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtuePage1BodyText; }
	}

	public string FtuePage2TitleText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtuePage2TitleText; }
	}

	public string FtuePage2BodyText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtuePage2BodyText; }
	}

	public string FtuePage3TitleText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtuePage3TitleText; }
	}

	public string FtuePage3BodyText
	{
		get { return _textSettings == null ? string.Empty : _textSettings.FtuePage3BodyText; }
	}

	public string GameInfo
	{
		get
		{
			string gameInfo;
			// Picks the first state that applies. No model or no status gives the subtitle. A
			// failed challenge gives the expired text. An entry start still in the future gives a
			// "starts at" time in local short format. A past entry end gives the expired text. A
			// future entry end gives a countdown. Anything else gives the subtitle. Example: an
			// entry end 90 minutes after server time gives the "ends in" text with that span's
			// friendly form.
			if (_tower == null || _tower.Status == null)
			{
				gameInfo = MainMenuSubtitleText;
			}
			else if (_tower.Status.MasterChallengeStatus == MasterChallengeStatus.Failed)
			{
				gameInfo = LocalizationManager.GetString("DMSChallengeExpired");
			}
			else
			{
                if (_tower.Status.EntryStartTime != null && _tower.Status.EntryStartTime.Value > NetworkService.ApproximateServerTime)
                {
                    gameInfo = string.Format(LocalizationManager.GetString("DMSStartsAt"),  _tower.Status.EntryStartTime.Value.ToLocalTime().ToString("t"));
                }
				else if (_tower.Status.EntryEndTime != null)
				{
					if (NetworkService.ApproximateServerTime > _tower.Status.EntryEndTime.Value)
					{
						gameInfo = LocalizationManager.GetString("DMSChallengeExpired");
					}
					else
					{
						var remainingTime = _tower.Status.EntryEndTime.Value - NetworkService.ApproximateServerTime;
						gameInfo = string.Format(LocalizationManager.GetString("DMSChallengeEndsIn"), remainingTime.FriendlyText());
					}
				}
				else
				{
					gameInfo = MainMenuSubtitleText;
				}
			}

			return gameInfo;
		}
	}

	public Color[] ProfileBackgroundGradient
	{
		get
		{
			// _masterSettings is never null here, so this always returns a two-colour array, top
			// colour first.
			return _masterSettings == null
				? null
				: new[]
				{
					_masterSettings.MasterTopColor,
					_masterSettings.MasterBottomColor
				};
		}
	}
	private void DownloadImages()
	{
        // The settings for this tower are looked up again on each SetData, and colour bindings are
        // refreshed at once. The sprite requests that follow finish in their callbacks, in
        // whatever order they complete.
        _masterSettings.Tower = _tower;
        _textSettings = TowerSkinTextSettings.Get(_tower);
		_menuSettings = TowerMainMenuSettings.Get(_tower);
		RaisePropertyChanged("MainMenuTitleColor", _menuSettings.MainMenuTitleColor);
		RaisePropertyChanged("MainMenuSubtitleColor", _menuSettings.MainMenuSubtitleColor);
		RaisePropertyChanged("MainMenuBackgroundColor", _menuSettings.MainMenuBackgroundColor);
		RaisePropertyChanged("MainMenuBackgroundHighlightColor", _menuSettings.MainMenuBackgroundHighlightColor);
        RaisePropertyChanged("DMS2Overlay", DMS2Overlay);

        // Each texture callback ignores null, so a failed or missing image leaves the previous
        // sprite in place.
        _menuSettings.GetDmsBackgroundTexture(tex => {
            if (tex != null) {
                _DMSBackgroundTexture = tex;
                RaisePropertyChanged("DMSMainMenuBackground", DMSMainMenuBackground);
            }
        });

		_menuSettings.GetDmsButtonHighlightTexture(tex =>
		{
			if (tex != null)
			{
				_DMSButtonHighlightTexture = tex;
				RaisePropertyChanged("DMSButtonHighlight", DMSButtonHighlight);
			}
		});

	 	_menuSettings.GetDmsButtonTexture(tex => {
			if (tex != null)
            {
				_DMSButtonTexture = tex;
			    RaisePropertyChanged("DMSButton", DMSButton);
			}
		});

        _menuSettings.GetDmsBackgroundHighlightTexture(tex => {
			if (tex != null)
            {
			    _DMSBackgroundHighlightTexture = tex;
			    RaisePropertyChanged("DMSMainMenuBackgroundHighlight", DMSMainMenuBackgroundHighlight);
            }
		});

       // No avatar path means no download, and the previous avatar sprite stays.
       if (_tower.Tower.Tiers[_tierIndex].MasterChallenges[_diceMasterIndex].Master.AvatarPathLarge != null) {
		    if (gameObject.activeInHierarchy) { //If we aren't active, delay replacing the avatar until enabled, because an inactive object can't start a coroutine
		       DownloadMasterAvatar();
		    } else {
			   _isMasterAvatarStale = true;
		    }
        }

        _menuSettings.GetDmsLobbyBackgroundImagePathTexture(tex =>
        {
            if (tex != null)
            {
                _DMS2BackgroundTexture = tex;
                RaisePropertyChanged("DMS2Overlay", DMS2Overlay);
                RaisePropertyChanged("DMS2ElementsAvailable", DMS2ElementsAvailable);
            }
        });

        _menuSettings.GetDmsLobbyBackgroundImageHighlightPath(tex =>
        {
            if (tex != null)
            {
                _DMS2BackgroundHighlightTexture = tex;
                RaisePropertyChanged("DMS2OverlayHighlighted", DMS2OverlayHighlighted);
            }
        });

        // The same background texture is requested a second time here and also stored as the cell
        // background.
        _menuSettings.GetDmsBackgroundTexture(tex =>
        {
            if (tex != null)
            {
                _DMS2CellBackgroundTexture = tex;
                RaisePropertyChanged("DMS2CellBackgroundTexture", CellBackground);
            }
        });
        // Both the lobby background and the title callbacks raise DMS2ElementsAvailable. That flag
        // depends only on the lobby background texture.
        _menuSettings.GetDmsLobbyTitleImagePathTexture(tex =>
        {
            if (tex != null)
            {
                _DMS2BackgroundTitleTexture = tex;
                RaisePropertyChanged("DMS2OverlayTitle", DMS2OverlayTitle);
                RaisePropertyChanged("DMS2ElementsAvailable", DMS2ElementsAvailable);
            }
        });
	}

	private void DownloadMasterAvatar()
	{
		// Reads the path from the current indices when it runs. A deferred call from OnEnable
		// therefore uses the tier and master of the latest SetData.
		StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_tower.Tower.Tiers[_tierIndex].MasterChallenges[_diceMasterIndex].Master.AvatarPathLarge, texture =>
		{
			if (texture != null)
			{
				_masterSettings.MasterAvatar = texture;
			    RaisePropertyChanged("DMSAvatar", texture);
			}
		}));
	}

	public string MasterPrizes
	{
		get {
            if (_tower == null||_tower.Tower == null) {
                return null;
            }
			var tierIndex = _tierIndex;
			var masterIndex = _diceMasterIndex;
			var tier = _tower.Tower.Tiers[tierIndex];
			var master = tier.MasterChallenges[masterIndex];
			// A missing master or an empty reward list shows the plain "play now" text instead of
			// prizes.
			if (master == null || master.Rewards.Length == 0)
			{
				return LocalizationManager.GetString("PlayNow");
			}
			var quantities = new string[master.Rewards.Length];
			var prizeIcons = new string[master.Rewards.Length];
			for (var i = 0; i < master.Rewards.Length; i++)
			{
				// Quantities use thousands formatting, and each commodity icon is tinted with
				// commodityColor.
				quantities[i] = master.Rewards[i].Quantity.ThousandsFormattedString();
				prizeIcons[i] = master.Rewards[i].CommodityKey.GetColoredSprite(commodityColor);
			}
		    // One reward uses the single-prize format. With two or more rewards, only the first
		    // two are shown.
		    if (quantities.Length == 1)
		    {
		        return string.Format(LocalizationManager.GetString("EvemtMasterSinglePrize"), quantities[0], prizeIcons[0]); //Win: {0}{1}
		    }
		    else
		    {
		        return string.Format(LocalizationManager.GetString("EventMasterTwoPrizes"), quantities[0], prizeIcons[0], quantities[1], prizeIcons[1]);//Win: {0}{1} + {2}{3}
		    }
		}
	}

	public bool DMS2ElementsAvailable {
		get { return _DMS2BackgroundTexture != null; }
    }

	public Sprite DMS2Overlay
	{
		get { return _DMS2BackgroundTexture; }
	}

	public Sprite DMS2OverlayHighlighted
	{
		get { return _DMS2BackgroundHighlightTexture; }
	}

	public Sprite CellBackground
	{
		get { return _DMS2CellBackgroundTexture; }
	}

	public Sprite DMS2OverlayTitle
	{
		get { return _DMS2BackgroundTitleTexture; }
    }

    public string DMS2OverlayTitleSubtext
    {
        // These read _menuSettings directly with no null fallback, so they rely on DownloadImages
        // having run.
        get { return _menuSettings.DmsLobbySubtitleText; }
    }

    public Color DMS2OverlayTitleSubtextColor
    {
        get { return _menuSettings.DmsLobbySubtitleTextColor; }
    }

	public string PrizeText {
		get {
			return _tower.GetCurrentMaster().Rewards.NullSafeEnumerable().GetRewardString();
		}
	}

	public string TimeRemaining
	{
        get
        {
            if (_tower == null || _tower.Tower == null || _tower.Status == null)
            {
                return null;
            }

            string towerTime = null;
			// Only a tower end date still in the future yields text, shown with two units of
			// friendly time. A past or missing end date returns null.
			if (_tower.Tower.EndDate != null && _tower.Tower.EndDate.Value > NetworkService.ApproximateServerTime)
			{
			    //Days and time remaining in tower
                var timeLeft = _tower.Tower.EndDate.Value - NetworkService.ApproximateServerTime;
                towerTime = LocalizationManager.GetString("CellEndTimerV2").LeanFormat(timeLeft.FriendlyText(2));
			}

		    return towerTime;
		}
	}

    public string BannerText
    {
        // An empty skin banner text falls back to the localized banner title, like the subtitle
        // does.
        get { return _textSettings == null || string.IsNullOrEmpty(_textSettings.TurnCardBannerText) ? LocalizationManager.GetString("DMSTurnCardBannerTitle") : _textSettings.TurnCardBannerText; } //Dice Master Showdown
    }
}
