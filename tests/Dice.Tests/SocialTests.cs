using System;
using System.Threading;
using Xunit;

namespace Dice.Tests
{
    // One server, with DiceUXV5 on, and two guests, Player1 and Player2, on the main menu.
    public sealed class SocialPlayers : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5");
        public readonly Player First;
        public readonly Player Second;
        private bool _played;

        public SocialPlayers()
        {
            First = Harness.Guest();
            Second = Harness.Guest();
        }

        // Once: Player2 starts a game with Player1 from the XP leaderboard, scores a turn in Chance, blocks Player1 from
        // the game's chat (confirming in the dialog) and forfeits; Player2 loses, with the turn's score as XP.
        public void Played()
        {
            if (_played)
            {
                return;
            }
            _played = true;
            var player = Second;
            SocialTests.MainMenu(player);
            TwoPlayers.Open(player, "HeaderViewModel", "ShowStats", "StatsHeaderViewModel");
            TwoPlayers.Open(player, "StatsXPLevelViewModel", "OpenLeaderboard", "StatsLeaderboardViewModel");
            player.Tap("StatsLeaderboardCellViewModel:Player1", "CreatePVPGame");
            player.Tap("PVPGameboardSingleScreenViewModel", "Roll");
            player.Until(() => player.Look("PVPGameboardSingleScreenViewModel").Contains("DevicePlayerHasRolled = True"), "the dice");
            player.Tap("GameBoardCellViewModel:Chance", "PlayDice");
            player.Tap("GameBoardCellViewModel:Chance", "Submit");
            player.Until(() => Harness.ServerLog.Contains("POST /games/turn -> ok"), "the turn");
            player.Tap("PVPGameboardSingleScreenViewModel", "ChatButton");
            player.Tap("ChatViewModel", "BlockUser");
            player.Until(() => player.Look().Contains("== BlockUserDialogViewModel\n  BuddyName = Player1"), "the block dialog");
            player.Tap("BlockUserDialogViewModel", "OnOK");
            Assert.Contains("You have successfully blocked Player1.", SocialTests.Alert(player, "Block Successful"));
            player.Send("tap AlertViewModel Accept");
            player.Tap("ChatViewModel", "CloseChat");
            player.Tap("PVPGameboardSingleScreenViewModel", "ForfeitButton");
            SocialTests.Alert(player, "Forfeiting");
            player.Send("tap AlertViewModel Accept");
            player.Until(() => Harness.ServerLog.Split("POST /games/turn -> ok").Length == 3, "the forfeit");
            SocialTests.Home(player);
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    // Buddies, blocking, gifts and leaderboards (jobs 35-39), as the README runs them.
    public class SocialTests : IClassFixture<SocialPlayers>
    {
        private readonly SocialPlayers _players;

        public SocialTests(SocialPlayers players)
        {
            _players = players;
        }

        // Job 35: after their game, each player's buddies list holds the other, with no game going on between them (the
        // list is fetched again as onboarding completes); a search that matches nobody empties it and clearing it brings
        // the buddy back; removing the buddy takes him off the list, on the server too.
        [Fact]
        public void BuddyListHoldsThePlayersPlayedAndLetsThemGo()
        {
            _players.Played();
            var player = _players.Second;
            MainMenu(player);
            player.Send("completeOnboarding");
            player.Tap("ApplicationRootViewModel", "OpenBuddies");
            player.Until(() => player.Look("BuddiesViewModel").Contains("BuddiesList = [1]\n    - {Id=1, Name=Player1"), "Player1 a buddy");

            player = _players.First;
            MainMenu(player);
            player.Send("completeOnboarding");
            player.Tap("ApplicationRootViewModel", "OpenBuddies");
            const string Buddy = "BuddiesList = [1]\n    - {Id=2, Name=Player2";
            player.Until(() => player.Look("BuddiesViewModel").Contains(Buddy), "Player2 a buddy");
            Assert.Contains("PlayerSubtitle = Currently Playing 0 Games", player.Look("BuddyCellViewModel:Player2"));
            player.Type("BuddiesViewModel", "SearchTerm", "zz");
            player.Until(() => player.Look("BuddiesViewModel").Contains("BuddiesList = [0]"), "no buddy named zz");
            player.Tap("BuddiesViewModel", "ClearSearch");
            player.Until(() => player.Look("BuddiesViewModel").Contains(Buddy), "the search cleared");
            player.Type("BuddiesViewModel", "SearchTerm", "yer2");
            player.Until(() => player.Look("BuddiesViewModel").Contains(Buddy), "Player2 found");
            player.Tap("BuddyCellViewModel:Player2", "RemoveBuddy");
            player.Until(() => player.Look("BuddiesViewModel").Contains("BuddiesList = [0]"), "Player2 removed");
            Assert.Contains("DELETE /me/buddies/2 -> ok", _players.Harness.ServerLog);
            player.Tap("BuddiesViewModel", "ClearSearch");
            player.Until(() => player.Look("BuddiesViewModel").Contains("BuddiesList = [0]"), "no buddies");
            player.Tap("ApplicationRootViewModel", "OpenMainLobby");
        }

        // Job 36: Player1, blocked by Player2 from the game's chat, can start no game with him; from Settings, blocking
        // Player1 again says already blocked, and a name nobody has says not found; unblocking empties the list, and
        // blocking by name works again.
        [Fact]
        public void BlockedPlayersStartNoGame()
        {
            _players.Played();
            var blocked = _players.First;
            MainMenu(blocked);
            TwoPlayers.Open(blocked, "HeaderViewModel", "ShowStats", "StatsHeaderViewModel");
            TwoPlayers.Open(blocked, "StatsXPLevelViewModel", "OpenLeaderboard", "StatsLeaderboardViewModel");
            blocked.Tap("StatsLeaderboardCellViewModel:Player2", "CreatePVPGame");
            Assert.Contains("Player2 has blocked game requests from you.", Alert(blocked, "Blocked Request"));
            blocked.Send("tap AlertViewModel Accept");
            Home(blocked);

            var player = _players.Second;
            MainMenu(player);
            player.Tap("HeaderViewModel", "ShowSettings");
            player.Tap("SettingsViewModel", "ManageBlockedUsers");
            player.Until(() => player.Look().Contains("BlockedUsers = [2]\n    - P\n    - {Id=1, Name=Player1}"), "Player1 blocked");
            player.Tap("BlockListViewModel", "Add");
            player.Type("AddBlockedBuddyViewModel", "BuddyName", "player1");
            player.Tap("AddBlockedBuddyViewModel", "BlockBuddy");
            Alert(player, "User Already Blocked");
            player.Type("AddBlockedBuddyViewModel", "BuddyName", "Nobody");
            player.Tap("AddBlockedBuddyViewModel", "BlockBuddy");
            Alert(player, "User Not Found");
            player.Send("tap AlertViewModel Accept");
            player.Tap("AddBlockedBuddyViewModel", "NavigateBack");
            player.Tap("BlockedUserViewModel:Player1", "Unblock");
            player.Until(() => player.Look().Contains("BlockedUsers = [0]"), "the block list emptied");
            Assert.Contains("DELETE /me/blocklist/1 -> ok", _players.Harness.ServerLog);

            player.Tap("BlockListViewModel", "Add");
            player.Type("AddBlockedBuddyViewModel", "BuddyName", "player1");
            player.Tap("AddBlockedBuddyViewModel", "BlockBuddy");
            Assert.Contains("You have successfully blocked player1.", Alert(player, "Block Successful"));
            player.Send("tap AlertViewModel Accept");
            player.Tap("AddBlockedBuddyViewModel", "NavigateBack");
            player.Tap("BlockedUserViewModel:Player1", "Unblock");
            player.Until(() => player.Look().Contains("BlockedUsers = [0]"), "the block list emptied again");
            player.Tap("BlockListViewModel", "NavigateBack");
            player.Tap("SubMenuHeaderViewModel", "NavigateBack");
        }

        // Job 37: with nobody signed in to Facebook, the gifts screen (from the header, and from the game/gifts deep
        // link) is empty and asks to connect; connecting is cancelled; accepting all with nothing in the inbox asks the
        // server to accept nothing, and sending all sends nothing.
        [Fact]
        public void GiftsAskForFacebookAndAreEmptyWithoutIt()
        {
            var player = _players.First;
            MainMenu(player);
            player.Tap("HeaderViewModel", "ShowGifts");
            var gifts = Alert(player, "Connect to Facebook");
            Assert.StartsWith("== AidViewModel\n  AidInbox = [0]\n  ShowAcceptAllButton = False\n  ShowEmptyNotice = True", gifts);
            player.Send("tap AlertViewModel Accept");
            player.Tap("AidViewModel", "AcceptAll");
            player.Until(() => _players.Harness.ServerLog.Contains("POST /aid/accept -> ok"), "the accept");
            player.Tap("AidViewModel", "SendAll");
            player.Tap("AidViewModel", "NavigateBack");

            MainMenu(player);
            player.Send("deeplink dice://game/gifts");
            Assert.StartsWith("== AidViewModel", Alert(player, "Connect to Facebook"));
            player.Send("tap AlertViewModel Dismiss");
            player.Tap("AidViewModel", "NavigateBack");
            Assert.DoesNotContain("/aid/send", _players.Harness.ServerLog);
        }

        // Job 38: the XP leaderboard ranks Player2, who scored in the game, above Player1, on the top page and the page
        // around the user; a page asked for past the end ends the paging; without Facebook the buddies' list is
        // placeholders.
        [Fact]
        public void XpLeaderboardRanksThePlayersByXp()
        {
            _players.Played();
            var player = _players.Second;
            MainMenu(player);
            TwoPlayers.Open(player, "HeaderViewModel", "ShowStats", "StatsHeaderViewModel");
            TwoPlayers.Open(player, "StatsXPLevelViewModel", "OpenLeaderboard", "StatsLeaderboardViewModel");
            var board = "";
            player.Until(() => (board = player.Look("StatsLeaderboardViewModel")).Contains("DeviceUser = {UserId=2, Rank=1"), "the leaderboard");
            Assert.Matches("GlobalEntries = \\[2\\]\n    - \\{UserId=2, Rank=1, Score=[1-9][0-9]*\\}\n    - \\{UserId=1, Rank=2, Score=0\\}", board);
            Assert.Contains("NearbyEntries = [2]", board);
            Assert.Contains("HasMoreGlobal = True", board);

            player.Tap("StatsLeaderboardViewModel", "LoadMoreGlobal");
            player.Until(() => player.Look("StatsLeaderboardViewModel").Contains("HasMoreGlobal = False"), "the end of the leaderboard");
            // Two taps on the nearby list's "more" row before its reply ask once for the rows past it: its end leaves
            // one placeholder more.
            var empty = int.Parse(TwoPlayers.Prop(player.Look("StatsLeaderboardViewModel"), "EmptyGlobalCells").Trim('[', ']'));
            var asked = _players.Harness.ServerLog.Split("GET /xp/leaderboard -> ok").Length;
            player.Send("tap StatsLeaderboardViewModel LoadMoreNearby");
            player.Send("tap StatsLeaderboardViewModel LoadMoreNearby");
            player.Until(() => _players.Harness.ServerLog.Split("GET /xp/leaderboard -> ok").Length > asked, "the nearby list's next page");
            Thread.Sleep(2000);
            Assert.Contains("EmptyGlobalCells = [" + (empty + 1) + "]", player.Look("StatsLeaderboardViewModel"));
            player.Tap("StatsLeaderboardViewModel", "ToggleBuddyList");
            player.Until(() => (board = player.Look("StatsLeaderboardViewModel")).Contains("IsGlobalList = False"), "the buddies' list");
            Assert.Contains("BuddiesEntries = [0]\n  EmptyGlobalCells", board);
            Assert.Contains("EmptyBuddyCells = [7]", board);
            Home(player);
        }

        // Job 39: nobody is signed in to Google Play, so the header's and the stats screen's leaderboard buttons and its
        // achievements cell take the code's not-signed-in path, with nothing thrown; signing in is cancelled and changes
        // nothing.
        [Fact]
        public void GooglePlayScreensWantASignIn()
        {
            var player = _players.First;
            MainMenu(player);
            var start = player.Errors.Length;
            const string NoLeaderboard = "Warning: Attempt to show leaderboard but not logged in";
            Warns(player, NoLeaderboard, () => player.Tap("HeaderViewModel", "ShowLeaderboard"));
            player.Tap("HeaderViewModel", "LoginGooglePlay");
            player.Until("GoogleAuthManager: Cancelled");
            Warns(player, NoLeaderboard, () => player.Tap("HeaderViewModel", "ShowLeaderboard"));

            TwoPlayers.Open(player, "HeaderViewModel", "ShowStats", "StatsHeaderViewModel");
            player.Until(() => player.Look().Contains("OfferGooglePlayAchievements = False"), "the stats screen");
            // Player1 has scored no XP, so all of level 2's 20 are still needed.
            var stats = "";
            player.Until(() => (stats = TwoPlayers.LookAt(player, "PlayerStatsViewModel")).Contains("PlayerXPData = {XpCount=0,"), "Player1's XP");
            Assert.Contains("XpUntillNextLevel = 20", stats);
            Warns(player, "Warning: Attempt to show achievements but not logged in", () => player.Tap("GoogleAchievementsCellViewModel", "ShowAchievements"));
            Warns(player, NoLeaderboard, () => player.Tap("SubMenuHeaderViewModel", "ShowLeaderboard"));
            Assert.DoesNotContain("Exception", player.Errors.Substring(start));
            Home(player);
        }

        // Waits for the main menu to be in, with no screen coming or going: the header's buttons and deep links act then.
        // A level reached in a game just played brings its overlay over the menu when the awards come in, which closes it.
        // A back tap on the finished game's board while that overlay slides in is not taken, so the board is left again.
        internal static void MainMenu(Player player)
        {
            player.Until(() =>
            {
                var shown = player.Look();
                if (shown.StartsWith("== LevelUpOverlayViewModel\n"))
                {
                    player.Send("tap LevelUpOverlayViewModel Continue");
                }
                else if (shown.StartsWith("== PVPGameboardSingleScreenViewModel"))
                {
                    player.Send("tap PVPGameboardSingleScreenViewModel NavigateBack");
                }
                return shown.StartsWith("== ApplicationRootViewModel") && shown.Contains("CurrentViewTransitioning = False");
            }, "the main menu");
        }

        // Back to the main menu a screen at a time, each tap once the screen on top has come in.
        internal static void Home(Player player)
        {
            player.Until(() =>
            {
                var top = TwoPlayers.Top(player);
                if (top.StartsWith("== ApplicationRootViewModel"))
                {
                    return true;
                }
                player.Send("tap " + top.Split(' ')[1] + " NavigateBack");
                player.Send("tap SubMenuHeaderViewModel NavigateBack");
                Thread.Sleep(1000);
                return false;
            }, "the main menu", 40);
        }

        // Does what the action does, and waits for the game to warn with that text once more.
        private static void Warns(Player player, string warning, Action action)
        {
            var before = player.Errors.Split(warning).Length;
            action();
            player.Until(() => player.Errors.Split(warning).Length > before, warning);
        }

        // Accepts the alerts shown over the screen until the one with that title shows; gives what the display shows.
        internal static string Alert(Player player, string title)
        {
            string shown = null;
            player.Until(() =>
            {
                shown = player.Look();
                if (shown.Contains("\n  Title = " + title + "\n"))
                {
                    return true;
                }
                if (shown.Contains("\n== AlertViewModel"))
                {
                    player.Send("tap AlertViewModel Accept");
                }
                return false;
            }, "the alert " + title);
            return shown;
        }
    }
}
