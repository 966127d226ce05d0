/*
 * Protobuf contract for one achievement reward: commodity key, optional quantity and item type.
 */
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	public class AchievementReward
	{
		[ProtoMember(1)]
		public virtual string CommodityKey { get; set; }

		[ProtoMember(2)]
		public virtual int? Quantity { get; set; }

		/// <summary>
		/// Tag 3 is unused; the item type is serialized under tag 4.
		/// </summary>
		[ProtoMember(4)]
		public virtual CommodityItemType ItemType { get; set; }
	}
}
