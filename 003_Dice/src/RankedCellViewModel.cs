/*
 * Backs the ranked-play cell in the events menu. Start fetches RankedPlayManager and listens for
 * its property changes. On "SeasonsUpdated" it refreshes every property and restarts a timer
 * coroutine. OnEnable starts the timer too. The timer raises an EndTimer change once a second.
 * EntryCost shows free-entry text or the ante. OnDestroy unsubscribes from the manager.
 */
using System.Collections;
using Dice.Client;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Localization;

public class RankedCellViewModel : ViewModel
{
    private RankedPlayManager _rankedPlayManager;

    private Coroutine _updateTimerRoutine;
    
    
    public RankedCellViewModel()
    {
    }

    /// <summary>
    /// False whenever the manager or the active season is missing. Otherwise it mirrors the season
    /// player's free-ante flag.
    /// </summary>
    public bool HasFreeEntry => _rankedPlayManager != null && _rankedPlayManager.ActiveSeason != null && _rankedPlayManager.ActiveSeason.Player.HasFreeAnte;

    protected override void Start()
    {
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        _rankedPlayManager.OnPropertyChanged += OnRankedPropertyChanged;
        
    }

    private void OnRankedPropertyChanged(string propertyName)
    {
        if (propertyName == "SeasonsUpdated")
        {
            RaisePropertyChanged();
            // The routine handle is kept in _updateTimerRoutine and passed by ref, so a restart
            // refers to the same stored routine.
            this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
        }
    }

    protected override void OnDestroy()
    {
        if (_rankedPlayManager != null)
            _rankedPlayManager.OnPropertyChanged -= OnRankedPropertyChanged;
        base.OnDestroy();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // In Unity, OnEnable runs before Start, so the first ticks can come before
        // _rankedPlayManager is set. EndTimer returns null in that case.
        this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
    }

    IEnumerator UpdateTimer()
    {
        while (true)
        {
            // The first refresh comes one second after the routine starts. The loop has no exit of
            // its own.
            yield return new WaitForSeconds(1f);
            RaisePropertyChanged("EndTimer", EndTimer);
        }
    }


    /// <summary>
    /// Remaining time is the season end date minus the approximate server time, made readable with
    /// FriendlyText and placed into "{0}".
    /// </summary>
    public string EndTimer => _rankedPlayManager == null || _rankedPlayManager.ActiveSeason == null ? null : string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), (_rankedPlayManager.ActiveSeason.Season.EndDate - NetworkService.ApproximateServerTime).FriendlyText());

    public void EnterRankedMenu()
    {
        RaiseTrigger("DiceDuelButton");
        
        // The duel menu is pushed in the scene-load callback, once the view model exists.
        CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<DiceDuelsMenuViewModel>(duelMenu =>
        {
            CommonServiceFactory.GetService<RootViewStack>().Push(duelMenu, false);
        });
    }
    
    public string EntryCost
    {
        get
        {
            // Returns null when there is no manager, no current tier or no ante cost on the tier.
            // This check comes before free entry.
            if(_rankedPlayManager == null || _rankedPlayManager.GetCurrentTier() == null || _rankedPlayManager.GetCurrentTier().AnteCost == null)
            {
                return null;
            }
            
            if (HasFreeEntry)
                return LocalizationManager.GetString("FreeEntry", "Free Entry!", "Free entry text shown on ranked cell in Events menu");
            
            // Quantity and sprite string are joined with no space, so an ante of 50 with sprite S
            // fills "~" with "50S".
            return LocalizationManager.GetString("RankedCostv2", "Ante ~ to start!", "Cost shown on ranked cell").LeanFormat( _rankedPlayManager.GetCurrentTier().AnteCost.Quantity + CommodityStringHelper.GetSprite(_rankedPlayManager.GetCurrentTier().AnteCost.CommodityKey));
        }
    }
}
