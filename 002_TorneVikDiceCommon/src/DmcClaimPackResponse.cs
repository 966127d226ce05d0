/*
 * Protobuf response for claiming a pack, listing each collectible received as a commodity key, a
 * quantity and a MaxReached flag.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType( typeof( Response<>) )]
    public class DmcClaimPackResponse
    {
        [ProtoMember( 1 )]
        public List<DmcClaimedCollectibleDto> Collectibles { get; set; }
    }

    [ProtoContract]
    public class DmcClaimedCollectibleDto
    {
        [ProtoMember( 1 )]
        public string CommodityKey { get; set; }

        [ProtoMember( 2 )]
        public int Quantity { get; set; }

        /// <summary>
        /// Set per collectible, not once for the whole pack.
        /// </summary>
        [ProtoMember( 3 )]
        public bool MaxReached { get; set; }
    }
}
