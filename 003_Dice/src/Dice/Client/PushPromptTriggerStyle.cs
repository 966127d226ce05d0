namespace Dice.Client
{
    /// <summary>
    /// How a push prompt trigger asks for notification approval.
    /// </summary>
    public enum PushPromptTriggerStyle
    {
        None,
        Prompt,
        PromptIncentivized
    }
}
