/*
 * Serializable standing entry pairing a list of commodities with a rank method, an integer
 * threshold and a long score; properties just forward to debugger-hidden fields.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace TorneVik.Common
{
	[ProtoContract]
	public class TournamentRankStanding
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<TournamentCommodity> rewards;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LeaderboardRankMethod rankMethod;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int rankThreshold;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long rankScore;
		
		public TournamentRankStanding()
		{
		}

		[ProtoMember(1)]
		public List<TournamentCommodity> Rewards
		{
			get => rewards;
			set => rewards = value;
		}

		[ProtoMember(2)]
		public LeaderboardRankMethod RankMethod
		{
			get => rankMethod;
			set => rankMethod = value;
		}

		/// <summary>
		/// Zero values of RankThreshold and RankScore are defaults that protobuf-net leaves out
		/// when writing, so they read back as zero.
		/// </summary>
		[ProtoMember(3)]
		public int RankThreshold
		{
			get => rankThreshold;
			set => rankThreshold = value;
		}

		[ProtoMember(4)]
		public long RankScore
		{
			get => rankScore;
			set => rankScore = value;
		}
	}
}
