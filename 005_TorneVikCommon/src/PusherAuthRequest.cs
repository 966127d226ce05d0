/*
 * Protobuf-serialized request carrying a channel name and a socket id as plain get/set properties
 * with no validation, so null or empty values pass through unchanged.
 */
namespace TorneVik.Common
{
    using System.Diagnostics;
    using ProtoBuf;

    [ProtoContract]
    public class PusherAuthRequest : Request
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string channelName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string socketId;
        public PusherAuthRequest() { }
        /// <summary>
        /// Tags 1 and 2 identify these fields on the wire; renumbering them breaks reading of
        /// already-serialized data.
        /// </summary>
        [ProtoMember(1)]
        public string ChannelName
        {
            get { return this.channelName; }
            set { this.channelName = value; }
        }
        [ProtoMember(2)]
        public string SocketId
        {
            get { return this.socketId; }
            set { this.socketId = value; }
        }
    }
}
