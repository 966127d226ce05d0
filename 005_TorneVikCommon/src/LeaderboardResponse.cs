/*
 * Protobuf leaderboard page types. LeaderboardResponse<T> carries entries typed by a player class
 * T, plus the total entry count and standings. LeaderboardUserInfoResponse has the same shape
 * fixed to UserInfo. Its converting constructor takes a LeaderboardResponse<UserInfo>, copies the
 * count and standings, and rebuilds each entry as a LeaderboardUserInfoEntry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class LeaderboardResponse<T> where T : UserInfo, new()
    {
        /// <summary>
        /// Changing any ProtoMember number breaks reading data written under the old number.
        /// </summary>
        [ProtoMember(1)] public List<LeaderboardEntry<T>> Leaderboard { get; set; }
        [ProtoMember(2)] public Int64 TotalEntries { get; set; }
        [ProtoMember(3)] public StandingsResponse Standings { get; set; }
    }

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class LeaderboardUserInfoResponse
    {
        [ProtoMember(1)] public List<LeaderboardUserInfoEntry> Leaderboard { get; set; }
        [ProtoMember(2)] public Int64 TotalEntries { get; set; }
        [ProtoMember(3)] public StandingsResponse Standings { get; set; }

        /// <summary>
        /// An empty list is sent as nothing, so a page with no entries still reads as an empty list
        /// rather than null.
        /// </summary>
        public LeaderboardUserInfoResponse()
        {
            Leaderboard = new List<LeaderboardUserInfoEntry>();
        }

        /// <summary>
        /// Standings is shared with r rather than copied. r and r.Leaderboard must be non-null,
        /// since Count is read before the loop.
        /// </summary>
        public LeaderboardUserInfoResponse(LeaderboardResponse<UserInfo> r)
        {
            TotalEntries = r.TotalEntries;
            Standings = r.Standings;
            // Sized to the source count, so adding every entry needs no regrowth.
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

    [ProtoContract]
    public class LeaderboardEntry<T> where T : UserInfo, new()
    {
        [ProtoMember(1)] public Int32 UserId { get; set; }
        [ProtoMember(2)] public Int64 Rank { get; set; }
        [ProtoMember(3)] public Int64? DisplayRank { get; set; }
        [ProtoMember(4)] public Int64 Score { get; set; }
        [ProtoMember(5)] public T Player { get; set; }
    }

    [ProtoContract]
    public class LeaderboardUserInfoEntry
    {
        /// <summary>
        /// Field numbers 1 to 5 and their types mirror LeaderboardEntry&lt;T&gt;, so with T as
        /// UserInfo both entry types have the same wire layout.
        /// </summary>
        [ProtoMember(1)] public Int32 UserId { get; set; }
        [ProtoMember(2)] public Int64 Rank { get; set; }
        [ProtoMember(3)] public Int64? DisplayRank { get; set; }
        [ProtoMember(4)] public Int64 Score { get; set; }
        [ProtoMember(5)] public UserInfo Player { get; set; }
    }
}
