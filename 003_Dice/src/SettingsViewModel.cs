/*
 * Backs the settings screen. It loads the signed-in user's name, email, toggles, bonus roll count
 * and profile picture into private fields, and exposes them as bound properties that raise change
 * notifications. Edits are pushed back to AppConfig, the audio and platform layers, and the user
 * service. OnEnable resolves services from CommonServiceFactory and starts LoadInitialSettings,
 * which waits for services, the user and authentication, queues a remote profile-settings request,
 * fills the form, then waits for inventory before loading the picture. SaveSettings validates in a
 * fixed order, updates the email before the rest of the profile when the email changed, and
 * reports every outcome as an AlertEvent raised on DomainEvents.
 */
using UnityEngine;
using System.Collections;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Economy;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using static Dice.Client.Bootstrap;
using Cymetec;
using RentaFen;

public class SettingsViewModel : ViewModel
{
    /// <summary>
    /// Services resolved by OnEnable the first time the view is enabled and kept afterward. They
    /// stay null until then, so the save and navigation methods expect OnEnable to have run first.
    /// </summary>
    private RootViewStack _rootViewStack;
    private Views _views;
    private UserService _userService;
    private InventoryService _inventoryService;

    /// <summary>
    /// Password length bounds. SaveSettings checks only the minimum; the maximum is only inserted
    /// into the alert text.
    /// </summary>
    private int _minPasswordLength = 6;
    private int _maxPasswordLength = 16;
    /// <summary>
    /// Result of the last comparison made in OnConfirmPasswordInputComplete. LoadInitialSettings
    /// resets it to true when it clears both password inputs.
    /// </summary>
    private bool _passwordsMatch;

    /// <summary>
    /// Sprite shown as the profile picture. LoadImages picks it from a temporary sprite, a
    /// downloaded picture or a default picture.
    /// </summary>
    private Sprite _currentProfileImage;

    /// <summary>
    /// Cached version text built lazily by BuildInfo. Setting it back to null makes the getter
    /// rebuild it on the next read.
    /// </summary>
    private string _buildInfo;
    private bool _connectedToFacebook;

    /// <summary>
    /// Backing value for IsLoading. It is true from the start of LoadInitialSettings until the
    /// remote profile-settings response is handled.
    /// </summary>
    private bool _isLoading;

    /// <summary>
    /// Working copies of the form inputs. LoadInitialSettings seeds them from the user and
    /// AppConfig, and the save methods read them.
    /// </summary>
    private string _usernameInput;
    private string _emailInput;
    private string _passwordInput;
    private string _confirmPasswordInput;
    private bool _toggleSound;
    private bool _toggleMusic;
    private bool _toggleNotificationsSound;
    private bool _toggleScratchers;
    /// <summary>
    /// Quantity of the "BonusRoll" inventory item. It is read once the inventory exists and is not
    /// refreshed by this class afterward.
    /// </summary>
    private int _numBonusRolls;
    /// <summary>
    /// Local promoted-buddies value. SavePromotedBuddies copies it into AppConfig only after the
    /// server accepts it.
    /// </summary>
    private bool _togglePromotedBuddies;

    public SettingsViewModel()
    {
    }

    /// <summary>
    /// Registers this instance with CommonServiceFactory so it can be fetched as a service,
    /// subscribes to version updates, and seeds the toggles from AppConfig.
    /// </summary>
    protected virtual void OnLoaded()
    {
        CommonServiceFactory.Register(this);

        // On a version update, clearing the cache makes the next BuildInfo read rebuild the text
        // from the current version. The presence flag is then read again from FeatureService and
        // announced.
        RegisterVersionChangeHandler((VersionUpdatedEvent evt) =>
            {
                _buildInfo = null;
                RaisePropertyChanged("BuildInfo", BuildInfo);

                RaisePropertyChanged("HasPresenceFeature", Singleton<FeatureService>.Instance.HasFeature("presence"));
            });

        // Seeding from AppConfig lets bindings show the stored toggle values before
        // LoadInitialSettings runs. The coroutine copies sound, music, notification and scratcher
        // values again later.
        _toggleSound = AppConfig.IsAudioEnabled;
        _toggleMusic = AppConfig.IsMusicEnabled;
        _toggleNotificationsSound = AppConfig.IsNotificationSoundEnabled;
        _toggleScratchers = AppConfig.AreScratchersEnabled;
        _togglePromotedBuddies = AppConfig.PromotedBuddiesActivated;
    }

    /// <summary>
    /// Each service is looked up only while its field is null, so lookups happen once and the
    /// results are reused on later enables.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        
        if (_rootViewStack == null)
        {
            _rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
        }
        if (_views == null)
        {
            _views = CommonServiceFactory.GetService<Views>();
        }
        if (_userService == null)
        {
            _userService = CommonServiceFactory.GetService<UserService>();
        }
        if (_inventoryService == null)
        {
            _inventoryService = CommonServiceFactory.GetService<InventoryService>();
        }

