// Stands in for the game's server: the routes of features, settings and content (jobs 1, 66-69).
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
        private void AddSystemRoutes()
        {
            Add<FeatureManifestResponse>("GET", NetworkingRoutes.Features, false, call => new FeatureManifestResponse { Manifest = new HashSet<string>(_features) });
            Add<SettingGetResponse>("GET", "config", true, call => new SettingGetResponse());
            Add<GetContentResponse>("GET", "content/{formFactor}/{fidelity}", true, call => new GetContentResponse { Content = StoreContent(), Version = CatalogVersion });
        }
    }
}
