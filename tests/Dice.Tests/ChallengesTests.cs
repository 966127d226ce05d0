using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Dice.Tests
{
    // Dice Masters and Lucky Dice (jobs 48-51), through the Player and the server as the README runs them; each job's
    // player is a new guest on one server.
    public class ChallengesTests : IClassFixture<ChallengesTests.Server>
    {
        public sealed class Server : IDisposable
        {
            public readonly Harness Harness = new Harness("DiceUXV5");

            public void Dispose()
            {
                Harness.Dispose();
            }
        }

        private const string Tower = "DMSTowerViewModel";
        private const string PrePost = "DMSPrePostViewModel";
        private const string Board = "DMSGameBoardSingleScreenViewModel";
        private const string LuckyBoard = "LuckyDiceGameBoardSingleScreenViewModel";

        private readonly Harness _harness;

        public ChallengesTests(Server server)
        {
            _harness = server.Harness;
        }

        // 48: the lobby lists both towers, the Blitz Tower's with the time it has left, and the season; with a tower id
        // that isn't a number the first tower opens; a win shows in the season's history and the tower's streak.
        [Fact]
        public void TowersSeasonsAndHistory()
        {
            var player = _harness.Guest();
            var mark = _harness.ServerLog.Length;
            player.Send("deeplink dice://game/diceMaster/lobby/open");
            var lobby = Shows(player, "EventsDMSViewmodel", "DefeatedMasters = [0]");
            Assert.Contains("ActiveDMS = [2]", lobby);
            Assert.Contains("Season Ends in: ", lobby);
            Assert.Contains("TimeRemaining = Ends in: ", player.Look("DMSCellViewModel:2"));
            Assert.Contains("GET /dms/me/seasons -> ok", Since(mark));

            player.Send("deeplink dice://game/diceMaster/open?towerid=abc");
            Shows(player, Tower, "MastersDefeatedString = 0/5");
            player.Tap(Tower, "NavigateBack");
            Shows(player, "EventsDMSViewmodel", "ActiveDMS = [2]");

            player.Tap("DMSCellViewModel:2", "OpenTower");
            Shows(player, Tower, "MastersDefeatedString = 0/2");
            Play(player, Tower, "pveautoplaywin", PrePost, "DisplayState = 2");
            player.Tap(PrePost, "PostContinue");
            Shows(player, Tower, "MastersDefeatedString = 1/2");
            Assert.Contains("StreakLength = 1", Taps(player, Tower, "OpenStreakInfo", PrePost, "DisplayState = -2"));
            Taps(player, PrePost, "Back", Tower, "StreakLength = 1");
            player.Tap(Tower, "NavigateBack");
            Assert.Contains("HasRewards = True", Shows(player, "EventsDMSViewmodel", "DefeatedMasters = [1]"));
        }

        // 49: a turn played by hand and answered by the master; a triple replay with too few Bonus Rolls goes no
        // further than the client, and with enough draws the turn's dice again; a win pays the master's prize and moves
        // up the tower, whose next master waits, to be challenged now for its price, and shows in the lobby's season
        // history; a loss doesn't.
        [Fact]
        public void ChallengeAMaster()
        {
            var player = _harness.Guest();
            var mark = _harness.ServerLog.Length;
            player.Send("deeplink dice://game/diceMaster/open?towerid=101");
            Shows(player, Tower, "ChallengeButtonText = <size=40>Challenge</size>");
            player.Tap(Tower, "IssueChallenge");
            Assert.Contains("BotName = Rolling Rita", Shows(player, PrePost, "DisplayState = 0"));
            player.Tap(PrePost, "PreContinue");
            Turn(player, Board, 3);
            player.Tap("GameBoardCellViewModel:Chance", "PlayDice");
            player.Tap("GameBoardCellViewModel:Chance", "Submit");
            Shows(player, Board, "TurnsRemaining = 12");
            Assert.Contains("POST /me/towers/101/turns -> ok", Since(mark));

            Credit(player, "BonusRoll", 2);
            Turn(player, Board, 4);
            Shows(player, Board, "RollState = TripleReplay");
            player.Tap(Board, "Roll");
            Lacks(player, "1");
            Assert.Contains("CurrentRollSequenceNumber = 3", Shows(player, Board, "RollState = TripleReplay"));
            Assert.DoesNotContain("do-over", Since(mark));
            Credit(player, "BonusRoll", 1);
            player.Tap(Board, "Roll");
            Shows(player, Board, "CurrentRollSequenceNumber = -1");
            Assert.Contains("POST /me/towers/101/do-over -> ok", Since(mark));

            Play(player, Board, "pveautoplaywin", PrePost, "DisplayState = 2");
            Assert.True(Held(player, "Stars") >= 10, "the master's 10 Stars");
            player.Tap(PrePost, "PostContinue");
            var tower = Shows(player, Tower, "MastersDefeatedString = 1/5");
            Assert.Contains("CanPlay = False", tower);
            Assert.Contains("ChallengeButtonText = Challenge<size=30> <b>2</b>", tower);
            Taps(player, Tower, "NavigateBack", "ApplicationRootViewModel", "ActivePage");
            player.Send("deeplink dice://game/diceMaster/lobby/open");
            Shows(player, "EventsDMSViewmodel", "DefeatedMasters = [1]");
            player.Until("DiceMasterName = Rolling Rita", "look DMSRewardCellViewModel");
            Assert.DoesNotContain("at DMSRewardCellViewModel", player.Errors);

            player.Send("deeplink dice://game/diceMaster/open?towerid=102");
            Shows(player, Tower, "MastersDefeatedString = 0/2");
            Play(player, Tower, "pveautoplaylose", PrePost, "DisplayState = 1");
            player.Tap(PrePost, "PostContinue");
            Shows(player, Tower, "MastersDefeatedString = 0/2");

            // The challenge closes while a turn is on the board: the server refuses the turn, and the board takes it
            // back whole.
            var closes = DateTime.UtcNow.AddSeconds(21);
            Taps(player, Tower, "IssueChallenge", PrePost, "DisplayState = 0");
            player.Tap(PrePost, "PreContinue");
            Shows(player, Board, "IsSubmittingTurn = False");
            Turn(player, Board, 3);
            player.Tap("GameBoardCellViewModel:Chance", "PlayDice");
            Thread.Sleep(closes > DateTime.UtcNow ? closes - DateTime.UtcNow : TimeSpan.Zero);
            player.Tap("GameBoardCellViewModel:Chance", "Submit");
            TwoPlayers.AlertSays(player, "no longer playable");
            Assert.Contains("POST /me/towers/102/turns -> Error", Since(mark));
            Shows(player, Board, "TurnsRemaining = 13");

            // The next master paid for and beaten ends the first tier: both of its masters show complete.
            player.Send("deeplink dice://game/diceMaster/open?towerid=101");
            Shows(player, Tower, "MastersDefeatedString = 1/5");
            Credit(player, "DiamondDice", 2);
            Taps(player, Tower, "IssueChallenge", PrePost, "DisplayState = -1");
            player.Tap(PrePost, "PayAhead");
            Shows(player, PrePost, "DisplayState = 0");
            player.Tap(PrePost, "PreContinue");
            Play(player, Board, "pveautoplaywin", PrePost, "DisplayState = 2");
            Taps(player, PrePost, "PostContinue", Tower, "MastersDefeatedString = 2/5");
            player.Until(() => Regex.Matches(player.Look(), "MasterComplete = True").Count == 2, "the first tier's two masters complete");
        }

        // 50: on the Blitz Tower, a fresh start during a game and after a loss, each refused without its Bonus Roll and
        // then paid; starting over from the bottom; on the Classic Tower, paying ahead of the wait, refused and then
        // paid; the Blitz Tower expired: its challenge can't be opened, and on the app's next start it is saved for its
        // price.
        [Fact]
        public void SaveAFailedRun()
        {
            var player = _harness.Guest();
            var mark = _harness.ServerLog.Length;
            player.Send("deeplink dice://game/diceMaster/open?towerid=102");
            Shows(player, Tower, "MastersDefeatedString = 0/2");
            Play(player, Tower, "pveautoplaywin", PrePost, "DisplayState = 2");
            NoneLeft(player, "BonusRoll");
            player.Tap(PrePost, "PostContinue");
            Taps(player, Tower, "IssueChallenge", PrePost, "DisplayState = 0");
            player.Tap(PrePost, "PreContinue");
            Turn(player, Board, 3);
            player.Tap("GameBoardCellViewModel:FiveOfAKind", "PlayDice");
            player.Tap("GameBoardCellViewModel:FiveOfAKind", "Submit");
            Shows(player, Board, "CanRewind = True");
            player.Tap(Board, "RequestRewindDMSGame");
            Lacks(player, "1");
            Credit(player, "BonusRoll", 1);
            Assert.DoesNotContain("/rewind", Since(mark));
            player.Tap(Board, "RequestRewindDMSGame");
            Shows(player, Board, "TurnsRemaining = 13");
            Assert.Contains("POST /me/towers/102/rewind -> ok", Since(mark));

            Play(player, Board, "pveautoplaylose", PrePost, "FreshStartAvailable = True");
            NoneLeft(player, "BonusRoll");
            player.Tap(PrePost, "RequestDmsFreshStart");
            Lacks(player, "1");
            Credit(player, "BonusRoll", 1);
            Assert.DoesNotContain("/resurrect", Since(mark));
            player.Tap(PrePost, "RequestDmsFreshStart");
            Assert.Contains("StreakLength = 1", Shows(player, PrePost, "DisplayState = -4"));
            Assert.Contains("POST /me/towers/102/resurrect -> ok", Since(mark));
            player.Tap(PrePost, "PreContinue");
            Play(player, Board, "pveautoplaylose", PrePost, "DisplayState = 1");
            player.Tap(PrePost, "ResetDmsGame");
            Assert.Contains("StreakLength = 0", Shows(player, Tower, "MastersDefeatedString = 1/2"));
            Play(player, Tower, "pveautoplaywin", PrePost, "DisplayState = 2");
            player.Tap(PrePost, "PostContinue");
            var expiry = DateTime.UtcNow.AddSeconds(21);

            player.Send("deeplink dice://game/diceMaster/open?towerid=101");
            Shows(player, Tower, "MastersDefeatedString = 0/5");
            Play(player, Tower, "pveautoplaywin", PrePost, "DisplayState = 2");
            NoneLeft(player, "DiamondDice");
            NoneLeft(player, "BonusRoll");
            player.Tap(PrePost, "PostContinue");
            Assert.Contains("PayAheadText = Use 2", Taps(player, Tower, "IssueChallenge", PrePost, "DisplayState = -1"));
            player.Tap(PrePost, "PayAhead");
            Lacks(player, "2");
            Credit(player, "DiamondDice", 2);
            Assert.DoesNotContain("/pay-ahead", Since(mark));
            Taps(player, Tower, "IssueChallenge", PrePost, "DisplayState = -1");
            player.Tap(PrePost, "PayAhead");
            Shows(player, PrePost, "DisplayState = 0");
            Assert.Contains("POST /me/towers/101/pay-ahead -> ok", Since(mark));

            Thread.Sleep(expiry > DateTime.UtcNow ? expiry - DateTime.UtcNow : TimeSpan.Zero);
            player.Tap(PrePost, "Back");
            player.Send("deeplink dice://game/diceMaster/open?towerid=102");
            Shows(player, Tower, "MastersDefeatedString = 1/2");
            Taps(player, Tower, "IssueChallenge", Tower, "Message = The game could not be opened.");
            Assert.Contains("GET /me/towers/102 -> Error 9001 (410)", Since(mark));
            mark = _harness.ServerLog.Length;
            player.Dispose();
            player = _harness.Start(player.DataPath);
            player.Until("SaveProgressText = Save Progress 1", "look TowerExpiredPromptViewModel", 60);
            player.Tap("TowerExpiredPromptViewModel", "SaveProgress");
            Lacks(player, "1");
            Credit(player, "BonusRoll", 1);
            Assert.DoesNotContain("/reset", Since(mark));
            player.Tap("TowerExpiredPromptViewModel", "SaveProgress");
            player.Until(() => Since(mark).Contains("POST /me/towers/102/reset -> ok"), "the progress saved");
        }

        // 51: the challenge confirmed and played, a turn by hand; a loss, a retry refused for its fee and then paid; a
        // triple replay; a win pays the prize and gives the Lucky Dice buff; the console's commands act.
        [Fact]
        public void LuckyDice()
        {
            var player = _harness.Guest();
            var mark = _harness.ServerLog.Length;
            player.Send("deeplink dice://game/luckydiceevent");
            Shows(player, "LuckyDiceConfirmDialogViewModel", "NumDice = 0");
            player.Tap("LuckyDiceConfirmDialogViewModel", "Ok");
            Shows(player, LuckyBoard, "TurnsRemaining = 13");
            Turn(player, LuckyBoard, 3);
            player.Tap("GameBoardCellViewModel:Chance", "PlayDice");
            player.Tap("GameBoardCellViewModel:Chance", "Submit");
            Shows(player, LuckyBoard, "TurnsRemaining = 12");
            Assert.Contains("POST /boss-challenges/norsavan-lucky-dice/game/turn -> ok", Since(mark));
            Play(player, LuckyBoard, "pveautoplaylose", LuckyBoard, "IsGameOver = True");
            NoneLeft(player, "BonusRoll");
            var stars = Held(player, "Stars");

            player.Send("deeplink dice://game/luckydiceevent");
            Shows(player, "LuckyDiceConfirmDialogViewModel", "NumDice = 3");
            player.Tap("LuckyDiceConfirmDialogViewModel", "Ok");
            player.Until(() => Since(mark).Contains("/retry -> Error 6001"), "the retry refused");
            Credit(player, "BonusRoll", 6);
            player.Send("deeplink dice://game/luckydiceevent");
            Shows(player, "LuckyDiceConfirmDialogViewModel", "NumDice = 3");
            player.Tap("LuckyDiceConfirmDialogViewModel", "Ok");
            Shows(player, LuckyBoard, "TurnsRemaining = 13");
            Assert.Contains("POST /boss-challenges/norsavan-lucky-dice/retry -> ok", Since(mark));

            Turn(player, LuckyBoard, 4);
            Shows(player, LuckyBoard, "RollState = TripleReplay");
            player.Tap(LuckyBoard, "Roll");
            Shows(player, LuckyBoard, "CurrentRollSequenceNumber = -1");
            Assert.Contains("POST /boss-challenges/norsavan-lucky-dice/game/do-over -> ok", Since(mark));
            Play(player, LuckyBoard, "pveautoplaywin", LuckyBoard, "IsLuckyDiceBuffActive = True");
            Assert.True(Held(player, "Stars") >= stars + 20, "the win's 20 Stars");
            Assert.Contains("GET /me/buffs/active -> ok", Since(mark));

            player.Send("toggleluckydicebuff");
            Shows(player, LuckyBoard, "IsLuckyDiceBuffActive = False");
            player.Send("reset_luckydicegame");
            Shows(player, LuckyBoard, "IsGameOver = False");
            Assert.Contains("POST /boss-challenges/norsavan-lucky-dice/reset -> ok", Since(mark));
        }

        // The tower's scroll handler, destroyed with its screen, no longer answers the tower's events.
        [Fact]
        public void TowerScrollHandlerLeavesTheTowerEventsWhenDestroyed()
        {
            var scroll = new UnityEngine.GameObject("tower scroll");
            scroll.AddComponent<UnityEngine.UI.ScrollRect>();
            scroll.AddComponent<DmsTowerScrollHandler>();
            UnityEngine.Object.DestroyImmediate(scroll);
            var handled = new HandledCounter();
            TorneVik.Client.Services.DomainEvents.EventObserver = handled;
            TorneVik.Client.Services.DomainEvents.Raise(new DMSTowerViewModel.TowerViewReadyEvent());
            TorneVik.Client.Services.DomainEvents.Raise(new DMSTowerViewModel.NewTowerSetEvent());
            TorneVik.Client.Services.DomainEvents.EventObserver = null;
            Assert.Equal(0, handled.Count);
        }

        private sealed class HandledCounter : TorneVik.Client.Services.IDomainEventObserver
        {
            public int Count;

            public void OnRaise(TorneVik.Common.IDomainEvent evt)
            {
            }

            public void OnHandle(TorneVik.Common.IDomainEventHandler handler, TorneVik.Common.IDomainEvent evt)
            {
                Count++;
            }
        }

        // What the screen on top shows once it is the view and shows the text.
        private static string Shows(Player player, string view, string text)
        {
            string shown = null;
            player.Until(() => (shown = player.Look()).StartsWith("== " + view) && shown.Contains(text), view + " with " + text);
            return shown;
        }

        // Taps until the screen on top is the view and shows the text, as a player taps again a button that didn't
        // answer while the screen was still moving.
        private static string Taps(Player player, string view, string command, string screen, string text)
        {
            string shown = null;
            player.Until(() =>
            {
                player.Send("tap " + view + " " + command);
                return (shown = player.Look()).StartsWith("== " + screen) && shown.Contains(text);
            }, screen + " with " + text);
            return shown;
        }

        // The code's path for too little currency: the popup that says how much more is needed, dismissed.
        private static void Lacks(Player player, string quantity)
        {
            Shows(player, "InsufficientInventoryViewModel", "You need an additional " + quantity + " ");
            player.Tap("InsufficientInventoryViewModel", "Dismiss");
        }

        // How many of the commodity the player holds, once the inventory fetched after the game's last turn (with the
        // prize box of each weekly milestone that the game's points reached) has come in, a round trip ago.
        private int Held(Player player, string key)
        {
            player.Until(() =>
            {
                var log = _harness.ServerLog;
                return log.IndexOf("GET /inventory/me/inventory -> ok", log.LastIndexOf("/autoplay -> ok", StringComparison.Ordinal), StringComparison.Ordinal) >= 0;
            }, "the inventory after the game");
            player.Until("Nothing shown: no InventoryEnd", "look InventoryEnd");
            var from = player.Log.Length;
            player.Send("inventory");
            player.Until("Nothing shown: no InventoryEnd", "look InventoryEnd");
            var held = Regex.Match(player.Log.Substring(from), "^" + key + ": (\\d+)", RegexOptions.Multiline).Groups[1].Value;
            return held == "" ? 0 : int.Parse(held);
        }

        // Spends all of the commodity that the player holds at the game's end, at the server and on the player.
        private void NoneLeft(Player player, string key)
        {
            var held = Held(player, key);
            if (held > 0)
            {
                Credit(player, key, -held);
                player.Until(key + ": 0", "inventory");
            }
        }

        // Credits (or debits) the commodity, and waits until the server has taken it: the player queues the request.
        private void Credit(Player player, string key, int amount)
        {
            var mark = _harness.ServerLog.Length;
            player.Send("credit " + key + " " + amount);
            player.Until(() => Since(mark).Contains("POST /inventory/adjust -> ok"), "the " + key + " credited");
        }

        // What the server logged from the mark on.
        private string Since(int mark)
        {
            return _harness.ServerLog.Substring(mark);
        }

        // Rolls as many times as asked, holding the first die after the first roll.
        private static void Turn(Player player, string board, int rolls)
        {
            for (var roll = 0; roll < rolls; roll++)
            {
                player.Tap(board, "Roll");
                Thread.Sleep(500);
                if (roll == 0)
                {
                    player.Tap(board, "ToggleDieHeld", "0");
                }
            }
        }

        // Challenges the tower's master (or goes on with the board's game), rolls, picks Sixes and lets the console play
        // the rest of the game; the screen that shows the result then.
        private static string Play(Player player, string from, string autoplay, string view, string result)
        {
            if (from == Tower)
            {
                Taps(player, Tower, "IssueChallenge", PrePost, "DisplayState = 0");
                player.Tap(PrePost, "PreContinue");
            }
            var board = from == Tower ? Board : from;
            Shows(player, board, "IsSubmittingTurn = False");
            Turn(player, board, 1);
            player.Tap("GameBoardCellViewModel:Sixes", "PlayDice");
            player.Send(autoplay);
            return Shows(player, view, result);
        }
    }
}
