using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A user's stats, each as text under its stat name, and the traits the stats earned.
    /// </summary>
    [ProtoContract]
    public class StatsResponse
    {
        [ProtoMember(1)]
        public Dictionary<string, string> StatsStrings { get; set; }

        [ProtoMember(2)]
        public List<UserBehaviorDto> Behaviors { get; set; }

        /// <summary>
        /// The same stats as StatsStrings.
        /// </summary>
        public Dictionary<string, string> Stats
        {
            get { return StatsStrings; }
        }
    }
}
