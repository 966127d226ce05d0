using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A user's public profile: id, names, picture and player type.
    /// </summary>
    [ProtoContract]
    public class UserDto
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public UserPicture UserPicture { get; set; }

        [ProtoMember(5)]
        public PlayerType PlayerType { get; set; }
    }
}