        // Every enable restarts the load, so reopening the screen refills the form from the user
        // and from the remote settings.
        StartCoroutine(LoadInitialSettings());
    }

    /// <summary>
    /// Picks the profile picture in priority order. A temporary sprite in DynamicImages wins.
    /// Otherwise the user's medium picture is fetched through TextureManager, and without one a
    /// default picture is chosen from the user id. With no temporary sprite and no user service,
    /// nothing changes.
    /// </summary>
    protected virtual void LoadImages()
    {
        if(DynamicImages.PlayerTempProfileSprite != null)
        {
            _currentProfileImage = DynamicImages.PlayerTempProfileSprite;
            RaisePropertyChanged("CurrentProfileImage", CurrentProfileImage);
        }
        else if(_userService != null)
        {
            // The medium picture is used only when a picture object exists and its Medium value is
            // non-empty; anything else falls to the default picture.
            if (_userService.User.UserPicture != null && !string.IsNullOrEmpty(_userService.User.UserPicture.Medium))
            {
                var textureManager = CommonServiceFactory.GetService<TextureManager>();
                // The sprite arrives in a callback, so the field is set and the change raised
                // inside it, not after this call returns.
                textureManager.GetSpriteAsync(_userService.User.UserPicture.Medium, true, (Sprite texture) =>
                {
                    _currentProfileImage = texture;
                    RaisePropertyChanged("CurrentProfileImage", CurrentProfileImage);
                });
            }
            else
            {
                // The default picture is chosen by user id and is set and announced synchronously.
                _currentProfileImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_userService.User.Id);
                RaisePropertyChanged("CurrentProfileImage", CurrentProfileImage);
            }
        }
    }

    /// <summary>
    /// Fires the header button trigger, then pops this screen from the root view stack. It relies
    /// on OnEnable having resolved _rootViewStack.
    /// </summary>
    public void ExitSettings()
    {
        RaiseTrigger("SettingsHeaderButton", null);

        _rootViewStack.Pop(null);
    }

    /// <summary>
    /// Steps run in order: header trigger, PlayerPrefs save, guest gate, password match, password
    /// length, username length, email format, then the network calls. Every failed check raises one
    /// alert and returns, so only the first problem is reported.
    /// </summary>
    public void SaveSettings()
    {
        RaiseTrigger("SettingsHeaderButton", null);
        // Preferences are flushed before any check. Local settings such as the sound toggles
        // therefore persist even when the guest gate or validation stops the account save.
        PlayerPrefs.Save();

        // Guests get a login-required alert, and nothing is sent to the user service.
        if (IsGuest)
        {
            DomainEvents.Raise(new AlertEvent {
                Title = LocalizationManager.GetString("LoginToSaveSettingsTitle", "Login Required", "The title of an alert dialog that shows the user they have to login to save settings."),
                Message = LocalizationManager.GetString("LoginToSaveSettingsMessage", "You must login to change account settings.", "The message of an alert dialog that shows the user they have to login to save settings.")
            });

            return;
        }

        // Mismatched password inputs skip every other check and end in the mismatch alert in the
        // else branch.
        if (_confirmPasswordInput == _passwordInput)
        {
            // An empty password passes this check; only lengths from 1 to 5 are rejected. For
            // example, "abc" has length 3, which is below 6, so it fails. "" has length 0 and is
            // let through.
            if (_passwordInput.Length > 0 && _passwordInput.Length < _minPasswordLength)
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = LocalizationManager.GetString("PasswordTooShortTitle", "Password is too short", "The title of an alert dialog that shows the user that the password given is too short."),
                    Message = string.Format(LocalizationManager.GetString("PasswordErrorMessage2", "Password must be between {0} and {1} characters, and may not contain spaces.", "The message of an alert dialog that shows a password error to the user"), _minPasswordLength, _maxPasswordLength),
                });

                return;
            }

            // The username needs at least 4 characters. The upper bound of 20 quoted in the
            // message is not checked here.
            if (_usernameInput.Length < 4)
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = LocalizationManager.GetString("UsernameIsTooShortTitle", "Username is too short", "This message appears when trying to change the username in the settings menu, but the name is too short"),
                    Message = LocalizationManager.GetString("UsernameIsTooShortMessage", "Username must be between 4 and 20 characters.", "This message appears when trying to change the username in the settings menu, but the name is too short")
                });
                return;
            }

            // The format check runs before the stored email is compared. An input that fails it
            // stops the save even if it equals the stored email.
            if(!EmailValidator.IsEmailValid(_emailInput))
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = LocalizationManager.GetString("EmailIsInvalid", "Email is Invalid", "This message appears when trying to change the email in the settings menu, but it is invalid"),
                    Message = LocalizationManager.GetString("EmailIsInvalidMessage", "Please enter a valid email.", "This message appears when trying to change the email in the settings menu, but the email is invalid")
                });
                return;
            }
            
            // Without a user service the method ends silently after validation.
            if (_userService != null)
            {
                // A changed email is updated first, and the rest of the profile is sent from the
                // email callback only when that succeeds. An unchanged email goes straight to
                // Update in the else branch.
                if (!string.Equals(_emailInput, _userService.User.Email))
                {
                    // A further guard against an empty email before the email update is requested.
                    if (string.IsNullOrEmpty(_emailInput))
                    {
                        DomainEvents.Raise(new AlertEvent {
                            Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                            Message = LocalizationManager.GetString("InvalidEmailAddress", "Email address is invalid", "This messages is called when an email address change is attempted, but the input does not have a valid email address.")
                        });
                        return;
                    }

                    // UpdateEmail takes two callbacks. The second one receives an error or null
                    // and decides whether the profile update follows.
                    _userService.UpdateEmail(_emailInput, 
                        (passwordCallBack) => 
                        { 
                           DomainEvents.Raise(new AlertEvent { 
                               Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                               Message = LocalizationManager.GetString("EmailInUse", "This email address already has an account.", "This message is called when a user is trying to change his Email but it is already in use.")
                            });
                           return;
                        },
                        (error) => 
                        {
                            // A non-null error ends the save. It is mapped by error code to one
                            // alert, and unrecognized codes get the generic save-failed message.
                            if (error != null)
                            {
                                if (error.ErrorCode == Errors.Users.EmailInUse.ErrorCode)
                                {
                                    DomainEvents.Raise(new AlertEvent {
                                        Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                                        Message = LocalizationManager.GetString("EmailInUse", "This email address already has an account.", "This message is called when a user is trying to change his Email but it is already in use.")
                                    });
                                }
                                else if(error.ErrorCode == Errors.Users.InvalidEmailAddress.ErrorCode)
                                {
                                    DomainEvents.Raise(new AlertEvent {
                                        Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                                        Message = LocalizationManager.GetString("InvalidEmailAddress", "Email address is invalid", "This messages is called when an email address change is attempted, but the input does not have a valid email address.")
                                    });
                                }
                                else if(error.ErrorCode == Errors.Users.UsernameInUse.ErrorCode)
                                {
                                    DomainEvents.Raise(new AlertEvent {
                                        Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                                        Message = LocalizationManager.GetString("UsernameInUse", "This username is already in use. Please pick a different username and try again.", null)
                                    });
                                }
                                else if(error.ErrorCode == Errors.Users.InvalidUsername.ErrorCode)
                                {
                                    // An invalid username is reported with the profane-username
                                    // title and message.
                                    var profaneUsernameTitle = LocalizationManager.GetString("InvalidUsernameTitle", "Oooops...", "The title of an alert dialog for invlaid username.");
                                    var profaneUsernameMessage = LocalizationManager.GetString("ProfaneUsernameMessage", "Please pick a different username and try again.", "The message of an alert dialog for a profane username.");
                                    DomainEvents.Raise(new AlertEvent {
                                        Title = profaneUsernameTitle,
                                        Message = profaneUsernameMessage
                                    });
                                }
                                else
                                {
                                    DomainEvents.Raise(new AlertEvent {
                                        Title = string.Empty,
                                        Message = LocalizationManager.GetString("SettingsSavedFailed", "Settings failed to be saved, try again in a moment", "This message is called when a user's settings have not been succesfully saved")
                                    });
                                }
                                // A null property name refreshes every binding, so the form shows
                                // the current field values after the failed save.
                                RaisePropertyChanged(null, null);
                                return;
                            }
                            else
                            {
                                // The second argument is empty when the input equals the stored
                                // name, and the new name otherwise. For example, stored "dicer"
                                // with input "dicer" gives "". Input "dicer2" gives "dicer2".
                                var verifiedUsername = (_userService.User.Name == _usernameInput) ? string.Empty : _usernameInput;
                                // In this branch the first argument is the stored name, and the
                                // password, promoted-buddies flag and presence are sent along with
                                // it.
                                _userService.Update(_userService.User.Name, verifiedUsername, _passwordInput, _togglePromotedBuddies, TogglePresence,
                                (errorMessage)=>
                                {
                                    // A null error means success. Invalid-username errors get
                                    // their own message, and every other error gets the generic
                                    // failure.
                                    if (errorMessage == null)
                                    {
                                        DomainEvents.Raise(new AlertEvent {
                                            Title = string.Empty,
                                            Message = LocalizationManager.GetString("SettingsSavedSuccess", "Settings saved", "This message is called when a user's settings have been succesfully saved")
                                        });
                                    }
                                    else if (errorMessage.ErrorCode == Errors.Users.InvalidUsername.ErrorCode)
                                    {
                                        DomainEvents.Raise(new AlertEvent {
                                            Title = string.Empty,
                                            Message = LocalizationManager.GetString("InvalidUsername", "Username is Invalid", "This messages is called when settings are attempting to be saved, but the input does not have a valid Username.")
                                        });
                                    }
                                    else
                                    {
                                        DomainEvents.Raise(new AlertEvent {
                                            Title = string.Empty,
                                            Message = LocalizationManager.GetString("SettingsSavedFailed", "Settings failed to be saved, try again in a moment", "This message is called when a user's settings have not been succesfully saved")
                                        });
                                    }
                                    // Every binding is refreshed after the alert, whether the
                                    // update succeeded or failed.
                                    RaisePropertyChanged(null, null);
                                });
                            }
                        });
                }
                else
                {
                    // Same username rule as the email branch, but here the result is passed as
                    // both the first and second arguments.
                    var verifiedUsername = (_userService.User.Name == _usernameInput) ? string.Empty : _usernameInput;
                    _userService.Update(verifiedUsername, verifiedUsername, _passwordInput, _togglePromotedBuddies, TogglePresence,
                    (error) =>
                    {
                        // Success re-announces only the username field. The error branches raise
                        // an alert without refreshing bindings.
                        if (error == null)
                        {
                            DomainEvents.Raise(new AlertEvent {
                                Title = string.Empty,
                                Message = LocalizationManager.GetString("SettingsSavedSuccess", "Settings saved", "This message is called when a user's settings have been succesfully saved")
                            });
                            RaisePropertyChanged("UsernameInputField", UsernameInputField);
                        }
                        else if (error != null && error.ErrorCode == Errors.Users.UsernameInUse.ErrorCode)
                        {
                            DomainEvents.Raise(new AlertEvent {
                                Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                                Message = LocalizationManager.GetString("UsernameInUse", "This username is already in use. Please pick a different username and try again.", "This message appears when the user tries to input a username that already exists.")
                            });
                        }
                        else if(error.ErrorCode == Errors.Users.InvalidUsername.ErrorCode)
                        {
                            var profaneUsernameTitle = LocalizationManager.GetString("InvalidUsernameTitle", "Oooops...", "The title of an alert dialog for invlaid username.");
                            var profaneUsernameMessage = LocalizationManager.GetString("ProfaneUsernameMessage", "Please pick a different username and try again.", "The message of an alert dialog for a profane username.");
                            DomainEvents.Raise(new AlertEvent {
                                Title = profaneUsernameTitle,
                                Message = profaneUsernameMessage
                            });
                        }
                        else
                        {
                            DomainEvents.Raise(new AlertEvent {
                                Title = string.Empty,
                                Message = LocalizationManager.GetString("SettingsSavedFailed", "Settings failed to be saved, try again in a moment", "This message is called when a user's settings have not been succesfully saved")
                            });
                        }
                    });
                }
            }
        }
        else
        {
            // Reached only when the password and confirmation fields differ, which includes one
            // being null and the other not.
            DomainEvents.Raise(new AlertEvent {
                Title = LocalizationManager.GetString("SettingsPasswordMismatchTitle", "Error", "This title appears when the passwords entered by the user do not match"),
                Message = LocalizationManager.GetString("SettingsPasswordMismatch", "The passwords do not match", "This message is called when the passwords entered by the user do not match")
            });
        }
    }

    /// <summary>
    /// Saves only the username. It returns silently when the input equals the stored name and
    /// rejects fewer than 4 characters. It then calls Update with null for password, promoted
    /// buddies and presence. It relies on _userService having been resolved by OnEnable.
    /// </summary>
    public void SaveUserName()
    {
        if(_userService.User.Name == _usernameInput)
        {
            return;
        }
        else if(_usernameInput.Length < 4)
        {
            DomainEvents.Raise(new AlertEvent {
                Title = LocalizationManager.GetString("UsernameIsTooShortTitle", "Username is too short", "This message appears when trying to change the username in the settings menu, but the name is too short"),
                Message = LocalizationManager.GetString("UsernameIsTooShortMessage", "Username must be between 4 and 20 characters.", "This message appears when trying to change the username in the settings menu, but the name is too short")
            });
            return;
        }

        // The new name is passed as both the first and second arguments.
        _userService.Update(_usernameInput, 
            _usernameInput, 
            null, 
            null,
            null,
            (error) =>
        {
            if (error == null)
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = string.Empty,
                    Message = LocalizationManager.GetString("SettingsSavedSuccess", "Settings saved", "This message is called when a user's settings have been succesfully saved")
                });

                // After the success alert, the new name is also broadcast on DomainEvents as a
                // UserNameUpdatedEvent.
                DomainEvents.Raise(new UserNameUpdatedEvent
                {
                    NewUserName = _usernameInput
                });
            }
            else if (error.ErrorCode == Errors.Users.UsernameInUse.ErrorCode)
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = LocalizationManager.GetString("ErrorTitle", "Error", "This is a generic message used for when the title of an AlertEvent says 'Error'"),
                    Message = LocalizationManager.GetString("UsernameInUse", "This username is already in use. Please pick a different username and try again.", "This message appears when the user tries to input a username that already exists.")
                });
            }
            else if (error.ErrorCode == Errors.Users.InvalidUsername.ErrorCode)
            {
                var profaneUsernameTitle = LocalizationManager.GetString("InvalidUsernameTitle", "Oooops...", "The title of an alert dialog for invlaid username.");
                var profaneUsernameMessage = LocalizationManager.GetString("ProfaneUsernameMessage", "Please pick a different username and try again.", "The message of an alert dialog for a profane username.");
                DomainEvents.Raise(new AlertEvent {
                    Title = profaneUsernameTitle,
                    Message = profaneUsernameMessage
                });
            }
            else
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = string.Empty,
                    Message = LocalizationManager.GetString("SettingsSavedFailed", "Settings failed to be saved, try again in a moment", "This message is called when a user's settings have not been succesfully saved")
                });
            }
        });
    }

    /// <summary>
    /// Sends only the promoted-buddies flag with the stored name. On success AppConfig takes the
    /// new value. On failure the field is rolled back to AppConfig's last accepted value and an
    /// alert is raised. The rollback writes the field directly, so no property change is raised for
    /// it.
    /// </summary>
    private void SavePromotedBuddies()
    {
        _userService.Update(_userService.User.Name, 
            null, 
            null, 
            _togglePromotedBuddies,
            null,
            (error) =>
        {
            if (error == null)
            {
                // AppConfig changes only after the server accepts, so it holds the last confirmed
                // value for the rollback below.
                AppConfig.PromotedBuddiesActivated = _togglePromotedBuddies;
            }
            else
            {
                _togglePromotedBuddies = AppConfig.PromotedBuddiesActivated;
                DomainEvents.Raise(new AlertEvent {
                    Title = string.Empty,
                    Message = LocalizationManager.GetString("SettingsSavedFailed", "Settings failed to be saved, try again in a moment", "This message is called when a user's settings have not been succesfully saved")
                });
            }
        });
    }
    
    /// <summary>
    /// Sends only the presence flag with the stored name. The TogglePresence setter has already
    /// stored the value in AppConfig before this call, so success needs no further step. On failure
    /// the property is reassigned from AppConfig and a failure alert is raised.
    /// </summary>
    private void SavePresence()
    {
        _userService.Update(_userService.User.Name, 
                            null, 
                            null, 
                            null,
                            TogglePresence,
                            (error)=>
                {
                    if(error != null)
                    {
                        TogglePresence = AppConfig.IsPresenceEnabled;
                        DomainEvents.Raise(new AlertEvent 
                        {
                            Title = string.Empty,
                            Message = LocalizationManager.GetString("SettingsSavedFailed", "Settings failed to be saved, try again in a moment", "This message is called when a user's settings have not been succesfully saved")
                        });
                    }
                
                });
    }

    /// <summary>
    /// Coroutine started by OnEnable and again after a guest logs in. It fills the form once
    /// everything it reads is available.
    /// </summary>
    private IEnumerator LoadInitialSettings()
    {
        // IsLoading stays true until the profile-settings response is handled, not until this
        // coroutine ends.
        IsLoading = true;

        // The Facebook connection state is read before the wait, so it reflects the moment loading
        // starts.
        IsFacebookConnected = CommonServiceFactory.GetService<FacebookManager>().IsConnected;
        
        // WaitWhile checks each frame until services are initialized, the user service is resolved
        // and authentication reports ready to play. The user's name and email are read only after
        // this.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || _userService == null || !CommonServiceFactory.GetService<AuthenticationManager>().IsReadyToPlay);

        // The response handler logs an error and keeps local values. On success it chains the
        // promoted-buddies value into both the field and AppConfig, and sets presence through the
        // property, which stores it and notifies. Either way loading ends.
        var profileSettingsRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().LoadProfileSettings((response) =>
        {
            if (response.Error != null)
            {
                Debug.LogError("Failed to load remote settings: " + response.Error);
            }
            else
            {
                _togglePromotedBuddies = AppConfig.PromotedBuddiesActivated = response.Data.PromotedBuddiesEnabled;
                TogglePresence = response.Data.PresenceEnabled;
            }
            IsLoading = false;
        });

        // The request is queued, not awaited, so the fields below are filled at once and the
        // response may arrive before or after them.
        NetworkService.QueueNetworkRequest(profileSettingsRequest);

        // Both password inputs start empty. An untouched form therefore passes the match check and
        // the empty-password rule in SaveSettings.
        _usernameInput = _userService.User.Name;
        _emailInput = _userService.User.Email;
        _passwordInput = string.Empty;
        _confirmPasswordInput = string.Empty;
        _passwordsMatch = true;
        
        _toggleSound = AppConfig.IsAudioEnabled;
        _toggleMusic = AppConfig.IsMusicEnabled;

        _toggleNotificationsSound = AppConfig.IsNotificationSoundEnabled;
        _toggleScratchers = AppConfig.AreScratchersEnabled;

        // Waits for the inventory, because GetQuantity is called on it right after.
        yield return new WaitWhile( () => _inventoryService.Inventory == null);
        _numBonusRolls = _inventoryService.Inventory.GetQuantity("BonusRoll");

        // The picture is loaded only after user and inventory are ready. An asynchronous download
        // may finish after the refresh below.
        LoadImages();

        // The fields above were written directly without notifications, so a single null-named
        // change refreshes every binding.
        RaisePropertyChanged(null, null);
        yield return null;
    }

    /// <summary>
    /// The setter notifies on every assignment, even when the value has not changed.
    /// </summary>
    public bool IsLoading
    {
        get { return _isLoading; }
        set 
        { 
            _isLoading = value;
            RaisePropertyChanged("IsLoading", _isLoading);
        }
    }

    /// <summary>
    /// Read live from FeatureService on each access rather than cached.
    /// </summary>
    public bool HasPresenceFeature
    {
        get 
        { 
            return Singleton<FeatureService>.Instance.HasFeature("presence");
        }
    }

    #region InputFields

    /// <summary>
    /// Each input can be written two ways. The property setter notifies bindings, while the
    /// matching On...InputComplete method writes the field without any notification.
    /// </summary>
    public string UsernameInputField
    {
        get { return _usernameInput; }
        set
        {
            _usernameInput = value;
            RaisePropertyChanged("UsernameInputField", UsernameInputField);
        }
    }

    /// <summary>
    /// Stores the final username text silently; SaveSettings and SaveUserName read it later.
    /// </summary>
    public void OnUsernameInputComplete(string updatedUsernameInput)
    {
        _usernameInput = updatedUsernameInput;
    }

    public string EmailInputField
    {
        get { return _emailInput; }
        set
        {
            _emailInput = value;
            RaisePropertyChanged("EmailInputField", EmailInputField);
        }
    }

    /// <summary>
    /// Stores the final email text silently; SaveSettings checks it later.
    /// </summary>
    public void OnEmailInputComplete(string updatedEmailInput)
    {
        _emailInput = updatedEmailInput;
    }

    public string PasswordInputField
    {
        get { return _passwordInput; }
        set
        {
            _passwordInput = value;
            RaisePropertyChanged("PasswordInputField", PasswordInputField);
        }
    }

    public string ConfirmPasswordInputField
    {
        get { return _confirmPasswordInput; }
        set
        {
            _confirmPasswordInput = value;
            RaisePropertyChanged("ConfirmPasswordInputField", ConfirmPasswordInputField);
        }
    }

    /// <summary>
    /// Stores the password silently and does not recompute PasswordsMatch; only the confirmation
    /// handler does that.
    /// </summary>
    public void OnPasswordInputComplete(string updatedPassword)
    {
        _passwordInput = updatedPassword;
    }

    /// <summary>
    /// Compares against the password input as it stands when confirmation ends. Editing the
    /// password afterward leaves PasswordsMatch stale until the confirmation changes again.
    /// SaveSettings compares the fields itself and does not read this flag.
    /// </summary>
    public void OnConfirmPasswordInputComplete(string updatedPassword)
    {
        _confirmPasswordInput = updatedPassword;

        if (_passwordInput == _confirmPasswordInput)
        {
            _passwordsMatch = true;
        }
        else
        {
            _passwordsMatch = false;
        }
        RaisePropertyChanged("PasswordsMatch", PasswordsMatch);
    }

    /// <summary>
    /// Read-only; only OnConfirmPasswordInputComplete and LoadInitialSettings change it.
    /// </summary>
    public bool PasswordsMatch
    {
        get { return _passwordsMatch; }
    }

    #endregion

    #region profilepicture

    /// <summary>
    /// Unlike LoadImages, the setter passes the backing field to the notification rather than the
    /// property.
    /// </summary>
    public Sprite CurrentProfileImage
    {
        get { return _currentProfileImage; }
        set
        {
            _currentProfileImage = value;
            RaisePropertyChanged("CurrentProfileImage", _currentProfileImage);
        }
    }

    /// <summary>
    /// Without a Facebook connection it starts a connect attempt. When the attempt completes, it
    /// calls itself again if connected, or alerts otherwise. Once connected, it shows a busy popup,
    /// fetches album data and pushes the photo picker.
    /// </summary>
    public void SetProfileImage()
    {
        var facebook = CommonServiceFactory.GetService<FacebookManager>();
        if(!facebook.IsConnected)
        {
            AttemptLogin(() =>
            {
                if(facebook.IsConnected)
                {
                    SetProfileImage();
                }
                else
                {
                    DomainEvents.Raise(new AlertEvent {
                        Title = LocalizationManager.GetString("MustFacebookConnectTitle", "Sign In!", "Shown when the user must sign in to Facebook"),
                        Message = LocalizationManager.GetString("MustFacebookConnectMessage", "You must connect to Facebook in order to update your profile picture.", "Shown when the user must sign in to Facebook")
                    });
                }
            });

            return;
        }       

        // The popup is created here and released in the callback, so it stays up while the album
        // data is fetched.
        IndeterminateOperationPopup popup = new IndeterminateOperationPopup();
        facebook.GetFacebookAlbumData((result) =>
        {
            // Releasing first removes the busy popup on both the error and success paths.
            popup.ReleaseReservation();
                        
            if (result.Error != null)
            {
                DomainEvents.Raise(new AlertEvent {
                    Title = LocalizationManager.GetString("CannotFetchFcebookPhotoErrorTitle", "Sorry!", "Shown when the user fails to fetch their photos"),
                    Message = LocalizationManager.GetString("CannotFetchFcebookPhotoErrorMessage", "Cannot fetch Facebook photos at this time. Please try again later.", "Shown when the user fails to fetch their photos")
                });    
                            	
            	Debug.Log(result.Error);
                return;
            }
            
            // The picker view model is pushed from the service container; the album result is not
            // passed to it here.
            _rootViewStack.Push(CommonServiceFactory.GetService<FacebookPhotoSelectViewModel>(), false, true);
        });
    }

    /// <summary>
    /// Passes postAction as the last argument of ConnectCurrentAccount. SetProfileImage relies on
    /// it to check the connection again.
    /// </summary>
    private void AttemptLogin(Action postAction)
    {
        var manager = CommonServiceFactory.GetService<FacebookManager>();
        manager.ConnectCurrentAccount(true, null, null, postAction);
    }

    #endregion

    /// <summary>
    /// Asks for confirmation first. Only on accept does it log out of Facebook, clear the flag,
    /// refresh every property and show a success alert; declining does nothing.
    /// </summary>
    public void LogoutFacebook()
    {
        DomainEvents.Raise(new AlertEvent
        {
            IsConfirm = true,
            Title = LocalizationManager.GetString("LogoutFacebookPromptTitle", "Are you sure?", "The title of an alert dialog for logging out of facebook."),
            Message = LocalizationManager.GetString("LogoutFacebookPromptMessage", "Are you sure you want to log out of Facebook?", "The message of an alert dialog for logging out of facebook."),
            ActionLabel = LocalizationManager.GetString("Yes", "Yes", "The word Yes on a button."),
            DeclineLabel = LocalizationManager.GetString("No", "No", "The word No on a button."),
            OnAccept = () => 
            {
                var facebook = CommonServiceFactory.GetService<FacebookManager>();
                facebook.Logout();
                IsFacebookConnected = false;
                RaiseAllPropertiesChanged();
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("LogoutFacebookSuccessTitle", "Logged out of Facebook", "The title of an alert dialog for success logging out of facebook."),
                    Message = LocalizationManager.GetString("LogoutFacebookSuccessMessage", "You are now logged out of Facebook.", "The message of an alert dialog for success logging out of facebook.")
                });
            }
        });
    }

    /// <summary>
    /// Writes through to AppConfig. Turning sound off also sets ToggleMusic to false through its
    /// property, which stops streaming. Turning sound on leaves music as it was.
    /// </summary>
    public bool ToggleSound
    {
        get { return _toggleSound; }
        set
        {
            _toggleSound = value;
            AppConfig.IsAudioEnabled = _toggleSound;
            RaisePropertyChanged("ToggleSound", ToggleSound);
            
            if(value == false)
            {
                ToggleMusic = false;
            }
        }
    }

    /// <summary>
    /// Every assignment starts or stops default music streaming, even when the value is unchanged.
    /// </summary>
    public bool ToggleMusic
    {
        get { return _toggleMusic; }
        set
        {
            _toggleMusic = value;
            AppConfig.IsMusicEnabled = _toggleMusic;
            RaisePropertyChanged("ToggleMusic", ToggleMusic);

            if(value == false)
            {
            	CommonServiceFactory.GetService<AudioManager>().StopDefaultStreaming();
            }
           	else
            {
            	CommonServiceFactory.GetService<AudioManager>().StartDefaultStreaming();
            }
        }
    }

    /// <summary>
    /// Stores the value in AppConfig and passes it to the platform layer before notifying bindings.
    /// </summary>
    public bool ToggleNotificationsSound
    {
        get { return _toggleNotificationsSound; }
        set
        {
            _toggleNotificationsSound = value;
            AppConfig.IsNotificationSoundEnabled = value;
            CymetecPlatform.Instance.SetNotificationsSoundEnabled(_toggleNotificationsSound);
            RaisePropertyChanged("ToggleNotificationsSound", ToggleNotificationsSound);
        }
    }
    
    /// <summary>
    /// Always true, so the notification-sound toggle is always offered.
    /// </summary>
    public bool OfferNotificationSoundToggle
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Stored straight into AppConfig with no server call.
    /// </summary>
    public bool ToggleScratchers
    {
        get { return _toggleScratchers; }
        set 
        { 
            _toggleScratchers = value;
            AppConfig.AreScratchersEnabled = value;
            RaisePropertyChanged("ToggleScratchers", ToggleScratchers);
        }
    }

    /// <summary>
    /// The "DiceUXV5" feature flag chooses between the two storefront view models. A null
    /// storefront means nothing opens.
    /// </summary>
    public void BonusRollsIAP()
    {
        StorefrontViewModel storeFrontVM;

        if (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
        {
            storeFrontVM = CommonServiceFactory.GetService<Views>().StorefrontView;
        }
        else
        {
            storeFrontVM = CommonServiceFactory.GetService<Views>().MainStorefrontView;
        }
        
        if(storeFrontVM != null)
        {
            storeFrontVM.Show("BonusRollStore");
        }
    }

    /// <summary>
    /// The setter notifies only NumBonusRolls. NumBonusRollsString is not re-announced when the
    /// count changes.
    /// </summary>
    public int NumBonusRolls
    {
        get { return _numBonusRolls; }
        set 
        { 
            _numBonusRolls = value;
            RaisePropertyChanged("NumBonusRolls", NumBonusRolls);
        }
    }

    /// <summary>
    /// Built on each read. LeanFormat fills the localized template with _numBonusRolls.
    /// </summary>
    public string NumBonusRollsString
    {
        get
        {
            string bonusRollsString;
            bonusRollsString = LocalizationManager.GetString("NumBonusRolls", "You Have ~ Bonus Rolls", "This message is shown in the settings screen under the \"Bonus Rolls\" header").LeanFormat(_numBonusRolls);
            return bonusRollsString;
        }
    }

    /// <summary>
    /// The setter changes only the local value; SetTogglePromotedBuddies also saves it to the
    /// server.
    /// </summary>
    public bool TogglePromotedBuddies
    {
        get { return _togglePromotedBuddies; }
        set
        {
            _togglePromotedBuddies = value;
            RaisePropertyChanged("TogglePromotedBuddies", TogglePromotedBuddies);
        }
    }

    /// <summary>
    /// Updates the bound value first, so SavePromotedBuddies sends the new value.
    /// </summary>
    public void SetTogglePromotedBuddies(bool value)
    {
        TogglePromotedBuddies = value;
        SavePromotedBuddies();
    }

    /// <summary>
    /// No backing field. The value lives in AppConfig, so the setter persists it locally at once,
    /// before any server save.
    /// </summary>
    public bool TogglePresence
    {
        get 
        {
            return AppConfig.IsPresenceEnabled;
        }
        set
        { 
            AppConfig.IsPresenceEnabled = value;
            RaisePropertyChanged("TogglePresence", TogglePresence);
        }
    }

    /// <summary>
    /// Stores the value through the property, then sends it with SavePresence.
    /// </summary>
    public void SetTogglePresence(bool value)
    {
        TogglePresence = value;
        SavePresence();
    }

    /// <summary>
    /// False until InventoryManager reports loaded. After that it is true when there is no "NoAds"
    /// item or its quantity is 0. For example, quantity 1 hides the option.
    /// </summary>
    public bool ShouldShowRemoveAds
    {
        get
        {
            bool shouldShow = false;

            if (CommonServiceFactory.GetService<InventoryManager>().IsLoaded)
            {
                var inventoryService = CommonServiceFactory.GetService<InventoryService>();
                var inventory = inventoryService.Inventory;
                var adRemoval = inventory.Get("NoAds");

                shouldShow = (adRemoval == null || adRemoval.Quantity == 0);
            }

            return shouldShow;
        }
    }
    
    /// <summary>
    /// With the DiceUXV5 flag, it pops back to the application root and switches that root to the
    /// store page, but only when the root view model is registered. Without the flag, it opens the
    /// bonus roll store on the main storefront.
    /// </summary>
    public void RemoveAds()
    {
        if (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
        {
            if(CommonServiceFactory.ServiceExists<ApplicationRootViewModel>())
            {
                CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<ApplicationRootViewModel>());
                CommonServiceFactory.GetService<ApplicationRootViewModel>().ActivePage = ApplicationRootViewModel.RootScreens.Store;
            }            
        }
        else
        {
            CommonServiceFactory.GetService<Views>().MainStorefrontView.Show("BonusRollStore");
        }
    }

    /// <summary>
    /// Pushes the block list view onto the root stack, with the same flags used for the photo
    /// picker.
    /// </summary>
    public void ManageBlockedUsers()
    {
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().BlockListView, false, true);
    }

    /// <summary>
    /// Opens the policy link from Constants in the system handler.
    /// </summary>
    public void PrivacyPolicy()
    {
        Application.OpenURL(Constants.privacyPolicyURL);
    }

    /// <summary>
    /// Opens the terms link from Constants in the system handler.
    /// </summary>
    public void TermsOfService()
    {
        Application.OpenURL(Constants.termsOfServiceURL);
    }

    /// <summary>
    /// Shows a fixed legal notice as a plain alert with localized title and message.
    /// </summary>
    public void LegalPopup()
    {
        DomainEvents.Raise(new AlertEvent
        {
            Title = LocalizationManager.GetString("SettingsLegalPopupTitle", "All Rights Reserved.\nTM & © denote U.S. Trademarks", "Title of the Legal popup"),
            Message = LocalizationManager.GetString("SettingsLegalPopupMessage", "Ferris Bueller's Day Off © 2016 Paramount Pictures. All Rights Reserved.Ghostbusters TM & ©\n2016 Columbia Pictures Industries, Inc. All Rights Reserved.", "Message of the Legal popup")
        });
    }

    /// <summary>
    /// Reloads the localization strings through LocalizationManager.
    /// </summary>
    public void UpdateLocalizations()
    {
        LocalizationManager.LoadFromLocalizeDirect();
    }

    /// <summary>
    /// Each locale method sets OverrideLanguage to a fixed language code. SetAutoLocale clears it
    /// to null instead.
    /// </summary>
    public void SetEnglishLocale()
    {
        LocalizationManager.OverrideLanguage = "en";
    }

    public void SetFrenchLocale()
    {
        LocalizationManager.OverrideLanguage = "fr";
    }

    public void SetItalianLocale()
    {
        LocalizationManager.OverrideLanguage = "it";
    }

    public void SetGermanLocale()
    {
        LocalizationManager.OverrideLanguage = "de";
    }

    public void SetSpanishLocale()
    {
        Debug.Log("SetSpanishLocale!");
        LocalizationManager.OverrideLanguage = "es";
    }

    /// <summary>
    /// Null removes the override set by the methods above.
    /// </summary>
    public void SetAutoLocale()
    {
        LocalizationManager.OverrideLanguage = null;
    }

    /// <summary>
    /// Every server switch goes through SwitchService with the matching ServerConfig value.
    /// </summary>
    public void SwitchToProductionServices()
    {
        SwitchService(ServerConfig.Production);
    }

    public void SwitchToPreviewServices()
    {
        SwitchService(ServerConfig.Preview);
    }

    public void SwitchToPreviewNoSslServices()
    {
        SwitchService(ServerConfig.PreviewNoSsl);
    }

    public void SwitchToStagingServices()
    {
        SwitchService(ServerConfig.Staging);
    }

    /// <summary>
    /// Each flag compares the current service config with one value. IsLocalDevService has no
    /// matching switch method in this class.
    /// </summary>
    public bool IsProductionService { get { return AppConfig.CurrentServiceConfig == ServerConfig.Production; } }
    public bool IsPreviewService { get { return AppConfig.CurrentServiceConfig == ServerConfig.Preview; } }
    public bool IsPreviewNoSslService { get { return AppConfig.CurrentServiceConfig == ServerConfig.PreviewNoSsl; } }
    public bool IsLocalDevService { get { return AppConfig.CurrentServiceConfig == ServerConfig.LocalDevServer; } }
    public bool IsStagingService { get { return AppConfig.CurrentServiceConfig == ServerConfig.Staging; } }

    /// <summary>
    /// Guest state is read from AuthenticationManager on each access.
    /// </summary>
    public bool IsGuest { get { return AuthenticationManager.IsLoggedInAsGuest; } }

    /// <summary>
    /// Does nothing for signed-in users. For guests it loads the login scene and shows the login
    /// view. Its completion callback restarts LoadInitialSettings, so the form refills with the new
    /// account's data.
    /// </summary>
    public void LoginFromGuest()
    {
        if (AuthenticationManager.IsLoggedInAsGuest)
        {
            CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<LoginViewModel>((vm) => 
            {
                LoginViewModel.Show(this, 
                    () => 
                        {
                            StartCoroutine(LoadInitialSettings());
                        }, true);
            });
        }
    }

    /// <summary>
    /// Plain flag with no change notification. It is set when loading starts and cleared on logout,
    /// and LogoutFacebook raises all properties afterward.
    /// </summary>
    public bool IsFacebookConnected
    {
        get { return _connectedToFacebook; }
        set { _connectedToFacebook = value; }
    }

    /// <summary>
    /// Built once and cached in _buildInfo. The build number comes from the "BuildNumber" key of
    /// the BuildInfo text asset parsed as JSON, and falls back to "local". For example, version
    /// 2.3.1 with no asset gives "v2.3.1 (local)".
    /// </summary>
    public string BuildInfo
    {
        get
        {
            if (_buildInfo == null)
            {
                string buildNumber = "local";
                string versionNumber = DeviceInfo.Instance.Version;
                
                var buildInfoAsset = (TextAsset)Resources.Load("BuildInfo");
                if (buildInfoAsset != null)
                {
                    var buildInfo = JsonConvert.DeserializeObject<Dictionary<string, string>>(buildInfoAsset.text);
                    string buildInfoNumber = null;
                    // A missing key keeps the "local" fallback rather than failing.
                    if (buildInfo.TryGetValue("BuildNumber", out buildInfoNumber))
                    {
                        buildNumber = buildInfoNumber;
                    }
                }
                
                _buildInfo = string.Format("v{0} ({1})", versionNumber, buildNumber);
            }
            return _buildInfo;
        }
    }
    
    /// <summary>
    /// Always false, so bindings never offer the restore option.
    /// </summary>
    public bool CanRestorePurchases
    {
        get 
        {
            return false;
        }
    }
    
    /// <summary>
    /// Requests the restore, then shows the restored alert immediately without waiting for any
    /// result.
    /// </summary>
    public void RestorePurchases()
    {
        CommonServiceFactory.GetService<InAppPurchaseManager>().RestorePurchases();

        DomainEvents.Raise(new AlertEvent
        {
            Title = LocalizationManager.GetString("PurchasesRestoredTitle", "Purchases Restored", "The title of a popup after restoring purchases from settings"),
            Message = LocalizationManager.GetString("PurchasesRestoredBody", "Past purchase transactions, if any, have been restored.", "The body of a popup after restoring purchases from settings")
        });
    }

    /// <summary>
    /// Clears all app data and logs the user out. It then stores the chosen config as an int under
    /// "ServerOverride" in PlayerPrefs and shows an underway operation asking for a restart. The
    /// new services are not connected here; the restart is what completes the switch.
    /// </summary>
    private void SwitchService(ServerConfig newConfig)
    {
        AppConfig.ClearAllData();
        CommonServiceFactory.GetService<UserService>().Logout();
        // The config is stored as its integer value, so the enum values matter to whatever reads
        // this key.
        PlayerPrefs.SetInt("ServerOverride", (int)newConfig);

        DomainEvents.Raise(new IndeterminateOperationChangedEvent
        {
            Operation = new IndeterminateOperation
            {
                Text = LocalizationManager.GetString("RestartAppToSwitch", "Restart the game to finish switching services...", "Shown as a popup to prompt user to quit game and restart it when switching API services"),
                CurrentStatus = IndeterminateOperation.Status.Underway
            }
        });
    }
}
