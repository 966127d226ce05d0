using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.ScratchersV2
{
    /// <summary>
    /// One page of the player's scratchers; HasMore tells whether another page follows.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class ScratchersResponse
    {
        [ProtoMember(1)]
        public List<ScratcherDto> Scratchers { get; set; }

        [ProtoMember(2)]
        public bool HasMore { get; set; }
    }
}
