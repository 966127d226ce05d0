/*
 * Leaderboard hub tab for Dice Duels. It tracks the active ranked season from RankedPlayManager,
 * shows community progress and master-tier text, and loads the names and sprites of the champion
 * and master vanity frames. Start subscribes GetActiveSeason to the manager's property changes and
 * calls it once. OnEnable starts GetFrames, which waits until the vanity item manager has loaded
 * and a season is present before resolving frames. Frames start as the default sprite and are
 * replaced by async loads, and framesLoaded stops later enables from repeating the work. Buttons
 * open the ranked leaderboard scene or create a ranked game.
 */
using UnityEngine;
using System.Collections;
using RentaFen;
using Dice.Client.Modules.Localization;
using Dice.Client;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;
using TorneVik.Client.Services;

public class DiceDuelsLeaderboardTabViewModel : ViewModel 
{
    private RankedPlayManager _rankedPlayManager;
    private StaticImages _staticImages;
    private UserService _userService;
    private RankedPlaySeasonModel _activeSeason;

    /// <summary>
    /// Sprite key always placed first in the ReachMasterTier text.
    /// </summary>
    private static readonly string DefaultMasterRankName = "RankMaster"; //master default fallback

    /// <summary>
    /// Set at the end of GetFrames. Until then, every OnEnable starts GetFrames again, with
    /// getFrameCor passed by ref to hold the coroutine handle.
    /// </summary>
    private bool framesLoaded = false;
    private string _duelMasterFrameName = string.Empty;
    private string _duelChampionFrameName = string.Empty;
    private Coroutine getFrameCor;

    private Sprite _duelMasterFrame;
    private Sprite _championFrame;
    
    protected override void Start()
    {
        _staticImages = CommonServiceFactory.GetService<StaticImages>();
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        // The handler receives every property name, but only "SeasonsUpdated" updates the season.
        // The explicit call below picks up a season that was already loaded before the
        // subscription.
        _rankedPlayManager.OnPropertyChanged += GetActiveSeason;
        GetActiveSeason("SeasonsUpdated");
        _duelMasterFrame = _staticImages.DefaultVanityFrameSprite;
        _championFrame = _staticImages.DefaultVanityFrameSprite;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if(!framesLoaded)
            this.StartOrRestartCoroutine(ref getFrameCor, GetFrames());
    }
    
    public string DuelMasterFrameName
    {
        get { return _duelMasterFrameName; }
    }

    public string DuelChampionFrameName
    {
        get { return _duelChampionFrameName; }
    }

    public IEnumerator GetFrames()
    {
        //wait for the item manager to load
        var itemManager = CommonServiceFactory.GetService<VanityItemManager>();
        // Polls once per frame until the item manager reports that its items are loaded.
        bool hasLoadedItems = itemManager.HasFinishedLoadingItems;
        while(!hasLoadedItems)
        {
            hasLoadedItems = itemManager.HasFinishedLoadingItems;
            yield return null;
        }

        //the active season should be retrieving from the server on our first attempt. wait for it to come back
        while(_activeSeason == null)
        {
            yield return null;
        }


        //-----------------------
        //start with the Champion's Frame
        //-----------------------
        var item = itemManager.GetVanityItem(VanityItemManager.VanityFrameDomain, _activeSeason.Season.TopRankFrameCommodityKey);

        if(item != null)
        {
            _duelChampionFrameName = item.VanityFramesMetadata.FrameName;
            RaisePropertyChanged("DuelChampionFrameName", DuelChampionFrameName);
        }

        //get the sprite
        itemManager.LoadVanityFrameSpriteFromCommodityKey(_activeSeason.Season.TopRankFrameCommodityKey, delegate(Sprite texture)
        {
            this._championFrame = texture;
            RaisePropertyChanged("ChampionFrame", ChampionFrame);
        });


        //-----------------------
        //on to the Duel Masters Frame
        //-----------------------
        //find the frame from the masters promotion gift
        string masterFrameKey = null;
        // The master frame is the first reward in the master tier's threshold rewards whose
        // category is "VanityFrames". If there is none, the name stays empty and the sprite stays
        // the default.
        var rewards = _rankedPlayManager.GetMasterTier().TierThresholdReward.Rewards;
        foreach (var reward in rewards)
        {
            if (reward.CategoryKey == "VanityFrames")
            {
                //set the key so we know we have one
                masterFrameKey = reward.CommodityKey;

                //get the item so we can show the name
                item = itemManager.GetVanityItem(VanityItemManager.VanityFrameDomain, masterFrameKey);

                if(item != null)
                {
                    _duelMasterFrameName = item.VanityFramesMetadata.FrameName;
                }
                // Raised even when the item lookup fails, in which case the name is still empty.
                RaisePropertyChanged("DuelMasterFrameName", DuelMasterFrameName);
                break;
            }
        }
        
        //if we have the master name, get the Sprite
        if (masterFrameKey != null)
        {
            itemManager.LoadVanityFrameSpriteFromCommodityKey(masterFrameKey, delegate(Sprite texture)
            {
                this._duelMasterFrame = texture;
                RaisePropertyChanged("DuelMasterFrame", DuelMasterFrame);
            });
        }
        
        // Set once the sprite loads have been requested, not when their callbacks arrive.
        framesLoaded = true;
    }

