/*
 * Drives the results screen shown after a gifting game between two players. It extends
 * PVPGameCompletedViewModel and feeds its UI through RaisePropertyChanged notifications.
 * OnGameOver filters out games that need no screen. It then checks a locally saved set of seen
 * game IDs and either shows the mystery dice sequence or calls PreLoadScreen, which leads to
 * LoadScreen. Refresh works out whether the device user is the gift recipient, rebuilds _gifts
 * from that player's gift and starts loading the dice skin, which LoadDiceFaces stores in
 * _dieSkin. Display flags shared with RecurringChallengeGiftCompleteManager (showing, showed,
 * rematch) are set as the screen opens, closes or starts a rematch.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;

public class RecurringChallengeGiftCompleteViewModel : PVPGameCompletedViewModel {
    /// <summary>
    /// Service references are either fetched lazily inside getters or assigned in Start, so each
    /// getter that uses one checks for null first.
    /// </summary>
    private PlayerInfoManager _playerInfoManager;
    private GiftDuplicateManager _giftDuplicateManager;
    private RecurringChallengeGiftCompleteManager _recurringChallengeGiftCompleteManager;
    /// <summary>
    /// Rebuilt by Refresh. Index 0 is the main gift named by GetMainGiftName, and GiftsLine lists
    /// only the entries after it.
    /// </summary>
    private List<PrizeBoxContentDto> _gifts = new List<PrizeBoxContentDto>();
    /// <summary>
    /// Stays null until a LoadDiceFaces callback runs. Until then every DiceTexture getter returns
    /// null.
    /// </summary>
    protected DieSkinHolder _dieSkin;

    /// <summary>
    /// Local file holding a HashSet of game IDs whose mystery dice sequence has already been shown.
    /// OnGameOver reads it and writes it.
    /// </summary>
    public static string SeenGiftingGamesDataPath {
        get { return Path.Combine(IOUtility.PersistentDataPath, "SeenGiftingGames-v1.dat"); }
    }

    public bool IsRecipientPlayer { get; private set; }

    string GetOpponentName() {
        if(_playerInfoManager == null) _playerInfoManager = TorneVik.Common.CommonServiceFactory.GetService<PlayerInfoManager>();
        // Returns an empty string when no opponent has been added yet, so the Subtitle format
        // never gets null.
        return _playerInfoManager.LastOpponentAdded == null ? string.Empty : _playerInfoManager.LastOpponentAdded.DisplayName;
    }

    public string Subtitle {
        get {
            // The recipient gets a thank-you line with the opponent's name in place of {0}. The
            // gifter gets the bonus box text, which has no placeholder.
            return IsRecipientPlayer ? string.Format(LocalizationManager.GetString("WChGiftingcompleteForRecipientTitle", "Don't forget to thank {0}\nfor your new Dice!", "When recipient player receives gifted dice for finishing gifting game"), GetOpponentName()) : LocalizationManager.GetString("RChallengeGiftingcompleteForGifterTitle", "You've received a Bonus Box for your generosity!", "When gifter player receives gift for finishing gifting game");
        }
    }

    /// <summary>
    /// Returns null when _gifts is empty, when the first key is null or when no VanityDice item
    /// matches that key. The panel title then formats with null, which string.Format renders as an
    /// empty string.
    /// </summary>
    string GetMainGiftName() {
        if(!_gifts.IsNullOrEmpty() && _gifts[0].CommodityKey != null) {
            var vanityItem = CommonServiceFactory.GetService<VanityItemManager>().GetVanityItem(VanityItem.VanityItemType.VanityDice.ToString(), _gifts[0].CommodityKey);
            if(vanityItem != null) return vanityItem.CommodityName;
        }
        return null;
    }

    public string GiftDetailsPrimaryPanelTitle {
        get {
            return string.Format(LocalizationManager.GetString("RChallengeGiftDetailsPrimaryPanelTitle", "{0} Dice", "Title for the main gift"), GetMainGiftName());
        }
    }

    /// <summary>
    /// Only the gifter sees the mega box UI. The three flags below split the cases: a gifter
    /// without dice, a gifter with dice, and a recipient with dice. A recipient without dice gets
    /// none of them.
    /// </summary>
    public bool ShowReceiveMegaBoxUI {
        get { return !IsRecipientPlayer; }
    }

    public bool ShowReceiveOnlyPrices {
        get { return ShowReceiveMegaBoxUI && !_gifts.IsNullOrEmpty() && !HasDice; }
    }

    public bool ShowReceiveDiceAndPrices {
        get { return ShowReceiveMegaBoxUI && !_gifts.IsNullOrEmpty() && HasDice; }
    }

    public bool ShowPlayerReceiveDiceUI {
        get { return IsRecipientPlayer && !_gifts.IsNullOrEmpty() && HasDice; }
    }

    /// <summary>
    /// Rarity of the duplicate item reported by GiftDuplicateManager. It is 0 when that key is null
    /// or empty, or when the commodity has no rarity. For example, a commodity with rarity 2 makes
    /// only Rarity2 true.
    /// </summary>
    public int Rarity {
        get {
            if(_giftDuplicateManager == null) _giftDuplicateManager = TorneVik.Common.CommonServiceFactory.GetService<GiftDuplicateManager>();
            var rarityValue = string.IsNullOrEmpty(_giftDuplicateManager.DuplicateItemCommodityKey) ? 0 : TorneVik.Common.CommonServiceFactory.GetService<CommodityService<TorneVik.Dice.Common.DiceCommodityDto>>().CommodityManifest.GetCommodity(_giftDuplicateManager.DuplicateItemCommodityKey).Rarity;
            return (rarityValue == null) ? 0 : rarityValue.Value;
        }
    }

    bool Rarity1 {
        get { return Rarity == 1; }
    }

    bool Rarity2 {
        get { return Rarity == 2; }
    }

    bool Rarity3 {
        get { return Rarity == 3; }
    }

    /// <summary>
    /// Case-insensitive substring test. "SkyBlue.VanityDice" lowercases to "skyblue.vanitydice",
    /// which contains "vanityd".
    /// </summary>
    bool HasDice {
        get { return _gifts.Any(item => item.CommodityKey.ToLower().Contains("vanityd")); }
    }

    bool HasSeveralGifts {
        get { return _gifts.Count > 1; }
    }

    public Sprite GiftGeneralPicture {
        get {
            // With dice, this shows face 1 of the loaded skin, which is null until loading
            // finishes. Without dice, it shows a fixed milestone image.
            if(HasDice) {
                return _dieSkin != null ? _dieSkin.GetHeldDieTexture(1) : null;
            } else {
                return CommonServiceFactory.GetService<WeeklyChallengeStaticImages>().MilestonePrizeForfeitWithFrame;
            }
        }
    }

    /// <summary>
    /// DiceTexture1 to DiceTexture6 pass face numbers 1 to 6 to GetHeldDieTexture. LoadDiceFaces
    /// raises all six once the skin is set.
    /// </summary>
    public Sprite DiceTexture1 {
        get { return _dieSkin != null ? _dieSkin.GetHeldDieTexture(1) : null; }
    }

    public Sprite DiceTexture2 {
        get { return _dieSkin != null ? _dieSkin.GetHeldDieTexture(2) : null; }
    }

    public Sprite DiceTexture3 {
        get { return _dieSkin != null ? _dieSkin.GetHeldDieTexture(3) : null; }
    }

    public Sprite DiceTexture4 {
        get { return _dieSkin != null ? _dieSkin.GetHeldDieTexture(4) : null; }
    }

    public Sprite DiceTexture5 {
        get { return _dieSkin != null ? _dieSkin.GetHeldDieTexture(5) : null; }
    }

    public Sprite DiceTexture6 {
        get { return _dieSkin != null ? _dieSkin.GetHeldDieTexture(6) : null; }
    }

#region Overrides

    /// <summary>
    /// Publishes this instance on the Views service so other code can reach it there.
    /// </summary>
    protected void OnLoaded() {
        CommandHandlers.RegisterCommandHandlers(this);
        CommonServiceFactory.GetService<Views>().RChallengeGiftViewModel = this;
    }

    void Awake() {
        // Awake runs before Start and OnEnable, so IsRecipientPlayer starts false until Refresh
        // sets it from the game.
        TestSetRecipientPlayer();
    }

    protected override void Start() {
        base.Start();
        if(_recurringChallengeGiftCompleteManager != null) _recurringChallengeGiftCompleteManager.RcGiftCompleteShowed = false;
        _playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
        _giftDuplicateManager = CommonServiceFactory.GetService<GiftDuplicateManager>();
        _recurringChallengeGiftCompleteManager = CommonServiceFactory.GetService<RecurringChallengeGiftCompleteManager>();
        // Forwards later changes to the opponent picture and frame from GiftDuplicateManager. The
        // lines after the handler copy the current values at once, so the bindings are filled
        // without waiting for a change.
        _giftDuplicateManager.OnPropertyChanged += (propertyName) => {
            if(propertyName == "OpponentProfilePicture") {
                OpponentProfilePicture = _giftDuplicateManager.OpponentProfilePicture;
                RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
            } else if(propertyName == "OpponentVanityFrame") {
                OpponentVanityFrame = _giftDuplicateManager.OpponentVanityFrame;
                RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
            }
        };
        OpponentProfilePicture = _giftDuplicateManager.OpponentProfilePicture;
        RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
        OpponentVanityFrame = _giftDuplicateManager.OpponentVanityFrame;
        RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
    }

    protected override void OnEnable() {
        base.OnEnable();
        // Refresh runs only when the object is actually active. It also returns early while no
        // game has been set.
        if(!gameObject.activeInHierarchy) return;
        Refresh();
    }

    public void LoadDiceFaces() {
        // Takes the first gift whose key contains "vanityd" and loads its skin sprites in a
        // coroutine on this component.
        if(!HasDice) return;
        PrizeBoxContentDto vanityDice = _gifts.FirstOrDefault(x => x.CommodityKey.ToLower().Contains("vanityd"));
        string diceCode = vanityDice.CommodityKey;
        if(diceCode != null) { 
            StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetDiceSkinSprite(diceCode, false, textures => {
                _dieSkin = new DieSkinHolder();
                var isFaileDiceLoading = false;
                foreach(var texture in textures) {
                    // An 8x8 texture is treated as the placeholder returned on a failed load. The
                    // first one found stops the loop and blocks the skin update and the
                    // notifications.
                    if(texture.texture.height == 8 && texture.texture.width == 8) { // Check if it is default die texture, that means load failed
                        Debug.LogError("Failed to load texture " + texture.texture.name + " so vanity dice won't be visible");
                        isFaileDiceLoading = true;
                        break;
                    }
                }
                // On success, every face binding is raised along with GiftGeneralPicture, because
                // each of them reads _dieSkin.
                if(!isFaileDiceLoading && _dieSkin != null) {
                    _dieSkin.SetSkin(textures);
                    RaisePropertyChanged("DiceTexture1", DiceTexture1);
                    RaisePropertyChanged("DiceTexture2", DiceTexture2);
                    RaisePropertyChanged("DiceTexture3", DiceTexture3);
                    RaisePropertyChanged("DiceTexture4", DiceTexture4);
                    RaisePropertyChanged("DiceTexture5", DiceTexture5);
                    RaisePropertyChanged("DiceTexture6", DiceTexture6);
                    RaisePropertyChanged("GiftGeneralPicture", GiftGeneralPicture);
                }
            }));
        }
    }

#endregion

    /// <summary>
    /// Fills sample gifts. The recipient gets one dice. The gifter gets dice, XP and BonusRolls,
    /// which matches the ShowReceiveDiceAndPrices layout and gives GiftsLine two entries.
    /// </summary>
    void TestSetGifts() {
        _gifts.Clear();
        if(IsRecipientPlayer) {
            _gifts.Add(new PrizeBoxContentDto { CommodityKey = "SkyBlue.VanityDice", Quantity = 1 });
        } else {
            _gifts.Add(new PrizeBoxContentDto { CommodityKey = "SkyBlue.VanityDice", Quantity = 1 });
            _gifts.Add(new PrizeBoxContentDto { CommodityKey = "XP", Quantity = 1 });
            _gifts.Add(new PrizeBoxContentDto { CommodityKey = "BonusRolls", Quantity = 1 });
        }
    }

    Sprite TestGetSpriteMegabox() {
        // Returns the daily award cell icon from StaticImages.
        return CommonServiceFactory.GetService<StaticImages>().DailyAwardCellIconSprite;
    }

    void TestSetRecipientPlayer() {
        IsRecipientPlayer = false;
    }



    public override void Rematch() {
        base.Rematch();
        // The manager flag is set after the base rematch has run.
        if(_recurringChallengeGiftCompleteManager != null) _recurringChallengeGiftCompleteManager.RcGiftCompleteRematch = true;
    }

    public void OnGameOver(Game game, DicePvPStatisticsDocument pvpStatsData) {
        _game = game;
        _pvpStatsData = pvpStatsData;
        // No screen is shown in the tutorial, for games that are not gifting games, or when the
        // device player is the one who resigned.
        if(NewUserExperienceManager.IsTutorial) return;
        if(_game == null || !_game.IsGiftingGame) return;
        if(_game.Status == GameStatus.Resigned && _game.ResigningPlayerId == _game.DevicePlayer.UserId) return;
        CommonServiceFactory.GetService<ScratchersManager>().UpdateScratchers();

        // Here the recipient is Player2. Refresh equally treats Player1 as the gifter.
        var isRecipientPlayer = _game.Player2.UserId == CommonServiceFactory.GetService<UserService>().User.Id;
        LocalStorage.GetObjectAsync(SeenGiftingGamesDataPath, (HashSet<string> seenGames) => {
            // A missing file gives null, so the set starts empty.
            if(seenGames == null) seenGames = new HashSet<string>();
            // An unaccepted gifting game shows nothing. Otherwise a recipient who has not yet seen
            // this game gets the mystery sequence, and its ID is saved so a later call goes to
            // PreLoadScreen instead.
            var shouldViewGameResult = _game.IsGiftingGame && !_game.IsGameAccepted;
            var seenMysteryGift = seenGames.Contains (_game.GameId);
            if(!shouldViewGameResult) {
                if(isRecipientPlayer && !seenMysteryGift) {
                    CommonServiceFactory.GetService<Views>().RecurringChallengeMisteryDiceSequenceViewModel.Show ();
                    seenGames.Add (_game.GameId);
                    LocalStorage.SaveObjectAsync (SeenGiftingGamesDataPath, seenGames);
                } else {
                    PreLoadScreen ();
                }
            }
        });
    }

    public void PreLoadScreen () {
        // If this activation enables the object, OnEnable runs Refresh, which sets
        // IsRecipientPlayer before the event quantity below is chosen.
        gameObject.SetActive (true);
        if (_recurringChallengeGiftCompleteManager != null) {
            _recurringChallengeGiftCompleteManager.RcGiftCompleteShowing = true;
            DomainEvents.Raise(new DuplicateDiceGiftEvent {
                Quantity = IsRecipientPlayer ? -1 : 1,
                DuplicateDiceItem = _giftDuplicateManager.DuplicateItemCommodityKey
            });
        }
        LoadScreen ();
    }

    public void LoadScreen () {
        // For ranked games all of this is skipped. Only the catch-all notification at the end
        // still runs.
        if (!_game.IsRanked) {
            Refresh ();
            Transition (null, false);
            ApplyRewards ();

            var userIds = new long[] { _game.DevicePlayer.UserId, _game.OpponentPlayer.UserId };
            // Stats are fetched for both players. The four champion bindings are raised only when
            // the response arrives.
            CommonServiceFactory.GetService<StatsManager> ().FetchPvPStats (userIds, true, pvpStatsGetResponse => {
                _pvpStatsData = pvpStatsGetResponse;
                RaisePropertyChanged ("PlayerDefendingChamp", PlayerDefendingChamp);
                RaisePropertyChanged ("OpponentDefendingChamp", OpponentDefendingChamp);
                RaisePropertyChanged ("DefendingChampTexture", DefendingChampTexture);
                RaisePropertyChanged ("PlayerDefendingChampStreak", PlayerDefendingChampStreak);
            });
            CommonServiceFactory.GetService<GamesManager> ().RefreshGames ();
        }
        RaisePropertyChanged(null, null);
    }

    void Refresh() {
        var userService = CommonServiceFactory.GetService<UserService>();
        if(_game == null) return;
        // The player whose ID matches Player1 is the gifter. Anyone else is treated as the
        // recipient and reads Player2Gift.
        if(_game.Player1.UserId == userService.User.Id) {
            IsRecipientPlayer = false;
        } else {
            IsRecipientPlayer = true;
        }
        _gifts.Clear();
        GiftRewardDto gift = IsRecipientPlayer ? _game.Player2Gift : _game.Player1Gift;
        // The gift's own key goes first, then any prize box contents. For example, a key of
        // "SkyBlue.VanityDice" with a box of XP and BonusRolls gives the list [dice, XP,
        // BonusRolls].
        if(!string.IsNullOrEmpty(gift.CommodityKey)) {
            _gifts.Add(new PrizeBoxContentDto { CommodityKey = gift.CommodityKey, Quantity = 1 });
        }
        if (gift.PrizeBox != null) {
            foreach(var content in gift.PrizeBox.Contents) {
                _gifts.Add(content);
            }
        }
        // Dice loading starts before the notifications below. The texture bindings are raised
        // later, from the coroutine callback.
        LoadDiceFaces();
        RaisePropertyChanged("Subtitle", Subtitle);
        RaisePropertyChanged("IsRecipientPlayer", IsRecipientPlayer);
        RaisePropertyChanged("ShowReceiveMegaBoxUI", ShowReceiveMegaBoxUI);
        RaisePropertyChanged("ShowReceiveOnlyPrices", ShowReceiveOnlyPrices);
        RaisePropertyChanged("ShowReceiveDiceAndPrices", ShowReceiveDiceAndPrices);
        RaisePropertyChanged("ShowPlayerReceiveDiceUI", ShowPlayerReceiveDiceUI);
        RaisePropertyChanged("Rarity1", Rarity1);
        RaisePropertyChanged("Rarity2", Rarity2);
        RaisePropertyChanged("Rarity3", Rarity3);
    }

    public void Close() {
        // Marks the screen as shown and no longer showing before it transitions out.
        if(_recurringChallengeGiftCompleteManager != null) _recurringChallengeGiftCompleteManager.RcGiftCompleteShowed = true;
        if(_recurringChallengeGiftCompleteManager != null) _recurringChallengeGiftCompleteManager.RcGiftCompleteShowing = false;
        TransitionOut(false);
    }

    public string GiftsLine {
        get {
            // Returns null when there are fewer than two gifts, because entry 0 is shown in its
            // own panel.
            if(_gifts.IsNullOrEmpty() || _gifts.Count <= 1) return null;
            string line = string.Empty;
            for(int i = 1; i < _gifts.Count; i++) {
                // Vanity dice and vanity frames show only their sprite, while other gifts get
                // their formatted quantity in front. The dice test ignores case but the
                // "VanityFrames" test does not. For [dice, XP×1, BonusRolls×1] the result is the
                // formatted 1, the XP sprite, " + ", the formatted 1, then the BonusRolls sprite.
                if(_gifts[i].CommodityKey.ToLower().Contains("vanityd") || _gifts[i].CommodityKey.Contains("VanityFrames")) {
                    line += CommodityStringHelper.GetSprite(_gifts[i].CommodityKey);
                } else {
                    line += _gifts[i].Quantity.ThousandsFormattedString() + CommodityStringHelper.GetSprite(_gifts[i].CommodityKey);
                }
                if(i != _gifts.Count - 1) {
                    line += " + ";
                }
            }
            return line;
        }
    }

    public string RarityLine {
        get {
            var line=string.Empty;
            // Localized label shown next to the rarity indicators.
            line=LocalizationManager.GetString("RChallengeRarity", "Rarity", "Vanity item rarity");
            return line;
        }
    }
}
