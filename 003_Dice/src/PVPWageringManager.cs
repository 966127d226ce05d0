/*
 * Manages the client side of player-versus-player wagering games. In Awake it registers itself as
 * a service, subscribes to the PvP game-started and game-over domain events, and registers its
 * console commands. In Start it resolves the services it uses and requests the wagering
 * configuration, which becomes Configuration and a list of PVPWageringTier objects. Creating a
 * game goes through these steps: an opponent is chosen, a confirmation dialog is shown, a create
 * request is sent using SelectedTier, the returned game is downloaded, and a gameboard view model
 * is pushed onto the root view stack. After the push a completion callback moves the wagering
 * lobby out.
 */
using System;
using System.Collections.Generic;
using TorneVik.Client.Services;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Newtonsoft.Json;

[RegisteredSingleton( "PvPWagering", "DiceUXV5" )]
public class PVPWageringManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Set either by the PvPGameStartedEvent handler in Awake or through the Game setter.
    /// </summary>
    private Game _game;
    private UserService _userService;
    private PlayerInfoManager _playerInfoManager;
    /// <summary>
    /// Only filled in Start, because SelectBuddyManager has no setter.
    /// </summary>
    private SelectBuddiesChallengeManager _selectBuddyManager;

    /// <summary>
    /// The domain event handlers only ever set these flags to true; Awake clears GameStarted once,
    /// and nothing in this class resets GameCompleted.
    /// </summary>
    private bool _gameStarted;
    private bool _gameCompleted;

    private PvPWageringConfigDto _configuration;

    /// <summary>
    /// Stays null until the first successful configuration response, and each later response
    /// replaces it with a newly built list.
    /// </summary>
    private List< PVPWageringTier > _tiers;
    /// <summary>
    /// Must be set before CreatePVPWageringGame runs, because the create request reads its TierKey
    /// and Wager.
    /// </summary>
    private PVPWageringTier _selectedTier;
    
    /// <summary>
    /// Set by OnOpponentSelected, and cleared by OnGameDeclined and by the console command before
    /// it creates a game, so that command sends a null opponent.
    /// </summary>
    private PvPWageringBuddy _selectedOpponent;

    /// <summary>
    /// A no-op callback that the debug dialog commands pass for both of their buttons.
    /// </summary>
    private Action dummy = () => {};

    public PVPWageringManager()
    {
    }

    public Game Game
    {
        get
        {
            return _game;
        }
        set
        {
            _game = value;
        }
    }

    public UserService UserService
    {
        get
        {
            return _userService;
        }
        set
        {
            _userService = value;
        }
    }

    public PlayerInfoManager PlayerInfoManager
    {
        get
        {
            return _playerInfoManager;
        }
        set
        {
            _playerInfoManager = value;
        }
    }
    
    public SelectBuddiesChallengeManager SelectBuddyManager
    {
        get
        {
            return _selectBuddyManager;
        }
    }

    public bool GameStarted
    {
        get
        {
            return _gameStarted;
        }
        set
        {
            _gameStarted = value;
            RaisePropertyChanged( "GameStarted" );
        }
    }

    public bool GameCompleted
    {
        get
        {
            return _gameCompleted;
        }
        set
        {
            _gameCompleted = value;
            RaisePropertyChanged( "GameCompleted" );
        }
    }

    public PvPWageringConfigDto Configuration
    {
        get
        {
            return _configuration;
        }
        set
        {
            _configuration = value;
            RaisePropertyChanged( "Configuration" );
        }
    }

    public List< PVPWageringTier > Tiers
    {
        get
        {
            return _tiers;
        }
    }

    public PVPWageringTier SelectedTier
    {
        get
        {
            return _selectedTier;
        }
        set
        {
            _selectedTier = value;
            RaisePropertyChanged( "SelectedTier" );
        }
    }
    
    /// <summary>
    /// Unlike SelectedTier, this setter raises no property-change notification.
    /// </summary>
    public PvPWageringBuddy SelectedOpponent
    {
        get
        {
            return _selectedOpponent;
        }
        set
        {
            _selectedOpponent = value;
        }
    }

    // MonoBehaviour Event Functions
    protected void Awake()
    {
        // Registering in Awake lets other components that resolve services in their own Start find
        // this instance.
        CommonServiceFactory.Register< PVPWageringManager >( this );

        GameStarted = false;
        // The game is stored in the field directly, so only the GameStarted change raises a
        // notification.
        DomainEvents.RegisterDomainEventHandler< PvPGameStartedEvent >( evt =>
        {
            _game = evt.Game;
            GameStarted = true;
            
        } );

        DomainEvents.RegisterDomainEventHandler< GameOverEvent >( evt => GameCompleted = true );

        // Hooks up the CommandHandler-attributed methods below as console commands.
        CommandHandlers.RegisterCommandHandlers(this);
    }
    
    private void Start()
    {
        // Resolved in Start rather than Awake, so these services have had their own Awake calls in
        // which to register.
        _playerInfoManager = CommonServiceFactory.GetService< PlayerInfoManager >();
        _selectBuddyManager = CommonServiceFactory.GetService< SelectBuddiesChallengeManager >();
        _userService = CommonServiceFactory.GetService< UserService >();
        RequestConfiguration();
    }

    /// <summary>
    /// The request is queued, and the response arrives later in
    /// HandleReceivedWageringConfiguration.
    /// </summary>
    public void RequestConfiguration()
    {
        NetworkService.QueueNetworkRequest( CommonServiceFactory.GetService< DiceNetworkRequestFactory >().GetWageringConfig( HandleReceivedWageringConfiguration ) );
    }

    private void HandleReceivedWageringConfiguration( Response< PvPWageringConfigResponse > response )
    {
        // On an error or an empty payload nothing changes, so Configuration and Tiers keep their
        // earlier values, which may still be null.
        if( response.Error == null )
        {
            if( response.Data != null )
            {
                Configuration = response.Data.Configuration;

                // Tiers has no change notification, so readers only see the new list the next time
                // they read it.
                _tiers = new List< PVPWageringTier >();

                List<PvPWageringTierDto> tiers = response.Data.Tiers;

                // Builds one tier per DTO, in the order the server sent them.
                for( int i = 0; i < tiers.Count; i++ )
                {
                    _tiers.Add(new PVPWageringTier( tiers[ i ] ));
                }
            }
        }
    }

    public void CreatePVPWageringGame( Action onComplete = null )
    {
        // Returns without calling onComplete, so a caller waiting on that callback gets nothing
        // back.
        if ( !Singleton<FeatureService>.Instance.HasFeature( "RecurringChallenges" ) )
        {
            return;
        }

        // The request uses the selected tier's key and its BonusRoll wager, and the lambda carries
        // onComplete through to the response handler.
        NetworkService.QueueNetworkRequest( CommonServiceFactory.GetService< DiceNetworkRequestFactory >().CreatePVPWageringGame( _selectedTier.TierKey, "BonusRoll", _selectedTier.Wager, _selectedOpponent, StartContext.Friend, false, response => HandleCreatePVPWageringGame( response, onComplete ) ) );
    }

    private void HandleCreatePVPWageringGame( Response< GameGetResponse > response, Action onComplete = null )
    {
        // An error response or a response without a game is dropped silently, and onComplete is
        // not called.
        if( response.Error == null )
        {
            if( response.Data != null && response.Data.Game != null )
            {
                // Download game data
                GamesManager gamesManager = CommonServiceFactory.GetService< GamesManager >();

                // The create response only supplies the game id that is used here, and the full
                // game is downloaded before the board is shown.
                gamesManager.DownloadGame( response.Data.Game.GameId, 
                (error, game) =>
                {
                    // After the alert the method returns before onComplete, so the lobby stays
                    // open.
                    if( error != null || game == null )
                    {
                        //Error downloading game
                        DomainEvents.Raise( new AlertEvent
                        {
                            Title = LocalizationManager.GetString( "OpenGameErrorTitle" ),
                            Message = LocalizationManager.GetString( "OpenGameErrorMessage" ),
                        } );

                        return;
                    }
                    
                    GameboardsLoader gameboardsLoader = CommonServiceFactory.GetService< GameboardsLoader >();
                    // The view model is supplied asynchronously, and the game is assigned before
                    // the push so the board opens with its data.
                    gameboardsLoader.GetPVPGameboardViewModel( gameboardView =>
                    {
                        gameboardView.Game = game;
                    
                        CommonServiceFactory.GetService<RootViewStack>().Push( gameboardView );
                        game = null;
                        
                        // Runs only after the push succeeds; in the normal flow this is
                        // OnPVPGameCreationCompleted, which moves the lobby out without its
                        // argument's effect being decided here.
                        if(onComplete != null)
                        {
                            onComplete();
                        }
                    } );
                } );
            }
        }
    }

    /// <summary>
    /// Forwards the lobby-open event to the lobby view model, and does nothing if that view model
    /// does not exist yet.
    /// </summary>
    public void OnWageringLobbyOpen()
    {
        if( CommonServiceFactory.GetService< Views >().WageringLobbyViewModel == null )
        {
            return;
        }

        CommonServiceFactory.GetService< Views >().WageringLobbyViewModel.OnWageringLobbyOpen();
    }

    public void OnSelectOpponentOpen()
    {
        if( CommonServiceFactory.GetService< Views >().SelectBuddyPVPWageringView == null )
        {
            return;
        }
        
        CommonServiceFactory.GetService< Views >().SelectBuddyPVPWageringView.OnSelectOpponentOpen();
    }
    
    public void OnPVPGameCreationCompleted()
    {
        if( CommonServiceFactory.GetService< Views >().WageringLobbyViewModel == null )
        {
            return;
        }
        
        CommonServiceFactory.GetService< Views >().WageringLobbyViewModel.TransitionOut(false);
    }

    /// <summary>
    /// Stores the opponent and then asks for confirmation; confirming creates the game, and
    /// declining clears the opponent again.
    /// </summary>
    public void OnOpponentSelected( PvPWageringBuddy user )
    {
        _selectedOpponent = user;
        PVPWageringDialogViewModel.ShowGameStart( OnGameConfirmed, OnGameDeclined );
    }
    
    public void OnGameConfirmed()
    {
        CreatePVPWageringGame( OnPVPGameCreationCompleted );
    }

    public void OnGameDeclined()
    {
        _selectedOpponent = null;
    }

    /// <summary>
    /// The debug commands below only open dialogs and pass the no-op callback for both of their
    /// buttons.
    /// </summary>
    [CommandHandler( Name = "showpvpwageringdialog_gamestart", Description = "Show the PVP Wagering Dialog box for game start." )]
    public void TestShow_gameStart()
    {
        PVPWageringDialogViewModel.ShowGameStart( dummy, dummy );
    }

    [CommandHandler( Name = "showpvpwageringdialog_rematch", Description = "Show the PVP Wagering Dialog box for rematch confirmation." )]
    public void TestShow_rematch()
    {
        PVPWageringDialogViewModel.ShowConfirmRematch( dummy, dummy );
    }

    [CommandHandler( Name = "showpvpwageringdialog_challengereceived", Description = "Show the PVP Wagering Dialog box for accepting challenges." )]
    public void TestShow_challengeReceived()
    {
        PVPWageringDialogViewModel.ShowChallengeReceived( dummy, dummy );
    }

    [CommandHandler( Name = "showpvpwageringdialog_challengedeclined", Description = "Show the PVP Wagering Dialog box for finding a lucky match." )]
    public void TestShow_challengeDeclined()
    {
        PVPWageringDialogViewModel.ShowChallengeDeclined( dummy, dummy );
    }

    /// <summary>
    /// This overload is gated by the "PvPWagering" feature, and the overload it calls checks
    /// "RecurringChallenges", so both features must be present before a request is sent.
    /// </summary>
    [CommandHandler( Name = "startpvpwageringgame", Description = "This creates a pvp wagering game" )]
    public void CreatePVPWageringGame()
    {
        if ( !Singleton<FeatureService>.Instance.HasFeature( "PvPWagering" ) )
        {
            return;
        }

        _selectedOpponent = null;
        CreatePVPWageringGame(OnPVPGameCreationCompleted);
        
    }
}

