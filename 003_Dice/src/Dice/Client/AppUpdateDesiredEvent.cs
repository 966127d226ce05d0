/*
 * Domain event carrying the ClientUpdate returned when a session opens.
 */
using TorneVik.Common;
using UnityEngine;

namespace Dice.Client
{
    public class AppUpdateDesiredEvent : IDomainEvent
    {
        public ClientUpdate UpdateData { get; set; }
    }
}
