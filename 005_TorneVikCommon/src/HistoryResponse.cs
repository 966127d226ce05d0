/*
 * Protobuf response wrapping a list of tournament history records.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    public class HistoryResponse
    {
        [ProtoMember(1)] public List<TournamentHistoryDto> History { get; set; }
    }
}
