/*
 * Protobuf contract for a daily reward: a commodity key and a non-nullable quantity that defaults
 * to zero.
 */
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	public class DailyAchievementReward
	{
		[ProtoMember(1)]
		public string CommodityKey { get; set; }

		[ProtoMember(2)]
		public int Quantity { get; set; }
	}
}
