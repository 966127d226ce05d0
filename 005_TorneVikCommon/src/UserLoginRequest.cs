using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Signs in with email and password, a single sign-on token or Game Center.
    /// </summary>
    [ProtoContract]
    public class UserLoginRequest : Request
    {
        [ProtoMember(1)]
        public string Email { get; set; }

        [ProtoMember(2)]
        public string Password { get; set; }

        [ProtoMember(3)]
        public string SsoToken { get; set; }

        [ProtoMember(4)]
        public SsoType? SsoType { get; set; }

        [ProtoMember(5)]
        public GameCenterAuthRequest GameCenterAuthRequest { get; set; }
    }
}
