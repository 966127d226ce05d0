/*
 * Holds the array of RankedPlaySeasonModel entries under tag 1 and carries an attribute that names
 * the generic Response<> type.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    [global::TorneVik.Common.ProtobufGenericTypeAttribute(typeof(global::TorneVik.Common.Response<>))]
    public class RankedPlayActiveSeasonsResponseModel
    {
        public RankedPlayActiveSeasonsResponseModel() {}

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankedPlaySeasonModel[] _activeSeasons;
        [global::ProtoBuf.ProtoMember(1)]
        public RankedPlaySeasonModel[] ActiveSeasons
        {
            get { return _activeSeasons; }
            set { _activeSeasons = value; }
        }
    }
}
