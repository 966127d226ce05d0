using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Rivalry
{
    /// <summary>
    /// The rivalry with one other player: its level, the outcomes along the current track, the
    /// bonus for finishing it and the running win streak.
    /// </summary>
    [ProtoContract]
    public class RivalryDto
    {
        [ProtoMember(1)]
        public int RivalUserId { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }

        [ProtoMember(3)]
        public List<RivalryTrackDto> Track { get; set; }

        [ProtoMember(4)]
        public List<LineItemAdjustmentDto> Bonus { get; set; }

        [ProtoMember(5)]
        public DateTime? InitialDate { get; set; }

        [ProtoMember(6)]
        public int WinStreak { get; set; }
    }
}
