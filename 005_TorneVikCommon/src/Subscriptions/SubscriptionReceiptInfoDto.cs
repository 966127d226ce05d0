using ProtoBuf;

namespace TorneVik.Common.Subscriptions
{
	/// <summary>
	/// The store receipt behind a subscription; the client reads none of its fields.
	/// </summary>
	[ProtoContract]
	public class SubscriptionReceiptInfoDto
	{
	}
}
