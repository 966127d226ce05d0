/*
 * Represents a client request to start a ranked dice game, serialized with protobuf-net.
 * ToDiceGameCreateRequest builds the base request for the caller's user id and copies the expected
 * entry commodity, the cost and FembotLust. It forces AllowDuplicate on and stamps the fixed
 * RankedPlayRankContext string as the ranked context, because this class offers no way to supply
 * one.
 */
namespace TorneVik.Dice.Common
{
    using System;
    using TorneVik.Common;
    using System.Diagnostics;

    [ProtoBuf.ProtoContractAttribute()]
    public class DiceCreateRankedGameRequest
        : DiceCreateGameRequestBase
    {

        /// <summary>
        /// Because this is a public const, its value is compiled into any referencing assembly, and
        /// changing it requires rebuilding those assemblies before they see the new value.
        /// </summary>
        public const string RankedPlayRankContext = "RankedPlayRankContext";

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String expectedEntryCommodityKey;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> expectedEntryCost;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String seasonKey;
        /// <summary>
        /// Nullable, so an unset FembotLust reaches the create request as null rather than false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<bool> fembotLust;
        
        public DiceCreateRankedGameRequest()
        {
        }

        /// <summary>
        /// Tags start at 101, as in the other create requests, and must stay stable because the
        /// numbers identify fields on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(101)]
        public string ExpectedEntryCommodityKey
        {
            get
            {
                return this.expectedEntryCommodityKey;
            }
            set
            {
                this.expectedEntryCommodityKey = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(102)]
        public System.Nullable<int> ExpectedEntryCost
        {
            get
            {
                return this.expectedEntryCost;
            }
            set
            {
                this.expectedEntryCost = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(103)]
        public string SeasonKey
        {
            get
            {
                return this.seasonKey;
            }
            set
            {
                this.seasonKey = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(104)]
        public System.Nullable<bool> FembotLust
        {
            get
            {
                return this.fembotLust;
            }
            set
            {
                this.fembotLust = value;
            }
        }

        public override DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            DiceGameCreateRequest req = base.ToDiceGameCreateRequest(userId);
            req.ExpectedEntryCommodityKey = this.ExpectedEntryCommodityKey;
            req.ExpectedEntryCost = this.ExpectedEntryCost;
            // Both values are set after the base conversion, so they override whatever it put in
            // AllowDuplicate and RankedContext.
            req.AllowDuplicate = true;
            req.RankedContext = RankedPlayRankContext;
            req.FembotLust = this.FembotLust;
            return req;
        }
    }
    
}
