using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The leaderboard among the player's buddies, with friends who could be invited to it.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BuddiesLeaderboardDiceUserInfoResponse
    {
        [ProtoMember(1)]
        public List<LeaderboardDiceUserInfoEntry> Leaderboard { get; set; }

        [ProtoMember(2)]
        public List<PlayerEntry> InviteList { get; set; }

        [ProtoMember(3)]
        public List<string> Messages { get; set; }
    }
}
