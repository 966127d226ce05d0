/*
 * Describes a client request for a dice game against a phantom opponent, serialized with
 * protobuf-net. A caller validates it with IsValid, which adds phantom-specific errors to the base
 * checks. It then turns it into a DiceGameCreateRequest for a given user id through
 * ToDiceGameCreateRequest, which fills the base fields first and copies the three phantom fields
 * on top.
 */
namespace TorneVik.Dice.Common
{
    using System;
    using TorneVik.Common;
    using System.Diagnostics;

    [ProtoBuf.ProtoContractAttribute()]
    public class DiceCreatePhantomGameRequest
        : DiceCreateGameRequestBase
    {

        /// <summary>
        /// Backing fields are hidden from the debugger, so each value shows once, through its
        /// property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TorneVik.Common.PhantomUserType phantomUserType;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String phantomUserId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String rankedContext;

        public DiceCreatePhantomGameRequest()
        {
        }

        /// <summary>
        /// Who will the opponent be?
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(101)]
        public global::TorneVik.Common.PhantomUserType PhantomUserType
        {
            get
            {
                return this.phantomUserType;
            }
            set
            {
                this.phantomUserType = value;
            }
        }

        /// <summary>
        /// UserId for Facebook to use.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(102)]
        public string PhantomUserId
        {
            get
            {
                return this.phantomUserId;
            }
            set
            {
                this.phantomUserId = value;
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

            // These assignments run after the base conversion, so they replace whatever the base
            // set for the same properties.
            req.PhantomUserType = this.PhantomUserType;
            req.PhantomUserId = this.PhantomUserId;
            req.RankedContext = RankedContext;

            return req;
        }

        public override TorneVik.Common.ValidationResult IsValid()
        {
            var result = base.IsValid();

            // Null and empty both fail, but a whitespace-only id such as "  " passes, since it is
            // not trimmed.
            if (string.IsNullOrEmpty(this.PhantomUserId))
                result.AddError("PhantomUserId is required for phantom games");

            // Every PhantomUserType value except Facebook adds an error. Errors accumulate, so a
            // request can fail both checks at once.
            if (this.PhantomUserType != PhantomUserType.Facebook)
                result.AddError("Facebook is the only PhantomUserType supported at this time");

            return result;
        }
    }

} // namespace TorneVik.Dice.Common
