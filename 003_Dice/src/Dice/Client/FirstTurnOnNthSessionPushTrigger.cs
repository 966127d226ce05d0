/*
 * Configurable trigger that calls PromptForPush with Style on the first counted turn of the
 * session whose number equals NumSessions.
 */
using UnityEngine;

namespace Dice.Client
{
    public class FirstTurnOnNthSessionPushTrigger : PushPromptTrigger
    {
        public int NumSessions { get; set; }
        public PushPromptTriggerStyle Style { get; set; }

        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.NumTurnsPlayedThisSession == 1 && state.NumSessions == this.NumSessions)
            {
                this.PromptForPush(this.Style);
            }
        }

        /// <summary>
        /// For example, NumSessions 10 with Style Prompt gives N10SPrompt, so differently
        /// configured instances get different suffixes.
        /// </summary>
        protected override string PersistenceKeySuffix { get { return "N" + this.NumSessions + "S" + this.Style; } }
    }
}
