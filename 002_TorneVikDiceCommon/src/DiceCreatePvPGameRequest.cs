/*
 * Carries a client request for a player-versus-player dice game against an opponent given by name
 * or by user id, serialized with protobuf-net. IsValid extends the base checks with a rule that at
 * least one opponent identifier is given. ToDiceGameCreateRequest builds the base request for the
 * caller's user id and copies the opponent fields and ranked context onto it.
 */
namespace TorneVik.Dice.Common
{
    using System;
    using TorneVik.Common;
    using System.Diagnostics;

    [ProtoBuf.ProtoContractAttribute()]
    public class DiceCreatePvPGameRequest
        : DiceCreateGameRequestBase
    {

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String opponentName;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> opponentUserId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String rankedContext;

        public DiceCreatePvPGameRequest()
        {
        }

        /// <summary>
        /// Protobuf field numbers 101 to 103 identify these values on the wire, so renumbering them
        /// breaks reading messages written with the old numbers.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(101)]
        public string OpponentName
        {
            get
            {
                return this.opponentName;
            }
            set
            {
                this.opponentName = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(102)]
        public System.Nullable<int> OpponentUserId
        {
            get
            {
                return this.opponentUserId;
            }
            set
            {
                this.opponentUserId = value;
            }
        }

        [ProtoBuf.ProtoMemberAttribute(103)]
        public string RankedContext
        {
            get
            {
                return this.rankedContext;
            }
            set
            {
                this.rankedContext = value;
            }
        }

        public override DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            DiceGameCreateRequest req = base.ToDiceGameCreateRequest(userId);

            req.OpponentName = this.OpponentName;
            req.OpponentUserId = this.OpponentUserId;
            req.RankedContext = RankedContext;

            return req;
        }

        public override TorneVik.Common.ValidationResult IsValid()
        {
            var result = base.IsValid();

            // A name counts as given only if it has non-whitespace text, so "  " with no user id
            // fails. Any OpponentUserId value, including 0, satisfies the rule on its own.
            if ((this.OpponentName == null || string.IsNullOrEmpty(this.OpponentName.Trim())) && !this.OpponentUserId.HasValue)
                result.AddError("OpponentName or OpponentUserId is requlred");

            return result;
        }
    }

} // namespace TorneVik.Dice.Common
