/*
 * Protobuf DTO grouping one tournament season's info with a player's stats and the community
 * totals, each as a nested message.
 */
using ProtoBuf;

namespace TorneVik.Common.TournamentSeasons
{
	[ProtoContract]
	public class TournamentSeasonDto
	{
		[ProtoMember(1)] public TournamentSeasonInfoDto Season { get; set; }
		[ProtoMember(2)] public TournamentSeasonPlayerDto Player { get; set; }
		[ProtoMember(3)] public TournamentSeasonCommunityDto Community { get; set; }
	}
}
