using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A game the client holds and the version it holds, so the server sends only newer games.
    /// </summary>
    [ProtoContract]
    public class GameVersionDto
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public ulong Version { get; set; }
    }
}
