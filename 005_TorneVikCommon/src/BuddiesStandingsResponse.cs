/*
 * Protobuf response naming the top buddy score, its player and the buddy prize list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class BuddiesStandingsResponse
    {
        [ProtoMember(1)] public Int64? TopScore { get; set; }
        [ProtoMember(2)] public UserInfo TopPlayer { get; set; }

        [ProtoMember(3)] public List<CappedTournamentCommodity> BuddyPrizes { get; set; }

        [Obsolete]
        public Int64? BuddyPrize
        {
            get
            {
                // Only the first prize counts: its Cap if set, otherwise its Quantity. For
                // example, Cap null and Quantity 500 gives 500, and an empty or null list gives
                // null.
                return BuddyPrizes.IsNullOrEmpty()
                    ? (Int64?) null
                    : (Int64) (BuddyPrizes[0].Cap ?? BuddyPrizes[0].Quantity);
            }
        }
    }
}
