/*
 * Calls PromptForPush with the plain Prompt style when exactly one tournament game has been
 * completed.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstTournamentGameCompletePushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumTournamentGamesCompleted == 1)
            {
                this.PromptForPush(PushPromptTriggerStyle.Prompt);
            }
        }
    }
}
