/*
 * Prompts once, in the plain style, on the second turn played during onboarding.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class SecondTurnPlayedPushTrigger : PushPromptTrigger
    {
        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            // Needs exactly two turns and an onboarding service that exists, is in progress and
            // has reached the push-permission step.
            if (state.NumTurnsPlayed == 2
                && CommonServiceFactory.ServiceExists<OnboardingManager>()
                && CommonServiceFactory.GetService<OnboardingManager>().OnboardingInProgress
                && CommonServiceFactory.GetService<OnboardingManager>().CurrentOnboardingStep >=
                OnboardingManager.OnboardingStep.RequestPushPermission)
            {
                PromptForPush(PushPromptTriggerStyle.Prompt);
            }
        }
    }
}
