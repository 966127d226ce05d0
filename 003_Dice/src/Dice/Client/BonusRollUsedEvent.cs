/*
 * Domain event payload with three settable flags (WasFree, IsTournament, IsPremiumTournament) and
 * a settable TowerInfoModel reference.
 */
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    public class BonusRollUsedEvent : IDomainEvent
    {
        public bool WasFree
        {
            get;
            set;
        }

        public bool IsTournament
        {
            get;
            set;
        }

        public bool IsPremiumTournament
        {
            get;
            set;
        }

        public TowerInfoModel Tower
        {
            get;
            set;
        }


    }
}
