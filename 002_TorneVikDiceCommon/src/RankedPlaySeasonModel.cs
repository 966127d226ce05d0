/*
 * Bundles one ranked-play season entry from three parts: season metadata, the player's standing
 * and community statistics. RankedPlayActiveSeasonsResponseModel carries an array of these
 * entries.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlaySeasonModel
    {
        public RankedPlaySeasonModel() {}

        /// <summary>
        /// Each of the three parts is a separate reference that starts null. An entry can arrive
        /// with any of them missing, so each one needs its own null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankedPlaySeasonMetadataModel _season;
        [global::ProtoBuf.ProtoMember(1)]
        public RankedPlaySeasonMetadataModel Season
        {
            get { return _season; }
            set { _season = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankedPlaySeasonPlayerModel _player;
        [global::ProtoBuf.ProtoMember(2)]
        public RankedPlaySeasonPlayerModel Player
        {
            get { return _player; }
            set { _player = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankedPlaySeasonCommunityStatsModel _community;
        [global::ProtoBuf.ProtoMember(3)]
        public RankedPlaySeasonCommunityStatsModel Community
        {
            get { return _community; }
            set { _community = value; }
        }
    }
}
