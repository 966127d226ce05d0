/*
 * Groups streak chest rewards with an optional ValidUntil time; null leaves it unset.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class TimedChestRewardModel
	{
		[ProtoMember(1)]
		public DateTime? ValidUntil { get; set; }

		[ProtoMember(2)]
		public List<StreakChestRewardModel> StreakRewards { get; set; }
	}
}
