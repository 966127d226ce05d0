/*
 * Lists the rewards granted at a given streak count, together with the chest's rank.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class StreakChestRewardModel
	{
		[ProtoMember(1)]
		public int StreakCount { get; set; }

		[ProtoMember(2)]
		public int ChestRank {get;set;}

		[ProtoMember(3)]
		public List<RewardModel> Rewards { get; set; }
	}
}
