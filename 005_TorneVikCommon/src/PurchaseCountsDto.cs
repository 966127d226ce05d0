using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// Carried in the store response; the client reads none of its fields.
	/// </summary>
	[ProtoContract]
	public class PurchaseCountsDto
	{
	}
}
