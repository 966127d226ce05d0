/*
 * Response body holding a list of scratcher types, marked for use inside the generic Response
 * type.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.ScratchersV2
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class ScratcherTypesResponse
    {
        [ProtoMember(1)]
        public List<ScratcherTypeDto> ScratcherTypes { get; set; }
    }
}
