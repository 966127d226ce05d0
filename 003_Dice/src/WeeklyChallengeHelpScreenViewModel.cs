/*
 * Drives a paged weekly challenge help popup: localized titles and contents for three pages,
 * paging through a serialized snap scroll rect, and a thumbnail of the current challenge's
 * featured dice. Start subscribes to WeeklyChallengeManager and requests the thumbnail at once.
 * The subscription requests it again on ready and update notifications, and OnDestroy
 * unsubscribes.
 */
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Common.RecurringChallenges;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;
using UserService = TorneVik.Client.Services.UserService;


public class WeeklyChallengeHelpScreenViewModel : ViewModel
{
    [SerializeField]
    private HorizontalPageSnapScrollRect _scrollRect;
    private Sprite _diceReward;
    private bool _vanityItemLoaded;
    private WeeklyChallengeManager _weeklyChallengeManager;

    protected override void Start()
    {
		base.Start();
		_vanityItemLoaded = false;
		// With no current challenge yet, the thumbnail waits for the manager's ready notification.
		_weeklyChallengeManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
        InitWCManagerPropertyChangedHandler();
        SetChallengeRewardDice();
	}

    void OnLoaded()
    {
        // Registers this instance with the service factory so it can be looked up there by type.
        CommonServiceFactory.Register(this);
    }

	private void InitWCManagerPropertyChangedHandler()
	{
		_weeklyChallengeManager.OnPropertyChanged += OnWCManagerPropertyChanged;
	}

	private void OnWCManagerPropertyChanged(string propertyName)
	{
		if (propertyName == "WeeklyChallengeReady" || propertyName == "WeeklyChallengeUpdate")
		{
			SetChallengeRewardDice();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The manager is null if the object is destroyed before Start fetched it.
		if (_weeklyChallengeManager != null)
			_weeklyChallengeManager.OnPropertyChanged -= OnWCManagerPropertyChanged;
	}

	/// <summary>
	/// Skipped when there is no current challenge or it has no featured item. The sprite arrives in
	/// a callback, so DiceReward and VanityItemLoaded are raised only then. A later notification
	/// can load the sprite again and replace it.
	/// </summary>
	private void SetChallengeRewardDice()
    {
        if (_weeklyChallengeManager.CurrentChallenge != null && _weeklyChallengeManager.CurrentChallenge.FeaturedItem != null)
            CommonServiceFactory.GetService<CommodityAssetManager>().StartGetDiceThumbnailSprite(_weeklyChallengeManager.CurrentChallenge.FeaturedItem.CommodityKey, (texture) =>
            {
                _diceReward = texture;
                _vanityItemLoaded = true;
                RaisePropertyChanged("DiceReward", _diceReward);
                RaisePropertyChanged("VanityItemLoaded", _vanityItemLoaded);
            });
    }

    public void HidePopup()
    {
		// Pops only when this popup is at the top of the root view stack; otherwise the call does
		// nothing.
		if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            CommonServiceFactory.GetService<RootViewStack>().Pop(null);
        }
    }

    public void NextPage()
    {
        // _scrollRect is assigned in the inspector through SerializeField.
        _scrollRect.NextPage();
    }

    public void PreviousPage()
    {
        _scrollRect.PreviousPage();
    }

    public string WcHelpPage1Title
    {
        get { return LocalizationManager.GetString("WcHelpPage1Title"); }
    }

    public string WcHelpPage2Title
    {
        get { return LocalizationManager.GetString("WcHelpPage2Title"); }
    }

    public string WcHelpPage3Title
    {
        get { return LocalizationManager.GetString("WcHelpPage3Title"); }
    }

    public string WcHelpPage1Content
    {
        get { return LocalizationManager.GetString("WcHelpPage1Content"); }
    }

    public string WcHelpPage2Content
    {
        get { return LocalizationManager.GetString("WcHelpPage2Content"); }
    }

    public string WcHelpPage3Content
    {
        get { return LocalizationManager.GetString("WcHelpPage3Content"); }
    }

    public Sprite DiceReward
    {
        get { return _diceReward; }
    }

    public bool VanityItemLoaded
    {
    	get { return _vanityItemLoaded; }
    }
}
