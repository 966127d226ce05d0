// Stands in for the game's server: the routes of the weekly challenge, gifting game and PvP wagering (jobs 52-54).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    internal partial class Game
    {
        private void AddWeeklyRoutes()
        {
        }
    }
}
