/*
 * Runs a screen listing Facebook friends who can be invited, sorted by name, with a connect prompt
 * while the user is not connected to Facebook. OnLoaded registers the instance with the service
 * factory, OnEnable runs Setup, and Setup subscribes to Facebook manager property changes and
 * starts a friend refresh. Later friend-list changes reach the bindings through
 * HandleFacebookPropertyChanged. Invites create phantom games that are downloaded and opened on
 * the PvP gameboard, with StartContext supplied by whoever opens the screen.
 */
using System;
using System.Collections.Generic;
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

public class InviteBuddiesViewModel : ViewModel
{
    #region Backing Variables
    
    /// <summary>
    /// Set in Setup and null before it; IsFacebookConnected allows for that, but
    /// ShowFacebookConnect and RefreshBuddiesList dereference it directly.
    /// </summary>
    private FacebookManager _facebookManager;
    /// <summary>
    /// Set in the inspector. An isolated instance also registers itself as the Views service's
    /// InviteBuddies screen, and it only sets up while it is the current view on the root stack.
    /// </summary>
    [SerializeField] private bool _isIsolated = false;
    
    #endregion
    
    #region ViewModel Properties
    
    public StartContext StartContext { get; set; }

    #endregion
    
    #region Unity Functions

    private void OnLoaded()
    {
        CommonServiceFactory.Register(this);

        if (_isIsolated)
        {
            CommonServiceFactory.GetService<Views>().InviteBuddies = this;
        }
    }
    
    /// <summary>
    /// Setup can run on every enable that passes the check, so its subscription must not stack.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        // Only set up the page if you're an isolated view model, or if you're the current view
        if (!_isIsolated || CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            Setup();
        }
    }
    
    private void Setup()
    {
        _facebookManager = CommonServiceFactory.GetService<FacebookManager>();
        // Removing before adding keeps a single subscription when the view is enabled more than
        // once.
        _facebookManager.OnPropertyChanged -= HandleFacebookPropertyChanged;
        _facebookManager.OnPropertyChanged += HandleFacebookPropertyChanged;
        
        RefreshBuddiesList();
        RaisePropertyChanged("IsFacebookConnected", IsFacebookConnected);
    }

    /// <summary>
    /// Unity's equality reports a destroyed component as null; in that case the handler
    /// unsubscribes itself instead of raising changes on a destroyed view.
    /// </summary>
    private void HandleFacebookPropertyChanged(string property)
    {
        if (this == null)
        {
            _facebookManager.OnPropertyChanged -= HandleFacebookPropertyChanged;
            return;
        }

        // Only the two friend-list properties matter, and both the list and the connect prompt are
        // re-read for them.
        if (property == "Friends" || property == "InvitableFriends")
        {
            RaisePropertyChanged("RecommendedBuddies", RecommendedBuddies);
            RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
        }
    }
    #endregion

    /// <summary>
    /// Needs Setup to have run first, and does nothing when not connected. The callback only
    /// releases the popup and reports errors; the list refreshes through
    /// HandleFacebookPropertyChanged.
    /// </summary>
    public void RefreshBuddiesList()
    {
        if (_facebookManager.IsConnected)
        {
            IndeterminateOperationPopup popUp = new IndeterminateOperationPopup();
            _facebookManager.UpdateFriends((facebookResponse) =>
            {
                popUp.ReleaseReservation();
                if (facebookResponse.Error != null)
                {
                    Debug.LogError("Error fetching friends from API: " + facebookResponse.Error);

                    DomainEvents.Raise(new AlertEvent()
                    {
                        Title = LocalizationManager.GetString("FetchFriendsErrorTitle", "Sorry!", "Shown when a request to get friends has failed"),
                        Message = LocalizationManager.GetString("FetchFriendsErrorMessage", "We could not find any facebook friends. Please try again in a moment.", "Shown when a request to get buddes to rematch has failed")
                    });
                }
            });
        }
    }
    public void NavigateBack()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    /// <summary>
    /// Deferred iterator: the connection state is checked and the list is sorted each time the
    /// binding enumerates it. When not connected, it gives an empty sequence.
    /// </summary>
    public IEnumerable<InvitableFriendDto> RecommendedBuddies
    {
        get
        {
            IEnumerable<InvitableFriendDto> buddies = Enumerable.Empty<InvitableFriendDto>();
            if (IsFacebookConnected)
            {
                buddies = _facebookManager.InvitableFriends.OrderBy(f => f.Name).Select(f => f);
            }

            foreach (var buddy in buddies)
            {
                yield return buddy;
            }
        }
    }

    /// <summary>
    /// A cancelled invite does nothing and an error shows an alert; otherwise the first recipient
    /// id in To becomes the phantom user.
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
    /// Uses this screen's StartContext property rather than a fixed context, so the opener must set
    /// it before an invite.
    /// </summary>
    private void StartPhantomGame(string phantomUserId)
    {
        IndeterminateOperationPopup popup = new IndeterminateOperationPopup();
        
        NetworkRequest networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePhantomGame(
            phantomUserId: phantomUserId,
            phantomType: PhantomUserType.Facebook,
            startContext: StartContext,
            callback: gameResponse =>
            {
                popup.ReleaseReservation();
                EnterGame(gameResponse);
            });
        NetworkService.QueueNetworkRequest(networkRequest);
    }

    /// <summary>
    /// An error shows an alert, data downloads the game by id and opens the PvP gameboard, and a
    /// response with neither is only logged. The popup is released before the download result is
    /// checked.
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
                transitionPopup.ReleaseReservation();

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

    #region Facebook

    /// <summary>
    /// Reads the manager directly, so it is valid only after Setup.
    /// </summary>
    public bool ShowFacebookConnect
    {
        get
        {
            return !_facebookManager.IsConnected;
        }
    }

    /// <summary>
    /// On success, only IsFacebookConnected is raised again for the bindings.
    /// </summary>
    public void LoginFacebook()
    {
        FacebookManager facebook = CommonServiceFactory.GetService<FacebookManager>();
        Action onSuccess = () =>
        {
            RaisePropertyChanged("IsFacebookConnected", IsFacebookConnected);
        };
        
        facebook.ConnectCurrentAccount(true, null, null, onSuccess);
    }

    /// <summary>
    /// Null-safe, so bindings can read it before Setup has fetched the manager.
    /// </summary>
    public bool IsFacebookConnected
    {
        get
        {
            return _facebookManager != null && _facebookManager.IsConnected;
        }
    }
    
    #endregion
}
