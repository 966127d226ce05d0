/*
 * Protobuf-serialized reply carrying an auth string and channel data as plain get/set properties;
 * nothing is computed or checked here, so either may be null.
 */
namespace TorneVik.Common
{
    using System.Diagnostics;
    using ProtoBuf;

    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PusherAuthResponse
    {
        /// <summary>
        /// The backing fields are hidden from the debugger so only the properties show.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string auth;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string channelData;
        public PusherAuthResponse()
        {
        }
        [ProtoMember(1)]
        public string Auth
        {
            get { return this.auth; }
            set { this.auth = value; }
        }
        [ProtoMember(2)]
        public string ChannelData
        {
            get { return this.channelData; }
            set { this.channelData = value; }
        }
    }
}
