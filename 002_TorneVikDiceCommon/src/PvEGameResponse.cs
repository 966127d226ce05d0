/*
 * Wraps a PvE game state as a protobuf Response payload, adding no members.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PvEGameResponse : PvEGameStateModel
    {

    }
}
