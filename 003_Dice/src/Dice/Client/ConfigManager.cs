/*
 * Fetches string-valued settings from the server, turns them into typed values and exposes those
 * values as read-only properties. Awake registers the component with CommonServiceFactory. Start
 * waits until services are initialized and authentication is ready. It then starts loading the
 * cached copy from local storage and, without waiting for that load, queues a download every hour.
 * Each cached load or successful download replaces _settings and runs UpdateSettings, which parses
 * every known key into a bool, int, int array or string dictionary field and falls back to a
 * default when the key is missing or cannot be parsed. Only downloaded settings are written back
 * to the cache file.
 */
using Dice.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;
using Newtonsoft.Json;
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using Dice.Client.Modules.Networking;


namespace Dice.Client
{
    [RegisteredSingleton]
    public class ConfigManager : MonoBehaviour
    {
        /// <summary>
        /// Keys inside the recommended_games_card_num_loading dictionary setting and its built-in
        /// default; each maps to a count stored as a string, such as "3".
        /// </summary>
        public const string NumFacebookFriendsForRecommendedGames = "NumFacebookFriendsForRecommendedGames";
        public const string NumPhantomForRecommendedGames = "NumPhantomForRecommendedGames";
        public const string NumPromotedBuddiesForRecommendedGames = "NumPromotedBuddiesForRecommendedGames";
        public const string NumInGameBuddiesForRecommendedGames = "NumInGameBuddiesForRecommendedGames";
        public const string NumDmsForRecommendedGames = "NumDmsForRecommendedGames";
        public const string NumDailyTournamentForRecommendedGames = "NumDailyTournamentForRecommendedGames";
        public const string NumPremiumTournamentForRecommendedGames = "NumPremiumTournamentForRecommendedGames";
        public const string NumFastplayForRecommendedGames = "NumFastplayForRecommendedGames";
        /// <summary>
        /// 21600 = 6 × 3600 seconds; used when the server sends no
        /// recommended_games_cards_refresh_seconds value.
        /// </summary>
        public const int DefaultRecommendedGamesRefreshIntervalInSeconds = 21600; //6 hours

        /// <summary>
        /// Raw key/value settings from the last cache load or successful download. It is null until
        /// one of them arrives, and every Get/Is helper treats null as "key missing".
        /// </summary>
        SettingGetResponse _settings;

        /// <summary>
        /// Registering in Awake rather than Start lets other components resolve this service before
        /// its Start coroutine has begun waiting.
        /// </summary>
        void Awake()
        {
            CommonServiceFactory.Register<ConfigManager>(this);
        }

        IEnumerator Start()
        {
            AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();
            // Resumes only once both conditions hold, so no settings request is sent before
            // services are up and the user is authenticated.
            yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);
            // Runs as a separate coroutine and is not yielded on, so the first download below is
            // queued in the same frame while the cache is still loading.
            StartCoroutine(LoadCachedSettings());

            // Runs for as long as this coroutine is alive; the first download fires immediately,
            // then one follows every 3600 seconds.
            while (true)
            {
                DownloadSettings(null);
                yield return new WaitForSeconds(3600); //every hour
            }
        }

        /// <summary>
        /// Bridges the callback-based LocalStorage read into a coroutine: the flag is cleared
        /// inside the callback, and WaitWhile keeps the coroutine alive until then.
        /// </summary>
        IEnumerator LoadCachedSettings()
        {
            bool isLoading = true;
            LocalStorage.GetObjectAsync<SettingGetResponse>(CachedSettingsFilename, (SettingGetResponse cachedSettings) =>
            {
                // A null cache result leaves the current settings and every derived field
                // untouched.
                if (cachedSettings != null)
                {
                    _settings = cachedSettings;
                    UpdateSettings();
                }

                isLoading = false;
            });

            yield return new WaitWhile(() => isLoading);
        }

