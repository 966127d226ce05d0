// Stands in for the Unity player's scenes: the screens of the weekly challenge, gifting game and PvP wagering (jobs
// 52-54).
using System;
using System.Collections.Generic;
using System.Linq;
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
        // The weekly challenge's artwork, blank; its lobby, sliding in, with the challenge's information, a milestone's
        // and the prize reward dialog; its button on the main menu, put there once a challenge is ready. The gifting
        // game's screens and the wagering screens come in a prefab each, which the scene puts in once its feature is
        // rolled out.
        private static void WeeklyScreens()
        {
            WeeklyChallengeImages();
            AsleepUntilShown<WeeklyChallengeLobbyViewModel>(lobby =>
            {
                Moves<SlideSegue>(lobby);
                lobby.Scrollrect = Child<ScrollRect>(lobby);
                Cells<WeeklyChallengeLobbyCellViewModel>(lobby, "WeeklyChallengeLobbyCellsData");
            });
            Screen<WeeklyChallengeInfosViewModel>(false);
            Screen<WeeklyChallengeMilestoneInfosViewModel>(false);
            AsleepUntilShown<WeeklyChallengeProgressRewardViewModel>(reward => { });
            Prefab("WeeklyChallengeButton", typeof(WeeklyChallengeButtonViewModel));
            Child<WeeklyChallengeInstantiateIfFeature>(CommonServiceFactory.GetService<Views>().MainMenu, button =>
            {
                button.featureName = "RecurringChallenges";
                button.FeaturePrefabs.Add(new InstantiateIfFeature.PrefabResource { prefabPath = "WeeklyChallengeButton" });
                Dialogs(button, "_wcPositionDriver");
            });

            FeatureScreens("RecurringChallenges", () =>
            {
                Screen<RecurringChallengeGiftDuplicateViewModel>(false);
                Screen<RecurringChallengeGiftForfeitAlertViewModel>(true);
                Screen<SelectBuddyGiftDuplicateViewModel>(false, select => Cells<SelectGiftDuplicateBuddyCellChallengeViewModel>(select, "SelectBuddyCellChallengeData"));
                Screen<RecurringChallengeGiftingGameChallengeRequestViewModel>(false);
                Screen<RecurringChallengeGiftCompleteViewModel>(false);
                Screen<RecurringChallengeMysteryDiceSequenceViewModel>(false, sequence =>
                {
                    Dialogs(sequence, "_handPrefab");
                    Serialize(sequence, "_dicePrefab", MysteryDice());
                });
            });
            FeatureScreens("PvPWagering", () =>
            {
                Screen<WageringLobbyViewModel>(false, lobby => Cells<TierCardViewModel>(lobby, "Tiers"));
                Screen<SelectBuddyPVPWageringViewModel>(false, select =>
                {
                    Input(select, "SearchTerm");
                    Cells<SelectBuddyPVPWageringCellViewModel>(select, "SelectBuddyCellChallengeData");
                });
                Screen<PVPWageringDialogViewModel>(false);
            });
            // The wagering button on the main menu.
            Prefab("PVPWageringMenuButton", typeof(PVPWageringMenuButtonViewModel));
            Child<InstantiateIfFeature>(CommonServiceFactory.GetService<Views>().MainMenu, button =>
            {
                button.featureName = "PvPWagering";
                button.FeaturePrefabs.Add(new InstantiateIfFeature.PrefabResource { prefabPath = "PVPWageringMenuButton" });
            });
        }

        // The weekly challenge's art, blank: its sprites; the lobby's tiles of mountain, sky and rainbow, with where the
        // caret sits on each, and the rank badges.
        private static void WeeklyChallengeImages()
        {
            Func<int, List<Sprite>> blank = n => Enumerable.Range(0, n).Select(i => Sprite("")).ToList();
            var images = new GameObject("WeeklyChallengeStaticImages");
            images.SetActive(false);
            var component = images.AddComponent<WeeklyChallengeStaticImages>();
            foreach (var field in typeof(WeeklyChallengeStaticImages).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Sprite)))
            {
                field.SetValue(component, Sprite(""));
            }
            Serialize(component, "_weeklyChallengeMountainTiles", blank(3));
            Serialize(component, "_weeklyChallengeMountainTilesCaretPosition", new List<float> { 0.3f, 0.5f, 0.7f });
            Serialize(component, "_weeklyChallengeSkyTiles", blank(2));
            Serialize(component, "_weeklyChallengeRainbowTiles", blank(2));
            Serialize(component, "_weeklyChallengeRainbowTilesCaretPosition", new List<float> { 0.4f, 0.6f });
            Serialize(component, "_weeklyChallengeRanks", blank(4));
            images.SetActive(true);
        }

        // A screen whose LoadSource comes before its view model, as the lobby's and the reward dialog's scenes hold them:
        // the view model sleeps until it is first shown, having been handed its services (OnLoaded) only.
        private static T AsleepUntilShown<T>(Action<T> build) where T : ViewModel
        {
            var root = new GameObject(typeof(T).Name, typeof(RectTransform));
            root.SetActive(false);
            root.transform.SetParent(_canvas.transform, false);
            root.AddComponent<LoadSource>();
            var screen = root.AddComponent<T>();
            build(screen);
            root.SetActive(true);
            return screen;
        }

        // Screens that come in a prefab, which an InstantiateIfFeature on the canvas puts in once the feature is rolled
        // out (after the feature's own singletons, which the screens look up as they wake).
        private static void FeatureScreens(string feature, Action build)
        {
            var canvas = _canvas;
            _canvas = Prefab(feature + "Screens");
            build();
            _canvas = canvas;
            Child<InstantiateIfFeature>(_canvas.transform, screens =>
            {
                screens.featureName = feature;
                screens.FeaturePrefabs.Add(new InstantiateIfFeature.PrefabResource { prefabPath = feature + "Screens" });
            }, feature);
        }

        // The mystery die that the reveal instantiates: a die that the finger spins, with its body, its mesh and the
        // animator of its reveal.
        private static GameObject MysteryDice()
        {
            var dice = Template("MysteryDice", typeof(MysteryDiceSpinner), typeof(Rigidbody), typeof(MeshRenderer), typeof(Animator));
            var spinner = dice.GetComponent<MysteryDiceSpinner>();
            Serialize(spinner, "_affectedRigidbody", dice.GetComponent<Rigidbody>());
            Serialize(spinner, "_affectedMeshRenderer", dice.GetComponent<MeshRenderer>());
            Serialize(spinner, "_affectedAnimator", dice.GetComponent<Animator>());
            return dice;
        }
    }
}
