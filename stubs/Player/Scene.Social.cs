// Stands in for the Unity player's scenes: the screens of buddies, blocking, gifts and leaderboards (jobs 35-39).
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
        private static void SocialScreens()
        {
        }

        // The buddies page of the application root.
        private static void BuddiesPage(ApplicationRootContentViewModel page)
        {
            Child<BuddiesViewModel>(page, buddies => Dialogs(buddies, "_onboardingBuddiesListView"));
        }
    }
}
