using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Friends worth asking for aid: players first, then friends who can be invited.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class AidSuggestionsResponse
    {
        [ProtoMember(1)]
        public List<SuggestedUser> Suggestions { get; set; }

        [ProtoMember(2)]
        public List<InvitableFriendDto> InvitableSuggestions { get; set; }
    }
}
