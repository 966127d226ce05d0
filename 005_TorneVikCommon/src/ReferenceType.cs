using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// What an inventory change refers to; laid out like LedgerEntryType.
    /// </summary>
    [ProtoContract]
    public class ReferenceType
    {
        public static readonly ReferenceType Game = new ReferenceType { InternalValue = "Game" };

        [ProtoMember(1)]
        public string InternalValue { get; set; }

        [ProtoMember(2)]
        public string TitanGameType { get; set; }

        [ProtoMember(3)]
        public int? LegacyValue { get; set; }
    }
}
