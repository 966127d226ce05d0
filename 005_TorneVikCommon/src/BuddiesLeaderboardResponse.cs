/*
 * Protobuf responses for a buddies leaderboard: a generic form whose entries carry a player type
 * T, and a non-generic form fixed to UserInfo. The non-generic form is built from a
 * BuddiesLeaderboardResponse<UserInfo> by its converting constructor. That constructor rebuilds
 * each LeaderboardEntry<UserInfo> as a LeaderboardUserInfoEntry with the same five fields, and
 * passes the invite list and messages through unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BuddiesLeaderboardResponse<T> where T : UserInfo, new()
    {
        [ProtoMember(1)] public List<LeaderboardEntry<T>> Leaderboard { get; set; }

        [ProtoMember(2)] public List<PlayerEntry> InviteList { get; set; }
        [ProtoMember(3)] public List<string> Messages { get; set; }
    }

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BuddiesLeaderboardUserInfoResponse
    {
        [ProtoMember(1)] public List<LeaderboardUserInfoEntry> Leaderboard { get; set; }
        [ProtoMember(2)] public List<PlayerEntry> InviteList { get; set; }
        [ProtoMember(3)] public List<String> Messages { get; set; }

        /// <summary>
        /// An empty list is sent as nothing, so a page with no entries or none to invite still reads as empty lists
        /// rather than null.
        /// </summary>
        public BuddiesLeaderboardUserInfoResponse()
        {
            Leaderboard = new List<LeaderboardUserInfoEntry>();
            InviteList = new List<PlayerEntry>();
        }

        /// <summary>
        /// Messages and InviteList are assigned by reference, so the new response shares those
        /// lists with r. r and r.Leaderboard must be non-null, because Count is read.
        /// </summary>
        public BuddiesLeaderboardUserInfoResponse(BuddiesLeaderboardResponse<UserInfo> r)
        {
            Messages = r.Messages;
            InviteList = r.InviteList;
            // Pre-sized to the source count, and entries keep their source order.
            Leaderboard = new List<LeaderboardUserInfoEntry>(r.Leaderboard.Count);
            foreach (LeaderboardEntry<UserInfo> entry in r.Leaderboard)
            {
                Leaderboard.Add(new LeaderboardUserInfoEntry
                {
                    UserId = entry.UserId,
                    Rank = entry.Rank,
                    DisplayRank = entry.DisplayRank,
                    Score = entry.Score,
                    Player = entry.Player
                });
            }
        }
    }
}
