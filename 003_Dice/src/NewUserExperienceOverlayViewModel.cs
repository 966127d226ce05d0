/*
 * Runs a tutorial overlay that shades the screen around one highlighted UI element and fills bound
 * popups with localized, recolored text. Each Display method first runs Initialize if needed. It
 * then sets the bound show flags and texts and passes a target RectTransform to
 * HighlightRectTransform. From then on, Update resizes the upper and lower shades every frame so a
 * gap stays open over that target. HideShadesAndPopups undoes a trigger: it re-enables the scroll
 * rects the triggers locked, clears the shades and resets the flags. The bonus-roll buttons call
 * it first and then report completion to NewUserExperienceManager. _buttonRouteToStore, set by
 * whichever bonus popup was shown last, picks the step and whether the store opens.
 */
using UnityEngine;
using UnityEngine.UI;
using TorneVik;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;

public class NewUserExperienceOverlayViewModel : RentaFen.ViewModel
{
	/// <summary>
	/// The upper and lower shades are sized against _totalShadeArea's height; the space left
	/// between them is where the highlighted element shows through.
	/// </summary>
	[SerializeField] RectTransform _upperShade;
	[SerializeField] RectTransform _lowerShade;
	[SerializeField] RectTransform _totalShadeArea;
	
	// Font Colors
	private Color _mainTextColor;
	
	// Manager Passthroughs
	private NewUserExperienceManager _NUXManager;
	
	// Optimization vars
	private RectTransform _relativeShadeTransform;
	/// <summary>
	/// Set only by DisplayDMSTowerPopup and cleared by ClearShades. While true, Update drops the
	/// upper shade by 80 and shortens it by 80, and HideShadesAndPopups re-enables the tier scroll
	/// view.
	/// </summary>
	private bool _showHeader = false;
	/// <summary>
	/// The element Update keeps the gap over; while null, Update leaves the shade sizes untouched.
	/// </summary>
	private RectTransform _currentHighlightedRectTransform;
	/// <summary>
	/// Kept so OnDisable can unregister the exact handler that OnEnable registered.
	/// </summary>
	private IDomainEventHandler<HardwareBackEvent> _backPressHandler;
	
	#region "New Game Highlight Params"
	
	private bool _showNewGameDialog = false;
	/// <summary>
	/// Shared by the new-game and play-buddy popups; HideShadesAndPopups reads it to decide whether
	/// the FindABuddy scroll rect must be re-enabled.
	/// </summary>
	public bool ShowNewGameDialog 
	{
		get{ return _showNewGameDialog; }
		set
		{ 
			_showNewGameDialog = value; 
			RaisePropertyChanged("ShowNewGameDialog", ShowNewGameDialog); 
		}
	}
	
	#endregion
	
	#region "Free Bonus Roll Params"
	
	private bool _showBonusRollPopup = false;
	public bool ShowBonusRollPopup 
	{
		get{ return _showBonusRollPopup; }
		set
		{ 
			_showBonusRollPopup = value; 
			RaisePropertyChanged("ShowBonusRollPopup", ShowBonusRollPopup); 
		}
	}
	
	private bool _showUpperShadeDialog = false;
	public bool ShowUpperShadeDialog 
	{
		get{ return _showUpperShadeDialog; }
		set
		{ 
			_showUpperShadeDialog = value; 
			RaisePropertyChanged("ShowUpperShadeDialog", ShowUpperShadeDialog); 
		}
	}
	
	private bool _showDMSMasterImage = false;
	public bool ShowDMSMasterImage 
	{
		get{ return _showDMSMasterImage; }
		set
		{ 
			_showDMSMasterImage = value; 
			RaisePropertyChanged("ShowDMSMasterImage", ShowDMSMasterImage); 
		}
	}
	
	private Sprite _dmsMasterImage;
	public Sprite DMSMasterImage
	{
		get{ return _dmsMasterImage; }
		set
		{ 
			_dmsMasterImage = value; 
			RaisePropertyChanged("DMSMasterImage", DMSMasterImage); 
		}
	}
	
	/// <summary>
	/// Formatted into the tower popup message until LoadDMSTower replaces it with the first tier's
	/// first master name.
	/// </summary>
	private string _firstDMSMasterName = "Onesie";
	private string _firstDMSMasterImageUrl = string.Empty;
	
