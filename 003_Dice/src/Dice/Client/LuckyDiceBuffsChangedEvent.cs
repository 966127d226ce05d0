/*
 * Domain event carrying the user's buff list; UserBuffs stays null unless the raiser sets it.
 */
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Common.Modules.Buffs;

namespace Dice.Client
{
    public class LuckyDiceBuffsChangedEvent : IDomainEvent
    {
        public LuckyDiceBuffsChangedEvent()
        {
        }

        public List<UserBuffDto> UserBuffs { get; set; }
    }
}
