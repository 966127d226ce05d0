using System;
using ProtoBuf;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// A user's experience points and when they were fetched.
    /// </summary>
    [ProtoContract]
    public class XP
    {
        public XP()
        {
        }

        public XP(int xpCount)
        {
            XpCount = xpCount;
            LastFetched = DateTime.UtcNow;
        }

        [ProtoMember(1)]
        public int XpCount { get; set; }

        [ProtoMember(2)]
        public DateTime LastFetched { get; set; }
    }
}
