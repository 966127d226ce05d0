using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// Carried in tournament responses; the client reads none of its fields.
	/// </summary>
	[ProtoContract]
	public class TournamentInfoDto
	{
	}
}
