using System;
using System.Linq;
using System.Text.RegularExpressions;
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

    // Jobs 40-45 as the README runs them, in the jobs' order: a job's test builds on what the ones before it did.
    [TestCaseOrderer("Dice.Tests.ByName", "Dice.Tests")]
    public class ArenasTests : IClassFixture<ArenasFixture>
    {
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

        // Back to the main menu, closing the screens, popups and first-time help over it.
        private static void Home(Player player)
        {
            player.Until(() =>
            {
                var top = See(player);
                if (top.IndexOf("== ", StringComparison.Ordinal) == top.IndexOf("== ApplicationRootViewModel", StringComparison.Ordinal))
                {
                    return true;
                }
                player.Send("tap InsufficientInventoryViewModel Dismiss");
                player.Send("tap FtueMenuViewModel CloseFtue");
                player.Send(top.Contains("== StandingsViewModel") || top.Contains("== FastPlayStandingsViewModel") ? "tap " + top.Substring(top.IndexOf("== ", StringComparison.Ordinal) + 3).Split('\n')[0] + " NavigateBack" : "tap SubMenuHeaderViewModel NavigateBack");
                return false;
            }, "the main menu");
        }

        // The lobby lists the running tournaments and the tiers; a cell opens a tournament's details, and so does a deep
        // link, which falls back on the lobby for a tournament there is not; logtournaments names them.
        [Fact]
        public void Job40TournamentsAreBrowsedFromTheLobbyAndByDeepLink()
        {
            Home(_alice);
            var lobby = Open(_alice, "deeplink dice://game/tournament/lobby/open", "TournamentLobbyViewModel", "Name = Star Sprint");
            Assert.Contains("Name = Free Daily Dice", lobby);
            Assert.Contains("EntryCost = 3<sprite name=\"BonusRolls\">", lobby);
            Assert.Contains("Name = Table of Four", lobby);
            Assert.DoesNotContain("Weekend Cup", lobby);
            _alice.Tap("TournamentCellViewModel:High", "ClickOnTournamentCell");
            Assert.Contains("EnterTournamentText = Enter 3", Seen(_alice, "TournamentViewModel", "TournamentName = High Roller"));
            Back(_alice, "TournamentViewModel");
            Open(_alice, "deeplink dice://game/tournament/open?tournamentid=star-sprint", "TournamentViewModel", "TournamentName = Star Sprint");
            // Nobody has finished Star Sprint yet: its leaderboard's pages come back empty, and it opens with no entries.
            Open(_alice, "tap TournamentViewModel EnterLeaderboards", "TournamentLeaderboardViewModel", "LeaderboardEntries = [0]");
            _alice.Until(() => Regex.Matches(_harness.ServerLog, "GET /leaderboard/global -> ok").Count >= 2, "the empty pages");
            // Its buddies' page is empty too: nobody on it and nobody to invite.
            _alice.Tap("TournamentLeaderboardViewModel", "ShowGlobalList", "false");
            _alice.Until(() => _harness.ServerLog.Contains("GET /leaderboard/buddies -> ok"), "the empty buddies' page");
            Assert.Contains("InviteEntries = [0]", Seen(_alice, "TournamentLeaderboardViewModel", "IsGlobalList = False"));
            Assert.DoesNotContain("/Tournament.cs:line", _alice.Errors);
            // The board opens on the list last shown.
            _alice.Tap("TournamentLeaderboardViewModel", "ShowGlobalList", "true");
            Seen(_alice, "TournamentLeaderboardViewModel", "IsGlobalList = True");
            Home(_alice);
            Open(_alice, "deeplink dice://game/tournament/open?tournamentid=no-such-cup", "TournamentLobbyViewModel", "Name = High Roller");
            _alice.Until("Tournament id free-daily = Free Daily Dice", "logtournaments");
            Assert.Contains("GET /tournaments/history -> ok", _harness.ServerLog);
        }

        // Too few bonus rolls for the fee show the code's insufficient-inventory popup; with enough, the confirm
        // dialog's OK pays it and starts the tournament's game, played to the end on the tournament gameboard, whose
        // standings show the score; a video to enter again finds no ad. The free daily's free entry takes nothing.
        [Fact]
        public void Job41TournamentEntryIsPaidAndPlayedToTheStandings()
        {
            Home(_bob);
            Open(_bob, "deeplink dice://game/tournament/open?tournamentid=high-roller", "TournamentViewModel", "TournamentName = High Roller");
            _bob.Tap("TournamentViewModel", "EnterTournament");
            Seen(_bob, "InsufficientInventoryViewModel", "You need an additional 3");
            _bob.Tap("InsufficientInventoryViewModel", "Dismiss");
            _bob.Send("credit BonusRoll 3");
            _bob.Until("BonusRoll: 3", "inventory");
            _bob.Tap("TournamentViewModel", "EnterTournament");
            // The button shows the fee's own sprite, as the buy-in line does.
            Assert.Contains("EntryPriceText = Enter 3<sprite name=\"BonusRolls\">", Seen(_bob, "TournamentConfirmViewModel", "Tournament buy-in: 3"));
            Once(_bob, "tap TournamentConfirmViewModel OnOK", "Tapped OnOK");
            _bob.Until("BonusRoll: 0", "inventory");
            Play(_bob);
            var standings = Seen(_bob, "StandingsViewModel", "EventName = High Roller");
            Assert.True(Score(standings) > 0);
            // Alone on the board, Bob holds the grand prize: both of its rewards are listed.
            Assert.Contains("HighScorePrizeText = You could win 20<sprite name=\"BonusRolls\"> + 50", standings);
            Once(_bob, "tap StandingsViewModel WatchVideo", "Tapped WatchVideo");
            Seen(_bob, "StandingsViewModel", "EventName = High Roller");
            // The lobby's cell enters Star Sprint, which ends while the server runs (its prize: job 45's test).
            FromTheLobby(_bob, "Stars 10", "Star Sprint", "10");
            Home(_bob);
            var held = int.Parse(Regex.Match(_bob.Until("BonusRoll: ", "inventory"), "^BonusRoll: (\\d+)").Groups[1].Value) + 2;
            _bob.Send("credit BonusRoll 2");
            _bob.Until("BonusRoll: " + held, "inventory");
            Open(_bob, "deeplink dice://game/tournament/open?tournamentid=free-daily", "TournamentViewModel", "EnterTournamentText = Enter FREE!");
            _bob.Tap("TournamentViewModel", "EnterTournament");
            Assert.Contains("BonusRollInventory = " + held + "<sprite", Seen(_bob, "TournamentGameBoardSingleScreenViewModel", "CanRoll = True"));
            Play(_bob);
            Seen(_bob, "StandingsViewModel", "EventName = Free Daily Dice");
        }

        // A second player's game puts both scores on the tournament's leaderboard, best first; both are on its first
        // page, so there is no next page to load; a cell invites its player, and the buddies' list is asked for.
        [Fact]
        public void Job42TournamentLeaderboardShowsBothPlayersAndInvites()
        {
            var score = Score(FromTheLobby(_alice, "BonusRoll 3", "High Roller", "3"));
            Open(_alice, "tap StandingsViewModel EnterLeaderboards", "TournamentLeaderboardViewModel", "UserNameText = Player2");
            var board = Seen(_alice, "TournamentLeaderboardViewModel", "UserNameText = Player1");
            Assert.Contains("ScoreText = " + score, board);
            Assert.Contains("RankText = 2", board);
            Once(_alice, "tap TournamentLeaderboardCellViewModel:Player2 InviteToTournament", "Tapped InviteToTournament");
            _alice.Until(() => _harness.ServerLog.Contains("POST /tournaments/invite -> ok"), "the invite");
            var pages = Regex.Matches(_harness.ServerLog, "GET /leaderboard/global").Count;
            Once(_alice, "tap TournamentLeaderboardViewModel LoadMore", "Tapped LoadMore");
            See(_alice, "TournamentLeaderboardViewModel");
            Assert.Equal(pages, Regex.Matches(_harness.ServerLog, "GET /leaderboard/global").Count);
            _alice.Tap("TournamentLeaderboardViewModel", "ShowGlobalList", "false");
            _alice.Until(() => Regex.Matches(_harness.ServerLog, "GET /leaderboard/buddies -> ok").Count >= 2, "the buddies' leaderboard");
            See(_alice, "TournamentLeaderboardViewModel");
            Assert.DoesNotContain("/Tournament.cs:line", _alice.Errors);
        }

        // The stats screen's season summary opens the season's leaderboard with its prizes and its players, the
        // Fast Play room's winner first with the trophy; the buddies' list is asked for too.
        [Fact]
        public void Job43SeasonLeaderboardOpensFromTheStats()
        {
            Home(_alice);
            Open(_alice, "tap HeaderViewModel ShowStats", "StatsSeasonsTournamentViewModel", "HasActiveSeason = True");
            _alice.Tap("StatsSeasonsTournamentViewModel", "SeasonLeaderboard");
            Seen(_alice, "SeasonsLeaderboardViewModel", "UserNameText = Player2");
            var board = Seen(_alice, "SeasonsLeaderboardViewModel", "UserNameText = Player1");
            Assert.Contains("TierTitleText = Grand Prize", board);
            Assert.Contains("PrizeText = 50<sprite name=\"BonusRolls\">", board);
            _alice.Tap("SeasonsLeaderboardViewModel", "ShowGlobalList", "false");
            _alice.Until(() => _harness.ServerLog.Contains("GET /tournaments/seasons/spring/buddies/leaderboard -> ok"), "the buddies' season leaderboard");
        }

        // A tier's deep link opens its details; entering it without the fee shows the insufficient-inventory popup after
        // the confirm dialog; with the fee, the entry's game is played and its room's standings show it.
        [Fact]
        public void Job44FastPlayTierIsEnteredAndPlayed()
        {
            Home(_alice);
            TwoPlayers.NoBonusRolls(_alice);
            Open(_alice, "deeplink dice://game/fastPlay/open?tierid=1", "FastPlayDetailsViewModel", "TournamentName = Duel");
            _alice.Tap("FastPlayDetailsViewModel", "IssueChallenge");
            Seen(_alice, "FastPlayConfirmViewModel", "EntryPriceText = Enter 2");
            _alice.Tap("FastPlayConfirmViewModel", "OnOK");
            Seen(_alice, "InsufficientInventoryViewModel", "You need an additional 2");
            _alice.Tap("InsufficientInventoryViewModel", "Dismiss");
            _alice.Send("credit BonusRoll 2");
            _alice.Until("BonusRoll: 2", "inventory");
            _alice.Send("deeplink dice://game/fastPlay/enter?tierid=1");
            Play(_alice);
            var standings = Seen(_alice, "FastPlayStandingsViewModel", "EventName = Fast Play: Duel");
            Assert.Contains("Rank = 1 of 1", standings);
        }

        // The second player in the room completes it: his standings and the room's leaderboard show both scores, and
        // the lobby lists the completed room; the first player's pending cell opens its standings; the winner's prize
        // is in his reward inbox.
        [Fact]
        public void Job45FastPlayStandingsAndRoomLeaderboard()
        {
            Home(_bob);
            _bob.Send("credit BonusRoll 2");
            Open(_bob, "deeplink dice://game/tournament/lobby/open", "TournamentLobbyViewModel", "Name = Duel");
            _bob.Tap("FastPlayCellViewModel:Duel", "EnterTournament");
            Seen(_bob, "FastPlayConfirmViewModel", "EntryPriceText = Enter 2");
            Once(_bob, "tap FastPlayConfirmViewModel OnOK", "Tapped OnOK");
            Play(_bob);
            var standings = Seen(_bob, "FastPlayStandingsViewModel", "of 2");
            var score = Score(standings);
            var winner = standings.Contains("Rank = 1 of 2") ? _bob : _alice;
            var mark = _harness.ServerLog.Length;
            var board = Open(_bob, "tap FastPlayStandingsViewModel EnterLeaderboards", "FastPlayLeaderboardViewModel", "ScoreText = " + score);
            Assert.Contains("UserNameText = Player1", board);
            Assert.Contains("UserNameText = Player2", board);
            // Bob is among the top entries, so the page around him, which comes after them, leaves its button off.
            _bob.Until(() => Regex.Matches(_harness.ServerLog.Substring(mark), "GET /sit-and-go/rooms/room1/leaderboard -> ok").Count >= 2, "the page around Bob");
            System.Threading.Thread.Sleep(1000);
            Assert.Contains("ViewNearbyActive = False", See(_bob, "FastPlayLeaderboardViewModel"));
            Home(_bob);
            Open(_bob, "deeplink dice://game/tournament/lobby/open", "TournamentLobbyViewModel", "CompletedFastPlays = [1]");
            Home(_alice);
            Open(_alice, "deeplink dice://game/tournament/lobby/open", "TournamentLobbyViewModel", "EnteredFastPlays = [1]");
            _alice.Tap("SeasonsTournamentPendingFastPlayCellViewModel", "FastPlayStandings");
            Seen(_alice, "FastPlayStandingsViewModel", "EventName = Fast Play: Duel");
            Assert.Contains("GET /sit-and-go/rooms/room1/leaderboard -> ok", _harness.ServerLog);
            Home(winner);
            winner.Send("completeOnboarding");
            winner.Send("nonux");
            Open(winner, "tap ApplicationRootViewModel OpenArenas", "EventsRewardsViewmodel", "== EventsRewardsViewmodel");
            Once(winner, "tap EventsRewardsViewmodel OpenRewardsMenu", "Tapped OpenRewardsMenu");
            Open(winner, "tap HeaderViewModel ShowInbox", "InboxViewModel", "PrizeLine = 3<sprite name=\"BonusRolls\">");
            // Star Sprint ends 4 minutes after the server starts: Bob's rewards, asked for again, list its prize.
            Home(_bob);
            _bob.Send("completeOnboarding");
            _bob.Send("nonux");
            Open(_bob, "tap ApplicationRootViewModel OpenArenas", "EventsRewardsViewmodel", "== EventsRewardsViewmodel");
            _bob.Until(() =>
            {
                _bob.Send("tap EventsRewardsViewmodel OpenRewardsMenu");
                return See(_bob, "EventsRewardsViewmodel").Contains("Title=Star Sprint");
            }, "Star Sprint's prize", 150);
        }

        // The score a standings screen shows.
        private static int Score(string standings)
        {
            return int.Parse(Regex.Match(standings, "\n  Score = (\\d+)").Groups[1].Value);
        }

        // The tournament entered from the lobby's cell with what the credit gives, its buy-in paid, and played: its
        // standings.
        private string FromTheLobby(Player player, string credit, string name, string buyIn)
        {
            Home(player);
            player.Send("credit " + credit);
            Open(player, "deeplink dice://game/tournament/lobby/open", "TournamentLobbyViewModel", "Name = " + name);
            player.Tap("TournamentCellViewModel:" + name.Split(' ')[0], "EnterTournament");
            Seen(player, "TournamentConfirmViewModel", "Tournament buy-in: " + buyIn);
            Once(player, "tap TournamentConfirmViewModel OnOK", "Tapped OnOK");
            Play(player);
            return Seen(player, "StandingsViewModel", "EventName = " + name);
        }

        // Plays the tournament gameboard's game to its end, a category each turn.
        private void Play(Player player)
        {
            const string board = "TournamentGameBoardSingleScreenViewModel";
            foreach (var category in new[] { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeOfAKind", "FourOfAKind", "FullHouse", "SmallStraight", "LargeStraight", "FiveOfAKind", "Chance" })
            {
                Seen(player, board, "CanRoll = True");
                Once(player, "tap " + board + " Roll", "Tapped Roll");
                Once(player, "tap GameBoardCellViewModel:(" + category + ") PlayDice", "Tapped PlayDice");
                Seen(player, board, "CanSubmit = True");
                var turns = Regex.Matches(_harness.ServerLog, "POST /games/turn -> ok").Count;
                Once(player, "tap " + board + " SubmitTurn", "Tapped SubmitTurn");
                player.Until(() => Regex.Matches(_harness.ServerLog, "POST /games/turn -> ok").Count > turns, "the turn");
            }
        }

        // The lobby's filters pick the running tournaments by type and count; a tournament, season, room or player that
        // is not there is refused, and so is an invite with nobody in it.
        [Fact]
        public void TournamentRoutesFilterRunningTournamentsAndRefuseWhatIsNotThere()
        {
            var key = _harness.Call<UserLoginResponse>("POST", "users", new UserCreateRequest { AutoGenerateName = true }, null).Data.SecretKey;
            var all = _harness.Call<TournamentResponseModel>("GET", "tournaments", null, key).Data.ActiveTournaments.Select(t => t.TournamentMetadata.Id);
            // Star Sprint runs until 4 minutes after the server starts, so it may have ended by now.
            Assert.Equal(new[] { "free-daily", "high-roller" }, all.Where(id => id != "star-sprint"));
            var filtered = _harness.Call<TournamentResponseModel>("GET", "tournaments?filters[0].type=9&filters[0].subtype=3&filters[0].count=1", null, key).Data.ActiveTournaments;
            Assert.Equal("high-roller", Assert.Single(filtered).TournamentMetadata.Id);
            Assert.False(filtered[0].PlayerData.HasFreeEntry);
            Assert.True(_harness.Call<TournamentModel>("GET", "tournaments/free-daily", null, key).Data.PlayerData.HasFreeEntry);
            Assert.Equal(404, (int)_harness.Call<TournamentModel>("GET", "tournaments/no-such-cup", null, key).Error.StatusCode);
            Assert.Equal(404, (int)_harness.Call<LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>("GET", "tournaments/seasons/winter/leaderboard", null, key).Error.StatusCode);
            Assert.Equal(404, (int)_harness.Call<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>("GET", "sit-and-go/rooms/room999/leaderboard", null, key).Error.StatusCode);
            Assert.NotNull(_harness.Call<object>("POST", "tournaments/invite", new TournamentInviteRequest(new System.Collections.Generic.List<int> { 9999 }, "high-roller"), key).Error);
            Assert.NotNull(_harness.Call<object>("POST", "tournaments/invite", new TournamentInviteRequest(new System.Collections.Generic.List<int>(), "high-roller"), key).Error);
            var season = Assert.Single(_harness.Call<TournamentSeasonsResponse>("GET", "tournaments/me/seasons", null, key).Data.ActiveSeasons);
            Assert.Equal(0, season.Player.TotalEntries);
            // The free daily carries the cost of entering again, which its standings show: its first entry of the day
            // is free, the next one asks the cost and takes it.
            Assert.Equal(2, (int)Assert.Single(_harness.Call<TournamentModel>("GET", "tournaments/free-daily", null, key).Data.TournamentMetadata.EntryCost).Quantity);
            var daily = new TorneVik.Dice.Common.DiceCreateTournamentGameRequest { TournamentId = "free-daily", ExpectedEntryCommodityKey = "BonusRoll", ExpectedEntryCost = 2 };
            Assert.Null(_harness.Call<object>("POST", "games/tournament", daily, key).Error);
            Assert.NotNull(_harness.Call<object>("POST", "games/tournament", daily, key).Error);
            _harness.Call<object>("POST", "inventory/adjust", new CommodityCreditRequest { CommodityKey = "BonusRoll", Quantity = 2 }, key);
            Assert.Null(_harness.Call<object>("POST", "games/tournament", daily, key).Error);
            Assert.Equal(0, _harness.Call<InventoryResponse>("GET", "inventory/me/inventory", null, key).Data.OwnedItems["BonusRoll"].Count);
        }

    }

    // Runs a class's tests in the order of their names.
    public class ByName : Xunit.Sdk.ITestCaseOrderer
    {
        public System.Collections.Generic.IEnumerable<T> OrderTestCases<T>(System.Collections.Generic.IEnumerable<T> testCases) where T : Xunit.Abstractions.ITestCase
        {
            return testCases.OrderBy(test => test.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
