/*
 * Has the same members and tags as CreateClubRequest. Type and IsPremiumImage are not nullable, so
 * an unset one is read as its default value rather than as absent.
 */
using TorneVik.Common.Enums;
using ProtoBuf;

namespace TorneVik.Common.Modules.Clubs
{
    /// <summary>
    /// Changes a club's name, type or image.
    /// </summary>
    [ProtoContract]
    public class UpdateClubRequest
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public ClubTypes Type { get; set; }

        [ProtoMember(3)]
        public string Image { get; set; }

        [ProtoMember(4)]
        public bool IsPremiumImage { get; set; }
    }
}
