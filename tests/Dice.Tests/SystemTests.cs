using System.Text.RegularExpressions;
using Xunit;

namespace Dice.Tests
{
    // One server, which names a newer client version (5.1.0), and one guest for the system jobs (66-69).
    public sealed class SystemFixture : System.IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5", "RecurringChallenges", "PvPWagering", "presence", "clientversion=5.1.0");
        public readonly Player Guest;
        public readonly int UserId;

        public SystemFixture()
        {
            Guest = Harness.Guest();
            // The server numbers accounts from 1, and this guest is its first.
            UserId = 1;
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    public class SystemTests : IClassFixture<SystemFixture>
    {
        private readonly SystemFixture _fixture;

        public SystemTests(SystemFixture fixture)
        {
            _fixture = fixture;
        }

        private static string Turn(int recipient, string game, string guid)
        {
            return "{\"Message\":{\"Type\":\"Turn\",\"GameId\":\"" + game + "\",\"RecipientId\":" + recipient + ",\"Params\":{\"NotificationGuid\":\"" + guid + "\"}}}";
        }

        // Job 66: a turn push for the user downloads its game; one for another user, and one whose message is not
        // JSON, are dropped as the code logs them. A server event reaches the client over the realtime channel,
        // joined with the server's signature.
        [Fact]
        public void PushesReachTheGameAndServerEventsTheRealtimeChannel()
        {
            var player = _fixture.Guest;
            player.Send("push " + Turn(_fixture.UserId, "41", "t1"));
            player.Until(() => _fixture.Harness.ServerLog.Contains("/games/41"), "GET games/41");
            player.Until("recipient is not the logged in user", "push " + Turn(_fixture.UserId + 100, "42", "t2"));
            Assert.DoesNotContain("/games/42", _fixture.Harness.ServerLog);
            player.Until("failed to parse push notification", "push {\"Message\":\"not a message\"}");

            player.Send("log trace");
            player.Until("OnEventReceived GiftingGameAvailableEvent", "ggEvent VanityDice.Gold");
            player.Send("log info");
            Assert.Contains("realtime private-" + _fixture.UserId + " <- GiftingGameAvailableEvent (1 socket)", _fixture.Harness.ServerLog);
        }

        // Job 67: a new push token re-opens the session with it; the counters' commands answer.
        [Fact]
        public void NewPushTokenReopensTheSession()
        {
            var player = _fixture.Guest;
            player.Send("pushtoken token-1");
            player.Until("Opening session with push token [token-1]");
            player.Until("Session count: 1", "currentPushSessionCount");
            player.Until("Number of games won: 0", "currentNumberOfGamesWonForPush");
        }

        // Job 68: the server's newer version brings the update prompt; UpdateApp opens the store, Dismiss closes it.
        [Fact]
        public void NewerClientVersionOffersTheUpdate()
        {
            var player = _fixture.Guest;
            player.Until(() => player.Look("UpdateAppViewModel").Contains("Title = Update available"), "the update prompt");
            player.Tap("UpdateAppViewModel", "UpdateApp");
            player.Until("Opening URL market://details?id=com.game.dice");
            player.Tap("UpdateAppViewModel", "Dismiss");
            player.Until("Nothing shown: no UpdateAppViewModel", "look UpdateAppViewModel");
        }

        // Job 69: the catalog's settings and content manifest arrive; inventory follows a credit.
        [Fact]
        public void SettingsContentAndInventorySync()
        {
            var player = _fixture.Guest;
            player.Until("toast_passed_buddy_cooldown = 20", "listconfig");
            Assert.Contains("GET /content/Desktop/High -> ok", _fixture.Harness.ServerLog);
            player.Send("credit Stars 5");
            player.Until("Stars", "inventory");
        }
    }
}
