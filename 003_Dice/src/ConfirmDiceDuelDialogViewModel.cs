/*
 * Confirmation dialog for starting a Dice Duel. OnLoaded stores this instance as the shared
 * dialog, and the static ShowConfirmDialog fills that instance with the season and both callbacks
 * before pushing it on the root view stack. The text properties build the buy-in, forfeit, reward
 * and button labels from localized templates, and they read the current tier from
 * RankedPlayManager on every get. OnOK and OnCancel pop the view first and then invoke the
 * matching callback, if one was given.
 */
using UnityEngine;
using System;
using RentaFen;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Localization;
using TorneVik.Common;
using TorneVik.Client.Services;

public class ConfirmDiceDuelDialogViewModel : ViewModel {

    private RankedPlaySeasonModel _activeSeason;

    /// <summary>
    /// OnLoaded must run before ShowConfirmDialog, because ShowConfirmDialog finds the dialog
    /// through the reference stored in Views here.
    /// </summary>
    private void OnLoaded()
    {
        CommonServiceFactory.Register<ConfirmDiceDuelDialogViewModel>(this);
        CommonServiceFactory.GetService<Views>().ConfirmDiceDuelDialogViewModel = this;
    }

    public static void ShowConfirmDialog(RankedPlaySeasonModel season, Action OnOkCallback, Action OnCancelCallback = null)
    {
        ConfirmDiceDuelDialogViewModel vm = CommonServiceFactory.GetService<Views>().ConfirmDiceDuelDialogViewModel;
        // If no instance has been stored yet, the call does nothing and neither callback will ever
        // run.
        if (vm != null)
        {
            vm.OnOkCallback = OnOkCallback;
            vm.OnCancelCallback = OnCancelCallback;
            // The season setter raises a change notification, so bound labels refresh for the new
            // season before the view is pushed.
            vm.ActiveSeason = season;
            CommonServiceFactory.GetService<RootViewStack>().Push(vm);
        }
    }

    public RankedPlaySeasonModel ActiveSeason
    {
        get { return _activeSeason; }
        set
        {
            _activeSeason = value;
            RaisePropertyChanged();
        }
    }

    public Action OnOkCallback
    {
        get; set;
    }

    public Action OnCancelCallback
    {
        get; set;
    }

    public void OnOK()
    {
        // The view is popped before the callback runs, so any view the callback pushes lands on a
        // stack that no longer holds this dialog.
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if (OnOkCallback != null)
        {
            OnOkCallback();
        }
    }

    public void OnCancel()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if (OnCancelCallback != null)
        {
            OnCancelCallback();
        }
    }

    public bool HasFreeBuyIn
    {
        // A null season counts as no free buy-in, so BuyInText and ButtonText fall back to showing
        // the tier's ante cost.
        get { return _activeSeason == null ? false : _activeSeason.Player.HasFreeAnte; }
    }

    public string BuyInText
    {
        get
        {
            // When the buy-in is free this returns an empty string, and ButtonText shows the free
            // label instead.
            if (!HasFreeBuyIn)
            {
                var rankedManager = CommonServiceFactory.GetService<RankedPlayManager>();
                var tier = rankedManager.GetCurrentTier();
                var cost = tier.AnteCost;
                // LeanFormat fills the template's "~~" markers in order, first with the ante
                // quantity and then with the commodity's sprite string.
                return LocalizationManager.GetString("DiceDuelConfirmDialogBuyIn", "Starting a Dice Duel costs ~~", "This message is shown in the ConfirmDiceDuelDialog with the cost of the buy in for the game.").LeanFormat(cost.Quantity, CommodityStringHelper.GetSprite(cost.CommodityKey));
            }
            return string.Empty;
        }
    }

    public string ForfeitRules
    {
        get { return LocalizationManager.GetString("DiceDuelForfeitRules", "Forfeits occur after ~m of inactivity", "Shown on the ConfirmDiceDuelDialog with the forfeit timer rules").LeanFormat(ActiveSeason.Season.ForfeitTimeMinutes); }
    }

    public string RewardText
    {
        get
        {
            var rankedManager = CommonServiceFactory.GetService<RankedPlayManager>();
            var tier = rankedManager.GetCurrentTier();
            var rewardsString = string.Empty;
            // Each reward is written as its quantity followed by its sprite, with " + " only
            // between entries. Two rewards of 100 and 5 give "100<sprite> + 5<sprite>", and an
            // empty array leaves an empty string in the template.
            for (int i = 0; i < tier.WinRewards.Length; i++)
            {
                rewardsString += tier.WinRewards[i].Quantity + CommodityStringHelper.GetSprite(tier.WinRewards[i].CommodityKey);
                if (i + 1 < tier.WinRewards.Length)
                {
                    rewardsString += " + ";
                }
            }
            return LocalizationManager.GetString("ConfirmDiceDuelRewardText", "Winning a Dice Duel earns ~", "Reward text shown on confirm dice duel dialog").LeanFormat(rewardsString);
        }
    }

    public string ButtonText
    {
        get
        {
            if (HasFreeBuyIn)
            {
                return LocalizationManager.GetString("ConfirmDiceDuelButtonFree", "Confirm - <b>FREE!</b>", "Button text on confirm dice duel dialog when free");
            }
            var rankedManager = CommonServiceFactory.GetService<RankedPlayManager>();
            var tier = rankedManager.GetCurrentTier();
            return LocalizationManager.GetString("ConfirmDiceDuelButton", "Confirm: ~~", "Button text on confirm dice duel dialog").LeanFormat(tier.AnteCost.Quantity, CommodityStringHelper.GetSprite(tier.AnteCost.CommodityKey));
        }
    }
}
