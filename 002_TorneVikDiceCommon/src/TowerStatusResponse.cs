/*
 * Protobuf contract whose single field 1 wraps a tower status model.
 */
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class TowerStatusResponse
    {
        [ProtoMember(1)]
        public TowerStatusModel Status { get; set; }
    }
}
