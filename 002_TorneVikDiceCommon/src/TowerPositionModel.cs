/*
 * Protobuf model of a tower position, holding a tier index and a master challenge index as fields
 * 1 and 2.
 */
using ProtoBuf;
using System.Diagnostics.CodeAnalysis;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class TowerPositionModel : ITowerPosition
    {
        public TowerPositionModel()
        {
        }

        /// <summary>
        /// Copies both indexes from the given position; passing null throws a
        /// NullReferenceException.
        /// </summary>
        public TowerPositionModel(ITowerPosition position)
        {
            TierIndex = position.TierIndex;
            MasterChallengeIndex = position.MasterChallengeIndex;
        }

        [ProtoMember(1)]
        public int TierIndex { get; set; }

        [ProtoMember(2)]
        public int MasterChallengeIndex { get; set; }
    }
}
