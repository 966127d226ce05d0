using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace Dice.Client
{
    /// <summary>
    /// Serialized with protobuf-net. The dictionary is member 1, and that number must stay the same
    /// for saved data to read back.
    /// </summary>
    [ProtoContract()]
    public class PurchaseState
    {
        public PurchaseState()
        {
            StoreListingsPurchasedCounts = new Dictionary<string, int>();
        }

        /// <summary>
        /// Mapping of the storelisting name to the number of purchases of that item by the current player
        /// </summary>
        [ProtoMember(1)]
        public Dictionary<string, int> StoreListingsPurchasedCounts { get; set; }

        /// <summary>
        /// A name not yet present counts as 0, so the first purchase stores 1. A null name throws.
        /// </summary>
        public void IncrementListingPurchased(string name)
        {
            int currentCount = 0;
            StoreListingsPurchasedCounts.TryGetValue(name, out currentCount);
            StoreListingsPurchasedCounts[name] = currentCount + 1;
        }

        public int GetNumPurchased(string name)
        {
            int currentCount = 0;
            StoreListingsPurchasedCounts.TryGetValue(name, out currentCount);
            return currentCount;
        }
    }
}
