/*
 * Protobuf record of one subscription grant: a commodity key, a quantity of it, and
 * SubscriptionGrantFlags.
 */
using ProtoBuf;
using TorneVik.Common.Enums;

namespace TorneVik.Common.Subscriptions
{
	[ProtoContract]
	public class SubscriptionGrantDto
	{
		[ProtoMember(1)] public string CommodityKey { get; set; }
		[ProtoMember(2)] public int Quantity { get; set; }
		[ProtoMember(3)] public SubscriptionGrantFlags Flags { get; set; }
	}
}
