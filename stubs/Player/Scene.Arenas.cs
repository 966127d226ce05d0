// Stands in for the Unity player's scenes: the screens of tournaments and Fast Play (jobs 40-45).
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
        private static void ArenasScreens()
        {
        }

        // The arenas page of the application root.
        private static void ArenasPage(ApplicationRootContentViewModel page)
        {
            Child<ArenasViewModel>(page, arenas => Dialogs(arenas, "_onboardingArenasView"));
        }
    }
}
