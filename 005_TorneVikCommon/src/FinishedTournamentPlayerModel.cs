/*
 * Protobuf result for a player in a finished tournament: nullable rank and score, the prizes won,
 * and the inbox id tied to those prizes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class FinishedTournamentPlayerModel
    {
        [ProtoMember(1)] public Int64? Rank { get; set; }
        [ProtoMember(2)] public Int64? Score { get; set; }
        [ProtoMember(3)] public List<TournamentCommodity> PrizesWon { get; set; }
		[ProtoMember(4)] public String PrizesWonRewardInboxId { get; set; }
    }
}