        /// <summary>
        /// onComplete is invoked after every response, including an error or null response, so
        /// callers cannot tell from it whether settings changed.
        /// </summary>
        public void DownloadSettings(Action onComplete=null)
        {
            NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetSettings(delegate (Response<SettingGetResponse> response)
            {
                // A non-null response carrying an Error is dropped without logging, and the
                // previous settings stay in effect.
                if (response != null && response.Error == null)
                {
                    _settings = response.Data;
                    UpdateSettings();
                    // Persisting only after a successful parse-and-apply means the cache always
                    // holds the last settings the server returned without error.
                    LocalStorage.SaveObjectAsync(CachedSettingsFilename, _settings);
                }
                else if (response == null)
                {
                    Debug.LogWarning("GetSettings response is null!");
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            });

            NetworkService.QueueNetworkRequest(request);
        }

        private string CachedSettingsFilename
        {
            // The file sits under the persistent data path; the same path is used for both reading
            // and saving.
            get { return Path.Combine(IOUtility.PersistentDataPath, "Settings-v2.dat"); }
        }

        /// <summary>
        /// Exposed as a debug console command; it prints the raw strings, not the parsed values.
        /// </summary>
        [CommandHandler(Name = "listconfig", Description = "Show all config settings that have been retrieved from server or cached")]
        public void ListConfig()
        {
            if (!HasSettings)
            {
                Debug.Log("No settings are available yet!");
            }
            else
            {
                // HasSettings becomes true only after UpdateSettings has run on non-null
                // _settings, so _settings is set here; its Settings dictionary itself is not
                // null-checked.
                foreach (var kvp in _settings.Settings)
                {
                    Debug.Log(string.Format("{0} = {1}", kvp.Key, kvp.Value));
                }
            }
        }

        /// <summary>
        /// Recomputes every derived field from _settings. _hasSettings is set last, so it only
        /// becomes true after all fields have been refreshed.
        /// </summary>
        private void UpdateSettings()
        {
            _rankedPlayEnabled = IsSettingEnabled("ranked_play_enabled", true);
            _tournamentSeasonsEnabled = IsSettingEnabled("tournament_seasons_enabled", true);
            _isFtueEnabled = IsSettingEnabled("ftue_lessons_enabled", true);

            _useWbInterstitialControls = IsSettingEnabled("use_wb_interstitial_controls", false);
            _useWbBannerControls = IsSettingEnabled("use_wb_banner_controls", false);
            _useWbIncentivizedControls = IsSettingEnabled("use_wb_incentivized_controls", false);

            _numBonusRollVideosUsed = GetIntSetting("incentivized_video_daily_free_bonus_roll", 0);
            _numDmsResurrectionVideosUsed = GetIntSetting("incentivized_video_daily_dms_resurrection", 0);
            _numTournamentEntryVideosUsed = GetIntSetting("incentivized_video_daily_tournament_free_entry", 0);
            _maxBonusRollVideosUse = GetIntSetting("incentivized_video_free_bonus_roll_max_cap", 3);
            _maxDmsResurrectionVideosUse = GetIntSetting("incentivized_video_dms_resurrection_max_cap", 3);
            _maxTournamentEntryVideosUse = GetIntSetting("incentivized_video_tournament_free_entry_max_cap", 3);
            _minDaysShowIncentivizedAds = GetIntSetting("incentivized_video_min_days_required", 7);

            // These four arrays become null when their keys are missing, because no default is
            // passed.
            _turnsToShowAdsForTournament = GetIntArraySetting("tournament_turns_to_show_ads");
            _turnsToShowAdsForDms = GetIntArraySetting("dms_turns_to_show_ads");
            _turnsToShowAdsForLuckyDice = GetIntArraySetting("lucky_dice_turns_to_show_ads");
            _turnsToShowAdsForFastPlay = GetIntArraySetting("fast_play_turns_to_show_ads");
            _turnsToShowAdsForRankedPlay = GetIntArraySetting("ranked_play_turns_to_show_ads");
            // Only the PvP list has a fallback: turns 1 through 13.
            _turnsToShowAdsForPvp = GetIntArraySetting("pvp_turns_to_show_ads", new[] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13});

            _numHoursMutedForInterstitials = GetIntSetting("first_login_ad_skip_hours", 0);
            _numHoursMutedForBannerAds = GetIntSetting("banner_ads_hours_muted", 0);

            _numSecondsForEachDeckRefresh = GetIntSetting("recommended_games_cards_refresh_seconds", DefaultRecommendedGamesRefreshIntervalInSeconds);

            // A server value replaces the whole dictionary and is not merged with these defaults.
            // For example, a server JSON object containing only NumDmsForRecommendedGames yields a
            // dictionary without the other seven keys.
            _recommended_games_card_num_loading = GetDictSetting("recommended_games_card_num_loading", new Dictionary<string, string>
            {
                { NumFacebookFriendsForRecommendedGames, "3" },
                { NumPhantomForRecommendedGames, "0" },
                { NumPromotedBuddiesForRecommendedGames, "5" },
                { NumInGameBuddiesForRecommendedGames, "3" },
                { NumDmsForRecommendedGames, "1" },
                { NumDailyTournamentForRecommendedGames, "1" },
                { NumPremiumTournamentForRecommendedGames, "1" },
                { NumFastplayForRecommendedGames, "0" },
            });

            _pushPromptsCooldownGlobalInterval = GetIntSetting("PushNotificationsReminderVolatileSettingCooldownGlobalInterval", 0);

            _iapSelectedIndex = GetIntSetting("ab_iap_selected_index", 2);

            _passedBuddyToastCoolDown = GetIntSetting("toast_passed_buddy_cooldown", 20);

            _hasSettings = true;
        }

