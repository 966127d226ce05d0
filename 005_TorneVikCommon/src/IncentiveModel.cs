using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// What a player earns for taking an action, such as playing a suggested match.
    /// </summary>
    [ProtoContract]
    public class IncentiveModel : ICommodityReward
    {
        [ProtoMember(1)]
        public string CommodityKey { get; set; }

        [ProtoMember(2)]
        public int Quantity { get; set; }
    }
}
