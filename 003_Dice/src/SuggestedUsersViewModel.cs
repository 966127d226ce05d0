/*
 * Drives a swipeable stack of suggested opponents. It listens to SuggestedUsersManager, feeds its
 * promoted users to a FadeStack, and exposes the top card's name, traits, presence and last-seen
 * text as bindable properties. Play and pass start a fade-out on the top card, and the card's
 * completion domain event returns to PostFadeOutAnimationRoutine. That routine starts a game or
 * Facebook invite on play, pops the card, reads the new top user and decides whether to reload.
 * While the stack is out of cards, a one-second coroutine counts down to NextRefresh and requests
 * new users once that time passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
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
using Dice.Client.DiceMasters;


//////Warning! This class contains a state machine decoupled from the GameObject it is attached to.
////It assures that paths traveled are closed and fully accounted for regardless of current gameobject enabled state
public class SuggestedUsersViewModel : ViewModel
{
    /// <summary>
    /// A last login less than this many minutes before the approximate server time counts as
    /// online: 9.5 minutes ago is online, 10 is not.
    /// </summary>
    private const int UserOnlineTimeMinutes = 10;

    [SerializeField] private FadeStack _friendsStack;
    [SerializeField] private Transform _playButton;
    [SerializeField] private Transform _passButton;
    [SerializeField] private Animator _animator;

    private SuggestedUsersManager _suggestedUsersManager;
    private TextureManager _textureManager;
    private SuggestedUser _currentUser;
    private Sprite _traitOneIcon;
    private Sprite _traitTwoIcon;
    private string _traitOneText;
    private string _traitTwoText;
    private bool _hasTraitOne;
    private bool _hasTraitTwo;
    /// <summary>
    /// Handle of the running countdown, or null; CheckTimerCoroutine starts TimerUpdateRoutine only
    /// while this is null, and every exit path of the routine clears it.
    /// </summary>
    private Coroutine _updateTimerRoutine;
    private bool _isCreatingGame;
    /// <summary>
    /// Set to the promoted-user count when a batch is published and decremented once per popped
    /// card; below 3 it makes SuggestedUsersNeedReload true.
    /// </summary>
    private int _promotedUsersCount;
    /// <summary>
    /// Holds a lazy Where query, so each Count() walks the source collection again rather than a
    /// stored snapshot.
    /// </summary>
    private IEnumerable<SuggestedUser> _newPromotedUsers;

    protected override void Start()
    {
        base.Start();

        _textureManager = CommonServiceFactory.GetService<TextureManager>();

        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        // Either a new user list or a new refresh time republishes the promoted users to the
        // stack.
        _suggestedUsersManager.OnPropertyChanged += propName =>
        {
            if ((propName == "SuggestedUsers") 
                || (propName == "NextTimeUsersAvailable"))
            {
                _newPromotedUsers = PromotedUsers;
                OnSuggestedUsersReady();
            }
        };

        // there is an edge case here where the data is already there for a subsequent play
        if (_suggestedUsersManager.AreSuggestedUsersAvailable)
        {
            _newPromotedUsers = PromotedUsers;
            OnSuggestedUsersReady();
        }
        else
        {
            // With no users yet, bindings still get a full refresh so they show the empty state.
            RaiseAllPropertiesChanged();
        }

        // The card reports the end of its fade-out through this domain event, so the follow-up for
        // both play and pass runs here.
        DomainEvents.RegisterDomainEventHandler<SuggestedUserViewModel.PassFadeOutAnimationCompleteEvent>(
            evt => StartCoroutine(PostFadeOutAnimationRoutine(evt))
        );

        // A version change re-raises Name, whose text begins with the presence string.
        RegisterVersionChangeHandler(
            evt => RaisePropertyChanged("Name", Name));
    }

    private IEnumerator PostFadeOutAnimationRoutine(SuggestedUserViewModel.PassFadeOutAnimationCompleteEvent evt)
    {
        // Deferred one frame, so the pop and user refresh run on the frame after the event rather
        // than inside the handler that raised it.
        yield return null;
        if (evt.IsPlay)
        {
            // The game is started for the card still on top, so this must run before Pop removes
            // it.
            PostPlayUpdate(_friendsStack.Current as SuggestedUserViewModel);
        }

        // PlayCurrent or PassCurrent froze layout for the fade; it is re-enabled before the pop so
        // the stack can rearrange.
        _friendsStack.AllowLayout(true);
        _friendsStack.Pop();
        // PostPassPlayUpdate reads this decremented value: with 5 promoted users, the third pop
        // leaves 2, below 3, so a forced refresh is requested even though cards remain.
        _promotedUsersCount--;
        UpdateCurrentUser();
        RaisePropertyChanged("SuggestedUsersAvailable", SuggestedUsersAvailable);
        RaisePropertyChanged("SuggestedUserTimeAvailable", SuggestedUserTimeAvailable);

        CheckTimerCoroutine();

        PostPassPlayUpdate();
    }

    ////for the timer display since we don't have a button to kick it in update somewhere
    private void CheckTimerCoroutine()
    {
        // Runs the countdown only while the stack is out of cards and the object is active, since
        // Unity cannot start a coroutine on an inactive object; otherwise any running countdown is
        // stopped.
        if (!SuggestedUsersAvailable && gameObject.activeInHierarchy)
        {
            if (_updateTimerRoutine == null)
            {
                _updateTimerRoutine = StartCoroutine(TimerUpdateRoutine());
            }
        }
        else if (_updateTimerRoutine != null)
        {
            StopCoroutine(_updateTimerRoutine);
            _updateTimerRoutine = null;
        }
    }

    private IEnumerator TimerUpdateRoutine()
    {
        // Loops while a refresh time is known, raising the countdown string once per second.
        while (SuggestedUserTimeAvailable)
        {
            RaisePropertyChanged("SuggestedUserTimeAvailableString", SuggestedUserTimeAvailableString);
            yield return new WaitForSeconds(1);
            // Once the refresh time is reached on the approximate server clock, a non-forced
            // update is requested and the countdown ends.
            if (_suggestedUsersManager.NextRefresh.Value <= NetworkService.ApproximateServerTime)
            {
                _suggestedUsersManager.UpdateSuggestedUsers(refresh:false);
                // Cleared before yield break so a later CheckTimerCoroutine can start a fresh
                // countdown.
                _updateTimerRoutine = null;
                yield break;
            }
        }

        _updateTimerRoutine = null;
    }

    /// <summary>
    /// Freezes stack layout and starts the top card's fade-out with nothing else on the stack yet;
    /// the game is created only when the fade-out event reaches PostFadeOutAnimationRoutine. Does
    /// nothing when the top element is not a suggested-user card.
    /// </summary>
    public void PlayCurrent()
    {
        if ((_friendsStack.Current as SuggestedUserViewModel) != null)
        {
            _friendsStack.AllowLayout(false);
            (_friendsStack.Current as SuggestedUserViewModel).PlayFadeOutAnimation(isPlay: true);
            _animator.SetTrigger("FadeStackSwap");
        }
    }

    /// <summary>
    /// Same sequence as PlayCurrent with isPlay false, so the follow-up pops the card without
    /// starting a game.
    /// </summary>
    public void PassCurrent()
    {
        if ((_friendsStack.Current as SuggestedUserViewModel) != null)
        {
            _friendsStack.AllowLayout(false);
            (_friendsStack.Current as SuggestedUserViewModel).PlayFadeOutAnimation(isPlay: false);
            _animator.SetTrigger("FadeStackSwap");
        }
    }

    /// <summary>
    /// Raises a change on every set, even with an unchanged value, so bindings can show a busy
    /// state while CreateGame is pending.
    /// </summary>
    public bool IsCreatingGame
    {
        get { return _isCreatingGame; }
        set
        {
            _isCreatingGame = value;
            RaisePropertyChanged("IsCreatingGame", _isCreatingGame);
        }
    }

    private void PlayUser(SuggestedUserViewModel userViewModel)
    {
        if (userViewModel == null) return;

        // Invite-friend cards carry an invite token and go through Facebook; every other card
        // creates a game against the user's Id.
        if (userViewModel.SuggestedUser.Type == SuggestedUserType.InviteFriend)
        {
            InviteFriend(userViewModel.SuggestedUser.InviteToken);
        }
        else
        {
            IsCreatingGame = true;

            CommonServiceFactory.GetService<GamesManager>().CreateGame(userViewModel.SuggestedUser.Id,  StartContext.Suggestion, (error, game) =>
            {
                // Cleared whatever the outcome; on an error or a null game nothing else happens
                // here.
                IsCreatingGame = false;
                if (error == null && game != null)
                {
                    UpdateCurrentUser();

                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show();
                    });
                }
            });
        }
    }

    private void PostPlayUpdate(SuggestedUserViewModel current)
    {
        PlayUser(current);
    }

    private void InviteFriend(string token)
    {
        var gameResponse = new InvitableFriendDto
        {
            InviteToken = token
        };
        CommonServiceFactory.GetService<FacebookManager>().InviteFriend(gameResponse, delegate (IAppRequestResult response)
        {
            // A send error or a cancel shows the generic create-game alert; otherwise the first
            // recipient id, if there is one, becomes the opponent of a phantom guest game.
            if (response.Error != null || response.Cancelled)
            {
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                    Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
                });
            }
            else if (response.To != null && response.To.NullSafeCount() > 0)
            {
                var phantomUserID = response.To.First();
                StartPhantomGame(phantomUserID);
            }
        });
    }

    private void StartPhantomGame(string phantomUserId)
    {
        var popup = new IndeterminateOperationPopup();
        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
        // The transition and the popup reservation are released in the response callback before
        // EnterGame, which opens its own transition for the download.
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePhantomGame(phantomUserId, PhantomUserType.Guest, StartContext.Invite, gameResponse =>
        {
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
            popup.ReleaseReservation();
            EnterGame(gameResponse);
        });
        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// Three outcomes: an error shows the create-game alert, data leads to downloading the game and
    /// opening its PvP gameboard, and a response with neither is only logged.
    /// </summary>
    private void EnterGame(Response<GameGetResponse> gameResponse)
    {
        if (gameResponse.Error != null)
        {
            DomainEvents.Raise(new AlertEvent
            {
                Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
            });
        }
        else if (gameResponse.Data != null)
        {
            var transitionPopup = new IndeterminateOperationPopup();
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, (error, game) =>
            {
                DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                transitionPopup.ReleaseReservation();
                // A null game without an error is logged as an error, then handled like a failure
                // with the open-game alert.
                if (error != null || game == null)
                {
                    if (game == null)
                        Debug.LogError("Null received for GetGame even though there was no error reported");

                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle", null, null),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage", null, null)
                    });
                }
                else
                {
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show();
                    });
                }
            });
        }
        else
        {
            Debug.Log("Got response with null data");
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Restores layout in case the object was disabled mid-fade, while PlayCurrent or
        // PassCurrent had it frozen.
        _friendsStack.AllowLayout(true);
        CheckTimerCoroutine();
    }

    void OnDisable()
    {
        // Tap highlights are cleared on disable so traits come back untapped.
        TraitTwoTapped = false;
        TraitOneTapped = false;
        RaisePropertyChanged("TraitOneTapped", TraitOneTapped);
        RaisePropertyChanged("TraitTwoTapped", TraitTwoTapped);

        // The handle is cleared so the CheckTimerCoroutine call in OnEnable can start a new
        // countdown.
        if (_updateTimerRoutine != null)
        {
            StopCoroutine(_updateTimerRoutine);
            _updateTimerRoutine = null;
        }
    }

    private void PostPassPlayUpdate()
    {
        // If the stack is out of cards but the held promoted query is non-empty, the stack is
        // refilled from it without a server call. Otherwise a forced refresh is requested when the
        // stack is empty or fewer than 3 promoted cards remain.
        if (!SuggestedUsersAvailable && _newPromotedUsers.Count() > 0)
        {
            CheckTimerCoroutine();
            OnSuggestedUsersReady();
        }
        else if (SuggestedUsersNeedReload || !SuggestedUsersAvailable)
        {
            _suggestedUsersManager.UpdateSuggestedUsers(refresh:true);
        }
    }

    public void OnSuggestionDrag(Vector2 offset)
    {
        // Horizontal drag maps linearly to 0..1 over 100 units: an offset.x of -40 gives 0.4, and
        // 150 or more gives 1.
        _friendsStack.PushElementAmount = Mathf.Clamp(Mathf.Abs(offset.x) / 100, 0f, 1f);
    }

    public void Reset()
    {
        StartCoroutine(ResetDeferred());
    }

#region public properties

    public IEnumerable<SuggestedUser> SuggestedUsers
    {
        get { return _suggestedUsersManager.SuggestedUsers; }
    }

    public IEnumerable<SuggestedUser> PromotedUsers
    {
        // Lazy filter: each enumeration rereads the manager's list and keeps only PromotedUser
        // entries.
        get { return SuggestedUsers.Where(user => user.Type == SuggestedUserType.PromotedUser); }
    }

    public string Name
    {
        // Empty with no current user; otherwise the presence string is prefixed directly to the
        // display name.
        get { return _currentUser == null ? string.Empty : _currentUser.GetPresenceString() + _currentUser.DisplayName; }
    }

#endregion

#region private methods

    private IEnumerator ResetDeferred()
    {
        yield return null;
        _friendsStack.FloatFrameBackToFront();
    }

    /// <summary>
    /// Takes the top card as the current user and resets trait flags and taps. It then starts
    /// sprite loads for up to the first two behaviors. HasTraitOne and HasTraitTwo turn true only
    /// when a non-null sprite arrives, so a failed load leaves that trait hidden. Ends by
    /// re-raising presence and availability and rechecking the timer.
    /// </summary>
    private void UpdateCurrentUser()
    {
        var current = _friendsStack.Current as SuggestedUserViewModel;
        _currentUser = current == null ? null : current.SuggestedUser;
        RaisePropertyChanged("Name", Name);
        HasTraitTwo = false;
        HasTraitOne = false;
        TraitTwoTapped = false;
        TraitOneTapped = false;

        RaisePropertyChanged("HasTraitOne", HasTraitOne);
        RaisePropertyChanged("HasTraitTwo", HasTraitTwo);
        RaisePropertyChanged("TraitOneTapped", TraitOneTapped);
        RaisePropertyChanged("TraitTwoTapped", TraitTwoTapped);

        if (_currentUser != null && _currentUser.Behaviors != null && _currentUser.Behaviors.Count > 0)
        {
            if (_currentUser.Behaviors.Count > 1)
            {
                // Sprite loads run as coroutines on the MojoApplication instance rather than on
                // this component, so disabling this object does not stop them.
                MojoApplication.Instance.StartCoroutine(_textureManager.GetSprite(_currentUser.Behaviors[1].NewGameImage,
                    tex =>
                    {
                        if (tex != null)
                        {
                            HasTraitTwo = true;
                            TraitTwoIcon = tex;
                            RaisePropertyChanged("HasTraitTwo", HasTraitTwo);
                        }
                    }));
                _traitTwoText = _currentUser.Behaviors[1].Description;
                RaisePropertyChanged("TraitTwoText", TraitTwoText);
            }

            MojoApplication.Instance.StartCoroutine(_textureManager.GetSprite(_currentUser.Behaviors[0].NewGameImage,
                tex =>
                {
                    if (tex != null)
                    {
                        TraitOneIcon = tex;
                        HasTraitOne = true;
                        RaisePropertyChanged("HasTraitOne", HasTraitOne);
                    }
                }));
            _traitOneText = _currentUser.Behaviors[0].Description;
            RaisePropertyChanged("TraitOneText", TraitOneText);
        }

        // Raised again with whatever the loads have set by now; a sprite that arrives later raises
        // its own HasTrait change.
        RaisePropertyChanged("HasTraitTwo", HasTraitTwo);
        RaisePropertyChanged("HasTraitOne", HasTraitOne);

        RaisePropertyChanged("CurrentUserOnline", CurrentUserOnline);
        // The last-seen label is raised only for offline users.
        if (!CurrentUserOnline)
        {
            RaisePropertyChanged("CurrentUserLastSeenOnlineLabel", CurrentUserLastSeenOnlineLabel);
        }

        RaisePropertyChanged("CurrentUserNearbyNow", CurrentUserNearbyNow);
        RaisePropertyChanged("SuggestedUsersAvailable", SuggestedUsersAvailable);
        RaisePropertyChanged("SuggestedUserTimeAvailable", SuggestedUserTimeAvailable);

        CheckTimerCoroutine();
    }

    /// <summary>
    /// Publishes _newPromotedUsers as PromotedUsers for the stack binding and resets the remaining
    /// count to its size. With 6 users, the fourth pop leaves 2 and triggers a reload request.
    /// </summary>
    private void OnSuggestedUsersReady()
    {
        if(!_friendsStack.enabled)
        {
            // Enables the stack in case it was disabled, before it receives the new list.
            _friendsStack.enabled = true;
        }

        RaisePropertyChanged("PromotedUsers", _newPromotedUsers);
        _promotedUsersCount = _newPromotedUsers.Count();

        RaisePropertyChanged("SuggestedUsersAvailable", SuggestedUsersAvailable);
        RaisePropertyChanged("SuggestedUserTimeAvailable", SuggestedUserTimeAvailable);

        CheckTimerCoroutine();

        // The top card is read a frame after publishing, giving the stack a frame to take the
        // list; this is skipped while the object is inactive.
        if (gameObject.activeInHierarchy)
        {
            CheckTimerCoroutine();
            StartCoroutine(UpdateCurrentUserDeferred());
        }
    }

    private IEnumerator UpdateCurrentUserDeferred()
    {
        yield return null;
        UpdateCurrentUser();
    }

#endregion

#region public properties for UI

    public Sprite TraitOneIcon
    {
        get { return _traitOneIcon; }
        set
        {
            // The old sprite's texture goes back to TextureManager only after the new sprite is
            // set and announced, so bindings have switched away from it.
            var toRelease = _traitOneIcon;
            _traitOneIcon = value;
            RaisePropertyChanged("TraitOneIcon", TraitOneIcon);
            if (toRelease != null)
            {
                _textureManager.ReleaseTexture(toRelease.texture);
            }
        }
    }

    public Sprite TraitTwoIcon
    {
        get { return _traitTwoIcon; }
        set
        {
            var toRelease = _traitTwoIcon;
            _traitTwoIcon = value;
            RaisePropertyChanged("TraitTwoIcon", TraitTwoIcon);

            if (toRelease != null)
            {
                _textureManager.ReleaseTexture(toRelease.texture);
            }
        }
    }

    public string TraitOneText
    {
        get { return _traitOneText; }
        set { _traitOneText = value; }
    }

    public string TraitTwoText
    {
        get { return _traitTwoText; }
        set { _traitTwoText = value; }
    }

    public bool HasTraitOne
    {
        get { return _hasTraitOne; }
        set { _hasTraitOne = value; }
    }

    public bool HasTraitTwo
    {
        get { return _hasTraitTwo; }
        set { _hasTraitTwo = value; }
    }

    public bool CurrentUserNearbyNow
    {
        get
        {
            if (_currentUser != null)
            {
                return _currentUser.Nearby;
            }

            return false;
        }
    }

    public bool CurrentUserOnline
    {
        get
        {
            if (_currentUser != null)
            {
                if (_currentUser.LastLoginDate.HasValue)
                {
                    return (NetworkService.ApproximateServerTime - _currentUser.LastLoginDate.Value).TotalMinutes <
                           UserOnlineTimeMinutes;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Picks a label from the time since last login. An unknown login or more than 7 whole days
    /// reads Offline. Two to seven days show a day count, and exactly 1 day shows one day. After
    /// that come 2+ hours, exactly 1 hour, and otherwise minutes. For 3 h 20 min, Days is 0 and
    /// Hours is 3, giving Last Seen: 3 Hours Ago.
    /// </summary>
    public string CurrentUserLastSeenOnlineLabel
    {
        get
        {
            if (_currentUser == null || !_currentUser.LastLoginDate.HasValue)
            {
                return LocalizationManager.GetString("Offline", "Offline", "Shown on suggested users when a user status is unknown.");
            }

            var lastSeen = LocalizationManager.GetString("LastSeenSuggs", "Last Seen: {0}", "shown to say how long a user has been offline.");

            var elapsedSinceLastSeen = NetworkService.ApproximateServerTime - _currentUser.LastLoginDate.Value;
            if (elapsedSinceLastSeen.Days > 7)
            {
                return LocalizationManager.GetString("Offline", "Offline", "Shown on suggested users when a user status is unknown.");
            }

            if (elapsedSinceLastSeen.Days > 1)
            {
                return string.Format(lastSeen, string.Format(LocalizationManager.GetString("#DaysAgo", "{0} Days Ago", "Shown when a user has been logged off for multiple days"), elapsedSinceLastSeen.Days));
            }

            if (elapsedSinceLastSeen.Days == 1)
            {
                return string.Format(lastSeen,LocalizationManager.GetString("OneDayAgo", "1 Day Ago", "Shown when a user has been logged off for one day."));
            }

            if (elapsedSinceLastSeen.Hours > 1)
            {
                return string.Format(lastSeen, string.Format(LocalizationManager.GetString("#HoursAgo", "{0} Hours Ago", "Shown when a user has been logged off for multiple hours"), elapsedSinceLastSeen.Hours));
            }

            if (elapsedSinceLastSeen.Hours == 1)
            {
                return string.Format(lastSeen, LocalizationManager.GetString("OneHourAgo", "1 Hour Ago", "Shown when a user has been logged off for 1 hours"));
            }

            return string.Format(lastSeen, string.Format(LocalizationManager.GetString("#MinutesAgo", "{0} Minutes Ago", "Shown when a user has been logged off for multiple minutes"), elapsedSinceLastSeen.Minutes));
        }
    }

    public bool SuggestedUserTimeAvailable
    {
        get
        {
            // True whenever the manager has a refresh time, including one already past; this is
            // what keeps TimerUpdateRoutine looping.
            return _suggestedUsersManager.NextRefresh.HasValue;
        }
    }

    public string SuggestedUserTimeAvailableString
    {
        get
        {
            // A future time shows the remaining span through FriendlyText, a time already reached
            // shows Now, and no time gives null.
            if (_suggestedUsersManager.NextRefresh.HasValue)
            {
                if (_suggestedUsersManager.NextRefresh.Value > NetworkService.ApproximateServerTime)
                {
                    return (_suggestedUsersManager.NextRefresh.Value - NetworkService.ApproximateServerTime).FriendlyText();
                }

                return LocalizationManager.GetString("BuddiesAvailableNow", "Now", "String telling when buddies are available if they are already available.");
            }

            return null;
        }
    }

    public bool TraitOneTapped { get; set; }
    public bool TraitTwoTapped { get; set; }

    /// <summary>
    /// When already tapped, it first raises false so bindings see a fresh false-to-true change;
    /// tapping one trait always clears the other.
    /// </summary>
    public void TapTraitOne()
    {
        if (TraitOneTapped)
        {
            TraitOneTapped = false;
            RaisePropertyChanged("TraitOneTapped", TraitOneTapped);
        }
        TraitOneTapped = true;
        RaisePropertyChanged("TraitOneTapped", TraitOneTapped);

        TraitTwoTapped = false;
        RaisePropertyChanged("TraitTwoTapped", TraitTwoTapped);
    }

    public void TapTraitTwo()
    {
        if (TraitTwoTapped)
        {
            TraitTwoTapped = false;
            RaisePropertyChanged("TraitTwoTapped", TraitTwoTapped);
        }
        TraitTwoTapped = true;
        RaisePropertyChanged("TraitTwoTapped", TraitTwoTapped);

        TraitOneTapped = false;
        RaisePropertyChanged("TraitOneTapped", TraitOneTapped);
    }

    public bool SuggestedUsersAvailable
    {
        // Also true before the stack has ever received data, so the empty-state countdown does not
        // start until a list arrives.
        get { return _friendsStack.HasValuesRemaining || !_friendsStack.HasReceivedData; }
    }

    public bool SuggestedUsersNeedReload
    {
        // Checked after each pop: fewer than 3 promoted cards left counts as needing a reload.
        get { return _promotedUsersCount < 3; }
    }

    public Transform PassButton
    {
        get { return _passButton; }
    }

    public Transform PlayButton
    {
        get { return _playButton; }
    }

#endregion
}