	private string _dmsPopupMessage;
	public string DMSPopupMessage
	{
		get{ return _dmsPopupMessage; }
		set
		{ 
			_dmsPopupMessage = value; 
			RaisePropertyChanged("DMSPopupMessage", DMSPopupMessage); 
		}
	}
	
	private string _bonusRollDialogTitle = "Free Bonus Roll!";
	public string BonusRollDialogTitle
	{
		get{ return _bonusRollDialogTitle; }
		set
		{ 
			_bonusRollDialogTitle = value; 
			RaisePropertyChanged("BonusRollDialogTitle", BonusRollDialogTitle); 
		}
	}
	
	private string _bonusRollDialogMessage = "You get one free extra roll per game to increase your score.";
	public string BonusRollDialogMessage
	{
		get{ return _bonusRollDialogMessage; }
		set
		{ 
			_bonusRollDialogMessage = value; 
			RaisePropertyChanged("BonusRollDialogMessage", BonusRollDialogMessage); 
		}
	}
	
	private string _bonusRollButtonText = "Keep Playing!";
	public string BonusRollButtonText
	{
		get{ return _bonusRollButtonText; }
		set
		{ 
			_bonusRollButtonText = value; 
			RaisePropertyChanged("BonusRollButtonText", BonusRollButtonText); 
		}
	}
	
	/// <summary>
	/// False after the free bonus popup and true after the post-bonus popup; chooses which
	/// completion call the buttons make and whether the store is opened.
	/// </summary>
	private bool _buttonRouteToStore;
	
	#endregion
	
	#region "Dynamic Highlight Params"
	
	private string _highlightPopupTitle = "Start a New Game!";
	public string HighlightPopupTitle
	{
		get{ return _highlightPopupTitle; }
		set
		{ 
			_highlightPopupTitle = value; 
			RaisePropertyChanged("HighlightPopupTitle", HighlightPopupTitle); 
		}
	}
	
	private string _highlightPopupMessage = "Tap the new game button.";
	public string HighlightPopupMessage
	{
		get{ return _highlightPopupMessage; }
		set
		{ 
			_highlightPopupMessage = value; 
			RaisePropertyChanged("HighlightPopupMessage", HighlightPopupMessage); 
		}
	}
	
	#endregion
	
	public NewUserExperienceOverlayViewModel()
	{
	}
	
	/// <summary>
	/// Starts hidden and registers this instance with CommonServiceFactory.
	/// </summary>
	protected virtual void OnLoaded()
	{
		IsVisible = false;
		CommonServiceFactory.Register(this);
	}
	
	protected override void OnEnable()
	{
		IsVisible = true;
		// While enabled, the hardware back event acts like tapping close on the overlay.
		_backPressHandler = DomainEvents.RegisterDomainEventHandler(delegate(HardwareBackEvent evt)
		{
			OnTapCloseOverlay();
		});
	}
	
	public void OnDisable()
	{
		IsVisible = false;
		DomainEvents.UnregisterDomainEventHandler(_backPressHandler);
	}
	
	/// <summary>
	/// The manager lookup and text color are resolved only on the first successful call. The color
	/// falls back to white when the database has no entry for the key. The shades are re-activated
	/// on every call.
	/// </summary>
	protected void Initialize()
	{
		if (_NUXManager == null)
		{
			_NUXManager = CommonServiceFactory.GetService<NewUserExperienceManager>();
			
			ColorDatabaseEntry dblue = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorDarkText");
			_mainTextColor = Color.white;
			if (dblue != null)
			{
				_mainTextColor = dblue.colorValue;
			}
		}
		_upperShade.gameObject.SetActive(true);
		_lowerShade.gameObject.SetActive(true);
	}
	
	#region Popup Triggers
	
	/// <summary>
	/// Each trigger can run before any setup, including from the inspector context menu, because it
	/// runs Initialize when the manager is still null.
	/// </summary>
	[ContextMenu("DisplayNewGamePopup")]
	public void DisplayNewGamePopup()
	{
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		ShowNewGameDialog = true;
		// ColorString wraps the localized text in _mainTextColor before it is bound to the popup.
		HighlightPopupTitle = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXNewGamePopupTitle", "Start a New Game!", "Appears on as the title on the popup highlighting the new game button"), _mainTextColor);
		HighlightPopupMessage = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXNewGamePopupMessage", "Tap the new game button.", "Appears on as the message on the popup highlighting the new game button"), _mainTextColor);
		// Update sizes the shades around the NewGame target from the next frame on.
		HighlightRectTransform(_NUXManager.GetHighlightTargetTransform("NewGame"));
	}
	
