using System;
using ProtoBuf;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// One cached file: where it is, when it was last read (for least-recently-used eviction) and
    /// its size.
    /// </summary>
    [ProtoContract]
    public class DiskLRUCacheEntry
    {
        [ProtoMember(1)]
        public string Filename { get; set; }

        [ProtoMember(2)]
        public DateTime LastAccessed { get; set; }

        [ProtoMember(3)]
        public ulong Size { get; set; }
    }
}
