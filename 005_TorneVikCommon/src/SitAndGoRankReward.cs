/*
 * Pairs a list of rewards with a rank threshold and a ranking method, serialized under protobuf
 * tags one to three.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class SitAndGoRankReward
    {
        [ProtoMember(1)]
        public List<SitAndGoReward> Rewards { get; set; }
        [ProtoMember(2)]
        public int RankThreshold { get; set; }
        [ProtoMember(3)]
        public LeaderboardRankMethod RankMethod { get; set; }
    }
}
