/*
 * Backs a sub-menu header with a back button, inventory counters, store and awards shortcuts, and
 * Google Play sign-in and leaderboard buttons. Counters read InventoryService each time and
 * refresh on every InventoryItemUpdatedEvent. Navigation pushes or pops views on RootViewStack.
 * The Google Play options appear only under the DiceUXV5 feature.
 */
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.UI;

public class SubMenuHeaderViewModel : ViewModel
{
    public SubMenuHeaderViewModel() { }

    protected override void Start()
    {
        base.Start();

        // Both counters are re-raised on any inventory item update, whichever item changed.
        DomainEvents.RegisterDomainEventHandler<InventoryItemUpdatedEvent>(evt =>
        {
            RefreshHeaderInventory();
        });
    }

    public void NavigateBack()
    {
        RaiseTrigger("HeaderButton", null);

        // The "HeaderButton" trigger fires before the pop.
        CommonServiceFactory.GetService<RootViewStack>().Pop(null);
    }

    /// <summary>
    /// Counts come from GetQuantity, which returns 0 while the inventory is not yet loaded.
    /// </summary>
    public int BonusRolls
    {
        get { return GetQuantity("BonusRoll"); }
    }

    public int Diamonds
    {
        get { return GetQuantity("DiamondDice"); }
    }

    public void ShowStore()
    {
        if(!IsTransitioning)
        {
            RaiseTrigger("HeaderButton", null);

            // With DiceUXV5 the main storefront is embedded in the application root's store page,
            // so the store opens as the storefront view, as Settings' bonus rolls button does.
            var storefront = CommonServiceFactory.GetService<Views>().MainStorefrontView;
            if (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
            {
                storefront = CommonServiceFactory.GetService<Views>().StorefrontView;
            }
            storefront.Show("BonusRollStore");
        }
    }

    public void ShowAwardsDice()
    {
        if(!IsTransitioning)
        {
            RaiseTrigger("HeaderButton", null);

            var isDiceTopLevel = true;
            // The shared AwardsView is prepared as a top-level dice menu before being pushed, so
            // it opens on the dice page.
            AwardsMenuViewModel awardsMenu = CommonServiceFactory.GetService<Views>().AwardsView;
            awardsMenu.OpenDiceMenu(isDiceTopLevel);
            CommonServiceFactory.GetService<RootViewStack>().Push(awardsMenu, false, true);

        }
    }

    void RefreshHeaderInventory()
    {
        RaisePropertyChanged("BonusRolls", BonusRolls);
        RaisePropertyChanged("Diamonds", Diamonds);
    }

    int GetQuantity(string commodityKey)
    {
        int quantity = 0;
        var inventoryService = CommonServiceFactory.GetService<InventoryService>();
        if (inventoryService.Inventory != null)
        {
            quantity = inventoryService.Inventory.GetQuantity(commodityKey);
        }
        return quantity;
    }

    /// <summary>
    /// Under DiceUXV5 exactly one of the login and leaderboard offers is true, depending on
    /// sign-in. Without the feature both are false.
    /// </summary>
    public bool OfferGooglePlayLogin
    {
        get { return
                Singleton<FeatureService>.Instance.HasFeature("DiceUXV5")
                && !CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn;
        }
    }

    public bool OfferGooglePlayLeaderboard
    {
        get { return
                Singleton<FeatureService>.Instance.HasFeature("DiceUXV5")
                && CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn;
        }
    }

    public void ShowLeaderboard()
    {
        // This checks the view on top of the stack, not this header, and does nothing while it is
        // mid-transition.
        if (CommonServiceFactory.GetService<RootViewStack>().Current.IsTransitioning)
        {
            return;
        }
        
        // In the editor an alert is shown instead, because native leaderboards are unavailable
        // there.
        if (Application.isEditor)
        {
            DomainEvents.Raise(new AlertEvent
            {
                Title = "Sorry!",
                Message = "Can't show native leaderboards from the editor"
            });
            return;
        }

        if (CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn)
        {
            GoogleLeaderboardService.ShowLeaderboard();
        }
        else
        {
            Debug.LogWarning("Attempt to show leaderboard but not logged in");
        }
    }

    public void LoginGooglePlay()
    {

        GoogleAuthManager.LoginGooglePlay();
    }
}
