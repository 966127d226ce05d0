/*
 * A view model for an app-update prompt. In Start it subscribes to AppUpdateDesiredEvent and then
 * hides its own game object. When an event carries update data with both a URL and a message, it
 * stores that data, transitions in and refreshes every bound property. UpdateApp opens the stored
 * URL, and Dismiss transitions the prompt out.
 */
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class UpdateAppViewModel : ViewModel
    {
        private ClientUpdate _updateData = null;

        protected override void Start()
        {
            base.Start();
            
            DomainEvents.RegisterDomainEventHandler<AppUpdateDesiredEvent>((evt) =>
                {
                    // Events without data, URL or message are ignored, so the prompt is not shown
                    // without text and a place to send the user.
                    if (evt.UpdateData != null && evt.UpdateData.UpdateUrl != null && evt.UpdateData.UpdateMessage != null)
                    {
                        _updateData = evt.UpdateData;

                        Transition(null, false);
                        RaiseAllPropertiesChanged();
                    }
                });

            gameObject.SetActive(false);
        }

        public string Title
        {
            get { return _updateData == null ? null : _updateData.UpdateTitle; }
        }

        public string Message
        {
            get { return _updateData == null ? null : _updateData.UpdateMessage; }
        }

        public bool IsRequired
        {
            get { return _updateData != null && _updateData.IsRequired; }
        }
        
        public void UpdateApp()
        {
            if (_updateData != null && _updateData.UpdateUrl != null )
            {
                UnityEngine.Application.OpenURL(_updateData.UpdateUrl);
            }
        }

        public void Dismiss()
        {
            TransitionOut(false);
        }



    }
}
