/*
 * Serializable view of one tournament: its metadata, the ids of two leaderboards, the rank
 * standings and the player's own data. Each property only forwards to a private field hidden from
 * the debugger, so the class holds no logic of its own.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace TorneVik.Common
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class TournamentModel
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TournamentMetadataModel tournamentMetadata;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string leaderboardId;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string buddiesLeaderboardId;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<TournamentRankStanding> standings;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ActiveTournamentV4PlayerModel playerData;
		
		public TournamentModel()
		{
		}

		[ProtoMember(1)]
		public TournamentMetadataModel TournamentMetadata
		{
			get => tournamentMetadata;
			set => tournamentMetadata = value;
		}

		[ProtoMember(2)]
		public string LeaderboardId
		{
			get => leaderboardId;
			set => leaderboardId = value;
		}

		/// <summary>
		/// Tag 5 is out of declaration order; protobuf-net matches members by tag, not position, so
		/// existing tags must stay unchanged.
		/// </summary>
		[ProtoMember(5)]
		public string BuddiesLeaderboardId
		{
			get => buddiesLeaderboardId;
			set => buddiesLeaderboardId = value;
		}

		[ProtoMember(3)]
		public List<TournamentRankStanding> Standings
		{
			get => standings;
			set => standings = value;
		}

		[ProtoMember(4)]
		public ActiveTournamentV4PlayerModel PlayerData
		{
			get => playerData;
			set => playerData = value;
		}
	}
}
