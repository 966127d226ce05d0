/*
 * Lists the image keys a club owns. With no images, the list arrives as null rather than empty.
 */
using System.Collections.Generic;

namespace TorneVik.Common.Modules.Clubs
{
    [ProtoBuf.ProtoContract]
    public class ClubInventoryDto
    {
        [ProtoBuf.ProtoMember(1)]
        public List<string> Images { get; set; }
    }
}
