/*
 * Tracks do-over use for one game as per-turn counters for paid, free and bonus-roll uses, with
 * limits copied from a DoOverConfig. Totals and the free-availability check are sums over these
 * arrays. DoOverStatusModel carries cost and availability figures, and both types are marked for
 * protobuf serialization.
 */
using ProtoBuf;
using System;
using System.Linq;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DoOverState
    {
        /// <summary>
        /// This constructor leaves every array null, so the summing methods need the arrays set
        /// first.
        /// </summary>
        public DoOverState() { }
        public DoOverState(DoOverConfig config)
        {
            this.GameLimit = config.GameLimit;
            this.TurnLimit = config.TurnLimit;
            this.FreeLimit = config.FreeLimit;
            // Each counter gets 13 zeroed slots for turn indexes 0 to 12.
            this.PaidUsedByTurn = Enumerable.Range(0, 13).Select(i => 0).ToArray();
            this.FreeUsedByTurn = Enumerable.Range(0, 13).Select(i => 0).ToArray();
            InitBonusRollTracking();
        }

        [ProtoMember(1)]
        public int GameLimit { get; set; }
        [ProtoMember(2)]
        public int TurnLimit { get; set; }
        [ProtoMember(3)]
        public int FreeLimit { get; set; }
        [ProtoMember(4)]
        public int[] PaidUsedByTurn { get; set; }
        [ProtoMember(5)]
        public int[] FreeUsedByTurn { get; set; }
        [ProtoMember(6)]
        public int[] BonusRollsUsedByTurn { get; set; }
        [ProtoMember(7)]
        public int[] BonusRollsSpentByTurn { get; set; }
        [ProtoMember(8)]
        public int GlobalFreeUsed { get; set; }

        public int GetNumberUsed()
        {
            return this.GetPaidUsed() + this.GetFreeUsed();
        }

        public int GetFreeUsed()
        {
            return this.FreeUsedByTurn.Sum();
        }

        public int GetPaidUsed()
        {
            return this.PaidUsedByTurn.Sum();
        }

        public int GetUsedOnTurn(int turn)
        {
            // An out-of-range turn such as -1 or 13 returns zero instead of throwing. Only
            // PaidUsedByTurn's length is checked, so FreeUsedByTurn must be at least as long.
            if(turn < 0 || turn >= PaidUsedByTurn.Length)
            {
                return 0;
            }

            return this.PaidUsedByTurn[turn] + this.FreeUsedByTurn[turn];
        }

        public bool HasFree()
        {
            // Uses the game-wide free total, not a per-turn count: with FreeLimit 2 and one free
            // use on each of two turns, 2 - 2 = 0 gives false.
            return (this.FreeLimit - this.GetFreeUsed() > 0);
        }

        public void InitBonusRollTracking()
        {
            // Each array is created only when null, so a repeat call keeps existing counts.
            if(BonusRollsUsedByTurn == null)
            {
                BonusRollsUsedByTurn = Enumerable.Range(0, 13).Select(i => 0).ToArray();
            }
            if(BonusRollsSpentByTurn == null)
            {
                BonusRollsSpentByTurn = Enumerable.Range(0, 13).Select(i => 0).ToArray();
            }
        }
    }

    [ProtoContract]
    public class DoOverStatusModel
    {
        [ProtoMember(1)]
        public string CostCommodityCategoryKey { get; set; }
        [ProtoMember(2)]
        public string CostCommodityKey { get; set; }
        [ProtoMember(3)]
        public int Cost { get; set; }
        [ProtoMember(4)]
        public int NumberAvailable { get; set; }
        [ProtoMember(5)]
        public int FreeNumberAvailable { get; set; }
        [ProtoMember(6)]
        public int NumberRemainingInGame { get; set; }
        [ProtoMember(7)]
        public bool HasGlobalFreeDoOver { get; set; }
    }
}
