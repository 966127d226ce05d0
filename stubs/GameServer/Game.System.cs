// Stands in for the game's server: the routes of features, settings, content, the realtime service's signatures and
// app updates. The settings, the content manifest, the content packages' files and the newest client
// version are the catalog's "system" part; a command-line word clientversion=X names a newer client version. A game's
// end sends each player, over the realtime channel, an XpChangedEvent and the achievements now ready to complete.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;

namespace GameServer
{
    internal partial class Account
    {
        public string PushToken;
        // The achievements that the account's devices were told are ready to complete.
        public readonly HashSet<int> AchievementsToldReady = new HashSet<int>();
    }

    // The app update offered to clients older than Version.
    internal class ClientRelease
    {
        public string Version;
        public bool IsRequired;
        public string UpdateTitle;
        public string UpdateMessage;
        public string UpdateUrl;
    }

    internal partial class Game
    {
        public readonly Realtime Realtime = new Realtime();
        private string _clientVersion;

        private void AddSystemRoutes()
        {
            _clientVersion = _features.Where(f => f.StartsWith("clientversion=")).Select(f => f.Substring("clientversion=".Length)).LastOrDefault();
            _features.RemoveWhere(f => f.Contains("="));
            Add<FeatureManifestResponse>("GET", NetworkingRoutes.Features, false, call => new FeatureManifestResponse { Manifest = new HashSet<string>(_features) });
            Add<SettingGetResponse>("GET", "config", true, call => new SettingGetResponse { Settings = _catalog.Get<Dictionary<string, string>>("system.settings") });
            Add<GetContentResponse>("GET", "content/{formFactor}/{fidelity}", true, call => new GetContentResponse { Content = StoreContent().Concat(_catalog.Get<List<ContentItem>>("system.content")).ToList(), Version = CatalogVersion });
            Add<PusherAuthResponse>("POST", NetworkingRoutes.AuthorizePusher, true, AuthorizePusher);
            // A game's end tells each player's devices of the XP it brought and of the achievements that are now ready
            // to complete (each once), as the server's events do.
            GameEnded.Add(game =>
            {
                foreach (var account in new[] { game.Player1, game.Player2 }.Where(a => a != null))
                {
                    Publish(account, new XpChangedEvent { CurrentXP = account.Results.Xp });
                    var ready = _catalog.Get<List<Achievement>>("rewards.achievements")
                        .Where(a => WithProgress(account, a).Status == AchievementStatus.Available && !account.AchievementsToldReady.Contains(a.Id))
                        .Select(a => a.Id).ToList();
                    if (ready.Count > 0)
                    {
                        account.AchievementsToldReady.UnionWith(ready);
                        Publish(account, new AchievementsReadyToCompleteEvent { AchievementIds = ready });
                    }
                }
            });
            // The debug menu's test event: a GiftingGameAvailableEvent on the caller's channel (ggEvent).
            Routes.Add(new Route { Verb = "POST", Pattern = "debug-menu/test-gifting-game", Handle = call => call.Account == null ? Response.Failure(NoSession)
                : Publish(call.Account, new GiftingGameAvailableEvent { CommodityKey = call.Query.GetValueOrDefault("commoditykey") }) });
        }

        // The realtime endpoint and the content packages, which are not protobuf answers.
        public void MapSystem(WebApplication app)
        {
            Realtime.Map(app);
            app.MapGet("/content-packages/{item}", (string item) =>
            {
                var files = _catalog.Get<Dictionary<string, Dictionary<string, string>>>("system.packages");
                Console.WriteLine("GET /content-packages/" + item + " -> " + (files.ContainsKey(item) ? "ok" : "404"));
                return files.ContainsKey(item) ? Results.Bytes(Zip(files[item]), "application/zip") : Results.NotFound();
            });
        }

        // A package: a zip of the catalog's files (name: text). A data file (.json) is stored as the game's storage
        // reads it back (LocalStorage, through ObfuscatedFileStream); images are read as they are.
        private static byte[] Zip(Dictionary<string, string> files)
        {
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                foreach (var file in files)
                {
                    using (var entry = archive.CreateEntry(file.Key).Open())
                    {
                        var bytes = Encoding.UTF8.GetBytes(file.Value);
                        if (file.Key.EndsWith(".json"))
                        {
                            ObfuscatorUtility.Obfuscate(bytes, 0, bytes.Length);
                        }
                        entry.Write(bytes);
                    }
                }
            }
            return zip.ToArray();
        }

        // Signs a channel for the caller's socket: their own user channel, or a channel that names no other user.
        private object AuthorizePusher(Call call)
        {
            var request = call.Read<PusherAuthRequest>();
            var channel = request.ChannelName ?? "";
            var user = channel.StartsWith("private-") ? channel.Substring("private-".Length) : null;
            if (request.SocketId == null || user != null && user.All(char.IsDigit) && user != call.Account.Id.ToString())
            {
                return new Error(0, "Not allowed to join " + channel, HttpStatusCode.Forbidden);
            }
            return new PusherAuthResponse { Auth = Realtime.Sign(request.SocketId, channel) };
        }

        // Sends a server event that a route caused to the account's realtime channel, as the client's ServerEvents
        // names it (the event type's name).
        private Response Publish<T>(Account account, T evt) where T : IDomainEvent
        {
            var data = new MemoryStream();
            Program.Model.Serialize(data, evt);
            Realtime.Publish(account.Id, typeof(T).Name, data.ToArray());
            return Response.Success();
        }

        // What device/open keeps of the device (its push token), and the update offered to an older client.
        private void OpenDevice(Call call, OpenResponse response)
        {
            call.Account.PushToken = call.Read<OpenRequest>().PushToken;
            response.PusherKey = Realtime.Key;
            var release = _catalog.Get<ClientRelease>("system.clientUpdate");
            var newest = _clientVersion ?? release.Version;
            Version client, latest;
            if (newest != null && Version.TryParse(call.Query.GetValueOrDefault("c_version") ?? "", out client) && Version.TryParse(newest, out latest) && client < latest)
            {
                response.ClientUpdate = new ClientUpdate { IsRequired = release.IsRequired, UpdateTitle = release.UpdateTitle, UpdateMessage = release.UpdateMessage, UpdateUrl = release.UpdateUrl };
            }
        }
    }
}
