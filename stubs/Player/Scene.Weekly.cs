// Stands in for the Unity player's scenes: the screens of the weekly challenge, gifting game and PvP wagering (jobs
// 52-54).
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
        private static void WeeklyScreens()
        {
        }
    }
}
