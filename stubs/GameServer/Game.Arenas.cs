// Stands in for the game's server: the routes of tournaments and Fast Play (jobs 40-45).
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
        private void AddArenasRoutes()
        {
        }
    }
}
