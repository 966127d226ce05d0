/*
 * Backs a paged help popup for a community event. UpdateCommunityEventData supplies the event and
 * its content, builds a CommunityHelpTextSettings from the event and refreshes every bound
 * property at once. The three image properties read sprites straight from the content dictionary.
 * The page title and body properties read from the text settings and yield empty strings and zero
 * pages until settings exist. The page buttons step the serialized horizontal snap scroll rect,
 * and closing pops the popup only when it is the top view.
 */
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class CommunityEventHelpScreenViewModel : ViewModel
{
	[SerializeField]
	private HorizontalPageSnapScrollRect scrollRect;

	private CommunityEventModel _event;
	private CommunityEventContent _content;
	private CommunityHelpTextSettings _textSettings;

	public CommunityEventHelpScreenViewModel()
	{
	}

    private void OnLoaded()
    {
		// Registers this instance with CommonServiceFactory so other code can fetch the help
		// screen as a service.
		CommonServiceFactory.Register(this);
    }

    protected override void Start()
    {
        base.Start();
    }

    #region Public properties

    public Sprite FtueImage1
	{
		// Returns null until content with a non-null dictionary has been supplied.
		get { return _content == null || _content.Content == null ? null : _content.Content[CommunityEventContentStrings.FtueImage1]; }
	}

	public Sprite FtueImage2
	{
		get { return _content == null || _content.Content == null ? null : _content.Content[CommunityEventContentStrings.FtueImage2]; }
	}

	public Sprite FtueImage3
	{
		get { return _content == null || _content.Content == null ? null : _content.Content[CommunityEventContentStrings.FtueImage3]; }
	}

    public string Page1Title
    {
        get
        {
            // Every text property below follows the same rule: empty until
            // UpdateCommunityEventData has built settings.
            if (_textSettings != null)
            {
                return _textSettings.FtuePage1TitleText;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public string Page1Body
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage1BodyText;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public string Page2Title
    {
		get
		{
			if (_textSettings != null)
			{
				return _textSettings.FtuePage2TitleText;
			}
			else
			{
				return string.Empty;
			}
		}
    }

    public string Page2Body
    {
		get
		{
			if (_textSettings != null)
			{
				return _textSettings.FtuePage2BodyText;
			}
			else
			{
				return string.Empty;
			}
		}
    }

    public string Page3Title
    {
		get
		{
			if (_textSettings != null)
			{
				return _textSettings.FtuePage3TitleText;
			}
			else
			{
				return string.Empty;
			}
		}
    }

    public string Page3Body
    {
		get
		{
			if (_textSettings != null)
			{
				return _textSettings.FtuePage3BodyText;
			}
			else
			{
				return string.Empty;
			}
		}
    }

    public string Body2Header
    {
        get
        {
            if(_textSettings != null)
            {
                return _textSettings.FtueBodyHeader2Text;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns zero when no settings exist, so bound page counts stay empty before data arrives.
    /// </summary>
    public int PagesInFtue
    {
		get
		{
			if (_textSettings != null)
			{
				return _textSettings.PagesInFtue;
			}
			else
			{
				return 0;
			}
		}
    }
    #endregion

    #region Public methods
    public void UpdateCommunityEventData(CommunityEventModel eventInfo, CommunityEventContent eventContent)
	{
		_event = eventInfo;
		_content = eventContent;

		// The fields are assigned even when one argument is null. Text settings and the refresh
		// are only produced for a complete pair, so otherwise settings from an earlier call stay
		// in place.
		if (_event != null && _content != null)
		{
		    _textSettings = new CommunityHelpTextSettings(_event);
			// A null property name refreshes every binding, since all the properties depend on the
			// new event data.
			RaisePropertyChanged(null, null);
		}
	}
	#endregion

    #region Button Event Handlers
    public void HidePopup()
    {
        // Popping only when this view is on top keeps a call made while another view covers it
        // from removing that other view.
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
            CommonServiceFactory.GetService<RootViewStack>().Pop();
    }

	public void NextPage()
	{
		scrollRect.NextPage();
	}

	public void PreviousPage()
	{
		scrollRect.PreviousPage();
	}
	#endregion
}
