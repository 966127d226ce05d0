// Stands in for the Unity player's scenes: the screens of the reward inbox, events, community events, goals, help and onboarding (jobs 55-57, 63-65).
using System;
using System.Collections.Generic;
using System.Reflection;
using Dice.Client;
using RentaFen;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The art that screens and cells look up (StaticImages, with a blank sprite in each slot); the inbox; the events
        // lobby with its marquees, events, community events, rewards and daily awards; the event details; the community
        // event with its leaderboard and help; the awards menu with its sections of award cells and its dice and frame
        // collections, assigned on Views; the level-up overlay; the lesson overlay with its slides; the help screens of
        // the Dice Masters and the weekly challenge. All docked hidden until pushed.
        private static void RewardsScreens()
        {
            // The application object, which the screens' first waking uses.
            _ = MojoApplication.Instance;
            var art = new GameObject("StaticImages", typeof(RectTransform)).AddComponent<StaticImages>();
            art.transform.SetParent(_canvas.transform, false);
            Blank(art);
            // The theme colour that the daily award cells read.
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
                Cells<MarqueeViewModel>(lobby, "Marquees");
                Cells<CommunityEventCellViewModel>(lobby, "CommunityEvent");
                Cells<EventCellViewModel>(lobby, "ActiveEvents");
                Moves<FadeSegue>(Cells<RewardCellViewModel>(lobby, "Rewards").GetComponent<RewardCellViewModel>());
                Cells<DailyAwardCellViewModel>(lobby, "DailyAchievement");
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
            CommonServiceFactory.GetService<Views>().AwardsView = Prewarmed<AwardsMenuViewModel>(awards =>
            {
                Moves<SlideSegue>(awards);
                Child<SubMenuHeaderViewModel>(awards);
                Child<VanityCollectionViewModel>(awards);
                Child<VanityFrameCollectionViewModel>(awards);
                var section = Cells<AwardsSectionViewModel>(awards, "SortedAchievementGroups");
                Cells<AwardsCellViewModel>(section.GetComponent<AwardsSectionViewModel>(), "GroupAchievements");
            });
            Screen<LevelUpOverlayViewModel>(false, Moves<FadeSegue>);
            Screen<FtueMenuViewModel>(false, ftue =>
            {
                Moves<FadeSegue>(ftue);
                Cells<FtueSlideViewModel>(ftue, "FtueSlides");
            });
            Screen<DMSHelpScreenViewModel>(false, Moves<FadeSegue>);
            Screen<WeeklyChallengeHelpScreenViewModel>(false, Moves<FadeSegue>);
        }

        // How a screen comes and goes: the segue on it.
        private static void Moves<TSegue>(ViewModel screen) where TSegue : Segue
        {
            screen.gameObject.AddComponent<TSegue>();
        }

        // The goals page of the application root: the daily goals module with its goal cards and its info and completion
        // dialogs.
        private static void GoalsPage(ApplicationRootContentViewModel page)
        {
            Child<GoalsViewModel>(page, goals =>
            {
                Serialize(goals, "_isMainView", true);
                Dialogs(goals, "_onboardingGoalsView");
                Child<DailyGoalsModuleViewModel>(goals, module =>
                {
                    Cells<DailyGoalCellViewModel>(module, "DailyGoalsList");
                    module._goalsContainer = module.transform.Find("DailyGoalsList").gameObject;
                });
                Child<DailyGoalsDialogViewModel>(goals);
            });
        }

        // Each sprite the art's component holds, blank.
        private static void Blank(StaticImages art)
        {
            foreach (var field in typeof(StaticImages).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (field.FieldType == typeof(Sprite))
                {
                    field.SetValue(art, BlankSprite());
                }
                else if (field.FieldType == typeof(Sprite[]) && field.GetValue(art) != null)
                {
                    var sprites = (Sprite[])field.GetValue(art);
                    for (var i = 0; i < sprites.Length; i++)
                    {
                        sprites[i] = BlankSprite();
                    }
                }
            }
        }

        private static Sprite BlankSprite()
        {
            return Sprite.Create(null, new Rect(), Vector2.zero, 100, 0, SpriteMeshType.FullRect, Vector4.zero);
        }
    }
}
