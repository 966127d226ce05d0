/*
 * Server domain event that wraps a single achievement DTO under protobuf tag 1.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	[ServerEventData]
	public class AchievementReadyEvent :
		IDomainEvent
	{
		[ProtoMember(1)]
		public AchievementDto Achievement { get; set; }
	}
}
