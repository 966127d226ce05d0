/*
 * Protobuf request carrying a Facebook access token and whether invitable friends should also be
 * returned.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class FriendListRequest
    {
        [ProtoMember(1)] public string FacebookAccessToken { get; set; }
        [ProtoMember(2)] public bool IncludeInvitableFriends { get; set; }
    }
}
