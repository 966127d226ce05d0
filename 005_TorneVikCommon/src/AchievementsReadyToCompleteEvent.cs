/*
 * Server domain event that carries a list of integer achievement ids as a protobuf contract.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	[ServerEventData]
	public class AchievementsReadyToCompleteEvent :
		IDomainEvent
	{
		[ProtoMember(1)]
		public List<int> AchievementIds { get; set; }
	}
}
