/*
 * A data-free domain event signalling that the daily goals were completed.
 */
using UnityEngine;
using TorneVik.Common;

namespace Dice.Client
{
    public class DailyGoalsCompletedEvent : IDomainEvent
    {
        public DailyGoalsCompletedEvent()
        {

        }
    }
}
