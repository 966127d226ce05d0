using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.ScratchersV2
{
    /// <summary>
    /// How many scratchers of the old kind the player still holds.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class LegacyScratcherCountResponse
    {
        [ProtoMember(1)]
        public int Count { get; set; }
    }
}
