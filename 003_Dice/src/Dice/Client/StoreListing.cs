/*
 * Wraps a store SKU DTO as a client-side listing that resolves its first debit and credit
 * commodities from the commodity manifest. For listings priced in USP that grant bonus rolls, it
 * also caches the cost of one roll. The DTO constructor copies the fields and computes that cost
 * once, so the cost reflects the manifest available at construction time.
 */
using UnityEngine;
using ProtoBuf;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class StoreListing : StoreListingSkuDto
    {
        /// <summary>
        /// Stays null with the parameterless constructor and for any listing that isn't
        /// USP-for-BonusRoll.
        /// </summary>
        private float? _costPerBonusRoll = null;

        public StoreListing() {}
        public StoreListing(StoreListingSkuDto dto) 
        {
            Credit = dto.Credit;
            Debit = dto.Debit;
            DisplayDetails = dto.DisplayDetails;
            FallbackListing = dto.FallbackListing;
            IapSku = dto.IapSku;
            Name = dto.Name;
            OriginalListing = dto.OriginalListing;
            PurchaseLimitPerCustomer = dto.PurchaseLimitPerCustomer;

            _costPerBonusRoll = ComputeCostPerBonusRoll();
        }
        /// <summary>
        /// Not copied from the DTO; callers assign this and OrdinalIndex after construction.
        /// </summary>
        public float PercentBonus { get; set; }
        public int OrdinalIndex { get; set; }
        /// <summary>
        /// Returns null when there is no debit, no adjustments, no registered commodity service or
        /// no manifest yet; only the first adjustment is considered.
        /// </summary>
        public DiceCommodityDto FirstDebitCommodity
        {
            get
            {
                DiceCommodityDto retVal = null;
                if (Debit != null && Debit.Adjustments.NullSafeCount() > 0 &&
                    CommonServiceFactory.ServiceExists<CommodityService<DiceCommodityDto>>())
                {
                    var manifest = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest;
                    if (manifest != null)
                    {
                        retVal = manifest.GetCommodity(Debit.Adjustments[0].CommodityKey);
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Unlike the debit getter, this one does not check that the service and manifest exist, so
        /// both must be in place before it is read.
        /// </summary>
        public DiceCommodityDto FirstCreditCommodity
        {
            get
            {
                DiceCommodityDto retVal = null;
                if (Credit != null && Credit.Adjustments.NullSafeCount() > 0)
                {
                    retVal = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(Credit.Adjustments[0].CommodityKey);
                }

                return retVal;
            }
        }

        public float? CostPerBonusRoll 
        { 
            get { return _costPerBonusRoll; } 
        }

        /// <summary>
        /// Example: a debit of 499 USP and a credit of 50 BonusRoll gives 499 / 50 = 9.98 per roll;
        /// the float casts keep the fraction instead of dividing as integers.
        /// </summary>
        private float? ComputeCostPerBonusRoll()
        {
            float? retVal = null;
            var debitCommodity = this.FirstDebitCommodity;
            if (debitCommodity != null && debitCommodity.Key == "USP")
            {
                var creditCommodity = this.FirstCreditCommodity;
                if (creditCommodity != null && creditCommodity.Key == "BonusRoll") 
                {
                    // Debit amount is in cents but it's been translated for gameplay so that 1 cent = 1 star point so we treat it as such. 
                    retVal = (float)Debit.Adjustments[0].Quantity / (float)Credit.Adjustments[0].Quantity;
                }
            }
            return retVal;
        }

        public override string ToString()
        {
            return string.Format("[StoreListing: PercentBonus={0}, FirstDebitCommodity={1}, FirstCreditCommodity={2}, CostPerBonusRoll={3}]", PercentBonus, FirstDebitCommodity, FirstCreditCommodity, CostPerBonusRoll);
        }
    }
}
