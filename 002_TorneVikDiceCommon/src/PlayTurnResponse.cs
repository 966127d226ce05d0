/*
 * Returns the game states a turn produced, together with the rewards and achievements it granted.
 */
using TorneVik.Common;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class PlayTurnResponse
	{
		/// <summary>
		/// States has no empty fallback, so it can read as null.
		/// </summary>
		[ProtoMember(1)]
		public GameStateModel[] States { get; set; }

		[ProtoMember(2)]
		public GrantedRewardDto[] RewardsGranted
		{
			get
			{
				// Like the other reward and achievement arrays here, an unset or null value reads
				// as a static empty array, so these getters never return null.
				return _rewardsGranted ?? EmptyRewards;
			}
			set
			{
				_rewardsGranted = value;
			}
		}

		[ProtoMember(3)]
		public GrantedRewardDto[] TierRewardsGranted
		{
			get
			{
				return _tierRewardsGranted ?? EmptyRewards;
			}
			set
			{
				_tierRewardsGranted = value;
			}
		}

		[ProtoMember(4)]
		public AchievementWithProgress[] CompletedAchievements
		{
			get
			{
				return _completedAchievements ?? EmptyAchievements;
			}
			set
			{
				_completedAchievements = value;
			}
		}

		[ProtoMember(5)]
		public GrantedRewardDto[] TowerRewardsGranted
		{
			get
			{
				return _towerRewardsGranted ?? EmptyRewards;
			}
			set
			{
				_towerRewardsGranted = value;
			}
		}

		GrantedRewardDto[] _rewardsGranted;
		GrantedRewardDto[] _tierRewardsGranted;
		GrantedRewardDto[] _towerRewardsGranted;
		AchievementWithProgress[] _completedAchievements;

		/// <summary>
		/// One zero-length instance per element type is shared by every response, so nothing can be
		/// stored into it through a getter.
		/// </summary>
		private static readonly GrantedRewardDto[] EmptyRewards = new GrantedRewardDto[] {};
		private static readonly AchievementWithProgress[] EmptyAchievements = new AchievementWithProgress[] {};
	}
}
