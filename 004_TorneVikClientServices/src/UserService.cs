/*
 * Keeps the signed-in device user for the client and runs sign-in, account creation, account
 * linking and profile changes as queued network requests. Initialize first sets User, either from
 * an object passed in or later from the disk cache. Successful logins all go through
 * HandleUserLoginResponse, which logs out any current user, stores the new one, rebuilds default
 * query parameters and raises UserLoggedInEvent. Profile updates change the in-memory User only
 * after a successful response, then persist it and raise UserInfoUpdatedEvent. StartedLogin is
 * shared state: explicit Login or Create sets it and Logout clears it, and a pending auto-login
 * result is discarded while it is set.
 */
using System;
using JetBrains.Annotations;
using TorneVik.Common;

namespace TorneVik.Client.Services {
    public sealed class UserService : Singleton<UserService> {
        /// <summary>
        /// Set once in the constructor. Every request built here carries its own response callback
        /// and is then handed to NetworkService.QueueNetworkRequest, so results arrive later
        /// through those callbacks.
        /// </summary>
        private readonly NetworkRequestFactory _networkRequestFactory;

        public UserService() {
            _networkRequestFactory = CommonServiceFactory.GetService<NetworkRequestFactory>();
			// Runs for the life of the instance. When no user is logged in the event is ignored;
			// otherwise the new pictures are copied onto User, persisted and announced through
			// UserInfoUpdated.
			DomainEvents.RegisterDomainEventHandler<UserPictureUpdatedEvent>(data => {
                if (User != null) {
                    User.UserPicture = data.Pictures;
                    UserInfoUpdated(User);
                }
            });
        }

        /// <summary>
        /// Null means logged out, and IsLoggedIn is derived only from this. It is replaced by
        /// Initialize and OnUserLoggedIn and cleared by Logout.
        /// </summary>
        public DeviceUserDto User { get; private set; }
        /// <summary>
        /// Set by the private Login and Create before their requests go out, and cleared only by
        /// Logout. AttemptAutoLogin and AutoLogin read it to discard an auto-login that finishes
        /// after an explicit login has started.
        /// </summary>
        private bool StartedLogin { get; set; }

        /// <summary>
        /// With a user given, everything happens synchronously and the callback runs before this
        /// returns. Without one, User and the query parameters are set from whatever the cache read
        /// yields, and the callback runs only when that read completes.
        /// </summary>
        internal void Initialize([CanBeNull] DeviceUserDto initialUser, [CanBeNull] Action callback) {
            if (initialUser != null) {
                User = initialUser;
                DiskBasedCache.Set(CacheKey.UserKey, initialUser);
                NetworkService.BuildDefaultQueryParameters(initialUser);
                if (callback != null)
                    callback();
            }
            else {
                // Callers must not assume User is set when Initialize returns on this path.
                // IsLoggedIn stays false until the cached value is delivered here.
                DiskBasedCache.GetAsync<DeviceUserDto>(CacheKey.UserKey, user => {
                    User = user;
                    NetworkService.BuildDefaultQueryParameters(user);
                    if (callback != null) callback();
                });
            }
        }

        public bool IsLoggedIn {
            get { return User != null; }
        }

        /// <summary>
        /// Only fetches the auto-login result and hands it back; nothing is stored here. The caller
        /// passes the response to AutoLogin to apply it.
        /// </summary>
        public void AttemptAutoLogin([NotNull] Action<UserLoginResponse, Error> callback) {
            // This runs before the null check on callback, so with a user logged in an
            // InvalidOperationException is thrown even when callback is null.
            EnsureUserNotAlreadyLoggedIn(true);
            if (callback == null)
                throw new ArgumentNullException("callback");

            var request = _networkRequestFactory.AutoLogin((response) => {
                // If Login or Create has started since the request went out, the caller gets
                // Errors.Autologin.Aborted and no data, whatever the server returned.
                if (StartedLogin) {
                    callback(null, Errors.Autologin.Aborted);
                }
                else {
                    callback(response.Data, response.Error);
                }
            });
            NetworkService.QueueNetworkRequest(request);
        }

