using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Whose turn it is in a game.
    /// </summary>
    [ProtoContract]
    public class TurnState
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public int PlayerId { get; set; }
    }
}
