/*
 * Gathers five recommended-card configuration sections into one contract: general, tournament,
 * fast-play tiers, wagering tiers and tower. The class carries an attribute that names the generic
 * Response<> type. Each section is a separate reference under its own tag from 1 to 5 and starts
 * null, so a reader must check each section separately. The parts share no state and have no order
 * between them.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    [global::TorneVik.Common.ProtobufGenericTypeAttribute(typeof(global::TorneVik.Common.Response<>))]
    public class RecommendedCardConfigResponse
    {
        public RecommendedCardConfigResponse() {}

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecommendedCardGeneralConfigDto _generalConfig;
        [global::ProtoBuf.ProtoMember(1)]
        public RecommendedCardGeneralConfigDto GeneralConfig
        {
            get { return _generalConfig; }
            set { _generalConfig = value; }
        }

        /// <summary>
        /// Tag 2 must stay with this section. Swapping tags between sections would make serialized
        /// data read into the wrong property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecommendedCardTournamentConfigDto _tournamentConfig;
        [global::ProtoBuf.ProtoMember(2)]
        public RecommendedCardTournamentConfigDto TournamentConfig
        {
            get { return _tournamentConfig; }
            set { _tournamentConfig = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecommendedCardFastPlayTiersConfigDto _fastPlayConfig;
        [global::ProtoBuf.ProtoMember(3)]
        public RecommendedCardFastPlayTiersConfigDto FastPlayConfig
        {
            get { return _fastPlayConfig; }
            set { _fastPlayConfig = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecommendedCardWageringTiersConfigDto _wageringConfig;
        [global::ProtoBuf.ProtoMember(4)]
        public RecommendedCardWageringTiersConfigDto WageringConfig
        {
            get { return _wageringConfig; }
            set { _wageringConfig = value; }
        }

        /// <summary>
        /// This section is the last, at tag 5. Its element type, RecommendedCardDmsTowerConfigDto,
        /// holds lists of integer tower identifiers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecommendedCardDmsTowerConfigDto _dmsTowerConfig;
        [global::ProtoBuf.ProtoMember(5)]
        public RecommendedCardDmsTowerConfigDto DmsTowerConfig
        {
            get { return _dmsTowerConfig; }
            set { _dmsTowerConfig = value; }
        }
    }
}
