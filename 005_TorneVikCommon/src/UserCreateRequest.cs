using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Creates a user with the same credentials a login takes, and the names to give it.
    /// </summary>
    [ProtoContract]
    public class UserCreateRequest : UserLoginRequest
    {
        [ProtoMember(101)]
        public string Name { get; set; }

        [ProtoMember(102)]
        public string DisplayName { get; set; }

        [ProtoMember(103)]
        public bool AutoGenerateName { get; set; }
    }
}
