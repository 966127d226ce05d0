/*
 * Wraps the list of active sit-and-go tiers as a protobuf response payload.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SitAndGoListModel
    {
        [ProtoMember(1)]
        public List<SitAndGoTierModel> ActiveTiers { get; set; }
    }
}
