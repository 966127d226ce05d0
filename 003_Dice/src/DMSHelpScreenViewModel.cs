/*
 * Backs a help popup of up to three pages for one tower. UpdateTowerData rebuilds the tower's
 * image paths and text settings, then starts an async sprite load for each page. The title and
 * body getters read those settings and color the text with the color Start picks. IsMenuReady
 * needs page 1 to load without error; pages 2 and 3 only need to finish or have no path. Each
 * finished load, plus one final call, raises a DMSHelpLoadedEvent carrying the current readiness.
 */
using UnityEngine;
using TorneVik.Dice.Common;
using TorneVik.Client.Services;
using Dice.Client.Modules.DiceMasters;
using Dice.Client.Modules.Localization;
using Dice.Client;
using TorneVik.Common;

/// <summary>
/// Class to handle DMS help page data binding.
/// </summary>
public class DMSHelpScreenViewModel : RentaFen.ViewModel
{
    /// <summary>
    /// Rebuilt on every UpdateTowerData with a non-null tower; the text getters return empty values
    /// while _textSettings is still null.
    /// </summary>
    private TowerSkinImagePaths _imagePaths;
    private TowerSkinTextSettings _textSettings;
    private TowerInfoModel _tower;
    /// <summary>
    /// Holds the default Color (all components zero) until Start runs, so text colored before then
    /// uses that value.
    /// </summary>
    private Color _mainTextColor;

    /// <summary>
    /// Only page 1 can set this flag; a missing image for page 2 or 3 is not an error.
    /// </summary>
    private bool _hasLoadingError = false;
    /// <summary>
    /// Each page flag turns true when its load callback runs (even with a null sprite) or at once
    /// when the page has no path.
    /// </summary>
    private bool _page1Loaded = false;
    private bool _page2Loaded = false;
    private bool _page3Loaded = false;
    private Sprite _page1Image = null;
    private Sprite _page2Image = null;
    private Sprite _page3Image = null;

    [SerializeField]
    private HorizontalPageSnapScrollRect scrollRect;

    public DMSHelpScreenViewModel()
    {
    }

    /// <summary>
    /// Registers this instance with CommonServiceFactory so other code can get it through
    /// GetService.
    /// </summary>
    private void OnLoaded()
    {
        CommonServiceFactory.Register<DMSHelpScreenViewModel>(this);
    }

    protected override void Start()
    {
        base.Start();

        // get text color
        var mainColorEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorDarkTextOnLightCell");
        // Falls back to white when the color database has no entry for the theme key.
        _mainTextColor = Color.white;
        if (mainColorEntry != null)
        {
            _mainTextColor = mainColorEntry.colorValue;
        }
    }

