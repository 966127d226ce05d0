/*
 * Protobuf data contracts for community events: a reward record linking an event key to a
 * commodity, category and quantity, and a wrapper holding a list of events.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class CommunityEventRewardInfoModel
    {
        /// <summary>
        /// Field numbers identify members on the wire, so changing them breaks reading previously
        /// serialized data.
        /// </summary>
        [ProtoMember(1)]
        public string CommunityEventKey { get; set; }
        
        [ProtoMember(2)]
        public string CommodityKey { get; set; }
        
        [ProtoMember(3)]
        public string CategoryKey { get; set; }
        
        [ProtoMember(4)]
        public decimal Quantity { get; set; }
    }

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class CommunityEventsListModel
    {
        [ProtoMember(1)]
        public List<CommunityEventModel> Events { get; set; }
    }
}
