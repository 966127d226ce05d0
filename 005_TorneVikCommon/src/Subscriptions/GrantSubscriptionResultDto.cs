/*
 * Protobuf result of granting a subscription, pairing the user's subscription with an inventory
 * adjustment.
 */
using ProtoBuf;

namespace TorneVik.Common.Subscriptions
{
	[ProtoContract]
	[ProtobufGenericType(typeof (Response<>))]
	public class GrantSubscriptionResultDto
	{
		[ProtoMember(1)] public UserSubscriptionDto Subscription { get; set; }
		[ProtoMember(2)] public InventoryAdjustmentDto InventoryAdjustment { get; set; }
	}
}
