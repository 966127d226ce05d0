/*
 * Protobuf DTO of a player's season statistics; AverageScore is a double here, unlike the long in
 * SitAndGoTierModel.
 */
using ProtoBuf;

namespace TorneVik.Common.TournamentSeasons
{
	[ProtoContract]
	public class TournamentSeasonPlayerDto
	{
		[ProtoMember(1)] public int TotalEntries { get; set; }
		[ProtoMember(2)] public int TotalRewards { get; set; }
		[ProtoMember(3)] public double AverageScore { get; set; }
		[ProtoMember(4)] public long Rank { get; set; }
	}
}
