using System.Collections.Generic;
using ProtoBuf;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// The index of a size-limited disk cache, by cache key.
    /// </summary>
    [ProtoContract]
    public class DiskLRUCacheCollection
    {
        [ProtoMember(1)]
        public Dictionary<string, DiskLRUCacheEntry> Entries { get; set; }
    }
}
