using ProtoBuf;

namespace TorneVik.Common.PrizeBoxes
{
	/// <summary>
	/// A single prize box type; the client reads none of its fields.
	/// </summary>
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class PrizeBoxTypeResponse
	{
	}
}
