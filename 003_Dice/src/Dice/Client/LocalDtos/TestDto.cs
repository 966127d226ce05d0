using ProtoBuf;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// A small message kept in the type model for checking serialization.
    /// </summary>
    [ProtoContract]
    public class TestDto
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public int Size { get; set; }
    }
}