        /// <summary>
        /// Second half of auto-login. The response is applied only while no explicit login has
        /// started, and the callback gets Aborted otherwise. There is no logged-in check here, so
        /// OnUserLoggedIn replaces User directly.
        /// </summary>
        public void AutoLogin([NotNull] UserLoginResponse userLoginResponse, [CanBeNull] Action<Error> callback) {
            if (userLoginResponse == null)
                throw new ArgumentNullException("userLoginResponse");

            if (!StartedLogin) {
                OnUserLoggedIn(userLoginResponse);
            }
            if (callback != null)
                callback(StartedLogin ? Errors.Autologin.Aborted : null);
        }

        public void Login([NotNull] string email, [NotNull] string password, [CanBeNull] Action<Error> callback) {
            // Empty strings are rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException("email");
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("password");

			Login(new UserLoginRequest {
                Email = email,
                Password = password
            }, callback);
        }

        public void Login(SsoType ssoType, [NotNull] string ssoToken, [CanBeNull] Action<Error> callback) {
            if (string.IsNullOrEmpty(ssoToken))
                throw new ArgumentNullException("ssoToken");

			Login(new UserLoginRequest {
                SsoType = ssoType,
                SsoToken = ssoToken
            }, callback);
        }

        public void Login([NotNull] GameCenterAuthRequest gameCenterAuthRequest, [CanBeNull] Action<Error> callback) {
            if (gameCenterAuthRequest == null)
                throw new ArgumentNullException("gameCenterAuthRequest");

			Login(new UserLoginRequest {
				GameCenterAuthRequest = gameCenterAuthRequest
			}, callback);
        }

        /// <summary>
        /// There is no logged-in check here. On success the current user is logged out first, so
        /// HandleUserLoginResponse finds IsLoggedIn false and only stores the recovered user. On
        /// failure the current user stays logged in and the callback gets the error.
        /// </summary>
        public void RecoverAccount([NotNull] string secret, [CanBeNull] Action<Error> callback) {
            var request = _networkRequestFactory.GetRecoveryInfo(secret, (response) => {
                //if we succeed then logout
                if (response.IsSuccess) {
                    Logout();
                }

                HandleUserLoginResponse(response, callback);
            });

            NetworkService.QueueNetworkRequest(request);
        }

        /// <summary>
        /// StartedLogin is set before the logged-in check, so from this call on any pending
        /// auto-login result is reported as aborted. Passing false for ensureUserNotAlreadyLoggedIn
        /// lets a logged-in guest proceed, but a non-guest still causes a throw.
        /// </summary>
        private void Login(UserLoginRequest userLoginRequest, Action<Error> callback, bool ensureUserNotAlreadyLoggedIn = true) {
            StartedLogin = true;

            EnsureUserNotAlreadyLoggedIn(ensureUserNotAlreadyLoggedIn);
            var request = _networkRequestFactory.Login(userLoginRequest, response => HandleUserLoginResponse(response, callback));
            NetworkService.QueueNetworkRequest(request);
        }

        public void Create([CanBeNull] Action<Error> callback, string name = null) {
            Create(new UserCreateRequest {}, name, callback);
        }

        public void Create([NotNull] string email, [NotNull] string password, [CanBeNull] Action<Error> callback, string name = null) {
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException("email");
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("password");

            Create(new UserCreateRequest {
                Email = email,
                Password = password
            }, name, callback);
        }

        public void Create(SsoType ssoType, [NotNull] string ssoToken, [CanBeNull] Action<Error> callback, string name = null) {
            if (string.IsNullOrEmpty(ssoToken))
                throw new ArgumentNullException("ssoToken");

            Create(new UserCreateRequest {
                SsoType = ssoType,
                SsoToken = ssoToken
            }, name, callback);
        }

        public void Create([NotNull] GameCenterAuthRequest gameCenterAuthRequest, [CanBeNull] Action<Error> callback, string name = null) {
            if (gameCenterAuthRequest == null)
                throw new ArgumentNullException("gameCenterAuthRequest");

            // The Game Center player name is sent as DisplayName, and name, if given, is sent
            // separately as Name.
            Create(new UserCreateRequest {
                GameCenterAuthRequest = gameCenterAuthRequest,
                DisplayName = gameCenterAuthRequest.PlayerName
            }, name, callback);
        }

