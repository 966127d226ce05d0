/*
 * Request to redeem the scratchers whose ids are listed.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.ScratchersV2
{
    [ProtoContract]
    public class RedeemScratchersRequest : Request
    {
        [ProtoMember(1)]
        public List<string> Ids { get; set; }
    }
}
