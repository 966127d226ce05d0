/*
 * Protobuf response listing active tournament seasons; with protobuf-net, an empty list may come
 * back as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.TournamentSeasons
{
	[ProtoContract]
	[ProtobufGenericType(typeof (Response<>))]
	public class TournamentSeasonsResponse
	{
		[ProtoMember(1)] public List<TournamentSeasonDto> ActiveSeasons { get; set; }
	}
}
