/*
 * Presents one StoreListing as a storefront tile. SetData stores the listing and resets selection.
 * It also maps the listing's "Icon" display detail to an icon sprite and, for roll packs, a burst
 * sprite; an unknown or missing tag leaves both null. The other properties are worked out from the
 * listing on every read: prices through InAppPurchaseManager, credits and quantity through the
 * commodity manifest, and bonus text from PercentBonus. Selection changes travel up the transform
 * hierarchy as SelectListing or DeselectListing messages.
 */
using RentaFen;
using UnityEngine;
using Dice.Client.Modules.Localization;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    public class StorefrontEntryViewModel : ViewModel
    {
        private string _storefront;
        private StoreListing _listing;
        private bool _isSelected;

		/// <summary>
		/// Sprites assigned in the inspector. SetData picks among them, and any left unassigned
		/// come through as a null Icon or Burst.
		/// </summary>
		[SerializeField]
		private Sprite _dumptruckOfRollsSprite;
		[SerializeField]
		private Sprite _basketOfRollsSprite;
		[SerializeField]
		private Sprite _scoopOfRollsSprite;
		[SerializeField]
		private Sprite _barrelOfRollsSprite;
		[SerializeField]
		private Sprite _pileOfRollsSprite;
		[SerializeField]
		private Sprite _handfulOfRollsSprite;

		[SerializeField]
		private Sprite _scratchersSmallSprite;
		[SerializeField]
		private Sprite _scratchersMediumSprite;
		[SerializeField]
		private Sprite _scratchersLargeSprite;

		[SerializeField]
		private Sprite _dumptruckOfDiamondsSprite;
		[SerializeField]
		private Sprite _basketOfDiamondsSprite;
		[SerializeField]
		private Sprite _scoopOfDiamondsSprite;
		[SerializeField]
		private Sprite _barrelOfDiamondsSprite;
		[SerializeField]
		private Sprite _pileOfDiamondsSprite;
		[SerializeField]
		private Sprite _handfulOfDiamondsSprite;
		
		/// <summary>
		/// Burst tiers, chosen per roll pack in SetData. Diamond and scratcher packs get no burst.
		/// </summary>
		[SerializeField]
		private Sprite _burstTier1;
		[SerializeField]
		private Sprite _burstTier2;
		[SerializeField]
		private Sprite _burstTier3;
		[SerializeField]
		private Sprite _burstTier4;
		[SerializeField]
		private Sprite _burstTier5;
		

		private Sprite _icon;
		private Sprite _burst;

        public StorefrontEntryViewModel()
        {

        }

        public override void SetData(object data)
        {
            base.SetData(data);

            _listing = (StoreListing) data;

			// Cleared first so that a later SetData with an unknown or missing tag does not keep
			// the previous listing's sprites.
			_icon = null;
			_burst = null;

			if(_listing != null && _listing.DisplayDetails != null)
			{
				string imageNameTag = null;
				if(_listing.DisplayDetails.TryGetValue("Icon", out imageNameTag))
				{

					// Matching is exact and case-sensitive. Roll packs pair with bursts as
					// follows: Handful and Scoop tier 1, Pile 2, Basket 3, Barrel 4, Dumptruck 5.
					if(imageNameTag == "DumptruckOfRolls")
					{
						_icon = _dumptruckOfRollsSprite;
						_burst = _burstTier5;
					}
					else if(imageNameTag == "BasketOfRolls")
					{
						_icon = _basketOfRollsSprite;
						_burst = _burstTier3;
					}
					else if(imageNameTag == "ScoopOfRolls")
					{
						_icon = _scoopOfRollsSprite;
						_burst = _burstTier1;
					}
					else if(imageNameTag == "PileOfRolls")
					{
						_icon = _pileOfRollsSprite;
						_burst = _burstTier2;
					}
					else if(imageNameTag == "BarrelOfRolls")
					{
						_icon = _barrelOfRollsSprite;
						_burst = _burstTier4;
					}
					else if(imageNameTag == "HandfulOfRolls")
					{
						_icon = _handfulOfRollsSprite;
						_burst = _burstTier1;
					}
					else if(imageNameTag == "DumptruckOfDiamonds")
					{
						_icon = _dumptruckOfDiamondsSprite;
					}					
					else if(imageNameTag == "BasketOfDiamonds")
					{
						_icon = _basketOfDiamondsSprite;
					}
					else if(imageNameTag == "ScoopOfDiamonds")
					{
						_icon = _scoopOfDiamondsSprite;
					}
					else if(imageNameTag == "PileOfDiamonds")
					{
						_icon = _pileOfDiamondsSprite;
					}
					else if(imageNameTag == "BarrelOfDiamonds")
					{
						_icon = _barrelOfDiamondsSprite;
					}
					else if(imageNameTag == "HandfulOfDiamonds")
					{
						_icon = _handfulOfDiamondsSprite;
					}
					else if(imageNameTag == "ScratchersSmall")
					{
						_icon = _scratchersSmallSprite;
					}
					else if(imageNameTag == "ScratchersMedium")
					{
						_icon = _scratchersMediumSprite;
					}
					else if(imageNameTag == "ScratchersLarge")
					{
						_icon = _scratchersLargeSprite;
					}					
				}
			}


			// A newly set listing is always unselected. The reset bypasses IsSelected, so no
			// DeselectListing message is sent.
			_isSelected = false;

            RaisePropertyChanged();
        }

		public bool IsSelected {
			get {
				return  _isSelected;
			}

			set {				
				_isSelected = value;				
                // Every assignment sends a message, even when the value does not change.
                // DontRequireReceiver avoids an error when no object up the hierarchy handles it.
                SendMessageUpwards(_isSelected ? "SelectListing" : "DeselectListing", _listing, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void Select()
		{
			IsSelected = true;
			RaisePropertyChanged("IsSelected", IsSelected);
		}
		

		public void SelectEntryIndex(int indexToSelect)
		{
			// Lets a parent select one entry by index. Example: called with 2, only the entry
			// whose OrdinalIndex is 2 becomes selected, and each other entry sends
			// DeselectListing.
			IsSelected = indexToSelect == _listing.OrdinalIndex;
			RaisePropertyChanged("IsSelected", IsSelected);
		}
		public Sprite Icon {
			get {
				return _icon;
			}
		}

		public Sprite Burst {
			get {
				return  _burst;
			}
		}

        private string GetCreditText(DiceCommodityDto commodity, LineItemAdjustmentDto adjustment)
        {
            string commodityString = null;
            // A quantity of 1 or less shows just the name. With a comma-grouping culture, 2500 of
            // a commodity named Rolls gives "2,500 x Rolls".
            if (adjustment.Quantity > 1)
            {
                commodityString = string.Format("{0:n0} x {1}", adjustment.Quantity, commodity.Name);
            }
            else
            {
                commodityString = commodity.Name;
            }
            return commodityString;
        }

        public string ExtraCredits
        {
            get
            {
                string extraCreditsText = null;
                // Index 0 is the main credit that Quantity shows, so only adjustments from index 1
                // on are listed. A single-adjustment listing gets null.
                if(_listing.Credit != null && _listing.Credit.Adjustments.NullSafeCount() > 1)
                {
                    for(int i=1; i<_listing.Credit.Adjustments.Count; ++i)
                    {
                        string commodityKey = _listing.Credit.Adjustments[i].CommodityKey;
                        DiceCommodityDto commodity = CommonServiceFactory.GetService<TorneVik.Client.Services.CommodityService<DiceCommodityDto>>()
                            .CommodityManifest.GetCommodity(commodityKey);

                        if(commodity == null)
                        {
                            // Unknown keys are logged and skipped rather than shown.
                            Debug.LogWarning("Item provides credit for unrecognized CommodityKey [" + commodityKey + "]");
                        }
                        else if(commodity.CategoryKey != "Scratchers")
                        {
                            // Scratcher credits are left out here. Example: adjustments of 100
                            // Rolls, then 5 of a commodity named Diamonds, then 1 named Boost,
                            // give "+ 5 x Diamonds\n + Boost".
                            if(extraCreditsText == null)
                            {
                                extraCreditsText = "+ " + GetCreditText(commodity, _listing.Credit.Adjustments[i]);
                            }
                            else
                            {
                                extraCreditsText += "\n + " + GetCreditText(commodity, _listing.Credit.Adjustments[i]);
                            }
                        }
                    }
                }
                return extraCreditsText;
            }
        }

        public bool HasExtraCreditsInfo
        {
            get
            {
                // Rebuilds the whole ExtraCredits text on every read.
                return !string.IsNullOrEmpty(ExtraCredits);
            }
        }

        public string LocalizedPrice
        {
            get
            {
                return CommonServiceFactory.GetService<InAppPurchaseManager>().GetLocalizedPrice(_listing);
            }
        }

        public string OriginalPrice
        {
            get
            {
                // Returns the original price only when the first debit quantity differs from the
                // original listing's. An equal quantity yields null.
                if ((_listing.OriginalListing != null) &&
                    (_listing.Debit != null) && (_listing.OriginalListing.Debit != null) &&
                    (_listing.OriginalListing.Debit.Adjustments[0].Quantity != _listing.Debit.Adjustments[0].Quantity))
                {
                    return CommonServiceFactory.GetService<InAppPurchaseManager>().GetLocalizedPrice(_listing.OriginalListing);
                }

                return null;
            }
        }

        public string SavingsText
        {
            get
            {
                string savings = null;
                // A bonus of 1% or less gives null. Example: 0.25 with the fallback text gives
                // "<size=+5>25%</size>\nMORE!".
                if (_listing.PercentBonus > 0.01f)
                {
                    savings = string.Format(LocalizationManager.GetString("StorefrontPercentBonus", "{0}{1:0%}{2}\nMORE!", "Represents the percentage bonus shown on a storefront item."), "<size=+5>", _listing.PercentBonus, "</size>");
                }
                return savings;
            }
        }

        public string Quantity
        {
            get
            {
                if (_listing.Credit != null && _listing.Credit.Adjustments.NullSafeCount() > 0)
                {
                    int quantity = 0;
                    var commodity = CommonServiceFactory.GetService<TorneVik.Client.Services.CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(_listing.Credit.Adjustments[0].CommodityKey);
                    // If the first credit is a scratcher, the result is the sum of all scratcher
                    // adjustments, so 3 and 2 give "5". Otherwise only the first adjustment's
                    // quantity is used.
                    if (commodity.CategoryKey == "Scratchers")
                    {
                        foreach (var adjustment in _listing.Credit.Adjustments)
                        {
                            commodity = CommonServiceFactory.GetService<TorneVik.Client.Services.CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(adjustment.CommodityKey);
                            if (commodity != null && commodity.CategoryKey == "Scratchers")
                            {
                                quantity += adjustment.Quantity;
                            }
                        }
                    }
                    else
                    {
                        quantity = _listing.Credit.Adjustments[0].Quantity;
                    }
                    

                    return string.Format("{0:n0}", quantity,
                        CommodityStringHelper.GetSprite(_listing.Credit.Adjustments[0].CommodityKey, null, -5));
                }
                else
                {
                    // Listings without credit adjustments show a quantity of "1".
                    return "1";
                }                


            }
        }
        public bool IsOnSale
        {
            // Any listing with an OriginalListing counts as on sale, even when OriginalPrice is
            // null because the debit quantities match.
            get { return _listing.OriginalListing != null; }
        }

        public StoreListing Listing
        {
            get
            {
                return _listing;
            }
        }


    }





}
