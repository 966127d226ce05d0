/*
 * Carries a list of commodity summaries as a protobuf payload; the list stays null unless
 * assigned, since the constructor sets nothing.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
        [ProtoContract, ProtobufGenericType(typeof(Response<>))]
        public class CommoditiesResponse
        {
            public CommoditiesResponse()
            {

            }

            [ProtoMember(1)]
            public List<BasicCommodityInfo> Commodities { get; set; }
        }
}
