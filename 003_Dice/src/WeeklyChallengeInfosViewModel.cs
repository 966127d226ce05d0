/*
 * A view model for a dialog about the current weekly challenge: score progress, time left, and the
 * featured dice reward's face sprites, name, rarity stars and unlock text. OnLoaded registers the
 * instance with CommonServiceFactory and stores the WeeklyChallengeManager, which Challenge and
 * most properties read through, so it has to run before Start or any property read. Start acts
 * only when the manager has a current challenge: it subscribes to the manager's property changes,
 * then runs the Set steps in order, with SetUnlockText last because it reads the completion flag
 * and dice name set before it. OnDestroy removes the subscription, and HidePopup and OnDisable
 * clear the lobby cell's static MilestonePressed flag.
 */
using System;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.RecurringChallenges;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using RentaFen;

public class WeeklyChallengeInfosViewModel : ViewModel
{
    #region Members

    /// <summary>
    /// Both colours start as opaque black in OnLoaded, and UpdateWarningDate gives them the same
    /// new value.
    /// </summary>
    private Color _weeklyChallengeTimeLeftTextColor;
    private Color _weeklyChallengeClockTimerColor;
    private Boolean _weeklyChallengeCompleted;
    private WeeklyChallengeManager _weeklyChallengeManager;
    private Sprite _face1 = null;
    private Sprite _face2 = null;
    private Sprite _face3 = null;
    private Sprite _face4 = null;
    private Sprite _face5 = null;
    private Sprite _face6 = null;
    private Sprite _diceReward = null;
    /// <summary>
    /// The rarity flags stack: a rarity of 2 sets the first two and leaves the third false.
    /// </summary>
    private Boolean _rarity1 = false;
    private Boolean _rarity2 = false;
    private Boolean _rarity3 = false;
    private String _diceName = String.Empty;
    private String _unlockText = null;

    #endregion Members

    public WeeklyChallengeInfosViewModel()
    {
    }
    
