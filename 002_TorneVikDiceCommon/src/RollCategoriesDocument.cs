using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// How often each score category was played and what it scored, keyed by category name.
    /// </summary>
    [ProtoContract]
    public class RollCategoriesDocument
    {
        [ProtoMember(1)]
        public long TotalPlayed { get; set; }

        [ProtoMember(2)]
        public DateTime CreationDate { get; set; }

        [ProtoMember(3)]
        public Dictionary<string, RollCategoryStat> Statistics { get; set; }
    }
}
