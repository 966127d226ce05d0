using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// The rewards for reaching a rank threshold, ranked by the given method.
	/// </summary>
	[ProtoContract]
	public class RankRewardModel
	{
		[ProtoMember(1)]
		public List<RewardModel> Rewards { get; set; }

		[ProtoMember(2)]
		public int RankThreshold { get; set; }

		[ProtoMember(3)]
		public LeaderboardRankMethod RankMethod { get; set; }
	}
}
