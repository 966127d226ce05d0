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
        /// <summary>
        /// An empty list is sent as nothing, so a reply without suggestions still reads as an
        /// empty list rather than null.
        /// </summary>
        public SuggestedUsersResponse()
        {
            SuggestedUsers = new List<SuggestedUser>();
        }

        [ProtoMember(1)]
        public List<SuggestedUser> SuggestedUsers { get; set; }

        /// <summary>
        /// When the server will offer a fresh list.
        /// </summary>
        [ProtoMember(2)]
        public DateTime? NextRefresh { get; set; }
    }
}
