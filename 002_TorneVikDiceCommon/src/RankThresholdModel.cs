using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Wins, and master win streak, a player needs to reach a rank.
    /// </summary>
    [ProtoContract]
    public class RankThresholdModel
    {
        [ProtoMember(1)]
        public int Wins { get; set; }

        [ProtoMember(2)]
        public int WinStreak { get; set; }
    }
}
