/*
 * Runs the app's root navigation. One page from RootScreens is active at a time. Nav buttons and
 * deep links change it through the Open* methods, which do nothing while onboarding disables that
 * entry or a slide transition is running. Assigning ActivePage sets the slide direction on the
 * child content view models, raises a navigation analytics event and notifies bindings. Domain
 * events and onboarding property changes make it re-raise banner-ad visibility, the nav-disabled
 * flags and the home badge count.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using RentaFen;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Client.Services;
using Dice.Client;
using TorneVik.Common;
using Dice.Client.Modules.UI;
using System;
using Dice.Client.Analytics;
using System.Linq;

public class ApplicationRootViewModel : ViewModel
{
	/// <summary>
	/// Card-type strings sent in analytics events. main_lobby is also the ScreenType of every
	/// navigation event and the fallback card type.
	/// </summary>
	private const string NavBarCardTypeMainLobby = "main_lobby";
	private const string NavBarCardTypeGoalsAchievements = "goals_achievements";
	private const string NavBarCardTypeGoalsGeneral = "goals_general";
	private const string NavBarCardTypeArenas = "arenas";
	private const string NavBarCardTypeBuddies = "friend_list";
	private const string NavBarCardTypeStore = "store";

	private RootScreens _activePage = RootScreens.MainLobby;
	private int _previousNumPvPYourTurnGames = 0;
	/// <summary>
	/// OnEnable uses one random index for both the clip played and the message from
	/// GetAppEnterMessage, so this list's length also bounds the message index.
	/// </summary>
	private List<string> _sounds = new List<string>() { "hey-there", "welcome-back", "missed-you" };

	/// <summary>
	/// Assigned from outside this class. Every use checks for null, so the bounce animation is
	/// optional.
	/// </summary>
	public Animator _homeButtonAnimator;
	/// <summary>
	/// Non-null while the bounce loop runs. OpenMainLobby checks it to avoid starting a second
	/// loop, and StopHomeAnimation resets it to null.
	/// </summary>
	private Coroutine _homeButtonCoroutine = null;

	private OnboardingManager _onboardingManager;
	private NorsavanMomentsManager _norsavanMomentsManager;
	/// <summary>
	/// True from the start of a slide until EndTransition fires segueTime seconds later. Every
	/// Open* method ignores requests during that time.
	/// </summary>
	private bool _isTransitioning;
	private List<ApplicationRootContentViewModel> _contentViewModels;

	/// <summary>
	/// Maps each screen to its position in _contentViewModels, which follows hierarchy order.
	/// Comparing two positions decides the slide direction.
	/// </summary>
	private Dictionary<RootScreens, int> _indexOrderForContentViewModels;

	public ApplicationRootViewModel ()
	{

	}

	private void RaiseNavAnalytics (RootScreens rootScreen)
	{
		DomainEvents.Raise<UXV5AnalyticsEvent>(new UXV5AnalyticsEvent() {
			ScreenType = NavBarCardTypeMainLobby,
			ModuleName = "navigation_bar",
			CardType = RootScreenToCardType(rootScreen),
			ActionButton = "nav_bar_button",
			ActionType = "click",
		});
	}

    /// <summary>
    /// Goals reports achievements or general according to the Goals tab, but only if GoalsViewModel
    /// is registered. Otherwise the break falls through to main_lobby, like any unlisted value.
    /// </summary>
    private string RootScreenToCardType(RootScreens rootScreen)
    {
        switch (rootScreen)
        {
            case RootScreens.MainLobby:
                return NavBarCardTypeMainLobby;
            case RootScreens.Goals:
				if(CommonServiceFactory.ServiceExists<GoalsViewModel>()) {
					GoalsViewModel.GoalTabs tab = CommonServiceFactory.GetService<GoalsViewModel>().ActiveTab;
					return tab == GoalsViewModel.GoalTabs.Achievements ? NavBarCardTypeGoalsAchievements : NavBarCardTypeGoalsGeneral;
				}
				break;
            case RootScreens.Arenas:
                return NavBarCardTypeArenas;
            case RootScreens.Buddies:
                return NavBarCardTypeBuddies;
            case RootScreens.Store:
				return NavBarCardTypeStore;
        }
		return NavBarCardTypeMainLobby;
	}

	/// <summary>
	/// Registers this instance with CommonServiceFactory so other code can look it up as a service.
	/// </summary>
	protected void OnLoaded() 
	{
		CommonServiceFactory.Register (this);			
	}

	protected override void Start () {
		base.Start ();
		// Runs before _contentViewModels exists. _activePage already holds MainLobby, so
		// PrepareTransitionForPage skips its work, while the analytics event is still raised.
		ActivePage = RootScreens.MainLobby;

		//make sure banner ads reloaded if they were just turned off
		DomainEvents.RegisterDomainEventHandler<AdsAvailabilityChangedEvent> ((AdsAvailabilityChangedEvent evt) => {
			RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
		});

		//make sure banner ads reloaded when the visibility is turned off from the attract mode or pause menu
		DomainEvents.RegisterDomainEventHandler<RootViewChangedEvent> ((RootViewChangedEvent evt) => {
			RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
		});

		DomainEvents.RegisterDomainEventHandler<GamesListUpdatedEvent> ((GamesListUpdatedEvent evt) => {
			// Counts that arrive while the main lobby shows are not stored. Example: stored 2, a
			// lobby event with 3 is ignored; later on Goals an event with 3 differs from 2, so 3
			// is stored and the badge updates.
			if (evt.NumPvPYourTurnGames != _previousNumPvPYourTurnGames && ActivePage != RootScreens.MainLobby) {
				_previousNumPvPYourTurnGames = evt.NumPvPYourTurnGames;
				RaisePropertyChanged ("HomeNotificationCount", HomeNotificationCount);
			}
		});
			
		DomainEvents.RegisterDomainEventHandler<BannerAdsAvailabilityChangedEvent> ((BannerAdsAvailabilityChangedEvent evt) => {
			RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
		});

		_onboardingManager = CommonServiceFactory.GetService<OnboardingManager> ();
		// Any onboarding change recomputes every nav-disabled flag. The home bounce also stops
		// when the step reaches SmartMatchStartNewGame.
		_onboardingManager.OnPropertyChanged += (propertyName) => {
			if(propertyName == OnboardingManager.OnboardingStartNextStep && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchStartNewGame) {
				StopHomeAnimation();
			}
			RaisePropertyChanged("IsGoalsNavDisabled", IsGoalsNavDisabled);
			RaisePropertyChanged("IsClashNavDisabled", IsClashNavDisabled);
			RaisePropertyChanged("IsBuddiesNavDisabled", IsBuddiesNavDisabled);
			RaisePropertyChanged("IsStoreNavDisabled", IsStoreNavDisabled);
			RaisePropertyChanged("IsHomeNavDisabled", IsHomeNavDisabled);
			RaisePropertyChanged("IsHeaderDisabled", IsHeaderDisabled);
		};

		//Deep Links
		DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent> ((DeepLinkRequestedEvent evt) => {

			// Only host "game" is handled, with a case-insensitive path match. Other links are
			// ignored. Links go through the Open* methods, so the same disabled and transition
			// checks apply.
			if(evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/arenas", StringComparison.OrdinalIgnoreCase))  {
				OpenArenas();
			} else if(evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/goals", StringComparison.OrdinalIgnoreCase))  {
				OpenGoals();
			} else if(evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/buddies", StringComparison.OrdinalIgnoreCase))  {
				OpenBuddies();
			} else if(evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/home", StringComparison.OrdinalIgnoreCase))  {
				OpenMainLobby();
			} 
				

		});


		//Force the first shown page
		RaisePropertyChanged("ActivePage", ActivePage);

		//The home button starts bouncing when you first enter game
		if (_homeButtonAnimator != null) {
			_homeButtonCoroutine = StartCoroutine(HomeButtonAnimation());
		}

		// The callback ignores its argument and fetches the service itself. Unity runs OnEnable
		// before Start, so the first enable finds this field null and skips the greeting.
		ServiceUtility.WaitForService<NorsavanMomentsManager>(mgr => _norsavanMomentsManager = CommonServiceFactory.GetService<NorsavanMomentsManager>());

		//get content view models for animation purposes
		_contentViewModels = transform.GetComponentsInChildren<ApplicationRootContentViewModel>(true).ToList();
		_indexOrderForContentViewModels = new Dictionary<RootScreens, int>();
		// If two children share a RootScreen, the later index wins and the map ends up smaller
		// than the list. That mismatch makes PrepareTransitionForPage skip every slide.
		for (int i = 0; i < _contentViewModels.NullSafeCount(); i++) {
			_indexOrderForContentViewModels[_contentViewModels[i].RootScreen] = i;
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		if(_norsavanMomentsManager != null) {
			// The greeting appears only when AppEnterCount is 0. On later enables, the first-load
			// banner refresh runs instead. The count rises on every enable once the manager is
			// known.
			if(_norsavanMomentsManager.AppEnterCount == 0) {
				// Integer Random.Range excludes its max, so idx is 0, 1 or 2 here.
				int idx = UnityEngine.Random.Range(0, _sounds.Count);
				// The popup dismisses itself 0.2 seconds after the chosen clip's duration.
				DomainEvents.Raise<MessagePopupEvent>(
					new MessagePopupEvent()
					{
						PopupMessage = NorsavanMomentsManager.GetAppEnterMessage(idx),
						AutoDismiss = true,
						DismissAfter = CommonServiceFactory.GetService<AudioManager>().GetClipDuration(_sounds[idx])+0.2f
					});
				CommonServiceFactory.GetService<AudioManager>().Play(_sounds[idx]);
			}
			else if(CommonServiceFactory.GetService<AdsManager>().IsFirstLoad) {
				CommonServiceFactory.GetService<AdsManager>().IsFirstLoad = false;
				RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
			}
			_norsavanMomentsManager.AppEnterCount++;
		}
	}

	//ACTIVE PAGE
	public RootScreens ActivePage 
	{
		get
		{
			return _activePage;
		}
		set 
		{
			// Must run before _activePage changes, because it reads the outgoing page from
			// ActivePage. Analytics are raised even when the same page is reselected.
			PrepareTransitionForPage(value);
			RaiseNavAnalytics (value);
			_activePage = value;
			RaisePropertyChanged ("ActivePage", ActivePage);
		}
	}

	private void PrepareTransitionForPage(RootScreens destination)
	{
		// Skips the slide when the page is unchanged or when list and map sizes differ.
		if (destination != ActivePage && _contentViewModels.NullSafeCount() == _indexOrderForContentViewModels.NullSafeCount()) {
			int index1 = _indexOrderForContentViewModels[ActivePage];
			int index2 = _indexOrderForContentViewModels[destination];
		
			// Both pages get the same edge. Outgoing index 3 and incoming 1 give LEFT; 1 to 3
			// gives RIGHT.
			TransitionEdge edge = index1 > index2 ? TransitionEdge.LEFT : TransitionEdge.RIGHT;
			_contentViewModels[index1].transform.GetComponent<SlideSegue>().edge = edge;
			_contentViewModels[index2].transform.GetComponent<SlideSegue>().edge = edge;

			_isTransitioning = true;
			// The outgoing page's segue time decides when EndTransition runs, which Invoke calls
			// by name.
			var segueTime = _contentViewModels[index1].transform.GetComponent<SlideSegue> ().segueTime;
			Invoke ("EndTransition", segueTime);
		}
	}

	/// <summary>
	/// Besides clearing the transition flag, refreshes banner ads on first load if OnEnable has not
	/// already done so.
	/// </summary>
	private void EndTransition()
	{
		_isTransitioning = false;
		if (CommonServiceFactory.GetService<AdsManager>().IsFirstLoad) {
			CommonServiceFactory.GetService<AdsManager>().IsFirstLoad = false;
			RaisePropertyChanged("ShowBannerAds", ShowBannerAds);
		}
	}
		

	public void OpenGoals()
	{
		if (!IsGoalsNavDisabled && !_isTransitioning) {
			ActivePage = RootScreens.Goals;
			StopHomeAnimation();
			RaiseTrigger("NavBarClickSFX");
		}
	}

	public void OpenArenas()
	{
		if (!IsClashNavDisabled && !_isTransitioning) {
			ActivePage = RootScreens.Arenas;
			StopHomeAnimation ();
			RaiseTrigger ("NavBarClickSFX");
		}
	}

	public void OpenMainLobby()
	{
		if (!IsHomeNavDisabled && !_isTransitioning) {
			ActivePage = RootScreens.MainLobby;
			// Sends 0 to bindings while _previousNumPvPYourTurnGames keeps its value.
			RaisePropertyChanged ("HomeNotificationCount", 0);
			// Restarts the bounce only if no loop is running and onboarding does not forbid it.
			if(isActiveAndEnabled && _homeButtonAnimator != null && _homeButtonCoroutine == null){
				if(_onboardingManager == null || !_onboardingManager.DisableHomeAnimation) {
					_homeButtonCoroutine = StartCoroutine(HomeButtonAnimation());
				}
			}
			RaiseTrigger ("NavBarClickSFX");
		}
	}

	//Run home button animation periodically
	private IEnumerator HomeButtonAnimation(){
		while(true) 
		{
			//wait 5sec
			yield return new WaitForSeconds (5);

			//run popup anim
			_homeButtonAnimator.Play ("Norsavan_homebutton_PopUp");
			yield return new WaitForSeconds (5);

			//run hide anim
			_homeButtonAnimator.Play ("Norsavan_homebutton_PopDown");
			yield return new WaitForSeconds (15);
		}
	}

	/// <summary>
	/// Plays PopDown first so the button is not left raised. Does nothing when no loop is running.
	/// </summary>
	private void StopHomeAnimation(){
		if(_homeButtonCoroutine != null){
			if (_homeButtonAnimator != null) {
				_homeButtonAnimator.Play ("Norsavan_homebutton_PopDown");
			}
			StopCoroutine (_homeButtonCoroutine);
			_homeButtonCoroutine = null;
		}
	}

	//alias function for the buddies open nav button, because buddies can be opened from sub views
	public void OpenBuddies() 
	{
		if (!IsBuddiesNavDisabled && !_isTransitioning) {
			// Marks the buddies view as opened from this class before switching pages.
			BuddiesViewModel buddies = gameObject.GetComponentInChildren<BuddiesViewModel> ();
			if (buddies != null) {
				buddies.InvokedFrom = typeof(ApplicationRootViewModel).Name;
			}
			ActivePage = RootScreens.Buddies;
			StopHomeAnimation();
			RaiseTrigger("NavBarClickSFX");
		}
	}

	//alias function for the store open nav button, because the store can be opened from sub views
	public void OpenStore()
	{
		if (!IsStoreNavDisabled && !_isTransitioning) {
			ActivePage = RootScreens.Store;
			StopHomeAnimation();
			RaiseTrigger("NavBarClickSFX");			
		}
	}

	/// <summary>
	/// This and the other disabled flags read false until Start has fetched the onboarding manager.
	/// </summary>
	public bool IsGoalsNavDisabled 
	{
		get {
			return _onboardingManager != null && _onboardingManager.IsGoalsNavDisabled;
		}
	}

	public bool IsClashNavDisabled
	{
		get {
			return _onboardingManager != null && _onboardingManager.IsClashNavDisabled;
		}
	}

	public bool IsBuddiesNavDisabled
	{
		get {
			return _onboardingManager != null && _onboardingManager.IsBuddiesNavDisabled;
		}
	}

	public bool IsStoreNavDisabled
	{
		get {
			return _onboardingManager != null && _onboardingManager.IsStoreNavDisabled;
		}
	}

	public bool IsHomeNavDisabled
	{
		get {
			return _onboardingManager != null && _onboardingManager.IsHomeNavDisabled;
		}
	}

	public bool IsHeaderDisabled
	{
		get {
			return _onboardingManager != null && _onboardingManager.IsHeaderDisabled;
		}
	}

	/// <summary>
	/// Arenas, buddies and store badges are fixed at 0.
	/// </summary>
	public int ArenasNotificationCount {
		get { return 0; }
	}

	public int BuddiesNotificationCount {
		get { return 0; }
	}

	public int StoreNotificationCount {
		get { return 0; }
	}

	/// <summary>
	/// The last PvP your-turn count stored while off the main lobby.
	/// </summary>
	public int HomeNotificationCount{
		get { return _previousNumPvPYourTurnGames; }
	}

	/// <summary>
	/// True only if the ads manager wants banners, the offerwall is not showing and this view is
	/// visible. A null storefront view counts as no offerwall.
	/// </summary>
	public bool ShowBannerAds {
		get {
			var statsOpen = CommonServiceFactory.GetService<Views>().MainStorefrontView != null
				&& CommonServiceFactory.GetService<Views>().MainStorefrontView.IsShowingOfferwall;

			var showAds = CommonServiceFactory.GetService<AdsManager>().ShouldShowBannerAds && !statsOpen && IsVisible;
			return showAds;
		}
	}

	/// <summary>
	/// Slide order comes from the child index map, not from these numeric values.
	/// </summary>
	public enum RootScreens
	{
		MainLobby = 0,
		Goals = 1,
		Arenas = 2,
		Buddies = 3,
		Store = 4,
	}
}
