/*
 * Satisfies the IAdsManager contract for iOS by accepting every call and doing nothing: all void
 * members return at once, ignoring their arguments. It keeps no state, so calls may come in any
 * order or repeat, and Init is not needed before other calls. The only values it hands back are a
 * false availability answer and a fixed version text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Cymetec
{
    public class AdsManageriOS : IAdsManager
    {
        /// <summary>
        /// The host object is neither stored nor touched, so constructing this manager has no side
        /// effects, even with a null host.
        /// </summary>
        public AdsManageriOS(GameObject host)
        {
        }

        // IAdsManager interface methods
        public void Init()
        {
        }
        
        public void SetBannerLayout(int x, int y, int width, int height)
        {
        }

        public void ShowBanner()
        {
        }

        public void HideBanner()
        {
        }
        
        public void LoadInterstitial()
        {
        }
        
        public void ShowInterstitial()
        {
        }
        
        public void LoadIncentivized(string zoneId)
        {
        }

        public void ShowIncentivized(string zoneId)
        {
        }
        
        public void LoadOfferWall()
        {
        }

        public void ShowOfferWall()
        {
        }
        
        public void LoadContextual(string context)
        {
        }
        
        public void ShowContextual(string context)
        {
        }
        
        public void TrackIap(string item, int priceUSCents, string currency)
        {
        }

        public void SetUserId(string userId)
        {
        }

        public void SetGender(string networkName, string gender)
        {
        }

        public void SetBirthday(string networkName, int year, int month, int day)
        {
        }
        
        public void SetAge(string networkName, int age)
        {
        }

        public void SetLocationTracking(string networkName, bool trackingEnabled)
        {
        }
        
        public void SetInterstitialKeywords(Dictionary<string, string> keywords)
        {
        }

        public void TrackAd(string msg)
        {
        }

        public void TrackAdController(string msg)
        {
        }    
        
        /// <summary>
        /// Returns false for every zoneId, null included, so a caller that checks this before
        /// ShowIncentivized never proceeds.
        /// </summary>
        public bool IsIncentivizedAvailable(string zoneId)
        {
            return false;
        }
            
        public string GetAdsSDKVersion()
        {
            // Fixed text rather than a version number, so parsing it as one will fail.
            return "Not Available";
        }
    }    
}
