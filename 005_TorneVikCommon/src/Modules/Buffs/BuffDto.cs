/*
 * Describes a buff definition tied to a commodity by CommodityKey, with category, type, display
 * texts, an icon and free-form string MetaData.
 */
using System;
using System.Collections.Generic;

namespace TorneVik.Common.Modules.Buffs
{
    /// <summary>
    /// A buff a commodity grants, and how long it lasts.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class BuffDto
    {
        [ProtoBuf.ProtoMember(1)]
        public string Id { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string CommodityKey { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public string Category { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string Type { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public string Name { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public string Description { get; set; }
        /// <summary>
        /// Null means no duration is set. By default, protobuf-net writes a TimeSpan in its own
        /// bcl.TimeSpan message form.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        public TimeSpan? Duration { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public string IconName { get; set; }
        /// <summary>
        /// An empty dictionary arrives as null.
        /// </summary>
        [ProtoBuf.ProtoMember(9)]
        public Dictionary<string, string> MetaData { get; set; }
    }
}