	[ContextMenu("DisplayPlayBuddyPopup")]
	public void DisplayPlayBuddyPopup()
	{
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		ShowNewGameDialog = true;
		HighlightPopupTitle = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXPlayBuddyPopupTitle", "Play with a new Buddy!", "Appears on as the title on the popup highlighting the find a buddy for me button"), _mainTextColor);
		HighlightPopupMessage = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXPlayBuddyPopupMessage", "Tap \"Find a Buddy for me\" to start a game with an online opponent.", "Appears on the message on the popup highlighting the find a buddy for me button"), _mainTextColor);

		// Scrolling is locked and the content's y is set to 346 while x is kept. It stays locked
		// until HideShadesAndPopups runs while ShowNewGameDialog is still true.
		ScrollRect findBuddyButtonScrollRect = _NUXManager.GetHighlightTargetScrollRect("FindABuddy");
		if(findBuddyButtonScrollRect != null)
		{
			findBuddyButtonScrollRect.enabled = false;
			findBuddyButtonScrollRect.content.anchoredPosition = new Vector2(findBuddyButtonScrollRect.content.anchoredPosition.x, 346f);
		}
		
		HighlightRectTransform(_NUXManager.GetHighlightTargetTransform("FindABuddy"));
	}
	
	[ContextMenu("DisplayFreeBonusRollPopup")]
	public void DisplayFreeBonusRollPopup()
	{
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		// The bonus popups cover the whole screen instead of cutting a gap around an element.
		ShowBonusRollPopup = true;
		BonusRollDialogTitle = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXBonusRollDialogTitle", "Free Bonus Roll!", "Appears on as the title on the popup explaining bonus rolls"), _mainTextColor);
		BonusRollDialogMessage = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXBonusRollDialogMessage", "You get one free extra roll per game to increase your score.", "Appears on the message on the popup explaining bonus rolls"), _mainTextColor);
		BonusRollButtonText = LocalizationManager.GetString("NUXBonusRollButtonText", "Keep Playing!", "Appears on the button on the popup explaining bonus rolls");
		// ShadeEntireScreen's sizing lasts only while no highlight target is set; otherwise Update
		// resizes the shades again next frame.
		ShadeEntireScreen();
		// False sends the dialog button to CompleteBonusRollNUX only.
		_buttonRouteToStore = false;
	}
	
	[ContextMenu("DisplayPostBonusRollPopup")]
	public void DisplayPostBonusRollPopup()
	{
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		// Same layout as the free bonus popup, but the button will also open the store.
		ShowBonusRollPopup = true;
		BonusRollDialogTitle = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXPostBonusRollDialogTitle", "Bonus Roll Used!", "Appears on as the title on the popup after a bonus roll is used"), _mainTextColor);
		BonusRollDialogMessage = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXPostBonusRollDialogMessage", "Remember to use your extra roll every game.", "Appears on the message on the popup after a bonus roll is used"), _mainTextColor);
		BonusRollButtonText = LocalizationManager.GetString("NUXPostBonusRollButtonText", "Get More!", "Appears on the button on the popup explaining bonus rolls");
		ShadeEntireScreen();
		_buttonRouteToStore = true;
	}
	
	[ContextMenu("DisplayDMSTowerPopup")]
	public void DisplayDMSTowerPopup()
	{
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		// The header flag is set before the highlight, so the first Update already leaves the
		// 80-unit strip above the upper shade.
		_showHeader = true;
		ShowUpperShadeDialog = true;
		ShowDMSMasterImage = true;
		// {0} in the localized message is filled with _firstDMSMasterName, so LoadDMSTower must
		// run first to show the real master.
		DMSPopupMessage = CommodityStringHelper.ColorString(string.Format(LocalizationManager.GetString("NUXDMSTowerDialogMessage", null, null), _firstDMSMasterName), _mainTextColor);
		
		HighlightRectTransform(_NUXManager.GetHighlightTargetTransform("DMSChallengeButton"));
		
		// Locked until HideShadesAndPopups sees _showHeader still set and re-enables it.
		ScrollRect tierScrollView = _NUXManager.GetHighlightTargetScrollRect("DMSChallengeButton");
		if(tierScrollView != null)
		{
			tierScrollView.enabled = false;
		}
	}
	
	[ContextMenu("DisplayDMSGameboardPopup")]
	public void DisplayDMSGameboardPopup(string masterName)
	{
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		ShowUpperShadeDialog = true;
		ShowDMSMasterImage = false;
		
		// Only the Norsavan theme puts masterName into the message. Other themes show the text
		// unchanged.
		if(ThemesDatabase.CurrentTheme == ThemesDatabase.Themes.Norsavan)
		{
			string dmsRuntimeName = string.Format(LocalizationManager.GetString("NUXDMSGameboardDialogMessage", "Start playing, the <b>Dice Master</b> will play back instantly!", "Appears on the message on the popup when the user first starts a DMS game"),masterName);
			DMSPopupMessage = CommodityStringHelper.ColorString(dmsRuntimeName, _mainTextColor);
		}
		else
		{
			DMSPopupMessage = CommodityStringHelper.ColorString(LocalizationManager.GetString("NUXDMSGameboardDialogMessage", "Start playing, the <b>Dice Master</b> will play back instantly!", "Appears on the message on the popup when the user first starts a DMS game"), _mainTextColor);
		}
		
		HighlightRectTransform(_NUXManager.GetHighlightTargetTransform("DMSRollButton"));
	}
	#endregion
	
	#region State Management
	
	[ContextMenu("HideShadesAndPopups")]
	public void HideShadesAndPopups()
	{
		// The scroll rects are restored before ClearShades, because ClearShades resets _showHeader
		// and the flags below reset ShowNewGameDialog; both are needed to know what to restore.
		if(_NUXManager == null)
		{
			Initialize();
		}
		
		if(ShowNewGameDialog)
		{
			ScrollRect findBuddyButtonScrollRect = _NUXManager.GetHighlightTargetScrollRect("FindABuddy");
			if(findBuddyButtonScrollRect != null)
			{
				findBuddyButtonScrollRect.enabled = true;
			}
		}
		
		if(_showHeader)
		{
			ScrollRect tierScrollView = _NUXManager.GetHighlightTargetScrollRect("DMSChallengeButton");
			if(tierScrollView != null)
			{
				tierScrollView.enabled = true;
			}
		}
		
		ClearShades();
		// Clearing the target stops Update from reopening the gap; the shades are already
		// deactivated by ClearShades.
		HighlightRectTransform(null);
		ShowNewGameDialog = false;
		ShowBonusRollPopup = false;
		ShowUpperShadeDialog = false;
	}
		
	public void LoadDMSTower(TowerInfoModel tower)
	{
		// Every link down to the first tier's first master must exist. If any is missing, nothing
		// changes and the default name stays.
		if(tower != null && tower.Tower != null && tower.Tower.Tiers != null && tower.Tower.Tiers.Length > 0 && tower.Tower.Tiers[0].MasterChallenges != null && tower.Tower.Tiers[0].MasterChallenges.Length > 0 && tower.Tower.Tiers[0].MasterChallenges[0].Master != null)
		{
			_firstDMSMasterName = tower.Tower.Tiers[0].MasterChallenges[0].Master.Name;
			// This message is uncolored; DisplayDMSTowerPopup later rebuilds it with color from
			// _firstDMSMasterName.
			DMSPopupMessage = string.Format(LocalizationManager.GetString("NUXDMSTowerDialogMessage", null, null), tower.Tower.Tiers[0].MasterChallenges[0].Master.Name);
			
			string masterUrl = tower.Tower.Tiers[0].MasterChallenges[0].Master.AvatarPathLarge;
			if(!string.IsNullOrEmpty(masterUrl))
			{
				// The sprite arrives asynchronously, and only a non-null result replaces
				// DMSMasterImage.
				CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(masterUrl, (Sprite texture) =>
				{
					if (texture != null)
					{
						DMSMasterImage = texture;
					}
				});
			}
		}
	}
	#endregion
	
	#region Highlight Actions
	
	/// <summary>
	/// Each frame, the shades are fitted around the target. Upper height is total height minus the
	/// target's local y, and lower height is local y minus target height. Example: a 1920-high area
	/// and a target at local y 600 that is 100 high give an upper shade of 1320 (1240 with the
	/// header) and a lower shade of 500.
	/// </summary>
	void Update()
	{
		if(_currentHighlightedRectTransform != null) // Dynamic Transform
		{
			if(_relativeShadeTransform == null)
			{
				GameObject relativeGameObject = new GameObject("RelativeShadeRect", typeof(RectTransform)); 

				_relativeShadeTransform = relativeGameObject.GetComponent<RectTransform>();
				
				_relativeShadeTransform.SetParent(this.transform, false);
			}
				
			// Position, then pivot, then size are copied. This gives the helper rect the target's
			// shape inside this overlay whatever the target's parent is.
			_relativeShadeTransform.transform.position = _currentHighlightedRectTransform.position;
			
			_relativeShadeTransform.pivot = _currentHighlightedRectTransform.pivot;
			
			// sizeDelta equals the rect's size only when the target's anchors are not stretched.
			_relativeShadeTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _currentHighlightedRectTransform.sizeDelta.x);
			_relativeShadeTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _currentHighlightedRectTransform.sizeDelta.y);
			
			if(_showHeader == true)
			{
				_upperShade.anchoredPosition = new Vector2(_upperShade.anchoredPosition.x, -80f);
				_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (_totalShadeArea.rect.height - _relativeShadeTransform.localPosition.y) - 80f);
			}
			else
			{
				_upperShade.anchoredPosition = new Vector2(_upperShade.anchoredPosition.x, 0f);
				_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _totalShadeArea.rect.height - _relativeShadeTransform.localPosition.y);
			}
		
			_lowerShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _relativeShadeTransform.localPosition.y - _relativeShadeTransform.rect.height);
		}
	}
	
	/// <summary>
	/// Passing null only stops tracking; it does not hide the shades, which ClearShades does.
	/// </summary>
	public void HighlightRectTransform(RectTransform transformTarget)
	{
		_currentHighlightedRectTransform = transformTarget;
		if(transformTarget != null)
		{
			_upperShade.gameObject.SetActive(true);
			_lowerShade.gameObject.SetActive(true);
		}
	}
	
	public void ShadeEntireScreen()
	{
		// Making the upper shade 1.1 times the area height and the lower one zero high covers the
		// full area with no gap.
		_upperShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _totalShadeArea.rect.height * 1.1f);
		_lowerShade.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
		_upperShade.gameObject.SetActive(true);
		_lowerShade.gameObject.SetActive(true);
	}
	
	public void ClearShades()
	{
		_upperShade.gameObject.SetActive(false);
		_lowerShade.gameObject.SetActive(false);
		// Resetting the header flag here means the next highlight starts with the upper shade at
		// the top.
		_showHeader = false;
	}
	
	#endregion
	
	public void OnTapBonusDialogButton()
	{
		// Hiding runs first so the locked scroll rects are freed before the flow moves on.
		HideShadesAndPopups();
		if(_buttonRouteToStore)
		{
			NewUserExperienceManager.CompletePostBonusRollNUX(true);
			// The store opens only if the Views service has a storefront view.
			StorefrontViewModel storefrontView = CommonServiceFactory.GetService<Views>().StorefrontView;
			if (storefrontView != null)
			{
				storefrontView.Show("BonusRollStore");
			}
		}
		else
		{
			NewUserExperienceManager.CompleteBonusRollNUX(true);
		}
	}
	
	public void OnTapBonusRollHelp()
	{
		// The setter already raises the change notification for the new value.
		ShowBonusRollHint = !ShowBonusRollHint;
		RaisePropertyChanged("ShowBonusRollHint", ShowBonusRollHint);
	}
	
	public void OnTapCloseOverlay()
	{
		// Same completion as the dialog button, but the store never opens; the hardware back event
		// also arrives here.
		HideShadesAndPopups();
		if(_buttonRouteToStore)
		{
			NewUserExperienceManager.CompletePostBonusRollNUX(true);
		}
		else
		{
			NewUserExperienceManager.CompleteBonusRollNUX(true);
		}
	}
	
	private bool _showBonusRollHint = false;
	public bool ShowBonusRollHint 
	{
		get{ return _showBonusRollHint; }
		set
		{ 
			_showBonusRollHint = value; 
			RaisePropertyChanged("ShowBonusRollHint", ShowBonusRollHint); 
		}
	}
}
