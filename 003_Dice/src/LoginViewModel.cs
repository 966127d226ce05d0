/*
 * Runs the login screen. It presents itself on the RootViewStack and offers guest, email, Facebook
 * and Google Play sign-in. After a login it either shows a username dialog for a new account, or
 * waits for marquee, game and suggested-user data and then returns to the main menu. OnLoaded
 * registers the object as a service and subscribes to hardware-back, user-logged-in and
 * data-change notifications; HandleSegueComplete unregisters the two domain handlers and destroys
 * the object once it is no longer active. Login requests record state in shared fields
 * (_registrationType, _isNewAccount, _didRevertToGuest, _activeLoginView), and the
 * UserLoggedInEvent handler reads that state later. Progress appears through
 * IndeterminateOperation events and failures through AlertEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

/// <summary>
/// All logic for the login dialog/list of view models are managed by this singleton view model.
/// </summary>
public class LoginViewModel : ViewModel
{
    /// <summary>
    /// PlayerPrefs key for the one-time automatic Google Play sign-in. TryPlatformDefaultLogin
    /// writes it before the attempt starts, so the attempt counts as made even if it is cancelled
    /// or never finishes.
    /// </summary>
    private const string platformDefaultLoginAttemptedKey = "PlatformDefaultLoginAttempted";

    [SerializeField]
    private ViewModel _usernameViewModel;
    [SerializeField]
    private ViewModel _emailSignInViewModel;
    [SerializeField]
    private ViewModel _overlayBackgroundViewModel;

    /// <summary>
    /// The sub-dialog (username or email) that this model pushed above itself, or null when none is
    /// up. Hardware back, Cancel and CloseUsernameDialog use it to decide whether to pop.
    /// </summary>
    private ViewModel _activeLoginView;
    /// <summary>
    /// These three flags are set by the subscriptions at the end of OnLoaded, and ShouldPop needs
    /// all three. Nothing in this class clears them, so once true they stay true for this instance,
    /// including across later Present calls.
    /// </summary>
    private bool _didReceiveMarquees;
    private bool _didReceiveGames;
    private bool _didReceiveRecommendedGames;
    /// <summary>
    /// Form-state flags read by the bound view through the read-only properties below. Present
    /// clears them at the start of each presentation.
    /// </summary>
    private bool _hasAttemptedEmail;
    private bool _hasAttemptedPassword;
    private bool _isPasswordValid;
    private bool _hasCompletedLogin;
    /// <summary>
    /// View to pop back to, and the callback to run, after Facebook is connected to an already
    /// logged-in account.
    /// </summary>
    private ViewModel _from;
    private Action _onLoggedIn;
    private string _emailAddress;
    /// <summary>
    /// Current account name, shown as the hint in the username dialog. It is set when a new account
    /// logs in and restored when a chosen name is already taken.
    /// </summary>
    private string _usernamePlaceholder;
    /// <summary>
    /// While true, the hardware-back handler does not move the app to the background. It is cleared
    /// on accept, or 0.1 seconds after the exit alert is dismissed.
    /// </summary>
    private bool _isDisplayingExitDialog;
    /// <summary>
    /// Guest email and name saved before leaving a guest account for an email login. If that login
    /// fails, SubmitLogin uses them to log back into the guest account.
    /// </summary>
    private string _guestEmail;
    private string _guestUsername;
    /// <summary>
    /// Set just before logging back into the guest account after a failed email upgrade. The
    /// UserLoggedInEvent handler clears it and skips that single event, so the revert is not
    /// treated as a fresh login.
    /// </summary>
    private bool _didRevertToGuest;
    /// <summary>
    /// Switched on only by the allowemailcreate console command. When on, SubmitLogin creates a new
    /// account instead of logging in.
    /// </summary>
    private bool _allowEmailAccountCreate;
    /// <summary>
    /// Starts false, so the screen is not interactable until HandleSegueComplete finishes its login
    /// checks.
    /// </summary>
    private bool _isInteractable;
    /// <summary>
    /// Set by each login path before its asynchronous call. SendRegistrationEventDeferred reads it
    /// when it builds the analytics event.
    /// </summary>
    private RegistrationEvent.RegistrationType _registrationType;
    /// <summary>
    /// Handles kept so that HandleSegueComplete can unregister both domain handlers before
    /// destroying the object.
    /// </summary>
    private IDomainEventHandler<HardwareBackEvent> _hardwareBackDomainEventHandler;
    private IDomainEventHandler<UserLoggedInEvent> _userLoggedInDomainEventHandler;
    /// <summary>
    /// Google token kept from an EmailInUse reply, so SwitchAccount can log in with it after the
    /// user confirms the switch.
    /// </summary>
    private string _googleToken;
    /// <summary>
    /// True unless a successful email login or create callback sets it false. The UserLoggedInEvent
    /// handler shows the username dialog only while it is true and the event reports a new user.
    /// </summary>
    private bool _isNewAccount = true;
    private bool _enableGuest = true;
    /// <summary>
    /// Inclusive password length bounds, used by ValidatePassword and the password error text. A
    /// 6-character password passes; a 17-character one fails.
    /// </summary>
    private int _minPasswordLength = 6;
    private int _maxPasswordLength = 16;

    /// <summary>
    /// Base of the password reset page. ForgotPassword appends an escaped email query when an
    /// address has been entered.
    /// </summary>
    public static readonly string forgotPasswordURL = "http://www.gamesite.example/forgotpassword";

    /// <summary>
    /// Waits until the analytics service reports HasStarted, then raises a RegistrationEvent with
    /// the logged-in user's email. _registrationType is read after the wait, so a login path that
    /// changes it in the meantime changes what is reported.
    /// </summary>
    private IEnumerator SendRegistrationEventDeferred(UserLoggedInEvent evt)
    {
        yield return new WaitUntil(() => CommonServiceFactory.GetService<DiceAnalytics>().HasStarted);

        var regEvent = new RegistrationEvent
        {
            Type = _registrationType,
            Email = evt.User.Email
        };
        DomainEvents.Raise(regEvent);
    }

    /// <summary>
    /// Wires up this model once it is loaded. It must run before the static Show is used, because
    /// PresentDeferred finds the instance through CommonServiceFactory.
    /// </summary>
    protected virtual void OnLoaded()
    {
        CommonServiceFactory.Register(this);

        // Hardware back handler. With no alert, no sub-dialog, no logged-in user, no exit dialog
        // and no tutorial, it sends the Android activity to the background instead of quitting.
        // Otherwise it closes whichever sub-dialog is on top.
        _hardwareBackDomainEventHandler = DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>(evt =>
        {
            bool isAlertVisible = CommonServiceFactory.ServiceExists<AlertManager>() && CommonServiceFactory.GetService<AlertManager>().AlertVisible;

            if (!isAlertVisible && _activeLoginView == null && !CommonServiceFactory.GetService<UserService>().IsLoggedIn && !_isDisplayingExitDialog && !NewUserExperienceManager.IsTutorial)
            {
                // Calls the activity's moveTaskToBack through Unity's Java bridge.
                AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                activity.Call<bool>("moveTaskToBack", true);
            }
            else
            {
                // Closes the username dialog only when it is both the stack's top view and the
                // dialog this model recorded, so an alert or another view pushed above it is left
                // alone.
                if (CommonServiceFactory.GetService<RootViewStack>().Current == _usernameViewModel &&  _activeLoginView == _usernameViewModel)
                {
                    CloseUsernameDialog();
                }

                // The email dialog is closed only while the backdrop is visible. This path fades
                // the backdrop out and clears the record, but does not pop the stack itself.
                if (CommonServiceFactory.GetService<RootViewStack>().Current == _emailSignInViewModel && _activeLoginView == _emailSignInViewModel && _overlayBackgroundViewModel != null && _overlayBackgroundViewModel.gameObject.activeSelf)
                {
                    _overlayBackgroundViewModel.TransitionOut();
                    _activeLoginView = null;
                }
            }
        });

        _userLoggedInDomainEventHandler = DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt =>
        {
            // Logins that happen while this object is inactive in the hierarchy are ignored by
            // this handler.
            if (gameObject.activeInHierarchy)
            {
                if (_didRevertToGuest)
                {
                    // The flag is cleared here, so only the single event caused by reverting to
                    // guest is skipped.
                    _didRevertToGuest = false;
                    return;
                }

                // New-account branch: queue the registration analytics, show the new name as the
                // placeholder, and replace any open sub-dialog with the username dialog over the
                // backdrop.
                if (_isNewAccount && evt.IsNewUser)
                {
                    StartCoroutine(SendRegistrationEventDeferred(evt));

						_usernamePlaceholder = Singleton<UserService>.Instance.User.Name;
	                RaisePropertyChanged("UsernamePlaceholder", UsernamePlaceholder);

	                if (_activeLoginView != null)
						{
							// Pops an open sub-dialog, such as the email form, first, so that only
							// the username dialog sits above this view.
							CommonServiceFactory.GetService<RootViewStack>().Pop();
							_activeLoginView = null;
						}

	                if (_overlayBackgroundViewModel != null && !_overlayBackgroundViewModel.gameObject.activeSelf)
						{
							_overlayBackgroundViewModel.Transition();
						}

						CommonServiceFactory.GetService<RootViewStack>().Push(_usernameViewModel, true, false);
						_activeLoginView = _usernameViewModel;

						// Onboarding stays pending until a username is confirmed. UpdateUsername
						// finishes the login without touching this flag.
						CommonServiceFactory.GetService<OnboardingManager>().NeedsOnboarding = true;
                }
                else
                {
                    // Existing-account branch: show a "Logging in" overlay, mark the login
                    // complete, and let PopDeferred close the overlay and return to the main menu
                    // once data has arrived.
                    var op = new IndeterminateOperation
                    {
                        CurrentStatus = IndeterminateOperation.Status.Underway,
                        Text = LocalizationManager.GetString("LoggingIn", "Logging in...", "The text for indeterminate overlay while logging in")
                    };
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op });

                    _hasCompletedLogin = true;
                    CommonServiceFactory.GetService<AuthenticationManager>().HasCompletedLogin = true;
                    MojoApplication.StartApplicationCoroutine(PopDeferred(op));

                    NewUserExperienceManager.IsTutorial = false;

                    // Starts the new-game tutorial only when the DiceUXV5 feature is absent.
                    // UpdateUsername uses the same rule.
                    if (!Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
                    {
                        NewUserExperienceManager.StartNewGameNUX();
                        NewUserExperienceManager.HideIfViewNotActive(CommonServiceFactory.GetService<Views>().MainMenu);
                    }

                    CommonServiceFactory.GetService<OnboardingManager>().NeedsOnboarding = false;
                    CommonServiceFactory.GetService<OnboardingManager>().CompleteOnboarding();
                }
            }
        });

        // Feeds ShouldPop. The event manager counts only a "Marquees" change, while any property
        // change on the games or suggested-users managers counts as data received.
        CommonServiceFactory.GetService<EventManager>().OnPropertyChanged += propertyName =>
        {
            if (propertyName == "Marquees")
                _didReceiveMarquees = true;
        };

        CommonServiceFactory.GetService<GamesManager>().OnPropertyChanged += propertyName => _didReceiveGames = true;

        CommonServiceFactory.GetService<SuggestedUsersManager>().OnPropertyChanged += propertyName =>
        {
            // The suggested-users manager sets the recommended-games flag.
            _didReceiveRecommendedGames = true;
        };
    }

    #region Dialog Presentation

    /// <summary>
    /// Static entry point for callers that do not hold the instance. It presents one frame later
    /// through the application coroutine runner. enableGuestLogin controls whether LoginAsGuest
    /// does anything.
    /// </summary>
    public static void Show(ViewModel from, Action onLoggedIn, bool enableGuestLogin = true)
    {
	    MojoApplication.StartApplicationCoroutine(PresentDeferred(from, onLoggedIn, enableGuestLogin));
    }

	// Yield a frame or so to make sure flash transitions don't block our presentation
    private static IEnumerator PresentDeferred(ViewModel from, Action onLoggedIn, bool enableGuestLogin = true)
    {
        yield return null;
        // Resolves the registered instance at run time, so OnLoaded must have registered it by
        // then.
        CommonServiceFactory.GetService<LoginViewModel>().Present(from, onLoggedIn, enableGuestLogin);
    }

    /// <summary>
    /// Waits until ShouldPop is true or 20 seconds of Time.time have passed, whichever comes first.
    /// For example, if game data never arrives, it goes on at the 20-second mark. It then completes
    /// the overlay, if one was given, and pops back to MainMenu.
    /// </summary>
    private IEnumerator PopDeferred(IndeterminateOperation popup)
    {
        var startTime = Time.time;
        yield return new WaitWhile(() => !ShouldPop() && Time.time - startTime < 20F);

        if (popup != null)
        {
            popup.CurrentStatus = IndeterminateOperation.Status.Complete;
            DomainEvents.Raise(new IndeterminateOperationChangedEvent(popup));
        }
        
		CommonServiceFactory.GetService<RootViewStack>().Pop(
		    CommonServiceFactory.GetService<Views>().MainMenu);
    }

    /// <summary>
    /// True only after marquees, games and suggested users have each reported a change.
    /// </summary>
    private bool ShouldPop()
    {
        return _didReceiveMarquees && _didReceiveGames && _didReceiveRecommendedGames;
    }

    /// <summary>
    /// Starts a new presentation. It clears the form flags, email, placeholder and new-account
    /// state, but not the data-arrival flags or _activeLoginView.
    /// </summary>
    public void Present(ViewModel from, Action onLoggedIn, bool enableGuestLogin = true)
    {
        _hasAttemptedEmail = _hasAttemptedPassword = _isPasswordValid = _hasCompletedLogin = false;
        _isNewAccount = true;
        _emailAddress = _usernamePlaceholder = null;
        _from = from;
        _enableGuest = enableGuestLogin;
        // Notifies the bound view of the new guest option before the view is pushed.
        RaisePropertyChanged("EnableGuestLogin", EnableGuestLogin);

        _onLoggedIn = onLoggedIn;
        // Hides a backdrop left from an earlier session at once with SetActive, without a fade
        // transition.
        if (_overlayBackgroundViewModel != null && _overlayBackgroundViewModel.gameObject.activeSelf)
            _overlayBackgroundViewModel.gameObject.SetActive(false);

        CommonServiceFactory.GetService<RootViewStack>().Push(this, true, true);
    }

    #endregion

    #region Exit Dialog

    /// <summary>
    /// Shows the exit confirmation. While it is up, the hardware-back handler leaves the app in the
    /// foreground.
    /// </summary>
    public void ShowExitDialog()
    {
        _isDisplayingExitDialog = true;
        DomainEvents.Raise(new AlertEvent
        {
            Title = LocalizationManager.GetString("ExitApplicationTitle", "Exit?", "The title of the exit popup"),
            Message = LocalizationManager.GetString("ExitApplicationBody", "Would you like to exit?", "The body of the exit popup"),
            ActionLabel = LocalizationManager.GetString("ExitYes", "Exit", "The yes button label for the exit popup"),
            DeclineLabel = LocalizationManager.GetString("ExitNo", "Cancel", "The no button label for the exit popup"),
            OnAccept = () =>
            {
                _isDisplayingExitDialog = false;

                // On Android, accepting moves the app to the background instead of quitting it.
                // Other platforms call Application.Quit.
                if (Application.platform == RuntimePlatform.Android)
                {
                    AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    activity.Call<bool>("moveTaskToBack", true);
                    return;
                }
                
                Application.Quit();
            },
            OnDismiss = () => Invoke("ResetExitDialogDeferred", .1f),
            IsConfirm = true
        });
    }

    /// <summary>
    /// Together with OnDisable, announces whether this modal login view is active, following the
    /// object's enabled state.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        DomainEvents.Raise(new ModalActiveEvent { IsActive = true });
    }

    private void OnDisable()
    {
        DomainEvents.Raise(new ModalActiveEvent { IsActive = false });
    }

    /// <summary>
    /// Target of the delayed Invoke in ShowExitDialog.
    /// </summary>
    private void ResetExitDialogDeferred()
    {
        _isDisplayingExitDialog = false;
    }

    #endregion

    #region ViewModel Events

    /// <summary>
    /// Runs after a view transition. If this object is no longer active, it unregisters both domain
    /// handlers, destroys itself and schedules a resource unload. If it is active and no one is
    /// logged in, it tries the one-time Google Play sign-in, falling back to a device auto-login
    /// offer. Each branch that ends the check sets IsInteractable to true.
    /// </summary>
    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();

        if (!isActiveAndEnabled)
        {
            DomainEvents.UnregisterDomainEventHandler(_hardwareBackDomainEventHandler);
            DomainEvents.UnregisterDomainEventHandler(_userLoggedInDomainEventHandler);
            Destroy(gameObject);

            MojoApplication.ScheduleUnloadResources();
        }
        else
        {
            var userService = CommonServiceFactory.GetService<UserService>();
            if (!userService.IsLoggedIn)
            {
                var popup = new IndeterminateOperationPopup();
                // onCancel runs the auto-login lookup. It is called right away once the Google
                // attempt has been made before, or when Google returns no email or token.
                TryPlatformDefaultLogin(popup, () => userService.AttemptAutoLogin((response, error) =>
                {
                    // The popup reservation is released once the auto-login lookup answers.
                    popup.ReleaseReservation();
                    // A reply with no error while still logged out is offered to the user as a
                    // previous account on this device, named by response.DisplayName.
                    if (error == null && !userService.IsLoggedIn)
                    {
                        DomainEvents.Raise(new AlertEvent
                        {
                            Title = string.Format(LocalizationManager.GetString("AutoLoginTitle", "Welcome back, {0}", "The title of the autologin popup"), response.DisplayName),
                            Message = string.Format(LocalizationManager.GetString("AutoLoginBody", "Looks like you have previously used this device to play TorneVik games.  Would you like to log in as {0}?", "The body of the autologin popup"), response.DisplayName),
                            ActionLabel = LocalizationManager.GetString("AutoLoginYes", "Log me in", "The yes button label for the autologin popup"),
                            DeclineLabel = LocalizationManager.GetString("AutoLoginNo", "That's not me", "The no button label for the autologin popup"),
                            OnAccept = () =>
                            {
                                var op = new IndeterminateOperation
                                {
                                    CurrentStatus = IndeterminateOperation.Status.Underway,
                                    Text = LocalizationManager.GetString("AutoLoggingIn", "Logging in...", "The text for indeterminate overlay while logging in with autologin")
                                };
                                DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op });

                                // Set before AutoLogin so that a resulting registration is
                                // reported as an auto-login.
                                _registrationType = RegistrationEvent.RegistrationType.AutoLogin;
                                userService.AutoLogin(response, loginError =>
                                {
                                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                                    DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op });

                                    if (loginError != null)
                                    {
                                        Debug.LogWarning("Autologin failed: " + loginError);
                                        var title =
                                            LocalizationManager.GetString("AutoLoginErrorTitle", "Oooops...", "The title of an alert dialog that shows an autologin error to the user");
                                        var message =
                                            LocalizationManager.GetString("AutoLoginErrorMessage",
                                                "Unable to login with your old account. Please enter your username and password instead.",
                                                "The message of an alert dialog that shows an autologin error to the user");
                                        DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                                    }
                                });
                                // Interaction is restored as soon as the auto-login starts, not
                                // when it finishes. The overlay raised above covers the wait.
                                IsInteractable = true;
                            },
                            OnDismiss = () => IsInteractable = true,
                            IsConfirm = true
                        });
                    }
                    else
                    {
                        // An error from the lookup, or a user who is already logged in, skips the
                        // offer.
                        IsInteractable = true;
                    }
                }));
            }
            else
            {
                IsInteractable = true;
            }
        }
    }

    #endregion

    public string EmailAddress
    {
        get
        {
            return _emailAddress;
        }
        set
        {
            // valid email aren't going to have spaces at the beginning/end of them, but sometimes you type a space by accident
            _emailAddress = value;
            if (_emailAddress != null)
                _emailAddress = _emailAddress.Trim();

            if (!EmailValidator.IsEmailValid(_emailAddress))
            {
                EmailAddressError = LocalizationManager.GetString("EmailErrorMessage", "Please enter a valid email address.", "The message of an alert dialog that shows an email error to the user");
            }
            else
            {
                EmailAddressError = null;
            }

            RaisePropertyChanged("EmailAddressError", EmailAddressError);
            RaisePropertyChanged("IsEmailValid", IsEmailValid);
        }
    }

    /// <summary>
    /// Bound from the view as plain auto-properties with no change notification. ValidatePassword
    /// and UpdateUsername read their current values.
    /// </summary>
    public string Password { get; set; }

    public string Username { get; set; }

    /// <summary>
    /// Written only by the EmailAddress setter: localized text when the address is invalid, null
    /// when it is valid.
    /// </summary>
    public string EmailAddressError { get; set; }

    public string UsernamePlaceholder
    {
        get
        {
            return _usernamePlaceholder;
        }
    }

    /// <summary>
    /// Navigation stays locked until a user is logged in. Assigned values are ignored.
    /// </summary>
    public override bool IsNavigationLocked
    {
        get
        {
            return !Singleton<UserService>.Instance.IsLoggedIn;
        }
        set { }
    }

    #region Properties

    /// <summary>
    /// Reflects the last value set through EmailAddress, because the error text is computed only in
    /// its setter. A null address is invalid.
    /// </summary>
    public bool IsEmailValid
    {
        get
        {
            return EmailAddress != null && string.IsNullOrEmpty(EmailAddressError);
        }
    }

    /// <summary>
    /// Read-only views of the form flags for binding. Each write to the underlying fields in this
    /// class is followed by RaisePropertyChanged under the same name.
    /// </summary>
    public bool IsPasswordValid
    {
        get
        {
            return _isPasswordValid;
        }
    }

    public bool HasAttemptedEmail
    {
        get
        {
            return _hasAttemptedEmail;
        }
    }

    public bool HasAttemptedPassword
    {
        get
        {
            return _hasAttemptedPassword;
        }
    }

    public bool HasCompletedLogin
    {
        get
        {
            return _hasCompletedLogin;
        }
    }

    public bool EnableGuestLogin
    {
        get
        {
            return _enableGuest;
        }
    }

    /// <summary>
    /// The Google option is unconditionally enabled here.
    /// </summary>
    public bool EnableGoogleLogin
    {
        get
        {
            return true;
        }
    }
    
    #endregion

    /// <summary>
    /// Button entry point for Facebook sign-in.
    /// </summary>
    public void LoginFacebook()
    {
        DoFacebookLogin();
    }

    /// <summary>
    /// If a user is already logged in, it connects Facebook to that account, then pops back to
    /// _from and runs _onLoggedIn. Otherwise it logs in to Facebook and exchanges the access token
    /// through LoginOrCreate; that callback handles only the error case.
    /// </summary>
    private void DoFacebookLogin()
    {
        _registrationType = RegistrationEvent.RegistrationType.Facebook;
        var facebookMgr = CommonServiceFactory.GetService<FacebookManager>();
        var userService = CommonServiceFactory.GetService<UserService>();

        // Registration type is set to Facebook before either branch starts.
        if (userService.IsLoggedIn)
        {
            facebookMgr.ConnectCurrentAccount(true, null, null,
                () =>
                {
                    CommonServiceFactory.GetService<RootViewStack>().Pop(_from);

                    if (_onLoggedIn != null)
                        _onLoggedIn();
                });
        }
        else
        {
            facebookMgr.Login(true, null, () =>
            {
                var popup = new IndeterminateOperationPopup();

                if (!String.IsNullOrEmpty(facebookMgr.AccessToken))
                {
                    // The popup reservation is released when the server answers, before any error
                    // alert is shown.
                    userService.LoginOrCreate(SsoType.Facebook, facebookMgr.AccessToken, err =>
                    {
                        popup.ReleaseReservation();
                        if (err != null)
                        {
                            var title = LocalizationManager.GetString("LoginErrorTitle", "Unable to Login", "The title of an alert dialog that shows a login error to the user");
                            DomainEvents.Raise(new AlertEvent { Title = title, Message = err.Message });
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// Tries Google Play sign-in only on the first call ever for this PlayerPrefs store; after that
    /// it goes straight to onCancel. Callers must pass onCancel, because the else branch calls it
    /// without a null check.
    /// </summary>
    private void TryPlatformDefaultLogin(IndeterminateOperationPopup popup = null, Action onCancel = null)
    {
        if (!PlayerPrefs.HasKey(platformDefaultLoginAttemptedKey))
        {
            PlayerPrefs.SetInt(platformDefaultLoginAttemptedKey, 1);
            LoginGooglePlay(popup, onCancel);
        }
        else
        {
            onCancel();
        }
    }

    /// <summary>
    /// Button entry point, with no popup to release and no cancel fallback.
    /// </summary>
    public void ClickLoginGooglePlay()
    {
        LoginGooglePlay(null, null);
    }

    /// <summary>
    /// Gets an email and token from the Google auth manager. An empty email or token counts as a
    /// cancel. With a logged-in user it attaches the Google email to that account; otherwise it
    /// logs in or creates an account from the token, and that callback ignores the result.
    /// </summary>
    public void LoginGooglePlay(IndeterminateOperationPopup loadingPopup = null, Action onCancel = null)
    {
        _registrationType = RegistrationEvent.RegistrationType.Google;

        var userService = CommonServiceFactory.GetService<UserService>();

	    CommonServiceFactory.GetService<Dice.Client.GoogleAuthManager>().Connect ((string email, string token) => {
				if (string.IsNullOrEmpty (email) || string.IsNullOrEmpty (token)) {
					Debug.Log ("Got no token or email from Google");
					if (onCancel != null) {
						onCancel ();
					}
				} else {
		            // The loading popup is released only once Google has returned a usable email
		            // and token.
		            if (loadingPopup != null)
		            	loadingPopup.ReleaseReservation ();

		            Debug.Log ("Logging in with Google token");

		            if (userService.IsLoggedIn) {
                        // When the attach call reports that the Google account belongs to another
                        // user, the third argument routes its handler through the same switch
                        // prompt. The error callback then sorts the results below.
                        CommonServiceFactory.GetService<UserService>().AttachGooglePlayEmail(token, email, SsoType.GooglePlayGames, (response, handler) => PromptAccountSwitch(handler),
                            error =>
                            {
                                // Any error other than a user cancel or email-in-use gets a
                                // generic connect-failed alert.
                                if (error != null &&
                                    error.ErrorCode != Errors.General.UserCancelledOperation.ErrorCode &&
                                    error.ErrorCode != Errors.Users.EmailInUse.ErrorCode)
                                {
                                    DomainEvents.Raise(new AlertEvent
                                    {
                                        Title =
                                            LocalizationManager.GetString("GoogleConnectAccountErrorTitle",
                                                "Oops...",
                                                "The title of an alert box showing an error when the user tried to connect a Google account to his TorneVik account"),
                                        Message =
                                            LocalizationManager.GetString("GoogleConnectAccountErrorBodyV2",
                                                "We failed to connect your Google account to your TorneVik account",
                                                "The body of an alert box showing an error when the user tried to connect a Google account to his TorneVik account")
                                    });
                                }
                                else if (error != null &&
                                         error.ErrorCode == Errors.General.UserCancelledOperation.ErrorCode)
                                {
                                    // A user cancel falls through to the caller's fallback, if
                                    // there is one.
                                    if (onCancel != null)
                                        onCancel();
                                }
                                else if (error != null &&
                                         error.ErrorCode == Errors.Users.EmailInUse.ErrorCode)
                                {
                                    // Email-in-use: the token is kept, and SwitchAccount logs into
                                    // the other account if the user confirms.
                                    _googleToken = token;
                                    PromptAccountSwitch(SwitchAccount);
                                }
                                else
                                {
                                    // No error: the account is now linked to Google, so it is no
                                    // longer marked as a guest.
                                    AuthenticationManager.SetGuestLogin(false);
                                }
                            });
		            } else {
						CommonServiceFactory.GetService<UserService>().LoginOrCreate (SsoType.GooglePlayGames, token, err => { });
		            }
				}
	    });
		}

	/// <summary>
	/// On confirm, it logs out and logs in with the stored Google token, clearing the guest mark on
	/// success. Declining keeps the current account unchanged.
	/// </summary>
	private void SwitchAccount(bool performSwitch)
		{
			if (performSwitch)
			{
				CommonServiceFactory.GetService<UserService>().Logout();
				CommonServiceFactory.GetService<UserService>().LoginOrCreate(SsoType.GooglePlayGames, _googleToken, err =>
				{
					if (err == null)
					{
						AuthenticationManager.SetGuestLogin(false);
					}
				});
			}
		}

	/// <summary>
	/// Confirm alert warning that guest games will be lost. Accept calls handler(true) and dismiss
	/// calls handler(false).
	/// </summary>
	private void PromptAccountSwitch(Action<bool> handler)
		{
			DomainEvents.Raise(new AlertEvent
			{
				Title =
					LocalizationManager.GetString("GoogleSwitchingAccountsTitle",
						"Switching accounts",
						"The title of a popup warning the user that if he connects to Google he will be switching to an existing account"),
				Message =
					LocalizationManager.GetString("GoogleSwitchingAccountsBody",
						"You are logging into an existing TorneVik account. Your guest games will be lost.",
						"Message for when a user is logged in as a guest and we prompt to switch accounts"),
				ActionLabel =
					LocalizationManager.GetString("ConnectToGoogleActionLabel", "Connect", "Label on button to allow user to connect to Google"),
				DeclineLabel =
					LocalizationManager.GetString("ConnectToGoogleDeclineLabel", "Later", "Label on button to allow user to not connect to Google"),
				OnAccept = () => handler(true),
				OnDismiss = () => handler(false),
				IsConfirm = true
			});
		}

    /// <summary>
    /// Closes the email sub-dialog and its backdrop. It does nothing when no sub-dialog is up, and
    /// returns early for the username dialog, which only CloseUsernameDialog closes.
    /// </summary>
    public void Cancel()
    {
        if (_activeLoginView != null)
        {
            if (_activeLoginView == _usernameViewModel)
                return;

			if(_overlayBackgroundViewModel != null && _overlayBackgroundViewModel.gameObject.activeSelf)
				_overlayBackgroundViewModel.TransitionOut();
			CommonServiceFactory.GetService<RootViewStack>().Pop();
			_activeLoginView = null;
        }
    }

    /// <summary>
    /// Backing out of username selection logs the user out of both the account service and
    /// Facebook. It pops the stack only when the username dialog is the recorded sub-dialog, and
    /// clears the record in either case.
    /// </summary>
    public void CloseUsernameDialog()
    {
        if (_activeLoginView != null)
        {
            if (Singleton<UserService>.Instance.IsLoggedIn)
            {
                Singleton<UserService>.Instance.Logout();
                CommonServiceFactory.GetService<FacebookManager>().Logout();
            }

            if (_activeLoginView == _usernameViewModel)
            {
				if(_overlayBackgroundViewModel != null && _overlayBackgroundViewModel.gameObject.activeSelf)
					_overlayBackgroundViewModel.TransitionOut();
				CommonServiceFactory.GetService<RootViewStack>().Pop();
            }
            _activeLoginView = null;
        }
    }

    /// <summary>
    /// Acts only when no one is logged in or the current user is a guest; otherwise it just marks
    /// the email as attempted. The email must be valid and the password must pass ValidatePassword.
    /// The request then takes one of three routes: guest upgrade, account creation when allowed, or
    /// plain login.
    /// </summary>
    public void SubmitLogin()
    {
        _hasAttemptedEmail = true;
        RaisePropertyChanged("HasAttemptedEmail", HasAttemptedEmail);

        if (!Singleton<UserService>.Instance.IsLoggedIn || AuthenticationManager.IsLoggedInAsGuest)
        {
            if (IsEmailValid && _emailAddress != null)
            {
                ValidatePassword();
                if (_isPasswordValid)
                {
                    var op = new IndeterminateOperation
                    {
                        Text = LocalizationManager.GetString("EmailLogin", "Loading...", "Shown as an indeterminate progress message when the user is logging into the game with an email."),
                        CurrentStatus = IndeterminateOperation.Status.Underway
                    };
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    // Guest upgrade: saves the guest identity, logs out, then tries the email
                    // login.
                    if (Singleton<UserService>.Instance.IsLoggedIn && AuthenticationManager.IsLoggedInAsGuest)
                    {
                        _guestEmail = Singleton<UserService>.Instance.User.Email;
                        _guestUsername = Singleton<UserService>.Instance.User.Name;
                        Singleton<UserService>.Instance.Logout();
                        Singleton<UserService>.Instance.Login(_emailAddress, Password, (error) =>
                        {
                            if (error != null)
                            {
                                // Set before logging back into the guest account, so that its
                                // login event is skipped by the handler in OnLoaded.
                                _didRevertToGuest = true;
                                Singleton<UserService>.Instance.Login(_guestEmail, _guestUsername, loginError =>
                                {
                                    AuthenticationManager.SetGuestLogin(true);
                                });

                                // Email-in-use retries as a login with the same password through
                                // SubmitPassword, which leaves the overlay open until it finishes.
                                if (error.ErrorCode == Errors.Users.EmailInUse.ErrorCode)
                                {
                                    SubmitPassword(op);
                                }
                                else if (error.ErrorCode == Errors.Users.InvalidEmailAddress.ErrorCode)
                                {
                                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                                    var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                                    var message = LocalizationManager.GetString("EmailErrorMessage", "Please enter a valid email address.", "The message of an alert dialog that shows an email error to the user");
                                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                                }
                                else
                                {
                                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                                    var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                                    DomainEvents.Raise(new AlertEvent { Title = title, Message = error.Message });
                                }
                            }
                            else
                            {
                                AuthenticationManager.SetGuestLogin(false);
                                _isNewAccount = false;
                                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));
                            }

                            // Reached after both success and failure, so the password field stops
                            // showing an error in either case.
                            _isPasswordValid = true;
                            _hasAttemptedPassword = true;

                            RaisePropertyChanged("IsPasswordValid", IsPasswordValid);
                            RaisePropertyChanged("HasAttemptedPassword", HasAttemptedPassword);
                        });
                    }
                    else if (_allowEmailAccountCreate)
                    {
                        // Only reachable after the allowemailcreate command has been run.
                        Singleton<UserService>.Instance.Create(_emailAddress, Password, error => HandleNewLoginResult(op, error));
                    }
                    else
                    {
                        Singleton<UserService>.Instance.Login(_emailAddress, Password, error => HandleLoginResult(op, error));
                    }
                }
                else
                {
                    // Password failed the local rules. The message is formatted with the bounds,
                    // giving "between 6 and 16 characters" with the defaults.
                    _isPasswordValid = false;
                    _hasAttemptedPassword = true;

                    RaisePropertyChanged("IsPasswordValid", IsPasswordValid);
                    RaisePropertyChanged("HasAttemptedPassword", HasAttemptedPassword);

                    var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                    var message = String.Format(LocalizationManager.GetString("PasswordErrorMessage2", "Password must be between {0} and {1} characters, and may not contain spaces.", "The message of an alert dialog that shows a password error to the user"), _minPasswordLength, _maxPasswordLength);

                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                }
            }
            else
            {
                // Email failed validation, so no request is sent.
                var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                var message = LocalizationManager.GetString("InvalidEmailAddress", "Please enter a valid email address.", "The message of an alert dialog that shows an email error to the user");

                DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
            }
        }
    }

    /// <summary>
    /// Completion callback for plain email login. It closes the overlay and maps InvalidLogin to
    /// the combined email-and-password message; any other error gets "password incorrect" with a
    /// Try Again label. The password flags are then set the same way whether or not there was an
    /// error.
    /// </summary>
    private void HandleLoginResult(IndeterminateOperation op, Error error)
    {
        op.CurrentStatus = IndeterminateOperation.Status.Complete;
        DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

        if (error != null)
        {
            if (error.ErrorCode == Errors.Sessions.InvalidLogin.ErrorCode)
            {
                var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                var message = LocalizationManager.GetString("InvalidEmailAddress2", "Please enter a valid email address and password.", "The message of an alert dialog that shows an email error to the user");
                DomainEvents.Raise(new AlertEvent
                {
                    Title = title,
                    Message = message
                });
            }
            else
            {
                var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                var actionLabel = LocalizationManager.GetString("LoginErrorActionButton", "Try Again", "The button of the alert dialog that shows a login error to tthe user");
                var message = LocalizationManager.GetString("LoginErrorMessage", "Your password is incorrect.", "The message of an alert dialog that shows a login error to the user");
                DomainEvents.Raise(new AlertEvent { Title = title, Message = message, ActionLabel = actionLabel });
            }
        }

        _isPasswordValid = true;
        _hasAttemptedPassword = true;

        RaisePropertyChanged("IsPasswordValid", IsPasswordValid);
        RaisePropertyChanged("HasAttemptedPassword", HasAttemptedPassword);
    }

    /// <summary>
    /// Completion callback for email account creation. EmailInUse turns into a login to the
    /// existing account through SubmitPassword, which keeps the overlay open. Success clears the
    /// guest mark and _isNewAccount.
    /// </summary>
    private void HandleNewLoginResult(IndeterminateOperation op, Error error)
    {
        if (error != null)
        {
            if (error.ErrorCode == Errors.Users.EmailInUse.ErrorCode)
            {
                SubmitPassword(op);
            }
            else if (error.ErrorCode == Errors.Users.InvalidEmailAddress.ErrorCode)
            {
                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                var message = LocalizationManager.GetString("InvalidEmailAddress", "Please enter a valid email address.", "The message of an alert dialog that shows an email error to the user");
                DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
            }
            else
            {
                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                var actionLabel = LocalizationManager.GetString("LoginErrorActionButton", "Try Again", "The button of the alert dialog that shows a login error to tthe user");
                DomainEvents.Raise(new AlertEvent { Title = title, Message = error.Message, ActionLabel = actionLabel });
            }
        }
        else
        {
            AuthenticationManager.SetGuestLogin(false);
            _isNewAccount = false;
            op.CurrentStatus = IndeterminateOperation.Status.Complete;
            DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));
        }

        _isPasswordValid = true;
        _hasAttemptedPassword = true;

        RaisePropertyChanged("IsPasswordValid", IsPasswordValid);
        RaisePropertyChanged("HasAttemptedPassword", HasAttemptedPassword);
    }

    /// <summary>
    /// Logs in with the entered email and password and completes the given overlay on every branch.
    /// It is public, so the caller must supply an operation that is still underway. A server error
    /// marks the password invalid and shows the incorrect-password alert.
    /// </summary>
    public void SubmitPassword(IndeterminateOperation op)
    {
        ValidatePassword();

        if (_isPasswordValid)
        {
            _hasAttemptedPassword = true;
            RaisePropertyChanged("HasAttemptedPassword", HasAttemptedPassword);

            Singleton<UserService>.Instance.Login(_emailAddress, Password, (error) =>
            {
                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                if (error != null)
                {
                    _isPasswordValid = false;
                    RaisePropertyChanged("IsPasswordValid", IsPasswordValid);

                    var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                    var message = LocalizationManager.GetString("LoginErrorMessage", "Your password is incorrect.", "The message of an alert dialog that shows a login error to the user");
                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                }
            });
        }
        else
        {
            _isPasswordValid = false;
            _hasAttemptedPassword = true;

            RaisePropertyChanged("IsPasswordValid", IsPasswordValid);
            RaisePropertyChanged("HasAttemptedPassword", HasAttemptedPassword);

            op.CurrentStatus = IndeterminateOperation.Status.Complete;
            DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

            var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
            var message = String.Format(LocalizationManager.GetString("PasswordErrorMessage2", "Password must be between {0} and {1} characters, and may not contain spaces.", "The message of an alert dialog that shows a password error to the user"), _minPasswordLength, _maxPasswordLength);
            DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
        }
    }

    /// <summary>
    /// A password passes only if it is non-empty, 6 to 16 characters long inclusive, and free of
    /// whitespace. For example, "abcdef" passes, "abc def1" fails on the space, and a 17-character
    /// password fails on length.
    /// </summary>
    private void ValidatePassword()
    {
        _isPasswordValid =
            !String.IsNullOrEmpty(Password) &&
            Password.Length >= _minPasswordLength &&
            Password.Length <= _maxPasswordLength &&
            !Password.Any(char.IsWhiteSpace);
    }

    /// <summary>
    /// Does nothing when guest login was disabled by Present. A guest already logged in with this
    /// view on top just pops it. Otherwise it creates a new anonymous account behind a loading
    /// overlay.
    /// </summary>
    public void LoginAsGuest()
    {
        if (!EnableGuestLogin)
            return;

        _registrationType = RegistrationEvent.RegistrationType.Guest;
        if (CommonServiceFactory.GetService<UserService>().IsLoggedIn &&
            AuthenticationManager.IsLoggedInAsGuest &&
            CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            CommonServiceFactory.GetService<RootViewStack>().Pop();
        }
        else
        {
            var op = new IndeterminateOperation
            {
                Text = LocalizationManager.GetString("EmailLogin", "Loading...", "Shown as an indeterminate progress message when the user is logging into the game with an email."),
                CurrentStatus = IndeterminateOperation.Status.Underway
            };
            DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

            _isNewAccount = true;

            Singleton<UserService>.Instance.Create(error =>
            {
                // The guest mark is set before the error check, so it is set whichever way Create
                // ends.
                AuthenticationManager.SetGuestLogin(true);

                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                if (error != null)
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = "Oooops...",
                        Message = error.Message
                    });
                }
            });
        }
    }

    /// <summary>
    /// Shows the backdrop if it is hidden, pushes the email form and records it as the active
    /// sub-dialog.
    /// </summary>
    public void LoginWithEmail()
    {
        _registrationType = RegistrationEvent.RegistrationType.Email;

        if (_overlayBackgroundViewModel != null && !_overlayBackgroundViewModel.gameObject.activeSelf)
			_overlayBackgroundViewModel.Transition();

		CommonServiceFactory.GetService<RootViewStack>().Push(_emailSignInViewModel, true, true);
        _activeLoginView = _emailSignInViewModel;
    }

    public void ForgotPassword()
    {
        var forgotPasswordUrl = forgotPasswordURL;
        if (EmailAddress != null && EmailAddress.Length > 0)
        {
            forgotPasswordUrl = string.Format(forgotPasswordURL + "?email={0}", Uri.EscapeDataString(EmailAddress));
        }
        Application.OpenURL(forgotPasswordUrl);
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL(Constants.privacyPolicyURL);
    }

    public void TermsOfService()
    {
        Application.OpenURL(Constants.termsOfServiceURL);
    }

    /// <summary>
    /// Confirms the name chosen in the username dialog. Typing the current name counts as no change
    /// and sends null. A non-empty name is trimmed, then must be 4 to 20 characters; for example, "
    /// abc  " trims to "abc", which is too short and is rejected before any request. Guests also
    /// send a display name; other users send null.
    /// </summary>
    public void UpdateUsername()
    {
        IndeterminateOperation op = new IndeterminateOperation
        {
            Text = LocalizationManager.GetString("EmailLogin", "loading...", "Shown as an indeterminate progress message when the user is logging into the game with an email."),
            CurrentStatus = IndeterminateOperation.Status.Underway
        };
        DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));


        string username;
        // The comparison uses the untrimmed input, so the current name with extra spaces counts as
        // a change until it is trimmed below.
        if (Username != null && Singleton<UserService>.Instance.User.Name == Username)
        {
            username = null;
        }
        else
        {
            username = Username;
        }

        if (username != null && username.Length > 0)
        {
            username = username.Trim();
            if (username.Length < 4 || username.Length > 20)
            {
                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                var title = LocalizationManager.GetString("InvalidUsernameTitle", "Oooops...", "The title of an alert dialog for invlaid username.");
                var message = LocalizationManager.GetString("InvalidUsernameMessage", "Username must be between 4 and 20 characters.", "The message of an alert dialog for invlaid username.");

                DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                return;
            }
        }

        if (AuthenticationManager.IsLoggedInAsGuest)
        {
            // When no new name was typed, a guest's display name falls back to the current account
            // name.
            string displayName = username;
            if (string.IsNullOrEmpty(displayName))
            {
                displayName = Singleton<UserService>.Instance.User.Name;
            }

            Singleton<UserService>.Instance.Update(username, username, displayName, null, error =>
            {
                // Success finishes the login the same way as the existing-account branch of the
                // logged-in handler. PopDeferred completes the overlay once data has arrived or 20
                // seconds have passed.
                if (error == null)
                {
                    _hasCompletedLogin = true;
                    CommonServiceFactory.GetService<AuthenticationManager>().HasCompletedLogin = true;
                    MojoApplication.StartApplicationCoroutine(PopDeferred(op));

                    NewUserExperienceManager.IsTutorial = false;

                    RaiseTrigger("UsernameConfirmSound");

                    if (!Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
                    {
                        NewUserExperienceManager.StartNewGameNUX();
                        NewUserExperienceManager.HideIfViewNotActive(CommonServiceFactory.GetService<Views>().MainMenu);
                    }
                }
                else if (error.ErrorCode == Errors.Users.InvalidUsername.ErrorCode)
                {
                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    var title = LocalizationManager.GetString("InvalidUsernameTitle", "Oooops...", "The title of an alert dialog for invlaid username.");
                    var message = LocalizationManager.GetString("ProfaneUsernameMessage", "Please pick a different username and try again.", "The message of an alert dialog for a profane username.");

                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                }
                else if (error.ErrorCode == Errors.Users.UsernameInUse.ErrorCode)
                {
                    // A taken name clears the typed value and restores the current account name as
                    // the placeholder.
                    if (Singleton<UserService>.Instance.User != null && !string.IsNullOrEmpty(Singleton<UserService>.Instance.User.Name))
                    {
                        Username = null;
                        _usernamePlaceholder = Singleton<UserService>.Instance.User.Name;
                    }
                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    var title = LocalizationManager.GetString("UsernameInUseTitle", "Oooops...", "The title of an alert dialog for username in use.");
                    var message = LocalizationManager.GetString("UsernameInUseMessage", "This username is already in use.\nPlease pick a different\nusername and try again.", "The message of an alert dialog for username in use.");
                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                }
                else
                {
                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                    DomainEvents.Raise(new AlertEvent { Title = title, Message = error.Message });
                }

                // Runs after every outcome of the update.
                RaisePropertyChanged(null, null);
            });
        }
        else
        {
            // Non-guest path. It is handled the same way as the guest path, but sends no display
            // name.
            Singleton<UserService>.Instance.Update(username, username, null, null, error =>
            {
                if (error == null)
                {
                    _hasCompletedLogin = true;
                    CommonServiceFactory.GetService<AuthenticationManager>().HasCompletedLogin = true;
                    MojoApplication.StartApplicationCoroutine(PopDeferred(op));

					NewUserExperienceManager.IsTutorial = false;

					RaiseTrigger("UsernameConfirmSound");

					if (!Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
					{
						NewUserExperienceManager.StartNewGameNUX();
						NewUserExperienceManager.HideIfViewNotActive(CommonServiceFactory.GetService<Views>().MainMenu);
					}
                }
                else if (error.ErrorCode == Errors.Users.InvalidUsername.ErrorCode)
                {
                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    var title = LocalizationManager.GetString("InvalidUsernameTitle", "Oooops...", "The title of an alert dialog for invlaid username.");
                    var message = LocalizationManager.GetString("ProfaneUsernameMessage", "Please pick a different username and try again.", "The message of an alert dialog for a profane username.");

                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                }
                else if (error.ErrorCode == Errors.Users.UsernameInUse.ErrorCode)
                {
                    if (Singleton<UserService>.Instance.User != null && !string.IsNullOrEmpty(Singleton<UserService>.Instance.User.Name))
                    {
                        Username = null;
                        _usernamePlaceholder = Singleton<UserService>.Instance.User.Name;
                    }
                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    var title = LocalizationManager.GetString("UsernameInUseTitle", "Oooops...", "The title of an alert dialog for username in use.");
                    var message = LocalizationManager.GetString("UsernameInUseMessage", "This username is already in use.\nPlease pick a different\nusername and try again.", "The message of an alert dialog for username in use.");
                    DomainEvents.Raise(new AlertEvent { Title = title, Message = message });
                }
                else
                {
                    op.CurrentStatus = IndeterminateOperation.Status.Complete;
                    DomainEvents.Raise(new IndeterminateOperationChangedEvent(op));

                    var title = LocalizationManager.GetString("LoginErrorTitle", "Oooops...", "The title of an alert dialog that shows a login error to the user");
                    DomainEvents.Raise(new AlertEvent { Title = title, Message = error.Message });
                }

                RaisePropertyChanged(null, null);
            });
        }
    }

    /// <summary>
    /// The setter announces a change even when the value is unchanged.
    /// </summary>
    public bool IsInteractable
    {
        get
        {
            return _isInteractable;
        }
        set
        {
            _isInteractable = value;
            RaisePropertyChanged("IsInteractable", _isInteractable);
        }
    }

    /// <summary>
    /// The email login button stays hidden.
    /// </summary>
    public bool ShowLoginEmailButton
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Console command that lets SubmitLogin create accounts from email. Nothing in this class
    /// turns it back off.
    /// </summary>
    [CommandHandler(Name = "allowemailcreate", Description = "Allow creation of new account based on email")]
    public void AllowEmailAccountCreate()
    {
        _allowEmailAccountCreate = true;
    }
}
