using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// What accepting one aid request gave, or the error that stopped it.
    /// </summary>
    [ProtoContract]
    public class AcceptAidResult
    {
        [ProtoMember(1)]
        public Error Error { get; set; }

        [ProtoMember(2)]
        public FacebookClientRequest Request { get; set; }

        [ProtoMember(3)]
        public List<CommodityCredit> Rewards { get; set; }
    }
}
