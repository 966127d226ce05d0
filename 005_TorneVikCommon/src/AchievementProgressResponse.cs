/*
 * Protobuf response mapping integer keys to progress records alongside the user's achievement
 * summary, with the map created empty in the constructor.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class AchievementProgressResponse
	{
		[ProtoMember(1)]
		public Dictionary<int, AchievementProgressDto> Progress { get; set; }

		[ProtoMember(2)]
		public UserAchievementsV4Dto UserAchievements { get; set; }

		public AchievementProgressResponse()
		{
			Progress = new Dictionary<int, AchievementProgressDto>();
		}
	}
}
