using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Dice.Common;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// Suggested opponents saved between launches.
    /// </summary>
    [ProtoContract]
    public class SuggestedUsersCache
    {
        /// <summary>
        /// An empty list is saved as nothing, so a cache saved without suggestions still reads back as
        /// an empty list rather than null.
        /// </summary>
        public SuggestedUsersCache()
        {
            LastRefreshed = DateTime.UtcNow;
            SuggestedUsers = new List<SuggestedUser>();
        }

        [ProtoMember(1)]
        public DateTime LastRefreshed { get; set; }

        [ProtoMember(2)]
        public List<SuggestedUser> SuggestedUsers { get; set; }

        [ProtoMember(3)]
        public SuggestedUser MatchOfTheDay { get; set; }
    }
}
