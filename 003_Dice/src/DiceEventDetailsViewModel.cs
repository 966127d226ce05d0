/*
 * Details screen for the event that the EventManager currently holds. Each enable reloads that
 * event and raises a change for the bindings, and Update raises the end timer again every frame.
 * OnLoaded must run so that other code can find this screen through the service factory and the
 * Views registry. The back and close actions pop the root view stack, and the play button forwards
 * the event's deep link.
 */
using System;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class DiceEventDetailsViewModel : ViewModel
{
    private EventModel _eventData;

    public DiceEventDetailsViewModel()
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Read on every enable, so reopening the screen shows whichever event is current at that
        // moment.
        _eventData = CommonServiceFactory.GetService<EventManager>().CurrentEvent;
        RaisePropertyChanged();
    }

    private void Update()
    {
        RaisePropertyChanged("EventEndTimer", EventEndTimer);
    }

    public void OnLoaded()
    {
        CommonServiceFactory.Register<DiceEventDetailsViewModel>(this);
        CommonServiceFactory.GetService<Views>().EventDetailsView = this;
    }

    public void OnPressBack()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    public string EventName
    {
        get { return _eventData != null ? _eventData.Title : null; }
    }

    public string ShortDescription
    {
        get { return _eventData != null ? _eventData.Subtitle : null; }
    }

    public string LongDescription
    {
        get { return (_eventData != null ? _eventData.DetailsPageDescription : null); }
    }

    public string PlayButtonText
    {
        get
        {
            // With no event data or no custom label, the button falls back to the localized
            // "View".
            return (_eventData == null || _eventData.DetailsPageButtonText == null)
                       ? LocalizationManager.GetString("View", "View", "View button text")
                       : _eventData.DetailsPageButtonText;
        }
    }

    public string EventEndTimer
    {
        get
        {
            if (_eventData == null)
            {
                return null;
            }

            TimeSpan endsIn = _eventData.EndTime - NetworkService.ApproximateServerTime;

            return string.Format(LocalizationManager.GetString("EventInfoEndTimer", "Ends in: {0}", "Timer shown on event details screen"), endsIn.FriendlyText(0));
        }
    }

    public void ClickClose()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

    public void GoToEvent()
    {
        // Nothing is raised until an event has been loaded in OnEnable.
        if (_eventData == null)
        {
            return;
        }

        CommonServiceFactory.GetService<DeepLinkManager>().RaiseDeepLink(_eventData.DetailsPageButtonDeepLinkUrl);
    }
}
