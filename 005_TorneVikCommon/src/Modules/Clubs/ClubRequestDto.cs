using System;
using TorneVik.Common.Enums;
using ProtoBuf;

namespace TorneVik.Common.Modules.Clubs
{
    /// <summary>
    /// A request to join a club, or an invitation to it.
    /// </summary>
    [ProtoContract]
    public class ClubRequestDto
    {
        [ProtoMember(1)]
        public ClubDto Club { get; set; }

        [ProtoMember(2)]
        public int Sender { get; set; }

        [ProtoMember(3)]
        public ClubRequestStatuses Status { get; set; }

        [ProtoMember(4)]
        public DateTime Date { get; set; }

        [ProtoMember(5)]
        public int? Receiver { get; set; }
    }
}
