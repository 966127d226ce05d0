/*
 * Alert view model that only claims alerts whose custom payload is a contextual prompt and reads
 * the prompt type from that payload when shown. On dismiss it mutes that prompt type if the user
 * set the don't-show toggle. The toggle is reset to false on every show, so a mute choice never
 * carries over to the next prompt.
 */
using RentaFen;

public class ContextualPromptAlertViewModel : AlertViewModel
{
    private bool _toggleDontShow;

    public NewUserExperienceManager.InGameContextualPromptType PromptType { get; set; }

    protected override bool EventIsForMe(AlertForVMEvent evt)
    {
        return evt.CustomData != null && evt.CustomData.Type == CustomAlertPayload.AlertType.ContextualPrompt;
    }

    protected override void Show(string title, string message, string actionLabel, System.Action onDismiss,
        bool isConfirm = false, string declineLabel = "", System.Action onAccept = null, bool isConfirmOnRight = true,
        CustomAlertPayload customData = null)
    {
        ToggleDontShow = false;
        // Assumes customData is non-null; EventIsForMe only accepts events whose CustomData is
        // non-null.
        if (customData.Data.ContainsKey("PromptType"))
        {
            // The stored value is unboxed to int before the enum cast, so a value boxed as any
            // other type throws here.
            PromptType = (NewUserExperienceManager.InGameContextualPromptType)(int)customData.Data["PromptType"];
            RaisePropertyChanged("PromptType", PromptType);
        }

        base.Show(title, message, actionLabel, onDismiss, isConfirm, declineLabel, onAccept, isConfirmOnRight,
            customData);
    }

    public override void Dismiss()
    {
        base.Dismiss();
        if (this.ToggleDontShow)
        {
            NewUserExperienceManager.MuteInGameContextualPrompt(PromptType);
        }
    }
    
    public bool ToggleDontShow
    {
        get { return _toggleDontShow; }
        set
        {
            _toggleDontShow = value;
            RaisePropertyChanged("ToggleDontShow", ToggleDontShow);
        }
    }
}
