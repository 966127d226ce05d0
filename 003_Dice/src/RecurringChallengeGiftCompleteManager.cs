/*
 * Singleton, bound by attribute to "RecurringChallenges", that registers itself with
 * CommonServiceFactory in Awake. It holds four notifying flags for the state of the gift-complete
 * UI. HandlerGameOver stores the game and its PvP statistics, then starts a coroutine. After a
 * five-second wait, the coroutine passes them to the recurring-challenge gift view model, if one
 * is registered in Views.
 */
using System.Collections;
using Dice.Client;
using UnityEngine;
using TorneVik.Common;

[RegisteredSingleton("RecurringChallenges")]
public class RecurringChallengeGiftCompleteManager : PropertyNotifyingMonoBehaviour
{
    protected Dice.Client.Modules.Game.Game _game;
    private TorneVik.Dice.Common.DicePvPStatisticsDocument _pvpStatsData;

    private bool _rcGiftCompleteShowed = false;
    public bool RcGiftCompleteShowed
    {
        get { return _rcGiftCompleteShowed; }
        set {
            _rcGiftCompleteShowed = value;
            // Each setter raises a change notification even when the value is the same.
            RaisePropertyChanged();
        }
    }
    
    private bool _rcGiftCompleteShowing = false;
    public bool RcGiftCompleteShowing
    {
        get { return _rcGiftCompleteShowing; }
        set {
            _rcGiftCompleteShowing = value;
            RaisePropertyChanged();
        }
    }
    
    private bool _misteryDiceRevealAnimationShowing = false;
    public bool MisteryDiceRevealAnimationShowing
    {
        get { return _misteryDiceRevealAnimationShowing; }
        set {
            _misteryDiceRevealAnimationShowing = value;
            RaisePropertyChanged();
        }
    }
    
    private bool _rcGiftCompleteRematch = false;
    public bool RcGiftCompleteRematch
    {
        get { return _rcGiftCompleteRematch; }
        set {
            _rcGiftCompleteRematch = value;
            RaisePropertyChanged();
        }
    }

    void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    public void HandlerGameOver(Dice.Client.Modules.Game.Game game, TorneVik.Dice.Common.DicePvPStatisticsDocument pvpStatsData)
    {
        _game = game;
        _pvpStatsData = pvpStatsData;
        
        // The coroutine runs on RootViewStack's MonoBehaviour, so its lifetime follows that object
        // rather than this manager.
        CommonServiceFactory.GetService<RootViewStack>().StartCoroutine(HandleGameOverCoroutine());
    }
    
    IEnumerator HandleGameOverCoroutine()
    {
        // The view model is checked before the wait, but the fields are read after it. A second
        // HandlerGameOver call during the wait changes what the first coroutine passes on.
        var rChallengeGift = CommonServiceFactory.GetService<Views>().RChallengeGiftViewModel;
        if (rChallengeGift != null)
        {
            yield return new WaitForSeconds(5.0f);
        
            rChallengeGift.OnGameOver(_game, _pvpStatsData);
        }
    }        
}
