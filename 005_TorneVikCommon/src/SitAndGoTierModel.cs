/*
 * Protobuf-serialized state of one sit-and-go tier: its metadata, an average score, the user's
 * entry count for today, and a commodity key and quantity for the next entry.
 */
using ProtoBuf;

namespace TorneVik.Common
{
	[ProtoContract]
	public class SitAndGoTierModel
	{
		/// <summary>
		/// The ProtoMember numbers, not the property names, identify fields on the wire, so they
		/// must stay stable.
		/// </summary>
		[ProtoMember(1)] public SitAndGoTierMetadataModel TierMetadata { get; set; }
		[ProtoMember(2)] public long AverageScore { get; set; }
		[ProtoMember(3)] public int NumUserEntriesToday { get; set; }
		[ProtoMember(4)] public string NextEntryCommodityKey { get; set; }
		[ProtoMember(5)] public int NextEntryCommodityQuantity { get; set; }
	}
}
