/*
 * Describes a client request for a sit-and-go dice game at a given tier, serialized with
 * protobuf-net. ToDiceGameCreateRequest builds the base request for the caller's user id and
 * copies the tier id and the expected entry commodity and cost onto it. The class has no
 * validation override of its own.
 */
namespace TorneVik.Dice.Common
{
    using System;
    using TorneVik.Common;
    using System.Diagnostics;

    [ProtoBuf.ProtoContractAttribute()]
    public class DiceCreateSitAndGoGameRequest
        : DiceCreateGameRequestBase
    {
        
        /// <summary>
        /// A plain int, not nullable, so a message without this field deserializes as tier 0, and
        /// that 0 is copied into the create request.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int sitAndGoTierId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String expectedEntryCommodityKey;
        /// <summary>
        /// Nullable, so an absent cost stays null in the create request, unlike the tier id.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> expectedEntryCost;
        
        public DiceCreateSitAndGoGameRequest()
        {
        }

        [ProtoBuf.ProtoMemberAttribute(101)]
        public int SitAndGoTierId
        {
            get
            {
                return this.sitAndGoTierId;
            }
            set
            {
                this.sitAndGoTierId = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(102)]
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

        [ProtoBuf.ProtoMemberAttribute(103)]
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

        public override DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            DiceGameCreateRequest req = base.ToDiceGameCreateRequest(userId);
            // Assigned after the base conversion, so these three values replace anything it set
            // for the same properties.
            req.SitAndGoTierId = this.SitAndGoTierId;
            req.ExpectedEntryCommodityKey = this.ExpectedEntryCommodityKey;
            req.ExpectedEntryCost = this.ExpectedEntryCost;
            return req;
        }
    }
    
}
