/*
 * Returns the list of suggested gifting-game users, paired through ProtobufGenericType with
 * Response<>.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.GiftingGame
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SuggestedGiftingGameUsersResponse
    {
        [ProtoMember(1)]
        public List<SuggestedGiftingGameUserDto> SuggestedUsers { get; set; }
    }
}
