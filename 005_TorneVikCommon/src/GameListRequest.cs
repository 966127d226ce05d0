using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Asks for the user's games; the server leaves out those the client holds at their current
    /// version.
    /// </summary>
    [ProtoContract]
    public class GameListRequest : Request
    {
        [ProtoMember(1)]
        public List<GameVersionDto> ExistingGames { get; set; }

        [ProtoMember(2)]
        public int UserId { get; set; }
    }
}
