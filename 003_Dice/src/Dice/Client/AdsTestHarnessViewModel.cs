/*
 * Developer harness for ads: buttons show one bonus-roll incentivized ad, one interstitial, or an
 * endless series of interstitials. Update polls AdsManager every frame and publishes incentivized
 * availability through a bindable property, and Dismiss pops the view from RootViewStack.
 */
using System.Collections;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

namespace Dice.Client
{
  public class AdsTestHarnessViewModel : ViewModel
  {
    private bool _isIncentivizedAvailable;

    protected override void Start()
    {
      base.Start();
    }

    public void ShowIncentivizedAd()
    {
      Debug.Log("Harness showing incentivized ad...");
      CommonServiceFactory.GetService<AdsManager>().ShowIncentivizedAd(IncentivizedVideoContext.BonusRoll, null);
    }

    public void ShowInterstitialAd()
    {
      Debug.Log("Harness showing interstitial ad...");
      CommonServiceFactory.GetService<AdsManager>().ShowInterstitial(null);
    }

    public void ShowInterstitialAdsForever()
    {
      StartCoroutine(ShowInterstitialAdsForeverCor());
    }

    private IEnumerator ShowInterstitialAdsForeverCor()
    {
      // Shows an interstitial once per second with no exit condition; it stops only when Unity
      // stops this component's coroutines.
      while (true)
      {
        yield return new WaitForSeconds(1f);
        CommonServiceFactory.GetService<AdsManager>().ShowInterstitial(null);
      }
    }

    private void Update()
    {
      AdsManager adsManager = CommonServiceFactory.GetService<AdsManager>();
      // The setter raises a change notification every frame, even when the value has not changed.
      IsIncentivizedAvailable = adsManager.IsIncentivizedAdAvailable(IncentivizedVideoContext.BonusRoll);
    }

		public void Dismiss() {
			// The cast selects the ViewModel overload of Pop for the null argument.
			CommonServiceFactory.GetService<RootViewStack>().Pop((ViewModel)null);
		}

    public bool IsIncentivizedAvailable
    {
      get { return _isIncentivizedAvailable; }
      set
      {
        _isIncentivizedAvailable = value;
        RaisePropertyChanged("IsIncentivizedAvailable", value);
      }
    }

    /// <summary>
    /// Constant true.
    /// </summary>
    public bool IsInterstitialLoaded { get { return true; } }

  }
}