    /// <summary>
    /// Method to call when updating the tower.  Required to update tower-specific data.
    /// </summary>
    /// <param name="towerInfo">Tower info.</param>
    public void UpdateTowerData(TowerInfoModel towerInfo)
    {
        // A null tower is stored, but the old paths, settings and sprites stay and no change is
        // raised.
        _tower = towerInfo;
        if (_tower != null)
        {
            _imagePaths = new TowerSkinImagePaths(_tower);
            _textSettings = new TowerSkinTextSettings(_tower);
            if (_imagePaths != null)
            {
                LoadImages();
            }
            // Raised right after the loads are started, so the text getters already see the new
            // settings; each sprite arrives later through its own setter.
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Example: page 1 loaded, page 2 with an empty path (counted as loaded), page 3 still loading
    /// gives false until page 3's callback runs.
    /// </summary>
    public bool IsMenuReady { get {return _page1Loaded && _page2Loaded && _page3Loaded && !_hasLoadingError;}}

    /// <summary>
    /// Load images from the web.
    /// </summary>
    private void LoadImages()
    {
        // Clears the readiness state before the new requests start, so readiness reflects only
        // this round of loads.
        _hasLoadingError = false;

        _page1Loaded = false;
        _page2Loaded = false;
        _page3Loaded = false;
        if (!string.IsNullOrEmpty(_imagePaths.FtuePage1ImagePath))
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_imagePaths.FtuePage1ImagePath, (Sprite texture) =>
            {
                _page1Loaded = true;
                if (texture != null)
                {
                    Page1Image = texture;
                }
                else
                {
                    Debug.LogWarning("Failed to load page 1 image for DMS Help on tower: " + _tower.Tower.Name);
                    // A null page-1 sprite keeps IsMenuReady false until the next LoadImages call
                    // clears the flag.
                    _hasLoadingError = true;
                }
                DomainEvents.Raise(new DMSHelpLoadedEvent() {IsMenuReady = IsMenuReady});
            });
        }
        else
        {
            Debug.LogWarning("No image was found for DMS Help slides page 1 on tower: " + _tower.Tower.Name);
            // Unlike pages 2 and 3, a missing page-1 path is an error, so the menu never becomes
            // ready for this tower.
            _hasLoadingError = true;
        }
            
        if (!string.IsNullOrEmpty(_imagePaths.FtuePage2ImagePath))
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_imagePaths.FtuePage2ImagePath, (Sprite texture) =>
            {
                _page2Loaded = true;
                // On a null sprite the page keeps its previous image and no error is recorded.
                if (texture != null)
                {
                    Page2Image = texture;
                }
                DomainEvents.Raise(new DMSHelpLoadedEvent() {IsMenuReady = IsMenuReady});
            });
        }
        else
        {
            // No path means nothing to wait for, so the page counts as loaded right away.
            _page2Loaded = true;
        }
            
        if (!string.IsNullOrEmpty(_imagePaths.FtuePage3ImagePath))
        {
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_imagePaths.FtuePage3ImagePath, (Sprite texture) =>
            {
                _page3Loaded = true;
                if (texture != null)
                {
                    Page3Image = texture;
                }
                DomainEvents.Raise(new DMSHelpLoadedEvent() {IsMenuReady = IsMenuReady});
            });
        }
        else
        {
            _page3Loaded = true;
        }
        // One LoadImages call can raise up to four events, so listeners should act on the
        // IsMenuReady value each event carries.
        DomainEvents.Raise(new DMSHelpLoadedEvent() {IsMenuReady = IsMenuReady});   // We raise this in case images are all null and we won't load any async
    }

    /// <summary>
    /// Page image.
    /// </summary>
    public Sprite Page1Image
    {
        get
        {
            return _page1Image;
        }
        set
        {
            _page1Image = value;
            // The setter raises the change with the new sprite, so bound views update when the
            // async load finishes.
            RaisePropertyChanged("Page1Image", Page1Image);
        }
    }

    /// <summary>
    /// Page title.
    /// </summary>
    public string Page1Title
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage1TitleText.ColorString(_mainTextColor);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Page body.
    /// </summary>
    public string Page1Body
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage1BodyText.ColorString(_mainTextColor);
            }
            return string.Empty;
        }
    }
        
    /// <summary>
    /// Page image.
    /// </summary>
    public Sprite Page2Image
    {
        get
        {
            return _page2Image;
        }
        set
        {
            _page2Image = value;
            RaisePropertyChanged("Page2Image", Page2Image);
        }
    }

    /// <summary>
    /// Page title.
    /// </summary>
    public string Page2Title
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage2TitleText.ColorString(_mainTextColor);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Page body.
    /// </summary>
    public string Page2Body
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage2BodyText.ColorString(_mainTextColor);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Page image.
    /// </summary>
    public Sprite Page3Image
    {
        get
        {
            return _page3Image;
        }
        set
        {
            _page3Image = value;
            RaisePropertyChanged("Page3Image", Page3Image);
        }
    }

    /// <summary>
    /// Page title.
    /// </summary>
    public string Page3Title
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage3TitleText.ColorString(_mainTextColor);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Page body.
    /// </summary>
    public string Page3Body
    {
        get
        {
            if (_textSettings != null)
            {
                return _textSettings.FtuePage3BodyText.ColorString(_mainTextColor);
            }
            return string.Empty;
        }
    }

    public int PagesInFtue
    {
        get
        {
            if (_textSettings != null)
            {
                // Returns 0 before any tower has supplied text settings.
                return _textSettings.PagesInFtue;
            }
            return 0;               
        }
    }
        
    public void HidePopup()
    {
        // The popup is popped only when it is the top view; if another view sits above it, the
        // call does nothing.
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            // you're on top
            CommonServiceFactory.GetService<RootViewStack>().Pop(null);
        }
    }

    public void NextPage()
    {
        // scrollRect is a serialized field and must be assigned on the component for paging to
        // work.
        this.scrollRect.NextPage();
    }

    public void PreviousPage()
    {
        this.scrollRect.PreviousPage();
    }
}
