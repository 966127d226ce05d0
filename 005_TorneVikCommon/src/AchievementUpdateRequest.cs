/*
 * Request built on the shared Request base, carrying integer-to-integer progress values as a
 * protobuf map.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	public class AchievementUpdateRequest:Request
	{
		[ProtoMember(1)]
		public Dictionary<int, int> Progress { get; set; }
	}
}
