/*
 * Domain event payload that carries a step and sub-step, a duration, completion and skip flags and
 * a type string. It also holds constants for an id of 100 and the "Tutorial" and "Onboarding" type
 * names.
 */
using TorneVik.Common;
using TorneVik.Client.Services;

namespace Dice.Client
{
    public class FtueEvent : IDomainEvent
    {
        public FtueEvent() { }

        public int Step { get; set; }
        public int SubStep { get; set; }
        public int Duration { get; set; }
        public bool FtueComplete { get; set; }
        public bool HasCompleted { get; set; }
        public bool Skip { get; set; }
        public string FtueType { get; set; }

        public const int FtueId = 100;
        public const string FtueNameTutorial = "Tutorial";
        public const string FtueNameOnboarding = "Onboarding";
    }
}
