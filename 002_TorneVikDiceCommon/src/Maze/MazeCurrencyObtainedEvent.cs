/*
 * Domain event that carries an obtained maze currency quantity as protobuf field 1.
 */
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    [ServerEventData]
    public class MazeCurrencyObtainedEvent : IDomainEvent
    {
        [ProtoMember(1)]
        public int Quantity { get; set; }
    }
}
