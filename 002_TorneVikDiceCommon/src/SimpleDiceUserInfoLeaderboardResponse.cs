using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SimpleDiceUserInfoLeaderboardResponse
    {
        /// <summary>
        /// An empty list is sent as nothing, so a page past the last entry still reads as an empty
        /// list rather than null.
        /// </summary>
        public SimpleDiceUserInfoLeaderboardResponse()
        {
            Leaderboard = new List<LeaderboardDiceUserInfoEntry>();
        }

        [ProtoMember(1)]
        public List<LeaderboardDiceUserInfoEntry> Leaderboard { get; set; }
    }
}
