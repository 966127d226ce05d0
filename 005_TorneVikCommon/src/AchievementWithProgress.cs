/*
 * Extends an achievement definition with a user's metric progress, status and optional expiry, and
 * converts it to a progress DTO. Create copies each definition field onto a new instance, and the
 * one-argument overload delegates to it with zero progress, Incomplete status and no expiry. The
 * obsolete getters read only the first entry of AchievementRewards.
 */
using System;
using System.Linq;
using ProtoBuf;
using TorneVik.Dice.Common;

namespace TorneVik.Common
{
	[ProtoContract]
	public class AchievementWithProgress : Achievement
	{
		[ProtoMember(1)]
		public long MetricProgress { get; set; }

		[ProtoMember(2)]
		public AchievementStatus Status { get; set; }

		[ProtoMember(3)]
		public virtual DateTime? ValidTo { get; set; }

		/// <summary>
		/// Only Id is taken from the definition, plus the three progress fields; titles, rewards
		/// and other definition data are not carried into the DTO.
		/// </summary>
		public AchievementProgressDto ToDto()
		{
			var dto = new AchievementProgressDto();
			dto.Id = Id;
			dto.MetricProgress = MetricProgress;
			dto.Status = Status;
			dto.ValidTo = ValidTo;
			return dto;
		}

		public static AchievementWithProgress Create(Achievement achievement, long metricProgress, AchievementStatus status, DateTime? validTo)
		{
			var aProgress = new AchievementWithProgress()
			{
				Id = achievement.Id,
				Title = achievement.Title,
				Description = achievement.Description,
				Type = achievement.Type,
				Scope = achievement.Scope,
				TrackingMethod = achievement.TrackingMethod,
				IncrementMode = achievement.IncrementMode,
				Metric = achievement.Metric,
				MetricQuantity = achievement.MetricQuantity,
				ShowProgress = achievement.ShowProgress,
				Order = achievement.Order,
				DailyAchievementDate = achievement.DailyAchievementDate,
				DailyAchievementSequence = achievement.DailyAchievementSequence,
				AchievementRewards = achievement.AchievementRewards,
				Metadata = achievement.Metadata,
				StartDate = achievement.StartDate,
				EndDate = achievement.EndDate,
				MetricProgress = metricProgress,
				Status = status,
				ValidTo = validTo
			};
			return aProgress;
		}

		public static AchievementWithProgress Create(Achievement achievement)
		{
			return Create(achievement, 0, AchievementStatus.Incomplete, null);
		}

		[Obsolete]
		public int? RewardQuantity
		{
			get
			{
				// Null when the reward list is null or empty; otherwise the first reward's
				// Quantity, which may itself be null.
				return AchievementRewards.IsNullOrEmpty() ? (int?)null : AchievementRewards.First().Quantity;
			}
		}

		[Obsolete]
		public string RewardCommodityKey
		{
			get { return AchievementRewards.IsNullOrEmpty() ? null : AchievementRewards.First().CommodityKey; }
		}

		[Obsolete]
		public int? RewardType
		{
			get
			{
				if (AchievementRewards.IsNullOrEmpty())
					return null;
				var reward = AchievementRewards.First();
				// Returns 1 only when the first reward's key equals "Stars" exactly, and 2 for any
				// other key, including null.
				return reward.CommodityKey == "Stars" ? 1 : 2;
			}
		}
	}
}
