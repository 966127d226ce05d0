using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A dice master: name, theme colours and avatar images, with locked forms shown before the
    /// master is reached.
    /// </summary>
    [ProtoContract]
    public class MasterModel
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Theme { get; set; }

        [ProtoMember(4)]
        public MasterThemeModel ThemeSettings { get; set; }

        [ProtoMember(5)]
        public string AvatarPath { get; set; }

        [ProtoMember(6)]
        public string AvatarPathLarge { get; set; }

        [ProtoMember(7)]
        public string LockedAvatarPath { get; set; }

        [ProtoMember(8)]
        public string LockedAvatarPathLarge { get; set; }

        [ProtoMember(9)]
        public AvatarSize Size { get; set; }
    }
}
