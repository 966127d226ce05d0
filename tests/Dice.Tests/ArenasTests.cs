using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using ProtoBuf.Meta;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.TournamentSeasons;
using Xunit;

namespace Dice.Tests
{
    // One server with DiceUXV5 and two guests, Alice and Bob, shared by the tournaments' and Fast Play's tests.
    public sealed class ArenasFixture : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5");
        public readonly Player Alice;
        public readonly Player Bob;

        public ArenasFixture()
        {
            Alice = Harness.Guest();
            Bob = Harness.Guest();
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    // Jobs 40-45 as the README runs them.
    public class ArenasTests : IClassFixture<ArenasFixture>
    {
        private static readonly TypeModel Model = new Dice.Client.Serializers();
        private readonly Harness _harness;
        private readonly Player _alice;
        private readonly Player _bob;

        public ArenasTests(ArenasFixture fixture)
        {
            _harness = fixture.Harness;
            _alice = fixture.Alice;
            _bob = fixture.Bob;
        }

        // What the view shows once it shows the text.
        private static string Seen(Player player, string view, string text)
        {
            string shown = null;
            player.Until(() => (shown = See(player, view)).Contains(text), text + " on " + view);
            return shown;
        }

        // What "look" prints from now on, once it has printed the view or that it is not shown.
        private static string See(Player player, string view = null)
        {
            var from = player.Log.Length;
            player.Send("look" + (view == null ? "" : " " + view));
            player.Until(() => player.Log.IndexOf("== ", from, StringComparison.Ordinal) >= 0 || player.Log.IndexOf("Nothing shown", from, StringComparison.Ordinal) >= 0, "look " + view);
            System.Threading.Thread.Sleep(300);
            return player.Log.Substring(from);
        }

        // A line that opens a screen, typed again while a transition swallows it, until the view shows the text.
        private static string Open(Player player, string line, string view, string text)
        {
            string shown = null;
            player.Until(() =>
            {
                player.Send(line);
                return (shown = See(player, view)).Contains(text);
            }, text + " on " + view + " after " + line);
            return shown;
        }

        // Back from the view, once it has come in, to the one under it.
        private static void Back(Player player, string view)
        {
            System.Threading.Thread.Sleep(1000);
            player.Tap("SubMenuHeaderViewModel", "NavigateBack");
            player.Until(() => See(player, view).Contains("Nothing shown"), view + " closed");
        }

        // A line typed once, and what it prints.
        private static void Once(Player player, string line, string printed)
        {
            player.Send(line);
            player.Until(printed);
        }

        // Back to the main menu, closing the screens and popups over it.
        private static void Home(Player player)
        {
            player.Until(() =>
            {
                var top = See(player);
                if (top.IndexOf("== ", StringComparison.Ordinal) == top.IndexOf("== MainMenuViewModel", StringComparison.Ordinal))
                {
                    return true;
                }
                player.Send("tap InsufficientInventoryViewModel Dismiss");
                player.Send("tap SubMenuHeaderViewModel NavigateBack");
                return false;
            }, "the main menu");
        }

        // The lobby lists the running tournaments and the tiers; a cell opens a tournament's details, and so does a deep
        // link, which falls back on the lobby for a tournament there is not; logtournaments names them.
        [Fact]
        public void TournamentsAreBrowsedFromTheLobbyAndByDeepLink()
        {
            Home(_alice);
            var lobby = Open(_alice, "tap MainMenuViewModel ShowTournamentLobby", "TournamentLobbyViewModel", "Name = Star Sprint");
            Assert.Contains("Name = Free Daily Dice", lobby);
            Assert.Contains("EntryCost = 3<sprite name=\"BonusRolls\">", lobby);
            Assert.Contains("Name = Table of Four", lobby);
            Assert.DoesNotContain("Weekend Cup", lobby);
            _alice.Tap("TournamentCellViewModel:High", "ClickOnTournamentCell");
            Assert.Contains("EnterTournamentText = Enter 3", Seen(_alice, "TournamentViewModel", "TournamentName = High Roller"));
            Back(_alice, "TournamentViewModel");
            Open(_alice, "deeplink dice://game/tournament/open?tournamentid=star-sprint", "TournamentViewModel", "TournamentName = Star Sprint");
            _alice.Send("deeplink dice://game/tournament/open?tournamentid=no-such-cup");
            _alice.Until(() => See(_alice).Contains("== TournamentLobbyViewModel"), "the lobby");
            _alice.Until("Tournament id free-daily = Free Daily Dice", "logtournaments");
            Assert.Contains("GET /tournaments/history -> ok", _harness.ServerLog);
        }

        // Too few bonus rolls for the fee show the code's insufficient-inventory popup; with enough, the confirm
        // dialog's OK asks the server for the tournament's game.
        [Fact]
        public void TournamentEntryFeeIsCheckedThenConfirmed()
        {
            _bob.Send("deeplink dice://game/tournament/open?tournamentid=high-roller");
            Seen(_bob, "TournamentViewModel", "TournamentName = High Roller");
            _bob.Tap("TournamentViewModel", "EnterTournament");
            Seen(_bob, "InsufficientInventoryViewModel", "You need an additional 3");
            _bob.Tap("InsufficientInventoryViewModel", "Dismiss");
            _bob.Send("credit BonusRoll 3");
            _bob.Until("BonusRoll: 3", "inventory");
            _bob.Tap("TournamentViewModel", "EnterTournament");
            Seen(_bob, "TournamentConfirmViewModel", "Tournament buy-in: 3");
            Once(_bob, "tap TournamentConfirmViewModel OnOK", "Tapped OnOK");
            _bob.Until(() => _harness.ServerLog.Contains("POST /games/tournament"), "the entry");
        }

        // The stats screen's season summary opens the season's leaderboard with its prizes; the buddies' list is
        // asked for too.
        [Fact]
        public void SeasonLeaderboardOpensFromTheStats()
        {
            Home(_alice);
            Open(_alice, "tap HeaderViewModel ShowStats", "StatsSeasonsTournamentViewModel", "HasActiveSeason = True");
            _alice.Tap("StatsSeasonsTournamentViewModel", "SeasonLeaderboard");
            var board = Seen(_alice, "SeasonsLeaderboardViewModel", "TierTitleText = Grand Prize");
            Assert.Contains("PrizeText = 50<sprite name=\"BonusRolls\">", board);
            _alice.Tap("SeasonsLeaderboardViewModel", "ShowGlobalList", "false");
            _alice.Until(() => _harness.ServerLog.Contains("GET /tournaments/seasons/spring/buddies/leaderboard -> ok"), "the buddies' season leaderboard");
        }

        // A tier's deep link opens its details; entering it without the fee shows the insufficient-inventory popup after
        // the confirm dialog.
        [Fact]
        public void FastPlayTierDetailsAndFee()
        {
            _alice.Send("deeplink dice://game/fastPlay/open?tierid=1");
            Seen(_alice, "FastPlayDetailsViewModel", "TournamentName = Duel");
            _alice.Tap("FastPlayDetailsViewModel", "IssueChallenge");
            Seen(_alice, "FastPlayConfirmViewModel", "EntryPriceText = Enter 2");
            _alice.Tap("FastPlayConfirmViewModel", "OnOK");
            Seen(_alice, "InsufficientInventoryViewModel", "You need an additional 2");
            _alice.Tap("InsufficientInventoryViewModel", "Dismiss");
        }

        // The lobby's filters pick the running tournaments by type and count; a tournament, season, room or player that
        // is not there is refused, and so is an invite with nobody in it.
        [Fact]
        public void TournamentRoutesFilterRunningTournamentsAndRefuseWhatIsNotThere()
        {
            var key = Call<UserLoginResponse>("POST", "users", new UserCreateRequest { AutoGenerateName = true }, null).Data.SecretKey;
            var all = Call<TournamentResponseModel>("GET", "tournaments", null, key).Data.ActiveTournaments.Select(t => t.TournamentMetadata.Id);
            Assert.Equal(new[] { "free-daily", "high-roller", "star-sprint" }, all);
            var filtered = Call<TournamentResponseModel>("GET", "tournaments?filters[0].type=9&filters[0].subtype=3&filters[0].count=1", null, key).Data.ActiveTournaments;
            Assert.Equal("high-roller", Assert.Single(filtered).TournamentMetadata.Id);
            Assert.False(filtered[0].PlayerData.HasFreeEntry);
            Assert.True(Call<TournamentModel>("GET", "tournaments/free-daily", null, key).Data.PlayerData.HasFreeEntry);
            Assert.Equal(404, (int)Call<TournamentModel>("GET", "tournaments/no-such-cup", null, key).Error.StatusCode);
            Assert.Equal(404, (int)Call<LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>("GET", "tournaments/seasons/winter/leaderboard", null, key).Error.StatusCode);
            Assert.Equal(404, (int)Call<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>("GET", "sit-and-go/rooms/room999/leaderboard", null, key).Error.StatusCode);
            Assert.NotNull(Call<object>("POST", "tournaments/invite", new TournamentInviteRequest(new System.Collections.Generic.List<int> { 9999 }, "high-roller"), key).Error);
            Assert.NotNull(Call<object>("POST", "tournaments/invite", new TournamentInviteRequest(new System.Collections.Generic.List<int>(), "high-roller"), key).Error);
            var season = Assert.Single(Call<TournamentSeasonsResponse>("GET", "tournaments/me/seasons", null, key).Data.ActiveSeasons);
            Assert.Equal(0, season.Player.TotalEntries);
        }

        private Response<T> Call<T>(string verb, string path, object body, string sessionKey)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(new System.Net.Http.HttpMethod(verb), "http://127.0.0.1:" + _harness.Port + "/" + path);
                if (body != null)
                {
                    var content = new MemoryStream();
                    Model.Serialize(content, body);
                    request.Content = new ByteArrayContent(content.ToArray());
                }
                if (sessionKey != null)
                {
                    request.Headers.Add("X-TorneVik-SessionToken", sessionKey);
                }
                var answer = client.Send(request).Content.ReadAsStream();
                return typeof(T) == typeof(object) ? new Response<T> { Error = ((Response)Model.Deserialize(answer, null, typeof(Response))).Error } : (Response<T>)Model.Deserialize(answer, null, typeof(Response<T>));
            }
        }
    }
}
