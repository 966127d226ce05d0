using ProtoBuf;

using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Standard typed response back for any TCP game call 
    /// </summary>
    [ProtoContract, ProtobufGenericType(typeof(Response<>))]
    public class GameResponse : GameStateModel
    {
        
    }
}
