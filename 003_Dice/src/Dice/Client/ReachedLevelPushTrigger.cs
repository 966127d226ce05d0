/*
 * Prompts once when the reported user level equals Level exactly, using the configured Style.
 */
namespace Dice.Client
{
    public class ReachedLevelPushTrigger : PushPromptTrigger
    {
        public int Level { get; set; }

        public PushPromptTriggerStyle Style { get; set; }

        protected override void PromptIfAppropriate(PushApprovalState state)
        {
            if (state.UserLevelReached == Level)
            {
                PromptForPush(Style);
            }
        }

        protected override string PersistenceKeySuffix
        {
            get
            {
                // For example, Level 5 with Style Prompt gives "L5SPrompt", so each level and
                // style pair is remembered separately.
                return "L" + Level + "S" + Style;
            }
        }
    }
}
