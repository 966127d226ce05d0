/*
 * Builds a swipeable deck of recommended-game cards and starts the matching game when a card is
 * played. Cards come from suggested opponents, daily and premium tournaments, towers and fast-play
 * tiers. Start registers this instance, loads queued cards saved on disk, and attaches handlers to
 * several managers and domain events. OnRecommendedGamesReady waits for config settings, then
 * fills the deck from the onboarding rules, from the queue, or from freshly generated and shuffled
 * cards. A swipe or click runs a fade-out; PostFadeOutAnimationRoutine then applies the action,
 * pops the card and rebuilds the deck when it runs low. Per-type card counts come from config
 * strings, and the promoted-buddy offset and last refresh time are kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Common;
using Dice.Client.Modules.Game;
using Dice.Client;
using TorneVik.Dice.Common;
using Facebook.Unity;
using TorneVik.Client.Services;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;
using Dice.Client.DiceMasters;
using Dice.Client.Analytics;
using System.Globalization;
using RentaFen;


/// <summary>
/// Changes are announced by string name through RaisePropertyChanged, so each name passed must
/// match its property exactly or bound views will not update.
/// </summary>
public class RecommendedGamesModuleViewModel : RentaFen.ViewModel
{
    /// <summary>
    /// Carried by PassFadeOutAnimationCompleteEvent. Play starts the card's game, Defer puts the
    /// card back in the saved queue, and Dismiss only drops it from the deck.
    /// </summary>
    public enum RecommendedGameAction
    {
        Play = 1,
        Dismiss = 2,
        Defer = 3
    };

    /// <summary>
    /// Holds one card view model per card; Current is the top card that every action reads, and Pop
    /// removes it once the action has been applied.
    /// </summary>
    [SerializeField]
    FadeStack _recommendedGamesStack;

    /// <summary>
    /// Receives the FadeStackSwap trigger each time a button click starts a card's fade-out.
    /// </summary>
    [SerializeField]
    Animator _animator;

    /// <summary>
    /// Exposed read-only through PlayButtonTransform.
    /// </summary>
    [SerializeField]
    Transform _playButtonTransform;

    /// <summary>
    /// Exposed read-only through PassButtonTransform.
    /// </summary>
    [SerializeField]
    Transform _passButtonTransform;

    private SuggestedUsersManager _suggestedUsersManager;
    private TextureManager _textureManager;
    private TournamentManager _tournamentManager;
    private TowersManager _towersManager;
    private FastPlayManager _fastPlayManager;
    private ConfigManager _configManager;
    private OnboardingManager _onboardingManager;
    /// <summary>
    /// Backing field for IsLoading; PostPlayUpdate reads it to stop a second game from starting
    /// while one is being created.
    /// </summary>
    private bool _isLoading;
    /// <summary>
    /// Cards left in the current deck. It is set after each rebuild and lowered by one on every
    /// pop; a value of 1 after a pop makes PostPassPlayUpdate keep the last card and rebuild.
    /// </summary>
    private int _recommendedGamesCount;
    /// <summary>
    /// The deck being shown. It may be a List or a lazy sequence, and it is null when the generator
    /// chosen for it returned null.
    /// </summary>
    private IEnumerable<RecommendedGamesCard> _currentRecommendedGames;
    private bool _isCreatingGame;
    /// <summary>
    /// Cards that were deferred or that arrived in manager updates after the deck was built. The
    /// queue is mirrored to four cache files and is used in place of a generated deck at the next
    /// rebuild.
    /// </summary>
    private List<RecommendedGamesCard> _queuedGames;
    /// <summary>
    /// Card kept when one card remained, so the next rebuild can put it back at the front of the
    /// new deck.
    /// </summary>
    private RecommendedGamesCard _lastCard;
    /// <summary>
    /// Becomes true once a deck has been built. Until then manager updates add no cards, and the
    /// queued-deck branch of OnRecommendedGamesReady cannot be taken.
    /// </summary>
    private bool _suggestedUsersLoaded;
    private IndeterminateOperationPopup _popup;
    /// <summary>
    /// Set when a drag ends in a play or defer, so that the Reset call which follows is skipped
    /// once.
    /// </summary>
    private bool _ignoreResetDrag;
    private bool _areRecommendedGamesReady;
    private OccludeChildren _occluder;
    /// <summary>
    /// NumTopmostActive value saved by AdjustOccluder before it raises it; ResetOccluder writes it
    /// back.
    /// </summary>
    private int _origOccluderActive;
    /// <summary>
    /// A single event object shared by every swipe; DragDroppedRect overwrites its action and card
    /// fields before each raise.
    /// </summary>
    private UXV5AnalyticsEvent _analyticsEvent = new UXV5AnalyticsEvent() { ScreenType = "main_lobby", ModuleName = "start_games" };

    public RecommendedGamesModuleViewModel()
    {
    }

    #region Initialization

    protected override void Start()
    {
        // The base start runs first, so view model setup is done before services and handlers are
        // wired below.
        base.Start();

        // Registers this instance so other code can reach it through
        // CommonServiceFactory.GetService.
        CommonServiceFactory.Register<RecommendedGamesModuleViewModel>(this);

        // A card view raises this after its fade-out ends; the routine then applies the action
        // named in the event to the top card.
        DomainEvents.RegisterDomainEventHandler<RecommendedGamesCardViewModel.PassFadeOutAnimationCompleteEvent>((evt) => {
            StartCoroutine(PostFadeOutAnimationRoutine(evt));
        });

        // Rebuilds the queue from the four cache files, so cards deferred in an earlier session
        // can return in the next deck.
        _queuedGames = CachedQueuedRecommendedGames ?? new List<RecommendedGamesCard>();

        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _towersManager = CommonServiceFactory.GetService<TowersManager>();
        _fastPlayManager = CommonServiceFactory.GetService<FastPlayManager>();
        _configManager = CommonServiceFactory.GetService<ConfigManager>();
        _onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();

        // Only the first SuggestedUsers change that arrives while the component is enabled builds
        // the deck. Once _suggestedUsersLoaded is set, later changes are ignored here.
        _suggestedUsersManager.OnPropertyChanged += (propName) =>
        {
            if (propName == "SuggestedUsers" && !_suggestedUsersLoaded && isActiveAndEnabled)
            {
                StartCoroutine(OnRecommendedGamesReady());
            }
        };

        // After the first deck exists, fresh tower data only queues cards whose title is not
        // already in the deck. AddCardToQueuedGames also skips titles that are already queued, and
        // the new cards appear at the next rebuild.
        _towersManager.OnPropertyChanged += (obj) =>
        {
            if (obj == "Towers" && _suggestedUsersLoaded)
            {
                IEnumerable<TowerInfoModel> towers = GenerateDmsTowers();
                foreach (TowerInfoModel tower in towers)
                {
                    RecommendedGamesCard newCard = new RecommendedGamesCard();  
                    newCard.CreateCardWithTowerInfo(tower);

                    if (!CurrentDeckContainsCard(newCard))
                    {
                        AddCardToQueuedGames(newCard);
                    } 
                }
            }
        };

        // Daily tournaments are queued before premium (BigTop) tournaments, under the same title
        // checks used for towers.
        _tournamentManager.OnPropertyChanged += (obj) =>
        {
            if (obj == "Tournaments" && _suggestedUsersLoaded)
            {
                IEnumerable<ClientTournamentDto> dailyTournaments = GenerateTournaments(TournamentType.Daily);
                foreach (ClientTournamentDto tournament in dailyTournaments)
                {
                    RecommendedGamesCard newCard = new RecommendedGamesCard();
                    newCard.CreateCardWithTournamentDto(tournament);

                    if (!CurrentDeckContainsCard(newCard))
                    {
                        AddCardToQueuedGames(newCard);
                    }
                }

                IEnumerable<ClientTournamentDto> premiumTournaments = GenerateTournaments(TournamentType.BigTop);
                foreach (ClientTournamentDto tournament in premiumTournaments)
                {
                    RecommendedGamesCard newCard = new RecommendedGamesCard();
                    newCard.CreateCardWithTournamentDto(tournament);

                    if (!CurrentDeckContainsCard(newCard))
                    {
                        AddCardToQueuedGames(newCard);
                    }
                }
            }
        };

        // Fast-play tiers are queued under the same title checks when the tier list changes after
        // the first deck.
        _fastPlayManager.OnPropertyChanged += (obj) =>
        {
            if (obj == "FastPlayTiers" && _suggestedUsersLoaded)
            {
                IEnumerable<SitAndGoTierModel> fastPlays = GenerateFastPlays();
                foreach (SitAndGoTierModel fastPlay in fastPlays)
                {
                    RecommendedGamesCard newCard = new RecommendedGamesCard();
                    newCard.CreateCardWithSitAndGoTierModel(fastPlay);

                    if (!CurrentDeckContainsCard(newCard))
                    {
                        AddCardToQueuedGames(newCard);
                    }
                }
            }
        };

        // When onboarding reaches the animate-in step, the deck is rebuilt in onboarding order.
        // Every step change and the completion of onboarding also re-announce
        // ShouldShowNewGamebutton.
        _onboardingManager.OnPropertyChanged += (propertyName) =>
        {
           if (propertyName == OnboardingManager.OnboardingStartNextStep)
           {
               if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesAnimateIn)
               {
                   StartCoroutine(OnRecommendedGamesReady());
               }

               RaisePropertyChanged("ShouldShowNewGamebutton", ShouldShowNewGamebutton);
           }
           else if( propertyName == OnboardingManager.OnboardingCompleted )
           {
               RaisePropertyChanged("ShouldShowNewGamebutton", ShouldShowNewGamebutton);
           }
        };

        // Responds only to links with host "game" and path "/challenge/open", matched without
        // regard to case, and opens the new-game overlay.
        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>((evt) => {
            if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/challenge/open", StringComparison.OrdinalIgnoreCase)) {
                // Any current menu stack must be cleared out, otherwise the game will be started below the game list
                CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<Views>().MainMenu);
                OpenGame();
            }
        });
    }

    /// <summary>
    /// Cards are compared by CardTitle alone, so two different cards with the same title count as
    /// one. A null or empty deck gives false.
    /// </summary>
    bool CurrentDeckContainsCard(RecommendedGamesCard newCard)
    {
        if (RecommendedGames.NullSafeCount() > 0)
        {
            foreach (RecommendedGamesCard card in RecommendedGames)
            {
                if (card.CardTitle == newCard.CardTitle)
                    return true;
            }
        }

        return false;
    }

    IEnumerator OnRecommendedGamesReady()
    {
        // Waits one frame at a time until config settings exist, because both the refresh interval
        // and the per-type card counts come from the config.
        yield return new WaitUntil(() => _configManager.HasSettings);

        // The stack is switched on before any data is raised to it.
        if (!_recommendedGamesStack.enabled)
        {
            _recommendedGamesStack.enabled = true;
        }
        
        // Example: with NumSecondsForEachDeckRefresh at 600 and the last refresh 700 seconds ago,
        // the queue and its files are cleared and the current server time becomes the new refresh
        // time. A missing timestamp also counts as timed out.
        if (TimedOutSinceLastRefresh(_configManager.NumSecondsForEachDeckRefresh))
        {
            // once the deck refresh interval has passed, reset the queued games
            ResetQueuedGames();
            RecordDeckRefresh();
        }

        if (_onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesAnimateIn)
        {
            // override the cached games if animating in
            _suggestedUsersLoaded = true;
            // At the animate-in step the deck already shown is filtered and reordered rather than
            // generated again.
            _currentRecommendedGames = SortDeckForOnboarding(_currentRecommendedGames);
        }
        else if (_onboardingManager != null && _onboardingManager.UseOnboardingRecommendedGamesDeck)
        {
            // override the cached games if in onboarding
            _suggestedUsersLoaded = true;
            // The lazy generator is run once here, and SortDeckForOnboarding turns its result into
            // a list.
            _currentRecommendedGames = SortDeckForOnboarding( GenerateDeckOfRecommendedGamesCards ); 
        }
        else if (NumOfQueuedGames > 0 && _suggestedUsersLoaded)
        {
            // there is a saved list of queued games, use that instead
            _currentRecommendedGames = QueuedGames.GetRange(0, NumOfQueuedGames);

            // GetRange gave the deck its own copy of the queue, so clearing the queue and its
            // files here leaves the new deck intact.
            ResetQueuedGames(); 
        }
        else
        {
            // Also the path of the very first build, which is what sets _suggestedUsersLoaded and
            // lets the manager handlers start queuing cards.
            _suggestedUsersLoaded = true;
            _currentRecommendedGames = RandomizeDeck( GenerateDeckOfRecommendedGamesCards );
        }

        // _lastCard is only set when PostPassPlayUpdate saw one card left. Putting it first keeps
        // that card on top of the rebuilt deck.
        if (_recommendedGamesCount == 1 && _lastCard != null)
        {
            InsertCardFirstInDeck(_lastCard);

            _lastCard = null;
        }

        // RecommendedGames is announced before the count is taken and before every other property
        // is re-announced.
        RaisePropertyChanged("RecommendedGames", RecommendedGames);
        _recommendedGamesCount = _currentRecommendedGames.NullSafeCount();
        RaiseAllPropertiesChanged();

        // Set only after the first build finishes, and never cleared in this class.
        _areRecommendedGamesReady = true;
    }

    public bool AreRecommendedGamesReady
    {
        get { return _areRecommendedGamesReady; }
    }

    private IEnumerator PostFadeOutAnimationRoutine(RecommendedGamesCardViewModel.PassFadeOutAnimationCompleteEvent evt)
    {
        // Waits one frame before reading the stack's top card.
        yield return null;

        // Read before Pop, so it is the card the action was made on.
        RecommendedGamesCardViewModel currentViewModel = _recommendedGamesStack.Current as RecommendedGamesCardViewModel;
        if (evt.Action == RecommendedGameAction.Play)
        {
            PostPlayUpdate(currentViewModel);
        }
        // Runs for every action; only the action that fits the current onboarding step moves
        // onboarding forward.
        ProgressOnboardingIfNecessary(evt.Action);

        if (evt.Action == RecommendedGameAction.Defer && currentViewModel != null) {
            // A deferred card returns to the queue unless its title is already there, and then the
            // whole queue is written to disk.
            AddCardToQueuedGames(currentViewModel.AssignedRecommendedGamesCard);
            SaveQueuedRecommendedGamesInCache();
        }

        // Layout is turned back on, which Dismiss had turned off, before the card is popped.
        _recommendedGamesStack.AllowLayout(true);
        _recommendedGamesStack.Pop();
        _recommendedGamesCount--;

        // Runs after the count has gone down, so it sees the number of cards still left.
        PostPassPlayUpdate();
    }

    /// <summary>
    /// Each of the four card sources has its own cache file under the persistent data path.
    /// </summary>
    private static string CachedQueuedRecommendedGamesFilenameForSuggestedUsers
    {
        get { return Path.Combine(IOUtility.PersistentDataPath, "QueuedRecommendedGamesSuggestedUsers-v1.dat"); }
    }

    private static string CachedQueuedRecommendedGamesFilenameForTournaments
    {
        get { return Path.Combine(IOUtility.PersistentDataPath, "QueuedRecommendedGamesTournaments-v1.dat"); }
    }

    private static string CachedQueuedRecommendedGamesFilenameForFastPlays
    {
        get { return Path.Combine(IOUtility.PersistentDataPath, "QueuedRecommendedGamesFastPlays-v1.dat"); }
    }

    private static string CachedQueuedRecommendedGamesFilenameForTowers
    {
        get { return Path.Combine(IOUtility.PersistentDataPath, "QueuedRecommendedGamesTowers-v1.dat"); }
    }

    /// <summary>
    /// Rebuilds cards in a fixed order: tournaments, towers, fast plays, then suggested users. The
    /// queue's earlier order is not kept, and the result is a new list, empty when nothing was
    /// cached.
    /// </summary>
    private List<RecommendedGamesCard> CachedQueuedRecommendedGames
    {
        get
        {
            var cachedTournaments = LocalStorage.GetObject<List<ClientTournamentDto>>(CachedQueuedRecommendedGamesFilenameForTournaments);
            var cachedTowers = LocalStorage.GetObject<List<TowerInfoModel>>(CachedQueuedRecommendedGamesFilenameForTowers);
            var cachedFastPlays = LocalStorage.GetObject<List<SitAndGoTierModel>>(CachedQueuedRecommendedGamesFilenameForFastPlays);
            var cachedSocialUsers = LocalStorage.GetObject<List<SuggestedUser>>(CachedQueuedRecommendedGamesFilenameForSuggestedUsers);

            List<RecommendedGamesCard> cachedCards = new List<RecommendedGamesCard>();

            if (cachedTournaments.NullSafeCount() > 0)
            {
                foreach (ClientTournamentDto dto in cachedTournaments)
                {
                    RecommendedGamesCard card = new RecommendedGamesCard();
                    card.CreateCardWithTournamentDto(dto);
                    cachedCards.Add(card);
                }
            }

            if (cachedTowers.NullSafeCount() > 0)
            {
                foreach (TowerInfoModel towerModel in cachedTowers)
                {
                    RecommendedGamesCard card = new RecommendedGamesCard();
                    card.CreateCardWithTowerInfo(towerModel);
                    cachedCards.Add(card);
                }
            }

            if (cachedFastPlays.NullSafeCount() > 0)
            {
                foreach (SitAndGoTierModel fastPlayModel in cachedFastPlays)
                {
                    RecommendedGamesCard card = new RecommendedGamesCard();
                    card.CreateCardWithSitAndGoTierModel(fastPlayModel);
                    cachedCards.Add(card);
                }
            }

            if (cachedSocialUsers.NullSafeCount() > 0)
            {
                foreach (SuggestedUser suggestedUser in cachedSocialUsers)
                {
                    RecommendedGamesCard card = new RecommendedGamesCard();
                    card.CreateCardWithSuggestedUser(suggestedUser);
                    cachedCards.Add(card);
                }    
            }


            return cachedCards;
        }
    }

    /// <summary>
    /// Sorts each queued card by the first payload it holds, checked as suggested user, tournament,
    /// tower, then fast-play tier. A card with none of these is not saved.
    /// </summary>
    void SaveQueuedRecommendedGamesInCache()
    {
        List<SuggestedUser> suggestedUsers = new List<SuggestedUser>();
        List<SitAndGoTierModel> fastPlays = new List<SitAndGoTierModel>();
        List<ClientTournamentDto> tournaments = new List<ClientTournamentDto>();
        List<TowerInfoModel> towers = new List<TowerInfoModel>();
        
        foreach (RecommendedGamesCard card in QueuedGames)
        {
            if (card.SuggestedUser != null)
            {
                suggestedUsers.Add(card.SuggestedUser);
            }
            else if (card.CardTournament != null)
            {
                tournaments.Add(card.CardTournament);
            }
            else if (card.CardTower != null)
            {
                towers.Add(card.CardTower);
            }
            else if (card.CardFastPlayTier != null)
            {
                fastPlays.Add(card.CardFastPlayTier);
            }
        }


        // The four files are written separately and without waiting, so their writes may finish in
        // any order.
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForTournaments, tournaments);
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForFastPlays, fastPlays);
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForTowers, towers);
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForSuggestedUsers, suggestedUsers);
    }

    /// <summary>
    /// Writes the same empty list to all four cache files, which removes every queued card kept on
    /// disk.
    /// </summary>
    void ClearCachedQueuedRecommendedGames()
    {
        List<SuggestedUser> empty = new List<SuggestedUser>();
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForTournaments, empty);
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForFastPlays, empty);
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForTowers, empty);
        LocalStorage.SaveObjectAsync(CachedQueuedRecommendedGamesFilenameForSuggestedUsers, empty);
    }

    /// <summary>
    /// Asks the server for a game against the invited user as a phantom opponent, then passes the
    /// response and the callback on to EnterGame.
    /// </summary>
    private void StartPhantomGame(string phantomUserId, System.Action<bool> callback ) {
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePhantomGame(phantomUserId, PhantomUserType.Phantom, StartContext.newGameOverlay, (gameResponse) =>
            {
                EnterGame(gameResponse, callback);
            });
        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// There are three outcomes. An error shows an alert, data downloads the game and shows its
    /// board, and an empty response does nothing else. The callback receives false in each of them,
    /// which IsLoading uses to end loading.
    /// </summary>
    private void EnterGame(Response<GameGetResponse> gameResponse, Action<bool> action) {
        if (gameResponse.Error != null)
        {
            DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                    Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
                });

            if (action != null) {
                action.Invoke(false);
            }
        }
        else if (gameResponse.Data != null)
        {
            // The callback waits for the download to finish, whether it succeeds or fails.
            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId,
                                                                         (error, game) =>
            {
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogError("Null received for GetGame even though there was no error reported");
                    }
                    DomainEvents.Raise(new AlertEvent()
                        {
                            Title = LocalizationManager.GetString("OpenGameErrorTitle", null, null),
                            Message = LocalizationManager.GetString("OpenGameErrorMessage", null, null),
                        });
                }
                else
                {
                    // The board opens only when the download gave a game and no error.
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show(false);
                    });

                }

                if(action != null) {
                    action.Invoke(false);
                }
            });
        }
        else {
            if (action != null) {
                action.Invoke(false);
            }
        }
    }

    /// <summary>
    /// Chooses the start path from the card type: phantom cards go through a Facebook invite, Match
    /// of the Day goes through the suggested-users manager, and every other type creates a game
    /// against the card's opponent id.
    /// </summary>
    private void PlayUser(RecommendedGamesCardViewModel gameCardViewModel, Action<bool> callback)
    {
        if (gameCardViewModel == null)
        {
            if (callback != null)
            {
                callback.Invoke(false);
            }

            return;
        }

        // A phantom card first sends a Facebook invite using the suggested user's invite token;
        // the game is created only for the recipient the invite returns.
        if( gameCardViewModel.AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.PhantomGames ) {

            var dto = new InvitableFriendDto { InviteToken = gameCardViewModel.AssignedRecommendedGamesCard.SuggestedUser.InviteToken };
            FacebookManager _fb = TorneVik.Common.CommonServiceFactory.GetService<FacebookManager>();

            _fb.InviteFriend(dto, gameResponse =>
            {
                // A cancelled invite is handled the same way as a failed one: an alert is shown
                // and the callback gets false.
                if (gameResponse.Error != null || gameResponse.Cancelled)
                {
                    DomainEvents.Raise(new AlertEvent
                        {
                            Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                            Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
                        });

                    if (callback != null)
                    {
                        callback.Invoke(false);
                    }
                }
                else if (gameResponse.To != null && gameResponse.To.NullSafeCount() > 0) {
                    // The first recipient id becomes the phantom opponent of the new game.
                    StartPhantomGame(gameResponse.To.First(), callback); // there will only ever be one invitee
                }
            });
        }
        else if (gameCardViewModel.AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay)
        {
            // Requires the card's suggested user to be of Match of the Day type as well; otherwise
            // this branch starts nothing.
            if (gameCardViewModel.AssignedRecommendedGamesCard.SuggestedUser != null &&
                gameCardViewModel.AssignedRecommendedGamesCard.SuggestedUser.Type == TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay)
            {
                IsCreatingGame = true;
                _suggestedUsersManager.StartMatchOfTheDayGame((newGame) =>
                {
                    if (newGame != null)
                    {
                        CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
                        {
                            gameboardView.Game = newGame;
                            gameboardView.Show(false);
                        });

                    }

                    if (callback != null)
                    {
                        callback.Invoke(false);
                    }
                }, StartContext.suggestedUserMotd);
            }
        }
        else
        {
            // The start context is rgpUserCard by default and rgPromotedUserCard for SmartMatch
            // cards.
            StartContext startContext = StartContext.rgpUserCard;
            if (gameCardViewModel.AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.SmartMatch)
            {
                startContext = StartContext.rgPromotedUserCard;
            }

            IsCreatingGame = true;

            // OpponentId is a string. If it is not a number, TryParse leaves 0, and 0 is passed as
            // the opponent.
            int opponentId = 0;
            int.TryParse(gameCardViewModel.AssignedRecommendedGamesCard.OpponentId, out opponentId);

            CommonServiceFactory.GetService<GamesManager>().CreateGame(opponentId,
                                                                       startContext, 
                                                                       (error, game) => {
                // Cleared as soon as the server answers, before any board is loaded.
                IsCreatingGame = false;

                if (error == null && game != null)
                {
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
                        {
                            gameboardView.Game = game;
                            gameboardView.Show(false);
                        });
                }
                
                if (callback != null)
                {
                    callback.Invoke(false);
                }
            }, null);
        }
    }

    private void PlayTournament(RecommendedGamesCardViewModel gameCardViewModel, Action<bool> callback)
    {
        // The callback is invoked right after the entry request, without waiting for it to finish.
        _tournamentManager.EnterTournament(gameCardViewModel.AssignedRecommendedGamesCard.TournamentId, StartContext.rgTournamentCard);

        if (callback != null)
        {
            callback.Invoke(false);
        }
    }

    private void PlayFastPlay(RecommendedGamesCardViewModel gameCardViewModel, Action<bool> callback)
    {
        // Loading ends before the confirm dialog opens, so the dialog is never covered by the
        // loading popup.
        if (callback != null)
        {
            callback.Invoke(false);
        }
            
        // The fast-play game is created only if the confirm action runs, using the tier id, entry
        // quantity and commodity key stored on the card.
        FastPlayConfirmViewModel.ShowConfirmDialog(gameCardViewModel.AssignedRecommendedGamesCard.SitAndGoTier, () => {
            _fastPlayManager.CreateFastPlayGame(
                gameCardViewModel.AssignedRecommendedGamesCard.FastPlayTierId,
                gameCardViewModel.AssignedRecommendedGamesCard.FastPlayNextEntryCommodityQuantity,
                gameCardViewModel.AssignedRecommendedGamesCard.FastPlayNetEntryCommodityKey,
                StartContext.rgFastPlayCard);
        }, null);
    }

    private void PlayDms(RecommendedGamesCardViewModel gameCardViewModel, Action<bool> callback)
    {
        // The tower view is pushed only when the card has a tower with a status; in every case the
        // callback still runs afterwards.
        if (gameCardViewModel.AssignedRecommendedGamesCard.CardTower != null && gameCardViewModel.AssignedRecommendedGamesCard.CardTower.Status != null)
        {
            DMSTowerViewModel view = CommonServiceFactory.GetService<Views>().DMSTowerView;
            view.Tower = gameCardViewModel.AssignedRecommendedGamesCard.CardTower;

            CommonServiceFactory.GetService<RootViewStack>().Push(view, false, true);
        }

        if (callback != null)
        {
            callback.Invoke(false);
        }
    }

    void PostPlayUpdate(RecommendedGamesCardViewModel gameCardViewModel)
    {
        // This guard drops a second Play while a game is still starting; the false passed back by
        // the callback ends loading.
        if (!IsLoading)
        {
            IsLoading = true;
            StartGame(gameCardViewModel, (isLoading) =>
                {
                    IsLoading = isLoading;
                });
        }
    }

    void StartGame(RecommendedGamesCardViewModel gameCardViewModel, System.Action<bool> callback)
    {
        // Any card with a suggested user goes to PlayUser whatever its Type; the switch below only
        // handles cards without one.
        if (gameCardViewModel.AssignedRecommendedGamesCard.SuggestedUser != null)
        {
            PlayUser(gameCardViewModel, callback);
        }
        else
        {
            switch (gameCardViewModel.AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    PlayTournament(gameCardViewModel, callback);
                    break;

                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    PlayDms(gameCardViewModel, callback);
                    break;

                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                    PlayFastPlay(gameCardViewModel, callback);
                    break;
            }
        }
    }

    void PostPassPlayUpdate()
    {
        // Three cases. An empty deck is rebuilt. One card left is kept and the deck is rebuilt
        // around it. Otherwise, once the promoted-buddy window has reached the end of the list,
        // suggested users are reloaded.
        if (!RecommendedGamesAvailable)
        {
            StartCoroutine(OnRecommendedGamesReady());
        }
        else if (_recommendedGamesCount == 1)
        {
            // Example: a deck of 5 is popped down to 1; that last card is saved and is put first
            // in the rebuilt deck.
            _lastCard = RecommendedGames.Last();
            StartCoroutine(OnRecommendedGamesReady());
        }
        else if(SuggestedUsersNeedReload)
        {
            // The offset goes back to 0 so the reloaded list is read from its start.
            PromotedBuddiesIndex = 0;
            _suggestedUsersManager.UpdateSuggestedUsers(true, null);
        }

        // Undoes AdjustOccluder now that the card has left the stack.
        ResetOccluder();
    }
                    
    #endregion

    /// <summary>
    /// Applies Play at once through PostFadeOutAnimationRoutine without a fade-out; DragDroppedRect
    /// calls this at the end of a drag.
    /// </summary>
    public void PlayCurrent()
    {
        if (ShouldBlockSwipingInOnboarding(RecommendedGameAction.Play))
        {
            return;
        }

        StartCoroutine(PostFadeOutAnimationRoutine(new RecommendedGamesCardViewModel.PassFadeOutAnimationCompleteEvent() { Action = RecommendedGameAction.Play }));
    }

    public void DismissCurrent()
    {
        if (ShouldBlockSwipingInOnboarding(RecommendedGameAction.Dismiss))
        {
            return;
        }

        // Dismiss skips the fade-out as well; neither requeue nor game start follows it.
        StartCoroutine(PostFadeOutAnimationRoutine(new RecommendedGamesCardViewModel.PassFadeOutAnimationCompleteEvent() { Action = RecommendedGameAction.Dismiss }));
    }

    public void DeferCurrent()
    {
        if (ShouldBlockSwipingInOnboarding(RecommendedGameAction.Defer))
        {
            return;
        }

        // Defer without animation: the top card goes back to the queue and to disk.
        StartCoroutine(PostFadeOutAnimationRoutine(new RecommendedGamesCardViewModel.PassFadeOutAnimationCompleteEvent() { Action = RecommendedGameAction.Defer }));     
    }

    void AdjustOccluder()
    {
        // The occluder is found once among the child objects and then reused.
        if (_occluder == null)
        {
            _occluder = GetComponentInChildren<OccludeChildren>();
        }

        if (_occluder != null)
        {
            // Example: a value of 1 is saved and raised to 2, while a value of 3 is saved and left
            // as it is.
            _origOccluderActive = _occluder.NumTopmostActive;

            if (_occluder.NumTopmostActive < 2)
                _occluder.NumTopmostActive = 2;
        }
    }

    void ResetOccluder()
    {
        if (_occluder != null)
        {
            _occluder.NumTopmostActive = _origOccluderActive;
        }
    }

    /// <summary>
    /// Returns false for every action, so the guard in each caller never returns early.
    /// </summary>
    bool ShouldBlockSwipingInOnboarding(RecommendedGameAction action)
    {
        return false;
    }

    #region Link to View

    public void ReceivedClickDefer()
    {
        if (ShouldBlockSwipingInOnboarding(RecommendedGameAction.Defer))
        {
            return;
        }

        // Only starts the animation; the requeue happens when the card raises
        // PassFadeOutAnimationCompleteEvent after fading out.
        MoveCurrentWithFadeOutAnimation(RecommendedGameAction.Defer);
    }

    public void ReceivedClickPlay()
    {
        if (ShouldBlockSwipingInOnboarding(RecommendedGameAction.Play))
        {
            return;
        }

        // The game starts only after the card's fade-out ends and its completion event reaches
        // PostFadeOutAnimationRoutine.
        MoveCurrentWithFadeOutAnimation(RecommendedGameAction.Play);
    }

    void MoveCurrentWithFadeOutAnimation(RecommendedGameAction action)
    {
        // Nothing happens when the top of the stack is not a card view model.
        RecommendedGamesCardViewModel currentViewModel = _recommendedGamesStack.Current as RecommendedGamesCardViewModel;
        if (currentViewModel != null)
        {
            _recommendedGamesStack.AllowLayout(action != RecommendedGameAction.Dismiss); //do not allow the deck to refresh in case this is an air swipe
            currentViewModel.PlayFadeOutAnimation(action);
            _animator.SetTrigger("FadeStackSwap");

            // Raised for the fade and restored after the pop or when a reset finishes.
            AdjustOccluder();
        }
    }
    #endregion

    #region Element Generation

    protected override void OnEnable()
    {
        base.OnEnable();

        // Turns layout back on in case a Dismiss turned it off before the object was disabled.
        _recommendedGamesStack.AllowLayout(true);
    }

    public bool RecommendedGamesAvailable
    {
        // Example: once the stack has received data and has nothing left, this gives false even
        // while the deck list still holds cards. Before any data arrives, a non-empty deck is
        // enough.
        get { return (_recommendedGamesStack.HasValuesRemaining || !_recommendedGamesStack.HasReceivedData) && RecommendedGames.NullSafeCount() > 0; }
    }

    public IEnumerable<RecommendedGamesCard> RecommendedGames
    {
        get { return _currentRecommendedGames; }
    }

    /// <summary>
    /// A lazy iterator, so each enumeration runs the generators again and reshuffles them, and
    /// SmartMatch enumeration may move PromotedBuddiesIndex. Users come first in the order listed,
    /// then daily and premium tournaments, towers and fast plays.
    /// </summary>
    private IEnumerable<RecommendedGamesCard> GenerateDeckOfRecommendedGamesCards
    {
        get
        {
            // InGameBuddies is not in this order, so such users never yield a card here even
            // though ApplicableSuggestedUsers keeps them.
            List<SuggestedUserType> order = new List<SuggestedUserType>() { //processing order
                SuggestedUserType.MatchOfTheDay, SuggestedUserType.SmartMatch, SuggestedUserType.Friend, SuggestedUserType.ImplicitAppInvite
            };

            foreach (var orderType in order)
            {
                foreach (SuggestedUser card in GenerateSuggestedUsersByType(orderType))
                {
                    RecommendedGamesCard newCard = new RecommendedGamesCard();
                    newCard.CreateCardWithSuggestedUser(card);
                    yield return newCard;
                }
            }
    
            IEnumerable<ClientTournamentDto> dailyTournaments = GenerateTournaments(TournamentType.Daily);
            foreach (ClientTournamentDto tournament in dailyTournaments)
            {
                RecommendedGamesCard newCard = new RecommendedGamesCard();
                newCard.CreateCardWithTournamentDto(tournament);
                yield return newCard;
            }

            IEnumerable<ClientTournamentDto> premiumTournaments = GenerateTournaments(TournamentType.BigTop);
            foreach (ClientTournamentDto tournament in premiumTournaments)
            {
                RecommendedGamesCard newCard = new RecommendedGamesCard();
                newCard.CreateCardWithTournamentDto(tournament);
                yield return newCard;
            }


            IEnumerable<TowerInfoModel> towers = GenerateDmsTowers();
            foreach (TowerInfoModel tower in towers)
            {
                RecommendedGamesCard newCard = new RecommendedGamesCard();
                newCard.CreateCardWithTowerInfo(tower);
                yield return newCard;
            }


            IEnumerable<SitAndGoTierModel> fastPlays = GenerateFastPlays();
            foreach (SitAndGoTierModel fastPlay in fastPlays)
            {
                RecommendedGamesCard newCard = new RecommendedGamesCard();
                newCard.CreateCardWithSitAndGoTierModel(fastPlay);
                yield return newCard;
            }
            
        }
    }

    IEnumerable<RecommendedGamesCard> RandomizeDeck(IEnumerable<RecommendedGamesCard> deck)
    {
        if (deck == null)
            return null;

        // Shuffle runs first; the ToList below then fixes one order for the deck.
        deck = deck.Shuffle();

        RecommendedGamesCard matchOfTheDay = null;

        List<RecommendedGamesCard> sortedDeck = deck.ToList();

        // If several Match of the Day cards exist, the last one found is the one moved.
        foreach (RecommendedGamesCard card in sortedDeck)
        {
            if (card.Type == RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay)
            {
                matchOfTheDay = card;
            }
        }

        if (matchOfTheDay != null)
        {
            sortedDeck.Remove(matchOfTheDay);
            // After the shuffle, Match of the Day is always the first card.
            sortedDeck.Insert(0, matchOfTheDay);
        }

        return sortedDeck;
    }

    IEnumerable<RecommendedGamesCard> SortDeckForOnboarding(IEnumerable<RecommendedGamesCard> deck)
    {
        if (deck == null)
            return null;

        deck = deck.Shuffle();

        // Keeps only cards whose suggested user is SmartMatch or Match of the Day; tournaments,
        // towers and fast plays are left out.
        var sortedDeck = deck.Where(x => x.SuggestedUser != null && (x.SuggestedUser.Type == TorneVik.Dice.Common.SuggestedUserType.SmartMatch || x.SuggestedUser.Type == TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay)).ToList();
        var motd = sortedDeck.Where( x => x.SuggestedUser != null && x.SuggestedUser.Type == TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay).ToList();

        // Example: [S, M, S, S] has M removed to give [S, S, S], and M is then inserted at index 2
        // to give [S, S, M, S]. Decks of 2 or fewer cards keep their shuffled order.
        if( motd.Any() && sortedDeck.NullSafeCount() > 2 )
        {
            sortedDeck.Remove( motd.First() );
            sortedDeck.Insert( 2, motd.First() );
        }

        return sortedDeck;
    }

    IEnumerable<SuggestedUser> GenerateSuggestedUsersByType(SuggestedUserType type)
    {
        // The count comes from the card type mapped from the user type, for example SmartMatch
        // maps to NumPromotedBuddiesForRecommendedGames.
        int numberOfUsers = NumberOfCardsToLoadByType( RecommendedGamesCardTypeBySuggestedUserType(type) );
        
        // The manager is tested through its implicit conversion to bool.
        if (_suggestedUsersManager)
        {
            
            IEnumerable<SuggestedUser> availableUsersForType = ApplicableSuggestedUsers.Where(x => x.Type == type);
            int currentCount = 0;
            int originalNumberOfUsers = numberOfUsers;

            // SmartMatch users keep their list order so the saved offset refers to the same users
            // each time; other types are shuffled.
            if (type != TorneVik.Dice.Common.SuggestedUserType.SmartMatch)
            {
                availableUsersForType = availableUsersForType.Shuffle();
            }

            foreach(SuggestedUser user in availableUsersForType) {
                currentCount++;

                // Example: with a limit of 3, an offset of 2 and 10 promoted users, users 1 and 2
                // are skipped and the limit grows to 5. Users 3, 4 and 5 are yielded, and at user
                // 6 the offset becomes 5 and the loop stops.
                if(type == TorneVik.Dice.Common.SuggestedUserType.SmartMatch && currentCount <= PromotedBuddiesIndex) {
                    numberOfUsers = originalNumberOfUsers + PromotedBuddiesIndex;
                }
                else if(currentCount > numberOfUsers) {
                    // If the list runs out before the limit is passed, the offset stays as it was.
                    if (type == TorneVik.Dice.Common.SuggestedUserType.SmartMatch)
                    {
                        PromotedBuddiesIndex = currentCount-1;
                    }
                    break;
                }
                else {
                    yield return user;
                }
            }
        }
    }

    IEnumerable<ClientTournamentDto> GenerateTournaments(TournamentType type)
    {
        // Daily uses the daily count setting; every other type, including BigTop, uses the premium
        // count.
        int numberOfTournaments = (type == TournamentType.Daily ) ? NumberOfCardsToLoadByType(RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily) 
                                                                                : NumberOfCardsToLoadByType(RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium);

        if( _tournamentManager != null && _tournamentManager.ActiveTournaments.NullSafeCount() > 0 )
        {
            // Only tournaments that can be entered now and are of the requested type are offered.
            IEnumerable<ClientTournamentDto> activeTournaments = _tournamentManager.ActiveTournaments.Where( x => x.IsEnterable && x.TournamentMetadata.Type == type );
            activeTournaments = activeTournaments.Shuffle(); //need this to show all tournaments before repeating, since tournaments age out quickly

            int currentCount=0;

            foreach(ClientTournamentDto tournament in activeTournaments) {
                currentCount++;

                // A limit of 0 or less yields nothing, because the first count of 1 is already
                // over the limit.
                if(currentCount > numberOfTournaments) {
                    break;
                }
                else {
                    yield return tournament;
                }
            }
        }
    }

    IEnumerable<TowerInfoModel> GenerateDmsTowers()
    {
        // Towers are limited by NumDmsForRecommendedGames and yield nothing when the manager is
        // missing or has no towers.
        int numberOfTowers = NumberOfCardsToLoadByType( RecommendedGamesCard.RecommendedGamesCardType.Dms );

        if( _towersManager != null && _towersManager.Towers.NullSafeCount() > 0 )
        {
            // Only towers whose IsActive returns true are offered.
            IEnumerable<TowerInfoModel> activeTowers = _towersManager.Towers.Where( x => x.IsActive() );
            activeTowers = activeTowers.Shuffle(); //necessary shuffle to make top towers more random
            
            int currentCount=0;
            
            foreach(TowerInfoModel tower in activeTowers) {
                currentCount++;
                
                if(currentCount > numberOfTowers) {
                    break;
                }
                else {
                    yield return tower;
                }
            }
        }
    }

    IEnumerable<SitAndGoTierModel> GenerateFastPlays() {
        // Every tier is a candidate with no activity filter; shuffling picks which ones fit under
        // the configured limit.
        int numberOfFastPlays = NumberOfCardsToLoadByType(RecommendedGamesCard.RecommendedGamesCardType.FastPlay);

        if( _fastPlayManager != null && _fastPlayManager.FastPlayTiers.NullSafeCount() > 0 )
        {
            IEnumerable<SitAndGoTierModel> activeFastPlays = _fastPlayManager.FastPlayTiers;
            activeFastPlays = activeFastPlays.Shuffle();
            
            int currentCount=0;
            
            foreach(SitAndGoTierModel game in activeFastPlays) {
                currentCount++;
                
                if(currentCount > numberOfFastPlays) {
                    break;
                }
                else {
                    yield return game;
                }
            }
        }
    }

    /// <summary>
    /// Builds a new list on each call and never returns null. Match of the Day users come only from
    /// MatchOfTheDayUser, because that type is not among the four kept from SuggestedUsers.
    /// </summary>
    List<SuggestedUser> ApplicableSuggestedUsers
    {
        get
        {
            if (_suggestedUsersManager != null && _suggestedUsersManager.SuggestedUsers != null)
            {
                List<SuggestedUser> suggestedUsers = new List<SuggestedUser>();

                List<SuggestedUserType> applicableTypes = new List<SuggestedUserType>() {
                    TorneVik.Dice.Common.SuggestedUserType.SmartMatch, // Promoted buddies
                    TorneVik.Dice.Common.SuggestedUserType.Friend, // Facebook friends
                    TorneVik.Dice.Common.SuggestedUserType.ImplicitAppInvite, // Phantom games
                    TorneVik.Dice.Common.SuggestedUserType.InGameBuddies, // Existing player buddies
                }; 

                foreach (SuggestedUser suggestedUser in _suggestedUsersManager.SuggestedUsers.NullSafeEnumerable())
                {
                    if (applicableTypes.Contains(suggestedUser.Type))
                    {
                        suggestedUsers.Add(suggestedUser);
                    }
                }

                // Added after the filtered users, so a Match of the Day user appears last before
                // any shuffle.
                SuggestedUser motd = _suggestedUsersManager.MatchOfTheDayUser;
                if (motd != null)
                {
                    suggestedUsers.Add(motd);
                }

                if (suggestedUsers.Count > 0)
                {
                    return suggestedUsers;
                }
            }

            return new List<SuggestedUser>();
        }
    }

    #endregion

    #region New Game

    public void OpenGame()
    {
        // InvokedFrom records this class's name on the overlay before it is pushed.
        NewGameOverlayViewModel newGameOverlay = CommonServiceFactory.GetService<Views>().NewGameOverlayView;
 
        if ( newGameOverlay != null )
        {
            newGameOverlay.InvokedFrom = typeof(RecommendedGamesModuleViewModel).Name;
            CommonServiceFactory.GetService<RootViewStack>().Push(newGameOverlay, true, true);
        }
    }

    public bool NoMoreLabelActive
    {
        // Fixed at false.
        get { return false; }
    }

    public bool IsCreatingGame
    {
        get { return _isCreatingGame; }
        set
        {
            // The change is raised on every set, even when the value is the same as before.
            _isCreatingGame = value;
            RaisePropertyChanged("IsCreatingGame", _isCreatingGame);
        }
    }

    public bool SuggestedUsersNeedReload
    {
        get { 
            // With no promoted users there is nothing to page through, so no reload is needed.
            int numPromotedBuddies = ApplicableSuggestedUsers.Where(x => x.Type == SuggestedUserType.SmartMatch).NullSafeCount();
            if(numPromotedBuddies == 0) {
                return false;
            }

            // Example: an offset of 5 plus a limit of 3 makes 8; with 8 promoted users, 8 >= 8
            // gives true.
            return (PromotedBuddiesIndex + NumberOfCardsToLoadByType(RecommendedGamesCard.RecommendedGamesCardType.SmartMatch)) >= ApplicableSuggestedUsers.Where(x => x.Type == SuggestedUserType.SmartMatch).NullSafeCount();
        }
    }

    #endregion

    public void OnRecommendedDrag(Vector2 offset)
    {
        // Only the horizontal distance counts: an offset of -50 gives 0.5, and 250 is clamped to
        // 1.
        _recommendedGamesStack.PushElementAmount = Mathf.Clamp(Mathf.Abs(offset.x)/100f, 0f, 1f);
    }

    /// <summary>
    /// Types without a card mapping return Unknown, which NumberOfCardsToLoadByType turns into a
    /// limit of 0.
    /// </summary>
    public RecommendedGamesCard.RecommendedGamesCardType RecommendedGamesCardTypeBySuggestedUserType(SuggestedUserType suggestedUserType)
    {
        switch (suggestedUserType)
        {
            case SuggestedUserType.Friend:
                return RecommendedGamesCard.RecommendedGamesCardType.FacebookFriends;

            case SuggestedUserType.InGameBuddies:
                return RecommendedGamesCard.RecommendedGamesCardType.Buddies;

            case SuggestedUserType.ImplicitAppInvite:
                return RecommendedGamesCard.RecommendedGamesCardType.PhantomGames;

            case SuggestedUserType.MatchOfTheDay:
                return RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay;

            case SuggestedUserType.SmartMatch:
                return RecommendedGamesCard.RecommendedGamesCardType.SmartMatch;

            default:
                return RecommendedGamesCard.RecommendedGamesCardType.Unknown;
        }
    }

    public void Reset()
    {
        // Skips exactly one reset after a drag that already played or deferred the card.
        if (_ignoreResetDrag)
        {
            _ignoreResetDrag = false;
            return;
        }

        // The reset is delayed one frame by the coroutine below.
        StartCoroutine(ResetDeferred());
    }

    private IEnumerator ResetDeferred()
    {
        // Starts the float-back one frame later.
        yield return null;

        // Skip the intermediate frame for reset animations
        _recommendedGamesStack.FloatFrameBackToFront();
    }

    public void FloatFrameBackToFrontCompleted()
    {
        // Restores the occluder count once the card has floated back to the front.
        if (_recommendedGamesStack != null)
        {
            ResetOccluder();
        }
    }

    private bool AddCardToQueuedGames(RecommendedGamesCard card)
    {
        // Refuses to add when there is no queue or when a queued card already has the same title,
        // and returns false in those cases.
        if (QueuedGames == null)
        {
            return false;
        }

        foreach (RecommendedGamesCard queuedGame in QueuedGames)
        {
            if (queuedGame.CardTitle == card.CardTitle)
            {
                return false;
            }
        }

        // Only memory is changed; PostFadeOutAnimationRoutine writes the cache after a defer.
        _queuedGames.Add(card);
        return true;
    }

    private void ProgressOnboardingIfNecessary(RecommendedGameAction action)
    {
        // Onboarding moves in a chain: defer at the pass step leads to the dismiss step, dismiss
        // leads to the play step, and play leads to the turn step.
        if (action == RecommendedGameAction.Defer && _onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesPassCard)
        {
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesDismissCard);
        }
        else if (action == RecommendedGameAction.Dismiss && _onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesDismissCard)
        {
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesPlayCard);
        }
        else if (action == RecommendedGameAction.Play && _onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesPlayCard )
        {
            // Both steps are requested one after the other: first the play-turn step, then
            // completion.
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesPlayTurn);
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.OnboardingCompleted);
        }
    }

    /// <summary>
    /// Clears the queued games and their cached copy.
    /// </summary>
    void ResetQueuedGames()
    {
        // Also run after the queue is copied into the deck, so the deck must hold its own list.
        _queuedGames.Clear();

        ClearCachedQueuedRecommendedGames();
    } 

    int NumOfQueuedGames
    {
        get
        {
            // Counts the in-memory queue only, not the files on disk.
            return _queuedGames.NullSafeCount();
        }
    }

    public List<RecommendedGamesCard> QueuedGames
    {
        get { return _queuedGames; }
    }

    /// <summary>
    /// Kept in PlayerPrefs so the promoted-buddy offset survives restarts; when the key is absent
    /// it reads as 0.
    /// </summary>
    int PromotedBuddiesIndex
    {
        get { return PlayerPrefs.GetInt(PromotedBuddiesIndexKey); }
        set { PlayerPrefs.SetInt(PromotedBuddiesIndexKey, value); }
    }

    /// <summary>
    /// Sets the swipe thresholds in DragDroppedRect: half of the start X, and one and a half times
    /// the start X.
    /// </summary>
    const double DropScreenAreaProportion = .5;
    const string PromotedBuddiesIndexKey = "PromotedBuddiesIndex";
    const string LastDeckRefreshedTimeKey = "LastDeckRefreshedDate";

    void RecordDeckRefresh()
    {
        // Stores server time as a tick count written with the invariant culture, so it parses the
        // same way in any locale.
        PlayerPrefs.SetString(LastDeckRefreshedTimeKey, NetworkService.ApproximateServerTime.Ticks.ToString(CultureInfo.InvariantCulture));
    }

    bool TimedOutSinceLastRefresh(int seconds)
    {
        // A missing key reads as an empty string and counts as timed out.
        string timestamp = PlayerPrefs.GetString(LastDeckRefreshedTimeKey, string.Empty);
        long parsedTimestampNumber = 0;
        if (timestamp != string.Empty && Int64.TryParse(timestamp, out parsedTimestampNumber))
        {
            DateTime lastDeckRefreshedTimeAsDateTime = new DateTime(parsedTimestampNumber);
            double diffInSeconds = (NetworkService.ApproximateServerTime - lastDeckRefreshedTimeAsDateTime).TotalSeconds;

            // Example: with a limit of 600 seconds, an elapsed time of 599.5 gives false and 600
            // gives true.
            if ( diffInSeconds < seconds )
                return false;
        }

        return true;
    }

    public void InsertCardFirstInDeck(RecommendedGamesCard card)
    {
        // Copies the deck into a list so it can be inserted into; the card shows first on the next
        // enumeration.
        List<RecommendedGamesCard> updatedDeck = _currentRecommendedGames.ToList();
        updatedDeck.Insert(0, card);

        _currentRecommendedGames = updatedDeck;
    }

    int NumberOfCardsToLoadByType(RecommendedGamesCard.RecommendedGamesCardType cardType)
    {
        // Without config or without a count table, every type gets a limit of 0.
        if( _configManager == null || _configManager.RecommendedGamesCardNumLoading == null )
        {
            return 0;
        }

        string numString = "0";
        Dictionary<string, string> deckSettings = _configManager.RecommendedGamesCardNumLoading;

        switch (cardType)
        {
            case RecommendedGamesCard.RecommendedGamesCardType.Buddies:

                if (deckSettings.ContainsKey("NumInGameBuddiesForRecommendedGames"))
                {
                    numString = deckSettings["NumInGameBuddiesForRecommendedGames"];
                }
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.Dms:

                if (deckSettings.ContainsKey("NumDmsForRecommendedGames"))
                {
                    numString = deckSettings["NumDmsForRecommendedGames"];
                }
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.FacebookFriends:

                if (deckSettings.ContainsKey("NumFacebookFriendsForRecommendedGames"))
                {
                    numString = deckSettings["NumFacebookFriendsForRecommendedGames"];
                }
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:

                if (deckSettings.ContainsKey("NumFastplayForRecommendedGames"))
                {
                    numString = deckSettings["NumFastplayForRecommendedGames"];
                }
                
            break;
            
            // Match of the Day is always limited to one card and ignores the config.
            case RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay:

                numString = "1";
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.PhantomGames:

                if (deckSettings.ContainsKey("NumPhantomForRecommendedGames"))
                {
                    numString = deckSettings["NumPhantomForRecommendedGames"];
                }
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.SmartMatch:

                if (deckSettings.ContainsKey("NumPromotedBuddiesForRecommendedGames"))
                {
                    numString = deckSettings["NumPromotedBuddiesForRecommendedGames"];
                }
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:

                if (deckSettings.ContainsKey("NumDailyTournamentForRecommendedGames"))
                {
                    numString = deckSettings["NumDailyTournamentForRecommendedGames"];
                }
                
            break;
            
            case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:

                if (deckSettings.ContainsKey("NumPremiumTournamentForRecommendedGames"))
                {
                    numString = deckSettings["NumPremiumTournamentForRecommendedGames"];
                }
                
            break;
        }


        // A value that is not a number gives 0. A negative number is returned as it is, and the
        // generators then yield nothing.
        int condition;
        if (Int32.TryParse(numString, out condition))
        {
            return condition;
        }

        return 0;
    }

    public Transform PassButtonTransform
    {
        get { return _passButtonTransform; }
    }
    
    public Transform PlayButtonTransform
    {
        get { return _playButtonTransform; }
    }

    public bool ShouldShowNewGamebutton
    {
        get
        {
            // Shown whenever there is no onboarding manager; otherwise the manager decides.
            return _onboardingManager == null || _onboardingManager.ShouldShowNewGamebutton;
        }
    }

    public bool IsLoading
    {
        get
        {
            return _isLoading;
        }
        set
        {
            _isLoading = value;

            // True opens the waiting popup once and raises the In transition; false releases the
            // popup and raises the Out transition.
            if( _isLoading && _popup == null )
            {
                _popup = new IndeterminateOperationPopup();
                DomainEvents.Raise(new FullscreenTransitionEvent( FullscreenTransitionState.In ));
            }
            else
            {
                _popup.ReleaseReservation();
                _popup = null;
                DomainEvents.Raise(new FullscreenTransitionEvent( FullscreenTransitionState.Out ));
            }

            // The new value is raised on every set.
            RaisePropertyChanged("IsLoading", value);
        }
    }

    public void DragDroppedRect(Dictionary<string,float> dragEndInfo)
    {
        // Drags that lack either position key are ignored.
        if( !dragEndInfo.ContainsKey("StartingPositionX") || !dragEndInfo.ContainsKey("EndPositionX") )
        {
            return;
        }

        float beginnning = dragEndInfo["StartingPositionX"];
        float final = dragEndInfo["EndPositionX"];

        // Example: a start X of 400 gives thresholds of 200 and 600. Ending below 200 defers the
        // card, ending above 600 plays it, and anything in between changes nothing here.
        double startingRect = (double)beginnning * DropScreenAreaProportion;
        double endingRect = (double)beginnning * (DropScreenAreaProportion + 1.0);
        
        if( (double)final < startingRect )
        {
            // The shared analytics event is filled before DeferCurrent pops the card, so its card
            // type belongs to the card being swiped.
            _analyticsEvent.ActionButton = "decline";
            _analyticsEvent.ActionType = "swipe";
            _analyticsEvent.CardType = ((RecommendedGamesCardViewModel)_recommendedGamesStack.Current).AssignedRecommendedGamesCard.Type.ToString();
            DomainEvents.Raise<Dice.Client.Analytics.UXV5AnalyticsEvent>(_analyticsEvent);
            
            DeferCurrent();
            // Set after the defer so the Reset fired at the end of the drag does not float the
            // next card.
            _ignoreResetDrag = true;
        }
        else if( (double)final > endingRect )
        {
            // Records the accept swipe and the card type before PlayCurrent removes the card.
            _analyticsEvent.ActionButton = "accept";
            _analyticsEvent.ActionType = "swipe";
            _analyticsEvent.CardType = ((RecommendedGamesCardViewModel)_recommendedGamesStack.Current).AssignedRecommendedGamesCard.Type.ToString();
            DomainEvents.Raise<Dice.Client.Analytics.UXV5AnalyticsEvent>(_analyticsEvent);
            
            PlayCurrent();
            _ignoreResetDrag = true;
        }
    }
}
