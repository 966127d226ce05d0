/*
 * Collects the client's platform, build, locale, device identifiers and display traits, and
 * renders them as a query string of parameters, most of them prefixed with c_. Initialize
 * publishes a single shared instance through Instance, after fetching the AppDataId from
 * DiskBasedCache and creating one if it is absent. Setting Version also rebuilds ClientVersion, so
 * the two stay in step. FormFactor and Fidelity are read from Unity's Screen and Application on
 * every call, not stored.
 */
namespace TorneVik.Client.Services
{
    using System;
    using System.Collections.Generic;
    using global::TorneVik.Common;
    using System.Linq;
    using UnityEngine;

    public class DeviceInfo
    {
        private string _version;
        public DeviceInfo()
        {
            // The offset is UTC minus local time, so it is positive west of UTC; at UTC+2 local
            // time is two hours ahead and this gives -120.
            UtcOffsetInMinutes = (int)(DateTime.UtcNow - DateTime.Now).TotalMinutes;
        }

        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        public static DeviceInfo Instance { get; protected set; }

        public Platform Platform { get; protected set; }

        public PlatformStore PlatformStore { get; protected set; }

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
                // ClientVersion is null until Version is first set, because this is its only
                // setter.
                ClientVersion = new ClientVersion(value);
            }
        }

        public string Bundle { get; protected set; }

        public string OS { get; protected set; }

        public string Device { get; protected set; }

        public string Locale { get; protected set; }

        public string TitanToken { get; internal set; }

        public bool PushEnabled { get; protected internal set;  }

        public int Game { get; protected set; }

        public BuildType BuildType { get; protected set; }

        public int UtcOffsetInMinutes { get; protected set; }

        private string AppDataId { get; set; }
        public string AdId { get; set; }

        //WP8 platform fields
        public string VenId { get; protected set; }

        //Android platform fields
        public string MacAddress { get; protected set; }
        public string AndroidId { get; protected set; }
        public string IMEI { get; protected set; }

        public ClientVersion ClientVersion { get; private set; }

        internal static void Initialize(DeviceInfo deviceInfo)
        {
            // This must run before ToQueryString is used, since c_app_data_id comes from this
            // field; the factory only runs when the cache has no entry.
            deviceInfo.AppDataId = DiskBasedCache.GetOrCreate(CacheKey.AppDataId, () => new AppDataId ()).Id;
            Instance = deviceInfo;
        }
		
        public override string ToString()
        {
            return ToQueryString();
        }
		

        public virtual FormFactor FormFactor
        {
            get
            {
                //a little efficiency saver while editing
                if (Application.isEditor) { return FormFactor.Desktop; }   
                // Width thresholds are in pixels: 800 gives Mobile, 950 gives Tablet, and 1024 or
                // more gives Desktop.
                if (Screen.width < 900) { return FormFactor.Mobile; }
                if (Screen.width < 1024) { return FormFactor.Tablet; }
                return FormFactor.Desktop;
            }
        }

        public virtual FidelityType Fidelity
        {
            get
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    // Only iOS and Android are split by DPI: 326 dpi gives RETINA and 160 gives
                    // NONRETINA. Every other platform reports RETINA.
                    return Screen.dpi >= 250 ? FidelityType.RETINA : FidelityType.NONRETINA;
                }
                return FidelityType.RETINA;
            }
        }

        public virtual string ToQueryString()
        {
            // A null value, such as an unset TitanToken, is written as an empty value, for example
            // "c_titan_token=".
            var parameters = new Dictionary<string, string>
             {
                 {"c_platform", Platform.ToString().ToLower() },
                 {"c_version", Version },
                 {"c_bundle", Bundle },
                 {"c_os", OS },
                 {"c_device", Device },
                 {"c_locale", Locale },
                 {"c_push_enabled", PushEnabled.ToString() },
                 {"c_titan_token", TitanToken },
				 { "Game", Game.ToString() },
                 {"c_utc_offset", UtcOffsetInMinutes.ToString() },
                 {"c_app_data_id", AppDataId },
                 {"c_form_factor", FormFactor.ToString() },
                 {"c_fidelity", Fidelity.ToString() }
             };

            // Any reachability other than LAN or carrier data, including none, is reported as
            // Offline.
            switch (Application.internetReachability)
            {
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				parameters["c_network"] = "Wifi";
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				parameters["c_network"] = "WWAN";
				break;
			default:
                    parameters["c_network"] = "Offline";
                break;
            }

            // These enums are sent as their numeric values, unlike platform, form factor and
            // fidelity, which are sent as names.
            parameters["c_build"] = ((int)BuildType).ToString();
            parameters["c_store"] = ((int)PlatformStore).ToString();

            // The two identifier sets are exclusive: Windows8 sends the ad and vendor ids, and
            // every other platform sends the MAC, Google ad id, Android id and IMEI fields, which
            // are empty when unset.
            if (Platform == Platform.Windows8)
            {
                parameters.Add("c_adid", AdId);
                parameters.Add("c_venid", VenId);
            }
            else
            {
                parameters.Add("c_mac", MacAddress);
                parameters.Add("c_google_ad_id", AdId);
                parameters.Add("c_android_id", AndroidId);
                parameters.Add("c_imei", IMEI);
            }

            return String.Join("&", parameters.Select(x => x.Key + "=" + x.Value).ToArray());
        }
    }
}
