/*
 * Protobuf response returning a flat list of achievement definitions, with no per-user progress
 * attached.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class AchievementManifestResponse
	{
		[ProtoMember(1)]
		public List<Achievement> Achievements { get; set; }
	}
}
