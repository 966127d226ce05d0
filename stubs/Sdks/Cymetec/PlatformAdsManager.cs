// Stands in for the Cymetec platform SDK's ads manager (CymetecPlatform.Instance.AdsManager): no ad ever fills.
// Loading never reports a loaded ad; showing one reports at once that it failed.
using System;

// Callers subscribe to the events below; nothing here ever raises some of them.
#pragma warning disable CS0067

namespace Cymetec
{
    public class PlatformAdsManager
    {
        private const string NoFill = "no fill";

        public event Action OnInterstitialLoaded;
        public event Action<string> OnInterstitialLoadFailed;
        public event Action OnInterstitialShown;
        public event Action OnInterstitialFinished;

        public event Action OnIncentivizedLoaded;
        public event Action<string> OnIncentivizedLoadFailed;
        public event Action OnIncentivizedShown;
        public event Action<string> OnIncentivizedShowFailed;
        public event Action OnIncentivizedFinished;

        public event Action OnOfferWallLoaded;
        public event Action<string> OnOfferWallLoadFailed;
        public event Action OnOfferWallShown;
        public event Action<string> OnOfferWallShowFailed;
        public event Action OnOfferWallFinished;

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

        /// <summary>With nothing loaded, the interstitial reports its load failure (there is no show-failed event).</summary>
        public void ShowInterstitial()
        {
            OnInterstitialLoadFailed?.Invoke(NoFill);
        }

        public void LoadIncentivized(string zoneId)
        {
        }

        public void ShowIncentivized(string zoneId)
        {
            OnIncentivizedShowFailed?.Invoke(NoFill);
        }

        public void LoadOfferWall()
        {
        }

        public void ShowOfferWall()
        {
            OnOfferWallShowFailed?.Invoke(NoFill);
        }
    }
}
