using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A user as the dice game shows them, adding the ranked standing to the common user fields.
    /// </summary>
    [ProtoContract]
    public class DiceUserInfo : UserInfo
    {
        [ProtoMember(201)]
        public RankedPlayRankModel RankedPlayRank { get; set; }
    }
}
