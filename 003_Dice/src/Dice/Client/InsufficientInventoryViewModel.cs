/*
 * Shows a popup telling the player how many of a commodity they lack, optionally with a way to buy
 * more. OnLoaded stores this instance in the Views service, and the static Show and ShowWithoutBuy
 * calls write their arguments into that stored instance, raise every property change, and push it
 * onto the RootViewStack. A "DiamondDice" shortage always goes through the no-buy path. The buy
 * path also starts a coroutine that sends the storefront key to child components one frame later.
 * The segue hooks keep TransitionComplete false while the popup is animating.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class InsufficientInventoryViewModel : ViewModel
    {
		private int _quantityLacking;
		private string _commodityKeyLacking;
		private string _actionText;
		private string _storefront;
		private bool _withBuy;
		private bool _segueInProgress;

		/// <summary>
		/// Show and ShowWithoutBuy read the instance from Views, so until this registration has
		/// run, both calls silently do nothing.
		/// </summary>
		private void OnLoaded()
		{
			CommonServiceFactory.GetService<Views>().InsufficientInventoryViewModel = this;
		}

		public static void Show(int quantityLacking, string commodityKeyLacking, string actionText, string storefront = "BonusRollStore")
		{
			// Diamonds always take the no-buy path, so a diamond shortage never gets the buy
			// button or the embedded storefront.
			if (commodityKeyLacking == "DiamondDice")
			{
				ShowWithoutBuy(quantityLacking, commodityKeyLacking, actionText, storefront);
			}
			else
			{
				var service = CommonServiceFactory.GetService<Views>().InsufficientInventoryViewModel;
				// With no registered instance the request is dropped: nothing is shown and nothing
				// is thrown.
				if (service != null)
				{
					service._withBuy = true;
					service._quantityLacking = quantityLacking;
					service._commodityKeyLacking = commodityKeyLacking;
					service._actionText = actionText;
					service._storefront = storefront;
					// Every field is set before this call so that each bound text, such as
					// YourNeedsText, reads the new values instead of those from the previous
					// popup.
					service.RaiseAllPropertiesChanged();
					CommonServiceFactory.GetService<RootViewStack>().Push(service, true);

					// The coroutine runs on MojoApplication.Instance rather than on this
					// component, and its broadcast happens a frame after the push above.
					MojoApplication.Instance.StartCoroutine(service.PopulateEmbeddedStorefront());
				}
			}
		}

		public static void ShowWithoutBuy(int quantityLacking, string commodityKeyLacking, string actionText, string storefront = "BonusRollStore")
		{
			var service = CommonServiceFactory.GetService<Views>().InsufficientInventoryViewModel;
			if (service != null)
			{
				service._withBuy = false;
				service._quantityLacking = quantityLacking;
				service._commodityKeyLacking = commodityKeyLacking;
				service._actionText = actionText;
				service._storefront = storefront;
				service.RaiseAllPropertiesChanged();
				CommonServiceFactory.GetService<RootViewStack>().Push(service, true);
			}
		}

		public override void HandleSegueBegin()
		{
			base.HandleSegueBegin();
			_segueInProgress = true;
			RaisePropertyChanged("TransitionComplete", TransitionComplete);
		}

		public override void HandleSegueComplete()
		{
			base.HandleSegueComplete();
			_segueInProgress = false;
			RaisePropertyChanged("TransitionComplete", TransitionComplete);
		}

		/// <summary>
		/// Yields one frame, then sends the storefront key to this object and its children;
		/// DontRequireReceiver means nothing fails if no child handles PopulateStorefront.
		/// </summary>
		private IEnumerator PopulateEmbeddedStorefront()
		{
			yield return null;
			BroadcastMessage("PopulateStorefront", _storefront, SendMessageOptions.DontRequireReceiver);
		}

		public void Dismiss()
		{
			CommonServiceFactory.GetService<RootViewStack>().Pop();
		}

		public bool ShowBuy
		{
			get
			{
				return _withBuy;
			}
		}

		public bool ShowDiamondPrompt
		{
			get
			{
				return _commodityKeyLacking == "DiamondDice";
			}
		}

		/// <summary>
		/// Closes this popup first and then opens the full storefront with the same key; if no
		/// StorefrontView is registered, the popup stays open.
		/// </summary>
		public void Buy()
		{
			var view = CommonServiceFactory.GetService<Views>().StorefrontView;
			if (view != null)
			{
				CommonServiceFactory.GetService<RootViewStack>().Pop();
				view.Show(_storefront);
			}
		}

		public string YourNeedsText
		{
			get
			{
				if (_commodityKeyLacking == "DiamondDice")
				{
					// {0:n0} adds group separators and no decimals, so a quantity of 1500 prints
					// as "1,500" in an English culture; the second argument is the commodity's
					// sprite tag, not its name.
					return string.Format(LocalizationManager.GetString("YouNeedAdditionalDiamonds", "You need an additional {0:n0} {1}", "Shown in a popup that shows that the player needs more diamonds to purchase/enter."), _quantityLacking, CommodityStringHelper.GetSprite(_commodityKeyLacking));
				}
				else
				{
					return string.Format(LocalizationManager.GetString("YouNeedAdditionalv2", "You need an additional {0:n0} {1} to {2}. Get some now!", "Shown in a popup that allows the user to buy more inventory items in order to complete an action such as entering a tournament, event, or other feature that has entry costs"), _quantityLacking, CommodityStringHelper.GetSprite(_commodityKeyLacking), _actionText);
				}
			}
		}

		public string BuyMoreText
		{
			get
			{
				return string.Format(LocalizationManager.GetString("BuyMoreItemInStore", "Buy more {0} in the store", "Shown as the call to action on a popup that allows the user to buy more inventory to enter a feature with costs"), CommodityStringHelper.GetSprite(_commodityKeyLacking));
			}
		}

		public string Storefront
		{
			get
			{
				return _storefront;
			}
		}

		/// <summary>
		/// False from HandleSegueBegin until HandleSegueComplete, and true at all other times.
		/// </summary>
		public bool TransitionComplete
		{
			get
			{
				return !_segueInProgress;
			}
		}
	}
}
