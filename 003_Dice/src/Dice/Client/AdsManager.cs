/*
 * Decides when the game may show banner, interstitial, rewarded-video and offerwall ads, and
 * drives the Cymetec ad SDK to load and show them. Awake defines Leanplum variables, and the Start
 * coroutine waits for startup, login and config, wires SDK callbacks, starts loading, then
 * re-parses the settings every 120 seconds. Each setting comes from Leanplum when its variables
 * are loaded and the matching ConfigManager "UseWb…Controls" flag is off, and otherwise from
 * ConfigManager. Callers query the Should…/Is…Available members, then call Show…, and get the
 * result through one pending completion handler per ad kind. Console commands at the end override
 * caps, mute periods and banners for testing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client.Modules;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using LeanplumSDK;
using Opencoding.CommandHandlerSystem;
using Cymetec;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
  [RegisteredSingleton]
  public class AdsManager : MonoBehaviour
  {
    /// <summary>
    /// Retry backoff for rewarded-video loads, in seconds: the wait starts at 5 and doubles after
    /// each retry until it reaches 320.
    /// </summary>
    private const float INITIAL_AD_LOAD_INTERVAL         = 5.0f;
    private const float MAX_AD_LOAD_INTERVAL             = 320.0f;
    private const float AD_LOAD_INTERVAL_FAILURE_MULTIPLIER = 2.0f;
    /// <summary>
    /// Show requests for rewarded video that come within 4 seconds of the last accepted attempt are
    /// dropped.
    /// </summary>
    private const float _minShowAttemptIntervalSeconds   = 4.0f;
    /// <summary>
    /// Zone id passed to every LoadIncentivized and ShowIncentivized call.
    /// </summary>
    private const string IncentivizedZoneId              = "YOUR_INCENTIVIZED_ZONE_ID";

    /// <summary>
    /// Maximum rewarded videos for each context, where 0 means uncapped in
    /// IsIncentivizedAdAvailable. Start seeds every context with 3, and ParseVideoCaps replaces
    /// those values.
    /// </summary>
    private Dictionary<IncentivizedVideoContext, int> _videoCaps = new Dictionary<IncentivizedVideoContext, int>();
    /// <summary>
    /// Last per-context usage counts read from ConfigManager, kept so RefreshSettings can tell when
    /// the server value has changed.
    /// </summary>
    private Dictionary<IncentivizedVideoContext, int> _serverNumVideosUsed = new Dictionary<IncentivizedVideoContext, int>();
    /// <summary>
    /// Usage counts checked against the caps. ShowIncentivizedAd raises them on the client, and
    /// RefreshSettings resets them to the server counts whenever those change.
    /// </summary>
    private Dictionary<IncentivizedVideoContext, int> _localNumVideosUsed = new Dictionary<IncentivizedVideoContext, int>();

    /// <summary>
    /// Lower-case ad type names accepted by the "unmute" command and offered as its autocomplete
    /// list.
    /// </summary>
    private static readonly string[] _adMuteTypeNames = { "banner", "interstitial", "incentivized" };

    /// <summary>
    /// Set only by the "hidebanners" command. Once set, ParseAdsEnabled keeps banners disabled for
    /// the rest of the session.
    /// </summary>
    private bool _forceBannersOff;
    /// <summary>
    /// True from the SDK's rewarded-video loaded callback until ShowIncentivizedAd consumes that
    /// video. While false, LoadIncentivizedDeferred keeps retrying.
    /// </summary>
    private bool _isIncentivizedLoaded;
    private bool _isOfferwallLoaded;
    private bool _ignoreCaps;
    /// <summary>
    /// The three _disable…MutePeriod flags are set by the "unmute" command and skip the
    /// hours-since-first-login waits.
    /// </summary>
    private bool _disableInterstitialMutePeriod;
    private bool _disableBannerMutePeriod;
    private bool _disableIncentivizedMutePeriod;
    private bool _shouldShowInterstitialAds;
    private bool _shouldShowBannerAds;
    private bool _isBannerInitialized;
    private bool _isBannerShowing;
    private ConfigManager _configManager;
    /// <summary>
    /// Kept so UnregisterInventoryEventHandler can remove the inventory listener once NoAds is
    /// owned.
    /// </summary>
    private IDomainEventHandler<InventoryUpdatedEvent> _inventoryUpdateHandler;
    /// <summary>
    /// Rect last passed to the SDK banner layout, compared against new rects in LoadBanner.
    /// </summary>
    private Rect _currentBannerScreenRect;
    /// <summary>
    /// Running LoadIncentivizedDeferred coroutine, or null. The load-failed callback checks it so
    /// it does not start a second retry loop.
    /// </summary>
    private Coroutine _loadIncentivizedAdCoroutine;
    private bool _isVerbose;
    /// <summary>
    /// Set by the first ParseEverything. Exposed through IsConfigured.
    /// </summary>
    private bool _isConfigured;
    /// <summary>
    /// Flipped by the RootViewChangedEvent handler in Start when the application root view appears.
    /// </summary>
    private bool _isStartupCompleted;

    private Var<int> _bonusRollIncentivizedVideoCapVariable;
    private Var<int> _dmsResurrectionIncentivizedVideoCapVariable;
    private Var<int> _tournamentEntryIncentivizedVideoCapVariable;
    /// <summary>
    /// Maps each rewarded-video context to its Leanplum cap variable. Scratcher reuses the
    /// bonus-roll variable.
    /// </summary>
    private Dictionary<IncentivizedVideoContext, Var<int>> _videoCapVariables;

    private Var<int> _bannerAdsHoursMutedVariable;
    private Var<int> _firstLoginAdSkipHoursVariable;
    /// <summary>
    /// Leanplum mute-hour variable for each ad type. Only BANNER and INTERSTITIAL have entries, so
    /// ParseAdMuteHours parses only those two types.
    /// </summary>
    private Dictionary<AdType, Var<int>> _adMuteHoursVariables;
    /// <summary>
    /// Parsed mute hours for each ad type, read by GetNumHoursToMuteAds. A missing type reads as 0.
    /// </summary>
    private Dictionary<AdType, int> _adMuteHours = new Dictionary<AdType, int>();
    private Var<int> _incentivizedVideoMuteDaysVariable;

    /// <summary>
    /// For each interstitial context, the one-based turn numbers on which an interstitial may show,
    /// as read by ShouldShowInterstitialAd.
    /// </summary>
    private Dictionary<InterstitialAdContext, int[]> _turnsToShowInterstitialAds = new Dictionary<InterstitialAdContext, int[]>();
    /// <summary>
    /// Keys that ParseTurnsToShowInterstitialAds looks up in the TurnsToShowAds Leanplum
    /// dictionary. The table must have an entry for every InterstitialAdContext value, because the
    /// parse loop indexes it directly.
    /// </summary>
    private Dictionary<InterstitialAdContext, string> _turnsToShowInterstitialAdsVariableNames = new Dictionary<InterstitialAdContext, string>
    {
      { InterstitialAdContext.Dms, "DmsTurnsToShowAds" },
      { InterstitialAdContext.FastPlay, "FastPlayTurnsToShowAds" },
      { InterstitialAdContext.Pvp, "PvpTurnsToShowAds" },
      { InterstitialAdContext.RankedPlay, "RankedPlayTurnsToShowAds" },
      { InterstitialAdContext.Tournament, "TournamentTurnsToShowAds" },
      { InterstitialAdContext.LuckyDice, "LuckyDiceTurnsToShowAds" }
    };
    private Var<Dictionary<string, object>> _turnsToShowAdsVariable;

    /// <summary>
    /// Context of the rewarded video now showing. HandleIncentivizedReward uses it to choose which
    /// reward to redeem.
    /// </summary>
    private IncentivizedVideoContext _showingContext;
    /// <summary>
    /// One pending callback per ad kind. Each is invoked once and then cleared, and a new Show call
    /// replaces any pending one.
    /// </summary>
    private Action<bool> _currentIncentivizedCompletionHandler;
    private Action _currentOfferwallCompletionHandler;
    private Action _currentInterstitialCompletionHandler;
    /// <summary>
    /// Starts at MinValue so the first ShowIncentivizedAd call always passes the 4-second throttle.
    /// </summary>
    private DateTime _previousShowAttemptTime = DateTime.MinValue;
    /// <summary>
    /// Current rewarded-video retry delay. Shared by every run of LoadIncentivizedDeferred, so a
    /// restarted loop keeps the delay it had reached.
    /// </summary>
    private float adLoadInterval = INITIAL_AD_LOAD_INTERVAL;

    /// <summary>
    /// Defines every Leanplum variable with its fallback value in Awake, so the variables exist
    /// before Leanplum's variables finish loading.
    /// </summary>
    private void Awake()
    {
      // Load verbose setting from prefs
      _isVerbose = PlayerPrefs.GetInt("AdsManager.IsVerbose", 0) == 1;

      // Mute period Leanplum variables
      _bannerAdsHoursMutedVariable = Var.Define("BannerAdsHoursMuted", 1);
      // Although this variable is named for first-login skip hours, it is what the INTERSTITIAL
      // entry below reads. Its fallback of 0 means interstitials become eligible almost as soon as
      // a first login date exists.
      _firstLoginAdSkipHoursVariable = Var.Define("FirstLoginAdSkipHours", 0);
      _adMuteHoursVariables = new Dictionary<AdType, Var<int>>
      {
        { AdType.BANNER, _bannerAdsHoursMutedVariable },
        { AdType.INTERSTITIAL, _firstLoginAdSkipHoursVariable }
      };

      // Incentivized video Leanplum variables
      _bonusRollIncentivizedVideoCapVariable = Var.Define("BonusRollIncentivizedVideoCap", 1);
      // Each cap falls back to 1 video when Leanplum does not override it.
      _dmsResurrectionIncentivizedVideoCapVariable = Var.Define("DmsResurrectionIncentivizedVideoCap", 1);
      // The bonus-roll variable is also registered for Scratcher below, so both contexts share one
      // Leanplum cap.
      _tournamentEntryIncentivizedVideoCapVariable = Var.Define("TournamentEntryIncentivizedVideoCap", 1);
      _videoCapVariables = new Dictionary<IncentivizedVideoContext, Var<int>>
      {
        { IncentivizedVideoContext.BonusRoll, _bonusRollIncentivizedVideoCapVariable },
        { IncentivizedVideoContext.DmsResurrection, _dmsResurrectionIncentivizedVideoCapVariable },
        { IncentivizedVideoContext.TournamentEntry, _tournamentEntryIncentivizedVideoCapVariable },
        { IncentivizedVideoContext.Scratcher, _bonusRollIncentivizedVideoCapVariable }
      };

      // Interstitial Leanplum variables
      _turnsToShowAdsVariable = Var.Define("TurnsToShowAds", new Dictionary<string, object>
      {
        { "DmsTurnsToShowAds", "" },
        { "FastPlayTurnsToShowAds", "" },
        { "PvpTurnsToShowAds", "" },
        { "RankedPlayTurnsToShowAds", "" },
        { "TournamentTurnsToShowAds", "" }
      });

      // Incentivized Leanplum video variables
      _incentivizedVideoMuteDaysVariable = Var.Define("IncentivizedVideoMinDaysRequired", 7);
    }

    /// <summary>
    /// Each yield below is a gate. Later steps rely on the services, the first-login date, SDK init
    /// and ConfigManager settings that the earlier yields wait for.
    /// </summary>
    private IEnumerator Start()
    {
      // Registers this instance so other code can fetch it through CommonServiceFactory.
      CommonServiceFactory.Register(this);

      // IsFirstLoad starts true, which blocks banners through ShouldShowBannerAds until some
      // caller clears it.
      IsFirstLoad = true;
      foreach (IncentivizedVideoContext context in Enum.GetValues(typeof (IncentivizedVideoContext)))
      {
        // Default of 3 for every context applies until ParseVideoCaps runs.
        _videoCaps[context] = 3;
        _serverNumVideosUsed[context] = 0;
        _localNumVideosUsed[context] = 0;
      }

      // wait until we are into the application to let Leanplum load
      IDomainEventHandler<RootViewChangedEvent> rootViewChangedHandler = DomainEvents.RegisterDomainEventHandler<RootViewChangedEvent>(evt =>
      {
        if (evt.NewView is ApplicationRootViewModel)
        {
          _isStartupCompleted = true;
        }
      });

      yield return new WaitUntil(() => _isStartupCompleted);
      DomainEvents.UnregisterDomainEventHandler(rootViewChangedHandler);

      // wait until it's time to preload so we don't slow the team app splash/load
      AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();

      // Blocks until the backend services are initialized and the auth manager reports ready to
      // play.
      yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

      // Gives the user record up to 60 seconds to receive its first login date, which the
      // mute-period checks depend on.
      yield return StartCoroutine(LoginDateTimeout());
      yield return null; // We must wait a frame or two for Cymetec Platform to be initialized properly
      yield return null;

      //Must call init before subscribing to ad related events, otherwise we won't get ad starts/completions/etc events because the listeners haven't set up yet
      CymetecPlatform.Instance.AdsManager.Init();

      // Offerwall load failures are only logged, with no retry here. _isOfferwallLoaded stays as
      // it was.
      CymetecPlatform.Instance.AdsManager.OnOfferWallLoadFailed += (reason) =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: Offerwall has failed to load due to: " + reason); }
      };

      CymetecPlatform.Instance.AdsManager.OnOfferWallLoaded += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: Offerwall loaded"); }
        _isOfferwallLoaded = true;

        DomainEvents.Raise(new AdsAvailabilityChangedEvent());
      };

      // A shown offerwall is reloaded right away. Availability for ShowOfferwall returns only when
      // OnOfferWallLoaded sets the flag again.
      CymetecPlatform.Instance.AdsManager.OnOfferWallShown += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: Offerwall shown"); }
        // Load a new offerwall immediately after the offerwall is shown
        CymetecPlatform.Instance.AdsManager.LoadOfferWall();
      };

      // On a show failure the pending offerwall handler still runs, with no success flag, and a
      // reload is requested.
      CymetecPlatform.Instance.AdsManager.OnOfferWallShowFailed += (reason) =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: Offerwall show failed with error: " + reason); }
        if (_currentOfferwallCompletionHandler != null)
        {
          _currentOfferwallCompletionHandler();
          _currentOfferwallCompletionHandler = null;
        }
        CymetecPlatform.Instance.AdsManager.LoadOfferWall();
      };

      CymetecPlatform.Instance.AdsManager.OnOfferWallFinished += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: Offerwall finished"); }
        // After the offerwall closes, a localized thank-you alert is raised before the pending
        // completion handler runs.
        DomainEvents.Raise(new AlertEvent
        {
          Title = LocalizationManager.GetString("ThankYouOfferwallTitle", "Thanks!", "The title of the popup message after visiting the offer wall from the store"),
          Message = LocalizationManager.GetString("ThankYouOfferwallBody", "Thank you for checking out our special offers. If you completed one, it may take a day to process. Some special offers take longer.", "The body of the popup message after visiting the offer wall from the store")
        });

        if (_currentOfferwallCompletionHandler != null)
        {
          _currentOfferwallCompletionHandler();
          _currentOfferwallCompletionHandler = null;
        }
      };

      // The pending interstitial handler set by ShowInterstitial fires here. The sequence is that
      // OnInterstitialShown requests the next load, and the handler runs when that load succeeds
      // or fails.
      CymetecPlatform.Instance.AdsManager.OnInterstitialLoaded += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: An interstitial ad has been successfully loaded!"); }

        if (_currentInterstitialCompletionHandler != null)
        {
          _currentInterstitialCompletionHandler();
          _currentInterstitialCompletionHandler = null;
        }
      };

      // A failed load is treated like a finished interstitial. The handler runs and
      // InterstitialAdShowFinishedEvent is raised, so waiting UI is not left locked.
      CymetecPlatform.Instance.AdsManager.OnInterstitialLoadFailed += (reason) =>
      {
        Debug.LogWarning("AdsManager: An interstitial ad has failed to load due to: " + reason);

        if (_currentInterstitialCompletionHandler != null)
        {
          _currentInterstitialCompletionHandler();
          _currentInterstitialCompletionHandler = null;
        }

        // Raise an event to make the client think its done with the interstitial so it can unlock the UI
        DomainEvents.Raise(new InterstitialAdShowFinishedEvent());
      };

      CymetecPlatform.Instance.AdsManager.OnInterstitialShown += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: InterstitialShown"); }
        // Load a new Interstitial immediately after the one has shown, so new interstitials can continue to show instead of being ready to show only half the time 
        CymetecPlatform.Instance.AdsManager.LoadInterstitial();
      };

      CymetecPlatform.Instance.AdsManager.OnInterstitialFinished += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: Interstitial Finished"); }
        DomainEvents.Raise(new InterstitialAdShowFinishedEvent());
      };

      // A loaded video ends any retry loop and tells listeners that rewarded ads may now be
      // available.
      CymetecPlatform.Instance.AdsManager.OnIncentivizedLoaded += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: IncentivizedLoaded"); }
        _isIncentivizedLoaded = true;

        if (_loadIncentivizedAdCoroutine != null)
        {
          StopCoroutine(_loadIncentivizedAdCoroutine);
          _loadIncentivizedAdCoroutine = null;
        }

        DomainEvents.Raise(new AdsAvailabilityChangedEvent());
      };
      // Starts the backoff retry loop only if none is running. If a loop is already running, it
      // keeps its own schedule.
      CymetecPlatform.Instance.AdsManager.OnIncentivizedLoadFailed += (reason) =>
      {
        Debug.LogWarning("AdsManager: IncentivizedLoadFailed with error: " + reason);

        if (_loadIncentivizedAdCoroutine == null)
        {
          _loadIncentivizedAdCoroutine = StartCoroutine(LoadIncentivizedDeferred());
        }
      };

      // After a video shows, the next video is requested at once. _isIncentivizedLoaded stays
      // false until that request succeeds.
      CymetecPlatform.Instance.AdsManager.OnIncentivizedShown += () =>
      {
        if (_isVerbose) { Debug.Log("AdsManager: IncentivizedShown"); }
        // Load a new Incentivized immediately after the one has shown, so new incentivizeds can continue to show instead of being ready to show only half the time 
        CymetecPlatform.Instance.AdsManager.LoadIncentivized(IncentivizedZoneId);
      };

      CymetecPlatform.Instance.AdsManager.OnIncentivizedShowFailed += (reason) =>
      {
        Debug.LogWarning("AdsManager: IncentivizedShowFailed with error: " + reason);

        // Invalidate the callback, since the user didn't receive the reward
        if (_currentIncentivizedCompletionHandler != null)
        {
          // A failed show reports false to the caller. The video had already been counted in
          // _localNumVideosUsed by ShowIncentivizedAd.
          _currentIncentivizedCompletionHandler(false);
          _currentIncentivizedCompletionHandler = null;
        }
        // attempt to preload another incentivized, since this one got dismissed
        CymetecPlatform.Instance.AdsManager.LoadIncentivized(IncentivizedZoneId);
      };

      // Finishing a video is the only SDK path that grants the reward and reports true to the
      // caller.
      CymetecPlatform.Instance.AdsManager.OnIncentivizedFinished += HandleIncentivizedReward;

      // Kicks off the first rewarded-video load and the first offerwall load. Interstitials load
      // later, through ParseEverything.
      _loadIncentivizedAdCoroutine = StartCoroutine(LoadIncentivizedDeferred());
      CymetecPlatform.Instance.AdsManager.LoadOfferWall();

      _configManager = CommonServiceFactory.GetService<ConfigManager>();
      // Caps, mute hours and turn lists are read from ConfigManager, so nothing is parsed until
      // its settings have arrived.
      yield return new WaitWhile(() => !_configManager.HasSettings);

      // Wait until Leanplum has a chance to load variables, but don't wait too long if it takes longer!
      float startTime = Time.time;
      // Waits at most 30 seconds of game time for Leanplum. After that, any setting whose Leanplum
      // branch depends on AreVariablesLoaded falls back to ConfigManager.
      yield return new WaitWhile(() => !CymetecPlatform.Instance.experimentsService.AreVariablesLoaded && Time.time < startTime + 30);

      // Re-parses whenever Leanplum variables load later or the screen layout changes. Neither
      // handler is ever unregistered.
      CymetecPlatform.Instance.OnVariablesLoaded += () => { ParseEverything(); };
      DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => { ParseEverything(); });
      // The inventory handler is registered only after inventory exists, because ParseAdsEnabled
      // reads the NoAds quantity from it.
      yield return new WaitWhile(() => CommonServiceFactory.GetService<InventoryService>().Inventory == null);
      _inventoryUpdateHandler = DomainEvents.RegisterDomainEventHandler<InventoryUpdatedEvent>(evt => { ParseEverything(); });

      // Runs for the life of the component, re-parsing settings and syncing server video counts
      // every 120 seconds.
      while (true)
      {
        // this expires after the client is logged in for a few seconds as we need to make sure
        // the client has downloaded configs before we use the values!
        ParseEverything();
        RefreshSettings();
        yield return new WaitForSeconds(120);
      }
    }

    /// <summary>
    /// While no rewarded video is loaded, pausing stops the retry loop and resuming starts a fresh
    /// one. Once a video is loaded, pause and resume do nothing here.
    /// </summary>
    private void OnApplicationPause(bool isPaused)
    {
      if (!_isIncentivizedLoaded)
      {
        if (isPaused && _loadIncentivizedAdCoroutine != null)
          StopCoroutine(_loadIncentivizedAdCoroutine);
        else
          _loadIncentivizedAdCoroutine = StartCoroutine(LoadIncentivizedDeferred());
      }
    }

    /// <summary>
    /// Rebuilds every derived setting from current Leanplum or ConfigManager values. Mute hours
    /// must be parsed before ParseAdsEnabled, which compares against them. Each run ends by
    /// requesting an interstitial load when interstitials are enabled.
    /// </summary>
    private void ParseEverything()
    {
      ParseAdMuteHours();
      ParseVideoCaps();
      ParseTurnsToShowInterstitialAds();
      ParseAdsEnabled(AdType.INTERSTITIAL);
      ParseAdsEnabled(AdType.BANNER);
      _isConfigured = true;
      LoadInterstitial();
    }

    /// <summary>
    /// Sends the banner layout to the SDK only once. Later rect changes go through
    /// ReinitializeBanners.
    /// </summary>
    private void InitializeBanner(int x, int y, int width, int height)
    {
      if (!_isBannerInitialized)
      {
        CymetecPlatform.Instance.AdsManager.SetBannerLayout(x, y, width, height);
        _isBannerInitialized = true;
      }
    }

    /// <summary>
    /// Requests a rewarded video, then waits before the next attempt. Waits run 5, 10, 20, 40, 80,
    /// 160 and then 320 seconds from there on, because doubling stops once the delay reaches 320.
    /// The loop exits when the loaded callback sets _isIncentivizedLoaded, or that callback stops
    /// the coroutine directly.
    /// </summary>
    private IEnumerator LoadIncentivizedDeferred()
    {
      while (!_isIncentivizedLoaded)
      {
        CymetecPlatform.Instance.AdsManager.LoadIncentivized(IncentivizedZoneId);
        yield return new WaitForSeconds(adLoadInterval);
        if (adLoadInterval < MAX_AD_LOAD_INTERVAL)
        {
          adLoadInterval *= AD_LOAD_INTERVAL_FAILURE_MULTIPLIER;
        }
      }
      // This reset runs only when the loop exits on its own. It does not run when the coroutine is
      // stopped.
      adLoadInterval = INITIAL_AD_LOAD_INTERVAL;
    }

    public bool IsConfigured
    {
      get { return _isConfigured; }
    }

    public bool ShouldShowInterstitialAds
    {
      get { return _shouldShowInterstitialAds; }
      set { _shouldShowInterstitialAds = value; }
    }

    /// <summary>
    /// Banners also need IsFirstLoad to be false. The setter stores only the raw flag, so reading
    /// the property back can return false right after setting it true.
    /// </summary>
    public bool ShouldShowBannerAds
    {
      get { return _shouldShowBannerAds && !IsFirstLoad; }
      set { _shouldShowBannerAds = value; }
    }

    public bool IsOfferwallAvailable
    {
      get { return _isOfferwallLoaded; }
      set { _isOfferwallLoaded = value; }
    }

    public bool IsFirstLoad { get; set; }

    /// <summary>
    /// Shows the banner only if it is not already marked showing and banners are allowed.
    /// IsBannerShowing tracks what was requested, not what the SDK confirmed.
    /// </summary>
    public void ShowBanner()
    {
      if (!IsBannerShowing && ShouldShowBannerAds)
      {
        CymetecPlatform.Instance.AdsManager.ShowBanner();
        IsBannerShowing = true;
      }
    }

    public void HideBanner()
    {
      if (IsBannerShowing)
      {
        CymetecPlatform.Instance.AdsManager.HideBanner();
        IsBannerShowing = false;
      }
    }

    public bool IsBannerShowing
    {
      get { return _isBannerShowing; }
      set { _isBannerShowing = value; }
    }

    /// <summary>
    /// Polls the user's first login date once per second for up to 60 seconds. Start continues
    /// either way, and a missing date later makes ParseAdsEnabled skip setup.
    /// </summary>
    private IEnumerator LoginDateTimeout()
    {
      int secondsElapsed = 0;
      while (secondsElapsed < 60)
      {
        UserService userService = CommonServiceFactory.GetService<UserService>();

        if (userService.User.FirstLoginDate.HasValue)
          break;

        secondsElapsed++;
        yield return new WaitForSeconds(1);
      }
    }

    /// <summary>
    /// Enables one ad type. It requires more hours since first login (by approximate server time)
    /// than that type's mute hours, or an unmute override, and no NoAds item in the inventory.
    /// Example: banner mute of 1 hour and a first login 30 minutes ago gives 0.5 &gt; 1, which is
    /// false, so no banners.
    /// </summary>
    private void ParseAdsEnabled(AdType adType)
    {
      UserService userService = CommonServiceFactory.GetService<UserService>();
      InventoryService inventoryService = CommonServiceFactory.GetService<InventoryService>();
        
      DateTime? firstLoginDate = userService.User.FirstLoginDate;
      if (firstLoginDate.HasValue)
      {
        TimeSpan timeSinceFirstLogin = NetworkService.ApproximateServerTime - firstLoginDate.Value;
        double hoursSinceFirstLogin = timeSinceFirstLogin.TotalHours;
        bool hasNoAds = inventoryService.Inventory.GetQuantity("NoAds") > 0;
        if (adType == AdType.INTERSTITIAL)
        {
          ShouldShowInterstitialAds = (hoursSinceFirstLogin > GetNumHoursToMuteAds(adType) || _disableInterstitialMutePeriod) && !hasNoAds;
          if (_isVerbose) { Debug.Log("AdsManager: Parsed _shouldShowInterstitialAds = " + _shouldShowInterstitialAds); }
        }
        else if (adType == AdType.BANNER)
        {
          ShouldShowBannerAds = !_forceBannersOff && (hoursSinceFirstLogin > GetNumHoursToMuteAds(adType) || _disableBannerMutePeriod) && !hasNoAds;
          if (_isVerbose) { Debug.Log("AdsManager: Parsed _shouldShowBannerAds = " + _shouldShowBannerAds); }
        }

        // Owning NoAds makes later inventory updates irrelevant, so the inventory listener is
        // removed.
        if (hasNoAds)
        {
          StartCoroutine(UnregisterInventoryEventHandler());
        }

        // Raised whenever either type is enabled after this parse, which includes runs where
        // nothing changed.
        if (ShouldShowBannerAds || ShouldShowInterstitialAds) // an ad type wasn't previously eligible and now it is, tell our ads to reload
          DomainEvents.Raise(new AdsAvailabilityChangedEvent());
      }
      else
      {
        Debug.LogWarning("Failed to setup ads because firstLoginDate is missing");
      }
    }

    /// <summary>
    /// Forwards the rect to LoadBanner only while banners are allowed.
    /// </summary>
    public void SetBannerScreenRect(Rect rect)
    {
      if (ShouldShowBannerAds)
      {
        LoadBanner(rect);
      }
    }

    /// <summary>
    /// Waits one frame before removing the handler, because ParseEverything, and so this request,
    /// can be running inside that same handler.
    /// </summary>
    private IEnumerator UnregisterInventoryEventHandler()
    {
      yield return null;
      DomainEvents.UnregisterDomainEventHandler(_inventoryUpdateHandler);
    }

    /// <summary>
    /// Refreshes the cap for every context, overwriting the startup default of 3.
    /// </summary>
    private void ParseVideoCaps()
    {
      foreach (IncentivizedVideoContext context in Enum.GetValues(typeof (IncentivizedVideoContext)))
      {
        _videoCaps[context] = GetVideoCap(context);
      }
    }

    private void ParseAdMuteHours()
    {
      foreach (AdType adType in _adMuteHoursVariables.Keys)
      {
        _adMuteHours[adType] = SetupAdMuteHours(adType);
        if (_isVerbose) { Debug.Log("AdsManager: Ad mute hours for " + adType + " parsed = " + _adMuteHours[adType]); }
      }
    }

    /// <summary>
    /// Chooses mute hours for one ad type. The Leanplum value is used when variables are loaded and
    /// that type's Wb-controls flag is off, and the ConfigManager hours are used otherwise. Other
    /// types return 0.
    /// </summary>
    private int SetupAdMuteHours(AdType adType)
    {
      int muteHours = 0;
      if (CymetecPlatform.Instance.experimentsService.AreVariablesLoaded && (adType == AdType.BANNER && !_configManager.UseWbBannerControls))
      {
        muteHours = _adMuteHoursVariables[AdType.BANNER].Value;
        if (_isVerbose) { Debug.Log("AdsManager: Ad mute hours setup from Leanplum for " + adType + " = " + muteHours); }
      }
      else if (CymetecPlatform.Instance.experimentsService.AreVariablesLoaded && (adType == AdType.INTERSTITIAL && !_configManager.UseWbInterstitialControls))
      {
        muteHours = _adMuteHoursVariables[AdType.INTERSTITIAL].Value;
        if (_isVerbose) { Debug.Log("AdsManager: Ad mute hours setup from Leanplum for " + adType + " = " + muteHours); }
      }
      else
      {
        switch (adType)
        {
          case AdType.BANNER:
            muteHours = _configManager.NumHoursMutedForBannerAds;
            if (_isVerbose) { Debug.Log("AdsManager: Ad mute hours setup from TorneVik for " + adType + " = " + muteHours); }
            break;

          case AdType.INTERSTITIAL:
            muteHours = _configManager.NumHoursMutedForInterstitials;
            if (_isVerbose) { Debug.Log("AdsManager: Ad mute hours setup from TorneVik for " + adType + " = " + muteHours); }
            break;
        }
      }
      return muteHours;
    }

    /// <summary>
    /// Fills the per-context one-based turn lists, either from Leanplum's comma-separated strings
    /// or from ConfigManager arrays. A context with no value gets an empty list, so it never shows
    /// interstitials.
    /// </summary>
    private void ParseTurnsToShowInterstitialAds()
    {
      if (CymetecPlatform.Instance.experimentsService.AreVariablesLoaded && !_configManager.UseWbInterstitialControls)
      {
        Dictionary<string, object> turnsToShowAdsValue = _turnsToShowAdsVariable.Value;
        if (turnsToShowAdsValue != null)
        {
          foreach (InterstitialAdContext context in Enum.GetValues(typeof(InterstitialAdContext)))
          {
            object turnsString = null;
            turnsToShowAdsValue.TryGetValue(_turnsToShowInterstitialAdsVariableNames[context], out turnsString);
            try
            {
              // Example: "3, 7,12" splits and trims to {3, 7, 12}. If any piece fails int.Parse,
              // the catch below logs it and leaves this context's previous entry unchanged.
              _turnsToShowInterstitialAds[context] = turnsString == null ? new int[] { } : ((string)turnsString).Split(',').Select(n => int.Parse(n.Trim())).ToArray();
              if (_isVerbose)
              {
                string turnsLogString = "AdsManager: Parsed turns to show ads for " + context + " as ";
                foreach (int turnNumber in _turnsToShowInterstitialAds[context])
                {
                  turnsLogString += turnNumber + ",";
                }
                Debug.Log(turnsLogString);
              }
            }
            catch (Exception)
            {
              Debug.LogWarning("Failed to parse turns to show ads for context: [" + context + "], turnsString: [" + turnsString + "]");
            }
          }
        }
      }
      else
      {
        int[] turnsToShowAds;
        foreach (InterstitialAdContext context in Enum.GetValues(typeof(InterstitialAdContext)))
        {
          switch (context)
          {
            case InterstitialAdContext.Dms:
              turnsToShowAds = _configManager.TurnsToShowAdsForDms;
              break;
            case InterstitialAdContext.FastPlay:
              turnsToShowAds = _configManager.TurnsToShowAdsForFastPlay;
              break;
            case InterstitialAdContext.Pvp:
              turnsToShowAds = _configManager.TurnsToShowAdsForPvp;
              break;
            case InterstitialAdContext.RankedPlay:
              turnsToShowAds = _configManager.TurnsToShowAdsForRankedPlay;
              break;
            case InterstitialAdContext.Tournament:
              turnsToShowAds = _configManager.TurnsToShowAdsForTournament;
              break;
            case InterstitialAdContext.LuckyDice:
              turnsToShowAds = _configManager.TurnsToShowAdsForLuckyDice;
              break;
            default:
              turnsToShowAds = null;
              break;
          }
          // A null ConfigManager array becomes empty, so ShouldShowInterstitialAd never calls
          // Contains on null.
          _turnsToShowInterstitialAds[context] = turnsToShowAds ?? new int[] { };
        }
      }
    }
    /// <summary>
    /// Runs only when a server count for BonusRoll, DmsResurrection or TournamentEntry differs from
    /// the last one seen. Then it copies all three server counts over the local counts too,
    /// discarding local increments. Scratcher counts are never synced here.
    /// </summary>
    private void RefreshSettings()
    {
      if (_configManager.NumBonusRollVideosUsed != _serverNumVideosUsed[IncentivizedVideoContext.BonusRoll] ||
          _configManager.NumDmsResurrectionVideosUsed != _serverNumVideosUsed[IncentivizedVideoContext.DmsResurrection] ||
          _configManager.NumTournamentEntryVideosUsed != _serverNumVideosUsed[IncentivizedVideoContext.TournamentEntry])
      {
        _serverNumVideosUsed[IncentivizedVideoContext.BonusRoll] = _configManager.NumBonusRollVideosUsed;
        _serverNumVideosUsed[IncentivizedVideoContext.DmsResurrection] = _configManager.NumDmsResurrectionVideosUsed;
        _serverNumVideosUsed[IncentivizedVideoContext.TournamentEntry] = _configManager.NumTournamentEntryVideosUsed;

        _localNumVideosUsed[IncentivizedVideoContext.BonusRoll] = _configManager.NumBonusRollVideosUsed;
        _localNumVideosUsed[IncentivizedVideoContext.DmsResurrection] = _configManager.NumDmsResurrectionVideosUsed;
        _localNumVideosUsed[IncentivizedVideoContext.TournamentEntry] = _configManager.NumTournamentEntryVideosUsed;
      }
    }

    /// <summary>
    /// Cap for one context. The Leanplum variable is used when loaded and the incentivized Wb flag
    /// is off, and the ConfigManager maxima are used otherwise. On the ConfigManager path,
    /// Scratcher has no case and returns 0, which IsIncentivizedAdAvailable treats as uncapped.
    /// </summary>
    private int GetVideoCap(IncentivizedVideoContext context)
    {
      int maxVideos = 0;
      if (CymetecPlatform.Instance.experimentsService.AreVariablesLoaded && !_configManager.UseWbIncentivizedControls)
      {
        maxVideos = _videoCapVariables[context].Value;
      }
      else
      {
        if (context == IncentivizedVideoContext.BonusRoll)
        {
          maxVideos = _configManager.MaxBonusRollVideosUse;
        }
        else if (context == IncentivizedVideoContext.TournamentEntry)
        {
          maxVideos = _configManager.MaxTournamentEntryVideosUse;
        }
        else if (context == IncentivizedVideoContext.DmsResurrection)
        {
          maxVideos = _configManager.MaxDmsResurrectionVideosUse;
        }
      }
      return maxVideos;
    }

    /// <summary>
    /// Returns false until ConfigManager is set and the user has a first login date. After that,
    /// rewarded videos need at least the required number of whole days since first login, unless
    /// unmuted.
    /// </summary>
    private bool ShouldShowIncentivizedAds()
    {
      bool shouldShow = false;
      if (_configManager != null)
      {
        int minDaysRequired = 0;
        if (CymetecPlatform.Instance.experimentsService.AreVariablesLoaded && !_configManager.UseWbIncentivizedControls)
        {
          minDaysRequired = _incentivizedVideoMuteDaysVariable.Value;
        }
        else
        {
          minDaysRequired = _configManager.MinDaysShowIncentivizedAds;
        }
        UserService serv = CommonServiceFactory.GetService<UserService>();
        if (serv.User.FirstLoginDate.HasValue)
        {
          // User has logged in once before, we can safely test against the first login date
          TimeSpan daysSinceFirstLogin = NetworkService.ApproximateServerTime - serv.User.FirstLoginDate.Value;
          // TimeSpan.Days counts whole days only. With the Leanplum fallback of 7, a user at 6
          // days 23 hours gets 6, which is below 7, so nothing shows yet.
          if (daysSinceFirstLogin.Days >= minDaysRequired || _disableIncentivizedMutePeriod)
          {
            shouldShow = true;
          }
        }
      }
      return shouldShow;
    }

    /// <summary>
    /// A context is available when a video is loaded, the cap is ignored, zero or not yet reached,
    /// and the day requirement passes. Example: cap 3 with 2 used passes, and 3 used fails.
    /// </summary>
    public bool IsIncentivizedAdAvailable(IncentivizedVideoContext context)
    {
      return _isIncentivizedLoaded && (_ignoreCaps || _videoCaps[context] == 0 || _localNumVideosUsed[context] < _videoCaps[context]) && ShouldShowIncentivizedAds();
    }

    /// <summary>
    /// Throttled first. A call within 4 seconds of the last accepted attempt returns without
    /// touching state and never invokes onComplete.
    /// </summary>
    public void ShowIncentivizedAd(IncentivizedVideoContext context, Action<bool> onComplete = null)
    {
      if ((DateTime.Now - _previousShowAttemptTime).TotalSeconds >= _minShowAttemptIntervalSeconds)
      {
        _previousShowAttemptTime = DateTime.Now;
        if (IsIncentivizedAdAvailable(context))
        {
          _currentIncentivizedCompletionHandler = onComplete;
          _showingContext = context;
          // Marks the loaded video as consumed before showing, so availability drops at once and
          // listeners are told through the raised event.
          _isIncentivizedLoaded = false;
          DomainEvents.Raise(new AdsAvailabilityChangedEvent());

          CymetecPlatform.Instance.AdsManager.ShowIncentivized(IncentivizedZoneId);

          // The video is counted when the show starts, not when it finishes, so failed or
          // abandoned shows still use up cap.
          _localNumVideosUsed[context]++;
        }
        else
        {
          // An unavailable context reports false at once and clears any stale pending handler.
          _currentIncentivizedCompletionHandler = null;
          if (onComplete != null)
          {
            onComplete(false);
          }
        }
      }
    }

    /// <summary>
    /// Runs when a rewarded video finishes, and from the test harness. BonusRoll and Scratcher
    /// rewards are redeemed from the server, and other contexts only get their callback. Either
    /// way, the pending handler then gets true.
    /// </summary>
    private void HandleIncentivizedReward()
    {
      if (_showingContext == IncentivizedVideoContext.BonusRoll || _showingContext == IncentivizedVideoContext.Scratcher)
      {
        UnityEngine.Debug.Log("Handling incentivized reward");
        Action<Response<InventoryTransactionResponse>> completionHandler = (response) =>
          {
            // The server's response is trusted for the quantity. The popup and local inventory
            // change happen only if an adjustment matches the commodity key for the context.
            if (response.Error == null && response.Data != null && response.Data.Adjustments != null && response.Data.Adjustments.Adjustments != null)
            {
              // This reads _showingContext when the response arrives, not when the request was
              // queued.
              var commodityKey = _showingContext == IncentivizedVideoContext.BonusRoll ? "BonusRoll" : "UnknownScratcher";
              var bonusRollAdjustment = response.Data.Adjustments.Adjustments.FirstOrDefault(x => x.CommodityKey == commodityKey);
              if (bonusRollAdjustment != null)
              {
                VideoRewardPopupViewmodel.Show(bonusRollAdjustment.Quantity, commodityKey, 1);
                CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(commodityKey, bonusRollAdjustment.Quantity);
              }
            }
          };

        if (_showingContext == IncentivizedVideoContext.BonusRoll)
        {
          NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().RedeemIncentivizedVideoBonusRolls(completionHandler));
        }
        else
        {
          NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().RedeemIncentivizedVideoScratchers(completionHandler));
        }
      }

      if (_currentIncentivizedCompletionHandler != null)
      {
        _currentIncentivizedCompletionHandler(true);
        _currentIncentivizedCompletionHandler = null;
      }
    }

    /// <summary>
    /// Does nothing when no offerwall is loaded, and onComplete is then never called. Otherwise
    /// availability is cleared until the next OnOfferWallLoaded.
    /// </summary>
    public void ShowOfferwall(Action onComplete = null)
    {
      if (IsOfferwallAvailable)
      {
        _currentOfferwallCompletionHandler = onComplete;
        CymetecPlatform.Instance.AdsManager.ShowOfferWall();
        IsOfferwallAvailable = false;
        DomainEvents.Raise(new AdsAvailabilityChangedEvent());
        
      }
    }

    /// <summary>
    /// Does nothing while banners are disallowed. Once initialized, a rect that differs in any
    /// component beyond Mathf.Approximately's tolerance updates the SDK layout. Before the first
    /// initialization, the rect is stored and the layout set.
    /// </summary>
    public void LoadBanner(Rect screenRect)
    {
      if (ShouldShowBannerAds)
      {
        if (_isBannerInitialized)
        {
          // We need to reinitialize the banners if they are showing/loading
          // and the screen rectangle has changed
          if (!Mathf.Approximately(_currentBannerScreenRect.x, screenRect.x) ||
            !Mathf.Approximately(_currentBannerScreenRect.y, screenRect.y) ||
            !Mathf.Approximately(_currentBannerScreenRect.width, screenRect.width) ||
            !Mathf.Approximately(_currentBannerScreenRect.height, screenRect.height))
          {
            ReinitializeBanners(screenRect);
          }
        }

        if (!_isBannerInitialized)
        {
          _currentBannerScreenRect = screenRect;
          // Float rect values are cast to int, which truncates: an xMin of 10.7 gives 10.
          InitializeBanner((int)screenRect.xMin, (int)screenRect.yMin, (int)screenRect.width, (int)screenRect.height);
        }
      }
    }

    /// <summary>
    /// Always resends the layout to the SDK, bypassing InitializeBanner's one-time guard.
    /// </summary>
    private void ReinitializeBanners(Rect screenRect)
    {
      _currentBannerScreenRect = screenRect;
      CymetecPlatform.Instance.AdsManager.SetBannerLayout((int)screenRect.xMin, (int)screenRect.yMin, (int)screenRect.width, (int)screenRect.height);
    }

    /// <summary>
    /// Config turn numbers are one-based, so zeroIndexedTurnNumber 2 matches a configured 3. The
    /// verbose branch only logs, and the return line repeats the lookup.
    /// </summary>
    public bool ShouldShowInterstitialAd(InterstitialAdContext context, int zeroIndexedTurnNumber)
    {
      int[] turns = null;
      if (_isVerbose)
      {
        if (_turnsToShowInterstitialAds.TryGetValue(context, out turns))
        {
          Debug.Log("AdsManager: ShouldShowInterstitialAd for zeroIndexedTurnNumber = " + zeroIndexedTurnNumber + " = " + turns.Contains(zeroIndexedTurnNumber + 1));
        }
        else
        {
          Debug.LogWarning("AdsManager: No turns entry for context " + context + " so won't show any ads");
        }
      }

      return ShouldShowInterstitialAds && _turnsToShowInterstitialAds.TryGetValue(context, out turns) && turns.Contains(zeroIndexedTurnNumber + 1);
    }

    /// <summary>
    /// Requests an interstitial only while interstitials are enabled. Called at the end of every
    /// ParseEverything.
    /// </summary>
    private void LoadInterstitial()
    {
      if (_isVerbose) { Debug.Log("AdsManager: Request to LoadInterstitial"); }
      if (ShouldShowInterstitialAds)
      {
        CymetecPlatform.Instance.AdsManager.LoadInterstitial();
      }
    }

    /// <summary>
    /// Shows without checking that an interstitial is loaded. When the next load succeeds or fails,
    /// the stored handler runs through the SDK callbacks.
    /// </summary>
    public void ShowInterstitial(Action onComplete = null)
    {
      if (_isVerbose) { Debug.Log("AdsManager: Request to ShowInterstitial with _shouldShowInterstitialAds = " + _shouldShowInterstitialAds); }
      if (_shouldShowInterstitialAds)
      {
        _currentInterstitialCompletionHandler = onComplete;
        CymetecPlatform.Instance.AdsManager.ShowInterstitial();
        DomainEvents.Raise(new AdsAvailabilityChangedEvent());
      }
    }

    /// <summary>
    /// Checks flags in a fixed order, so a game matching several flags gets the first one: a ranked
    /// DMS game maps to Dms. Games with none of these flags count as Pvp.
    /// </summary>
    public InterstitialAdContext GetInterstitialAdContextFromGame(Game game)
    {
      if (game.IsDms) return InterstitialAdContext.Dms;
      if (game.IsRanked) return InterstitialAdContext.RankedPlay;
      if (game.IsTournament) return InterstitialAdContext.Tournament;
      if (game.IsFastPlay) return InterstitialAdContext.FastPlay;
      if (game.IsLuckyDice) return InterstitialAdContext.LuckyDice;
      return InterstitialAdContext.Pvp;
    }

    /// <summary>
    /// Returns the parsed mute hours for a type, or 0 when that type was never parsed, which is
    /// always the case for INCENTIVIZED.
    /// </summary>
    public int GetNumHoursToMuteAds(AdType adType)
    {
      int numHours = 0;
      _adMuteHours.TryGetValue(adType, out numHours);
      return numHours;
    }

    #region Test Harness

    /// <summary>
    /// Raises a confirm alert whose accept button runs HandleIncentivizedReward directly. Declining
    /// only closes the alert, because no failure handler is attached.
    /// </summary>
    private void SimulateWatchAndReward()
    {
      DomainEvents.Raise(new AlertEvent
      {
        Title = "VIDEO",
        Message = "Pretend this is an incentivized video since we're in the editor!",
        ActionLabel = "Simulate Reward",
        DeclineLabel = "Simulate Failure",
        OnAccept = () => { HandleIncentivizedReward(); },
        IsConfirm = true
      });
    }

    [CommandHandler(Name = "verbodeads", Description = "Toggle ads verbose logging")]
    public void SetAdsVerbose(bool verbose)
    {
      _isVerbose = verbose;
      PlayerPrefs.SetInt("AdsManager.IsVerbose", verbose ? 1 : 0);
    }

    [CommandHandler(Name = "adstestharness", Description = "Open the Ads Test Harness")]
    public void OpenAdsTestHarness()
    {
      // Loads the test harness scene and pushes its view model onto the root view stack once it is
      // ready.
      CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<AdsTestHarnessViewModel>(vm =>
      {
        CommonServiceFactory.GetService<RootViewStack>().Push(vm, false, true);
      });
    }

    [CommandHandler(Name = "videocaps", Description = "Show the current state of incentivized video caps")]
    public void ShowVideoCaps()
    {
      string message = string.Empty;
      foreach (IncentivizedVideoContext context in Enum.GetValues(typeof(IncentivizedVideoContext)))
      {
        message += string.Format("{0} Max:{1:n0} Watched:{2:n0}\n", context, _videoCaps[context], _localNumVideosUsed[context]);
      }
      DomainEvents.Raise(new AlertEvent
      {
        Title = "Video Caps",
        Message = message
      });
    }

    [CommandHandler(Name = "refreshvideocaps", Description = "Force refresh all server-driven values for video capping")]
    public void ForceRefreshCaps()
    {
      Debug.Log("Refreshing, please wait...");

      CommonServiceFactory.GetService<ConfigManager>().DownloadSettings(() =>
      {
        RefreshSettings();
        Debug.Log("Ad cap settings refreshed");
      });
    }

    [CommandHandler(Name = "hidebanners", Description = "Turn off all banner ads immediately")]
    public void HideAllBannersImmediate()
    {
      _forceBannersOff = true;
      ShouldShowBannerAds = false;
      HideBanner();
      DomainEvents.Raise(new BannerAdsAvailabilityChangedEvent());
    }

    [CommandHandler(Name = "ignorevideocaps", Description = "Don't enforce any video caps, regardless of Leanplum and server settings")]
    public void IgnoreCaps()
    {
      _ignoreCaps = true;
    }

    [CommandHandler(Name = "unmute", Description = "Disable mute period for specified ad type")]
    public void Unmute([Autocomplete(typeof(AdsManager), "UnmuteAutoComplete")] string adType)
    {
      if (Array.IndexOf(_adMuteTypeNames, adType) < 0)
      {
        Debug.Log("Invalid adType - ignoring");
        return;
      }
      AdType adTypeParsed = (AdType)Enum.Parse(typeof (AdType), adType, true);
      switch (adTypeParsed)
      {
        case AdType.BANNER:
          _disableBannerMutePeriod = true;
          Debug.Log("Disabled banner mute period");
          break;
        case AdType.INTERSTITIAL:
          _disableInterstitialMutePeriod = true;
          Debug.Log("Disabled interstitial mute period");
          break;
        case AdType.INCENTIVIZED:
          _disableIncentivizedMutePeriod = true;
          Debug.Log("Disabled incentivized mute period");
          break;
      }
      ParseEverything();
    }

    /// <summary>
    /// Autocomplete source named in Unmute's attribute. It returns the same array that Unmute
    /// validates against.
    /// </summary>
    public static IEnumerable<string> UnmuteAutoComplete()
    {
      return _adMuteTypeNames;
    }

    #endregion Test Harness
  }
}
