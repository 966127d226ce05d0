using System;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// This class is designed to be used only in environment testing.  Please don't use this in real code.
    /// </summary>
    [ProtoContract, ServerEventData]
    public class ServerTestEvent : IDomainEvent
    {
        /// <summary>
        /// Member numbers are the wire tags; renumbering or reusing one breaks decoding of events
        /// already sent.
        /// </summary>
        [ProtoMember(1)]
        public int Number { get; set; }
        [ProtoMember(2)]
        public string String { get; set; }
        [ProtoMember(3)]
        public bool Boolean { get; set; }
    }
}
