using System;
using Xunit;

namespace Dice.Tests
{
    // One server, with DiceUXV5 on, and two guests, Player1 and Player2, on the main menu.
    public sealed class SocialPlayers : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5");
        public readonly Player First;
        public readonly Player Second;

        public SocialPlayers()
        {
            First = Harness.Guest();
            Second = Harness.Guest();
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

        // Job 36: Player2 blocks Player1 by name from Settings; blocking again says already blocked, and a name nobody
        // has says not found; the block list shows Player1 under its letter, and unblocking empties it.
        [Fact]
        public void BlockListBlocksAndUnblocksByName()
        {
            var player = _players.Second;
            MainMenu(player);
            player.Tap("HeaderViewModel", "ShowSettings");
            player.Tap("SettingsViewModel", "ManageBlockedUsers");
            player.Tap("BlockListViewModel", "Add");
            player.Type("AddBlockedBuddyViewModel", "BuddyName", "player1");
            player.Tap("AddBlockedBuddyViewModel", "BlockBuddy");
            Assert.Contains("You have successfully blocked player1.", Alert(player, "Block Successful"));
            player.Tap("AddBlockedBuddyViewModel", "BlockBuddy");
            Alert(player, "User Already Blocked");
            player.Type("AddBlockedBuddyViewModel", "BuddyName", "Nobody");
            player.Tap("AddBlockedBuddyViewModel", "BlockBuddy");
            Alert(player, "User Not Found");
            player.Send("tap AlertViewModel Accept");

            player.Tap("AddBlockedBuddyViewModel", "NavigateBack");
            player.Until(() => player.Look().Contains("BlockedUsers = [2]\n    - P\n    - {Id=1, Name=Player1}"), "Player1 blocked");
            player.Tap("BlockedUserViewModel:Player1", "Unblock");
            player.Until(() => player.Look().Contains("BlockedUsers = [0]"), "the block list emptied");
            Assert.Contains("DELETE /me/blocklist/1 -> ok", _players.Harness.ServerLog);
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

        // Job 38: the XP leaderboard ranks both players, the top page and the page around the user; a page asked for past
        // the end (sent with the next request of high priority, here an inventory credit) ends the paging; without
        // Facebook the buddies' list is placeholders.
        [Fact]
        public void XpLeaderboardRanksThePlayers()
        {
            var player = _players.First;
            MainMenu(player);
            player.Tap("HeaderViewModel", "ShowStats");
            player.Tap("StatsXPLevelViewModel", "OpenLeaderboard");
            var board = "";
            player.Until(() => (board = player.Look("StatsLeaderboardViewModel")).Contains("DeviceUser = {UserId=1"), "the leaderboard");
            Assert.Contains("GlobalEntries = [2]\n    - {UserId=1, Rank=1, Score=0}\n    - {UserId=2, Rank=2, Score=0}", board);
            Assert.Contains("NearbyEntries = [2]", board);
            Assert.Contains("HasMoreGlobal = True", board);

            player.Tap("StatsLeaderboardViewModel", "LoadMoreGlobal");
            player.Send("credit BonusRoll 1");
            player.Until(() => player.Look("StatsLeaderboardViewModel").Contains("HasMoreGlobal = False"), "the end of the leaderboard");
            player.Tap("StatsLeaderboardViewModel", "ToggleBuddyList");
            board = "";
            player.Until(() => (board = player.Look("StatsLeaderboardViewModel")).Contains("IsGlobalList = False"), "the buddies' list");
            Assert.Contains("BuddiesEntries = [0]\n  EmptyGlobalCells", board);
            Assert.Contains("EmptyBuddyCells = [7]", board);
            player.Tap("SubMenuHeaderViewModel", "NavigateBack");
            player.Tap("SubMenuHeaderViewModel", "NavigateBack");
        }

        // Job 39: nobody is signed in to Google Play, so the header's and Settings' leaderboard buttons and the stats
        // screen's achievements cell take the code's not-signed-in path; signing in is cancelled and changes nothing.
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

            player.Tap("HeaderViewModel", "ShowStats");
            player.Until(() => player.Look().Contains("OfferGooglePlayAchievements = False"), "the stats screen");
            Warns(player, "Warning: Attempt to show achievements but not logged in", () => player.Tap("GoogleAchievementsCellViewModel", "ShowAchievements"));
            Warns(player, NoLeaderboard, () => player.Tap("SubMenuHeaderViewModel", "ShowLeaderboard"));
            Assert.DoesNotContain("Exception", player.Errors.Substring(start));
            player.Tap("SubMenuHeaderViewModel", "NavigateBack");
        }

        // Waits for the main menu to be in, with no screen coming or going: the header's buttons and deep links act then.
        private static void MainMenu(Player player)
        {
            player.Until(() =>
            {
                var shown = player.Look();
                return shown.StartsWith("== MainMenuViewModel") && shown.Contains("CurrentViewTransitioning = False");
            }, "the main menu");
        }

        // Does what the action does, and waits for the game to warn with that text once more.
        private static void Warns(Player player, string warning, Action action)
        {
            var before = player.Errors.Split(warning).Length;
            action();
            player.Until(() => player.Errors.Split(warning).Length > before, warning);
        }

        // Accepts the alerts shown over the screen until the one with that title shows; gives what the display shows.
        private static string Alert(Player player, string title)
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
