/*
 * Aid inbox payload in three serialized lists. Aid received and aid requested share AidInboxEntry,
 * while invitable aid requested uses its own entry type.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class AidInboxResponse
    {
        [ProtoMember(1)]
        public List<AidInboxEntry> AidReceived { get; set; }

        [ProtoMember(2)]
        public List<AidInboxEntry> AidRequested { get; set; }

        [ProtoMember(3)]
        public List<InvitableAidInboxEntry> InvitableAidRequested { get; set; }
    }
}
