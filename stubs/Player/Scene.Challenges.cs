// Stands in for the Unity player's scenes: the screens of Dice Duels, Dice Masters and Lucky Dice.
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Themes;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        private static void ChallengesScreens()
        {
            DiceDuelsScreens();
            DiceMastersScreens();
            LuckyDiceScreens();
        }

        // Dice Duels: the menu, a scene loaded by name, with its header and the tab that MenuState shows (the
        // leaderboard hub, the main tab with the recent duels, the prizes); the dialog that confirms a duel, which
        // registers itself as it loads, and the rank-up dialog, which also starts before it is shown; the duel's
        // details and the ranked leaderboard, scenes loaded by name; the ranked game's result over the gameboard, which
        // hides itself until a ranked game ends. The events lobby holds the ranked cell while a season is on, and the
        // PvP gameboard the Dice Duels promo while the game waits on the opponent and a free duel is due.
        private static void DiceDuelsScreens()
        {
            SceneOf<DiceDuelsMenuViewModel>(menu =>
            {
                Child<SubMenuHeaderViewModel>(menu);
                DuelsTab<DiceDuelsLeaderboardTabViewModel>(menu, DiceDuelsMenuViewModel.DiceDuelsMenuState.Leaderboard);
                DuelsTab<DiceDuelsMainTabViewModel>(menu, DiceDuelsMenuViewModel.DiceDuelsMenuState.Main, main => Cells<RecentGameCellViewModel>(main, "RankedGames"));
                DuelsTab<DiceDuelsRewardsViewModel>(menu, DiceDuelsMenuViewModel.DiceDuelsMenuState.Prizes);
            });
            Screen<ConfirmDiceDuelDialogViewModel>(false);
            Prewarmed<DiceDuelsRankUpViewModel>();
            SceneOf<DiceDuelDetailsViewModel>();
            SceneOf<RankedPlayLeaderboardViewModel>(leaderboard => Child<SubMenuHeaderViewModel>(leaderboard));
            Screen<RankedGameConsequenceViewModel>(true);
            Into<EventsRewardsViewmodel>(lobby => Child<RankedCellViewModel>(ShownWhile(lobby, "HasActiveSeason")));
            Into<PVPGameboardSingleScreenViewModel>(board => Child<EndOFTurnDiceDuelsViewModel>(ShownWhile(ShownWhile(board, "ShowPromos"), "ShowDiceDuelsPromo")));
        }

        // A tab of the Dice Duels menu, shown while the menu's MenuState is its own.
        private static void DuelsTab<T>(DiceDuelsMenuViewModel menu, DiceDuelsMenuViewModel.DiceDuelsMenuState state, Action<T> build = null) where T : ViewModel
        {
            Child<T>(menu, tab =>
            {
                var shown = tab.gameObject.AddComponent<IntEqualActiveBinding>();
                shown.propertyName = "MenuState";
                Serialize(shown, "_targetInt", (int)state);
                if (build != null)
                {
                    build(tab);
                }
            });
        }

        // A part of a view, active while the view's property is true.
        private static Component ShownWhile(Component view, string property)
        {
            var part = new GameObject(property, typeof(RectTransform));
            part.SetActive(false);
            part.transform.SetParent(view.transform, false);
            part.AddComponent<ActiveBinding>().propertyName = property;
            part.SetActive(true);
            return part.transform;
        }

        // What the scene holds on a screen that another area's file builds: added to the screen when it is built, at
        // once if it already is, else as its scene loads by name or, for a screen of the main scene, once that has
        // loaded.
        private static void Into<T>(Action<T> add) where T : ViewModel
        {
            Action addToAll = () => Array.ForEach(_canvas.GetComponentsInChildren<T>(true), add);
            Action scene;
            if (_canvas.GetComponentsInChildren<T>(true).Length > 0)
            {
                addToAll();
            }
            else if (SceneManager.Scenes.TryGetValue(typeof(T).Name, out scene))
            {
                SceneManager.Scenes[typeof(T).Name] = () =>
                {
                    scene();
                    addToAll();
                };
            }
            else
            {
                SceneLoader.OnMainScenesLoaded += addToAll;
            }
        }

        // Dice Masters: the lobby of towers and defeated masters; the tower (assigned on Views when it loads) with its
        // tiers and masters; the pre- and post-game screen and the expired-tower prompt, which register themselves as
        // services; and the tower game's board, a scene loaded by name.
        private static void DiceMastersScreens()
        {
            Screen<EventsDMSViewmodel>(false, lobby =>
            {
                Cells<DMSCellViewModel>(lobby, "ActiveDMS");
                Cells<DMSRewardCellViewModel>(lobby, "DefeatedMasters");
            });
            Screen<DMSTowerViewModel>(false, tower =>
            {
                Serialize(tower, "_isStandardView", true);
                var tier = Cells<DMSTierViewModel>(tower, "Tiers");
                Cells<DMSMasterCellViewModel>(tier.GetComponent<DMSTierViewModel>(), "Masters");
            });
            Screen<DMSPrePostViewModel>(false, prePost =>
            {
                // The chest sprites by streak chest rank, as the screen's animator shows them; the fresh start's clip
                // ends by restarting the game.
                prePost.animator = prePost.gameObject.AddComponent<Animator>();
                prePost.emoticons = new Sprite[0];
                prePost.chests = prePost.chestLidSprites = prePost.chestBottomSprites = new Sprite[3];
                Child<ClipEnd>(prePost, clip =>
                {
                    clip.bindingTag = "FreshStart";
                    clip.message = "OnFreshStartViewFinished";
                });
            });
            Screen<TowerExpiredPromptViewModel>(false);
            SceneOf<DMSGameBoardSingleScreenViewModel>(board =>
            {
                PvEBoard(board);
                Dialogs(board, "_freshStartNux");
            });
        }

        // Lucky Dice: the dialog that confirms a challenge (with its retry fee), and the challenge's board, a scene
        // loaded by name.
        private static void LuckyDiceScreens()
        {
            Screen<LuckyDiceConfirmDialogViewModel>(false);
            SceneOf<LuckyDiceGameBoardSingleScreenViewModel>(PvEBoard);
        }

        // A board for a game against the server, sliding in: the thirteen category cells, and the dice skins that the board waits
        // for before it shows the dice.
        private static void PvEBoard(BasePvEGameBoardViewModel board)
        {
            board.gameObject.AddComponent<SlideSegue>();
            Serialize(board, "_dieSkin", new DieSkinHolder());
            var names = new[] { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeOfAKind", "FourOfAKind", "FullHouse", "SmallStraight", "LargeStraight", "FiveOfAKind", "Chance" };
            for (var category = 0; category < names.Length; category++)
            {
                var rollCategory = (RollCategory)category;
                Child<GameBoardCellViewModel>(board, cell => Serialize(cell, "_rollCategory", rollCategory), names[category]);
            }
        }

        // The end of an animation clip that the scene plays on a view's trigger: the clip's event calls the view's method
        // when it ends.
        private class ClipEnd : TriggerBinding
        {
            public string message;

            protected override void OnTriggerRaised(object data)
            {
                SendMessageUpwards(message, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
