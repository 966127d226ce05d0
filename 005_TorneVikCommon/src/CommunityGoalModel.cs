using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The shared goal of a community event: tiers of event currency in ascending order, and the
    /// rewards for completing it.
    /// </summary>
    [ProtoContract]
    public class CommunityGoalModel
    {
        [ProtoMember(1)]
        public string Title { get; set; }

        [ProtoMember(2)]
        public List<CommunityTierModel> Tiers { get; set; }

        [ProtoMember(3)]
        public List<CommunityEventRewardInfoModel> CompletionRewards { get; set; }
    }
}
