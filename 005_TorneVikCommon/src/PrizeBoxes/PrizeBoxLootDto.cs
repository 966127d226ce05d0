using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	/// <summary>
	/// A commodity a prize box type can hold: between Min and Max of it, with the given chance.
	/// </summary>
	[ProtoContract]
	public class PrizeBoxLootDto
	{
		[ProtoMember(1)]
		public string CommodityKey { get; set; }

		[ProtoMember(2)]
		public int Min { get; set; }

		[ProtoMember(3)]
		public int Max { get; set; }

		[ProtoMember(4)]
		public string OverlayPath { get; set; }

		[ProtoMember(5)]
		public decimal Chance { get; set; }
	}
}
