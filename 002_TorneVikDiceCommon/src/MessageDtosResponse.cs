/*
 * Returns a list of messages, paired through ProtobufGenericType with Response<>.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class MessageDtosResponse
    {
        [ProtoMember(1)]
        public List<MessageDto> Messages { get; set; }
    }
}
