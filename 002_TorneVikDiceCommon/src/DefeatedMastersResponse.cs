/*
 * Protobuf payload holding a list of DefeatedMasterModel entries, marked for use with the generic
 * Response type.
 */
using System.Collections.Generic;

using ProtoBuf;

using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract, ProtobufGenericType(typeof(Response<>))]
    public class DefeatedMastersResponse
    {
        [ProtoMember(1)]
        public List<DefeatedMasterModel> DefeatedMasters { get; set; }
    }
}
