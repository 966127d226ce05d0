using TorneVik.Common;

namespace Dice.Client
{
    public class FastPlayEnteredEvent : IDomainEvent
    {
        /// <summary>
        /// The cost for entering the tournament that was fast played.
        /// </summary>
        public int Cost
        {
            // Cost defaults to zero when the raiser leaves it unset.
            get;
            set;
        }
    }
}
