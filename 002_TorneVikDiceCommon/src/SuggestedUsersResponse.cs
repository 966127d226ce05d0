using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SuggestedUsersResponse
    {
        [ProtoMember(1)]
        public List<SuggestedUser> SuggestedUsers { get; set; }

        /// <summary>
        /// When the server will offer a fresh list.
        /// </summary>
        [ProtoMember(2)]
        public DateTime? NextRefresh { get; set; }
    }
}
