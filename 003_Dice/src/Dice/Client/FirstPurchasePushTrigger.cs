/*
 * Calls PromptForPush with the incentivized style when the state's purchase count is exactly 1.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstPurchasePushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumPurchases == 1)
            {
                this.PromptForPush(PushPromptTriggerStyle.PromptIncentivized);
            }
        }
    }
}
