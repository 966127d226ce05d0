/*
 * Carries the list of prize box types as a single repeated protobuf member.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class PrizeBoxTypesResponse
	{
		[ProtoMember(1)]
		public List<PrizeBoxTypeDto> PrizeBoxTypes { get; set; }
	}
}
