/*
 * Shows a popup after an incentivized video reward, telling the player how much of a commodity
 * they received and offering another video. Show loads the scene for this view model, copies any
 * non-default arguments onto the instance and pushes it on the root view stack. Dismiss pops it
 * and resets the fields to their defaults; WatchVideo pops it and asks AdsManager for a bonus-roll
 * ad. Start keeps the availability flag current by re-raising it on each
 * AdsAvailabilityChangedEvent.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class VideoRewardPopupViewmodel : ViewModel
	{
		public System.Action OnOkCallback { get; set; }
		public string RewardText
		{
			get
			{
				return StringExtensions.LeanFormat("~~", _quantity, CommodityStringHelper.GetSprite(_commodity));
			}
		}
		public string WatchMoreText
		{
			get
			{
				return string.Format(StringExtensions.LeanFormat(LocalizationManager.GetString("WatchMoreButtonText", "Watch more videos to earn more free ~", "Description on video reward popup"), CommodityStringHelper.GetSprite(_commodity)));
			}
		}
		public string ButtonText
		{
			get
			{
				return string.Format(StringExtensions.LeanFormat(LocalizationManager.GetString("RewardWatchMoreButtonText", "Watch Video for ~ Free ~", "Shown on watch video button on video reward popup"), _nextVideoQuantity, CommodityStringHelper.GetSprite(_commodity)));
			}
		}
		public bool IsIncentivizedVideoAvailable
		{
			// Queried on every read rather than cached, so the value re-raised from Start reflects
			// the current AdsManager state.
			get { return CommonServiceFactory.GetService<AdsManager>().IsIncentivizedAdAvailable(IncentivizedVideoContext.BonusRoll); }
		}


		private int _quantity = 1;
		private string _commodity = "BonusRolls";
		private int _nextVideoQuantity = 1;

		public VideoRewardPopupViewmodel()
		{
		}

		protected override void Start()
		{
			base.Start();

			DomainEvents.RegisterDomainEventHandler<AdsAvailabilityChangedEvent>(
				(AdsAvailabilityChangedEvent evt) =>
				{
					this.RaisePropertyChanged("IsIncentivizedVideoAvailable", this.IsIncentivizedVideoAvailable);
				}
			);
		}

		public static void Show(int quantity = 1, string commodityKey = null, int nextVideoQuantity = 1)
		{
			CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<VideoRewardPopupViewmodel>(
				(VideoRewardPopupViewmodel instance) =>
				{
					// Only values above the defaults replace them: Show(0, null, 0) keeps quantity
					// 1, BonusRolls and a next-video quantity of 1.
					if (quantity > 1)
					{
						instance._quantity = quantity;
					}

					if (commodityKey != null)
					{
						instance._commodity = commodityKey;
					}
					
					if (nextVideoQuantity > 1)
					{
						instance._nextVideoQuantity = nextVideoQuantity;
					}

					// Pushed only after the fields are set, so the bindings read the new values
					// when the view appears.
					CommonServiceFactory.GetService<RootViewStack>().Push(instance, true, true);
				}
			);

		}

		public void Dismiss()
		{
			CommonServiceFactory.GetService<RootViewStack>().Pop();

			// Reset after popping so a later Show with default arguments starts again from 1 and
			// BonusRolls.
			_quantity = 1;
			_commodity = "BonusRolls";
			_nextVideoQuantity = 1;
		}

		public void WatchVideo()
		{
			CommonServiceFactory.GetService<RootViewStack>().Pop();
			CommonServiceFactory.GetService<AdsManager>().ShowIncentivizedAd(IncentivizedVideoContext.BonusRoll);
		}
	}
}
