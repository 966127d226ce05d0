using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// Buys a store listing by name; tags 1 to 7 belong to BasePurchaseCreateRequest.
	/// </summary>
	[ProtoContract]
	public class PurchaseRequest : BasePurchaseCreateRequest
	{
		[ProtoMember(101)]
		public string StoreListingName { get; set; }
	}
}
