/*
 * Defines the protobuf-serializable shapes for per-user tournament records and tournament lists.
 * Serialization identifies each property by its ProtoMember number, so changing or reusing a
 * number breaks reading data written with the old layout.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class TournamentRecordDto
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public int Game { get; set; }
        
        [ProtoMember(3)]
        public int TotalEntries { get; set; }

        [ProtoMember(4)]
        public int TotalTournaments { get; set; }

        /// <summary>
        /// Still declared under field 5 while marked Obsolete; it is nullable, so payloads without
        /// the field leave it null.
        /// </summary>
        [ProtoMember(5)]
        [Obsolete]
        public long? TotalWinnings { get; set; }

        [ProtoMember(6)]
        public List<TournamentTicketDto> Tickets { get; set; }

        /// <summary>
        /// Same element type as Tickets; only field 7 tells the two lists apart on the wire.
        /// </summary>
        [ProtoMember(7)]
        public List<TournamentTicketDto> UsedTickets { get; set; }

        [ProtoMember(8)]
        public List<string> RecentTournamentIds { get; set; }
    }

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class TournamentResponseModel
    {
        [ProtoMember(1)]
        public List<TournamentModel> ActiveTournaments { get; set; }
    }

    [ProtoContract]
    public class TournamentsResponse
    {
        [ProtoMember(1)]
        public List<TournamentDto> Tournaments { get; set; }
    }
}
