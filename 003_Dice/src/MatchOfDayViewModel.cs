/*
 * Drives the match-of-the-day cell by mirroring SuggestedUsersManager.MatchOfTheDayUser. The cell
 * transitions out when that user becomes null and transitions in when one appears. It loads the
 * user's profile picture, up to two trait images and the vanity frame through TextureManager and
 * VanityItemManager. Loading needs the GameObject to be active in the hierarchy; otherwise a
 * pending flag defers it to the next OnEnable. StartMatchOfTheDayGame uses IsLoading to block
 * repeat requests and opens the PVP gameboard for the created game.
 */
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using System;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class MatchOfDayViewModel : ViewModel
{
    private SuggestedUser _matchOfTheDayUser;
    private SuggestedUsersManager _suggestedUsersManager;
    private TextureManager _textureManager;
    private StaticImages _staticImages;
    private bool _isLoading;
    /// <summary>
    /// Set when LoadImages runs while the object is inactive; OnEnable clears it and retries the
    /// load.
    /// </summary>
    private bool _isLoadImagePending;
    private Sprite _userProfilePicture, _userVanityFrame;
    private Sprite _traitOnePicture, _traitTwoPicture;

    protected override void Start()
    {
        base.Start();

        _staticImages = CommonServiceFactory.GetService<StaticImages>();
        _textureManager = CommonServiceFactory.GetService<TextureManager>();
        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        _suggestedUsersManager.OnPropertyChanged += OnSuggestedUsersManagerPropertyChanged;

		// Passes -1 for the default picture when no user has been set yet.
		int userId = (_matchOfTheDayUser == null) ? -1 : _matchOfTheDayUser.Id;
		UserProfilePicture = _staticImages.GetDefaultProfilePicture(userId);
        UserVanityFrame = _staticImages.DefaultVanityFrameSprite;
        TraitOnePicture = null;
        TraitTwoPicture = null;

        // With no user at start, the GameObject is deactivated directly rather than transitioned
        // out.
        if (_suggestedUsersManager.MatchOfTheDayUser != null)
        {
            MatchOfTheDayUser = _suggestedUsersManager.MatchOfTheDayUser;
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Version changes refresh the display name text.
        RegisterVersionChangeHandler(e => RaisePropertyChanged("UserDisplayName", UserDisplayName));
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Runs at most one deferred load per enable.
        if(_isLoadImagePending)
        {
            _isLoadImagePending = false;
            LoadImages();
        }
    }

    public void OnSuggestedUsersManagerPropertyChanged(string property)
    {
        if (property == "MatchOfTheDayUser")
        {
            this.MatchOfTheDayUser = _suggestedUsersManager.MatchOfTheDayUser;
        }
    }

    public SuggestedUser MatchOfTheDayUser
    {
        get
        {
            return this._matchOfTheDayUser;
        }
        set
        {
            this._matchOfTheDayUser = value;
            // A null user transitions the cell out only if it is active. A new user transitions it
            // in if it is inactive, then reloads the images and raises a change with a null name
            // and value.
            if (this._matchOfTheDayUser == null)
            {
                if (this.gameObject.activeInHierarchy)
                {
                    TransitionOut(false);
                }
            }
            else
            {
                if (!this.gameObject.activeInHierarchy)
                {
                    Transition(null, false);
                }

                LoadImages();

                RaisePropertyChanged(null, null);
            }
        }
    }

    public void LoadImages()
    {
        // Frame and traits are reset before the asynchronous loads, so a previous user's images
        // are replaced right away. The profile picture is kept until the new one arrives, unless
        // the default is used.
        if(this.gameObject.activeInHierarchy)
        {
            UserVanityFrame = _staticImages.DefaultVanityFrameSprite;
            TraitOnePicture = null;
            TraitTwoPicture = null;

            if (this._matchOfTheDayUser != null)
            {
                if (!string.IsNullOrEmpty(this._matchOfTheDayUser.PictureMedium))
                {
                    StartCoroutine(_textureManager.GetSprite(this._matchOfTheDayUser.PictureMedium, true, texture => {
                        UserProfilePicture = texture;
                    }));
                }
                else
                {
                    UserProfilePicture = _staticImages.GetDefaultProfilePicture(this._matchOfTheDayUser.Id);
                }

                // Each trait is loaded only if that index exists, is non-null and has a
                // MainMenuImage. For example, one behavior fills only trait one, so HasSecondTrait
                // stays false.
                if (this._matchOfTheDayUser.Behaviors != null && this._matchOfTheDayUser.Behaviors.Count > 0 &&
                    this._matchOfTheDayUser.Behaviors[0] != null &&
                    !string.IsNullOrEmpty(this._matchOfTheDayUser.Behaviors[0].MainMenuImage))
                {
                    StartCoroutine(_textureManager.GetSprite(this._matchOfTheDayUser.Behaviors[0].MainMenuImage, texture => {
                        TraitOnePicture = texture;
                    }));
                }

                if (this._matchOfTheDayUser.Behaviors != null && this._matchOfTheDayUser.Behaviors.Count > 1 &&
                    this._matchOfTheDayUser.Behaviors[1] != null &&
                    !string.IsNullOrEmpty(this._matchOfTheDayUser.Behaviors[1].MainMenuImage))
                {
                    StartCoroutine(_textureManager.GetSprite(this._matchOfTheDayUser.Behaviors[1].MainMenuImage, texture => {
                        TraitTwoPicture = texture;
                    }));
                }

                if (this._matchOfTheDayUser.EquippedVanityItems != null)
                {
                    CommonServiceFactory.GetService<VanityItemManager>()
                        .LoadVanityFrameSprite(this._matchOfTheDayUser.EquippedVanityItems, sprite =>
                        {
                            UserVanityFrame = sprite;
                        });
                }
            }
        }
        else
        {
            _isLoadImagePending = true;
        }
    }

    public string UserDisplayName
    {
        get
        {
            if (this._matchOfTheDayUser != null)
            {
                // Joins the presence string with the formatted display name, then puts the result
                // into the localized template.
                string userName = this._matchOfTheDayUser.GetPresenceString() + this._matchOfTheDayUser.DisplayName.FormatString(true);
                return LocalizationManager.GetString("MatchOfTheDayDynamicTextv2", "Start a game with: ~", "Displayed on the DynamicText label of the Match of the Day Cell followed by the user's name").LeanFormat(userName);
            }

            return string.Empty;
        }
    }

    public Sprite UserProfilePicture
    {
        get { return this._userProfilePicture; }
        private set { this._userProfilePicture = value; RaisePropertyChanged("UserProfilePicture", UserProfilePicture); }
    }

    public Sprite UserVanityFrame
    {
        get { return this._userVanityFrame; }
        private set { this._userVanityFrame = value; RaisePropertyChanged("UserVanityFrame", UserVanityFrame); }
    }

    public Sprite TraitOnePicture
    {
        get { return this._traitOnePicture; }
        private set { this._traitOnePicture = value; RaisePropertyChanged("TraitOnePicture", TraitOnePicture); RaisePropertyChanged("HasTrait", HasTrait); }
    }

    public Sprite TraitTwoPicture
    {
        get { return this._traitTwoPicture; }
        private set { this._traitTwoPicture = value; RaisePropertyChanged("TraitTwoPicture", TraitTwoPicture); RaisePropertyChanged("HasSecondTrait", HasSecondTrait); }
    }

    public bool HasTrait
    {
        get
        {
            return TraitOnePicture != null;
        }
    }

    public bool HasSecondTrait
    {
        get
        {
            return TraitTwoPicture != null;
        }
    }

    public string RewardText
    {
        get
        {
            // Only the first incentive is shown. Quantity 50 produces "50 " followed by the
            // colored commodity sprite string, inserted at {0}.
            if (this._matchOfTheDayUser != null && this._matchOfTheDayUser.Incentives.Length > 0 &&
                this._matchOfTheDayUser.Incentives[0] != null)
            {
                return String.Format(
                    LocalizationManager.GetString("MatchOfTheDayRewardLabelv2", "Earn {0} for playing!", "Displays the reward information in the Match of the Day cell"),
                    this._matchOfTheDayUser.Incentives[0].Quantity + " " +
                    CommodityStringHelper.GetColoredSprite(
                        this._matchOfTheDayUser.Incentives[0].CommodityKey,
                        ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast").colorValue));
            }

            return string.Empty;
        }
    }

    public bool IsLoading
    {
        get
        {
            return this._isLoading;
        }
        set
        {
            this._isLoading = value;
            RaisePropertyChanged("IsLoading", IsLoading);
        }
    }

    public void StartMatchOfTheDayGame()
    {
        // IsLoading blocks a second request until the callback arrives; if the returned game is
        // null, loading is simply cleared.
        if (this._matchOfTheDayUser != null && !IsLoading)
        {
            IsLoading = true;
            this._suggestedUsersManager.StartMatchOfTheDayGame(newGame => {
                IsLoading = false;
                if (newGame != null)
                {
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView => {
                        gameboardView.Game = newGame;
                        // The cell transitions out before the gameboard is shown.
                        this.TransitionOut(false);
                        gameboardView.Show(false);
                    });
                }
            }, StartContext.CreateGameView);
        }
    }
}
