/*
 * Describes a client request for a dice game with a randomly chosen opponent, serialized with
 * protobuf-net. ToDiceGameCreateRequest builds the base request for the caller's user id, marks it
 * random unconditionally and copies FembotLust, IsTutorialGame and RankedContext onto it.
 */
namespace TorneVik.Dice.Common
{
    using System;
    using TorneVik.Common;
    using System.Diagnostics;

    [ProtoBuf.ProtoContractAttribute()]
    public class DiceCreateRandomGameRequest
        : DiceCreateGameRequestBase
    { 
        
        /// <summary>
        /// FembotLust and IsTutorialGame are nullable booleans, so they carry three states. An
        /// unset value stays null through to the create request instead of becoming false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<bool> fembotLust;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<bool> isTutorialGame;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.String rankedContext;
        
        public DiceCreateRandomGameRequest()
        {
        }
        
        /// <summary>
        /// Protobuf tags 101 to 103 are wire identifiers and must stay stable for existing
        /// serialized data.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(101)]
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
        
        [ProtoBuf.ProtoMemberAttribute(102)]
        public System.Nullable<bool> IsTutorialGame
        {
            get
            {
                return this.isTutorialGame;
            }
            set
            {
                this.isTutorialGame = value;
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

            // IsRandom is set to true regardless of anything the base conversion set for it.
            req.IsRandom = true;
            req.FembotLust = this.FembotLust;
            req.IsTutorialGame = this.IsTutorialGame;
            req.RankedContext = RankedContext;

            return req;
        }
    }
    
}
