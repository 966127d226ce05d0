/*
 * Base protobuf request for creating a dice game; the virtual ToDiceGameCreateRequest copies
 * StartContext and DoNotLoadMessages into a new DiceGameCreateRequest along with the user id the
 * caller passes in.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DiceCreateGameRequestBase : Request
    {
        [ProtoMember(1)]
        public int? StartContext { get; set; }

        [ProtoMember(2)]
        public bool DoNotLoadMessages { get; set; }

        public virtual DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            return new DiceGameCreateRequest
            {
                UserId = userId,
                StartContext = StartContext,
                DoNotLoadMessages = DoNotLoadMessages
            };
        }
    }
}
