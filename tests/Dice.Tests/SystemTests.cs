using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Dice.Tests
{
    // One server, which names a newer client version (5.1.0), a guest for the system jobs (66-69), and a second guest
    // who starts the games that the first is sent pushes of.
    public sealed class SystemFixture : System.IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5", "RecurringChallenges", "PvPWagering", "presence", "clientversion=5.1.0");
        public readonly Player Guest;
        public readonly Player Other;

        public SystemFixture()
        {
            Guest = Harness.Guest();
            Other = Harness.Guest();
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    public class SystemTests : IClassFixture<SystemFixture>
    {
        // The server numbers accounts from 1: the first guest is 1, the second 2.
        private const int GuestId = 1;

        private readonly SystemFixture _fixture;

        public SystemTests(SystemFixture fixture)
        {
            _fixture = fixture;
        }

        private static string Push(string type, string game, int recipient, string guid)
        {
            return "{\"Message\":{\"Type\":\"" + type + "\",\"GameId\":\"" + game + "\",\"RecipientId\":" + recipient + ",\"Params\":{\"NotificationGuid\":\"" + guid + "\"}}}";
        }

        // What the line prints now ("Nothing shown: ..." for a look at a hidden view).
        private static string Print(Player player, string line)
        {
            var from = player.Log.Length;
            player.Send(line);
            Thread.Sleep(500);
            return player.Log.Substring(from);
        }

        // Sends the line until what it prints matches.
        private static void Sees(Player player, string line, string pattern)
        {
            player.Until(() => Regex.IsMatch(Print(player, line), pattern), line + ": " + pattern);
        }

        // Sends the line until the player warns of the text (the game's warnings go to standard error).
        private static void Warns(Player player, string line, string text)
        {
            var before = Regex.Matches(player.Errors, Regex.Escape(text)).Count;
            player.Until(() =>
            {
                player.Send(line);
                Thread.Sleep(500);
                return Regex.Matches(player.Errors, Regex.Escape(text)).Count > before;
            }, text);
        }

        // The player starts a game from the deep link (the server pairs him with the other guest): its board, his turn.
        private static string NewGame(Player player)
        {
            var before = Regex.Matches(player.Log, @"GameId=(\d+)").Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max();
            player.Send("deeplink dice://game/random/start");
            var game = 0;
            player.Until(() =>
            {
                var look = Print(player, "look PVPGameboardSingleScreenViewModel");
                game = int.Parse("0" + Regex.Match(look, @"Game = \{[^\n]*?GameId=(\d+)").Groups[1].Value);
                return game > before && look.Contains("CanRoll = True");
            }, "the new game's board");
            return game.ToString();
        }

        // Three rolls, holding a die, each once the last has landed, so that the game's prompts to use every roll and
        // to hold dice stay away.
        private static void PlayTurn(Player player)
        {
            const string board = "PVPGameboardSingleScreenViewModel";
            player.Tap(board, "Roll");
            Sees(player, "look " + board, "RollsRemaining = 2");
            player.Tap(board, "ToggleDieHeld", "0");
            player.Tap(board, "Roll");
            Sees(player, "look " + board, "RollsRemaining = 1");
            player.Tap(board, "Roll");
            Sees(player, "look " + board, "RollsRemaining = 0");
            player.Tap("GameBoardCellViewModel:Chance", "PlayDice");
            player.Tap("GameBoardCellViewModel:Chance", "Submit");
            Sees(player, "look " + board, "IsPlayerTurn = False");
        }

        // Jobs 66 and 67. A new push token re-opens the guest's session (the server then pairs the other guest's new
        // game with him); the opponent plays a turn, and a turn push downloads that game, which the guest's games then
        // hold with the opponent's move; a push for another user and one whose message is not a message are dropped as
        // the code logs them; a chat push that the guest opens shows the game and its chat. The guest forfeits: the
        // game's end reaches both players' realtime channels (XP, and the achievements now ready, which the game
        // reloads its awards for; and the debug menu's test event the guest's, which opens the gift panel of its die), and the opponent, opening the game from
        // the forfeit's push, has his first win: the push approval prompt, whose approval asks the platform, which
        // denies it.
        [Fact]
        public void PushesOpenTheGameAndTheWinnerIsAskedForPush()
        {
            var guest = _fixture.Guest;
            var other = _fixture.Other;
            var opens = Regex.Matches(_fixture.Harness.ServerLog, "POST /device/open -> ok").Count;
            guest.Send("pushtoken token-1");
            guest.Until("Opening session with push token [token-1]");
            guest.Until(() => Regex.Matches(_fixture.Harness.ServerLog, "POST /device/open -> ok").Count > opens, "POST device/open");
            var game = NewGame(other);
            PlayTurn(other);

            guest.Send("push " + Push("Turn", game, GuestId, "turn-" + game));
            guest.Until(() => _fixture.Harness.ServerLog.Contains("GET /games/" + game + " -> ok"), "GET games/" + game);
            Sees(guest, "logallgames", "GameId=" + game + " OpponentName=Player2 IsGameOver=False LastMove=[0-9]+, ");
            Warns(guest, "push " + Push("Turn", "999", GuestId + 100, "other-" + game), "recipient is not the logged in user");
            Warns(guest, "push {\"Message\":\"not a message\"}", "failed to parse push notification");
            Assert.DoesNotContain("/games/999", _fixture.Harness.ServerLog);

            guest.Send("openpush " + Push("MessageNew", game, GuestId, "chat-" + game));
            Sees(guest, "look ChatViewModel", "GameId=" + game);
            guest.Tap("ChatViewModel", "CloseChat");
            Sees(guest, "look PVPGameboardSingleScreenViewModel", "LastOpponentTurnPlayed = (?!No turns)");

            guest.Send("log trace");
            var awardsLoads = Regex.Matches(_fixture.Harness.ServerLog, "GET /me/achievements -> ok").Count;
            guest.Tap("PVPGameboardSingleScreenViewModel", "ForfeitButton");
            // Alerts that came before (the tournaments' history, which nobody serves) are accepted on the way.
            guest.Until(() =>
            {
                var alert = Print(guest, "look AlertViewModel");
                guest.Send("tap AlertViewModel Accept");
                return alert.Contains("Title = Forfeiting");
            }, "the forfeit's confirmation");
            guest.Until("OnEventReceived XpChangedEvent");
            guest.Until("OnEventReceived AchievementsReadyToCompleteEvent");
            guest.Until(() => Regex.Matches(_fixture.Harness.ServerLog, "GET /me/achievements -> ok").Count > awardsLoads, "the awards reloaded");
            guest.Until("OnEventReceived GiftingGameAvailableEvent", "ggEvent VanityDice.Flame");
            Sees(guest, "look RecurringChallengeGiftDuplicateViewModel", "GiftPanelSubTitle = FLAME DICE");
            guest.Send("log info");
            foreach (var user in new[] { GuestId, GuestId + 1 })
            {
                Assert.Contains("realtime private-" + user + " <- XpChangedEvent (1 socket)", _fixture.Harness.ServerLog);
                Assert.Contains("realtime private-" + user + " <- AchievementsReadyToCompleteEvent (1 socket)", _fixture.Harness.ServerLog);
            }

            other.Send("openpush " + Push("Forfeit", game, GuestId + 1, "forfeit-" + game));
            Sees(other, "look PushApprovalViewModel", "PromptTitle = Enable push notifications[?]");
            other.Until("Number of games won: 1", "currentNumberOfGamesWonForPush");
            other.Tap("PushApprovalViewModel", "ApprovePushNotifications");
            other.Until("Push notifications denied: POST_NOTIFICATIONS");
            other.Until("Nothing shown: no PushApprovalViewModel", "look PushApprovalViewModel");
        }

        // Job 67: a third guest, back for a second session, plays his first turn of it: the prompt, which Dismiss closes.
        [Fact]
        public void TurnOfASecondSessionBringsThePushPrompt()
        {
            var third = _fixture.Harness.Guest();
            third.Dispose();
            third = _fixture.Harness.Start(third.DataPath);
            Sees(third, "look", "== ApplicationRootViewModel");
            third.Until("Session count: 2", "currentPushSessionCount");
            NewGame(third);
            PlayTurn(third);
            Sees(third, "look PushApprovalViewModel", "PromptTitle = Enable push notifications[?]");
            third.Tap("PushApprovalViewModel", "Dismiss");
            third.Until("Nothing shown: no PushApprovalViewModel", "look PushApprovalViewModel");
        }

        // Job 68: the server's newer version brings the update prompt; UpdateApp opens the store, Dismiss closes it.
        [Fact]
        public void NewerClientVersionOffersTheUpdate()
        {
            var player = _fixture.Guest;
            Sees(player, "look UpdateAppViewModel", "Title = Update available");
            player.Tap("UpdateAppViewModel", "UpdateApp");
            player.Until("Opening URL market://details?id=com.game.dice");
            player.Tap("UpdateAppViewModel", "Dismiss");
            player.Until("Nothing shown: no UpdateAppViewModel", "look UpdateAppViewModel");
        }

        // Job 69: the catalog's settings arrive; the content manifest too, and the community event's package, which is
        // unpacked into the content cache; inventory follows a credit.
        [Fact]
        public void SettingsContentAndInventorySync()
        {
            var player = _fixture.Guest;
            player.Until("toast_passed_buddy_cooldown = 20", "listconfig");
            Assert.Contains("GET /content/Desktop/High -> ok", _fixture.Harness.ServerLog);
            var colours = System.IO.Path.Combine(player.DataPath, "DownloadableContent", "CommunityEvent>spring-roll", "ColorSettings.json");
            player.Until(() => System.IO.File.Exists(colours), "the community event's content unpacked");
            player.Send("credit Stars 5");
            Sees(player, "inventory", "Stars: [1-9]");
        }
    
        private int Downloads(string game)
        {
            return Regex.Matches(_fixture.Harness.ServerLog, "GET /games/" + game + " -> ok").Count;
        }

        // RemoteNotificationManager raises a notification's guid once, and a chat push that the user didn't open the
        // game from downloads no game; other game pushes (a nudge) do, and so does each push that has no guid.
        [Fact]
        public void APushIsHandledOnceAndAChatPushOnlyWhenOpened()
        {
            var guest = _fixture.Guest;
            var game = NewGame(guest);
            var before = Downloads(game);
            guest.Send("push " + Push("Turn", game, GuestId, "once-" + game));
            guest.Until(() => Downloads(game) == before + 1, "the turn push's download");
            guest.Send("push " + Push("Turn", game, GuestId, "once-" + game));
            guest.Send("push " + Push("MessageNew", game, GuestId, "chat-unopened-" + game));
            guest.Send("push " + Push("Nudge", game, GuestId, "nudge-" + game));
            guest.Until(() => Downloads(game) == before + 2, "the nudge's download");
            guest.Send("push " + Push("Invite", game, GuestId, "invite-" + game));
            guest.Until(() => Downloads(game) == before + 3, "the invite's download");
            Assert.Equal(before + 3, Downloads(game));
            var noGuid = "push {\"Message\":{\"Type\":\"Turn\",\"GameId\":\"" + game + "\",\"RecipientId\":" + GuestId + "}}";
            guest.Send(noGuid);
            guest.Until(() => Downloads(game) == before + 4, "the download of a push with no guid");
            guest.Send(noGuid);
            guest.Until(() => Downloads(game) == before + 5, "the download of a second push with no guid");
            guest.Tap("PVPGameboardSingleScreenViewModel", "NavigateBack");
        }

        // AuthenticationManager re-opens the session for a new push token only (the same token again opens nothing),
        // and each open's answer offers the update again.
        [Fact]
        public void OnlyANewPushTokenReopensTheSession()
        {
            var guest = _fixture.Guest;
            guest.Tap("UpdateAppViewModel", "Dismiss");
            guest.Until("Nothing shown: no UpdateAppViewModel", "look UpdateAppViewModel");
            guest.Send("pushtoken same-token");
            guest.Until("Opening session with push token [same-token]");
            Sees(guest, "look UpdateAppViewModel", "Title = Update available");
            guest.Send("pushtoken same-token");
            guest.Until("Push token: same-token");
            guest.Until("Opening session with push token [new-token]", "pushtoken new-token");
            Assert.Single(Regex.Matches(guest.Log, Regex.Escape("Opening session with push token [same-token]")));
        }
    }
}
