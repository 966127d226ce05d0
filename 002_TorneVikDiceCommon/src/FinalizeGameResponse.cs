/*
 * Finalize result reuses GameResponse's game state unchanged, marked for the generic Response
 * type.
 */
using ProtoBuf;

using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract, ProtobufGenericType(typeof(Response<>))]
    public class FinalizeGameResponse : GameResponse
    {
        
    }
}
