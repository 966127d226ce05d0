/*
 * Protobuf-serialized snapshot of one user's achievement state: star counts, per-key progress and
 * pass values, completion times, a version number and a progress percentage. Every property is a
 * plain get/set over a private field with no validation or range checks, except TotalStarsEarned,
 * which is read-only and not serialized.
 */
namespace TorneVik.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using ProtoBuf;

    [ProtoContract]
    public class UserAchievementsV4Dto
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int userId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int stars;
        /// <summary>
        /// The constructor leaves all three dictionaries null, so readers must check for null
        /// before enumerating or indexing them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<int, int> progress;
        /// <summary>
        /// Pass is keyed by AchievementType, unlike Progress and Complete, which use int keys.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<AchievementType, int> pass;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<int, DateTime> complete;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int version;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int starsInInventory;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int totalStarsPossible;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int metaAchievementProgressPercentage;
        public UserAchievementsV4Dto()
        {
        }
        [ProtoMember(1)]
        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }
        [ProtoMember(2)]
        public int Stars
        {
            get { return this.stars; }
            set { this.stars = value; }
        }
        [ProtoMember(3)]
        public Dictionary<int, int> Progress
        {
            get { return this.progress; }
            set { this.progress = value; }
        }
        [ProtoMember(4)]
        public Dictionary<AchievementType, int> Pass
        {
            get { return this.pass; }
            set { this.pass = value; }
        }
        [ProtoMember(5)]
        public Dictionary<int, DateTime> Complete
        {
            get { return this.complete; }
            set { this.complete = value; }
        }
        [ProtoMember(6)]
        public int Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
        /// <summary>
        /// Derived alias with no ProtoMember, so it is not serialized; it simply returns Stars,
        /// e.g. Stars = 12 gives 12.
        /// </summary>
        public int TotalStarsEarned
        {
            get { return this.Stars; }
        }
        /// <summary>
        /// Tags 7 to 9 follow the unserialized property; tag numbers must stay fixed for existing
        /// serialized data to read back.
        /// </summary>
        [ProtoMember(7)]
        public int StarsInInventory
        {
            get { return this.starsInInventory; }
            set { this.starsInInventory = value; }
        }
        [ProtoMember(8)]
        public int TotalStarsPossible
        {
            get { return this.totalStarsPossible; }
            set { this.totalStarsPossible = value; }
        }
        /// <summary>
        /// The percentage is stored as an int with no clamping, so values outside 0 to 100 are kept
        /// as given.
        /// </summary>
        [ProtoMember(9)]
        public int MetaAchievementProgressPercentage
        {
            get { return this.metaAchievementProgressPercentage; }
            set { this.metaAchievementProgressPercentage = value; }
        }
    }
}
