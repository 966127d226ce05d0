/*
 * Holds one achievement's progress, keyed by Id, as a protobuf-net contract: the metric amount
 * reached, its status and an optional ValidTo time.
 */
using System;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class AchievementProgressDto
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public long MetricProgress { get; set; }

        [ProtoMember(3)]
        public AchievementStatus Status { get; set; }

        [ProtoMember(4)]
        public virtual DateTime? ValidTo { get; set; }
    }
}
