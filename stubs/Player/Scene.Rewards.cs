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
        // event with its leaderboard and help; the awards menu, assigned on Views and woken once at load, with its
        // sections of award cells and its dice and frame collections (and their detail overlay); the level-up overlay;
        // the lesson overlay with its slides; the help screens of the Dice Masters and the weekly challenge: docked
        // hidden until pushed. Over the game boards, the gameplay popups with the help drop-down that a board's info
        // button opens.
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
            // The dice and frame collections' detail overlay, which the collections wake once when they first load.
            Screen<VanityOverlayViewModel>(false, overlay =>
            {
                Serialize(overlay, "_scrollRect", Child<HorizontalPageSnapScrollRect>(overlay, pages => pages.gameObject.AddComponent<CanvasGroup>()));
                Serialize(overlay, "_startingCell", Child<VanityCollectionCellViewModel>(overlay, null, null, false));
            });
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
            Screen<GameplayPopupsViewModel>(true, popups => Child<HelpDropDownViewModel>(popups, help =>
            {
                Moves<FadeSegue>(help);
                help.gameObject.AddComponent<ActiveTriggerBinding>().bindingTag = "ToggleHelpDropDown";
            }, null, false));
            Screen<WeeklyChallengeHelpScreenViewModel>(false, Moves<FadeSegue>);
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
