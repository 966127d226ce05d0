/*
 * A request serialized with protobuf-net that carries a push token and a Facebook access token
 * under tags 1 and 2. It does not override IsValid.
 */
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Common {
    [ProtoContract()]
    public class OpenRequest : Request {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pushToken;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string facebookAccessToken;

        [ProtoMember(1)]
        public string PushToken {
			get { return pushToken; }
			set { pushToken = value; }
		}
		
        [ProtoMember(2)]
        public string FacebookAccessToken {
			get { return facebookAccessToken; }
			set { facebookAccessToken = value; }
		}
    }
}
