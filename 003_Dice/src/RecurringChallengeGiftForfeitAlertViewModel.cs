/*
 * Alert that asks whether to forfeit a gift-game prize. EventIsForMe accepts only GiftForfeit
 * payloads. Show replaces the base behaviour: it transitions in, marks the alert visible, reads
 * IsRecipientPlayer from the custom data and keeps both callbacks. The title, message and label
 * arguments go unused.
 */
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;

public class RecurringChallengeGiftForfeitAlertViewModel : AlertViewModel
{
    public bool IsRecipientPlayer { get; set; }

    public string ChallengeForfeitTitle => LocalizationManager.GetString("RChallengeGiftForfeitTitle", "FORFEIT PRIZE?", "When player forfeits gift game");

    protected override void Show(string title, string message, string actionLabel, System.Action onDismiss, bool isConfirm = false,
        string declineLabel = "", System.Action onAccept = null, bool isConfirmOnRight = true, CustomAlertPayload customData = null)
    {
        Transition();
        _alertManager.AlertVisible = true;

        // False when the key is absent. Otherwise the stored value is cast to bool and used.
        IsRecipientPlayer = customData.Data.ContainsKey("IsGiftGameRecipientPlayer") && (bool)customData.Data["IsGiftGameRecipientPlayer"];

        RaisePropertyChanged("IsRecipientPlayer", IsRecipientPlayer);

        _alertManager.HasAlert = true;
        _onDismiss = onDismiss;
        _onAccept = onAccept;
    }
    
    protected override bool EventIsForMe(AlertForVMEvent evt)
    {
        // Events with no custom data never match.
        return evt.CustomData != null && (evt.CustomData.Type == CustomAlertPayload.AlertType.GiftForfeit);
    }
}
