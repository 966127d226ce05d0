/*
 * Serializable record pairing a tournament with a player's entry in it and a
 * leaderboard-availability flag; each property simply reads or writes its debugger-hidden backing
 * field.
 */
using ProtoBuf;
using System.Diagnostics;

namespace TorneVik.Common
{
	[ProtoContract]
	public class TournamentHistoryDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TournamentDto tournament;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TournamentPlayerDto player;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool leaderboardAvailable;
		
		public TournamentHistoryDto()
		{
		}

		[ProtoMember(1)]
		public TournamentDto Tournament
		{
			get => tournament;
			set => tournament = value;
		}

		[ProtoMember(2)]
		public TournamentPlayerDto Player
		{
			get => player;
			set => player = value;
		}

		/// <summary>
		/// False is a default value, so protobuf-net omits it when writing and a reader gets false.
		/// </summary>
		[ProtoMember(3)]
		public bool LeaderboardAvailable
		{
			get => leaderboardAvailable;
			set => leaderboardAvailable = value;
		}
	}
}
