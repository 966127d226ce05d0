/*
 * Server event listing the scratchers a player just received, with a flag for those obtained from
 * the store.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.ScratchersV2
{
    [ProtoContract]
    [ServerEventData]
    public class ScratcherObtainedEvent : IDomainEvent
    {
        [ProtoMember(1)]
        public List<ScratcherDto> Scratchers { get; set; }

        [ProtoMember(2)]
        public bool FromStore { get; set; }
    }
}
