/*
 * Wraps the Facebook SDK: it initializes it, logs in and out, links the Facebook token to the game
 * account, and fetches friends, album data and names. Start registers the manager as a service,
 * waits for game services and authentication, and reconnects when a saved PlayerPrefs flag marks
 * Facebook as active. Login sets that flag and Logout clears it. Work flows through coroutines and
 * callbacks: Login runs InitFacebook and the SDK login, WaitForLoginToComplete then tracks the
 * user, and the connect flow attaches the token and raises connected events. Friend lists, album
 * data and a disk-backed name cache live in fields, with property-change notifications on update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Facebook.Unity;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Cymetec;
using HttpMethod = Facebook.Unity.HttpMethod;

[RegisteredSingleton]
public class FacebookManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// These property names are passed to RaisePropertyChanged when the friend lists or the album
    /// data are replaced.
    /// </summary>
    public const string FriendsProperty = "Friends";
    public const string InvitableFriendsProperty = "InvitableFriends";
    public const string FacebookAlbumDataProperty = "FacebookAlbumData";
    /// <summary>
    /// This PlayerPrefs flag is set to 1 after a completed login or by SetMigratedFacebookToken,
    /// and to 0 by Logout. Start reconnects only when it is 1.
    /// </summary>
    private static readonly string IsFacebookActivePrefsKey = "IsFacebookActive";
    /// <summary>
    /// These read permissions are requested on every login prompt.
    /// </summary>
    private static readonly List<string> FacebookPerms = new List<string> { "public_profile", "email", "user_friends", "user_photos" };
    /// <summary>
    /// When attaching the token fails with this code, the connect flow raises no alert.
    /// </summary>
    private static readonly int FacebookConnectErrorCodeCancel = -17;

    // Add a flag to determine if the application has lost focus during Facebook login
    private bool _lostFocus;

    private string _facebookEmail;

    /// <summary>
    /// Maps a Facebook ID to a display name. It stays null until LoadNameCache fills it from local
    /// storage, so every access goes through LoadNameCache first.
    /// </summary>
    private Dictionary<string, string> _fbInviteTokenToNameCache;

    /// <summary>
    /// SynchFriends updates this list in place, so matching entries keep their instances. _friends,
    /// by contrast, is cleared and refilled.
    /// </summary>
    private List<InvitableFriendDto> _invitableFriends = new List<InvitableFriendDto>();
    private List<FriendDto> _friends = new List<FriendDto>();
    /// <summary>
    /// GetFacebookAlbumData replaces this object rather than changing it. Before any request it is
    /// an empty DTO.
    /// </summary>
    private FacebookAlbumResponseDtos.FacebookAlbumResponseDto _facebookAlbumData = new FacebookAlbumResponseDtos.FacebookAlbumResponseDto();  

    /// <summary>
    /// Registration comes first, so other code can look up this manager while Start is still
    /// waiting.
    /// </summary>
    private IEnumerator Start()
    {
        CommonServiceFactory.Register(this);

        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // Resumes only when the services-initialized flag and the authentication manager's ready
        // state are both true.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

        if (PlayerPrefs.GetInt(IsFacebookActivePrefsKey, 0) == 1)
        {
            // Reconnect only initializes the SDK. Whether IsConnected is then true depends on
            // whether the SDK still holds a logged-in session.
            yield return StartCoroutine(Reconnect());

            if (IsConnected)
            {
                UpdateFriends();
            }
        }

        // Example: a deep link with host app and path /Settings/FacebookConnect matches, because
        // the path compare ignores case. It starts the connect flow with the progress popup, but
        // only when not already connected.
        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(
            evt =>
            {
                if (evt.Uri.Host == "app" && 
                    evt.Uri.AbsolutePath.Equals(
                        "/settings/facebookconnect", 
                        System.StringComparison.InvariantCultureIgnoreCase) &&
                    !IsConnected)
                {
                    ConnectCurrentAccount(true, null, null, null);
                }
            });
    }

    /// <summary>
    /// Only marks Facebook as active, so the next Start reconnects through the SDK.
    /// </summary>
    public static void SetMigratedFacebookToken(string token)
    {
        PlayerPrefs.SetInt(IsFacebookActivePrefsKey, 1);
    }

    public string AccessToken
    {
        get
        {
            // Returns null when not connected. Otherwise the value is read from the SDK's current
            // access token, as UserId below is.
            return IsConnected ? Facebook.Unity.AccessToken.CurrentAccessToken.TokenString : null;
        }
    }

    public string UserId
    {
        get
        {
            return IsConnected ? Facebook.Unity.AccessToken.CurrentAccessToken.UserId : null;
        }
    }
    
    /// <summary>
    /// Any pause sets _lostFocus, which ends InitFacebook's wait even if the SDK init callback has
    /// not fired. InitFacebook clears the flag again at its start.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // App lost focus
            _lostFocus = true;
        }
    }

    /// <summary>
    /// Prompts the user to log in to Facebook.
    /// </summary>
    public void Login(bool displayIndeterminateOperationPopup, System.Action onLoginStarted, System.Action onLoginComplete)
    {
        // Returns at once. The work runs as a coroutine on this object, and the callbacks fire
        // later from SDK responses.
        StartCoroutine(LoginRoutine(displayIndeterminateOperationPopup, onLoginStarted, onLoginComplete));
    }

    /// <summary>
    /// The order is: log out of any session, make sure the SDK is initialized, request login, then
    /// hand a successful result to WaitForLoginToComplete.
    /// </summary>
    private IEnumerator LoginRoutine(bool displayLoadingPopup, System.Action onLoginStarted, System.Action onLoginComplete)
    {
        if (FB.IsInitialized)
        {
            // Any existing SDK session is logged out before the login request below.
            FB.LogOut();
        }

        if (!FB.IsInitialized || !FB.IsLoggedIn)
        {
            yield return StartCoroutine(InitFacebook());

            // onLoginStarted runs when the SDK returns a login result, before that result is
            // checked. On an error, an alert is raised, the error is logged, and onLoginComplete
            // is never called. A cancelled result also skips onLoginComplete.
            FB.LogInWithReadPermissions(FacebookPerms, result =>
                                                {
                                                    if (onLoginStarted != null)
                                                    {
                                                        onLoginStarted();
                                                    }

                                                    if (result != null && !string.IsNullOrEmpty(result.Error))
                                                    {
                                                        DomainEvents.Raise(new AlertEvent
                                                        {
                                                            Title = LocalizationManager.GetString("FBBasicLoginErrorTitle", "Error", "This message is called when a user is trying to login to facebook and it fails."),
                                                            Message = LocalizationManager.GetString("FBBasicLoginErrorMessage", "Sorry, we are unable to log you in to Facebook at the moment. Please try again later.", "This message is called when a user is trying to login to facebook and it fails.")
                                                        });

                                                        Debug.Log(result.Error);
                                                    }
                                                    else if (FB.IsInitialized)
                                                    {
                                                        // A null result is treated as success and still goes
                                                        // on to wait for login.
                                                        if (result == null || !result.Cancelled)
                                                        {
                                                            StartCoroutine(WaitForLoginToComplete(displayLoadingPopup, onLoginComplete));
                                                        }
                                                    }
                                                });
        }    
    }

    /// <summary>
    /// With a popup, shows it from one frame after the login result until the SDK reports logged
    /// in, then keeps it one frame longer.
    /// </summary>
    private IEnumerator WaitForLoginToComplete(bool displayLoadingPopup, System.Action onLoginComplete)
    {
        if (displayLoadingPopup)
        {
            yield return null;
            var popup = new IndeterminateOperationPopup(
                    LocalizationManager.GetString(
                        "FacebookLoggingIn",
                        "Connecting to Facebook...",
                        "Shown as an indeterminate progress message when the user is logging into Facebook"));

            // Both branches wait until the SDK reports logged in, so everything below, including
            // onLoginComplete, runs only after that.
            yield return new WaitUntil(() => FB.IsLoggedIn);

            yield return null; // Let the "logged in" event handlers run before closing the dialog
            popup.ReleaseReservation();
        }
        else
        {
            yield return new WaitUntil(() => FB.IsLoggedIn);
        }

        if (FB.IsLoggedIn)
        {
            // Sets the active flag so later launches reconnect, then sends profile data to
            // tracking.
            PlayerPrefs.SetInt(IsFacebookActivePrefsKey, 1);
            TrackUser();
        }

        if (onLoginComplete != null)
        {
            onLoginComplete();
        }
    }

    /// <summary>
    /// Will disconnect from Facebook - catch response with DomainEvents.RegisterDomainEventHandler<FacebookDisconnectedEvent>
    /// </summary>
    public void Logout()
    {
        // When the SDK is not initialized or not logged in, this does nothing and raises no event.
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            FB.LogOut();
            // Clearing the flag stops Start from reconnecting on the next launch.
            PlayerPrefs.SetInt(IsFacebookActivePrefsKey, 0);
            DomainEvents.Raise(new FacebookDisconnectedEvent { });
        }
    }

    /// <summary>
    /// This is the public entry to the connect flow. onAttachTokenConnected fires only when the
    /// token is attached successfully.
    /// </summary>
    public void ConnectCurrentAccount(bool displayIndeterminateOperationPopup, System.Action onLoginStarted, System.Action onConnectedHandler, System.Action onAttachTokenConnected)
    {
        ConnectCurrentAccountAsync(displayIndeterminateOperationPopup, onLoginStarted, onConnectedHandler, onAttachTokenConnected);
    }

    // This is a separate method so we don't make async/void methods elsewhere
    private void ConnectCurrentAccountAsync(bool displayIndeterminateOperationPopup, System.Action onLoginStarted, System.Action onLoginComplete, System.Action onAttachTokenConnected)
    {
        // Login's completion callback links the account. The caller's onLoginComplete is called
        // right after the attach request is sent, without waiting for its result.
        Login(displayIndeterminateOperationPopup, onLoginStarted, () =>
                                                    {
                                                        if (FB.IsLoggedIn)
                                                        {
                                                            var userService = CommonServiceFactory.GetService<UserService>();
                                                            // The second lambda is called when attaching would
                                                            // switch to an existing account, and the user's
                                                            // choice goes back through handler. Declining also
                                                            // logs out of Facebook. The third lambda receives
                                                            // the final result.
                                                            userService.AttachFacebookAccessToken(
                                                                AccessToken,
                                                                false,
                                                                (loginResponse, handler) =>
                                                                {
                                                                    DomainEvents.Raise(new AlertEvent
                                                                    {
                                                                        Title = LocalizationManager.GetString("FacebookSwitchingAccountsTitle", "Switching accounts", "The title of a popup warning the user that if he connects to Facebook he will be switching to an existing account"),
                                                                        Message = LocalizationManager.GetString("FacebookSwitchingAccountsBody", "You are logging into an existing TorneVik account. Your guest games will be lost.", "Message for when a user is logged in as a guest and we prompt to switch accounts"),
                                                                        ActionLabel = LocalizationManager.GetString("AidConnectToFacebookActionLabel", "Connect", "Label on button to allow user to connect to Facebook to use aid"),
                                                                        DeclineLabel = LocalizationManager.GetString("ConnectToFacebookDeclineLabel", "Later", "Label on button to allow user to not connect to Facebook"),
                                                                        OnAccept = () => handler(true),
                                                                        OnDismiss = () =>
                                                                                    {
                                                                                        handler(false);
                                                                                        if (FB.IsLoggedIn)
                                                                                        {
                                                                                            Logout();
                                                                                        }
                                                                                    },
                                                                        IsConfirm = true
                                                                    });
                                                                },
                                                                error =>
                                                                {
                                                                    if (error != null)
                                                                    {
                                                                        // Example: an error with the cancel code shows
                                                                        // nothing. Any other error shows an alert whose body
                                                                        // is the default text with the error appended.
                                                                        if (error.ErrorCode != FacebookConnectErrorCodeCancel)
                                                                        {
                                                                            DomainEvents.Raise(new AlertEvent
                                                                            {
                                                                                Title = LocalizationManager.GetString("FacebookConnectAccountErrorTitle", "Oops...", "The title of an alert box showing an error when the user tried to connect a Facebook account to his TorneVik account"),
                                                                                Message = LocalizationManager.GetString("FacebookConnectAccountErrorBody", "We failed to connect your Facebook account to your TorneVik account: " + error, "The body of an alert box showing an error when the user tried to connect a Facebook account to his TorneVik account")
                                                                            });
                                                                        }
                                                                    }
                                                                    else if (IsConnected)
                                                                    {
                                                                        // A null error counts as success only while the SDK
                                                                        // is still connected. In that case the caller's
                                                                        // callback runs before FacebookConnectedEvent is
                                                                        // raised.
                                                                        if (onAttachTokenConnected != null)
                                                                        {
                                                                            onAttachTokenConnected();
                                                                        }

                                                                        DomainEvents.Raise(new FacebookConnectedEvent());
                                                                    }
                                                                });
                                                        }

                                                        if (onLoginComplete != null)
                                                        {
                                                            onLoginComplete();
                                                        }
                                                    });
    }

    /// <summary>
    /// Start waits on this. It only initializes or reactivates the SDK and never prompts for login.
    /// </summary>
    public IEnumerator Reconnect()
    {
        yield return StartCoroutine(InitFacebook());
    }

    /// <summary>
    /// Finishes when the SDK is ready or the app paused in the meantime. Because a pause ends the
    /// wait without initialization, callers must check IsConnected or FB.IsInitialized afterwards.
    /// </summary>
    private IEnumerator InitFacebook()
    {
        _lostFocus = false;
        bool complete = false;
        if (FB.IsInitialized)
        {
            // When the SDK is already initialized, the app is activated at once and the wait below
            // ends on its first check.
            FB.ActivateApp();
            complete = true;
        }
        else
        {
            FB.Init(
                () =>
                {
                    if (FB.IsInitialized)
                    {
                        FB.ActivateApp();
                    }

                    // complete is set even when initialization failed, so a failed init also ends
                    // the wait. The second callback, for game visibility changes, does nothing.
                    complete = true;
                },
                isGameShown =>
                {
                });
        }

        yield return new WaitUntil(() => complete || _lostFocus);
    }

    static Action<Response<FriendListResponse>> FriendsCallback;
    static Action InvalidTokenHandler;

    /// <summary>
    /// True only while the SDK is initialized and holds a login. AccessToken, UserId and most
    /// requests in this class check it.
    /// </summary>
    public bool IsConnected
    {
        get { return FB.IsInitialized && FB.IsLoggedIn; }
    }

    public void SendGiftMessage(string[] facebookIdTokens, FacebookDelegate<IAppRequestResult> callback)
    {
        // The request is built and sent inside the app-link callback. The link response itself is
        // not used.
        FB.GetAppLink((response) =>
        {
            var appName = Application.productName;
            var message = LocalizationManager.GetString(
                "SendGiftMessage",
                "{0} sent you a {1} request",
                "Shown when sending a gift from facebook.");

            var subtitle = LocalizationManager.GetString(
                "SendGiftMessageSubtitle",
                "I've sent you a gift in {0}. Come and get it!",
                "Shown when sending a gift from facebook. Subtitle.");

            FB.AppRequest(
                string.Format(subtitle, appName),
                facebookIdTokens.AsEnumerable(),
                null,
                null, null, // filters
                string.Format(message, CommonServiceFactory.GetService<UserService>().User.DisplayName, appName),
                appName,
                callback);
        });
    }

    public void InviteFriend(InvitableFriendDto friendDto, FacebookDelegate<IAppRequestResult> callback)
    {
        FB.GetAppLink((response) =>
        {
            var appName = Application.productName;
            var message = LocalizationManager.GetString(
                "InvitePhantomMessage",
                "It's your turn versus {0} in {1}",
                "Shown when inviting a phantom buddy from facebook.");

            var subtitle = LocalizationManager.GetString(
                "InvitePhantomMessageSubtitle",
                "Don't keep them waiting!",
                "Shown when inviting a phantom buddy from facebook. Subtitle.");

            // The subtitle is sent unformatted, and the only recipient is the friend's invite
            // token. The SDK response passes through HandleInviteFriendResponse before it reaches
            // callback.
            FB.AppRequest(
                subtitle,
                new[] { friendDto.InviteToken }.AsEnumerable(),
                null,
                null, null, // filters
                string.Format(message, CommonServiceFactory.GetService<UserService>().User.DisplayName, appName),
                appName,
                appRequestResponse => HandleInviteFriendResponse(friendDto.InviteToken, appRequestResponse, callback));
        });
    }

    private void HandleInviteFriendResponse(string inviteToken, IAppRequestResult response, FacebookDelegate<IAppRequestResult> callback)
    {
        // On every path, callback receives the original response. For a sent request outside the
        // editor, it first waits for a name lookup of the first recipient, and that name is cached
        // only when it is non-empty.
        if (!response.Cancelled && response.To.NullSafeAny())
        {
            // The name lookup fails in the Unity Editor, so this logic is skipped there.
            if (!Application.isEditor)
            {
                var idOfInvitedFriend = response.To.First();
                GetUserNameAPI(idOfInvitedFriend, name =>
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        Debug.Log("Facebook API was unable to give us the name of a user.");
                    }
                    else
                    {
                        AddNameToCache(idOfInvitedFriend, name);
                    }

                    callback(response);
                });
            }
            else
            {
                callback(response);
            }
        }
        else
        {
            callback(response);
        }
    }

    /// <summary>
    /// Passes null when not connected, on a Graph error, or when the result has no name. For
    /// example, ID 42 queries "42?fields=name".
    /// </summary>
    private void GetUserNameAPI(string fbUserId, System.Action<string> callback)
    {
        if (IsConnected)
        {
            FB.API(
                string.Format("{0}?fields=name", fbUserId),
                HttpMethod.GET,
                graphResult =>
                {
                    string name = null;

                    if (graphResult != null && string.IsNullOrEmpty(graphResult.Error))
                    {
                        Utilities.TryGetValue(graphResult.ResultDictionary, "name", out name);
                    }

                    callback(name);
                },
                null);
        }
        else
        {
            callback(null);
        }
    }

    /// <summary>
    /// Does nothing when not connected. Fields missing from the Graph result stay null, 0 or
    /// Unknown, and TrackConnect is still called with those defaults when the request failed.
    /// </summary>
    public void TrackUser()
    {
        if (IsConnected)
        {
            // Query the Facebook API to get the email.
            FB.API(
                "/me?fields=email,birthday,first_name,last_name,gender",
                HttpMethod.GET,
                graphResult =>
                {
                    string email = null;
                    string firstName = null;
                    string lastName = null;

                    int birthdayYear = 0;
                    int birthdayMonth = 0;
                    int birthdayDay = 0;
                    CymetecPlatformEnums.Gender gender = CymetecPlatformEnums.Gender.Unknown;

                    if (graphResult != null && string.IsNullOrEmpty(graphResult.Error))
                    {
                        Utilities.TryGetValue(graphResult.ResultDictionary, "email", out email);
                        Utilities.TryGetValue(graphResult.ResultDictionary, "first_name", out firstName);
                        Utilities.TryGetValue(graphResult.ResultDictionary, "last_name", out lastName);

                        string genderString = null;
                        if (Utilities.TryGetValue(graphResult.ResultDictionary, "gender", out genderString))
                        {
                            // Only the exact strings male and female map to a gender. Any other
                            // value stays Unknown.
                            if (genderString == "male")
                            {
                                gender = CymetecPlatformEnums.Gender.Male;
                            }
                            else if (genderString == "female")
                            {
                                gender = CymetecPlatformEnums.Gender.Female;
                            }
                        }

                        string birthday = null;
                        if (Utilities.TryGetValue(graphResult.ResultDictionary, "birthday", out birthday))
                        {
                            DateTime bday;
                            // A birthday that does not parse leaves year, month and day at 0.
                            if (DateTime.TryParse(birthday, out bday))
                            {
                                birthdayYear = bday.Year;
                                birthdayMonth = bday.Month;
                                birthdayDay = bday.Day;
                            }
                        }
                    }

                    CymetecPlatform.Instance.TrackConnect("Facebook", firstName, lastName, gender,
                        birthdayYear, birthdayMonth, birthdayDay, UserId, email);
                });
        }
    }

    public void GetFacebookAlbumData(System.Action<FacebookAlbumResponseDtos.FacebookAlbumResponseDto> callback)
    {
        // This request is not guarded by IsConnected.
        FB.API(
            FacebookAlbumResponseDtos.FacebookAlbumResponseDto.AlbumQueryEndpoint,
            HttpMethod.GET,
            response =>
            {
                // On an error or an empty body, the cache becomes an empty DTO carrying the error
                // text. Otherwise the raw JSON is parsed with JsonUtility. The caller's callback
                // runs before the property-change notification.
                if (!string.IsNullOrEmpty(response.Error) || string.IsNullOrEmpty(response.RawResult))
                {
                    _facebookAlbumData = new FacebookAlbumResponseDtos.FacebookAlbumResponseDto();
                    _facebookAlbumData.Error = response.Error;
                }
                else
                {
                    _facebookAlbumData = JsonUtility.FromJson<FacebookAlbumResponseDtos.FacebookAlbumResponseDto>(response.RawResult);
                }
                callback(_facebookAlbumData);
                RaisePropertyChanged(FacebookAlbumDataProperty);
            },
            FacebookAlbumResponseDtos.FacebookAlbumResponseDto.AlbumQueryParameters);
    }

    public FacebookAlbumResponseDtos.FacebookAlbumResponseDto FacebookAlbumData
    {
        get { return _facebookAlbumData; }
    }

    /// <summary>
    /// Gets the most recently-loaded list of invitable Facebook friends
    /// </summary>
    public IEnumerable<InvitableFriendDto> InvitableFriends
    {
        // Returns the list field itself, so callers enumerating it see later updates from
        // UpdateFriends.
        get { return _invitableFriends; }
    }

    /// <summary>
    /// Gets the most recently-loaded list of Facebook friends on TorneVik
    /// </summary>
    public IEnumerable<FriendDto> Friends
    {
        get { return _friends; }
    }

    /// <summary>
    /// A shortcut with an empty callback. It checks only FB.IsLoggedIn, while the overload below
    /// also requires the SDK to be initialized.
    /// </summary>
    public void UpdateFriends()
    {
        if (FB.IsLoggedIn)
        {
            UpdateFriends(_ => { });
        }
    }

    /// <summary>
    /// When not connected, nothing is requested and callback never runs.
    /// </summary>
    public void UpdateFriends(Action<Response<FriendListResponse>> callback)
    {
        if (IsConnected)
        {
            NetworkService.QueueNetworkRequest(
                CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFacebookFriends(
                    Facebook.Unity.AccessToken.CurrentAccessToken.TokenString,
                    facebookResponse =>
                    {
                        if (facebookResponse.Error != null)
                        {
                            // An invalid or missing token restarts the connect flow with a popup.
                            // Once the token is attached again and the SDK is connected, the
                            // update reruns with the same callback. Other errors only log a
                            // warning, and callback is not called.
                            if (facebookResponse.Error.ErrorCode == Errors.Facebook.InvalidAccessToken.ErrorCode || facebookResponse.Error.ErrorCode == Errors.Facebook.DoesNotHaveAccessToken.ErrorCode)
                            {
                                ConnectCurrentAccount(true, null, null, () =>
                                                                            {
                                                                                if (IsConnected)
                                                                                {
                                                                                    UpdateFriends(callback);
                                                                                }
                                                                            });
                            }
                            else
                            {
                                Debug.LogWarning("Server error getting facebook friends: " + facebookResponse.Error);
                            }
                        }
                        else
                        {
                            // _friends is rebuilt from scratch, while invitable friends are merged
                            // in place. With null Data, _friends ends up empty and invitable
                            // friends stay as they were; both notifications and callback still
                            // fire.
                            _friends.Clear();

                            if (facebookResponse.Data != null)
                            {
                                SynchFriends(_invitableFriends, facebookResponse.Data.InvitableFriends.NullSafeEnumerable());
                                _friends.AddRange(facebookResponse.Data.Friends.NullSafeEnumerable());
                            }

                            RaisePropertyChanged(FriendsProperty);
                            RaisePropertyChanged(InvitableFriendsProperty);
                            callback(facebookResponse);
                        }
                    }));
        }
    }

    /// <summary>
    /// Example: with an original list {A, B} and a new list {B, C} under the comparer, A is removed
    /// and C is appended, giving {B, C} with B's original instance kept. Removals are collected
    /// first because the list cannot change while it is being enumerated. newFriends is enumerated
    /// several times, so it must yield the same items each time.
    /// </summary>
    private void SynchFriends(List<InvitableFriendDto> origFriends, IEnumerable<InvitableFriendDto> newFriends)
    {
        var dtoComparer = new InvitableFriendDtoComparer();

        //Remove all friends in the original list who are no longer in the new list
        var toRemove = new HashSet<InvitableFriendDto>();
        foreach (var origFriend in origFriends)
        {
            if (!newFriends.Contains(origFriend, dtoComparer))
            {
                toRemove.Add(origFriend);
            }
        }

        foreach (var friend in toRemove)
        {
            origFriends.Remove(friend);
        }

        //Add in new friends who are not in the orig list
        foreach (var newFriend in newFriends)
        {
            // Checking against the growing list also keeps a duplicate in newFriends from being
            // added twice.
            if (!origFriends.Contains(newFriend, dtoComparer))
            {
                origFriends.Add(newFriend);
            }
        }
    }


    public int TotalFriendCount
    {
        get
        {
            // The sum of server friends and invitable friends from the last completed update.
            return _friends.NullSafeCount() + _invitableFriends.NullSafeCount();
        }
    }
    
    /// <summary>
    /// Returns the Facebook display name previously cached for the given user ID, or returns null
    /// </summary>
    public string GetCachedNameForFacebookId(string facebookId)
    {
        // Loading first ensures the dictionary exists. facebookId must not be null, because
        // Dictionary.TryGetValue throws on a null key.
        LoadNameCache();

        string displayName;
        if (_fbInviteTokenToNameCache.TryGetValue(facebookId, out displayName))
        {
            return displayName;
        }

        return null;
    }

    /// <summary>
    /// Adds a fbId:name pair to the cache and saves it to local storage.
    /// </summary>
    public void AddNameToCache(string inviteToken, string name)
    {
        LoadNameCache();

        // Overwrites any earlier name for the key, then saves the whole dictionary asynchronously
        // with an empty completion callback.
        _fbInviteTokenToNameCache[inviteToken] = name;
        LocalStorage.SaveObjectAsync(NameMapPath, _fbInviteTokenToNameCache, () => { });
    }

    /// <summary>
    /// Loads the Facebook ID name mapping cache from local storage if it hasn't already been loaded.
    /// </summary>
    private void LoadNameCache()
    {
        // Reads storage at most once per instance. When storage returns null, the cache starts as
        // an empty dictionary.
        if (_fbInviteTokenToNameCache == null)
        {
            _fbInviteTokenToNameCache = LocalStorage.GetObject<Dictionary<string, string>>(NameMapPath);

            if (_fbInviteTokenToNameCache == null)
            {
                _fbInviteTokenToNameCache = new Dictionary<string, string>();
            }
        }
    }

    private string NameMapPath
    {
        // The cache file sits under the persistent data path.
        get { return Path.Combine(IOUtility.PersistentDataPath, "FBNameMapCache-v2.dat"); }
    }
}

/// <summary>
/// Two invitable friends are equal when Name followed by PictureUrl concatenates to the same
/// string. For example, Name "Ann" with PictureUrl "u1" gives "Annu1". GetHashCode hashes that same
/// string, so items that are equal also hash alike.
/// </summary>
public class InvitableFriendDtoComparer : IEqualityComparer<InvitableFriendDto>
{
    public bool Equals(InvitableFriendDto x, InvitableFriendDto y)
    {
        return x.Name + x.PictureUrl == y.Name + y.PictureUrl;
    }

    public int GetHashCode(InvitableFriendDto obj)
    {
        return (obj.Name + obj.PictureUrl).GetHashCode();
    }
}
