using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The rewards waiting in the user's inbox, and the version they belong to.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class UnclaimedRewardsResponse
    {
        [ProtoMember(1)]
        public List<RewardInboxEntryModel> UnclaimedRewards { get; set; }

        [ProtoMember(2)]
        public string Version { get; set; }
    }
}
