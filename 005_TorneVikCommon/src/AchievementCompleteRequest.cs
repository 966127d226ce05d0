using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// AchievementCompleteRequest is used to identify which achievements have been completed by a user.
    /// </summary>
    [ProtoContract]
    public class AchievementCompleteRequest : Request
    {
        /// <summary>
        /// For serialization use only.
        /// </summary>
        public AchievementCompleteRequest() { }

        /// <summary>
        /// The ids of the newly completed achievements.
        /// </summary>
        [ProtoMember(1)]
        public List<int> Ids { get; set; }
    }
}
