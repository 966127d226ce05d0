/*
 * Suggests one user for a gifting game, with a games-played count and the AlreadyOwned flag.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.GiftingGame
{
    [ProtoContract]
    public class SuggestedGiftingGameUserDto
    {
        [ProtoMember(1)]
        public UserInfo User { get; set; }

        [ProtoMember(2)]
        public int GamesPlayed { get; set; }

        [ProtoMember(3)]
        public bool AlreadyOwned { get; set; }
    }
}
