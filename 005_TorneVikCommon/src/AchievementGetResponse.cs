/*
 * Protobuf response carrying a user's achievements grouped first by scope and then by type, along
 * with daily reward grants and completion flags. The single DailyAchievementReward keeps its tag 3
 * for wire compatibility but is marked obsolete in favour of the list at tag 7.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class AchievementGetResponse
	{
		[ProtoMember(1)]
		public Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> Achievements { get; set; }

		[ProtoMember(2)]
		public UserAchievementsV4Dto UserAchievements { get; set; }

		[Obsolete("Use plural DailyAchievementRewards")]
		[ProtoMember(3)]
		public DailyAchievementReward DailyAchievementReward { get; set; }

		[ProtoMember(4)]
		public bool UserReceivedDailyAchievementReward { get; set; }

		[ProtoMember(5)]
		public List<GrantedLineItemAdjustmentDto> RewardsReceived { get; set; }

		[ProtoMember(6)]
		public List<GrantedLineItemAdjustmentDto> DailyRewardsReceived { get; set; }

		[ProtoMember(7)]
		public List<LineItemAdjustmentDto> DailyAchievementRewards { get; set; }

		[ProtoMember(8)]
		public bool CompletedAllDailyAchievements { get; set; }

		public AchievementGetResponse()
		{
			// Starts as an empty map rather than null, so a new response can be filled scope by
			// scope without a null check.
			Achievements = new Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>>();
		}
	}
}
