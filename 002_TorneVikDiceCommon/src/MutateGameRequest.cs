using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Base of every request that changes a running game; subclasses number their own fields
    /// from 101.
    /// </summary>
    [ProtoContract]
    public abstract class MutateGameRequest : Request
    {
        [ProtoMember(1)]
        public string GameId { get; set; }
    }
}
