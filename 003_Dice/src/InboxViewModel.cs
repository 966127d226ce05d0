/*
 * Backs the inbox screen, which lists unclaimed rewards and the count of owned scratchers.
 * OnLoaded registers the instance with CommonServiceFactory and subscribes to ScratchersManager
 * and EventManager, re-raising the titles, counts and lists those changes affect. When a segue
 * finishes while the inbox is visible, the EventManager records that the current unclaimed rewards
 * were seen. Most values are read straight from the two managers on each get.
 */
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Localization;
using RentaFen;
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;

public class InboxViewModel : ViewModel
{
    private EventManager _eventManager;

    /// <summary>
    /// This sets _eventManager, which HasRewards, Rewards and HandleSegueComplete use without a
    /// null check, so it has to run before them.
    /// </summary>
    protected virtual void OnLoaded()
    {
        CommonServiceFactory.Register(this);

        // Any scratcher property change, whatever its name, re-raises all four properties that
        // depend on the scratcher count.
        CommonServiceFactory.GetService<ScratchersManager>().OnPropertyChanged += (propertyName) =>
        {
            RaisePropertyChanged("ScratchersQuantity", ScratchersQuantity);
            RaisePropertyChanged("ScratchersTitle", ScratchersTitle);
            RaisePropertyChanged("HasScratchers", HasScratchers);
            RaisePropertyChanged("HeaderTitle", HeaderTitle);
        };

        //EventManager events subscribe
        _eventManager = CommonServiceFactory.GetService<EventManager>();
        _eventManager.OnPropertyChanged += (propertyName) =>
        {
            if (propertyName == "Rewards")
            {
                RaisePropertyChanged("Rewards", Rewards);
                RaisePropertyChanged("HasRewards", HasRewards);
                RaisePropertyChanged("HeaderTitle", HeaderTitle);
            }
        };
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();

        //update viewed
        if(IsVisible)
        {
            _eventManager.UpdateLastSeenUnclaimedRewards();
        }
    }

    public string HeaderTitle
    {
        get
        {
            // base title
            string str = LocalizationManager.GetString("InboxHeaderTitle", "Inbox", "Title for header in Inbox screen");

            //rewards
            if (HasRewards && _eventManager != null)
            {
                // For example, with 3 unclaimed lobby rewards the title reads "Inbox (3)".
                str = string.Format("{0} ({1})", str, _eventManager.UnclaimedTournamentLobbyRewardCount);
            }

            return str;
        }
    }

    public string ScratchersTitle
    {
        get
        {
            string wordScratchers = LocalizationManager.GetString("Scratchers", "Scratchers", "Consise label for an area dealing with Scratchers");
            // For example, with 2 scratchers owned this gives "Scratchers (2)".
            return wordScratchers + " (" + ScratchersQuantity + ")";
        }
    }

    public int ScratchersQuantity
    {
        get
        {
            return CommonServiceFactory.GetService<ScratchersManager>().NumScratchersOwned;
        }
    }

    public virtual bool HasRewards
    {
        get
        {
            return _eventManager.HasUnclaimedRewards;
        }
    }

    public bool HasScratchers
    {
        get
        {
            return CommonServiceFactory.GetService<ScratchersManager>().NumScratchersOwned >0;
        }
    }

    public IEnumerable<RewardInboxEntryModel> Rewards
    {
        get
        {
            return _eventManager.UnclaimedRewards;
        }
    }

    public void ShowScratcher()
    {
        // Records the analytics click before the scratcher is presented.
        DomainEvents.Raise(new UXV5AnalyticsEvent { ScreenType = "inbox_rewards", ModuleName = "items", CardType = "scratchers", CardPosition = 0, ActionButton = "open", ActionType = "click" });
        CommonServiceFactory.GetService<ScratchersManager>().PresentScratcher();
    }
}
