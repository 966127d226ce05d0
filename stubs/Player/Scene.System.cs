// Stands in for the Unity player's scenes: the screens of alerts, popups, push approval and app update (jobs 66-69).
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
        // The alert and popup views that AlertManager and the domain events show, over every screen.
        private static void SystemScreens()
        {
            Screen<AlertViewModel>(true);
            Screen<MessagePopupViewModel>(true);
            Screen<IndeterminateOperationsViewModel>(true);
        }
    }
}
