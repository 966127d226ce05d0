using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	/// <summary>
	/// A kind of prize box and the loot it can hold.
	/// </summary>
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class PrizeBoxTypeDto
	{
		[ProtoMember(1)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public List<PrizeBoxLootDto> Loot { get; set; }
	}
}