/// <summary>
/// Reads one server tier DTO into plain values in the constructor; nothing changes them afterwards.
/// </summary>
public class PVPWageringTier
{
    string _tierKey;
    string _tierName;
    int _wager;
    int _diamondReward;
    int _bonusRollReward;
    int _starsReward;
    TierType _pvpWageringTier;

    /// <summary>
    /// The server tier name is matched against these member names, and Default is used when no
    /// member matches.
    /// </summary>
    public enum TierType
    {
        Bronze,
        Silver,
        Gold,
        Platinum,
        Default
    }

    public PVPWageringTier( PvPWageringTierDto tierDto )
    {
        _tierKey = tierDto.TierKey;
        _tierName = tierDto.TierName;

        ParseTier();

        // The wager is the quantity of the last BonusRoll line, or 0 if there is no such line.
        InventoryAdjustmentDto wager = tierDto.Wager;
        List< LineItemAdjustmentDto > wagerAdj = wager.Adjustments;
        
        for( int i = 0; i < wagerAdj.Count; i++ )
        {
            if( wagerAdj[ i ].CommodityKey == "BonusRoll" )
            {
                _wager = wagerAdj[ i ].Quantity;
            }
        }

        InventoryAdjustmentDto winnerRewards = tierDto.WinnerRewards;
        List< LineItemAdjustmentDto > rewardsAdj = winnerRewards.Adjustments;
        
        // The loop stops at the first null entry, so rewards after it stay 0; for example, the
        // lines [DiamondDice 5, null, Stars 3] give DiamondReward 5 and StarsReward 0.
        for( int i = 0; i < rewardsAdj.Count; i++ )
        {
            if(rewardsAdj[i] == null)
            {
                return;
            }
            
            if( rewardsAdj[ i ].CommodityKey == "DiamondDice" )
            {
                _diamondReward = rewardsAdj[ i ].Quantity;
            }
            else if( rewardsAdj[ i ].CommodityKey == "BonusRoll" )
            {
                _bonusRollReward = rewardsAdj[ i ].Quantity;
            }
            else if( rewardsAdj[ i ].CommodityKey == "Stars" )
            {
                _starsReward = rewardsAdj[ i ].Quantity;
            }
        }
    }
    
    public string TierKey { get { return _tierKey; } }
    public string TierName { get { return _tierName; } }
    public int Wager { get { return _wager; } }
    
    public int DiamondReward { get { return _diamondReward; } }
    public int BonusRollReward { get { return _bonusRollReward; } }
    public int StarsReward { get { return _starsReward; } }

    public TierType Tier { get { return _pvpWageringTier; } }

    private void ParseTier()
    {
        try
        {
           // Enum.Parse is case-sensitive here, so "Gold" gives Gold while "gold" logs an error
           // and gives Default; it also accepts numeric text such as "2", which gives Gold. A null
           // name throws ArgumentNullException, which is caught because it derives from
           // ArgumentException.
           _pvpWageringTier = (TierType)Enum.Parse(typeof(TierType), _tierName);
        }
        catch(ArgumentException)
        {
            Debug.LogError(_tierName + ": Is not a recognized tier. Using the default tier.");
            _pvpWageringTier = TierType.Default;
        }
        
    }
}
