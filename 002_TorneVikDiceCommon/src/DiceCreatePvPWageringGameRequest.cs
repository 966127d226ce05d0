/*
 * Holds a client request for a wagered player-versus-player dice game, serialized with
 * protobuf-net. It adds no validation of its own. ToDiceGameCreateRequest builds the base request
 * for the caller's user id, then copies the expected entry commodity and cost and the opponent
 * fields. It also decides from the opponent fields whether the game is random.
 */
namespace TorneVik.Dice.Common
{
    using System;
    using TorneVik.Common;
    using System.Diagnostics;

    [ProtoBuf.ProtoContractAttribute()]
    public class DiceCreatePvPWageringGameRequest
        : DiceCreateGameRequestBase
    {

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String wageringTierKey;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String expectedEntryCommodityKey;
        /// <summary>
        /// Nullable, so an absent cost stays null and is passed to the create request as null
        /// rather than 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> expectedEntryCost;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String opponentName;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> opponentUserId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String counterChallengeForGameId;

        public DiceCreatePvPWageringGameRequest()
        {
        }

        [ProtoBuf.ProtoMemberAttribute(101)]
        public string WageringTierKey
        {
            get
            {
                return this.wageringTierKey;
            }
            set
            {
                this.wageringTierKey = value;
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

        [ProtoBuf.ProtoMemberAttribute(104)]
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

        [ProtoBuf.ProtoMemberAttribute(105)]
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

        [ProtoBuf.ProtoMemberAttribute(106)]
        public string CounterChallengeForGameId
        {
            get
            {
                return this.counterChallengeForGameId;
            }
            set
            {
                this.counterChallengeForGameId = value;
            }
        }

        public override DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            DiceGameCreateRequest req = base.ToDiceGameCreateRequest(userId);

            // The entry commodity and cost go over exactly as the client sent them, and this
            // method does not check them.
            req.ExpectedEntryCommodityKey = this.ExpectedEntryCommodityKey;
            req.ExpectedEntryCost = this.ExpectedEntryCost;
            // AllowDuplicate is forced to true here, whatever the base conversion set.
            req.AllowDuplicate = true;

            req.OpponentName = this.OpponentName;
            req.OpponentUserId = this.OpponentUserId;

            // With no name and no user id, the request becomes random. For example, OpponentName
            // null with OpponentUserId null gives IsRandom true, while OpponentUserId 7 gives
            // false. Only null counts as no name here, so an empty-string name also makes IsRandom
            // false. The line reads the req copies just assigned, so it must stay after those two
            // assignments.
            req.IsRandom = req.OpponentName == null && !req.OpponentUserId.HasValue;

            return req;
        }
    }

} // namespace TorneVik.Dice.Common
