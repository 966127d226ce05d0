/*
 * Pairs a recurring challenge with a current time under protobuf tags, marked with
 * ProtobufGenericType for Response<>.
 */
using System;
using ProtoBuf;

namespace TorneVik.Common.RecurringChallenges
{
    using TorneVik.Common;

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class RecurringChallengeResponse
    {
        [ProtoMember( 1 )]
        public RecurringChallengeDto Challenge { get; set; }

        [ProtoMember( 2 )]
        public DateTime CurrentTime { get; set; }
    }
}
