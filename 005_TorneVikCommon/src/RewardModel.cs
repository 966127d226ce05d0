using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// A quantity of a commodity given as a reward.
	/// </summary>
	[ProtoContract]
	public class RewardModel : ICommodityReward
	{
		[ProtoMember(1)]
		public string CommodityKey { get; set; }

		[ProtoMember(2)]
		public int Quantity { get; set; }

		[ProtoMember(3)]
		public string CategoryKey { get; set; }
	}
}
