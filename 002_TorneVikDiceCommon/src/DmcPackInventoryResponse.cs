/*
 * Protobuf response holding a list of prize-box packs and an integer MultiPackOpen value, each
 * bound to a fixed ProtoMember tag.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType( typeof( Response<>) )]
    public class DmcPackInventoryResponse
    {
        [ProtoMember( 1 )]
        public List<PrizeBoxDto> Packs { get; set; }


        [ProtoMember( 2 )]
        public int MultiPackOpen { get; set; }
    }
}
