/*
 * Sends the server the ids of the users to invite along with the tournament id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Invites users, by id, to a tournament.
    /// </summary>
    [ProtoContract]
    public class TournamentInviteRequest : Request
    {
        /// <summary>
        /// protobuf-net uses this parameterless constructor to create the object before filling in
        /// its members.
        /// </summary>
        public TournamentInviteRequest()
        {
        }

        public TournamentInviteRequest(List<int> userIds, string tournamentId)
        {
            // Stores the caller's list itself, not a copy, so later changes to that list show in
            // the request.
            UserIds = userIds;
            TournamentId = tournamentId;
        }

        [ProtoMember(1)]
        public List<int> UserIds { get; set; }

        [ProtoMember(2)]
        public string TournamentId { get; set; }
    }
}
