/*
 * Calls PromptForPush with the plain Prompt style when the won-games count is exactly 1.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstWinPushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumGamesWon == 1)
            {
                this.PromptForPush(PushPromptTriggerStyle.Prompt);
            }
        }
    }
}
