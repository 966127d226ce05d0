// Stands in for the Unity player's scenes: the screens of account, session and settings (jobs 1-13).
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
        // The landing screen, shown; the login screen with its dialogs and the new-user overlay, docked; Settings, loaded
        // by name.
        private static void AccountScreens()
        {
            Screen<TutorialViewModel>(true);
            Screen<LoginViewModel>(false, "_usernameViewModel", "_emailSignInViewModel", "_overlayBackgroundViewModel");
            Screen<NewUserExperienceOverlayViewModel>(false, "_upperShade", "_lowerShade", "_totalShadeArea");
            SceneOf<SettingsViewModel>(settings => Child<SubMenuHeaderViewModel>(settings));
        }
    }
}
