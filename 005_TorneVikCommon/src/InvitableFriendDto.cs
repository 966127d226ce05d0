using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A Facebook friend who does not play yet and can be invited, with what the invite earns.
    /// </summary>
    [ProtoContract]
    public class InvitableFriendDto
    {
        [ProtoMember(1)]
        public string InviteToken { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string PictureUrl { get; set; }

        [ProtoMember(4)]
        public List<LineItemAdjustmentDto> Incentives { get; set; }
    }
}
