/*
 * When the prize box animation finishes, asks this object and its ancestors to run
 * ShowWeeklyChallengePrizes(true), ignoring a missing receiver.
 */
using RentaFen;
using UnityEngine;

public class WeeklyChallengeProgressRewardPrizeBoxViewModel : ViewModel
{
    public void RewardPrizeBoxAnimationCompleted()
    {
        SendMessageUpwards("ShowWeeklyChallengePrizes", true, SendMessageOptions.DontRequireReceiver);
    }
}
