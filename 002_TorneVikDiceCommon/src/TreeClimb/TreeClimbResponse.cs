/*
 * Response body carrying the list of tree climb events, marked for the generic Response type.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class TreeClimbResponse
    {
        [ProtoMember(1)]
        public List<TreeClimbDto> Trees { get; set; }
    }
}
