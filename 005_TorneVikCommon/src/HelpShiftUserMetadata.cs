/*
 * Protobuf contract holding a set of tag strings and a string-to-string metadata map.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class HelpShiftUserMetadata
    {
        /// <summary>
        /// Both collections start empty so callers can add to them without null checks; the set
        /// drops duplicate tags.
        /// </summary>
        public HelpShiftUserMetadata()
        {
            this.Tags = new HashSet<string>();
            this.Metadata = new Dictionary<string, string>();
        }

        [ProtoMember(1)] 
        public HashSet<string> Tags { get; set; }

        [ProtoMember(2)] 
        public Dictionary<string, string> Metadata { get; set; }
    }
}
