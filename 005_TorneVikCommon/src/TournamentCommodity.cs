using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// A commodity and its quantity, as a tournament entry cost or prize.
	/// </summary>
	[ProtoContract]
	public class TournamentCommodity : ICommodityDecimalReward
	{
		[ProtoMember(1)]
		public string Key { get; set; }

		[ProtoMember(2)]
		public decimal Quantity { get; set; }

		[ProtoMember(3)]
		public string CategoryKey { get; set; }
	}
}