	public void CreateRankedGameButtonPressed()
    {
        _rankedPlayManager.CreateRankedGame(TorneVik.Common.StartContext.DiceDuelsLeaderboardHub);
    }

    /// <summary>
    /// Public because it serves as the OnPropertyChanged handler. Any other property name is
    /// ignored.
    /// </summary>
    public void GetActiveSeason(string propertyName)
    {
        if(propertyName == "SeasonsUpdated")
        {
            _activeSeason = _rankedPlayManager.ActiveSeason;
            RaisePropertyChanged();
        }
    }

    public string RankedCommunityProgress
    {
        get
        {
            // With no season yet, both counts show as 0.
            int totalMatchesPlayed = 0, numMasters = 0;
            if (_activeSeason != null)
            {
                totalMatchesPlayed = _activeSeason.Community.TotalMatchesPlayed;
                numMasters = _activeSeason.Community.NumMasters;
            }

            
            return string.Format(LocalizationManager.GetString("RankedCommunityProgress", "<b>{0}</b> Dice Duels played this month \n<b>{1}</b> Players have Reached Master Tier", "Top text displayed on Dice DuelsLeaderboard hub describing monthly games played and Players at Master level."), totalMatchesPlayed, numMasters);
        }
    }

    public void OpenRankedLeaderboard()
    {
        // The flag is set before the scene starts loading.
        TorneVik.Common.CommonServiceFactory.GetService<TournamentManager>().HasOpenedRankedPlayLeaderboardMenu = true;
        var sceneLoader = CommonServiceFactory.GetService<Dice.Client.SceneLoader>();
        sceneLoader.LoadSceneForViewModel<RankedPlayLeaderboardViewModel>((System.Action<RankedPlayLeaderboardViewModel>)delegate(RankedPlayLeaderboardViewModel rankedPlayLeaderboard)
            {
                var rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
                rootViewStack.Push(rankedPlayLeaderboard, false);
            });
    }

    public string ReachMasterTier
    {
        get
        {
            var rankName = string.Empty;
            int winStreak = 3;
            // With no season, the text uses a streak of 3 and an empty rank name.
            if(_activeSeason != null)
            {
                // Uses the last level of the second-to-last tier as the rank just below master.
                // With 6 tiers and 3 levels in tier 4, this gives lastTierIndex 4, lastLevelIndex
                // 2 and "Rank_4_2". The master tier is the last tier, and its last level's
                // threshold supplies the win streak.
                var lastTierIndex = _activeSeason.Season.Tiers.Length - 2;//second to last tier
                var lastTier = _activeSeason.Season.Tiers[lastTierIndex];
                var lastLevelIndex = lastTier.Levels.Length - 1;//last level of that tier

                var masterTier = _activeSeason.Season.Tiers[_activeSeason.Season.Tiers.Length - 1];//the last one has to be master
                var masterLevel = masterTier.Levels[masterTier.Levels.Length - 1]; //and the last level is the master group.
                winStreak = masterLevel.ThresholdRewards.Threshold.WinStreak;//get the win streak.
                rankName = string.Format("Rank_{0}_{1}", lastTierIndex, lastLevelIndex);//create the name of the last one
            }

            return string.Format(LocalizationManager.GetString("ReachMasterTier", "Reach <size=35>{0}</size> by winning {1} matches in a row while at <size=35>{2}</size>", "Text shown on the Dice Duels Leaderboard hub page about reaching Master tier."),
                CommodityStringHelper.GetSprite(DefaultMasterRankName),//always include the 'Master' sprite
                winStreak,//the win streak from the last tier up
                CommodityStringHelper.GetSprite(rankName)//and the rank image
                );
        }
    }

    public Sprite DuelMasterFrame
    {
        get { return _duelMasterFrame; }
    }

    public Sprite ChampionFrame
    {
        get { return _championFrame; }
    }
}
