/*
 * Backs one row of a buddy list, bound to a game buddy (BuddyListItem), a Facebook friend
 * (FriendDto) or an invitable Facebook friend (InvitableFriendDto). SetData stores the raw object
 * and picks a CellType, and the bound properties and actions then switch on that type and cast the
 * stored object through the matching helper property. Play actions either start a PvP game by user
 * id or create a phantom game, and both paths end in EnterGame, which downloads the new game and
 * opens the PvP gameboard. The avatar child is filled from a PlayerDto when data arrives or the
 * cell becomes visible, and unloaded when it is hidden.
 */
using System;
using System.Linq;

using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;

using Facebook.Unity;

using RentaFen;

using UnityEngine;

using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class BuddyCellViewModel : ViewModel
{
    /// <summary>
    /// Records which DTO type _rawInfo holds, and so which helper cast is valid; the bound
    /// properties and actions all branch on it.
    /// </summary>
    public enum CellType
    {
        Buddy,
        FacebookFriend,
        InvitableFacebookFriend
    }
    
    #region Backing Variables
    
    /// <summary>
    /// Holds the object last passed to SetData; it is read only through the typed helpers below.
    /// </summary>
    private object _rawInfo;
    private CellType _cellType;
    /// <summary>
    /// Avatar child found in SetData; it stays null until then, so the visibility handlers and
    /// PopulateAvatar check it before use.
    /// </summary>
    private AvatarViewModel _avatarGroup;
    
    #endregion

    #region Unity Functions

    public BuddyCellViewModel()
    {
    }

    #endregion

    #region Helpers

    /// <summary>
    /// These helpers are plain casts of _rawInfo, so each must be read only when _cellType matches
    /// its type; reading the wrong one throws an InvalidCastException.
    /// </summary>
    private FriendDto _friendInfo
    {
        get
        {
            return (FriendDto)_rawInfo;
        }
    }
    
    private InvitableFriendDto _invitableFriendInfo
    {
        get
        {
            return (InvitableFriendDto)_rawInfo;
        }
    }

    private BuddyListItem _buddyInfo
    {
        get
        {
            return (BuddyListItem)_rawInfo;
        }
    }

    #endregion

    #region Bound Data
    
    /// <summary>
    /// Only game buddies can be removed; RemoveBuddy checks the same rule.
    /// </summary>
    public bool AllowDelete
    {
        get
        {
            return _cellType == CellType.Buddy;
        }
    }
    
    /// <summary>
    /// Invitable friends get the invite label, and every other cell type gets the start-game label.
    /// </summary>
    public string ActionButtonText
    {
        get
        {
            string playText = LocalizationManager.GetString("StartGame");
            if (_cellType == CellType.InvitableFacebookFriend)
            {
                playText = LocalizationManager.GetString("Invite", "Invite", "Invite String to be used anywhere with invite text.");
            }

            return playText;
        }
    }

    /// <summary>
    /// The cell type is chosen from the runtime type of the data, e.g. a FriendDto gives
    /// FacebookFriend. Null data is stored, and the method returns before touching the avatar or
    /// raising property changes.
    /// </summary>
    [SupportedDataTypes(typeof(BuddyListItem), typeof(FriendDto), typeof(InvitableFriendDto))]
    public override void SetData(object data)
    {
        base.SetData(data);

        _rawInfo = data;

        if (data is BuddyListItem)
        {
            _cellType = CellType.Buddy;
        }
        else if (data is FriendDto)
        {
            _cellType = CellType.FacebookFriend;
        }
        else if (data is InvitableFriendDto)
        {
            _cellType = CellType.InvitableFacebookFriend;
        }
        else if (data != null)
        {
            Debug.LogError("This cell has been sent an illegal type: " + data.GetType().ToString());
        }
        else
        {
            return;
        }

        // The avatar lookup, the avatar fill and the change notification for all bound properties
        // run on each non-null SetData, so bindings re-read every property against the new data.
        _avatarGroup = GetComponentInChildren<AvatarViewModel>();
        PopulateAvatar();
        
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Pairs with OnContentHidden: the avatar is loaded again when the content shows and unloaded
    /// when it hides.
    /// </summary>
    protected override void OnContentVisible()
    {
        base.OnContentVisible();

        PopulateAvatar();
    }

    protected override void OnContentHidden()
    {
        base.OnContentHidden();

        if (_avatarGroup != null)
        {
            _avatarGroup.UnloadAvatar();
        }
    }

    /// <summary>
    /// Converts the stored DTO to a PlayerDto through the shim for the current cell type and hands
    /// it to the avatar; without an avatar child the conversion still runs, but its result is
    /// dropped.
    /// </summary>
    private void PopulateAvatar()
    {
        PlayerDto playerDto = null;
        switch (_cellType)
        {
            case CellType.Buddy:
                playerDto = DataTransferObjectShims.BuddyListItemToPlayerDto(_buddyInfo);
                break;

            case CellType.FacebookFriend:
                playerDto = DataTransferObjectShims.FriendDtoToPlayerDto(_friendInfo);
                break;

            case CellType.InvitableFacebookFriend:
                playerDto = DataTransferObjectShims.InvitableFriendDtoToPlayerDto(_invitableFriendInfo);
                break;
        }

        if (_avatarGroup != null)
        {
            _avatarGroup.SetPlayer(playerDto);
        }
    }

    /// <summary>
    /// True for both Facebook cell types, whether or not the friend can be invited.
    /// </summary>
    public bool IsFacebookBuddy
    {
        get
        {
            return _cellType == CellType.FacebookFriend || _cellType == CellType.InvitableFacebookFriend;
        }
    }
    
    /// <summary>
    /// Presence counts as enabled when the DTO has a non-empty presence string; invitable friends
    /// are not checked and always give false.
    /// </summary>
    public bool IsPresenceEnabled
    {
        get
        {
            bool isBuddyListItemPresenceSet = false;

            if (_cellType == CellType.Buddy)
            {
                isBuddyListItemPresenceSet = !_buddyInfo.GetPresenceString().NullSafeEmpty();
            }
            else if (_cellType == CellType.FacebookFriend)
            {
                isBuddyListItemPresenceSet = !_friendInfo.GetPresenceString().NullSafeEmpty();
            } 

            return isBuddyListItemPresenceSet;
        }
    }
    
    /// <summary>
    /// Buddy and Facebook friend names come from their own DTOs; any other type falls through to
    /// the invitable friend's name.
    /// </summary>
    public string PlayerName
    {
        get
        {
            if (_cellType == CellType.Buddy)
            {
                return _buddyInfo.Name;
            }

            if (_cellType == CellType.FacebookFriend)
            {
                return _friendInfo.Name;
            }

            return _invitableFriendInfo.Name;
        }
    }

    /// <summary>
    /// Invitable friends give null; a Facebook friend's UserId can itself be null, which PlayBuddy
    /// reads as zero.
    /// </summary>
    public int? UserId
    {
        get
        {
            if (_cellType == CellType.Buddy)
            {
                return _buddyInfo.Id;
            }

            if (_cellType == CellType.FacebookFriend)
            {
                return _friendInfo.UserId;
            }

            return null;
        }
    }
    
    /// <summary>
    /// Facebook friends get a fixed subtitle, buddies get a count of games, and invitable friends
    /// get a reward line.
    /// </summary>
    public string PlayerSubtitle
    {
        get
        {
            if (_cellType == CellType.FacebookFriend)
            {
                return LocalizationManager.GetString("FBFriendRematchSubtitle", "Play me now", "Subtitle under a user's name in Rematch View.");
            }

            if (_cellType == CellType.Buddy)
            {
                // Both queries look only at games not yet over whose opponent is this buddy.
                // Example: three such games against buddy 7, one of them on your turn, give the
                // your-turn subtitle with 3; with none on your turn, the start-new-game text is
                // formatted with 3 instead.
                var gameService = CommonServiceFactory.GetService<GamesManager>();
                var numberOfActiveGames = gameService.GameSummaries.Where(g => !g.IsGameOver && g.OpponentUserId == _buddyInfo.Id).Count();
                var isThereATurn = gameService.GameSummaries.Where(g => !g.IsGameOver && g.OpponentUserId == _buddyInfo.Id && g.IsYourTurn).Any();
                if (isThereATurn)
                {
                    return string.Format(LocalizationManager.GetString("BuddyRematchSubtitleYourTurn", "Currently Playing {0} Games- Your Turn", "Subtitle under a buddy in rematch view, and it's your turn."), numberOfActiveGames);
                }
                else
                {
                    return string.Format(LocalizationManager.GetString("StartNewGame"), numberOfActiveGames);
                }

            }

            // With no incentives, or a null list, the subtitle is empty; otherwise only the first
            // incentive is shown, as its quantity and the sprite for its commodity key.
            return _invitableFriendInfo.Incentives.NullSafeCount() == 0 
                ? string.Empty 
                : LocalizationManager.GetString("FBInviteRematchSubtitle", "Earn: ~~", "Subtitle under a name to Invite FB User").LeanFormat(_invitableFriendInfo.Incentives[0].Quantity, CommodityStringHelper.GetSprite(_invitableFriendInfo.Incentives[0].CommodityKey));
        }
    }
    
    /// <summary>
    /// The removal itself is left to whatever handles BuddyDeleteRequested; this cell only raises
    /// the event with its buddy item.
    /// </summary>
    public void RemoveBuddy()
    {
        if (_cellType != CellType.Buddy)
        {
            return;
        }
        
        BuddyDeleteRequested buddyRequestedToRemove = new BuddyDeleteRequested();
        buddyRequestedToRemove.BuddyInfo = _buddyInfo;

        DomainEvents.Raise(buddyRequestedToRemove);
    }

    /// <summary>
    /// Picks the action from the cell type and sets the card type for the analytics event, which is
    /// raised once the action has been started, not when it finishes.
    /// </summary>
    public void PlayBuddy()
    {
        string cardType = string.Empty;

        if (_cellType == CellType.InvitableFacebookFriend)
        {
            cardType = "phantom_facebook_friend";
            InviteFriend(_invitableFriendInfo);
        }
        else if (_cellType == CellType.Buddy)
        {
            cardType = "buddy";
            StartGame(_buddyInfo.Id);
        }
        else if (_cellType == CellType.FacebookFriend)
        {
            // A missing UserId is read as 0. Example: a friend with no UserId and Facebook UID
            // 12345 starts a phantom game with user id "12345", while a friend with UserId 42
            // starts a normal game with 42.
            int userId = _friendInfo.UserId.HasValue
                ? _friendInfo.UserId.Value
                : 0;

            if (userId == 0)
            {
                cardType = "facebook_friend_with_account";
                string phantomUserId = _friendInfo.FacebookUid.ToString(); // Phantom users use facebook UIDs as their userId
                StartPhantomGame(phantomUserId);
            }
            else
            {
                cardType = "facebook_friend_with_account";
                StartGame(userId);
            }
        }

        // Track
        DomainEvents.Raise(new UXV5AnalyticsEvent()
        {
            ScreenType = "buddy_list",
            ModuleName = "friend_list",
            CardType = cardType,
            ActionButton = "play",
            ActionType = "click",
        });
    }

    /// <summary>
    /// Invitable friends have no profile path, so the call does nothing for them.
    /// </summary>
    public void ViewProfile()
    {
        if (_cellType == CellType.Buddy)
        {
            ShowStats(DataTransferObjectShims.BuddyListItemToPlayerDto(_buddyInfo));
        }
        else if (_cellType == CellType.FacebookFriend)
        {
            ShowStats(DataTransferObjectShims.FriendDtoToPlayerDto(_friendInfo));
        }
    }

    /// <summary>
    /// The stats view is configured before it is pushed on the root view stack; when the Views
    /// service has no stats view, nothing is shown.
    /// </summary>
    private void ShowStats(PlayerDto playerDto)
    {
        var views = CommonServiceFactory.GetService<Views>();
        if (views.StatsView != null)
        {
            views.StatsView.SetStatsSettings(false, false, playerDto);
            CommonServiceFactory.GetService<RootViewStack>().Push(views.StatsView);
        }
    }

    /// <summary>
    /// The popup and the fullscreen transition In are set up before the request is queued, and both
    /// are undone in the callback before EnterGame runs.
    /// </summary>
    private void StartGame(int userId)
    {
        IndeterminateOperationPopup popUp = new IndeterminateOperationPopup();
        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

        StartContext startContext = StartContext.None;

        // The parent view model's InvokedFrom value is compared with type names to pick the start
        // context; e.g. "TurnsModuleViewModel" gives FreshGamesList, and an unmatched value keeps
        // None.
        string invokedFromViewModel = this.GetParentViewModelValue<string>("InvokedFrom"); // Some ViewModels use this to specify their type when BuddyCellViewModel is instantiated dynamically at runtime
        if (invokedFromViewModel == typeof(HeaderViewModel).Name)
        {
            startContext = StartContext.FriendScreen;
        }
        else if (invokedFromViewModel == typeof(NextGameCellViewModel).Name)
        {
            startContext = StartContext.VictoryScreen;
        }
        else if (invokedFromViewModel == typeof(RecommendedGamesModuleViewModel).Name)
        {
            startContext = StartContext.GamePlaySuggestions;
        }
        else if (invokedFromViewModel == typeof(TurnsModuleViewModel).Name)
        {
            startContext = StartContext.FreshGamesList;
        }
        else if (invokedFromViewModel == typeof(ApplicationRootViewModel).Name)
        {
            startContext = StartContext.BuddyRematchView;
        }

        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePvpBuddyGame(userId, startContext, false, (gameResponse) =>
        {
            // Re-Enable Input - Continue processing
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
            popUp.ReleaseReservation();
            EnterGame(gameResponse);
        });
        TorneVik.Client.Services.NetworkService.QueueNetworkRequest(networkRequest);
    }
    
    /// <summary>
    /// A cancelled invite ends silently and an error shows an alert; otherwise the first recipient
    /// id in To becomes the phantom user id. With no recipients outside the editor, nothing
    /// happens.
    /// </summary>
    private void InviteFriend(InvitableFriendDto invitableFriend)
    {
        FacebookManager facebook = CommonServiceFactory.GetService<FacebookManager>();
        facebook.InviteFriend(invitableFriend, gameResponse =>
        {
            // User canceled request
            if (gameResponse.Cancelled)
            {
                return;
            }

            // Request blew up in Facebook SDK
            if (gameResponse.Error != null)
            {
                Debug.LogError("Error creating game from API: " + gameResponse.Error);
                
                DomainEvents.Raise(new AlertEvent()
                {
                    Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                    Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
                });
            }
            else if (gameResponse.To.NullSafeAny())
            {
                StartPhantomGame(gameResponse.To.First());
            }
            else if (Application.isEditor)
            {
                Debug.Log("You cannot start Phantom games in Editor.");
            }
        });
    }

    /// <summary>
    /// Phantom games started from a cell use the PhantomInvite start context; the popup is released
    /// when the response arrives, before EnterGame.
    /// </summary>
    private void StartPhantomGame(string phantomUserId)
    {
        IndeterminateOperationPopup popup = new IndeterminateOperationPopup();

        NetworkRequest networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePhantomGame(
            phantomUserId: phantomUserId,
            phantomType: PhantomUserType.Facebook,
            startContext: StartContext.PhantomInvite,
            callback: gameResponse =>
            {
                popup.ReleaseReservation();
                EnterGame(gameResponse);
            });
        NetworkService.QueueNetworkRequest(networkRequest);
    }

    /// <summary>
    /// Handles the create response in three ways: an error shows the create-game alert, data
    /// triggers a download of the new game by id, and a response with neither is only logged.
    /// </summary>
    private void EnterGame(Response<GameGetResponse> gameResponse)
    {
        if (gameResponse.Error != null)
        {
            Debug.LogError("Error creating game from API: " + gameResponse.Error);

            DomainEvents.Raise(new AlertEvent()
            {
                Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
            });
        }
        else if (gameResponse.Data != null)
        {
            IndeterminateOperationPopup transitionPopup = new IndeterminateOperationPopup();
            GamesManager gameManager = CommonServiceFactory.GetService<GamesManager>();
            gameManager.DownloadGame(gameResponse.Data.Game.GameId, (error, game) =>
            {
                // The popup is released first, so it is cleared on both the failure and success
                // paths.
                transitionPopup.ReleaseReservation();

                // A null game without an error is logged separately but shows the same open-game
                // alert.
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogError("Null received for GetGame even though there was no error reported");
                    }

                    DomainEvents.Raise(new AlertEvent()
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });

                    return;
                }
                    
                // Loading the board is itself asynchronous; the game is assigned before Show, so
                // the board has it when it appears.
                GameboardsLoader gameboardLoader = CommonServiceFactory.GetService<GameboardsLoader>();
                gameboardLoader.GetPVPGameboardViewModel(gameboardView =>
                {
                    gameboardView.Game = game;
                    gameboardView.Show();
                });
            });
        }
        else
        {
            Debug.Log("Got response with null data");
        }
    }
    #endregion
}
