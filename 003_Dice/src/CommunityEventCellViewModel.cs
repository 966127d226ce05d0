/*
 * Binds one community event to a lobby cell. SetData stores the event, subscribes to the
 * CommunityEventManager service and resolves the icon. Later "CommunityEvents" notifications from
 * that manager re-run the icon lookup. The icon comes from the manager's content for the event key
 * and falls back to the shared special-event sprite. The subscription is dropped on destroy, and
 * clicking the cell hands the event back to the manager to open its details.
 */
using RentaFen;
using UnityEngine;
using TorneVik;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;

public class CommunityEventCellViewModel : ViewModel
{

    #region Private props

	CommunityEventModel _communityEvent;
	Sprite _eventIcon;
	CommunityEventManager cManager;
    #endregion

	public CommunityEventCellViewModel()
	{
    }

    public override void SetData(object data)
    {
        // A non-CommunityEventModel argument becomes null and the method returns early, leaving
        // any earlier subscription and icon in place.
        _communityEvent = data as CommunityEventModel;

        if (_communityEvent == null)
        {
            return;
        }

        // The handler is detached from the previous manager first, so repeated SetData calls on a
        // reused cell do not register it twice.
        if (cManager != null)
        {
            cManager.OnPropertyChanged -= OnManagerPropertyChanged;
        }

        cManager = CommonServiceFactory.GetService<CommunityEventManager>();

        cManager.OnPropertyChanged += OnManagerPropertyChanged;

        UpdateImage();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (cManager != null)
        {
            cManager.OnPropertyChanged -= OnManagerPropertyChanged;
        }
    }

    private void OnManagerPropertyChanged(string propertyName)
    {
        if(propertyName == "CommunityEvents")
        {
            UpdateImage();
        }
    }

    public void UpdateImage()
    {
        // The icon is cleared first so that a missing content entry or icon key falls through to
        // the fallback instead of keeping the previous event's icon.
        _eventIcon = null;

        if (cManager != null)
        {
            CommunityEventContent content = cManager.GetEventContent(_communityEvent.Key);

            if (content != null)
            {
                // TryGetValue leaves _eventIcon null when the content has no lobby icon, which the
                // fallback below handles.
                content.Content.TryGetValue(CommunityEventContentStrings.EventLobbyIcon, out _eventIcon);
            }
        }
            
        if(_eventIcon == null)
        {
            _eventIcon = CommonServiceFactory.GetService<StaticImages>().SpecialEventIconSprite;
        }

        RaisePropertyChanged("Image", Image);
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
			if (_communityEvent == null)
			{
				return null;
			}

			return _communityEvent.Name;
        }
    }
	public string Subtitle
	{
		get
        {
			if (_communityEvent == null)
			{
				return null;
			}

            return LocalizationManager.GetString("CommunityEventDescription", "~ Event", "Subtitle on community event cell").LeanFormat(_communityEvent.Name);
		}
	}
    public string EndTimer
    {
        get
        {
			if (_communityEvent == null)
			{
				return null;
			}

			// Once the end date has passed, the cell shows the localized "PlayNow" text instead of
			// a countdown.
			if (_communityEvent.EndDate <= NetworkService.ApproximateServerTime) {
				return LocalizationManager.GetString("PlayNow", null, null);
			}

			// For example, an end date two hours after the approximate server time gives a
			// two-hour span, which FriendlyText renders into the "Ends in: {0}" template.
			var timeLeft = _communityEvent.EndDate - NetworkService.ApproximateServerTime;
			return string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), timeLeft.FriendlyText());
        }
    }


    #endregion

    #region Button Event Handlers
    public void ClickCell()
    {
        // The trigger is raised before the manager opens the details for this cell's event.
        RaiseTrigger("CommunityEventDetails");
        CommonServiceFactory.GetService<CommunityEventManager>().OpenCommunityEventDetails(_communityEvent);
    }
    #endregion

}
