/*
 * Calls PromptForPush with the plain Prompt style when exactly one DMS game has been completed.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstDmsGameCompletePushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumDmsGamesCompleted == 1)
            {
                this.PromptForPush(PushPromptTriggerStyle.Prompt);
            }
        }
    }
}
