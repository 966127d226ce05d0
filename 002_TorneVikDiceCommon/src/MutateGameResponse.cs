/*
 * Extends the game response with the achievements a mutation completed, serialized as protobuf
 * field 201.
 */
using TorneVik.Common;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class MutateGameResponse : GameResponse
	{
		[ProtoMember(201)]
		public AchievementWithProgress[] CompletedAchievements
		{
			get
			{
				// An unset or null value reads back as one shared empty array, so callers can loop
				// without a null check.
				return _completedAchievements ?? EmptyAchievements;
			}
			set
			{
				_completedAchievements = value;
			}
		}

		AchievementWithProgress[] _completedAchievements;

		private static readonly AchievementWithProgress[] EmptyAchievements = new AchievementWithProgress[] {};
	}
}
