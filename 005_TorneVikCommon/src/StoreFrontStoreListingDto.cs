/*
 * Pairs a listing name with the SKU listing it shows; one StoreFrontDto entry.
 */
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	public class StoreFrontStoreListingDto
	{
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public StoreListingSkuDto StoreListing { get; set; }
	}
}
