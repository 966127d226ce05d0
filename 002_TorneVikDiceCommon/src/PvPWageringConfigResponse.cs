/*
 * Protobuf response pairing the wagering configuration with its list of tiers; either member may
 * be null when unassigned.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PvPWageringConfigResponse
    {
        [ProtoMember(1)]
        public PvPWageringConfigDto Configuration { get; set; }

        [ProtoMember(2)]
        public List<PvPWageringTierDto> Tiers { get; set; }
    }
}
