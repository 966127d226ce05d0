// Stands in for the Unity player's scenes: the screens of Dice Duels, Dice Masters and Lucky Dice (jobs 46-51).
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Themes;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        private static void ChallengesScreens()
        {
            DiceMastersScreens();
            LuckyDiceScreens();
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
