/*
 * Calls PromptForPush with the plain Prompt style when PvP, DMS and tournament completions sum to
 * exactly 1.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstAnyGameCompletePushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumTotalGamesOfPvpDmsTournamentCompleted == 1)
            {
                this.PromptForPush(PushPromptTriggerStyle.Prompt);
            }
        }
    }
}
