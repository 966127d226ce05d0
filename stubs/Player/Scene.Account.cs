// Stands in for the Unity player's scenes: the screens of account, session and settings.
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The landing screen, shown; the new-user overlay and the Facebook photo picker, docked; the heartbeat sent on
        // waking; the highlighter over the tutorial's board. Loaded by name: the login screen with its dialogs (the
        // username and the e-mail sign-in dialogs hold their input fields), Settings with its input fields, and the
        // tutorial's board (single-screen, and classic).
        private static void AccountScreens()
        {
            Screen<TutorialViewModel>(true);
            SceneOf<LoginViewModel>(login =>
            {
                Serialize(login, "_usernameViewModel", Child<ViewModel>(login, username => Input(username, "Username"), "_usernameViewModel", false));
                Serialize(login, "_emailSignInViewModel", Child<ViewModel>(login, email =>
                {
                    Input(email, "EmailAddress");
                    Input(email, "Password");
                }, "_emailSignInViewModel", false));
                Dialogs(login, "_overlayBackgroundViewModel");
            });
            Screen<NewUserExperienceOverlayViewModel>(false, "_upperShade", "_lowerShade", "_totalShadeArea");
            Screen<FacebookPhotoSelectViewModel>(false, photos => photos.cropper = Child<FacebookPhotoCropper>(photos, null, "Cropper", false));
            Child<HeartbeatOnWake>(_canvas.transform);
            SceneOf<SettingsViewModel>(settings =>
            {
                Child<SubMenuHeaderViewModel>(settings);
                foreach (var field in new[] { "UsernameInputField", "EmailInputField", "PasswordInputField", "ConfirmPasswordInputField" })
                {
                    Input(settings, field);
                }
            });
            Child<HighlighterViewModel>(_canvas.transform, highlighter =>
                Serialize(highlighter, "_panels", Enumerable.Range(0, 8).Select(i => Child<Image>(highlighter, "Shade " + i).rectTransform).ToArray()));
            SceneOf<TutorialGameboardSingleScreenViewModel>(TutorialBoard, TutorialBoardDialogs);
            SceneOf<TutorialGameboardViewModel>(TutorialBoard, TutorialBoardDialogs);
        }

        private static readonly string[] TutorialBoardDialogs = { "_freshStartNux", "_upperShade", "_lowerShade", "_totalShadeArea", "_tutorialPopup" };

        // The tutorial's gameboard: a board like the Dice Masters' (a cell for each category in their order), with the
        // device player's dice and the opponent's, and the tutorial's end-of-game screen over it.
        private static void TutorialBoard(TutorialGameboardViewModel board)
        {
            PvEBoard(board);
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
