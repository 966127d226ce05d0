/*
 * Drives the prompt asking the player to enable push notifications. ShowPushApproval raises
 * RequestPushApprovalEvent. The handler registered in Start records the reason and the incentive
 * flag, then shows the prompt. Show clears the approval flag first. Dismiss therefore reports
 * acceptance only when ApprovePushNotifications ran during that showing. Title and body text are
 * picked by the incentive flag.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class PushApprovalViewModel : ViewModel
    {
        bool _didApprove;
        bool _isIncentivized;
        /// <summary>
        /// Reason from the request event, passed back unchanged as Context when the prompt is
        /// dismissed.
        /// </summary>
        string _reason;

        public PushApprovalViewModel()
        {
        }

        protected override void Start()
        {
            base.Start();

            DomainEvents.RegisterDomainEventHandler<RequestPushApprovalEvent>(evt =>
            {
                _reason = evt.Reason;
                // Goes through the setter so an IsIncentivized change notification fires. Show
                // then refreshes every other property.
                IsIncentivized = evt.IsIncentivized;
                Show();
            });

            gameObject.SetActive(false);
        }

        public static void ShowPushApproval(string reason, bool isIncentivized)
        {
            DomainEvents.Raise(new RequestPushApprovalEvent() {Reason = reason, IsIncentivized = isIncentivized});
        }

        public void Show()
        {
            // Reset on each showing, so an earlier approval can't carry over into a later prompt.
            _didApprove = false;

            RaiseAllPropertiesChanged();

            Transition();
        }

        public void ApprovePushNotifications()
        {
            // Recorded before dismissing, so the flag is already set when
            // UserPromisedToApprovePushEvent is raised.
            PushApprovalManager.HasAttemptedNativePushApproval = true;

            _didApprove = true;
            
            Dismiss();
        }

        public string PromptText
        {
            get {
                // Both texts come from LocalizationManager with English fallbacks, chosen only by
                // _isIncentivized.
                if (_isIncentivized)
                    return LocalizationManager.GetString("PushPromptIncentivizedBody", "Don't miss a turn with notifications on your device. Even better? You'll get the EXCLUSIVE Digital Dice!", "Push prompt body text for incentivized prompting");
                else
                    return LocalizationManager.GetString("PushPromptUnincentivizedBody", "Never miss out on your turn!\nEnable push notifications now?", "Push prompt body text for unincentivized prompting");
            }
            
        }

        public string PromptTitle
        {
            get {
                if (_isIncentivized)
                    return LocalizationManager.GetString("PushPromptIncentivizedTitle", "Keep the fun rolling!", "Push prompt title text for incentivized prompting");
                else
                    return LocalizationManager.GetString("PushPromptUnincentivizedTitle", "Enable push notifications?", "Push prompt title text for unincentivized prompting");
            }
            
        }

        public bool IsIncentivized
        {
            get { return _isIncentivized;}
            set {
                _isIncentivized = value;
                RaisePropertyChanged("IsIncentivized", value);
            }
        }

        public void Dismiss()
        {
            TransitionOut();
            
            // DidAccept is false for any dismissal that didn't come through
            // ApprovePushNotifications.
            DomainEvents.Raise(new UserPromisedToApprovePushEvent()
            {
                DidAccept = _didApprove,
                Context = _reason
            });
        }
    }
} //End of namespace Dice.Client
