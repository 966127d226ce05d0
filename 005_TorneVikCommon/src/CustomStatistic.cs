using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A named statistic, aggregated over the games that meet the condition.
    /// </summary>
    [ProtoContract]
    public class CustomStatistic
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }

        [ProtoMember(3)]
        public AggregationMethod AggregationMethod { get; set; }

        [ProtoMember(4)]
        public Condition Condition { get; set; }
    }
}
