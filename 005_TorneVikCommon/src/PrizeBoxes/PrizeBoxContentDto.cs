using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	/// <summary>
	/// A quantity of a commodity inside a prize box.
	/// </summary>
	[ProtoContract]
	public class PrizeBoxContentDto
	{
		[ProtoMember(1)]
		public string CommodityKey { get; set; }

		[ProtoMember(2)]
		public int Quantity { get; set; }

		[ProtoMember(3)]
		public string Tag { get; set; }

		[ProtoMember(4)]
		public List<string> Tags { get; set; }
	}
}
