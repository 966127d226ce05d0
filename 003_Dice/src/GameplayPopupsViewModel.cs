/*
 * Plays gameplay popups by raising named triggers from domain events and command handlers. It also
 * shows an alert about a rewarded Triple Replay while the TripleReplayRewardShown preference is
 * absent. Start wires TripleReplayUsedEvent, FiveOfAKindEvent and GameplayHelpEvent to the private
 * show methods, and OnLoaded registers the instance as a service.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using System.Linq;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class GameplayPopupsViewModel : ViewModel
{
    private void OnLoaded()
    {
        CommonServiceFactory.Register<GameplayPopupsViewModel>(this);
    }

    protected override void Start()
    {
        base.Start();
        // Registers the methods marked with CommandHandler, so showtriplereplay and showyahtzee
        // can run without real gameplay.
        CommandHandlers.RegisterCommandHandlers(this);
        DomainEvents.RegisterDomainEventHandler<TripleReplayUsedEvent>(evt => { ShowTripleReplay(); });
        DomainEvents.RegisterDomainEventHandler<FiveOfAKindEvent>(evt => { ShowYahtzee(evt.IsFirstFiveOfAKind); });
        DomainEvents.RegisterDomainEventHandler<GameplayHelpEvent>(evt => { ShowHelp(); });
    }

    public void OnTripleReplayAnimationEnded()
    {
        // Nothing is shown once the TripleReplayRewardShown preference exists.
        if (!PlayerPrefs.HasKey("TripleReplayRewardShown"))
        {
            EventManager eventsManager = CommonServiceFactory.GetService<EventManager>();
            // Rewards are refreshed first. The inbox is searched only in the callback, after the
            // update completes.
            eventsManager.UpdateRewards(delegate
            {
                if (eventsManager.UnclaimedRewards != null)
                {
                    // The first unclaimed TripleReplay entry, or null when there is none;
                    // ShowTripleReplayPopup handles the null case.
                    RewardInboxEntryModel reward = eventsManager.UnclaimedRewards.FirstOrDefault(x => x.ItemType == RewardInboxItemType.TripleReplay);
                    ShowTripleReplayPopup(reward);
                }
            });
        }
    }

    [CommandHandler(Name = "showtriplereplay", Description = "Show the triple replay animation. Does NOT actually use a triple replay, just for display.")]
    private void ShowTripleReplay()
    {
        RaiseTrigger("TripleReplay");
    }

    [CommandHandler(Name = "showyahtzee",
        Description = "Show the Five of a Kind screen and animation. Does NOT require you to roll a yahtzee, this is just to test the display")]
    private void ShowYahtzee(bool isFirst)
    {
        RaiseTrigger("RolledYahtzee");
        // Unity's integer Random.Range excludes its upper bound, so index is 1 or 2 and the last
        // trigger is RolledYahtzee1 or RolledYahtzee2.
        var index = UnityEngine.Random.Range(1, 3);
        RaiseTrigger(isFirst ? "RolledFirstYahtzee" : "RolledMultipleYahtzee");
        RaiseTrigger($"RolledYahtzee{index}");
    }

    private void ShowHelp()
    {
        RaiseTrigger("ToggleHelpDropDown");
    }

    private void ShowTripleReplayPopup(RewardInboxEntryModel reward)
    {
        // Needs at least one reward, and only the first reward's quantity and commodity sprite go
        // into the message. Through {0:n0}, a quantity of 1500 prints as "1,500".
        if (reward != null && reward.Rewards != null && reward.Rewards.Count > 0)
        {
            DomainEvents.Raise(new AlertEvent
            {
                Title = LocalizationManager.GetString("TripleReplayRewardTitle", "Triple Replay", "The title of the triple replay reward popup"),
                Message = string.Format(LocalizationManager.GetString("TripleReplayRewardHeader", "Wow that was powerful. You have {0:n0}{1} to use more Triple Replays in your Event Rewards!", "Shown on the popup when a player uses a rewarded triple replay (such as the first one usually)"), reward.Rewards[0].Quantity, CommodityStringHelper.GetSprite(reward.Rewards[0].CommodityKey)),
                IsConfirm = false
            });
        }
        else
        {
            Debug.Log("No triple replay reward available");
        }
    }
}
