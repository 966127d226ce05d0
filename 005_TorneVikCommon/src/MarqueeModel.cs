/*
 * Describes one marquee banner for the client: title texts, button, icon and background, an
 * optional deep link, its rewards and its timing values. As a protobuf-net contract, its member
 * numbers are the wire tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A banner shown in the marquee between its start and end times, in Order.
    /// </summary>
    [ProtoContract]
    public class MarqueeModel
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public EventCategory Category { get; set; }

        [ProtoMember(3)]
        public string Title { get; set; }

        [ProtoMember(4)]
        public string Subtitle { get; set; }

        [ProtoMember(5)]
        public string ButtonText { get; set; }

        [ProtoMember(6)]
        public string DeepLinkUrl { get; set; }

        [ProtoMember(7)]
        public string IconUrl { get; set; }

        [ProtoMember(8)]
        public string BannerBackground { get; set; }

        [ProtoMember(9)]
        public int Order { get; set; }

        [ProtoMember(10)]
        public DateTime StartTime { get; set; }

        [ProtoMember(11)]
        public DateTime EndTime { get; set; }

        [ProtoMember(12)]
        public int DurationSeconds { get; set; }

        /// <summary>
        /// An empty list arrives as null, because protobuf writes no elements for it and the
        /// property is never assigned on the receiving side.
        /// </summary>
        [ProtoMember(13)]
        public List<RewardModel> Rewards { get; set; }

        [ProtoMember(14)]
        public int HideDuration { get; set; }

        /// <summary>
        /// This is a single string, unlike the Metadata dictionary in CommodityCredit; nothing here
        /// parses it.
        /// </summary>
        [ProtoMember(15)]
        public string Metadata { get; set; }
    }
}
