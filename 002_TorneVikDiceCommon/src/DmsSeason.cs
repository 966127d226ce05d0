using System.Collections.Generic;

using ProtoBuf;

using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Pairs one active season's details with the requesting player's progress in it.
    /// </summary>
    [ProtoContract]
    public class DmsSeasonDto
    {
        /// <summary>
        /// The seasonal information (name, description, start/end dates, etc)
        /// </summary>
        [ProtoMember(1)]
        public DmsSeasonInfoDto Season { get; set; }

        /// <summary>
        /// The player's information for this season (total masters, rewards, average score, rank, etc.)
        /// </summary>
        [ProtoMember(2)]
        public DmsSeasonPlayerDto Player { get; set; }
    }

    /// <summary>
    /// Per-player season totals. Field numbers 1 to 4 are the wire identity, so renumbering breaks
    /// existing clients.
    /// </summary>
    [ProtoContract]
    public class DmsSeasonPlayerDto
    {
        /// <summary>
        /// How many Masters the player has defeated
        /// </summary>
        [ProtoMember(1)]
        public int TotalMastersDefeated { get; set; }

        /// <summary>
        /// The number of rewards the player has earned
        /// </summary>
        [ProtoMember(2)]
        public int TotalRewards { get; set; }

        /// <summary>
        /// The average score for all master games played
        /// </summary>
        [ProtoMember(3)]
        public double AverageScore { get; set; }

        /// <summary>
        /// The player's rank for this Seasonal event
        /// </summary>
        [ProtoMember(4)]
        public long Rank { get; set; }
    }

    /// <summary>
    /// An empty list means the player has no active seasons to show, so it should not be treated as
    /// an error.
    /// </summary>
    [ProtoContract, ProtobufGenericType(typeof(Response<>))]
    public class DmsSeasonsResponse
    {
        /// <summary>
        /// Collection of all currently Active Dice Master Seasons, and their progress for the Player who made the request.
        /// </summary>
        [ProtoMember(1)]
        public List<DmsSeasonDto> ActiveSeasons { get; set; }
    }

}
