/*
 * Describes one ranked-play season: name, key, start and end, forfeit time, open-game cap,
 * top-rank frame key, display texts and the tier list.
 */
using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class RankedPlaySeasonMetadataModel
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string SeasonKey { get; set; }

        [ProtoMember(3)]
        public DateTime StartDate { get; set; }

        [ProtoMember(4)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// A count of minutes, held as an int.
        /// </summary>
        [ProtoMember(5)]
        public int ForfeitTimeMinutes { get; set; }

        /// <summary>
        /// Nullable, so a season can carry no cap.
        /// </summary>
        [ProtoMember(6)]
        public int? MaxOpenGames { get; set; }

        [ProtoMember(7)]
        public string TopRankFrameCommodityKey { get; set; }

        [ProtoMember(8)]
        public string BackgroundImageUrl { get; set; }

        [ProtoMember(9)]
        public string BannerSubtitle { get; set; }

        [ProtoMember(10)]
        public RankedPlayTierModel[] Tiers { get; set; }
    }
}
