/*
 * Carries club settings as plain numbers: the member capacity, co-leader and level limits, the
 * search set size, and the creation and premium-image costs together with the CostCurrency string
 * they are given in.
 */
namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    public class ClubConfigsDto
    {
        [ProtoBuf.ProtoMember(1)]
        public int MaxMemberCapacity { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int SearchSetSize { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int MaxCoLeaders { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string CostCurrency { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public int CreationCost { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public int PremiumImageCost { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public int MaximumLevel { get; set; }
    }
}
