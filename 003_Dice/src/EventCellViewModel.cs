/*
 * Presents one general event in a list cell. SetData takes an EventModel and picks its icon:
 * either the shared special-event sprite or a sprite loaded asynchronously from the event's icon
 * URL. While the cell is enabled, a coroutine re-raises EndTimer once a second so the countdown
 * keeps moving. The two button handlers open the event details through EventManager or follow the
 * event's deep link.
 */
using RentaFen;
using UnityEngine;
using TorneVik;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;

public class EventCellViewModel : ViewModel
{
    #region Private props
    EventModel _diceEvent;
    Sprite _eventIcon;

    Coroutine _updateTimerRoutine;
    #endregion

    public EventCellViewModel()
    {

    }

    public override void SetData(object data)
    {
        // A non-EventModel argument leaves _diceEvent null, and no icon work is done.
        _diceEvent = data as EventModel;
        if (_diceEvent == null)
        {
            return;
        }

        if(_diceEvent.IconUrl == null)
        {
            _eventIcon = CommonServiceFactory.GetService<StaticImages>().SpecialEventIconSprite;
        }
        else
        {
            // The previous icon stays in place until this callback delivers the new sprite and
            // raises Image.
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_diceEvent.IconUrl, texture =>
                {
                    _eventIcon = texture;
                    RaisePropertyChanged("Image", Image);
                });
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Started on each enable. The handle kept in _updateTimerRoutine lets
        // StartOrRestartCoroutine deal with a loop that is already running.
        this.StartOrRestartCoroutine(ref _updateTimerRoutine, RefreshTimerCor());
    }

    System.Collections.IEnumerator RefreshTimerCor()
    {
        // Raises immediately and then once per second. The loop ends once the object leaves the
        // active hierarchy.
        while(gameObject.activeInHierarchy) {
            RaisePropertyChanged("EndTimer", EndTimer);

            yield return new WaitForSeconds(1f);
        }
    }

    #region public props

    public Sprite Image
    {
        get
        {
            return _eventIcon == null ? null : _eventIcon;

        }
    }
    public string Title
    {
        get
        {
            return _diceEvent == null ? null : _diceEvent.Title;
        }
    }
    public string Subtitle
    {
        get
        {
            return _diceEvent == null ? null : _diceEvent.Subtitle;
        }
    }
    public string ButtonText
    {
        get
        {
            // Falls back to the localized "View" label when there is no event or the event has no
            // button text.
            return _diceEvent == null || _diceEvent.ButtonText == null ? LocalizationManager.GetString("View", "View", "View Button Text") : _diceEvent.ButtonText;
        }
    }
   
    public string EndTimer
    {
        get
        {
            if(_diceEvent == null)
            {
                return null;
            }

            // Expired events show "PlayNow" instead of a countdown.
            if (_diceEvent.EndTime <= NetworkService.ApproximateServerTime)
            {
                return LocalizationManager.GetString("PlayNow", null, null);
            }

            var timeLeft = _diceEvent.EndTime - NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), timeLeft.FriendlyText());
        }
    }


    #endregion

    #region Button Event Handlers
    public void ClickCell()
    {
        RaiseTrigger("EventDetails");
        CommonServiceFactory.GetService<EventManager>().OpenEventDetails(_diceEvent);
    }

    public void ClickEventCellButton()
    {
        // Uses the event's deep link URL as given.
        CommonServiceFactory.GetService<DeepLinkManager>().RaiseDeepLink(_diceEvent.DeepLinkUrl);
    }
    #endregion
}
