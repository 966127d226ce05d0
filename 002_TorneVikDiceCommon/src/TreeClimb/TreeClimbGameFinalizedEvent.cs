using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    /// <summary>
    /// Raised when a game played for a tree climb ends, with both scores.
    /// </summary>
    [ProtoContract]
    [ServerEventData]
    public class TreeClimbGameFinalizedEvent : IDomainEvent
    {
        [ProtoMember(1)]
        public string TreeKey { get; set; }

        [ProtoMember(2)]
        public bool? Won { get; set; }

        [ProtoMember(3)]
        public int CurrentScore { get; set; }

        [ProtoMember(4)]
        public string GameId { get; set; }

        [ProtoMember(5)]
        public int OpponentScore { get; set; }
    }
}
