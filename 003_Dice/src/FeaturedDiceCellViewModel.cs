/*
 * Backs one featured-dice cell: SetData stores the vanity item, looks up the achievement linked to
 * its commodity key and starts an asynchronous thumbnail load that republishes Image when done.
 * The text getters build the unlock description and a countdown from that achievement. ViewDice
 * opens the awards dice menu and, after a short delay, pushes a vanity overlay built around this
 * die.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

/// <summary>
/// Represents the data in the featured dice cells.
/// </summary>
public class FeaturedDiceCellViewModel : ViewModel
{
    VanityItem _featuredDice;
    Sprite _diceIcon;
    Achievement _relatedData;
    
    public override void SetData(object data)
    {
        _featuredDice = data as VanityItem;
        if(_featuredDice == null)
        {
            return;
        }

        _relatedData = CommonServiceFactory.GetService<VanityItemManager>().GetAchievementForCommodityKey(_featuredDice.CommodityKey);
        // The callback may run after SetData returns, so Image stays null until the thumbnail
        // arrives.
        CommonServiceFactory.GetService<CommodityAssetManager>().StartGetDiceThumbnailSprite(_featuredDice.CommodityKey, (texture) =>
                                                                                    {
                                                                                        _diceIcon = texture;
                                                                                        RaisePropertyChanged("Image", Image);
                                                                                    });
    }

    public Sprite Image
    {
        get { return _diceIcon == null ? null : _diceIcon; }
    }

    public string Name
    {
        get { return _featuredDice == null ? null : _featuredDice.CommodityName; }
    }

    public string UnlockCondition
    {
        get
        {
            if(_featuredDice == null || _relatedData == null)
            {
                return null;
            }

            string descriptionText = _relatedData.Description;

            // Store-listing dice replace the achievement text with a diamond-purchase label.
            if (_featuredDice is StorefrontVanityDie) // is a store listing die
            {
                descriptionText = LocalizationManager.GetString("PurchaseWithDiamondsLabel", "Purchase with Diamonds!", "Shown on featured dice cell if it can be unlocked with Diamonds");
            }
            
            // Falls back to a generic unlock text when the achievement has no description.
            return descriptionText == null ? LocalizationManager.GetString("DefaultDice", "Unlock new dice!", "Shown on featured dice cell if no unlock data is retrieved") : descriptionText;
        }
    }

    public string EndTimer
    {
        get
        {
            // No timer is shown unless the item has an unlock date and the achievement has an end
            // date.
            if(_featuredDice == null || _featuredDice.UnlockDate == null || _relatedData == null || _relatedData.EndDate == null)
            {
                return null;
            }

            TimeSpan diffTime;

            // Once the end date is reached the cell shows the PlayNow string instead of a
            // countdown.
            if (_relatedData.EndDate != null && ((DateTime)_relatedData.EndDate) <= NetworkService.ApproximateServerTime)
            {
                return LocalizationManager.GetString("PlayNow");
            }

            // Remaining time until the end date; an end two hours after server time gives the
            // friendly text of a two-hour span.
            diffTime = (DateTime)_relatedData.EndDate - NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"),
                                    diffTime.FriendlyText());
        }
    }

    public void ViewDice()
    {
        RaiseTrigger("FeaturedDiceButton");
        RootViewStack rvs = CommonServiceFactory.GetService<RootViewStack>();
        Views views = CommonServiceFactory.GetService<Views>();
        // Nothing happens unless the stack exists and the awards view is registered.
        if(rvs != null && views.AwardsView != null)
        {
            CommonServiceFactory.GetService<AwardsMenuViewModel>().OpenDiceMenu(false);
            rvs.Push(views.AwardsView, false, true);

            // The overlay push is deferred by half a second, so it runs after the awards view has
            // been pushed.
            MojoApplication.StartApplicationCoroutine(DelayForVMPush(0.5f));
        }        
    }

    IEnumerator DelayForVMPush(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Stops if an overlay is already on top, so a second one is not stacked over it.
        if (CommonServiceFactory.GetService<RootViewStack>().Current is VanityOverlayViewModel)
            yield break;

        VanityCollectionViewModel vanityCollectionVM = CommonServiceFactory.GetService<VanityCollectionViewModel>();
        List<VanityItem> displayList = new List<VanityItem>();
        if(vanityCollectionVM != null) // lobby was opened so use VanityCollectionViewModel to get vanity items, otherwise just use current item
        {
            // Collected items come first, then locked ones, and the list is passed to the overlay
            // together with this die.
            displayList.AddRange(vanityCollectionVM.CollectedItems);
            displayList.AddRange(vanityCollectionVM.LockedItems);
        }
        else
        {
            displayList.Add(_featuredDice);
        }

        VanityOverlayData overlayData = new VanityOverlayData(displayList, _featuredDice);
        VanityOverlayViewModel overlayVM = CommonServiceFactory.GetService<VanityOverlayViewModel>();
        overlayVM.SetData(overlayData);
        CommonServiceFactory.GetService<RootViewStack>().Push(overlayVM, true, true);
    }
}
