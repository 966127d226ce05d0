// Stands in for the Unity player's scenes: the screens of Dice Duels, Dice Masters and Lucky Dice (jobs 46-51), and the weekly challenge, gifting game and PvP wagering (jobs 52-54).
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
        private static void ChallengesScreens()
        {
        }
    }
}
