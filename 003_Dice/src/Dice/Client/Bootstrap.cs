/*
 * Sets up the client when the Unity object carrying Bootstrap wakes. Awake reads inspector
 * settings and saved player preferences, then configures logging, the disk cache, localization and
 * the server address. It initializes the service layer, registers the network and random services,
 * and builds each exported type marked RegisteredSingleton whose feature gate passes as a
 * component on one "Singletons" game object. Exported types that were not built are kept in a set
 * and retried on each FeaturesUpdatedEvent, so feature versions must be set before
 * CreateSingletons and NativeMigrator.MigrateIfNeeded must come after it. Private CommandHandler
 * methods expose console commands, and DataTransferObjectShims copies several user, friend and
 * game records into PlayerDto.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Client.Services;
using UnityEngine;
using TorneVik.Common;
using Opencoding.CommandHandlerSystem;
using TorneVik.Services.Networking;
using ProtoBuf.Meta;
using RentaFen;
using Dice.Client.Modules.Networking;
using TorneVik.Dice.Common;
using System.Reflection;
using System.Linq;
using Dice.Client.Modules.Localization;

namespace Dice.Client
{
    public class Bootstrap : MonoBehaviour
    {
        /// <summary>
        /// Passed as the first argument of UnityDeviceInfo in BuildDeviceInfo.
        /// </summary>
        private const int gamesEnumForDice = 0;

        /// <summary>
        /// Inspector default only: Awake replaces it with the saved "ServerOverride" preference
        /// whenever that key exists.
        /// </summary>
        [SerializeField]
        private ServerConfig _serverConfig;

        /// <summary>
        /// Language.Auto has no entry in languages, so it hands a null code to
        /// LocalizationManager.Initialize.
        /// </summary>
        [SerializeField]
        private Language _language;

        [SerializeField]
        private bool _preferBots = false;

        /// <summary>
        /// Besides IsRunningTests, this gives the disk cache a fresh random suffix on every run and
        /// raises the float passed to TorneVikServices.Initialize from 20 to 180.
        /// </summary>
        [SerializeField]
        private bool _unitTests = false;
        
        [SerializeField]
        private bool _monitorHttpRequests = false;

        /// <summary>
        /// Read only when _monitorHttpRequests is set, and then passed to
        /// SimpleHttpMonitor.Install.
        /// </summary>
        [SerializeField]
        private bool _writeHttpMonitorToLogFile = false;
       
        [SerializeField]
        private LogLevel _logLevel = LogLevel.Info;

        /// <summary>
        /// Static so that IsRunningTests can be read without a Bootstrap reference; it stays false
        /// until Awake copies _unitTests into it.
        /// </summary>
        private static bool _isRunningTests;

        /// <summary>
        /// Lower-case names accepted by the log command and offered as its autocomplete; each must
        /// match a LogLevel name once its first letter is capitalised, or Enum.Parse in SetLogLevel
        /// throws.
        /// </summary>
        private static readonly string[] _logLevelNames = new[] { "trace", "debug", "info", "warn", "error", "fatal" };

        /// <summary>
        /// Minimum client version for each feature key. Awake hands this table to FeatureService
        /// before CreateSingletons, so feature gates can be checked against it.
        /// </summary>
        public static readonly Dictionary<string, ClientVersion> CachedClientFeatureVersions = new Dictionary<string, ClientVersion>
        {
            { ClientFeatures.NativeParity, new ClientVersion(4, 22, 0) },
            { ClientFeatures.Presence, new ClientVersion(4, 24, 0) },
            { "RecurringChallenges", new ClientVersion(4, 25, 0) },
            { "DiceUXV5", new ClientVersion(5, 0) },
            { "PvPWagering", new ClientVersion(4, 26, 0) }
        };

        /// <summary>
        /// Runs before any Bootstrap member is used, so the Unity logger factory is in place before
        /// Awake changes log levels.
        /// </summary>
        static Bootstrap()
        {
            LogManager.Instance.Factory = new UnityLoggerFactory();
        }

        public enum ServerConfig
        {
            Preview,
            PreviewNoSsl,
            LocalDevServer,
            Production,
            Staging,
            Auto
        }

        public enum Language
        {
            English,
            French,
            German,
            Italian,
            Spanish,
            Auto
        }

        public static bool IsRunningTests
        {
            get
            {
                return _isRunningTests;
            }
        }

        private HashSet<Type> _skippedFeatureGatedSingletonTypes = new HashSet<Type>();

        /// <summary>
        /// The order of steps matters: services must be initialized before the Cymetec app-open
        /// call, and feature versions must be set before singletons are created and migration runs.
        /// </summary>
        private void Awake()
        {
            _isRunningTests = this._unitTests;
            this.DisableMultitouch();

            Application.stackTraceLogType = StackTraceLogType.None;

            MonoCertificatePolicyManager.Init();

            // Build agents always log at Info, whatever the inspector says.
            if (AppConfig.IsRunningOnBuildAgent)
            {
                LogManager.Instance.LogLevel = LogLevel.Info;
            }
            else
            {
                LogManager.Instance.LogLevel = this._logLevel;
            }

            var buildType = BuildType.Release;
            AppConfig.PreferBots = this._preferBots;
            var bundle = "diceellen";

            // A new GUID formatted with "N" gives 32 hex digits with no hyphens, so each test run
            // gets its own cache. Normal runs share the fixed suffix.
            if (this._unitTests)
            {
                var guid = Guid.NewGuid();
                DiskBasedCache.CacheVersionSuffix = guid.ToString("N");
            }
            else
            {
                DiskBasedCache.CacheVersionSuffix = "v4";
            }

            AppConfig.IsUnitTest = this._unitTests;

            // Migration may return null. Only a guest user switches authentication to guest login,
            // and the same value, null or not, is passed on to TorneVikServices.Initialize.
            DeviceUserDto migratedCurrentUser = NativeMigrator.MigrateAccountIfNeeded();

            if (migratedCurrentUser != null && migratedCurrentUser.IsGuest)
            {
                AuthenticationManager.SetGuestLogin(true);
            }

            if (NativeMigrator.MigratedFacebookAccessToken != null)
            {
                FacebookManager.SetMigratedFacebookToken(NativeMigrator.MigratedFacebookAccessToken);
            }

            // Registered before Initialize is called, so the handler is already in place if
            // Initialize raises the event.
            DomainEvents.RegisterDomainEventHandler(
                (TorneVikServicesInitializedEvent evt) =>
                {
                    AppConfig.IsTorneVikServicesInitialized = true;
                });

            // Loads the protobuf TypeModel by assembly and type name through reflection. A null
            // result is only logged, and the null model is still passed to Initialize.
            var typeModel = (TypeModel)System.Activator.CreateInstance("Dice.Client.Serializers", "Dice.Client.Serializers").Unwrap();
            if (typeModel == null)
            {
                Debug.LogError("Failed to load Dice.Client.Local.Serializers.dll - you should generate it with the Tools menu and rebuild - if this is a device build, then ensure it is being included in the build (e.g. check link.xml)");
            }
            // TryGetValue leaves language null for Auto, which has no entry in the table.
            string language = null;
            languages.TryGetValue(this._language, out language);
            LocalizationManager.Initialize(language);

            // A saved "ServerOverride" int wins over the inspector value. Because the enum is
            // stored as its integer, reordering ServerConfig members would change which server a
            // saved override selects.
            this._serverConfig = (ServerConfig)PlayerPrefs.GetInt("ServerOverride", (int)this._serverConfig);
            AppConfig.CurrentServiceConfig = this._serverConfig;
            string apiUrl = null;
            // Auto uses the production address and records Production as the current config, so
            // the preview check below and the Start log both see Production.
            if (this._serverConfig == ServerConfig.Auto)
            {
                apiUrl = "https://api.game.example";

                AppConfig.CurrentServiceConfig = ServerConfig.Production;
            }
            else
            {
                // Each ServerConfig member other than Auto has an entry in apiUrls, so this lookup
                // finds a value for every member of the current enum.
                apiUrl = apiUrls[this._serverConfig];
            }

            // Only the two preview configs override the experiment-service settings.
            if (AppConfig.CurrentServiceConfig == ServerConfig.Preview || AppConfig.CurrentServiceConfig == ServerConfig.PreviewNoSsl)
            {
                Cymetec.ExperimentService.OverrideLeanplumSettings(new Cymetec.LeanplumSettings()
                {
                    AppId = "YOUR_LEANPLUM_APP_ID",
                    DevKey = "YOUR_LEANPLUM_DEV_KEY",
                    ProdKey = "YOUR_LEANPLUM_PROD_KEY"
                });
            }

            var device = DeviceQualityManager.IsCrippledDevice ? 1 : 2;

            // The IsPusherEnabled flag is set when the app version is at least 4.24; for example
            // 4.23.0 gives false, and 4.24 or 5.0 gives true.
            var myVersionsApplicationVersion = new ClientVersion(UnityDeviceInfo.GetAppVersion(false));
            var versionThatSupportsPusher = new ClientVersion(4, 24);
            TorneVikServices.IsPusherEnabled = myVersionsApplicationVersion >= versionThatSupportsPusher;

            // Device info is passed as a lambda, so BuildDeviceInfo runs only when the services
            // invoke it and reads the language override current at that time.
            TorneVikServices.Initialize(
                () => { return BuildDeviceInfo(bundle, buildType); },
                apiUrl,
                typeModel,
                this,
                null,
                this._unitTests ? 180f : 20f,
                migratedCurrentUser,
                device);

            NetworkService.MaxSizeToCheckSignature = 5000;
            NetworkService.OfflineIsError = false;
            NetworkService.DisableResponseSignatures = false;
            // Expects a BackgroundWork component on the same game object, because Unity's
            // GetComponent returns null when none is attached.
            CommonServiceFactory.Register(this.GetComponent<BackgroundWork>());

            // One instance is registered under both the base and the derived type, so either
            // lookup returns the same factory.
            var diceNetworkRequestFactory = new DiceNetworkRequestFactory();
            CommonServiceFactory.Register<NetworkRequestFactory>(diceNetworkRequestFactory);
            CommonServiceFactory.Register<DiceNetworkRequestFactory>(diceNetworkRequestFactory);
            // Scans this assembly for domain event handlers.
            DomainEvents.RegisterDomainEventHandlers(new[] { base.GetType().Assembly });

            // Must run before CreateSingletons, because ShouldInstantiateSingleton asks
            // FeatureService.HasFeature for each gate.
            Singleton<FeatureService>.Instance.SetFeatureVersions(Bootstrap.CachedClientFeatureVersions);

            CreateSingletons();

            // must do after TorneVik is initialized for Cymetec to know about our bundle ids
            Cymetec.CymetecPlatform.Instance.TrackAppOpen();

            // NativeMigrator.MigrateIfNeeded relies on certain Singletons being HasFeature gated, so
            // it must come after CreateSingletons
            NativeMigrator.MigrateIfNeeded();

            // Registers the CommandHandler methods of this component, such as log and setversion.
            CommandHandlers.RegisterCommandHandlers(this);

            if (this._monitorHttpRequests)
            {
                SimpleHttpMonitor.Install(this._writeHttpMonitorToLogFile);
            }

            // Runs as a coroutine owned by this component, so it stops if this game object is
            // destroyed or deactivated.
            StartCoroutine(GoogleLeaderboardService.Init());

            Cymetec.CymetecPlatform.Instance.SetNotificationsSoundEnabled(AppConfig.IsNotificationSoundEnabled);
        }

        private DeviceInfo BuildDeviceInfo(string bundle, BuildType buildType)
        {
            // When a language override is set, it replaces the language reported by the device
            // info.
            var deviceInfo = new UnityDeviceInfo(gamesEnumForDice, bundle, buildType);
            if (!string.IsNullOrEmpty(LocalizationManager.OverrideLanguage))
            {
                deviceInfo.OverrideLanguage(LocalizationManager.OverrideLanguage);
            }

            return deviceInfo;
        }

        private void Start()
        {
            Debug.Log("Running against service [" + AppConfig.CurrentServiceConfig + "]");
        }

        /// <summary>
        /// Returns true only for types carrying RegisteredSingleton whose featureGate is empty or
        /// currently enabled. Types without the attribute always give false, and only the first
        /// attribute found is read.
        /// </summary>
        private bool ShouldInstantiateSingleton(Type candidate)
        {
            bool shouldInstantiate = false;

            var attributes = candidate.GetCustomAttributes(typeof(RegisteredSingleton), false);
            if (attributes != null && attributes.Length > 0)
            {
                string featureGate = (attributes[0] as RegisteredSingleton).featureGate;

                if (string.IsNullOrEmpty(featureGate) || Singleton<FeatureService>.Instance.HasFeature(featureGate))
                {
                    shouldInstantiate = true;
                }
            }

            return shouldInstantiate;
        }

        /// <summary>
        /// Builds all singletons that pass their gates now, and subscribes to feature updates so
        /// that gated ones can be added later to the same game object.
        /// </summary>
        private void CreateSingletons()
        {
            var singletonsToInstantiate = new List<Type>();

            // Every exported type is checked, so types without the attribute also land in the
            // skipped set and are rechecked on each feature update.
            var exportedTypes = base.GetType().Assembly.GetExportedTypes();
            foreach (var singletonType in exportedTypes)
            {
                if (ShouldInstantiateSingleton(singletonType))
                {
                    singletonsToInstantiate.Add(singletonType);
                }
                else
                {
                    _skippedFeatureGatedSingletonTypes.Add(singletonType);
                }
            }

            // The GameObject constructor adds all chosen types as components in one step, so every
            // singleton lives on this single object.
            var singletonsGo = new GameObject("Singletons", singletonsToInstantiate.ToArray());
            foreach (var singleton in singletonsGo.GetComponents<MonoBehaviour>())
            {
                // View models are left out of command handler registration; every other component
                // is scanned for handlers.
                if (singleton is RentaFen.ViewModel == false)
                {
                    CommandHandlers.RegisterCommandHandlers(singleton);
                }
            }

            CommonServiceFactory.Register<IRandom>(new UnityRandomImpl());

            // On each features update, skipped types are tested again. The loop iterates over a
            // copy, so removing entries from _skippedFeatureGatedSingletonTypes does not break the
            // enumeration.
            DomainEvents.RegisterDomainEventHandler(
                (FeaturesUpdatedEvent evt) =>
                {
                    foreach (Type candidate in new HashSet<Type>(_skippedFeatureGatedSingletonTypes))
                    {
                        if (ShouldInstantiateSingleton(candidate))
                        {
                            // The cast yields null if the added component is not a MonoBehaviour,
                            // and command registration is then skipped.
                            var monoBehaviour = singletonsGo.AddComponent(candidate) as MonoBehaviour;
                            if (monoBehaviour != null && monoBehaviour is RentaFen.ViewModel == false)
                            {
                                CommandHandlers.RegisterCommandHandlers(monoBehaviour);
                            }
                            // Removed once added, so a later features update cannot add the same
                            // component twice.
                            _skippedFeatureGatedSingletonTypes.Remove(candidate);
                        }
                    }
                });
        }

        #region Command Handlers

        /// <summary>
        /// Keys used in CachedClientFeatureVersions; the other keys there are written as literal
        /// strings.
        /// </summary>
        public static class ClientFeatures
        {
            public const string NativeParity = "nativeparity";
            public const string Presence = "presence";
        }

        /// <summary>
        /// vSyncCount is set to 0 because Unity ignores targetFrameRate while vSync is on.
        /// </summary>
        [CommandHandler(Name = "targetframerate", Description = "Set the target frames per second")]
        private void SetTargetFps(int fps)
        {
            Application.targetFrameRate = fps;
            QualitySettings.vSyncCount = 0;
        }

        [CommandHandler(Name = "log", Description = "Change the log level")]
        private void SetLogLevel([Autocomplete(typeof(Bootstrap), "LogLevelAutocomplete")] string newLevel)
        {
            // IndexOf is case-sensitive, so "Info" or "WARN" is rejected just like an unknown
            // name.
            if (Array.IndexOf(_logLevelNames, newLevel) < 0)
            {
                Debug.Log("Invalid log level - ignoring");
            }
            else
            {
                // first letter of enums in Unity are capitals, so transform the string here
                newLevel = (string.Empty + newLevel[0]).ToUpper() + newLevel.Substring(1);
                // For example, "warn" becomes "Warn", which Enum.Parse maps to LogLevel.Warn.
                LogManager.Instance.LogLevel = (LogLevel)Enum.Parse(typeof(LogLevel), newLevel);
                Debug.Log("Logging now set to " + LogManager.Instance.LogLevel);
            }
        }

        /// <summary>
        /// Named by string in the Autocomplete attribute on SetLogLevel, so renaming it breaks
        /// autocomplete without a compile error.
        /// </summary>
        public static IEnumerable<string> LogLevelAutocomplete()
        {
            return _logLevelNames;
        }

        [CommandHandler(Name = "setversion", Description = "Change the version")]
        private void SetVersion([Autocomplete(typeof(Bootstrap), "Versions")] string newVersion)
        {
            // An invalid version only logs an error. A valid one is saved under "Version.Override"
            // before FeatureService switches to it.
            if (Singleton<FeatureService>.Instance.IsValidVersion(newVersion))
            {
                Debug.Log("Setting new version to " + newVersion);
                this.PersistVersionOverride(newVersion);
                Singleton<FeatureService>.Instance.SetVersion(newVersion);
            }
            else
            {
                Debug.LogError("Invalid Version " + newVersion);
            }
        }

        [CommandHandler(Name = "resetversion", Description = "Reset the version")]
        private void ResetVersion()
        {
            // Deletes the saved override first, then reverts FeatureService to
            // AppConfig.AppVersion.
            Debug.Log("Resetting version to " + AppConfig.AppVersion);
            this.RemovePersistedVersionOverride();
            Singleton<FeatureService>.Instance.SetVersion(AppConfig.AppVersion);
        }

        public static IEnumerable<string> Versions()
        {
            return Singleton<FeatureService>.Instance.Versions();
        }
        /// <summary>
        /// Uses the same "Version.Override" key that RemovePersistedVersionOverride deletes.
        /// </summary>
        private void PersistVersionOverride(string version)
        {
            PlayerPrefs.SetString("Version.Override", version);
        }

        private void RemovePersistedVersionOverride()
        {
            PlayerPrefs.DeleteKey("Version.Override");
        }

        /// <summary>
        /// Also called directly at the start of Awake, so multitouch is off from startup.
        /// </summary>
        [CommandHandler(Name = "disablemultitouch", Description = "Disable multi-touch")]
        private void DisableMultitouch()
        {
            Input.multiTouchEnabled = false;
        }

        #endregion

        /// <summary>
        /// Has no Auto entry, because Awake handles Auto before it looks anything up here.
        /// </summary>
        private static readonly Dictionary<ServerConfig, string> apiUrls = new Dictionary<ServerConfig, string>()
            {
                { ServerConfig.PreviewNoSsl, "http://preview-api.game.example" },
                { ServerConfig.Preview, "https://preview-api.game.example" },
                { ServerConfig.Production, "https://api.game.example" },
                { ServerConfig.LocalDevServer, "http://localdev-api.game.example" },
                { ServerConfig.Staging, "http://stage-api.game.example" },
            };

        /// <summary>
        /// Two-letter language codes passed to LocalizationManager.Initialize; Auto is left out on
        /// purpose of the lookup, giving null.
        /// </summary>
        private static readonly Dictionary<Language, string> languages = new Dictionary<Language, string>()
            {
                { Language.English, "en" },
                { Language.French, "fr" },
                { Language.German, "de" },
                { Language.Italian, "it" },
                { Language.Spanish, "es" }
            };
    }
}

// "weak" mappings to reduce coupling - this pattern also works in terms of a domain intents architecture
public static class DataTransferObjectShims
{
    /// <summary>
    /// A missing UserPicture gives null picture URLs. A null userInfo itself still throws when Name
    /// is read.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto UserInfoToPlayerDto(this TorneVik.Common.UserInfo userInfo)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            Name = userInfo.Name,
            DisplayName = userInfo.DisplayName,
            UserId = userInfo.UserId,
            Level = userInfo.StarLevel,
            EquippedVanityItems = userInfo.EquippedVanityItems,
            PictureUrlSmall = userInfo.UserPicture == null ? null : userInfo.UserPicture.Small,
            PictureUrlMedium = userInfo.UserPicture == null ? null : userInfo.UserPicture.Medium,
            PictureUrlLarge = userInfo.UserPicture == null ? null : userInfo.UserPicture.Large,
        };
    }

    /// <summary>
    /// The opponent's level and vanity items come from Player1 when its UserId equals
    /// OpponentUserId, and from Player2 otherwise. The large picture URL is taken from the medium
    /// one.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto GameInfoOpponentToPlayerDto(this TorneVik.Dice.Common.GameInfoDto gameData)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            DisplayName = gameData.OpponentDisplayName,
            PictureUrlSmall = gameData.OpponentPictureUrlSmall,
            PictureUrlMedium = gameData.OpponentPictureUrlMedium,
            PictureUrlLarge = gameData.OpponentPictureUrlMedium,
            UserId = gameData.OpponentUserId,
            Name = gameData.OpponentName,
            Level = (gameData.OpponentUserId == gameData.Player1.UserId) ? gameData.Player1.Level : gameData.Player2.Level,
            EquippedVanityItems = (gameData.OpponentUserId == gameData.Player1.UserId) ? gameData.Player1.EquippedVanityItems : gameData.Player2.EquippedVanityItems
        };
    }

    /// <summary>
    /// Level and vanity items are not set, so they keep PlayerDto's defaults.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto DeviceUserInfoToPlayerDto(this TorneVik.Common.DeviceUserDto deviceUser)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            Name = deviceUser.Name,
            DisplayName = deviceUser.DisplayName,
            UserId = deviceUser.Id,
            PictureUrlSmall = deviceUser.UserPicture == null ? null : deviceUser.UserPicture.Small,
            PictureUrlMedium = deviceUser.UserPicture == null ? null : deviceUser.UserPicture.Medium,
            PictureUrlLarge = deviceUser.UserPicture == null ? null : deviceUser.UserPicture.Large
        };
    }

    /// <summary>
    /// Not an extension method, so it must be called as
    /// DataTransferObjectShims.SuggestedUserToPlayerDto. The large picture reuses the medium URL.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto SuggestedUserToPlayerDto(TorneVik.Dice.Common.SuggestedUser suggestedUser)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            Name = suggestedUser.Name,
            DisplayName = suggestedUser.DisplayName,
            UserId = suggestedUser.Id,
            PictureUrlSmall = suggestedUser.PictureSmall,
            PictureUrlMedium = suggestedUser.PictureMedium,
            PictureUrlLarge = suggestedUser.PictureMedium,
            Level = suggestedUser.StarLevel,
            EquippedVanityItems = suggestedUser.EquippedVanityItems,
        };
    }

    /// <summary>
    /// A missing UserId becomes 0 and a missing Level becomes -1. All three picture sizes use the
    /// large URL.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto FriendDtoToPlayerDto(TorneVik.Common.FriendDto friend)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            Name = friend.Name,
            DisplayName = friend.DisplayName,
            UserId = friend.UserId.HasValue ? friend.UserId.Value : 0,
            PictureUrlSmall = friend.PictureUrlLarge,
            PictureUrlMedium = friend.PictureUrlLarge,
            PictureUrlLarge = friend.PictureUrlLarge,
            Level = friend.Level.HasValue ? friend.Level.Value : -1,
            EquippedVanityItems = friend.EquippedVanityItems
        };
    }

    /// <summary>
    /// Invitees have no user id, so UserId is 0 and only the name and a single picture URL are
    /// filled in.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto InvitableFriendDtoToPlayerDto(TorneVik.Common.InvitableFriendDto invitee)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            Name = invitee.Name,
            UserId = 0,
            PictureUrlSmall = invitee.PictureUrl,
            PictureUrlMedium = invitee.PictureUrl,
            PictureUrlLarge = invitee.PictureUrl
        };
    }

    /// <summary>
    /// Copies each field directly, with no null handling beyond what the source properties give.
    /// </summary>
    public static TorneVik.Dice.Common.PlayerDto BuddyListItemToPlayerDto(TorneVik.Common.BuddyListItem buddy)
    {
        return new TorneVik.Dice.Common.PlayerDto
        {
            Name = buddy.Name,
            DisplayName = buddy.DisplayName,
            UserId = buddy.Id,
            PictureUrlSmall = buddy.PictureUrlSmall,
            PictureUrlMedium = buddy.PictureUrlMedium,
            PictureUrlLarge = buddy.PictureUrlLarge,
            Level = buddy.Level,
            EquippedVanityItems = buddy.EquippedVanityItems
        };
    }
}
