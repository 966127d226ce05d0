/*
 * Drives the main-menu wagering button cell. It caches the PVPWageringManager in Awake and takes
 * game and buddy data from SetData. In Start it resets its completion flags, subscribes to the
 * manager's property-changed event and loads avatar images. Manager notifications named
 * "GameStarted" and "GameCompleted" are relayed as this model's own property changes, the second
 * also marking the challenge completed, and OnDestroy removes both handlers. Clicking the button
 * asks the manager to open the wagering lobby.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class PVPWageringMenuButtonViewModel : ViewModel
{
    #region Private Fields

    private PVPWageringManager _pvpWageringManager;

    private GameInfoDto _gameInfo;

    /// <summary>
    /// Set together with _gameInfo from the same SetData object; UpdateBuddyVanityFrame and
    /// UpdateBuddyPicture read the buddy user from it.
    /// </summary>
    private SelectGiftDuplicateBuddyCellChallengeModel _selectBuddydata;

    /// <summary>
    /// Filled in Start from _gameInfo, so SetData has to run before Start for BuddyName and the
    /// awaiting text to show a name.
    /// </summary>
    private PlayerInfoDto _opponentInfo;

    private bool _gameStarted;

    private bool _showPVPWageringCell;

    private bool _pvpWageringChallengeCompleted;

    private bool _pvpReady;

    private bool _pvpWageringCompleted;

    private Sprite _buddyPicture;

    private Sprite _buddyVanityFrame;

    private Sprite _playerPicture;

    private Sprite _playerVanityFrame;

    #endregion Private Fields

    #region Public Properties

    public bool GameStarted
    {
        get
        {
            return _gameStarted;
        }
        set
        {
            _gameStarted = value;
        }
    }

    /// <summary>
    /// The cell is shown only at player level 5 or above (level 4 gives false); before any player
    /// data has arrived, it is shown.
    /// </summary>
    public bool ShowPVPWageringCell
    {
        get
        {
            if (_pvpWageringManager.PlayerInfoManager.LatestPlayerData != null)
            {
                return _pvpWageringManager.PlayerInfoManager.LatestPlayerData.Level >= 5;
            }

            return true;
        }
    }

    public bool PVPWageringChallengeCompleted
    {
        get
        {
            return _pvpWageringChallengeCompleted;
        }
    }

    public bool PVPReady
    {
        get
        {
            return _pvpReady;
        }
    }

    public bool PVPWageringCompleted
    {
        get
        {
            return _pvpWageringCompleted;
        }
    }

    public Sprite BuddyPicture
    {
        get
        {
            return _buddyPicture;
        }
    }

    public Sprite BuddyVanityFrame
    {
        get
        {
            return _buddyVanityFrame;
        }
    }

    /// <summary>
    /// Read live from the manager's player info on every access, not cached in this model.
    /// </summary>
    public Sprite PlayerPicture
    {
        get
        {
            return _pvpWageringManager.PlayerInfoManager.SmallProfilePicture;
        }
    }

    public Sprite PlayerVanityFrame
    {
        get
        {
            return _playerVanityFrame;
        }
    }

    public string PlayerName
    {
        get
        {
            if (_pvpWageringManager != null && _pvpWageringManager.UserService != null && _pvpWageringManager.UserService.User != null)
            {
                return _pvpWageringManager.UserService.User.Name;
            }

            return string.Empty;
        }
    }

    public string BuddyName
    {
        get
        {
            if (_opponentInfo != null)
            {
                return _opponentInfo.DisplayName;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// The {0} placeholder receives the opponent's display name, or an empty string when there is
    /// no opponent.
    /// </summary>
    public string PVPWageringAwaitingforOpponent
    {
        get
        {
            string playerName = (_opponentInfo != null) ? _opponentInfo.DisplayName : string.Empty;
            return string.Format(LocalizationManager.GetString("PVPWageringAwaitingforOpponent", "Awaiting {0} to join,\nor your bet will be returned", "Description in the PVPWageringChallenge cell in the main menu."), playerName);
        }
    }

    /// <summary>
    /// True when the signed-in user is Player1 of the manager's current game; false when there is
    /// no game or user service.
    /// </summary>
    public bool Me
    {
        get
        {
            return (_pvpWageringManager.Game != null && _pvpWageringManager.UserService != null && _pvpWageringManager.Game.Player1.UserId == _pvpWageringManager.UserService.User.Id);
        }
    }

    #endregion Public Properties

    #region Public Constructors

    public PVPWageringMenuButtonViewModel()
    {
    }

    #endregion Public Constructors

    #region Unity Event Functions

    protected void Awake()
    {
        _pvpWageringManager = CommonServiceFactory.GetService<PVPWageringManager>();
    }

    protected override void Start()
    {
        base.Start();

        // Start clears these flags; the only place that sets one again is OnManagerGameCompleted.
        _pvpWageringCompleted = false;
        _pvpWageringChallengeCompleted = false;
        _pvpReady = false;
        

        if (_gameInfo != null)
        {
            _opponentInfo = _gameInfo.GetOpponentPlayerInfo();
        }

        // Two handlers share the same event, each filtering by property name, and OnDestroy must
        // remove both to stop callbacks into a destroyed object.
        _pvpWageringManager.OnPropertyChanged += OnManagerGameStarted;

        _pvpWageringManager.OnPropertyChanged += OnManagerGameCompleted;

        Refresh();
    }

    protected override void OnDestroy()
    {
        _pvpWageringManager.OnPropertyChanged -= OnManagerGameStarted;
        _pvpWageringManager.OnPropertyChanged -= OnManagerGameCompleted;
        base.OnDestroy();
    }
    #endregion Unity Event Functions

    #region Private Methods

    /// <summary>
    /// Relays the local _gameStarted value, not a value from the manager; the manager event only
    /// triggers the re-notification.
    /// </summary>
    private void OnManagerGameStarted(string propertyName)
    {
        if (propertyName == "GameStarted")
        {
            RaisePropertyChanged("GameStarted", GameStarted);
        }
    }

    private void OnManagerGameCompleted(string propertyName)
    {
        if (propertyName == "GameCompleted")
        {
            _pvpWageringChallengeCompleted = true;
            RaisePropertyChanged("PVPWageringChallengeCompleted", PVPWageringChallengeCompleted);
        }
    }

    /// <summary>
    /// All properties are announced first with their current values, then each Update method raises
    /// its own image property again once its load completes.
    /// </summary>
    private void Refresh()
    {
        RaiseAllPropertiesChanged();
        UpdatePlayerVanityFrame();
        UpdateBuddyVanityFrame();
        UpdateBuddyPicture();
    }
    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// The same object is stored under both types, and a null argument leaves both fields null.
    /// </summary>
    public override void SetData(object data)
    {
        base.SetData(data);
        _selectBuddydata = (SelectGiftDuplicateBuddyCellChallengeModel)data;
        _gameInfo = (GameInfoDto)data;
    }

    /// <summary>
    /// The default frame is published immediately. The coroutine then looks up the key equipped in
    /// the "VanityFrames" domain and loads that sprite, replacing the default when it arrives.
    /// </summary>
    private void UpdatePlayerVanityFrame()
    {
        _playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
        RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
        VanityItemManager vim = CommonServiceFactory.GetService<VanityItemManager>();
        StartCoroutine(
            vim.GetEquippedCommodityKeyFromDomain("VanityFrames", key =>
            {
                vim.LoadVanityFrameSpriteFromCommodityKey(key, texture =>
                {
                    _playerVanityFrame = texture;
                    RaisePropertyChanged("PlayerVanityFrame", _playerVanityFrame);
                });
            })
        );
    }

    /// <summary>
    /// With no buddy user, the buddy frame is left as it was, which is null unless an earlier load
    /// set it.
    /// </summary>
    private void UpdateBuddyVanityFrame()
    {
        if (_selectBuddydata != null && _selectBuddydata.buddy != null && _selectBuddydata.buddy.User != null)
        {
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_selectBuddydata.buddy.User.EquippedVanityItems, (Sprite texture) =>
            {
                _buddyVanityFrame = texture;
                RaisePropertyChanged("BuddyVanityFrame", _buddyVanityFrame);
            });
        }
    }

    /// <summary>
    /// The buddy's small picture is loaded only when a buddy user exists; otherwise BuddyPicture
    /// keeps its previous value.
    /// </summary>
    private void UpdateBuddyPicture()
    {
        if (_selectBuddydata != null)
        {
            TextureManager texManager = CommonServiceFactory.GetService<TextureManager>();
            if (_selectBuddydata.buddy != null && _selectBuddydata.buddy.User != null)
            {
                StartCoroutine(texManager.GetSprite(_selectBuddydata.buddy.User.UserPicture.Small, (Sprite texture) =>
                {
                    _buddyPicture = texture;
                    RaisePropertyChanged("BuddyPicture", _buddyPicture);
                }
                ));
            }
        }
    }

    /// <summary>
    /// The manager handles opening the lobby; this model keeps no state for the click.
    /// </summary>
    public void OnPVPWageringButtonClick()
    {
        _pvpWageringManager.OnWageringLobbyOpen();
    }
    #endregion Public Methods
}
