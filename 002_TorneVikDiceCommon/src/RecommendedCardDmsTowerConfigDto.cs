/*
 * Holds two lists of integer tower identifiers, one for priority towers and one for hidden towers,
 * tagged 1 and 2.
 */
using System.Diagnostics;
using System.Collections.Generic;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RecommendedCardDmsTowerConfigDto
    {
        public RecommendedCardDmsTowerConfigDto() {}

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _priorityTowers;
        [global::ProtoBuf.ProtoMember(1)]
        public List<int> PriorityTowers
        {
            get { return _priorityTowers; }
            // The setter stores the caller's list reference as it is, so later changes to that
            // list show through this property.
            set
            {
                _priorityTowers = value;
            }
        }

        /// <summary>
        /// Nothing here prevents the same identifier from appearing in both lists or more than once
        /// in one list. Deciding what such overlaps mean is left to callers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<int> _hiddenTowers;
        [global::ProtoBuf.ProtoMember(2)]
        public List<int> HiddenTowers
        {
            get { return _hiddenTowers; }
            set
            {
                _hiddenTowers = value;
            }
        }
    }
}
