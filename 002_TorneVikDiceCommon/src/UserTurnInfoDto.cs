using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The buffs a player had active on a turn.
    /// </summary>
    [ProtoContract]
    public class UserTurnInfoDto
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public List<string> ActiveBuffIds { get; set; }
    }
}
