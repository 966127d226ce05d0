/*
 * Protobuf contract that carries an array of tower info models as field 1.
 */
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class TowersResponse
    {
        [ProtoMember(1)]
        public TowerInfoModel[] Towers { get; set; }
    }
}
