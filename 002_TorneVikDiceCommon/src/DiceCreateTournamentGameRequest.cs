/*
 * Tournament form of the game-creation request. ToDiceGameCreateRequest adds the tournament id,
 * the expected entry commodity key and the expected entry cost to the request built by the base
 * class.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A tournament game, with the entry price the client expects to pay.
    /// </summary>
    [ProtoContract]
    public class DiceCreateTournamentGameRequest : DiceCreateGameRequestBase
    {
        [ProtoMember(201)]
        public string TournamentId { get; set; }

        [ProtoMember(202)]
        public string ExpectedEntryCommodityKey { get; set; }

        [ProtoMember(203)]
        public int? ExpectedEntryCost { get; set; }

        [ProtoMember(204)]
        public bool IncentivizedVideoOverrideCost { get; set; }

        public override DiceGameCreateRequest ToDiceGameCreateRequest(int userId)
        {
            // The base call runs first, so the shared fields are filled in before the tournament
            // fields are set on the same object. An ExpectedEntryCost of null passes through as
            // null.
            DiceGameCreateRequest req = base.ToDiceGameCreateRequest(userId);
            req.TournamentId = TournamentId;
            req.ExpectedEntryCommodityKey = ExpectedEntryCommodityKey;
            req.ExpectedEntryCost = ExpectedEntryCost;
            return req;
        }
    }
}
