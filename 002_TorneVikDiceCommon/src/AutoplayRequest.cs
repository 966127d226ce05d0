using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Asks the server to finish a game by itself, with the final scores kept within the given
    /// ranges.
    /// </summary>
    [ProtoContract]
    public class AutoplayRequest : Request
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public int? MinScore { get; set; }

        [ProtoMember(3)]
        public int? MaxScore { get; set; }

        [ProtoMember(4)]
        public int? OpponentMinScore { get; set; }

        [ProtoMember(5)]
        public int? OpponentMaxScore { get; set; }
    }
}
