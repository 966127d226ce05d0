// Stands in for the Unity player's scenes: the screens of the reward inbox, events, community events, goals, help and onboarding (jobs 55-57, 63-65).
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
        private static void RewardsScreens()
        {
        }

        // The goals page of the application root.
        private static void GoalsPage(ApplicationRootContentViewModel page)
        {
            Child<GoalsViewModel>(page, goals =>
            {
                Serialize(goals, "_isMainView", true);
                Dialogs(goals, "_onboardingGoalsView");
            });
        }
    }
}
