using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Selects tournaments by type and subtype, up to Count of them.
    /// </summary>
    [ProtoContract]
    public class TournamentsFilter
    {
        [ProtoMember(1)]
        public TournamentType Type { get; set; }

        [ProtoMember(2)]
        public TournamentSubType? SubType { get; set; }

        [ProtoMember(3)]
        public int? Count { get; set; }
    }
}
