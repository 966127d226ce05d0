/*
 * Protobuf contracts for do-over settings: DoOverConfig holds game, turn and free limits plus a
 * per-turn table of DoOverCost entries, and DoOverRequest sends the bonus rolls spent. IsFixedCost
 * calls HasCost before it reads the table.
 */
using System.Linq;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common.Modules;


namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DoOverConfig
    {
        [ProtoMember( 1 )]
        public int GameLimit { get; set; }

        [ProtoMember( 2 )]
        public int TurnLimit { get; set; }

        [ProtoMember( 3 )]
        public int FreeLimit { get; set; }

        [ProtoMember( 4 )]
        public DoOverCost[] CostByTurn { get; set; }

        public bool IsFixedCost()
        {
            // A null table, or one that is not exactly 13 long, counts as no cost and is reported
            // as fixed.
            if (HasCost())
            {
                var commodityKey = CostByTurn[0].CostCommodityKey;
                var cost = CostByTurn[0].Cost;
                // Every entry is compared with entry 0, so if entry 0 costs 1 and any later entry
                // costs 2 or names another commodity, the result is false.
                return CostByTurn.All(turnCost => turnCost.CostCommodityKey == commodityKey && turnCost.Cost == cost);
            }
            return true;
        }

        public bool HasCost()
        {
            return CostByTurn != null && CostByTurn.Length == 13;
        }
    }

    [ProtoContract]
    public class DoOverCost
    {
        [ProtoMember( 1 )]
        public string CostCommodityKey { get; set; }

        [ProtoMember( 2 )]
        public int Cost { get; set; }
    }

    [ProtoContract]
    public class DoOverRequest : Request
    {
        [ProtoMember(1)]
        public int BonusRollsSpent { get; set; }
    }
}
