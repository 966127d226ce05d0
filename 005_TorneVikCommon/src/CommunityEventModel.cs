using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A community event: players earn its currency toward a shared community goal and their
    /// own personal goal until it ends.
    /// </summary>
    [ProtoContract]
    public class CommunityEventModel
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public DateTime EndDate { get; set; }

        [ProtoMember(4)]
        public string CommodityKey { get; set; }

        [ProtoMember(5)]
        public int CommunityEventCurrency { get; set; }

        [ProtoMember(6)]
        public CommunityGoalModel CommunityGoalConfig { get; set; }

        [ProtoMember(7)]
        public PersonalGoalModel PersonalGoalConfig { get; set; }
    }
}
