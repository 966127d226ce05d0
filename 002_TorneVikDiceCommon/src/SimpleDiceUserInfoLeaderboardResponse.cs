using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SimpleDiceUserInfoLeaderboardResponse
    {
        [ProtoMember(1)]
        public List<LeaderboardDiceUserInfoEntry> Leaderboard { get; set; }
    }
}
