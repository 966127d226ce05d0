using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.Modules.Clubs
{
    /// <summary>
    /// A page of clubs; Token fetches the next page.
    /// </summary>
    [ProtoContract]
    public class ClubSetResponse
    {
        [ProtoMember(1)]
        public List<ClubDto> Clubs { get; set; }

        [ProtoMember(2)]
        public string Token { get; set; }
    }
}
