/*
 * Protobuf contract for one seat in a game-list summary, built by GameInfoDto.ToPlayerInfo from a
 * PlayerDto.
 */
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Common.Presence;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One side of a game as the game list shows it, without the board.
    /// </summary>
    [ProtoContract]
    public class PlayerInfoDto
    {
        /// <summary>
        /// Compared with UsersTurn in Populate and with OpponentUserId in GetOpponentPlayerInfo.
        /// </summary>
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public int Score { get; set; }

        [ProtoMember(5)]
        public string PictureUrlSmall { get; set; }

        [ProtoMember(6)]
        public string PictureUrlMedium { get; set; }

        [ProtoMember(7)]
        public string PictureUrlLarge { get; set; }

        /// <summary>
        /// ToPlayerInfo does not set it, so summaries built from a GameDto carry null here.
        /// </summary>
        [ProtoMember(8)]
        public string Skin { get; set; }

        [ProtoMember(9)]
        public int Level { get; set; }

        [ProtoMember(10)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        [ProtoMember(11)]
        public RankedPlayRankModel RankedPlayRank { get; set; }

        [ProtoMember(12)]
        public LastRollDto LastRoll { get; set; }

        /// <summary>
        /// Taken from the PlayerDto's State.TurnCount, or 0 when that state is null.
        /// </summary>
        [ProtoMember(13)]
        public int TurnCount { get; set; }

        [ProtoMember(14)]
        public PresenceDto Presence { get; set; }

        [ProtoMember(15)]
        public UserPicture UserPicture { get; set; }
    }
}
