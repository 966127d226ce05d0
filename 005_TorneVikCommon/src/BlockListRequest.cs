/*
 * Protobuf request naming a buddy by an optional numeric id, a name, or both.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class BlockListRequest : Request
    {
        /// <summary>
        /// Nullable, so an absent id stays distinct from zero.
        /// </summary>
        [ProtoMember(1)]
        public int? BuddyId { get; set; }

        [ProtoMember(2)]
        public string BuddyName { get; set; }
    }
}
