using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The player's games: those to show in the list, and finished ones kept hidden.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class GameListResponse
    {
        [ProtoMember(1)]
        public IList<GameInfoDto> ShowGames { get; set; }

        [ProtoMember(2)]
        public IList<GameInfoDto> HideGames { get; set; }
    }
}
