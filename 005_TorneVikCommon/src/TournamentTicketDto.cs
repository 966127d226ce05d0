using System;
using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// A ticket that enters its holder in a tournament of the given type while it is available.
	/// </summary>
	[ProtoContract]
	public class TournamentTicketDto
	{
		[ProtoMember(1)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public string TournamentId { get; set; }

		[ProtoMember(3)]
		public int Game { get; set; }

		[ProtoMember(4)]
		public TournamentType? TournamentType { get; set; }

		[ProtoMember(5)]
		public TournamentSubType? TournamentSubType { get; set; }

		[ProtoMember(6)]
		public DateTime? Available { get; set; }

		[ProtoMember(7)]
		public DateTime? Expiration { get; set; }
	}
}
