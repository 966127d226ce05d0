/*
 * Calls PromptForPush with the plain Prompt style on the first counted turn of the second session.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstTurnSecondSessionPushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumSessions == 2 && state.NumTurnsPlayedThisSession == 1)
            {
                this.PromptForPush(PushPromptTriggerStyle.Prompt);
            }
        }
    }
}
