/*
 * Domain event payload holding one settable string property, Type.
 */
using System;
using TorneVik.Common;

namespace Dice.Client
{
    public class AwardClaimedEvent : IDomainEvent
    {
        public string Type
        {
            get;
            set;
        }
    }
}
