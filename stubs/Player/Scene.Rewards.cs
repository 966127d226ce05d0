// Stands in for the Unity player's scenes: the screens of the reward inbox, events, community events, goals, help and onboarding.
using System;
using System.Collections.Generic;
using Dice.Client;
using RentaFen;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The theme colour that daily award cells read; the inbox; the events lobby with its marquees, events, community
        // events, rewards and daily awards; the event details; the community event with its leaderboard and help; the
        // level-up overlay; the lesson overlay with its slides; the help screens of the Dice Masters and the weekly
        // challenge: docked hidden until pushed. Over the game boards, the gameplay popups with the help drop-down that a
        // board's info button opens. The awards menu is built with the store's screens; its award sections are below.
        private static void RewardsScreens()
        {
            var colors = ((ActiveColorDatabase)Resources.Assets["ActiveColorDatabase"]).ColorDatabase;
            colors.RecreateDictionary();
            if (!colors.EntryExists("WBThemeColorXpQuantity"))
            {
                colors.AddEntry(new ColorDatabaseEntry { entryKey = "WBThemeColorXpQuantity", colorValue = new Color(0.13f, 0.55f, 0.85f) });
            }
            Screen<InboxViewModel>(false, inbox =>
            {
                Moves<SlideSegue>(inbox);
                Child<SubMenuHeaderViewModel>(inbox);
                Moves<FadeSegue>(Cells<RewardCellViewModel>(inbox, "Rewards").GetComponent<RewardCellViewModel>());
            });
            Screen<EventsRewardsViewmodel>(false, lobby =>
            {
                Moves<SlideSegue>(lobby);
                Child<SubMenuHeaderViewModel>(lobby);
                EventsLobby(lobby);
            });
            Screen<DiceEventDetailsViewModel>(false, Moves<SlideSegue>);
            Screen<CommunityEventViewModel>(false, Moves<SlideSegue>);
            Screen<CommunityEventLeaderboardViewModel>(false, board =>
            {
                Moves<SlideSegue>(board);
                Child<SubMenuHeaderViewModel>(board);
                Cells<CommunityEventLeaderboardCellViewModel>(board, "GlobalEntries");
                Cells<CommunityEventLeaderboardCellViewModel>(board, "NearbyEntries");
                Cells<CommunityEventLeaderboardCellViewModel>(board, "BuddiesEntries");
            });
            Screen<CommunityEventHelpScreenViewModel>(false, Moves<FadeSegue>);
            Screen<LevelUpOverlayViewModel>(false, Moves<FadeSegue>);
            Screen<FtueMenuViewModel>(false, ftue =>
            {
                Moves<FadeSegue>(ftue);
                Cells<FtueSlideViewModel>(ftue, "FtueSlides");
            });
            Screen<DMSHelpScreenViewModel>(false, Moves<FadeSegue>);
            Screen<GameplayPopupsViewModel>(true, popups => Child<HelpDropDownViewModel>(popups, help =>
            {
                Moves<FadeSegue>(help);
                help.gameObject.AddComponent<ActiveTriggerBinding>().bindingTag = "ToggleHelpDropDown";
            }, null, false));
            Screen<WeeklyChallengeHelpScreenViewModel>(false, Moves<FadeSegue>);
        }

        // The events lobby's lists: its marquees, events, community events, rewards and daily awards.
        private static void EventsLobby(EventsRewardsViewmodel lobby)
        {
            Cells<MarqueeViewModel>(lobby, "Marquees");
            Cells<CommunityEventCellViewModel>(lobby, "CommunityEvent");
            Cells<EventCellViewModel>(lobby, "ActiveEvents");
            Moves<FadeSegue>(Cells<RewardCellViewModel>(lobby, "Rewards").GetComponent<RewardCellViewModel>());
            Cells<DailyAwardCellViewModel>(lobby, "DailyAchievement");
        }

        // The awards menu's sections (its achievement groups), each with its award cells; a cell's claim plays its
        // explode clip, whose end hands on to the cell, and flies the reward to the header's avatar.
        private static void AwardSections(AwardsMenuViewModel awards)
        {
            var section = Cells<AwardsSectionViewModel>(awards, "SortedAchievementGroups");
            var cell = Cells<AwardsCellViewModel>(section.GetComponent<AwardsSectionViewModel>(), "GroupAchievements").GetComponent<AwardsCellViewModel>();
            Child<ClipEnd>(cell, clip =>
            {
                clip.bindingTag = "ClaimAchievementExplode";
                clip.message = "FinishedExplode";
            });
            Child<FlyToTarget>(cell);
        }

        // How a screen comes and goes: the segue on it.
        private static void Moves<TSegue>(ViewModel screen) where TSegue : Segue
        {
            screen.gameObject.AddComponent<TSegue>();
        }

        // The goals page of the application root: its onboarding dialog (which shows its text when its ShowDialog is
        // set), the daily goals module with its goal cards and its info and completion dialogs.
        private static void GoalsPage(ApplicationRootContentViewModel page)
        {
            Child<GoalsViewModel>(page, goals =>
            {
                Serialize(goals, "_isMainView", true);
                Serialize(goals, "_onboardingGoalsView", Child<OnboardingDialogViewModel>(goals));
                Child<DailyGoalsModuleViewModel>(goals, module =>
                {
                    Cells<DailyGoalCellViewModel>(module, "DailyGoalsList");
                    module._goalsContainer = module.transform.Find("DailyGoalsList").gameObject;
                });
                Child<DailyGoalsDialogViewModel>(goals);
            });
        }
    }
}
