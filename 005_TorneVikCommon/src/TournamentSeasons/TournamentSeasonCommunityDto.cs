/*
 * Protobuf DTO of community-wide season data, which holds only the total matches played.
 */
using ProtoBuf;

namespace TorneVik.Common.TournamentSeasons
{
	[ProtoContract]
	public class TournamentSeasonCommunityDto
	{
		[ProtoMember(1)] public int TotalMatchesPlayed { get; set; }
	}
}
