/*
 * Pairs a user's info with the rivalry record shown for them.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Rivalry
{
    [ProtoContract]
    public class RivalUserDto
    {
        [ProtoMember(1)]
        public RivalryDto Rivalry { get; set; }

        [ProtoMember(2)]
        public UserInfo User { get; set; }
    }
}
