using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A tier of a community goal: the event currency the community must earn, and its rewards.
    /// </summary>
    [ProtoContract]
    public class CommunityTierModel
    {
        [ProtoMember(1)]
        public int EventCurrencyQuantity { get; set; }

        [ProtoMember(2)]
        public List<RewardModel> Rewards { get; set; }
    }
}
