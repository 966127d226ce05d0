/*
 * Carries the recurring challenge buddies as one repeated protobuf member; when there are none,
 * the list arrives as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.RecurringChallenges
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class RecurringChallengeBuddiesResponse
	{
		[ProtoMember(1)]
		public List<RecurringChallengeBuddyDto> Buddies { get; set; }
	}
}
