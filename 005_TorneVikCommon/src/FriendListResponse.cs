/*
 * Protobuf response listing friends in field 1 and invitable friends in field 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class FriendListResponse
    {
        /// <summary>
        /// Friends starts as an empty list, but InvitableFriends is left null, so readers must
        /// check it before use.
        /// </summary>
        public FriendListResponse()
        {
            this.Friends = new List<FriendDto>();
        }

        [ProtoMember(1)]
        public List<FriendDto> Friends { get; set; }
        
        [ProtoMember(2)]
        public List<InvitableFriendDto> InvitableFriends { get; set; }
    }
}
