/*
 * Describes a client update notice as a protobuf-net contract: a required flag, a message, a title
 * and a URL, each held in a debugger-hidden field behind a tagged property.
 */
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Common {
    [ProtoContract()]
    public class ClientUpdate {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isRequired;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string updateMessage;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string updateTitle;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string updateUrl;

        /// <summary>
        /// Tags 1 to 4 fix each property's identity on the wire and must stay stable between sender
        /// and receiver.
        /// </summary>
        [ProtoMember(1)]
        public bool IsRequired {
			get { return isRequired; }
			set { isRequired = value; }
		}
		
        [ProtoMember(2)]
        public string UpdateMessage {
			get { return updateMessage; }
			set { updateMessage = value; }
		}
		
        [ProtoMember(3)]
        public string UpdateTitle {
			get { return updateTitle; }
			set { updateTitle = value; }
		}
		
        [ProtoMember(4)]
        public string UpdateUrl {
			get { return updateUrl; }
			set { updateUrl = value; }
		}
    }
}
