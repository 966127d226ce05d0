/*
 * Serializable wrapper holding a list of tournament info records under tag 1; readers should allow
 * the list to be null when nothing was sent.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace TorneVik.Common
{
	[ProtoContract]
	public class TournamentInfoResponse
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<TournamentInfoDto> tournamentInfo;
		
		public TournamentInfoResponse()
		{
		}

		[ProtoMember(1)]
		public List<TournamentInfoDto> TournamentInfo
		{
			get => tournamentInfo;
			set => tournamentInfo = value;
		}
	}
}
