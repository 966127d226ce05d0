using ProtoBuf;
using TorneVik.Common;
using System.Collections.Generic;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType( typeof( Response<>) )]
    public class DiceMasterCollectionsResponse
    {
        /// <summary>
        /// Gets or sets the dice master collections currently owned by this user.
        /// </summary>
        /// <value>
        /// The dice master collections currently owned by this user.
        /// </value>
        [ProtoMember( 1 )]
        public List<DmcCollectionDto> Collections { get; set; }
    }
}
