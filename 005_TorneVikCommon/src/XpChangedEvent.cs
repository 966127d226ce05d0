/*
 * Protobuf-serialized domain event carrying a single value, the current XP as a long, set and read
 * through a plain property.
 */
namespace TorneVik.Common
{
    using System.Diagnostics;
    using ProtoBuf;

    [ProtoContract]
    [ServerEventData]
    public class XpChangedEvent : IDomainEvent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long currentXP;
        public XpChangedEvent()
        {
        }
        [ProtoMember(1)]
        public long CurrentXP
        {
            get { return this.currentXP; }
            set { this.currentXP = value; }
        }
    }
}
