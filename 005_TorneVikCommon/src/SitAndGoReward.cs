using ProtoBuf;
using TorneVik.Common.PrizeBoxes;

namespace TorneVik.Common
{
    [ProtoContract]
    public class SitAndGoReward : ICommodityReward
    {
        public SitAndGoReward()
        {
            
        }

        /// <summary>
        /// Copies the credit's values, and CategoryKey fills both CategoryKey and
        /// CommodityCategoryKey, so the two always match after this constructor runs. A null prize
        /// throws here.
        /// </summary>
        public SitAndGoReward(ICommodityCredit prize)
        {
            this.CommodityKey = prize.CommodityKey;
            this.CategoryKey = prize.CategoryKey;
            this.CommodityCategoryKey = prize.CategoryKey;
            this.Quantity = prize.Quantity;
        }

        /// <summary>
        /// The CommodityKey of the prize
        /// </summary>
        [ProtoMember(1)]
        public string CommodityKey { get; set; }

        /// <summary>
        /// The quantity of the prize
        /// </summary>
        [ProtoMember(2)]
        public int Quantity { get; set; }

        /// <summary>
        /// The CategoryKey of the prize
        /// </summary>
        [ProtoMember(3)]
        public string CategoryKey { get; set; }

        /// <summary>
        /// Sent as its own field 4 even though this constructor gives it the same value as
        /// CategoryKey.
        /// </summary>
        [ProtoMember(4)]
        public string CommodityCategoryKey { get; set; }
    }
}
