/*
 * Describes one user's subscription: its id, active and auto-renew flags, start, last renewal and
 * expiry times, and receipt details.
 */
using System;
using ProtoBuf;

namespace TorneVik.Common.Subscriptions
{
	/// <summary>
	/// A user's subscription and the period it runs for.
	/// </summary>
	[ProtoContract]
	public class UserSubscriptionDto
	{
		[ProtoMember(1)] public int UserId { get; set; }
		[ProtoMember(2)] public string SubscriptionId { get; set; }
		/// <summary>
		/// Active is a stored flag, not worked out from ExpiresOn here, so the two can disagree.
		/// </summary>
		[ProtoMember(3)] public bool Active { get; set; }
		[ProtoMember(4)] public DateTime StartTime { get; set; }
		/// <summary>
		/// Null when no renewal time is recorded.
		/// </summary>
		[ProtoMember(5)] public DateTime? LastRenewed { get; set; }
		[ProtoMember(6)] public DateTime ExpiresOn { get; set; }
		[ProtoMember(7)] public bool AutoRenewal { get; set; }
		[ProtoMember(8)] public SubscriptionReceiptInfoDto ReceiptInfo { get; set; }
	}
}
