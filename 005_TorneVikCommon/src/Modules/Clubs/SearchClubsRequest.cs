using TorneVik.Common.Enums;
using ProtoBuf;

namespace TorneVik.Common.Modules.Clubs
{
    /// <summary>
    /// Searches clubs by name and type; Token continues an earlier search.
    /// </summary>
    [ProtoContract]
    public class SearchClubsRequest
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public ClubTypes? Type { get; set; }

        [ProtoMember(3)]
        public string Token { get; set; }
    }
}
