/*
 * A turn entry pairing a user id with the time it was recorded.
 */
using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class Turn
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public DateTime Timestamp { get; set; }
    }
}
