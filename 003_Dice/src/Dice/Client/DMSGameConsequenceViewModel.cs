/*
 * Backs the overlay shown after a Dice Master game ends. It reads the tower, the game and the
 * starting master indices from the parent view model. It builds the reward, header, save-progress
 * and countdown strings, and a coroutine re-raises the countdown every second. Three action
 * methods send save, reset and rewind requests to TowersManager and toggle IsMakingRequest around
 * each one. A successful reset sets a flag, so the view is popped from RootViewStack once its hide
 * transition completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;
using TorneVik.Client.Services;
using Dice.Client.Modules.Localization;

namespace Dice.Client
{
    public class DMSGameConsequenceViewModel : GameConsequenceViewModel
    {
        protected override void OnEnable()
        {
            // Fetched before base.OnEnable, so _game is already set while the base code runs and
            // when the scratcher toast check below reads it.
            _game = GetParentViewModelValue<Dice.Client.Modules.Game.Game>("Game");
            base.OnEnable();

            // Keeps the handle in _timedValuesRoutine, so each enable restarts the one-second
            // LowerText ticker.
            this.StartOrRestartCoroutine(ref _timedValuesRoutine, UpdateTimedValues());

            // The toast is queued only when a game is available and the computed scratcher reward
            // is positive.
            if ((_game != null) && (ScratchersRewardAmount > 0))
            {
                CommonServiceFactory.GetService<ToasterManager>().Enqueue(new ScratcherToast(ScratchersRewardAmount));
            }
        }

        private bool _isMakingRequest = false;
        private Coroutine _timedValuesRoutine;
        /// <summary>
        /// Set by a successful ResetDmsGame and used up once in HandleSegueComplete.
        /// </summary>
        private bool _popAfterSegue = false;

        /// <summary>
        /// Looked up from the parent on every access, never cached, so each getter sees the
        /// parent's current tower.
        /// </summary>
        private TowerInfoModel Tower
        {
            get
            {
                return GetParentViewModelValue<TowerInfoModel>("GameboardTower");
            }
        }

        public string FreshStartActionText
        {
            get
            {
                var tower = Tower;
                // The free label is chosen when there is no option, the cost is zero, or the cost
                // key is empty. For example, cost 50 with an empty key still shows the free text.
                var needsFree = tower.Status.ResurrectionOption == null || tower.Status.ResurrectionOption.Cost == 0 || string.IsNullOrEmpty(tower.Status.ResurrectionOption.CostKey);

                if (needsFree == true)
                {
                    return LocalizationManager.GetString("DMSFreshStartActionTextFree",
                        "Save Progress for Free",
                        "Shown as the label on a button to save progress after losing a DMS game, when there is no cost to save");
                }

                // {0:n0} adds group separators and no decimals, so a cost of 1500 shows as "1,500"
                // under an en-US culture.
                return string.Format(
                    LocalizationManager.GetString("DMSFreshStartActionTextForCost",
                        "Save Progress {0:n0} {1}",
                        "Shown as the label on a button to save progress after losing a DMS game, including the cost required to save"),
                    tower.Status.ResurrectionOption.Cost,
                    CommodityStringHelper.GetColoredSprite(tower.Status.ResurrectionOption.CostKey, Color.white));
            }
        }

        public string RewardText
        {
            get
            {
                var rewardText = string.Empty;

                var tower = Tower;
                if ((tower != null) &&
                    (tower.Tower != null) &&
                    (tower.Tower.Tiers != null))
                {
                    // Both indices fall back to 0 when the parent does not supply them, which
                    // selects the first master of the first tier.
                    var masterTierIndex = GetParentViewModelValue<int>("CurrentGameInitialMasterTierIndex", 0);
                    var masterIndex = GetParentViewModelValue<int>("CurrentGameInitialMasterIndex", 0);
                    var rewards = tower.Tower.Tiers[masterTierIndex].MasterChallenges[masterIndex].Rewards;

                    if (rewards != null)
                    {
                        for (int i = 0; i < rewards.Length; ++i)
                        {
                            // Rewards are joined with " + ", so two rewards read like "100 <icon>
                            // + 2 <icon>".
                            if (rewardText.Length > 0)
                            {
                                rewardText += " + ";
                            }

                            rewardText += string.Format("{0:n0} {1}", rewards[i].Quantity, CommodityStringHelper.GetColoredSprite(rewards[i].CommodityKey, Color.white));
                        }
                    }
                }

                return rewardText;
            }
        }

        public int ScratchersRewardAmount
        {
            get
            {
                // Calls straight into _game, so this must only be read once _game is set, as the
                // check in OnEnable ensures.
                return _game.ComputeScratchersRewardAmount();
            }
        }

        public string WonText
        {
            get
            {
                // The header variant follows RewardText: an empty reward string selects the
                // no-prize text.
                return string.IsNullOrEmpty(RewardText)
                    ? LocalizationManager.GetString("DMSWonHeaderTextNoReward", "You advanced to the next\nDice Master", "Shown on the overlay when a player has won a game against a Dice Master and there are no prizes available.")
                    : LocalizationManager.GetString("DMSWonHeaderTextForReward", "You advanced to the next\nDice Master and won:", "Shown on the overlay when a player has won a game against a Dice Master and there are prizes to be awarded.");
            }
        }

        public string LowerText
        {
            get
            {
                TowerInfoModel tower = Tower;

                // Without an entry end time the overlay shows nothing, even if a start time is
                // set.
                if (tower == null || !tower.Status.EntryEndTime.HasValue)
                {
                    return string.Empty;
                }

                // When the next entry opens in the future, the wording depends on the wait. For
                // example, 30 hours away fails the 24-hour test, passes the 48-hour test, and
                // shows the "tomorrow" text.
                if (tower.Status.EntryStartTime.HasValue && tower.Status.EntryStartTime.Value.IsFuture())
                {
                    var timeUntilNextGame = tower.Status.EntryStartTime.Value - NetworkService.ApproximateServerTime;
                    if (timeUntilNextGame.TotalSeconds < 0)
                    {
                        return string.Empty;
                    }
                    if (timeUntilNextGame.TotalHours < 24)
                    {
                        return string.Format(LocalizationManager.GetString("DmsComeBackToday",
                            "Come back at {0:t} to face your next challenge!",
                            "Shown after a DMS game has been completed to show when the next match can begin when the time is within the next day"),
                            tower.Status.EntryStartTime.Value.ToLocalTime());
                    }
                    if (timeUntilNextGame.TotalHours < 48)
                    {
                        return string.Format(LocalizationManager.GetString("DmsComeBackTomorrow",
                            "Come back tomorrow at {0:t} to face your next challenge!",
                            "Shown after a DMS game has been completed to show when the next match can begin when the time is tomorrow"),
                            tower.Status.EntryStartTime.Value.ToLocalTime());
                    }

                    return string.Format(LocalizationManager.GetString("DmsComeBack",
                        "Come back at {0:f} to face your next challenge!",
                        "Shown after a DMS game has been completed to show when the next match can begin when the time is after tomorrow"),
                        tower.Status.EntryStartTime.Value.ToLocalTime());
                }
                // When no future start applies, this counts down to the entry end and goes blank
                // once that time has passed.
                if (tower.Status.EntryEndTime.HasValue)
                {
                    var timeRemaining = tower.Status.EntryEndTime.Value - NetworkService.ApproximateServerTime;
                    if (timeRemaining.TotalSeconds < 0)
                    {
                        return string.Empty;
                    }
                    return string.Format(LocalizationManager.GetString("DmsTimespanChallengeEnds",
                        "{0} until the challenge ends!",
                        "Shown after the time remaining in a DMS challenge on the end game overlay"),
                        timeRemaining.FriendlyText());
                }

                return string.Empty;
            }
        }

        IEnumerator UpdateTimedValues()
        {
            while (true)
            {
                // The one-second wait keeps the countdown current while the overlay stays open.
                yield return new WaitForSeconds(1f);
                RaisePropertyChanged("LowerText", LowerText);
            }
        }

        public bool IsMakingRequest
        {
            get
            {
                return _isMakingRequest;
            }
            set
            {
                _isMakingRequest = value;
                RaisePropertyChanged("IsMakingRequest", IsMakingRequest);
            }
        }

        public bool CanResurrect
        {
            get
            {
                var tower = Tower;
                if (tower == null)
                {
                    return false;
                }

                return tower.Status.ResurrectionOption != null;
            }
        }

        /// <summary>
        /// Requests a paid resurrection. On success it hides the overlay and then updates the tower
        /// view model, but only if that view model still shows a tower with the same id.
        /// </summary>
        public void RequestDmsFreshStart()
        {
            var tower = Tower;
            IsMakingRequest = true;
            CommonServiceFactory.GetService<TowersManager>().RequestResurrectDMSGame(tower, TowersManager.ResurrectionCostType.Paid, success =>
            {
                IsMakingRequest = false;
                if (success == true)
                {
                    TransitionOut(false);
                    var towerVM = CommonServiceFactory.GetService<DMSTowerViewModel>();
                    if (towerVM.Tower != null && // can be null if the game already ended
                        towerVM.Tower.Tower.Id == tower.Tower.Id)
                    {
                        if (towerVM.Tower != tower)
                        {
                            // this updates internal state
                            CommonServiceFactory.GetService<DMSTowerViewModel>().Tower = tower;
                        }
                        else
                        {
                            // make sure we rewire & reload whatever the tower is now pointing to
                            CommonServiceFactory.GetService<DMSTowerViewModel>().Refresh();
                        }
                    }
                }
            });
        }

        public void ResetDmsGame()
        {
            var tower = Tower;
            IsMakingRequest = true;
            CommonServiceFactory.GetService<TowersManager>().RequestResetDMSGame(tower, false, (success) =>
            {
                IsMakingRequest = false;
                if (success == true)
                {
                    // Set before TransitionOut, so HandleSegueComplete pops the view once the hide
                    // finishes.
                    _popAfterSegue = true;
                    TransitionOut(false); // really this is "Hide"
                }
            });
        }

        public void RequestRewindDMSGame()
        {
            // Does nothing while another request is pending.
            if (IsMakingRequest == false)
            {
                var tower = Tower;
                IsMakingRequest = true;
                CommonServiceFactory.GetService<TowersManager>().RequestRewindDMSGame(tower, CommonServiceFactory.GetService<DMSGameBoardViewModel>().DMSGameModel, (success, game) =>
                {
                    // The callback only clears the busy flag; its success value and returned game
                    // are not used here.
                    IsMakingRequest = false;
                });
            }
        }

        public override void HandleSegueComplete()
        {
            base.HandleSegueComplete();

            // Pops once and clears the flag, so later segues do not pop the stack again.
            if (_popAfterSegue == true)
            {
                _popAfterSegue = false;
                CommonServiceFactory.GetService<RootViewStack>().Pop(null);
            }
        }
    }
}
