/*
 * Protobuf message of a player's entry count, free-entry and video flags, and an optional high
 * score that stays null when unset.
 */
using System;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class ActiveTournamentV4PlayerModel
    {
        [ProtoMember(1)] public Int32 NumEntries { get; set; }
        [ProtoMember(2)] public bool HasFreeEntry { get; set; }
        [ProtoMember(3)] public Int64? HighScore { get; set; }
	    [ProtoMember(4)] public bool CanUseIncentivizedVideo { get; set; }
    }
}
