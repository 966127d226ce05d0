// Stands in for the game's server: the routes of buddies, blocking, gifts and leaderboards (jobs 35-39).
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
        private void AddSocialRoutes()
        {
        }
    }
}
