/*
 * Serializable wrapper carrying a list of tournament history entries under tag 1.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace TorneVik.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class TournamentHistoryResponse
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<TournamentHistoryModel> tournamentHistory;
		
		public TournamentHistoryResponse()
		{
		}

		/// <summary>
		/// An empty list writes no elements, so after a round trip this can come back null rather
		/// than empty.
		/// </summary>
		[ProtoMember(1)]
		public List<TournamentHistoryModel> TournamentHistory
		{
			get => tournamentHistory;
			set => tournamentHistory = value;
		}
	}
}
