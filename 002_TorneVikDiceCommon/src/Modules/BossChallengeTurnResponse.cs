using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common.Modules;

namespace TorneVik.Dice.Common.Modules
{
    [ProtoContract]
    [ProtobufGenericType( typeof( Response<> ) )]
    public class BossChallengeTurnResponse
    {
        /// <summary>
        /// Contains the new boss challenge turn state as well as for each challenge
        /// </summary>
        [ProtoMember( 1 )]
        public PvEGameStateModel[] States { get; set; }
    }
}
