using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	/// <summary>
	/// A prize box a user holds, and what it contains.
	/// </summary>
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class PrizeBoxDto
	{
		[ProtoMember(1)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public string PrizeBoxTypeId { get; set; }

		[ProtoMember(3)]
		public DateTime Date { get; set; }

		[ProtoMember(4)]
		public bool Claimed { get; set; }

		[ProtoMember(5)]
		public List<PrizeBoxContentDto> Contents { get; set; }
	}
}
