/*
 * Holds one seat of a dice-master game: identity, projected and actual score, equipped vanity
 * items, board state with its version, last roll, do-over status and an emoji image path.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class GamePlayerModel
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public int ProjectedScore { get; set; }

        [ProtoMember(5)]
        public EquippedVanityItemsModel EquippedVanityItems { get; set; }

        [ProtoMember(6)]
        public int Score { get; set; }

        [ProtoMember(7)]
        public ClientGameStateModel State { get; set; }

        [ProtoMember(8)]
        public TurnModel LastRoll { get; set; }

        /// <summary>
        /// An int here, unlike the ulong? StateVersion on PlayerDto.
        /// </summary>
        [ProtoMember(9)]
        public int StateVersion { get; set; }

        [ProtoMember(10)]
        public DoOverStatusModel DoOverStatus { get; set; }

        [ProtoMember(11)]
        public string EmojiImagePath { get; set; }
    }
}