        /// <summary>
        /// Shared by the public Create overloads. For example, name null or "" gives
        /// AutoGenerateName true with Name left as passed, and name "Ann" gives AutoGenerateName
        /// false with Name "Ann".
        /// </summary>
        private void Create(UserCreateRequest createRequest, string name, Action<Error> callback) {
            StartedLogin = true;
            createRequest.AutoGenerateName = string.IsNullOrEmpty(name);
            createRequest.Name = name;

            EnsureUserNotAlreadyLoggedIn(true);

            var request = _networkRequestFactory.CreateAccount(createRequest, (response) => HandleUserLoginResponse(response, callback));
            NetworkService.QueueNetworkRequest(request);
        }

        /// <summary>
        /// Tries to create an account with the email and a random GUID password. If the email
        /// already belongs to an account, the caller is asked for that account's password and a
        /// normal login follows. Any other outcome, success included, goes straight to callback.
        /// </summary>
        public void LoginOrCreate([NotNull] string email, [NotNull] Action<Action<string>> passwordCallBack, [CanBeNull] Action<Error> callback) {
            if (passwordCallBack == null)
                throw new ArgumentNullException("passwordCallBack");

            //assign random password.  If this guid is taken.  We are in trouble :)
            Create(email, Guid.NewGuid().ToString(), error => {
                if (error != null && error.ErrorCode == Errors.Users.EmailInUse.ErrorCode) {
                    // passwordCallBack receives a continuation. Calling it with a password runs
                    // Login for that email, and callback is invoked only after that login. If the
                    // continuation is never called, callback never fires.
                    passwordCallBack(password => Login(email, password, callback));
                }
                else {
                    if (callback != null) callback(error);
                }
            });
        }

        /// <summary>
        /// Login is tried first, and only the SsoTokenHasNoAccount error leads to creating an
        /// account with the same token. The create result then goes to callback.
        /// </summary>
        public void LoginOrCreate(SsoType ssoType, [NotNull] string ssoToken, [CanBeNull] Action<Error> callback) {
            Login(ssoType, ssoToken, error => {
                if (error != null && error.ErrorCode == Errors.Sessions.SsoTokenHasNoAccount.ErrorCode) {
                    Create(ssoType, ssoToken, callback);
                }
                else {
                    if (callback != null) callback(error);
                }
            });
        }

        /// <summary>
        /// Same pattern as the SSO overload, keyed on GameCenterPlayerIdHasNoAccount. name is used
        /// only if an account has to be created.
        /// </summary>
        public void LoginOrCreate([NotNull] GameCenterAuthRequest gameCenterAuthRequest, [CanBeNull] Action<Error> callback, string name = null) {
            Login(gameCenterAuthRequest, error => {
                if (error != null && error.ErrorCode == Errors.Sessions.GameCenterPlayerIdHasNoAccount.ErrorCode) {
                    Create(gameCenterAuthRequest, callback, name);
                }
                else {
                    if (callback != null) callback(error);
                }
            });
        }

        /// <summary>
        /// If the email already belongs to another account and passwordCallBack is given, the
        /// caller may supply that account's password to switch to it. Otherwise the error, or null
        /// on success, goes to callback.
        /// </summary>
        public void UpdateEmail([NotNull] string email, [CanBeNull] Action<Action<string>> passwordCallBack, [CanBeNull] Action<Error> callback) {
            RequiresUserLoggedIn();
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException("email");

			Update(new UserUpdateRequest {Email = email }, error => {
                if (error != null && error.ErrorCode == Errors.Users.EmailInUse.ErrorCode && passwordCallBack != null) {
                    // ensureUserNotAlreadyLoggedIn is false here because the current user is still
                    // logged in. The switch is allowed only when that user is a guest, and a
                    // non-guest causes the continuation to throw.
                    passwordCallBack(password => Login(new UserLoginRequest { Email = email, Password = password }, callback, false));
                }
                else {
                    if (callback != null) callback(error);
                }
            });
        }

