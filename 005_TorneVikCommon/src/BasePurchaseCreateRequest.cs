/*
 * Carries a store purchase request serialized with protobuf-net. It holds the user, the platform
 * store, the receipt data and its signature, and debug and auto-redeem flags. Each private field
 * is hidden from the debugger and exposed through a property tagged with a fixed protobuf field
 * number. IsValid overrides the base check and, only when the store is GoogleCheckout, records an
 * error for each missing receipt part.
 */
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Common {
    [ProtoContract()]
    public class BasePurchaseCreateRequest : Request {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isDebug;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int userId;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PlatformStore store;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string storeUserId;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string storeReceiptData;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string storeReceiptSignature;
		
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool autoRedeem;

        /// <summary>
        /// Tags 1 to 7 identify the fields on the wire, so renumbering them stops older serialized
        /// messages from being read correctly.
        /// </summary>
        [ProtoMember(1)]
        public bool IsDebug {
			get { return isDebug; }
			set { isDebug = value; }
		}
		
        [ProtoMember(2)]
        public int UserId {
			get { return userId; }
			set { userId = value; }
		}
		
        [ProtoMember(3)]
        public PlatformStore Store {
			get { return store; }
			set { store = value; }
		}
		
        [ProtoMember(4)]
        public string StoreUserId {
			get { return storeUserId; }
			set { storeUserId = value; }
		}
		
        [ProtoMember(5)]
        public string StoreReceiptData {
			get { return storeReceiptData; }
			set { storeReceiptData = value; }
		}
		
        [ProtoMember(6)]
        public string StoreReceiptSignature {
			get { return storeReceiptSignature; }
			set { storeReceiptSignature = value; }
		}
		
        [ProtoMember(7)]
        public bool AutoRedeem {
			get { return autoRedeem; }
			set { autoRedeem = value; }
		}

        public override ValidationResult IsValid()
        {
            ValidationResult result = ValidationResult.Success;

            // Any other store skips these checks and the result stays Success. Null and empty
            // strings both count as missing, and both errors can be added at once.
            if (this.Store == PlatformStore.GoogleCheckout)
            {
                if (string.IsNullOrEmpty(this.StoreReceiptData))
                {
                    result.AddError("StoreReceiptData is required");
                }

                if (string.IsNullOrEmpty(this.StoreReceiptSignature))
                {
                    result.AddError("StoreReceiptSignature is required");
                }
            }

            return result;
        }
    }
}
