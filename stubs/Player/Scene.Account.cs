// Stands in for the Unity player's scenes: the screens of account, session and settings (jobs 1-13).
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
        // The landing screen, shown; the login screen with its dialogs and the new-user overlay, docked; Settings, loaded
        // by name.
        private static void AccountScreens()
        {
            Screen<TutorialViewModel>(true);
            Screen<LoginViewModel>(false, "_usernameViewModel", "_emailSignInViewModel", "_overlayBackgroundViewModel");
            Screen<NewUserExperienceOverlayViewModel>(false, "_upperShade", "_lowerShade", "_totalShadeArea");
            SceneOf<SettingsViewModel>(settings => Child<SubMenuHeaderViewModel>(settings));
            Child<HighlighterViewModel>(_canvas.transform, highlighter =>
                Serialize(highlighter, "_panels", Enumerable.Range(0, 8).Select(i => Child<Image>(highlighter, "Shade " + i).rectTransform).ToArray()));
            SceneOf<TutorialGameboardSingleScreenViewModel>(TutorialBoard, TutorialBoardDialogs);
            SceneOf<TutorialGameboardViewModel>(TutorialBoard, TutorialBoardDialogs);
            DevStaticImages();
        }

        // TEMPORARY until the lobby's StaticImages lands.
        private static void DevStaticImages()
        {
            var images = new GameObject("StaticImages").AddComponent<StaticImages>();
            Func<Sprite> blank = () => UnityEngine.Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), Vector2.zero, 100, 0, SpriteMeshType.FullRect, Vector4.zero);
            Serialize(images, "_defaultDiceSkinSprite", Enumerable.Range(0, 12).Select(i => blank()).ToArray());
            Serialize(images, "_gameboardsCellIcons", Enumerable.Range(0, 13).Select(i => blank()).ToArray());
            Serialize(images, "_defaultProfilePictureSprite", Enumerable.Range(0, 12).Select(i => blank()).ToArray());
            Serialize(images, "_defaultVanityFrameSprite", blank());
        }

        private static readonly string[] TutorialBoardDialogs = { "_freshStartNux", "_upperShade", "_lowerShade", "_totalShadeArea", "_tutorialPopup" };

        // The tutorial's gameboard: a cell for each category in their order, the device player's dice and the
        // opponent's, and the tutorial's end-of-game screen over it.
        private static void TutorialBoard(TutorialGameboardViewModel board)
        {
            Serialize(board, "_dieSkin", new DieSkinHolder());
            var names = new[] { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeOfAKind", "FourOfAKind", "FullHouse", "SmallStraight", "LargeStraight", "FiveOfAKind", "Chance" };
            foreach (RollCategory category in Enumerable.Range(0, 13))
            {
                Child<GameBoardCellViewModel>(board, cell =>
                {
                    Serialize(cell, "_rollCategory", category);
                    Serialize(cell, "_inputScoreTargetTransform", new GameObject("ScoreTarget", typeof(RectTransform)).transform);
                }, names[(int)category]);
            }
            Child<PlayerRollsViewModel>(board, dice =>
            {
                Serialize(dice, "_isDevicePlayer", true);
                Serialize(dice, "_isTutorial", true);
            }, "PlayerDice");
            Child<PlayerRollsViewModel>(board, dice => Serialize(dice, "_isTutorial", true), "OpponentDice");
            Child<PVPGameConsequenceViewModel>(board, end => Serialize(end, "_isTutorialConsequence", true), "TutorialGameOver");
        }
    }
}