        /// <summary>
        /// Tries the Google token as a login. If it belongs to a different account, the caller
        /// decides whether to switch. If it has no account, the email is attached to the current
        /// user instead. Success for the same account, and any other error, go to callback as
        /// response.Error.
        /// </summary>
        public void AttachGooglePlayEmail([NotNull] string googleAccessToken, [NotNull] string email, SsoType ssoType, [NotNull] Action<UserLoginResponse, Action<bool>> userFoundCallback, [CanBeNull] Action<Error> callback) {
            RequiresUserLoggedIn();

            if (string.IsNullOrEmpty(googleAccessToken))
                throw new ArgumentNullException("googleAccessToken");
            if (string.IsNullOrEmpty(email))
                throw new ArgumentNullException("email");
            if (userFoundCallback == null)
                throw new ArgumentNullException("userFoundCallback");

            var loginRequest = new UserLoginRequest {
                SsoType = ssoType,
                SsoToken = googleAccessToken
            };

            var networkRequest = _networkRequestFactory.Login(loginRequest, (response) => {
                    if (response.IsSuccess && response.Data.Id != User.Id) {
                        // The second argument is a yes/no continuation. Yes logs out the current
                        // user and logs in the found one through HandleUserLoginResponse. No
                        // reports UserCancelledOperation.
                        userFoundCallback(response.Data, shouldSwitch => {
                            if (shouldSwitch) {
                                HandleUserLoginResponse(response, callback);
                            }
                            else {
                                if (callback != null)
                                    callback(Errors.General.UserCancelledOperation);
                            }
                        });
                    }
                    else if (!response.IsSuccess && response.Error.ErrorCode == Errors.Sessions.SsoTokenHasNoAccount.ErrorCode) {
                        // No passwordCallBack is passed, so if the email is already in use that
                        // error is reported through callback rather than offering a switch.
                        UpdateEmail(email, null, callback);
                    }
                    else {
                        if (callback != null) callback(response.Error);
                    }
                });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// Same decision logic as AttachGooglePlayEmail, but the SSO type is always GooglePlus.
        /// When the token has no account, only noAccountCallback is called and callback is not.
        /// </summary>
        public void AttachGooglePlay([NotNull] string googleAccessToken, [NotNull] Action<UserLoginResponse, Action<bool>> userFoundCallback, [NotNull] Action noAccountCallback, [CanBeNull] Action<Error> callback) {
            RequiresUserLoggedIn();

            if (string.IsNullOrEmpty(googleAccessToken))
                throw new ArgumentNullException("googleAccessToken");
            if (userFoundCallback == null)
                throw new ArgumentNullException("userFoundCallback");
            if (noAccountCallback == null)
                throw new ArgumentNullException("noAccountCallback");

            var loginRequest = new UserLoginRequest {
                SsoType = SsoType.GooglePlus,
                SsoToken = googleAccessToken
            };

            var networkRequest = _networkRequestFactory.Login(loginRequest, (response) => {
                if (response.IsSuccess && response.Data.Id != User.Id) {
                    userFoundCallback(response.Data, shouldSwitch => {
                        if (shouldSwitch) {
                            HandleUserLoginResponse(response, callback);
                        }
                        else {
                            if (callback != null)
                                callback(Errors.General.UserCancelledOperation);
                        }
                    });
                }
                else if (!response.IsSuccess && response.Error.ErrorCode == Errors.Sessions.SsoTokenHasNoAccount.ErrorCode) {
                    //proceed to other flow to create an account
                    noAccountCallback();
                }
                else {
                    if (callback != null) callback(response.Error);
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// When the Facebook token has no account, it is attached to the current user by an update
        /// that also sends the timeline flag. If that update succeeds, the user is marked as no
        /// longer a guest.
        /// </summary>
        public void AttachFacebookAccessToken([NotNull] string facebookAccessToken, bool facebookTimelineEnabled, [NotNull] Action<UserLoginResponse, Action<bool>> userFoundCallback, [CanBeNull] Action<Error> callback) {
            RequiresUserLoggedIn();

            if (string.IsNullOrEmpty(facebookAccessToken))
                throw new ArgumentNullException("facebookAccessToken");
            if (userFoundCallback == null)
                throw new ArgumentNullException("userFoundCallback");

            var request = new UserLoginRequest {
                SsoType = SsoType.Facebook,
                SsoToken = facebookAccessToken
            };

            var networkRequest = _networkRequestFactory.Login(request, (response) => {
                if (response.IsSuccess && response.Data.Id != User.Id) {
                    userFoundCallback(response.Data, shouldSwitch => {
                        if (shouldSwitch) {
                            HandleUserLoginResponse(response, callback);
                        }
                        else {
                            if (callback != null)
                                callback(Errors.General.UserCancelledOperation);
                        }
                    });
                }
                else if (!response.IsSuccess && response.Error.ErrorCode == Errors.Sessions.SsoTokenHasNoAccount.ErrorCode) {
					Update(new UserUpdateRequest { FacebookAccessToken = facebookAccessToken, FacebookTimelineEnabled = facebookTimelineEnabled }, callback);
                }
                else {
                    if (callback != null) callback(response.Error);
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// When the Game Center identity has no account, it is attached to the current user. If
        /// that update succeeds, PlayerId is stored locally as GameCenterUserId.
        /// </summary>
        public void AttachGameCenter([NotNull] GameCenterAuthRequest gameCenterAuthRequest, [NotNull] Action<UserLoginResponse, Action<bool>> userFoundCallback, [CanBeNull] Action<Error> callback) {
            RequiresUserLoggedIn();

            if (gameCenterAuthRequest == null)
                throw new ArgumentNullException("gameCenterAuthRequest");
            if (userFoundCallback == null)
                throw new ArgumentNullException("userFoundCallback");

            var request = new UserLoginRequest {
                GameCenterAuthRequest = gameCenterAuthRequest
            };

            var networkRequest = _networkRequestFactory.Login(request, (response) => {
                if (response.IsSuccess && response.Data.Id != User.Id) {
                    userFoundCallback(response.Data, shouldSwitch => {
                        if (shouldSwitch) {
                            HandleUserLoginResponse(response, callback);
                        }
                        else {
                            if (callback != null)
                                callback(Errors.General.UserCancelledOperation);
                        }
                    });
                }
                else if (!response.IsSuccess && response.Error.ErrorCode == Errors.Sessions.SsoTokenHasNoAccount.ErrorCode) {
                    Update(new GameCenterUpdateRequest { PlayerId = gameCenterAuthRequest.PlayerId, PlayerName = gameCenterAuthRequest.PlayerName }, callback);
                }
                else {
                    if (callback != null) callback(response.Error);
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        public void Update([CanBeNull] string name, [CanBeNull] string displayName, [CanBeNull] string password, [CanBeNull] bool? promotedBuddiesEnabled,[CanBeNull] Action<Error> callback) {
            // presenceEnabled is passed as null, so this overload never changes presence.
            Update(name, displayName, password, promotedBuddiesEnabled, null, callback);
        }

		/// <summary>
		/// Only supplied values go into the request; null or empty strings and null flags are left
		/// out. If nothing is supplied, no request is sent and callback(null) runs synchronously.
		/// For example, only name "Bo" sends a request containing just Name.
		/// </summary>
		public void Update([CanBeNull] string name, [CanBeNull] string displayName, [CanBeNull] string password, [CanBeNull] bool? promotedBuddiesEnabled, 
            [CanBeNull] bool? presenceEnabled,[CanBeNull] Action<Error> callback) {
            RequiresUserLoggedIn();

            bool hasValue = false;

            var request = new UserUpdateRequest();
            if (promotedBuddiesEnabled.HasValue) {
                request.PromotedBuddiesEnabled = promotedBuddiesEnabled;
                hasValue = true;
            }
            if (presenceEnabled.HasValue)
            {
                request.PresenceEnabled = presenceEnabled;
                hasValue = true;
            }
            if (!string.IsNullOrEmpty(name)) {
                request.Name = name;
                hasValue = true;
            }
            if (!string.IsNullOrEmpty(displayName)) {
                request.DisplayName = displayName;
                hasValue = true;
            }
            if (!string.IsNullOrEmpty(password)) {
                request.Password = password;
                hasValue = true;
            }

            // hasValue is true when at least one field was set above. The private Update copies
            // only Name and DisplayName back onto User; a password or flag change does not alter
            // the local User.
            if (hasValue) {
                Update(request, callback);
            }
            else {
                if (callback != null)
                    callback(null);
            }
        }

        /// <summary>
        /// The local GameCenterUserId is set only after the server accepts the update, and the
        /// callback gets response.Error in both cases.
        /// </summary>
        private void Update(GameCenterUpdateRequest request, Action<Error> callback) {
            RequiresUserLoggedIn();

            var networkRequest = _networkRequestFactory.Update(request, response => {
                if (response.IsSuccess) {
                    User.GameCenterUserId = request.PlayerId;
                    UserInfoUpdated(User);
                }
                if (callback != null)
                    callback(response.Error);
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// Unlike the other updates, there is no logged-in check and no local state change; the
        /// response error is only forwarded.
        /// </summary>
        public void Update(GooglePlayGamesRequest request, Action<Error> callback) {
            var networkRequest = _networkRequestFactory.Update(request, response => {
                if (callback != null)
                    callback(response.Error);
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// On success, only fields that were sent and differ from User are copied. UserInfoUpdated
        /// runs only if at least one changed. A new email or a Facebook token also clears IsGuest,
        /// and a Facebook token always counts as a change.
        /// </summary>
        private void Update(UserUpdateRequest updateRequest, Action<Error> callback) {
            RequiresUserLoggedIn();

            var request = _networkRequestFactory.Update(updateRequest, response => {
                if (response.IsSuccess) {
                    bool userUpdated = false;

                    if (!string.IsNullOrEmpty(updateRequest.Name) && updateRequest.Name != User.Name) {
                        User.Name = updateRequest.Name;
                        userUpdated = true;
                    }
                    if (!string.IsNullOrEmpty(updateRequest.DisplayName) && updateRequest.DisplayName != User.DisplayName) {
                        User.DisplayName = updateRequest.DisplayName;
                        userUpdated = true;
                    }
                    if (!string.IsNullOrEmpty(updateRequest.Email) && updateRequest.Email != User.Email) {
                        User.Email = updateRequest.Email;
                        User.IsGuest = false;
                        userUpdated = true;
                    }
                    if (!string.IsNullOrEmpty(updateRequest.FacebookAccessToken)) {
                        User.IsGuest = false;
                        userUpdated = true;
                    }

                    if (userUpdated) {
                        UserInfoUpdated(User);
                    }

                    // The null-conditional chain makes a missing Data, incentive object or
                    // adjustment list count as no award, so the event is raised only when at least
                    // one adjustment arrives.
                    if (response.Data?.FacebookConnectInventives?.Adjustments?.Count > 0) {
                        DomainEvents.Raise(new UserReceivedFacebookConnectAwardsEvent(response.Data.FacebookConnectInventives.Adjustments));
                    }
                }
                if (callback != null) callback(response.Error);
            });

            NetworkService.QueueNetworkRequest(request);

        }

        /// <summary>
        /// The uploaded image is not written to User.UserPicture here. In this class, the pictures
        /// are set only by the UserPictureUpdatedEvent handler registered in the constructor and by
        /// Open.
        /// </summary>
        public void UpdatePicture(byte[] imageData, [CanBeNull] Action<Error> callback = null) {
            RequiresUserLoggedIn();

            var networkRequest = _networkRequestFactory.UpdatePicture(new ImageUpload { ImageStream = imageData }, response => {
                if (callback != null)
                    callback(response.Error);
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// The local picture is cleared and persisted only after the server confirms the removal.
        /// </summary>
        public void RemovePicture([CanBeNull] Action<Error> callback = null) {
            RequiresUserLoggedIn();

            var networkRequest = _networkRequestFactory.RemovePicture(response => {
                if (response.IsSuccess) {
                    User.UserPicture = null;
                    UserInfoUpdated(User);
                }
                if (callback != null) {
                    callback(response.Error);
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// The cache is written before the event is raised, so the stored user already matches what
        /// handlers receive.
        /// </summary>
        private static void UserInfoUpdated(DeviceUserDto user) {
            DiskBasedCache.Set(CacheKey.UserKey, user);
            DomainEvents.Raise(new UserInfoUpdatedEvent(user));
        }

        /// <summary>
        /// On success the user's pictures are refreshed from the response, AppOpenEvent is raised,
        /// and then the callback runs. A null or failed response always gives a null result with
        /// Errors.General.SerializationError, not the response's own error.
        /// </summary>
        public void Open([CanBeNull] string pushToken, [CanBeNull] string facebookAccessToken, [CanBeNull] Action<OpenResponse, Error> callback) {
            RequiresUserLoggedIn();

			var request = new OpenRequest { FacebookAccessToken = facebookAccessToken, PushToken = pushToken, };
            var networkRequest = _networkRequestFactory.Open(request, response => {
				if(response != null && response.IsSuccess) {
					UpdateUserFromOpen(response.Data);

                    DomainEvents.Raise(new AppOpenEvent(response.Data));
                    if (callback != null) callback(response.Data, response.Error);
				}
                else {
					if(callback != null) callback(null, Errors.General.SerializationError);
                }
            });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

		/// <summary>
		/// Only the picture is taken from the open response. Nothing changes if there is no current
		/// user or the response carries no user.
		/// </summary>
		private void UpdateUserFromOpen(OpenResponse response){
			if (User == null || response == null || response.User == null){
				return;
			}
			
			User.UserPicture = response.User.UserPicture;

			UserInfoUpdated(User);
		}
 
        /// <summary>
        /// Not logged in always passes. When logged in, true always throws, and false throws only
        /// for a non-guest. For example, a guest with false passes, and a non-guest with false
        /// throws.
        /// </summary>
        private void EnsureUserNotAlreadyLoggedIn(bool throwIfLoggedIn) {
            if (IsLoggedIn) {
                if (throwIfLoggedIn)
                    throw new InvalidOperationException("You are attempting to authenticate and a user is already logged in");
                if (!User.IsGuest)
                    throw new InvalidOperationException("You are attempting to authenticate and a non guest user is already logged in");
            }
        }

        /// <summary>
        /// Guards the update and attach methods and Open, which read User inside their callbacks.
        /// </summary>
        private void RequiresUserLoggedIn() {
            if (!IsLoggedIn)
                throw new InvalidOperationException("One must first authenticate before trying to take action on a user.");
        }

		/// <summary>
		/// Common end point for Login, Create, RecoverAccount and the attach switches. Any current
		/// user is logged out first, which flushes the cache, clears StartedLogin and raises
		/// UserLoggedOutEvent, before the new user is stored. The callback gets response.Error
		/// either way.
		/// </summary>
		private void HandleUserLoginResponse(Response<UserLoginResponse> response,  Action<Error> callback) {
		
            if (response.IsSuccess) {
                if (IsLoggedIn)
                    Logout();
                OnUserLoggedIn(response.Data);
            }

            if (callback != null)
                callback(response.Error);
        }

        private void OnUserLoggedIn(UserLoginResponse userLoginResponse) {
            User = userLoginResponse;
            PersistUserInfo();
			// A missing FirstLoginForGame is treated as true, so the event reports a first login
			// unless the server says otherwise.
			DomainEvents.Raise(new UserLoggedInEvent(User, userLoginResponse.FirstLoginForGame.HasValue ? userLoginResponse.FirstLoginForGame.Value : true, userLoginResponse.FacebookConnectIncentives ));
        }

        /// <summary>
        /// Public so callers can re-save User after changing it. If User is null, null is written
        /// and the query parameters are rebuilt for no user.
        /// </summary>
        public void PersistUserInfo() {
            DiskBasedCache.Set(CacheKey.UserKey, User);
            NetworkService.BuildDefaultQueryParameters(User);
        }

        /// <summary>
        /// Clearing StartedLogin lets a later auto-login result be applied again. The whole
        /// disk-based cache is flushed, not just the user key, and the query parameters are rebuilt
        /// for no user before UserLoggedOutEvent is raised.
        /// </summary>
        public void Logout() {
            StartedLogin = false;
            User = null;

            DiskBasedCache.Flush();
            NetworkService.BuildDefaultQueryParameters(null);

            DomainEvents.Raise(new UserLoggedOutEvent());
        }
    }
}
