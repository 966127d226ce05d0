using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A commodity in the manifest: its key, category, name and how it caps and recharges.
    /// </summary>
    [ProtoContract]
    public class CommodityDto
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public string CategoryKey { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int? Cap { get; set; }

        [ProtoMember(5)]
        public int? RechargeAmount { get; set; }

        [ProtoMember(6)]
        public TimeSpan? RechargeTime { get; set; }

        [ProtoMember(7)]
        public string CapIncreaseCommodityKey { get; set; }

        [ProtoMember(8)]
        public bool IsExternal { get; set; }
    }
}
