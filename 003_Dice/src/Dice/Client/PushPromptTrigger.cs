/*
 * Base for one-shot push-permission prompts. Evaluate lets a subclass decide through
 * PromptIfAppropriate. When the subclass calls PromptForPush, the approval view is shown and the
 * trigger is marked in PlayerPrefs, so it does not fire again until Reset deletes the mark.
 */
using System;
using UnityEngine;

namespace Dice.Client
{
    public abstract class PushPromptTrigger
    {
        private bool _prompted;

        public bool Evaluate(PushApprovalState state)
        {
            // Cleared on each call so a result from an earlier evaluation cannot carry into this
            // one.
            _prompted = false;

            if (PlayerPrefs.GetInt(PersistenceKey, 0) == 0)
            {
                PromptIfAppropriate(state);
                if (_prompted)
                {
                    PlayerPrefs.SetInt(PersistenceKey, 1);
                }
            }

            return _prompted;
        }

        public void Reset()
        {
            PlayerPrefs.DeleteKey(PersistenceKey);
        }

        private string PersistenceKey
        {
            get
            {
                // For example, "PushTriggered.Dice.Client.ReachedLevelPushTriggerL5SPrompt"; the
                // full type name keeps subclasses apart.
                return "PushTriggered." + GetType() +  PersistenceKeySuffix;
            }
        }

        protected virtual string PersistenceKeySuffix
        {
            get
            {
                return string.Empty;
            }
        }

        protected void PromptForPush(PushPromptTriggerStyle style)
        {
            _prompted = true;

            // The full type name minus "PushTrigger", for example "Dice.Client.ReachedLevel".
            var reason = GetType().ToString().Replace("PushTrigger", string.Empty);
            PushApprovalViewModel.ShowPushApproval(reason, style == PushPromptTriggerStyle.PromptIncentivized);
        }

        protected abstract void PromptIfAppropriate(PushApprovalState state);
    }
}
