/*
 * Protobuf response mapping each integer user key to that user's stats in field 1; the map starts
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class UsersStatsResponse
    {
        [ProtoMember(1)]
        public Dictionary<int, StatsResponse> StatsResponsesPerUser { get; set; }
    }
}
