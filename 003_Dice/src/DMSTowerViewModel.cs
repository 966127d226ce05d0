/*
 * Binds one tower's data (a TowerInfoModel) to a scrollable tower screen: status, timers, button
 * text, the tier list, theme colors and theme sprites are exposed as bound properties, and button
 * callbacks start games or pay-ahead requests. Setting Tower raises NewTowerSetEvent and calls
 * Refresh, which rebuilds text settings, applies or defers the theme and starts CoreographFocus to
 * push a state trigger for every tier and master. After a segue completes,
 * DeferLoadDependentUpdates waits a few frames, starts the streak, timer, profile image and NUX
 * coroutines, and clears IsLoadingThemeAndCells once the theme images are in. Theme downloads are
 * counted in _numLoadingThemeImages so that wait can tell when every callback has returned.
 * Handlers registered in Start, and in OnLoaded for the standard view, keep the tower in step with
 * incoming entities and deep links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.DiceMasters;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Game;
using RentaFen;
using UnityEngine;
using Dice.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine.UI;

/// <summary>
/// An instance works in one of two modes set by _isStandardView. The standard instance registers
/// itself as a service and listens for tower updates and deep links. Any other instance takes its
/// tower from the parent view model's "GameboardTower" value when a deferred theme is pending.
/// </summary>
public class DMSTowerViewModel : ViewModel
{
    /// <summary>
    /// When true, Start registers the tower-sync, root-view, layout and scroll handlers, OnLoaded
    /// registers this instance as a service with a deep-link handler, and HandleSegueComplete
    /// applies a deferred theme itself. When false, HandleSegueComplete instead re-reads the tower
    /// from the parent view model.
    /// </summary>
    [SerializeField] private bool _isStandardView;
    /// <summary>
    /// When true, CoreographFocus reads the tier and master indices the last game started from, so
    /// cells can show what was won or lost since then. When false, previous equals current and no
    /// cell is marked as newly changed.
    /// </summary>
    [SerializeField] private bool _shouldCoreographStatus;
    [SerializeField] private ScrollRect _towerScrollRect;
    /// <summary>
    /// Optional NUX panel; the ShowDMSTowerNUX setter transitions it in or out.
    /// </summary>
    [SerializeField] private ViewModel _DMSTowerNUXVM;
    /// <summary>
    /// Splash that covers the tower while theme and cells load. OnEnable resets it to full alpha
    /// and active, and so does HandleSegueComplete when another view is on top.
    /// </summary>
    [SerializeField] private CanvasGroup _LoadingSplashCanvasGroup;
    /// <summary>
    /// Optional container whose DMSMasterCellViewModel children also receive every master state
    /// that CoreographFocus computes.
    /// </summary>
    [SerializeField] private GameObject _headerList;

    private TowerInfoModel _tower;
    private bool _isLoading;
    /// <summary>
    /// Set by Refresh when the object is inactive, so the theme is applied later from
    /// HandleSegueComplete; ApplyTowerTheme clears it.
    /// </summary>
    private bool _isThemeDirty;
    /// <summary>
    /// Keeps a second CoreographFocus from starting while one is running. OnDisable resets it, so a
    /// run cut off while the view was off does not block the next one.
    /// </summary>
    private bool _isCoreographing;
    /// <summary>
    /// Set by FinishedScrollToMe when a "DMSTower" scroll finishes. ShowNUXDeferred waits on it,
    /// and OnEnable clears it each time the view shows.
    /// </summary>
    private bool _hasFinishedScrollToMe = false;
    private TowerSkinTextSettings _textSettings;
    private Sprite _profilePicture;
    private Sprite _equippedVanityFrame;
    private bool _isLoadingThemeAndCells;
    private TowerSkinColorSettings _colorSettings;
    /// <summary>
    /// Number of theme image downloads still pending; IsLoadingThemeImages is true while it is
    /// nonzero.
    /// </summary>
    private int _numLoadingThemeImages;
    private bool _showDMSTowerNUX;
    private string _dmsNUXPopupMessage = string.Empty;
    private Sprite _dmsNUXMasterImage;
    /// <summary>
    /// Shared comparer handed out through TiersComparer, so freshly built Tier objects can be
    /// matched against earlier ones.
    /// </summary>
    private TierComparer _tierComparer = new TierComparer();

    public Sprite ProfilePicture
    {
        // Falls back lazily to the default profile sprite, so bindings read the default until
        // UpdateUserProfileImages stores a loaded or user-specific picture.
        get
        {
            if (_profilePicture == null)
            {
                _profilePicture = CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
            }
            return _profilePicture;
        }
    }

    public Sprite EquippedVanityFrame
    {
        get
        {
            return _equippedVanityFrame;
        }
    }
    
    protected override void Start()
    {
        base.Start();

        // Only the standard view keeps itself in sync with live tower data and layout changes.
        // Other instances get their data from their parent.
        if (_isStandardView)
        {
            // Update the tower when it changes in the real world.
            DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<TowerInfoModel>>(evt =>
            {
                // Only entities for the tower already shown are accepted. Nothing happens before a
                // tower is set, or for a different tower id.
                if (_tower != null && evt.Entity.Tower.Id == _tower.Tower.Id)
                {
                    // Goes through the Tower setter, so a new instance raises NewTowerSetEvent and
                    // refreshes. Passing the same reference again does nothing.
                    Tower = evt.Entity;

                    // Update the help screen too, if it exists.
                    if (CommonServiceFactory.ServiceExists<DMSHelpScreenViewModel>())
                    {
                        CommonServiceFactory.GetService<DMSHelpScreenViewModel>().UpdateTowerData(_tower);
                    }
                }
            });

            DomainEvents.RegisterDomainEventHandler<RootViewChangedEvent>(evt =>
            {
                // Refreshes only when this view becomes the root view and is active, so bindings
                // pick up changes that arrived while it was hidden.
                if (evt.NewView == this && isActiveAndEnabled)
                {
                    Refresh();
                }
            });
            DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt =>
            {
                if (isActiveAndEnabled)
                {
                    // Blink turns this GameObject off for one frame and back on. A coroutine owned
                    // by this object would be stopped by its own SetActive(false) and never
                    // reactivate it, so it runs on the application-wide runner instead.
                    RentaFen.MojoApplication.StartApplicationCoroutine(Blink());
                }
            });

            DomainEvents.RegisterDomainEventHandler<ScrollToMeFinishedEvent>(evt =>
            {
                // Only scroll-finish events tagged "DMSTower" belong to this view; others are
                // ignored.
                if (evt.eventTriggerTag == "DMSTower")
                {
                    FinishedScrollToMe();
                }
            });
        }

        // Registered for every instance, standard or not, so CanEnterHelp is re-read once the help
        // screen reports it has loaded.
        DomainEvents.RegisterDomainEventHandler<DMSHelpLoadedEvent>(isReady => { RaisePropertyChanged("CanEnterHelp", CanEnterHelp); });
    }

    /// <summary>
    /// Deactivating and then reactivating one frame later runs OnDisable and then OnEnable. That
    /// resets the choreography flag, stops coroutines, puts the splash back and re-evaluates
    /// scrolling.
    /// </summary>
    IEnumerator Blink()
    {
        gameObject.SetActive(false);
        yield return null;
        gameObject.SetActive(true);
    }

    public bool ShouldCoreographStatus
    {
        get { return _shouldCoreographStatus; }
        set { _shouldCoreographStatus = value; }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Stops coroutines left from a previous showing (timer loop, NUX wait, choreography) so
        // none carry on into this one.
        StopAllCoroutines();

        // Show the loading screen when the view becomes active.
        IsLoadingThemeAndCells = true;
        RaisePropertyChanged("IsLoadingThemeAndCells", IsLoadingThemeAndCells);
        if (_LoadingSplashCanvasGroup != null)
        {
            _LoadingSplashCanvasGroup.alpha = 1;
            _LoadingSplashCanvasGroup.gameObject.SetActive(true);
        }

        // Vertical scrolling stays off until the NUX is finished. ShowNUXDeferred turns it back on
        // after the NUX closes.
        if (_towerScrollRect != null)
        {
            //Disable the scroll rect the first time this screen is shown
            if (!NewUserExperienceManager.HasFinishedDMSTowerNUX)
            {
                _towerScrollRect.vertical = false;
            }
            else
            {
                //If the NUX is completed, make sure the scroll rect is enabled
                _towerScrollRect.vertical = true;
            }
        }

        // Cleared so ShowNUXDeferred waits for a fresh scroll-to-me event in this showing rather
        // than one from before.
        _hasFinishedScrollToMe = false;
    }

    private void LoadNUXFirstMasterImage()
    {
        // Every link from the tower down to the first master of tier 0 must exist and be
        // non-empty; otherwise the NUX message and image are left as they were.
        if (_tower != null && _tower.Tower != null && _tower.Tower.Tiers != null && _tower.Tower.Tiers.Length > 0 && _tower.Tower.Tiers[0].MasterChallenges != null && _tower.Tower.Tiers[0].MasterChallenges.Length > 0 && _tower.Tower.Tiers[0].MasterChallenges[0].Master != null)
        {
            // The first master's name is placed into the localized NUX dialog format.
            DMSNUXPopupMessage = string.Format(LocalizationManager.GetString("NUXDMSTowerDialogMessage"), _tower.Tower.Tiers[0].MasterChallenges[0].Master.Name);
            string path = _tower.Tower.Tiers[0].MasterChallenges[0].Master.AvatarPathLarge;
            if (!string.IsNullOrEmpty(path))
            {
                // The large avatar loads asynchronously. A null result is ignored, so a failed
                // load keeps any image set earlier.
                CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(path, texture =>
                {
                    if (texture != null)
                    {
                        DMSNUXMasterImage = texture;
                    }
                });
            }
        }
    }

    private IEnumerator UpdateStreakWhenReady()
    {
        // Polls each frame until a DMSPrePostViewModel service is registered, since its data
        // object is filled in next.
        yield return new WaitUntil(() => CommonServiceFactory.ServiceExists<DMSPrePostViewModel>());
    
        DMSPrePostViewModel vm = CommonServiceFactory.GetService<DMSPrePostViewModel>();
        // With no data yet, SetData creates it. Otherwise the existing data object is changed in
        // place to this tower in StreakInfo state.
        if (vm._data == null)
        {
            vm.SetData(new DMSPrePostViewModel.DMSPrePostDto { tower = _tower, state = DMSPrePostViewModel.DMSPrePostDto.DisplayState.StreakInfo });
        }
        else
        {
            vm._data.tower = _tower;
            vm._data.state = DMSPrePostViewModel.DMSPrePostDto.DisplayState.StreakInfo;
        }

        // StreakText, StreakLength and StreakPrizeBannerTexture read from that service, so
        // everything is re-raised once it points at this tower.
        RaiseAllPropertiesChanged();
    }

    private IEnumerator UpdateUserProfileImages()
    {
        // The default frame is shown at once, so the slot is not empty while the user data and
        // equipped items load.
        if (_equippedVanityFrame == null)
        {
            _equippedVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
            RaisePropertyChanged("EquippedVanityFrame", EquippedVanityFrame);
        }

        // Waits while authentication is not ready to play. UserService.User is read only after
        // this point.
        yield return new WaitWhile(() => !CommonServiceFactory.GetService<AuthenticationManager>().IsReadyToPlay);

        UserService userService = CommonServiceFactory.GetService<UserService>();

        // With a large picture path, the sprite loads asynchronously and replaces the current one
        // when it returns.
        if (userService.User.UserPicture != null && userService.User.UserPicture.Large != null)
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(userService.User.UserPicture.Large, true, texture =>
            {
                _profilePicture = texture;
                RaisePropertyChanged("ProfilePicture", ProfilePicture);
            });
        }
        else
        {
            // Without a picture, a default is chosen from the user's id and shown right away.
            _profilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userService.User.Id);
            RaisePropertyChanged("ProfilePicture", ProfilePicture);
        }

        VanityItemManager vim = CommonServiceFactory.GetService<VanityItemManager>();
        // Waits frame by frame until the equipped vanity items have been set, since the frame's
        // commodity key depends on them.
        while (!vim.HasSetEquippedVanityItems)
        {
            yield return null;
        }

        // Looks up the equipped key in the "VanityFrames" domain, then loads its sprite. The frame
        // property is raised only when that load calls back.
        StartCoroutine(vim.GetEquippedCommodityKeyFromDomain("VanityFrames", key =>
        {
            CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, texture =>
            {
                _equippedVanityFrame = texture;
                RaisePropertyChanged("EquippedVanityFrame", EquippedVanityFrame);
            });
        }));

    }

    public void OnTowerPositionChanged()
    {
        // Public hook that reruns the choreography, but only with a tower status and when no run
        // is already in progress.
        if (_tower != null && _tower.Status != null && !_isCoreographing)
        {
            StartCoroutine(CoreographFocus());
        }
    }

    void OnDisable()
    {
        // Reset coroutine flags to so they will be run correctly the next time this view resumes.
        _isCoreographing = false;
    }

    /// <summary>
    /// Called by the segue service after a transition completes.
    /// </summary>
    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();

        // A deferred theme is handled only when a tower exists. The standard view applies it
        // directly, with resources arriving after the transition.
        if(_tower != null)
        {
            if (_isThemeDirty)
            {
                if (_isStandardView)
                {
                    if (_tower != null && _isThemeDirty)
                    {
                        // Colors will have some delay, resources will load after transition completes
                        ApplyTowerTheme();
                    }
                }
                else
                {
                    // Other instances take the tower from the parent view model's "GameboardTower"
                    // value. Through the Tower setter a new instance refreshes and, if active,
                    // applies the theme.
                    var gameboardTower = this.GetParentViewModelValue<TowerInfoModel>("GameboardTower");
                    if (gameboardTower != null)
                    {
                        Tower = gameboardTower;
                    }
                }
            }
        }

        // We're no longer transitioning, so start the coroutine updates for dependent values.
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            StartCoroutine(DeferLoadDependentUpdates());
        }
        else
        {
            //Set State if we are deactiviating!
            IsLoadingThemeAndCells = true;
            RaisePropertyChanged("IsLoadingThemeAndCells", IsLoadingThemeAndCells);
            if (_LoadingSplashCanvasGroup != null)
            {
                _LoadingSplashCanvasGroup.alpha = 1;
                _LoadingSplashCanvasGroup.gameObject.SetActive(true);
            }
        }
    }

    private IEnumerator DeferLoadDependentUpdates()
    {
        // Waits five frames after the segue before doing the heavier work.
        for (int i = 0; i < 5; i++)
        {
            yield return null;
        }

        // Checks again that this view is still on top and active, since the user may have moved on
        // during those frames. The waits further down run either way.
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this && isActiveAndEnabled)
        {
            StartCoroutine(UpdateStreakWhenReady());
            StartCoroutine(UpdateTimings());

            // Help data, the NUX image, choreography, profile images and NUX tower info need a
            // tower status. Without one, only the streak and timer coroutines start.
            if (_tower != null && _tower.Status != null && !_isCoreographing)
            {
                //Update the Helpscreen if it exists.
                if (CommonServiceFactory.ServiceExists<DMSHelpScreenViewModel>())
                {
                    CommonServiceFactory.GetService<DMSHelpScreenViewModel>().UpdateTowerData(_tower);
                }

                //Loads the image for the NUX
                LoadNUXFirstMasterImage();

                StartCoroutine(CoreographFocus());
                StartCoroutine(UpdateUserProfileImages());
                NewUserExperienceManager.LoadDMSTowerInfo(_tower);
            }

            // A finished NUX hands over to the FTUE check for this screen; otherwise the NUX is
            // shown once the scroll-to-me completes.
            if (NewUserExperienceManager.HasFinishedDMSTowerNUX)
            {
                CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.DMSTower);
            }
            else
            {
                StartCoroutine(ShowNUXDeferred());
            }
        }
        
        // Wait for everything to be drawn so the user won't see the cells 
        // fading or updating since this method can be slower.
        // 1) Wait ONE frame because we need to know if we're transitioning.
        yield return null;

        // 2) Wait for the transition to complete.
        yield return new WaitWhile(() => IsTransitioning);

        // 3) Wait for 0.25 seconds to allow animations to play.
        yield return new WaitForSeconds(0.25f);
        
        // 4) Wait for the theme images to load and hide the splash screen.
        yield return new WaitWhile(() => IsLoadingThemeImages);
        
        // Clearing this lets bindings drop the splash. With, for example, three theme images
        // pending, the previous wait holds until all three callbacks have brought the count down
        // to zero.
        IsLoadingThemeAndCells = false;
    }

    public void FinishedScrollToMe()
    {
        _hasFinishedScrollToMe = true;
    }

    private IEnumerator ShowNUXDeferred()
    {
        //disable the scroll rect
        NewUserExperienceManager.DisableDMSTowerScrollRect();

        //We have to wait for the scrolle to me to be finished
        yield return new WaitWhile(() => !_hasFinishedScrollToMe);
        // One extra frame after the scroll finishes, before the view stack is checked.
        yield return null; //Deffer one frame

        RootViewStack rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
        // If another view came on top during the scroll, the NUX is skipped and scrolling keeps
        // the setting OnEnable gave it.
        if (rootViewStack.Current == this)
        {
            NewUserExperienceManager.StartDMSTowerNUX();

            //Wait until the NUX is finished
            yield return new WaitWhile(() => rootViewStack.Current == this || rootViewStack.Current.GetType() == typeof(DMSHelpScreenViewModel));

            NewUserExperienceManager.HideDMSTowerNUX(true);

            //Enable the scroll rect
            if (_towerScrollRect != null)
            {
                // Re-enables both the component and vertical scrolling that OnEnable or the NUX
                // manager had turned off.
                _towerScrollRect.enabled = true;
                _towerScrollRect.vertical = true;
            }
        }
    }
    
    /// <summary>
    /// Trigger state changes for the tee-pee cells to indicate where
    /// the end-user has gotten since the last time they've seen the 
    /// tower.
    /// </summary>
    /// <returns></returns>
    private IEnumerator CoreographFocus()
    {
        // Set before the frame waits, so OnTowerPositionChanged, Refresh or
        // DeferLoadDependentUpdates cannot start a second run in the meantime.
        _isCoreographing = true;
        
        // yield 3 frames so the ui is rendered and foreach'able
        for (int i = 0; i < 3; i++)
        {
            yield return null;
        }

        // The current position comes from the status. The previous position is the one the last
        // game started from, or the same as current.
        int currentTierIndex = _tower.Status.TierIndex;
        int currentMasterIndex = _tower.Status.MasterChallengeIndex;
        int previousTierIndex = 0;
        int previousMasterIndex = 0;

        if (_shouldCoreographStatus)
        {
            // When coming from a game, determine if the user won, lost, or retried.
            previousTierIndex = this.GetParentViewModelValue<int>("CurrentGameInitialMasterTierIndex");
            previousMasterIndex = this.GetParentViewModelValue<int>("CurrentGameInitialMasterIndex");
        }
        else
        {
            // Normal view (such as from the view tower list)
            previousTierIndex = currentTierIndex;
            previousMasterIndex = currentMasterIndex;
        }

        // Tier states, traced: the previous game started at tier 1 master 2 and the status is now
        // tier 2 master 0. Tier 0 becomes AlreadyCompleted, tier 1 Completed (it was just left),
        // tier 2 Reached (newly arrived) and tier 3 upward NotYetReached. A tier above the current
        // one becomes Lost only if the previous tier was at or above it.
        for (int tierIndex = 0; tierIndex < _tower.Tower.Tiers.Length; tierIndex++)
        {
            DMSElementTarget.State tierState = DMSElementTarget.State.NotYetReached;

            if (currentTierIndex > tierIndex)
            {
                if (previousTierIndex == tierIndex)
                {
                    tierState = DMSElementTarget.State.Completed;
                }
                else
                {
                    tierState = DMSElementTarget.State.AlreadyCompleted;
                }
            }
            else if (currentTierIndex == tierIndex)
            {
                if (previousTierIndex == tierIndex)
                {
                    tierState = DMSElementTarget.State.AlreadyReached;
                }
                else
                {
                    tierState = DMSElementTarget.State.Reached;
                }
            }
            else if (currentTierIndex < tierIndex)
            {
                if (previousTierIndex >= tierIndex)
                {
                    tierState = DMSElementTarget.State.Lost;
                }
                else
                {
                    tierState = DMSElementTarget.State.NotYetReached;
                }
            }

            // A tier-level trigger is marked by a TargetMasterIndex of -1, as opposed to the
            // master triggers below.
            DMSElementTarget elementState = new DMSElementTarget()
            {
                TargetTierIndex = tierIndex,
                TargetMasterIndex = -1,
                CurrentState = tierState
            };
            
            RaiseTrigger("DMSElementState", elementState);

            for (int masterIndex = 0; masterIndex < _tower.Tower.Tiers[tierIndex].MasterChallenges.Length; masterIndex++)
            {
                DMSElementTarget.State masterState = DMSElementTarget.State.NotYetReached;

                // A Lost tier marks only the master the last game started from as Lost; every
                // other master in it shows NotYetReached.
                if (tierState == DMSElementTarget.State.Lost)
                {
                    if (previousMasterIndex == masterIndex)
                    {
                        masterState = DMSElementTarget.State.Lost;
                    }
                    else
                    {
                        masterState = DMSElementTarget.State.NotYetReached;
                    }
                }
                else if(tierState == DMSElementTarget.State.AlreadyCompleted)
                {
                    masterState = DMSElementTarget.State.AlreadyCompleted;
                }
                else if (tierState == DMSElementTarget.State.Completed)
                {
                    if (previousMasterIndex == masterIndex)
                    {
                        masterState = DMSElementTarget.State.Completed;
                    }
                    else
                    {
                        masterState = DMSElementTarget.State.AlreadyCompleted;
                    }
                }
                else if (tierState == DMSElementTarget.State.NotYetReached)
                {
                    masterState = DMSElementTarget.State.NotYetReached;
                }
                else if (tierState == DMSElementTarget.State.AlreadyReached)
                {
                    // Staying in the same tier, traced: previous is tier 1 master 2 and current is
                    // tier 1 master 0. Master 0 becomes Reached, master 1 NotYetReached and master
                    // 2 Lost.
                    if (currentMasterIndex == masterIndex)
                    {
                        if (previousMasterIndex == masterIndex)
                        {
                            masterState = DMSElementTarget.State.AlreadyReached;
                        }
                        else
                        {
                            masterState = DMSElementTarget.State.Reached;
                        }
                    }
                    else if (currentMasterIndex < masterIndex)
                    {
                        if (previousMasterIndex == masterIndex)
                        {
                            masterState = DMSElementTarget.State.Lost;
                        }
                        else
                        {
                            masterState = DMSElementTarget.State.NotYetReached;
                        }
                    }
                    else if (currentMasterIndex > masterIndex)
                    {
                        if (previousMasterIndex == masterIndex)
                        {
                            masterState = DMSElementTarget.State.Completed;
                        }
                        else
                        {
                            masterState = DMSElementTarget.State.AlreadyCompleted;
                        }
                    }
                }
                else if (tierState == DMSElementTarget.State.Reached)
                {
                    // On a newly reached tier, a master above the current one is Lost only when
                    // the previous position was at or above it in both tier and master index. A
                    // master below is Completed only for the previous master index when the
                    // previous tier was not higher.
                    if (currentMasterIndex == masterIndex)
                    {
                        if (previousTierIndex == tierIndex && previousMasterIndex == masterIndex)
                        {
                            masterState = DMSElementTarget.State.AlreadyReached;
                        }
                        else
                        {
                            masterState = DMSElementTarget.State.Reached;
                        }
                    }
                    else if (currentMasterIndex < masterIndex)
                    {
                        if (previousTierIndex >= tierIndex && previousMasterIndex >= masterIndex)
                        {
                            masterState = DMSElementTarget.State.Lost;
                        }
                        else
                        {
                            masterState = DMSElementTarget.State.NotYetReached;
                        }
                    }
                    else if (currentMasterIndex > masterIndex)
                    {
                        if (previousTierIndex <= tierIndex && previousMasterIndex == masterIndex)
                        {
                            masterState = DMSElementTarget.State.Completed;
                        }
                        else
                        {
                            masterState = DMSElementTarget.State.AlreadyCompleted;
                        }
                    }
                }

                //Low tech to fix pay ahead
                DMSMasterCellViewModel[] dmsMasters = GetComponentsInChildren<DMSMasterCellViewModel>();
                // The search runs again for every master in the loop. It always targets the cell
                // at the status's current position, not the master being processed, and sets
                // PayAheadNecessary from the state just computed.
                DMSMasterCellViewModel dmsMaster = null;
                foreach (DMSMasterCellViewModel m in dmsMasters)
                {
                    if (m.MasterIndex == _tower.Status.MasterChallengeIndex && m.MasterTierIndex == _tower.Status.TierIndex)
                    {
                        dmsMaster = m;
                        break;
                    }
                }
                if (dmsMaster != null)
                {
                    Animator anim = dmsMaster.GetComponent<Animator>();
                    if (anim != null)
                    {
                        // AlreadyReached and Lost set pay-ahead to whether the user cannot play
                        // yet, and Reached always sets it. All other states leave the animator
                        // bool as it was.
                        if(masterState == DMSElementTarget.State.AlreadyReached || masterState == DMSElementTarget.State.Lost)
                        {
                            anim.SetBool("PayAheadNecessary", !CanPlay);
                        }
                        else if(masterState == DMSElementTarget.State.Reached)
                        {
                            anim.SetBool("PayAheadNecessary", true);
                        }
                    }
                }
                
                //Trigger the master level changes
                elementState = new DMSElementTarget()
                {
                    TargetTierIndex = tierIndex,
                    TargetMasterIndex = masterIndex,
                    CurrentState = masterState
                };
                
                RaiseTrigger("DMSElementState", elementState);

                // Header cells get every master state directly, apart from the trigger raised
                // above.
                if (_headerList != null)
                {
                    DMSMasterCellViewModel[] viewModels = _headerList.GetComponentsInChildren<DMSMasterCellViewModel>();

                    foreach (var viewModel in viewModels)
                    {
                        viewModel.SetDMSElementState(elementState);
                    }
                }
            }
        }
        
        // Cleared before the last frame wait, so a new run may start even while the ready event is
        // still pending.
        _isCoreographing = false;

        // wait one frame so that the FinishedCoreograph triggers end up AFTER anything that was triggered during CoreographFocus().
        yield return null;

        //Notify hooked watchers that the tower view has become ready
        DomainEvents.Raise<TowerViewReadyEvent>(new TowerViewReadyEvent());
    }

    public void OnAnyMasterCompletedAnimationFinished()
    {
        // Relays the end of a master's completion animation to bound listeners as a trigger with
        // no payload.
        RaiseTrigger("OtherMasterCompletedFinished", null);
    }

    private IEnumerator UpdateTimings()
    {
        // Runs until coroutines are stopped, by OnEnable's StopAllCoroutines or by deactivation.
        // Each second it re-raises the three properties that depend on server time.
        while (true)
        {
            yield return new WaitForSeconds(1);
            RaisePropertyChanged("ChallengeEndTimer", ChallengeEndTimer);
            RaisePropertyChanged("ChallengeButtonText", ChallengeButtonText);
            RaisePropertyChanged("ChallengeButtonInteractive", ChallengeButtonInteractive);
        }
    }

    private void OnLoaded()
    {
        // There is a single instance of this class registered as a 
        // service. But, there may be multiple instances rendered data
        // bound to that service.  That said, we know that we can only
        // have one scroll window active at a time - hence only one 
        // TEEPEE_ANY container and we can push prototype items
        // template from a visual one (the instance which is loaded).
        CommonServiceFactory.GetService<Views>().DMSTowerView = this;
        // Only the standard view becomes the registered service and answers deep links.
        if (_isStandardView)
        {
            CommonServiceFactory.Register(this);
            // Open a game when the persistent link is opened.
            DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
            {
                // Matches host "game" with path "/dicemaster/open", ignoring case, and needs a
                // "towerid" query parameter; any other link is ignored.
                if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/dicemaster/open", StringComparison.OrdinalIgnoreCase))
                {
                    string towerId;
                    if (evt.QueryParameters.TryGetValue("towerid", out towerId))
                    {
                        TowersManager towersManager = CommonServiceFactory.GetService<TowersManager>();
                        RootViewStack rootViewStack = CommonServiceFactory.GetService<RootViewStack>();

                        var tower = towersManager.GetTowerForId(towerId);
                        // A known tower is shown at once. Otherwise the tower list is updated and
                        // the lookup tried once more, and if it still fails nothing is shown.
                        if (tower != null)
                        {
                            Tower = tower;
                            rootViewStack.Push(this, false, true);
                        }
                        else
                        {
                            towersManager.UpdateTowers(() =>
                            {
                                tower = towersManager.GetTowerForId(towerId);
                                if (tower != null)
                                {
                                    Tower = tower;
                                    rootViewStack.Push(this, false, true);
                                }
                            });
                        }
                    }
                }
            });
        }
    }

    public bool IsExpired
    {
        // False with no tower or status; true only when the status reports Expired.
        get { return _tower != null && _tower.Status != null && _tower.Status.MasterChallengeStatus == MasterChallengeStatus.Expired; }
    }

    public TowerInfoModel Tower
    {
        get { return _tower; }

        set 
        {
            // Compares references, so assigning the same instance again raises no event and does
            // not refresh.
            if (_tower != value)
            {
                _tower = value;

                // Must set the tower BEFORE raising this event, so foreach bindings access the correct tower data.
                DomainEvents.Raise<NewTowerSetEvent>(new NewTowerSetEvent() { Tower = _tower });
                
                Refresh();
            }
        }
    }

    public void Refresh()
    {
        // Raised with a null name before anything else. Without a tower, nothing more happens.
        RaisePropertyChanged(null);
        if (_tower != null)
        {
            // Text settings are rebuilt on every refresh; ChallengeEndTimer reads the tower timer
            // label from them.
            _textSettings = new TowerSkinTextSettings(_tower);

            //Only apply tower theme if visible!
            if (gameObject.activeInHierarchy)
            {
                ApplyTowerTheme();
            }
            else
            {
                // An inactive object only marks the theme dirty. HandleSegueComplete applies it
                // later.
                _isThemeDirty = true;
            }
            
            // Activate the animations in the map, if necessary.
            if (_tower.Status != null && gameObject.activeInHierarchy && !_isCoreographing)
            {
                StartCoroutine(CoreographFocus());
            }
        }
    }

    public void SetTower(TowerInfoModel tower)
    {
        // Method form of the Tower setter, with the same same-reference rule.
        Tower = tower;
    }

    public void RebuildTower()
    {
        // Listeners see Tiers go empty before the real sequence arrives, and Refresh then
        // re-raises everything else.
        RaisePropertyChanged("Tiers", Enumerable.Empty<Tier>());
        RaisePropertyChanged("Tiers", Tiers);
        Refresh();
    }

    public bool ChallengeButtonInteractive
    {
        // False while a request is running. For example, a status with PayAheadCost 0 and an entry
        // start still in the future has CanPlay false but CanPayAhead true, so the button stays
        // interactive.
        get { return !IsLoading && (CanPlay || CanPayAhead); }
    }

    public void OpenGame()
    {
        OpenDMSGame(true);
    }
    
    private void OpenDMSGame(bool pushView, bool isFreshStart = false)
    {
        // Ignored while already loading or without tower data.
        if (!IsLoading && _tower != null && _tower.Tower != null)
        {
            // An inactive tower shows an expired alert, and dismissing it navigates back instead
            // of loading.
            if (!_tower.IsActive())
            {
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("ErrorTitle"),
                    Message = LocalizationManager.GetString("ChallengeExpired"),
                    OnDismiss = () => { NavigateBack(); }
                });
                return;
            }

            // The loading flag, fullscreen transition and indeterminate popup are all undone in
            // the download callback, before the error check, so they clear on failure too.
            IsLoading = true;
            DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.In));
            var popup = new IndeterminateOperationPopup(LocalizationManager.GetString("LoadingDMSGame", "Loading Dice Master Showdown Game...", "Shown as indeterminate progress while loading a DMS game from the server"));
            // Opening a game marks the NUX complete.
            NewUserExperienceManager.CompleteDMSTowerNUX(true);
            CommonServiceFactory.GetService<TowersManager>().DownloadTowerGame(_tower, (error, game) =>
            {
                DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                popup.ReleaseReservation();
                

                // Done => hide indeterminate progress
                IsLoading = false;

                // We got an error or the game is null => alert
                if (error != null || game == null)
                {
                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                    return;
                }
                // Got a game => continue
                else
                {
                    // Make sure the game view is loaded.
                    var gameboardLoader = CommonServiceFactory.GetService<GameboardsLoader>();
                    // The gameboard view model is fetched asynchronously before the game is set on
                    // it. IssueFreshStart passes pushView false, so the game is set there but the
                    // board is not shown.
                    gameboardLoader.GetDMSGameboardViewModel(gameboardView =>
                    {
                        gameboardView.SetDMSGame(game, _tower, true, isFreshStart);
                        if (pushView)
                        {
                            gameboardView.Show();
                        }
                    });
                }
            });
        }
    }

    public bool IsLoading
    {
        get { return _isLoading; }
        set
        {
            _isLoading = value;
            RaisePropertyChanged("IsLoading", value);
            // ChallengeButtonInteractive depends on IsLoading, so it is re-raised together with
            // it.
            RaisePropertyChanged("ChallengeButtonInteractive", ChallengeButtonInteractive);
        }
    }

    public bool IsLoadingThemeAndCells
    {
        get { return _isLoadingThemeAndCells; }
        set
        {
            _isLoadingThemeAndCells = value;
            RaisePropertyChanged("IsLoadingThemeAndCells", value);
        }
    }

    public void ShowHelp()
    {
        // Help opens only when its service exists and this view is on top of the stack.
        if (CommonServiceFactory.ServiceExists<DMSHelpScreenViewModel>())
        {
            if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
            {
                CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<DMSHelpScreenViewModel>(), true, true);
            }
        }
	}

	// The back arrow is hooked up to this
    public void NavigateBack()
    {
        // Fires the NavigateBack animation trigger and pops the stack. The expired and pay-ahead
        // error alerts also call this on dismiss.
        RaiseTrigger("NavigateBack");
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    /// <summary>
    /// The callback for our 'Challenge' big orange button.
    /// </summary>
    public void IssueChallenge()
    {
        // Trigger a 'ChallengeButtonClicked' event for animation.
        RaiseTrigger("IssueChallengeButton");
        // The button re-reads its interactive state, but the challenge is issued only while this
        // view is on top.
        RaisePropertyChanged("ChallengeButtonInteractive", ChallengeButtonInteractive);
        // Trigger the challenge.
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            IssueDMSChallenge(true, false);
        }
    }

    public void IssueFreshStart()
    {
        // Skips the wait-time and pay-ahead check and does not push the game view.
        IssueDMSChallenge(false, true, isFreshStart: true);
    }

    private void IssueDMSChallenge(bool pushGameView, bool skipPayAhead, bool isFreshStart = false)
    {
        if (_tower  != null && _tower.Status != null)
        {
            // While the entry start is still ahead of server time on an active tower, playing
            // needs a pay-ahead. Otherwise, including on an inactive tower, OpenDMSGame handles
            // it, and that shows the expired alert.
            if (!skipPayAhead && _tower.Status.EntryStartTime != null && _tower.Status.EntryStartTime > NetworkService.ApproximateServerTime && _tower.IsActive())
            {
                // Without a pay-ahead cost the click does nothing. A cost of 0 pays at once
                // without showing any panel.
                if (CanPayAhead)
                {
                    if (_tower.Status.PayAheadCost == 0)
                    {
                        // Don't show pay-ahead panel to user, just pay automatically
                        DMSPayAhead();
                    }
                    else
                    {
                        DMSPrePostViewModel vm = CommonServiceFactory.GetService<DMSPrePostViewModel>();
                        // The skip-wait panel shows the master at the status's current tier and
                        // master indices, and is pushed only when pushGameView is set.
                        vm.SetData(new DMSPrePostViewModel.DMSPrePostDto
                        {
                            tower = _tower,
                            state = DMSPrePostViewModel.DMSPrePostDto.DisplayState.SkipWaitTime,
                            master = _tower.Tower.Tiers[_tower.Status.TierIndex].MasterChallenges[_tower.Status.MasterChallengeIndex]
                        });
                    
                        if (pushGameView)
                        {
                            CommonServiceFactory.GetService<RootViewStack>().Push(vm, true, true);
                        }
                    }
                }
            }
            else
            {
                OpenDMSGame(pushGameView, isFreshStart);
            }
        }
    }

    public void DMSPayAhead()
    {
        // A null cost counts as 0. For example, owning 2 items against a cost of 5 opens the
        // insufficient-inventory dialog asking for the missing 3, and no request is sent.
        int currentDmsPayAheadItems = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(_tower.Status.PayAheadCostKey);
        int costAmount = _tower.Status.PayAheadCost ?? 0;

        if (currentDmsPayAheadItems < costAmount)
        {
            InsufficientInventoryViewModel.Show(costAmount - currentDmsPayAheadItems, _tower.Status.PayAheadCostKey, LocalizationManager.GetString("InsufficientDMSPayAheadInventoryAction"), "BonusRollStore");

            return;
        }

        IsLoading = true;

        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsPayAhead(_tower, response =>
                                                                                                          {
                                                                                                              IsLoading = false;
                                                                                                              if (response.IsSuccess)
                                                                                                              {
                                                                                                                  var inventoryService = CommonServiceFactory.GetService<InventoryService>();
                                                                                                                  // On success, the cost is deducted locally and the
                                                                                                                  // status replaced with the server's before the
                                                                                                                  // entity change is raised, so listeners see the new
                                                                                                                  // status.
                                                                                                                  inventoryService.AdjustInventoryLocally(_tower.Status.PayAheadCostKey, -(int)_tower.Status.PayAheadCost);
                                                                                                                  _tower.Status = response.Data.TowerStatus;
                                                                                                                  Entities<TowerInfoModel>.RaiseEntityChanged(_tower);
                                                                                                                  // OpenGame goes straight to OpenDMSGame, so the
                                                                                                                  // wait-time check is not repeated after paying.
                                                                                                                  OpenGame();
                                                                                                              }
                                                                                                              else
                                                                                                              {
                                                                                                                  Debug.LogError($"Error response while requesting pay ahead: {response.Error}");
                                                                                                                  // A tower-expired error code gets the expired
                                                                                                                  // message; any other error gets the generic
                                                                                                                  // pay-ahead body. Both alerts navigate back when
                                                                                                                  // dismissed.
                                                                                                                  if (response.Error.ErrorCode == Errors.MasterShowdown.TowerExpired.ErrorCode)
                                                                                                                  {
                                                                                                                      DomainEvents.Raise(new AlertEvent
                                                                                                                      {
                                                                                                                          Title = LocalizationManager.GetString("DmsPayAheadServerErrorTitle"),
                                                                                                                          Message = LocalizationManager.GetString("ChallengeExpired"),
                                                                                                                          OnDismiss = () => { NavigateBack(); }
                                                                                                                      });
                                                                                                                  }
                                                                                                                  else
                                                                                                                  {
                                                                                                                      DomainEvents.Raise(new AlertEvent
                                                                                                                      {
                                                                                                                          Title = LocalizationManager.GetString("DmsPayAheadServerErrorTitle"),
                                                                                                                          Message = LocalizationManager.GetString("DmsPayAheadServerErrorBody"),
                                                                                                                          OnDismiss = () => { NavigateBack(); }
                                                                                                                      });
                                                                                                                  }
                                                                                                                  
                                                                                                              }
                                                                                                          });
        NetworkService.QueueNetworkRequest(networkRequest);
    }

    public bool CanPlay
    {
        get
        {
            if (_tower == null || _tower.Status == null)
            {
                return false;
            }
            
            // A never-played tower can always be played; so can a played one without an entry
            // start time.
            if (_tower.Status.NeverPlayed)
            {
                return true;
            }

            if (!_tower.Status.NeverPlayed && _tower.Status.EntryStartTime == null)
            {
                return true; // somehow we're mid-game OR unmet-challenge with no info about which.
            }

            // Otherwise the entry start must already be in the past by server time. A start equal
            // to the current server time still counts as not yet playable.
            return _tower.Status.EntryStartTime != null && _tower.Status.EntryStartTime < NetworkService.ApproximateServerTime;
        }
    }

    public bool HasStarted
    {
        get
        {
            if (_tower == null || _tower.Status == null)
            {
                return false;
            }

            // False without a status; otherwise true once the tower has been played.
            return !_tower.Status.NeverPlayed;
        }
    }

    public string ChallengeButtonText
    {
        get
        {
            string text = null;
            // Cases are tried in order: no status gives null, InProgress gives "Continue", and a
            // playable tower gives the "Challenge" string. Only a tower that cannot be played yet
            // falls into the timed branches.
            if (_tower == null || _tower.Status == null)
            {
                text = null;
            }
            else if (_tower.Status.MasterChallengeStatus == MasterChallengeStatus.InProgress)
            {
                text = LocalizationManager.GetString("Continue");
            }
            else if (!CanPlay)
            {
                TimeSpan defaultExpiration;
                // Both conditions are needed: an entry start still ahead and an entry end already
                // past. Then the text shows an expiry built from the entry end for a Locked
                // challenge, or from the game end otherwise.
                if (_tower.Status.EntryStartTime != null && _tower.Status.EntryStartTime > NetworkService.ApproximateServerTime
                    && _tower.Status.EntryEndTime != null && _tower.Status.EntryEndTime < NetworkService.ApproximateServerTime)
                {
                    if (_tower.Status.MasterChallengeStatus == MasterChallengeStatus.Locked)
                    {
                        defaultExpiration = (TimeSpan)(_tower.Status.EntryEndTime - NetworkService.ApproximateServerTime);
                    }
                    else
                    {
                        defaultExpiration = (TimeSpan)(_tower.Status.GameEndTime - NetworkService.ApproximateServerTime);
                    }
                    text = string.Format(LocalizationManager.GetString("DMSMainMenuCellExpires"), defaultExpiration.FriendlyText());
                }
                else
                {
                    if (_tower.Status.PayAheadCost != null && _tower.Status.PayAheadCost > 0)
                    {
                        text = string.Format(LocalizationManager.GetString("ChallengeWithTime"));
                    }
                    else if (_tower.Status.NeverPlayed)
                    {
                        text = string.Format(LocalizationManager.GetString("ComeBackSoonWithTime"));
                    }
                    else
                    {
                        text = string.Format(LocalizationManager.GetString("ChallengeWithTime"));
                    }

                    // For a positive cost, the cost run through FormatString(true) and the key's
                    // sprite string from GetSprite are appended inside a size-30 tag.
                    if (_tower.Status.PayAheadCost != null && _tower.Status.PayAheadCost > 0)
                    {
                        // use img tag to share localized access time string on pay-ahead button
                        string sprite = _tower.Status.PayAheadCostKey.GetSprite();

                        text += string.Format("<size=30> {0} {1}</size>", _tower.Status.PayAheadCost.ToString().FormatString(true), sprite);
                    }
                }
            }
            else
            {
                // Returns at once with the localized "Challenge" text, skipping the shared return
                // below.
                return LocalizationManager.GetString("Challenge", "<size=40>Challenge</size>", "Shown on challenge button when game not started");
            }

            return text;
        }
    }

    public string ChallengeEndTimer
    {
        get
        {
            if (_tower == null || _tower.Tower == null || _tower.Status == null)
            {
                return null;
            }

            // Null once the tower's end date has passed or when there is none. Otherwise the label
            // comes from the skin's text settings, or the localized default if those are empty.
            if (_tower.Tower.EndDate != null && _tower.Tower.EndDate > NetworkService.ApproximateServerTime)
            {
                string towerTimerLabel;
                if (_textSettings != null && !string.IsNullOrEmpty(_textSettings.TowerTimerText))
                {
                    towerTimerLabel = _textSettings.TowerTimerText;
                }
                else
                {
                    towerTimerLabel = LocalizationManager.GetString("TowerTimerLabel", "Tower ends in:", "Expiration text label at the top of the DMS towers");
                }
                
                TimeSpan timeLeft = (TimeSpan) (_tower.Tower.EndDate - NetworkService.ApproximateServerTime);

                // more than one day left or we don't know what time the game & challenge will end.
                if (timeLeft.Days > 0)
                {
                    return towerTimerLabel + string.Format(LocalizationManager.GetString("ChallengeEndsInDays3", " {0}d {1}h {2}m", "Time labels for challenge ends in text"), timeLeft.Days, timeLeft.Hours, timeLeft.Minutes);
                }
            
                if (timeLeft.Hours > 0)
                {
                    return towerTimerLabel + string.Format(LocalizationManager.GetString("ChallengeEndsInHours3", " {0}h {1}m {2}s", "Time labels for challenge ends in text"), timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
                }
                
                if (timeLeft.Minutes > 0)
                {
                    return towerTimerLabel + string.Format(LocalizationManager.GetString("ChallengeEndsInMinutes3", " {0}m {1}s", "Time labels for challenge ends in text"), timeLeft.Minutes, timeLeft.Seconds);
                }
                
                return towerTimerLabel + string.Format(LocalizationManager.GetString("ChallengeEndsInSeconds3", " {0}s", "Time labels for challenge ends in text"), timeLeft.Seconds);
            }

            return null;
        }
    }

    public string WinStreakText
    {
        get
        {
            if (_tower == null || _tower.Status == null)
            {
                return null;
            }

            // Places the status streak count into the localized "WinStreak" format; null without a
            // status.
            return string.Format(LocalizationManager.GetString("WinStreak"), _tower.Status.StreakCount);
        }
    }

    public bool CanPayAhead
    {
        // Needs only a non-null cost, so a cost of 0 counts as pay-ahead and is paid automatically
        // by IssueDMSChallenge.
        get { return _tower != null && _tower.Status != null && _tower.Status.PayAheadCost != null; }
    }

    public IEnumerable<Tier> Tiers
    {
        get
        {
            // Lazy iterator, so each enumeration reads the current tower and builds new Tier
            // objects. TiersComparer is what matches them with earlier ones by tower id and index.
            if (_tower != null && _tower.Tower != null && _tower.Tower.Tiers != null)
            {
                // In the view, the first tier is shown at the bottom.
                for (int i = _tower.Tower.Tiers.Length - 1; i >= 0; i--)
                {
                    yield return new Tier(_tower.Tower.Tiers[i])
                    {
                        Index = i,
                        Tower = _tower
                    };
                }
            }
        }
    }

    public IEqualityComparer<object> TiersComparer { get { return _tierComparer; } }

    public class TierComparer : IEqualityComparer<object>
    {
        public bool Equals(object x, object y)
        {
            // Two nulls are equal, and one null is not. Two Tiers are equal when their tower ids
            // and indices match; any other pair, even two equal non-Tier objects, is unequal.
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null | y == null)
            {
                return false;
            }

            Tier tx = x as Tier;
            Tier ty = y as Tier;
            if (tx != null && ty != null)
            {
                return tx.Tower.Tower.Id == ty.Tower.Tower.Id && tx.Index == ty.Index;
            }

            return false;
        }

        public int GetHashCode(object obj)
        {
            Tier p = obj as Tier;
            if (p != null && p.Tower != null)
            {
                // The hash comes from a string of the tower id followed by the index. Ids "ab"
                // with index 13 and "ab1" with index 3 share a hash, but Equals still tells them
                // apart.
                return (string.Empty + p.Tower.Tower.Id + string.Empty + p.Index).GetHashCode();
            }

            // Objects that are not Tiers, or Tiers without a tower, fall back to their own hash.
            return obj.GetHashCode();
        }
    }

    // Theme
    public Color ChallengeButtonBackgroundColor
    {
        // Each theme color falls back to white until ApplyTowerTheme has loaded color settings for
        // the tower.
        get { return _colorSettings == null ? Color.white : _colorSettings.ChallengeButtonBackgroundColor; }
    }
    public Color ChallengeButtonTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.ChallengeButtonTextColor; }
    }
    public Color TowerBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.TowerBackgroundColor; }
    }
    public Color TimerBackgroundColor
    {
        get
        {
            // The timer background is the one color whose fallback is a fixed Color32 value rather
            // than white.
            Color defaultColor = new Color32(32, 129, 65, 255);
            return _colorSettings == null ? defaultColor : _colorSettings.TimerBackgroundColor;
        }
    }
    public Color TimerTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.TimerTextColor; }
    }
    public Color SectionHeaderBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.SectionHeaderBackgroundColor; }
    }
    public Color PrimaryTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.PrimaryTextColor; }
    }
    public Color SecondaryTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.SecondaryTextColor; }
    }
    public Color AvgScoreTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.AvgScoreTextColor; }
    }
    public Color DifficultyContainerBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.DifficultyContainerBackgroundColor; }
    }
    public Color VSButtonColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.VsButtonBackgroundColor; }
    }
    public Color PrizesBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.PrizesBackgroundColor; }
    }  
    public Color HighestReachedTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.HighestReachedTextColor; }
    }  
    public Color WinStreakTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.WinStreakTextColor; }
    }
    public Color TierRewardsBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.TierRewardsBackgroundColor; }
    }
    public Color EndGameBlurTintColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.EndGameBlurTintColor; }
    }
    public Color TowerCellInfoBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.TowerCellInfoBackgroundColor; }
    }
    public Color ProgressBarPrimaryColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.ProgressBarPrimaryColor; }
    }
    public Color ProgressTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.ProgressTextColor; }
    }
    public Color ProgressBarBackgroundColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.ProgressBarBackgroundColor; }
    }
    public Color ProgressBarEmptyColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.ProgressBarEmptyColor; }
    }
    public Color StreakBackgroundPrimaryColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.StreakBackgroundPrimaryColor; }
    }
    
    public Color TowerCellTitleTextColor
    {
        get { return _colorSettings == null ? Color.white : _colorSettings.TowerCellTitleTextColor; }
    }
    
    public Color[] TowerGradient
    {
        // Null without settings. Otherwise two colors in order: secondary background first, then
        // the primary background.
        get { return _colorSettings == null ? null : new Color[] {_colorSettings.TowerBackgroundSecondaryColor, _colorSettings.TowerBackgroundColor}; }
    }
    public Color[] StreakCircleGradient
    {
        get { return _colorSettings == null ? null : new Color[] {_colorSettings.StreakBackgroundPrimaryColor, _colorSettings.StreakBackgroundSecondaryColor}; }
    }

    /// <summary>
    /// Plain auto-properties that raise nothing themselves. LoadThemeImage raises each change by
    /// name after its assigner runs, and SetDefaultTowerImages replaces them without raising.
    /// </summary>
    public Sprite TowerBackground { get; set; }
    public Sprite ChallengeButtonBackground { get; set; }
    public Sprite ChallengeButtonBackgroundHighlight { get; set; }
    public Sprite HighestReachedBanner { get; set; }
    public Sprite WinStreakBanner { get; set; }
    public Sprite ProfileHubImage { get; set; }
    public Sprite ProfileHubImageComplete { get; set; }
    public Sprite FtueImage1 { get; set; }
    public Sprite FtueImage2 { get; set; }
    public Sprite FtueImage3 { get; set; }
    public Sprite TowerCellTitleHeaderImage { get; set; }
    public Sprite TowerCellParticleImagePath { get; set; }
    public Sprite FtueImageAd { get; set; }
    public Sprite FtuePage2Image { get; set; }
    public Sprite ArrowImage { get; set; }
    public Sprite ArrowHighlight { get; set; }
    public Sprite InfoImage { get; set; }
    public Sprite InfoImageHighlight { get; set; }
    public Sprite HeaderTitle { get; set; }
    public Sprite HeaderBackButton { get; set; }
    public Sprite HeaderBackButtonHighlight { get; set; }
    public Sprite TierBackgroundImage { get; set; }
    public Sprite TierPrizesBackgroundImage { get; set; }
    public Sprite TierHeaderImage { get; set; }
    public Sprite TierHeaderChevronImage { get; set; }
    public Sprite TierHeaderBackgroundImage { get; set; }
    public Sprite AvatarSlotImage { get; set; }

    public void ApplyTowerTheme()
    {
        if (_tower != null && _tower.Tower != null)
        {
            // Clears the dirty flag before anything else, so HandleSegueComplete will not apply
            // the theme a second time.
            _isThemeDirty = false;
            _colorSettings = TowerSkinColorSettings.Get(_tower);
            TowerSkinImagePaths imagePaths = TowerSkinImagePaths.Get(_tower);
            
            //Set all images to null first
            if (!imagePaths.HasImages)
            {
                SetDefaultTowerImages();
            }

            //Start the image downloads.
            DownloadImages(imagePaths);
        }
    }

    private void DownloadImages(TowerSkinImagePaths imagePaths)
    {
        //Keep track of how many images to download so we can wait for all.
        _numLoadingThemeImages = 0;

        StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

        //Images that have default values if not set
        LoadThemeImage(imagePaths, imagePaths.HeaderBackgroundImagePath, "TowerBackground", texture => TowerBackground = texture, staticImages.DefaultHeaderBackgroundSprite);
        // A call without a default sprite assigns null when the path is empty or the load fails.
        LoadThemeImage(imagePaths, imagePaths.HeaderTitleImagePath, "HeaderTitle", texture => HeaderTitle = texture);
        LoadThemeImage(imagePaths, imagePaths.HeaderBackButtonImagePath, "HeaderBackButton", texture => HeaderBackButton = texture, staticImages.DefaultBackArrowSprite);
        LoadThemeImage(imagePaths, imagePaths.HeaderBackButtonHighlightImagePath, "HeaderBackButtonHighlight", texture => HeaderBackButtonHighlight = texture);
        LoadThemeImage(imagePaths, imagePaths.HeaderHelpButtonImagePath, "InfoImage", texture => InfoImage = texture, staticImages.DefaultInfoIconSprite);
        LoadThemeImage(imagePaths, imagePaths.HeaderHelpButtonHighlightImagePath, "InfoImageHighlight", texture => InfoImageHighlight = texture);
        LoadThemeImage(imagePaths, imagePaths.SectionHeaderChevronImagePath, "TierHeaderChevronImage", texture => TierHeaderChevronImage = texture, staticImages.DefaultDMSTierHeaderChevronSprite);
        LoadThemeImage(imagePaths, imagePaths.ChallengeButtonImagePath, "ChallengeButtonBackground", texture => ChallengeButtonBackground = texture, staticImages.DefaultChallengeButtonSprite);
        LoadThemeImage(imagePaths, imagePaths.ChallengeButtonHighlightImagePath, "ChallengeButtonBackgroundHighlight", texture => ChallengeButtonBackgroundHighlight = texture, staticImages.DefaultChallengeButtonSprite);
        LoadThemeImage(imagePaths, imagePaths.AvatarSlotImagePath, "ProfileHubImage", texture => ProfileHubImage = texture, staticImages.DefaultAvatarSlotImageSprite);
        LoadThemeImage(imagePaths, imagePaths.AvatarSlotCompletedImagePath, "ProfileHubImageComplete", texture => ProfileHubImageComplete = texture, staticImages.DefaultAvatarSlotImageSprite);
        LoadThemeImage(imagePaths, imagePaths.HighestReachedBannerImagePath, "HighestReachedBanner", texture => HighestReachedBanner = texture, staticImages.DefaultDMSHighestReachedBannerSprite);
        LoadThemeImage(imagePaths, imagePaths.WinStreakBannerImagePath, "WinStreakBanner", texture => WinStreakBanner = texture, staticImages.DefaultDMSWinStreakBannerSprite);
        
        //Ftue Images
        LoadThemeImage(imagePaths, imagePaths.FtuePage1ImagePath, "FtueImage1", texture => FtueImage1 = texture);
        LoadThemeImage(imagePaths, imagePaths.FtueAdvertisementImagePath, "FtueImageAd", texture => FtueImageAd = texture);
        LoadThemeImage(imagePaths, imagePaths.FtuePage2ImagePath, "FtuePage2Image", texture => FtuePage2Image = texture);
        LoadThemeImage(imagePaths, imagePaths.FtuePage3ImagePath, "FtueImage3", texture => FtueImage3 = texture);
        
        LoadThemeImage(imagePaths, imagePaths.TowerCellTitleHeaderImagePath, "TowerCellTitleHeaderImage", texture => TowerCellTitleHeaderImage = texture);
        LoadThemeImage(imagePaths, imagePaths.TowerCellParticleImagePath, "TowerCellParticleImagePath", texture => TowerCellParticleImagePath = texture);
    }

    public void RefreshChallengeButtonImages()
    {
        if (_tower != null && _tower.Tower != null)
        {
            TowerSkinImagePaths imagePaths = TowerSkinImagePaths.Get(_tower);
            StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

            // Same idea as ApplyTowerTheme but for the two challenge button sprites only. Their
            // textures are released and defaults set when the skin has no images.
            if (!imagePaths.HasImages)
            {
                if (ChallengeButtonBackground != null)
                {
                    Dice.Client.TextureManager textureManager = CommonServiceFactory.GetService<TextureManager>();
                    textureManager.ReleaseTexture(ChallengeButtonBackground.texture);
                }
                ChallengeButtonBackground = staticImages.DefaultChallengeButtonSprite;
                if (ChallengeButtonBackgroundHighlight != null)
                {
                    Dice.Client.TextureManager textureManager = CommonServiceFactory.GetService<TextureManager>();
                    textureManager.ReleaseTexture(ChallengeButtonBackgroundHighlight.texture);
                }
                ChallengeButtonBackgroundHighlight = staticImages.DefaultChallengeButtonSprite;
            }

            
            // The counter is not reset here, so these two loads add to whatever is already
            // pending.
            LoadThemeImage(imagePaths, imagePaths.ChallengeButtonImagePath, "ChallengeButtonBackground", texture => ChallengeButtonBackground = texture, staticImages.DefaultChallengeButtonSprite);
            LoadThemeImage(imagePaths, imagePaths.ChallengeButtonHighlightImagePath, "ChallengeButtonBackgroundHighlight", texture => ChallengeButtonBackgroundHighlight = texture, staticImages.DefaultChallengeButtonSprite);
        }
    }

    /// <summary>
    /// Load all custom images from our theme.
    /// </summary>
    private void LoadThemeImage(TowerSkinImagePaths imagePaths, string path, string propertyName, System.Action<Sprite> assigner, Sprite defaultTex = null)
    {
        // For example, with two non-empty paths and one empty one, the count rises by two, the
        // empty one gets its default at once, and IsLoadingThemeImages stays true until both
        // callbacks return.
        if (!string.IsNullOrEmpty(path))
        {
            ++_numLoadingThemeImages;
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(path, texture =>
            {
                if (texture == null)
                {
                    // A failed load falls back to the default, which can itself be null.
                    texture = defaultTex;
                }
                
                assigner.Invoke(texture);
                RaisePropertyChanged(propertyName, texture);

                if (_numLoadingThemeImages > 0)
                {
                    --_numLoadingThemeImages;
                }
            });
        }
        else
        {
            assigner.Invoke(defaultTex);
            RaisePropertyChanged(propertyName, defaultTex);
        }
    }

    public bool IsLoadingThemeImages
    {
        // Any nonzero count, as kept by LoadThemeImage, means downloads are still outstanding.
        get { return _numLoadingThemeImages != 0; }
    }

    private void SetDefaultTowerImages()
    {
        StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
        
        Dice.Client.TextureManager textureManager = CommonServiceFactory.GetService<TextureManager>();

        // Only the four sprites that may hold downloaded textures have them released before
        // replacement. Three get static defaults and every other theme sprite is set to null.
        if (TowerBackground != null)
        {
            textureManager.ReleaseTexture(TowerBackground.texture);
        }
        TowerBackground = staticImages.DefaultHeaderBackgroundSprite;
        if (ChallengeButtonBackground != null)
        {
            textureManager.ReleaseTexture(ChallengeButtonBackground.texture);
        }
        ChallengeButtonBackground = staticImages.DefaultChallengeButtonSprite;
        if (ChallengeButtonBackgroundHighlight != null)
        {
            textureManager.ReleaseTexture(ChallengeButtonBackgroundHighlight.texture);
        }
        ChallengeButtonBackgroundHighlight = staticImages.DefaultChallengeButtonSprite;
        if (HighestReachedBanner != null)
        {
            textureManager.ReleaseTexture(HighestReachedBanner.texture);
        }
        HighestReachedBanner = null;
        WinStreakBanner = null;
        ProfileHubImage = null;
        ProfileHubImageComplete = null;
        FtueImage1 = null;
        FtueImage2 = null;
        FtueImage3 = null;
        FtueImageAd = null;
        ArrowImage = null;
        ArrowHighlight = null;
        InfoImage = null;
        InfoImageHighlight = null;
        HeaderTitle = null;
        HeaderBackButton = null;
        HeaderBackButtonHighlight = null;
        TierBackgroundImage = null;
        TierPrizesBackgroundImage = null;
        TierHeaderImage = null;
        TierHeaderChevronImage = null;
        TierHeaderBackgroundImage = null;
        TowerCellTitleHeaderImage = null;
        TowerCellParticleImagePath = null;
    }

    public void OpenStreakInfo()
    {
        // Opens only after the NUX is finished and while this view is on top. The data is replaced
        // whole via SetData rather than changed in place.
        if (NewUserExperienceManager.HasFinishedDMSTowerNUX && CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            DMSPrePostViewModel vm = CommonServiceFactory.GetService<DMSPrePostViewModel>();
            vm.SetData(new DMSPrePostViewModel.DMSPrePostDto
            {
                state = DMSPrePostViewModel.DMSPrePostDto.DisplayState.StreakInfo,
                tower = _tower
            });
            CommonServiceFactory.GetService<RootViewStack>().Push(vm, true, true);
        }
    }

    public string StreakText
    {
        get
        {
            // These streak values come straight from the DMSPrePostViewModel service, which
            // UpdateStreakWhenReady points at this tower.
            return CommonServiceFactory.GetService<DMSPrePostViewModel>().StreakText;
        }
    }

    public Sprite StreakPrizeBannerTexture
    {
        get
        {
            return CommonServiceFactory.GetService<DMSPrePostViewModel>().StreakPrizeBannerTexture;
        }
    }

    public bool IsDMS2
    {
        get
        {
            // Returns true in every case.
            return true;
        }
    }

    public float MastersDefeatedPercentage
    {
        get
        {
            // Defeated masters divided by tower height as floats; 3 defeated of 12 gives 0.25.
            // Float division means a height of 0 yields NaN or infinity instead of an exception.
            return (float)_tower.GetDefeatedMastersCount() / (float)_tower.GetHeight();
        }

        // Assignments are accepted and ignored; the value is always computed from the tower.
        set
        {
            //Do nothing.
        }
    }

    public string MastersDefeatedString
    {
        get
        {
            // For example, 3 defeated of 12 formats as "3/12".
            return string.Format("{0}/{1}", _tower.GetDefeatedMastersCount(), Tower.GetHeight());
        }
    }

    public int TowerHeight
    {
        get
        {
            // Without a tower the height is 0; otherwise it comes from the tower.
            if (_tower == null)
            {
                return 0;
            }

            return _tower.GetHeight();
        }
    }

    public int StreakLength
    {
        get
        {
            return CommonServiceFactory.GetService<DMSPrePostViewModel>().StreakLength;
        }
    }

    public bool CanEnterHelp
    {
        get
        {
            // False until the help service exists and reports its menu ready; re-raised when
            // DMSHelpLoadedEvent arrives.
            bool result = false;
            if(CommonServiceFactory.ServiceExists<DMSHelpScreenViewModel>())
            {
                result = CommonServiceFactory.GetService<DMSHelpScreenViewModel>().IsMenuReady;
            }

            return result;
        }
    }

    public bool ShowDMSTowerNUX
    {
        get
        {
            return _showDMSTowerNUX;
        }

        set
        {
            _showDMSTowerNUX = value;

            // The panel transitions on every assignment, even when the value does not change, and
            // the property is raised afterwards.
            if (_DMSTowerNUXVM != null)
            {
                if (ShowDMSTowerNUX)
                {
                    _DMSTowerNUXVM.Transition();
                }
                else
                {
                    _DMSTowerNUXVM.TransitionOut();
                }
            }

            RaisePropertyChanged("ShowDMSTowerNUX", ShowDMSTowerNUX);
        }
    }

    public Sprite DMSNUXMasterImage
    {
        get
        {
            return _dmsNUXMasterImage;
        }

        set
        {
            _dmsNUXMasterImage = value;
            // Raised on every set so the NUX popup shows the avatar loaded by
            // LoadNUXFirstMasterImage.
            RaisePropertyChanged("DMSNUXMasterImage", DMSNUXMasterImage);
        }
    }

    public string DMSNUXPopupMessage
    {
        get
        {
            return _dmsNUXPopupMessage;
        }

        set
        {
            _dmsNUXPopupMessage = value;
            // Raised on every set; LoadNUXFirstMasterImage fills it with the first master's name.
            RaisePropertyChanged("DMSNUXPopupMessage", DMSNUXPopupMessage);
        }
    }

    public Color TowerCellTimerColor
    {
        // Falls back to white without color settings, like the other theme colors.
        get { return _colorSettings == null ? Color.white : _colorSettings.TowerCellTimerColor; }
    }

    /// <summary>
    /// Raised by the Tower setter after the field is assigned, so handlers that read back through
    /// this view see the new tower.
    /// </summary>
    public class NewTowerSetEvent : IDomainEvent
    {
        public TowerInfoModel Tower { get; set; }
    }

    /// <summary>
    /// Raised one frame after CoreographFocus finishes, so it follows any triggers that run raised.
    /// </summary>
    public class TowerViewReadyEvent : IDomainEvent
    {
        public TowerInfoModel Tower { get; set; }
    }
}
