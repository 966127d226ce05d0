/*
 * Calls PromptForPush with the plain Prompt style when exactly one PvP game has been completed.
 */
using UnityEngine;

namespace Dice.Client
{
	public class FirstPvPGameCompletePushTrigger : PushPromptTrigger
	{
		protected override void PromptIfAppropriate(PushApprovalState state)
		{
			if (state.NumPvPGamesCompleted == 1)
			{
				this.PromptForPush(PushPromptTriggerStyle.Prompt);
			}
		}
	}
}