        /// <summary>
        /// Only the exact strings "True" and "true" count as enabled. Any other present value, such
        /// as "1" or "TRUE", yields false even when defaultResult is true; a missing key yields
        /// defaultResult.
        /// </summary>
        private bool IsSettingEnabled(string settingsName, bool defaultResult = true)
        {
            bool result = defaultResult;
            string value;
            if (_settings != null
                && _settings.Settings != null
                && _settings.Settings.TryGetValue(settingsName, out value))
            {
                result = value == "True" || value == "true";
            }

            return result;
        }

        /// <summary>
        /// Int32.TryParse writes 0 to result on failure, which is why result is reset to
        /// defaultValue afterwards. For example, "abc" logs an error and returns the default, while
        /// a missing key returns the default without logging.
        /// </summary>
        private int GetIntSetting(string settingsName, int defaultValue)
        {
            int result = defaultValue;
            string value;
            if (_settings != null
                && _settings.Settings != null
                && _settings.Settings.TryGetValue(settingsName, out value)
                && !Int32.TryParse(value, out result))
            {
                Debug.LogError("Failed to parse integer settings value for [" + settingsName + "] from value [" + value + "]");
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Splits on commas and trims each piece. For example, "1, 3,5" becomes [1, 3, 5]. If any
        /// piece fails to parse, such as the empty piece in "1,,3" or an empty value, Int32.Parse
        /// throws, a warning is logged and defaultValue is returned.
        /// </summary>
        private int[] GetIntArraySetting(string settingsName, int[] defaultValue = null)
        {
            int[] result = defaultValue;
            string value;
            if (_settings != null
                && _settings.Settings != null
                && _settings.Settings.TryGetValue(settingsName, out value))
            {
                try
                {
                    result = value.Split(',')
                                .Select(n => Int32.Parse(n.Trim()))
                                .ToArray();
                }
                catch (Exception)
                {
                    Debug.LogWarning("Failed to parse integer array settings value for [" + settingsName + "] from value [" + value + "]");
                }
            }
            return result;
        }

        /// <summary>
        /// Expects the setting's string to be a JSON object whose values are strings. Invalid JSON
        /// logs a warning and returns defaultValue.
        /// </summary>
        private Dictionary<string, string> GetDictSetting(string settingsName, Dictionary<string, string> defaultValue = null)
        {
            Dictionary<string, string> result = defaultValue;
            string value;
            if (_settings != null
                && _settings.Settings != null
                && _settings.Settings.TryGetValue(settingsName, out value))
            {
                try
                {
                    result = JsonConvert.DeserializeObject<Dictionary<string, string>>(value);
                }
                catch (Exception)
                {
                    Debug.LogWarning("Failed to parse string dictionary settings value for [" + settingsName + "] from value [" + value + "]");
                }
            }
            return result;
        }

        /// <summary>
        /// Field initializers only apply until the first UpdateSettings; after that, every field
        /// holds the parsed value or the default passed in UpdateSettings.
        /// </summary>
        bool _rankedPlayEnabled = true;
        public bool RankedPlayEnabled
        {
            get { return _rankedPlayEnabled; }
        }

        bool _tournamentSeasonsEnabled = true;
        public bool TournamentSeasonsEnabled
        {
            get { return _tournamentSeasonsEnabled; }
        }

        bool _isFtueEnabled = true;
        public bool IsFtueEnabled
        {
            get { return _isFtueEnabled; }
        }

        /// <summary>
        /// Set by UpdateSettings and never reset, so it stays true after the first cached or
        /// downloaded settings are applied.
        /// </summary>
        bool _hasSettings = false;
        public bool HasSettings
        {
            get { return _hasSettings; }
        }

        bool _useWbInterstitialControls = false;
        public bool UseWbInterstitialControls
        {
            get { return _useWbInterstitialControls; }
        }

        bool _useWbBannerControls = false;
        public bool UseWbBannerControls
        {
            get { return _useWbBannerControls; }
        }

        bool _useWbIncentivizedControls = false;
        public bool UseWbIncentivizedControls
        {
            get { return _useWbIncentivizedControls; }
        }

        int _numBonusRollVideosUsed = 0;
        public int NumBonusRollVideosUsed
        {
            get { return _numBonusRollVideosUsed; }
        }

        int _numDmsResurrectionVideosUsed = 0;
        public int NumDmsResurrectionVideosUsed
        {
            get { return _numDmsResurrectionVideosUsed; }
        }

        int _numTournamentEntryVideosUsed = 0;
        public int NumTournamentEntryVideosUsed
        {
            get { return _numTournamentEntryVideosUsed; }
        }

        /// <summary>
        /// The initializer is 0, but UpdateSettings defaults this cap to 3 when the key is missing,
        /// so the value changes once settings first arrive.
        /// </summary>
        int _maxBonusRollVideosUse = 0;
        public int MaxBonusRollVideosUse
        {
            get { return _maxBonusRollVideosUse; }
        }

        int _maxDmsResurrectionVideosUse = 0;
        public int MaxDmsResurrectionVideosUse
        {
            get { return _maxDmsResurrectionVideosUse; }
        }

        int _minDaysShowIncentivizedAds = 0;
        public int MinDaysShowIncentivizedAds
        {
            get { return _minDaysShowIncentivizedAds; }
        }

        int _maxTournamentEntryVideosUse = 0;
        public int MaxTournamentEntryVideosUse
        {
            get { return _maxTournamentEntryVideosUse; }
        }

        /// <summary>
        /// Null before the first UpdateSettings and afterwards whenever the key is missing or
        /// unparseable, so callers must handle null.
        /// </summary>
        int[] _turnsToShowAdsForTournament;
        public int[] TurnsToShowAdsForTournament
        {
            get { return _turnsToShowAdsForTournament; }
        }

        int[] _turnsToShowAdsForDms;
        public int[] TurnsToShowAdsForDms
        {
            get { return _turnsToShowAdsForDms; }
        }

        int[] _turnsToShowAdsForLuckyDice;
        public int[] TurnsToShowAdsForLuckyDice
        {
            get { return _turnsToShowAdsForLuckyDice; }
        }

        int[] _turnsToShowAdsForFastPlay;
        public int[] TurnsToShowAdsForFastPlay
        {
            get { return _turnsToShowAdsForFastPlay; }
        }

        int[] _turnsToShowAdsForRankedPlay;
        public int[] TurnsToShowAdsForRankedPlay
        {
            get { return _turnsToShowAdsForRankedPlay; }
        }

        /// <summary>
        /// Unlike the other turn lists, this falls back to turns 1–13 once settings have been
        /// applied, but it is still null before then.
        /// </summary>
        int[] _turnsToShowAdsForPvp;
        public int[] TurnsToShowAdsForPvp
        {
            get { return _turnsToShowAdsForPvp; }
        }

        int _numHoursMutedForInterstitials = 0;
        public int NumHoursMutedForInterstitials
        {
            get { return _numHoursMutedForInterstitials; }
        }

        int _numHoursMutedForBannerAds = 0;
        public int NumHoursMutedForBannerAds
        {
            get { return _numHoursMutedForBannerAds; }
        }

        /// <summary>
        /// Stays 0 until settings are applied, then becomes the server value or 21600.
        /// </summary>
        int _numSecondsForEachDeckRefresh = 0;
        public int NumSecondsForEachDeckRefresh
        {
            get { return _numSecondsForEachDeckRefresh; }
        }

        /// <summary>
        /// Null until settings are applied. Values are count strings keyed by the constants at the
        /// top of the class.
        /// </summary>
        Dictionary<string, string> _recommended_games_card_num_loading = null;
        public Dictionary<string, string> RecommendedGamesCardNumLoading
        {
            get { return _recommended_games_card_num_loading; }
        }

        int _pushPromptsCooldownGlobalInterval = 0;
        public int PushPromptsCooldownGlobalInterval
        {
            get { return _pushPromptsCooldownGlobalInterval; }
        }

        /// <summary>
        /// The initializer is 0, while UpdateSettings falls back to 2 when ab_iap_selected_index is
        /// missing.
        /// </summary>
        private int _iapSelectedIndex = 0;
        public int IapInitialSelectedIndex
        {
            get { return _iapSelectedIndex; }
        }

        /// <summary>
        /// The initializer is 0; UpdateSettings falls back to 20 when toast_passed_buddy_cooldown
        /// is missing.
        /// </summary>
        private int _passedBuddyToastCoolDown = 0;
        public int PassedBuddyToastCoolDown
        {
            get { return _passedBuddyToastCoolDown; }
        }
    }
}
