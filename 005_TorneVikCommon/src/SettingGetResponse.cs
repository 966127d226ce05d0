using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    ///     Response contract for setting retreival
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class SettingGetResponse
    {
        /// <summary>
        /// Settings starts as an empty dictionary, so a response with no settings on the wire still
        /// gives callers a non-null map.
        /// </summary>
        public SettingGetResponse()
        {
            Settings = new Dictionary<string, string>();
        }

        /// <summary>
        ///     Keyed list of settings retrieved from the client
        /// </summary>
        [ProtoMember(1)]
        public Dictionary<string, string> Settings { get; set; }

        /// <summary>
        /// Field number 2 is fixed by the wire contract and may be absent.
        /// </summary>
        [ProtoMember(2)]
        public HelpShiftUserMetadata HelpShiftMetadata { get; set; }
    }
}