    private void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        _weeklyChallengeManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
        _weeklyChallengeTimeLeftTextColor = new Color(0f, 0f, 0f, 1f);
        _weeklyChallengeClockTimerColor = new Color(0f, 0f, 0f, 1f);
        _weeklyChallengeCompleted = false;
        _face1 = null;
        _face2 = null;
        _face3 = null;
        _face4 = null;
        _face5 = null;
        _face6 = null;
        _diceReward = null;
        _diceName = String.Empty;
    }

    /// <summary>
    /// Called from Start and again on each "WeeklyChallengeUpdate" from the manager. With a goal of
    /// 5000, a real-time score of 5000 counts as completed. Once completed, only the completion
    /// flag is raised; otherwise the progress text and the progress fraction are refreshed.
    /// </summary>
    void SetChallengeScore()
    {
        if (Challenge != null)
        {
            _weeklyChallengeCompleted = _weeklyChallengeManager.RealTimeScore >= Challenge.Goal;
            if (_weeklyChallengeCompleted)
            {
                RaisePropertyChanged("WeeklyChallengeCompleted", WeeklyChallengeCompleted);
            }
            else
            {
                RaisePropertyChanged("WeeklyScoreProgressFormatted", WeeklyScoreProgressFormatted);
                RaisePropertyChanged("WeeklyScoreProgress", WeeklyScoreProgress);
            }
        }
    }

    private void UpdateWarningDate()
    {
        if (Challenge.WarningDate != null)
        {
            // Compare returns 0 or more when the server time is at or after the warning date, so
            // the colours change from that moment on.
            if (DateTime.Compare(NetworkService.ApproximateServerTime, (DateTime) Challenge.WarningDate) > -1)
            {
                _weeklyChallengeTimeLeftTextColor = _weeklyChallengeClockTimerColor = new Color(255f, 0f, 0f, 1f);
                RaisePropertyChanged("WeeklyChallengeTimeLeftTextColor", _weeklyChallengeTimeLeftTextColor);
                RaisePropertyChanged("WeeklyChallengeClockTimerColor", _weeklyChallengeClockTimerColor);
            }
        }
    }

    void SetRewardDice()
    {
        if (Challenge != null && Challenge.FeaturedItem != null)
        {
            string key = Challenge.FeaturedItem.CommodityKey;
            if (key != null)
            {
                // The sprite lookup runs as a coroutine on this component. The callback reads
                // entries 0 to 5 and raises them as Face1 to Face6, so the array it receives must
                // hold at least six sprites.
                StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetDiceSkinSprite(
                    key, false, delegate(Sprite[] textures)
                    {
                        RaisePropertyChanged("Face1", textures[0]);
                        RaisePropertyChanged("Face2", textures[1]);
                        RaisePropertyChanged("Face3", textures[2]);
                        RaisePropertyChanged("Face4", textures[3]);
                        RaisePropertyChanged("Face5", textures[4]);
                        RaisePropertyChanged("Face6", textures[5]);
                    }));
            }
        }
    }
    
    /// <summary>
    /// Has no null guard on Challenge; Start's Challenge check is the only one in front of it.
    /// Without a featured item the name stays as it is.
    /// </summary>
    void SetDiceName()
    {
        if (Challenge.FeaturedItem == null) return;
        // The manifest entry is cast to CommodityDto to read its Name, and the result is cached in
        // _diceName for DiceName and SetUnlockText.
        _diceName = ((CommodityDto)CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(Challenge.FeaturedItem.CommodityKey)).Name;
        RaisePropertyChanged("Dicename", DiceName);
    }
    
    void SetRarity()
    {
        if (Challenge.FeaturedItem == null) return;
        // The manifest value is only used here to decide whether to go on. The flags below come
        // from the Rarity property, which looks the commodity up again and maps null to 0.
        int? rarity = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(Challenge.FeaturedItem.CommodityKey).StoreRarity;
        if (rarity != null)
        {
            // Rarity 1 sets only Rarity1, 2 sets Rarity1 and Rarity2, and 3 sets all three.
            _rarity1 = Rarity >= 1;
            _rarity2 = Rarity >= 2;
            _rarity3 = Rarity == 3;
            RaisePropertyChanged("Rarity1", Rarity1);
            RaisePropertyChanged("Rarity2", Rarity2);
            RaisePropertyChanged("Rarity3", Rarity3);
        }
    }

    void SetUnlockText()
    {
        // The goal text is built first and replaced when the challenge is completed. That
        // replacement reads DiceName, so SetDiceName and SetChallengeScore must have run before
        // this.
        _unlockText = string.Format(LocalizationManager.GetString("WeeklyChallengeUnlockText", "Score <b>{0}</b>pts to unlock this awesome Dice set!", "To be display in the weekly challenge description dialog."), Challenge.Goal.ToString());

        if (_weeklyChallengeCompleted)
        {
            _unlockText = string.Format(LocalizationManager.GetString("WcGoalUnlocked", "Congrats! You have unlocked the {0} dice. Check it out in your Dice Collection.","Subtitle on the dialog when you obtain the wc goal reward"), DiceName);
        }
        RaisePropertyChanged("UnlockText", UnlockText);
    }

    protected override void Start()
    {
        base.Start();

        if (Challenge != null)
        {
            // Subscribed only when a challenge exists; OnDestroy removes the same handler.
            _weeklyChallengeManager.OnPropertyChanged += OnWeeklyChallengeManagerPropertyChanged;
            
            SetChallengeScore();
            SetRewardDice();
            SetDiceName();
            SetRarity();
            SetUnlockText();
        }
    }

    #region Events

    public void HidePopup()
    {
        // Pops only when this dialog is on top of RootViewStack, so another view is never popped.
        // MilestonePressed is cleared in every case so a lobby cell can open its dialog again.
        if (CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            CommonServiceFactory.GetService<RootViewStack>().Pop(null);
        }

        WeeklyChallengeLobbyCellViewModel.MilestonePressed = false;
    }

    public void OnDisable()
    {
        WeeklyChallengeLobbyCellViewModel.MilestonePressed = false;
    }

    /// <summary>
    /// The manager reports changes by name. A time-left tick re-raises only the text, while a score
    /// update goes through SetChallengeScore.
    /// </summary>
    private void OnWeeklyChallengeManagerPropertyChanged(string propertyName)
    {
        if(propertyName == "WeeklyChallengeTimeLeftUpdate")
        {
            RaisePropertyChanged("WeeklyChallengeTimeLeft", WeeklyChallengeTimeLeft);
        }
        else if (propertyName == "WeeklyChallengeUpdate")
        {
            SetChallengeScore();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The check covers the case where OnLoaded never stored the manager.
        if (_weeklyChallengeManager != null)
        {
            _weeklyChallengeManager.OnPropertyChanged -= OnWeeklyChallengeManagerPropertyChanged;
        }
    }

    #endregion Events

    #region Properties
    
    public float WeeklyScoreProgress
    {
        get { return _weeklyChallengeManager.CurrentChallengeProgress; }
        set { }
    }

    public string WeeklyScoreProgressFormatted { get { return _weeklyChallengeManager.CurrentChallengeFormattedProgress; } }
    public string WeeklyChallengeTimeLeft { get { return _weeklyChallengeManager.CurrentChallengeTimeLeft; } }
    /// <summary>
    /// Reads the manifest on every get, separately from the cached DiceName.
    /// </summary>
    public string Dicename { get {return Challenge != null ? ((CommodityDto)CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(Challenge.FeaturedItem.CommodityKey)).Name : string.Empty; }}

    public int Rarity
    {
        get
        {
            // A null or empty commodity key yields 0 without a manifest lookup.
            int? rarity = string.IsNullOrEmpty(Challenge.FeaturedItem.CommodityKey) ? 0 : CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest.GetCommodity(Challenge.FeaturedItem.CommodityKey).StoreRarity;
            return rarity ?? 0;
        }
    }
    public Boolean Rarity1 { get { return _rarity1; } }
    public Boolean Rarity2 { get { return _rarity2; } }
    public Boolean Rarity3 { get { return _rarity3; } }

    public string UnlockText { get { return _unlockText; } }

    public string GoalString {
        get {
            // Formats the goal with the localized points pattern, for example a goal of 5000 gives
            // "5000 pts" with the default text. It is empty when there is no challenge.
            return Challenge == null ? String.Empty : string.Format(LocalizationManager.GetString( "WeeklyChallengeScore", "{0} pts", "Scores shown in the weekly challenge lobby."), Challenge.Goal);
        }
    }

    public Color WeeklyChallengeTimeLeftTextColor { get { return _weeklyChallengeTimeLeftTextColor; } }
    public Color WeeklyChallengeClockTimerColor { get { return _weeklyChallengeClockTimerColor; } }
    public Boolean WeeklyChallengeCompleted { get { return _weeklyChallengeCompleted; } }
    public Sprite Face1 { get { return _face1; } }
    public Sprite Face2 { get { return _face2; } }
    public Sprite Face3 { get { return _face3; } }
    public Sprite Face4 { get { return _face4; } }
    public Sprite Face5 { get { return _face5; } }
    public Sprite Face6 { get { return _face6; } }
    /// <summary>
    /// Every read goes through the manager, so it always gives the challenge current at the moment
    /// of the read.
    /// </summary>
    public RecurringChallengeDto Challenge { get { return _weeklyChallengeManager.CurrentChallenge; } }
    public Sprite DiceReward { get { return _diceReward; } }
    public String HeaderTitle { get { return LocalizationManager.GetString("WeeklyPrize", "WEEKLY PRIZE!", "Text to display in the header of the weekly info prize dialog"); } }

    public String DiceName
    {
        get { return _diceName; }
    }

    #endregion Properties

}
