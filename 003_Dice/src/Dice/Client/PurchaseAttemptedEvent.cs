/*
 * Domain event describing a purchase attempt: its result, amounts, sale flag, SKUs and context.
 * The listing constructor copies what it can from a store listing, and the remaining properties
 * are set by whoever raises the event.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class PurchaseAttemptedEvent : IDomainEvent
    {
        public PurchaseAttemptedEvent()
        {
        }

        public PurchaseAttemptedEvent(StoreListingSkuDto listing, string context)
        {
            // With a null listing every property keeps its default, including Context, which is
            // assigned only inside this check.
            if (listing != null)
            {
                GameSku = listing.Name;
                StoreSku = listing.IapSku;
                // Both amounts take the first debit adjustment's quantity, so they are equal here.
                // They stay 0 when there is no debit or no adjustments.
                if (listing.Debit != null && listing.Debit.Adjustments.NullSafeCount() > 0)
                    AmountUs = AmountLocal = listing.Debit.Adjustments[0].Quantity;
                // Any listing that refers to an original listing counts as on sale.
                IsOnSale = (listing.OriginalListing != null);
                Context = context;
            }
        }

        public bool Success { get; set; }
        public string Error { get; set; }
        public int AmountLocal { get; set; }
        public int AmountUs { get; set; }
        public string LocalCurrencyType { get; set; }
        public bool IsOnSale { get; set; }
        public string StoreSku { get; set; }
        public string GameSku { get; set; }
        public string Context { get; set; }

        /// <summary>
        /// Context is not included in this text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[PurchaseAttemptedEvent: Success={0}, Error={1}, AmountLocal={2}, AmountUs={3}, LocalCurrencyType={4}, IsOnSale={5}, StoreSku={6}, GameSku={7}]", Success, Error, AmountLocal, AmountUs, LocalCurrencyType, IsOnSale, StoreSku, GameSku);
        }
    }
}
