using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	/// <summary>
	/// The prize boxes the user holds.
	/// </summary>
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class PrizeBoxesResponse
	{
		[ProtoMember(1)]
		public List<PrizeBoxDto> PrizeBoxes { get; set; }
	}
}
