/*
 * Generic protobuf leaderboard page that holds entries typed by a UserInfo subclass and a long
 * total count kept apart from the list.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SimpleLeaderboardResponse<T> where T : UserInfo, new()
    {
        [ProtoMember(1)]
        public List<LeaderboardEntry<T>> Leaderboard { get; set; }
        [ProtoMember(2)]
        public long TotalCount { get; set; }
    }
}
