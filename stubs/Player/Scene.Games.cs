// Stands in for the Unity player's scenes: the screens of the lobby, starting and playing PvP games (jobs 14-34).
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
        // The main menu, with its header, assigned on Views; with DiceUXV5 on, the application root is put in it. The
        // new-game screens, docked.
        private static void GamesScreens()
        {
            CommonServiceFactory.GetService<Views>().MainMenu = Screen<MainMenuViewModel>(true, menu =>
            {
                Child<HeaderViewModel>(menu, header => header._isOnMainMenu = true);
                Child<InstantiateIfFeature>(menu, uxv5 =>
                {
                    uxv5.featureName = "DiceUXV5";
                    uxv5.FeaturePrefabs.Add(new InstantiateIfFeature.PrefabResource { prefabPath = "ApplicationRoot" });
                });
            });
            Screen<CreateGameViewModel>(false);
            Prewarmed<NewGameOverlayViewModel>(overlay => Dialogs(overlay, "_onboardingNewGameOverlayView"));
        }

        // The lobby page of the application root, with the header over it.
        private static void MainLobbyPage(ApplicationRootContentViewModel page)
        {
            Child<HeaderViewModel>(page, header => header._isOnMainMenu = true);
            Child<MainLobbyViewModel>(page, lobby => Dialogs(lobby, "_onboardingTurnsModuleView", "_onboardingRecommendedGamesView"));
        }
    }
}
