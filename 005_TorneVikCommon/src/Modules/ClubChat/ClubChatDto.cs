using System;
using ProtoBuf;

namespace TorneVik.Common.Modules.ClubChat
{
    /// <summary>
    /// A chat message a player sent to their club.
    /// </summary>
    [ProtoContract]
    public class ClubChatDto
    {
        [ProtoMember(1)]
        public DateTime TimeStamp { get; set; }

        [ProtoMember(2)]
        public int PlayerId { get; set; }

        [ProtoMember(3)]
        public string Message { get; set; }
    }
}
