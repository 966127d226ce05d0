/*
 * Serializable history entry combining a tournament's metadata with the finished player record;
 * protobuf-net reads and writes it through the two tagged properties, and the empty constructor
 * lets it create instances.
 */
using ProtoBuf;
using System.Diagnostics;

namespace TorneVik.Common
{
	[ProtoContract]
	public class TournamentHistoryModel
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TournamentMetadataModel tournamentMetadata;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FinishedTournamentPlayerModel tournamentPlayer;
		
		public TournamentHistoryModel()
		{
		}

		[ProtoMember(1)]
		public TournamentMetadataModel TournamentMetadata
		{
			get => tournamentMetadata;
			set => tournamentMetadata = value;
		}

		[ProtoMember(2)]
		public FinishedTournamentPlayerModel TournamentPlayer
		{
			get => tournamentPlayer;
			set => tournamentPlayer = value;
		}
	}
}
