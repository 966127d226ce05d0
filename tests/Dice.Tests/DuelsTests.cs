using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Dice.Tests
{
    // Dice Duels (jobs 46-47), through the Player and the server as the README runs them: two guests on one server,
    // each the other's opponent.
    public class DuelsTests : IClassFixture<DuelsTests.Server>
    {
        public sealed class Server : IDisposable
        {
            public readonly Harness Harness = new Harness("DiceUXV5");
            public readonly Player Ann;
            public readonly Player Bob;

            public Server()
            {
                Ann = Harness.Guest();
                Bob = Harness.Guest();
                foreach (var player in new[] { Ann, Bob })
                {
                    player.Send("nonux");
                }
            }

            public void Dispose()
            {
                Harness.Dispose();
            }
        }

        private const string Board = "PVPGameboardSingleScreenViewModel";
        private const string Confirm = "ConfirmDiceDuelDialogViewModel";
        private const string Menu = "DiceDuelsMenuViewModel";

        private static readonly string[] Categories = { "Chance", "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeOfAKind", "FourOfAKind", "FullHouse", "SmallStraight", "LargeStraight", "FiveOfAKind" };

        private readonly Harness _harness;
        private readonly Player _ann;
        private readonly Player _bob;

        public DuelsTests(Server server)
        {
            _harness = server.Harness;
            _ann = server.Ann;
            _bob = server.Bob;
        }

        // 46: Bob's free duel against Ann, played to its end on both boards: the result and the prizes (a score of 50
        // or more also reaches the weekly challenge's first milestone, whose box adds Bonus Rolls, and Stars half the
        // time). Back in the Dice Duels menu (a tier won shows the rank-up dialog first), with the Bonus Rolls that
        // the end gave spent, a duel refused on the device for too few Bonus Rolls, and one paid for.
        [Fact]
        public void PlayADiceDuel()
        {
            var mark = _harness.ServerLog.Length;
            var game = Start(_bob, "Confirm - <b>FREE!</b>");
            Assert.Contains("POST /games/ranked -> ok", Since(mark));
            _ann.Send("loadpvpgame " + game);
            foreach (var category in Categories)
            {
                Turn(_bob, category);
                Turn(_ann, category);
            }
            var bob = Outcome(_bob);
            var ann = Outcome(_ann);
            var bobWon = bob.Contains("GameOutcomeText = YOU WON!");
            var tied = bob.Contains("GameOutcomeText = YOU TIED");
            Assert.True(bobWon != ann.Contains("GameOutcomeText = YOU WON!") || tied, bob + ann);
            Assert.Contains(tied ? "WinRewardLeftSide = \n" : "WinRewardLeftSide = + 1", bobWon ? bob : ann);
            if (bobWon)
            {
                _bob.Until("DiamondDice: 2", "inventory");
            }
            SpendBonusRollsOfTheEnd(_bob);

            _bob.Tap("RankedGameConsequenceViewModel", "EnterDiceDuels");
            if (bobWon)
            {
                Shows(_bob, "DiceDuelsRankUpViewModel", "Reward = You win 2");
                _bob.Tap("DiceDuelsRankUpViewModel", "ClickContinue");
            }
            Shows(_bob, Menu, "MenuState = 1");
            _bob.Tap(Menu, "OpenPrizesMenu");
            Shows(_bob, Menu, "MenuState = 2");
            _bob.Tap(Menu, "OpenMainMenu");
            var fee = bobWon ? 3 : 2;
            Shows(_bob, Menu, "PlayText = Play Ranked - " + fee);
            _bob.Tap("DiceDuelsMainTabViewModel", "CreateRankedGameButtonPressed");
            Assert.Contains("to start a Dice Duel game", Shows(_bob, "InsufficientInventoryViewModel", "You need an additional " + fee + " "));
            _bob.Tap("InsufficientInventoryViewModel", "Dismiss");
            _bob.Send("credit BonusRoll 5");
            _bob.Until("Inventory adjusted");
            _bob.Tap("DiceDuelsMainTabViewModel", "CreateRankedGameButtonPressed");
            Shows(_bob, Confirm, "BuyInText = Starting a Dice Duel costs " + fee);
            _bob.Tap(Confirm, "OnOK");
            Shows(_bob, "DiceDuelDetailsViewModel", "HasOpponent = True");
            _bob.Until("BonusRoll: " + (5 - fee), "inventory");
            Assert.DoesNotContain("at DiceDuelsMainTabViewModel", _bob.Errors);
        }

        // 47: Ann's free duel, which Bob forfeits; in the Dice Duels menu her new tier comes with the rank-up dialog,
        // and her rank shows in the main tab, the prizes tab and the leaderboards, global and buddies; the deep link
        // and the events lobby's ranked cell, now that her free duel is used, open the menu again.
        [Fact]
        public void RankPrizesAndLeaderboard()
        {
            var game = Start(_ann, "Confirm - <b>FREE!</b>");
            Turn(_ann, "Chance");
            _bob.Send("loadpvpgame " + game);
            Shows(_bob, Board, "GameId=" + game);
            _bob.Tap(Board, "ForfeitButton");
            Accept(_bob, "Forfeiting");
            Assert.Contains("GameOutcomeText = Player", Outcome(_bob));
            Assert.Contains("GameOutcomeText = YOU WON!", Outcome(_ann));

            _ann.Tap("RankedGameConsequenceViewModel", "EnterDiceDuels");
            Assert.Contains("Reward = You win ", Shows(_ann, "DiceDuelsRankUpViewModel", "Rewards = [1]"));
            _ann.Tap("DiceDuelsRankUpViewModel", "ClickContinue");
            Shows(_ann, Menu, "MenuState = 1");
            _ann.Tap(Menu, "OpenPrizesMenu");
            Assert.Contains("SilverTierRewardsString = <b>Reach Silver", Shows(_ann, Menu, "MenuState = 2"));
            _ann.Tap(Menu, "OpenMainMenu");
            var wins = Regex.Match(Shows(_ann, Menu, "RankedWins = "), "RankedWins = (\\d)").Groups[1].Value;
            Assert.NotEqual("0", wins);

            _ann.Tap(Menu, "OpenLeaderboardMenu");
            Assert.Contains("DuelChampionFrameName = Gold", Shows(_ann, Menu, "MenuState = 0"));
            _ann.Tap("DiceDuelsLeaderboardTabViewModel", "OpenRankedLeaderboard");
            var board = Shows(_ann, "RankedPlayLeaderboardViewModel", "NearbyEntries = [2]");
            Assert.Matches("DeviceUser = \\{UserId=\\d+, Rank=\\d, Score=" + wins + "\\}", board);
            Assert.Contains("GET /ranked-play/leaderboard -> ok", _harness.ServerLog);
            _ann.Tap("RankedPlayLeaderboardViewModel", "ShowGlobalList", "false");
            Assert.Contains("LeaderboardEntries = [2]", Shows(_ann, "RankedPlayLeaderboardViewModel", "IsGlobalList = False"));
            Assert.Contains("GET /ranked-play/buddies/leaderboard -> ok", _harness.ServerLog);
            _ann.Tap("SubMenuHeaderViewModel", "NavigateBack");
            Shows(_ann, Menu, "MenuState = 0");
            _ann.Tap("SubMenuHeaderViewModel", "NavigateBack");
            _ann.Send("deeplink dice://game/rankedPlay/open");
            Shows(_ann, Menu, "MenuState = 0");
            _ann.Tap(Menu, "OpenMainMenu");
            Shows(_ann, Menu, "RankedWins = " + wins);
            _ann.Tap("SubMenuHeaderViewModel", "NavigateBack");
            _ann.Send("tap " + Board + " NavigateBack");
            var from = _ann.Log.Length;
            _ann.Until(() =>
            {
                _ann.Send("tap ApplicationRootViewModel OpenArenas");
                _ann.Send("tap FtueMenuViewModel CloseFtue");
                _ann.Send("look RankedCellViewModel");
                Thread.Sleep(1000);
                return _ann.Log.IndexOf("EntryCost = Ante ", from, StringComparison.Ordinal) >= 0;
            }, "the events lobby's ranked cell, once the board has gone", 40);
            _ann.Until(() =>
            {
                _ann.Send("tap RankedCellViewModel EnterRankedMenu");
                return _ann.Look().StartsWith("== " + Menu);
            }, "the menu, once the lobby has come in");
            Shows(_ann, Menu, "RankedWins = " + wins);
            Assert.DoesNotContain("at DiceDuelsMainTabViewModel", _ann.Errors);
        }

        // From the Dice Duels menu's main tab (the arenas page's ranked cell opens the menu) to the board of a new duel,
        // through the dialog that confirms it (showing the text) and the duel's details; gives the game's id.
        private static string Start(Player player, string confirm)
        {
            player.Send("tap RankedGameConsequenceViewModel Dismiss");
            player.Send("tap " + Board + " NavigateBack");
            player.Send("completeOnboarding");
            player.Until(() =>
            {
                player.Send("tap ApplicationRootViewModel OpenArenas");
                player.Send("tap RankedCellViewModel EnterRankedMenu");
                Thread.Sleep(1000);
                return player.Look().StartsWith("== " + Menu);
            }, "the Dice Duels menu", 40);
            player.Tap(Menu, "OpenMainMenu");
            player.Tap("DiceDuelsMainTabViewModel", "CreateRankedGameButtonPressed");
            Shows(player, Confirm, confirm);
            player.Tap(Confirm, "OnOK");
            Assert.Contains("WinnerReward = Winner receives ", Shows(player, "DiceDuelDetailsViewModel", "HasOpponent = True"));
            player.Tap("DiceDuelDetailsViewModel", "OnOk");
            return Regex.Match(Shows(player, Board, "IsPlayerTurn = True"), "GameId=(\\d+)").Groups[1].Value;
        }

        // A turn on the board once it is the player's: three rolls, holding a die so that the board's prompts to roll
        // again and to hold dice stay away, played in the category.
        private static void Turn(Player player, string category)
        {
            player.Until(() =>
            {
                player.Send("downloadgame");
                return player.Look(Board).Contains("CanRoll = True");
            }, "the player's turn");
            player.Tap(Board, "Roll");
            Thread.Sleep(300);
            player.Tap(Board, "ToggleDieHeld", "0");
            player.Tap(Board, "Roll");
            Thread.Sleep(300);
            player.Tap(Board, "Roll");
            Thread.Sleep(300);
            player.Tap("GameBoardCellViewModel:(" + category + ")", "PlayDice");
            player.Tap("GameBoardCellViewModel:(" + category + ")", "Submit");
        }

        // Spends the Bonus Rolls that the duel's end gave, once they are in the player's inventory: the one for finishing
        // it, and those of a weekly milestone box.
        private static void SpendBonusRollsOfTheEnd(Player player)
        {
            var from = player.Log.Length;
            player.Until(() =>
            {
                player.Send("inventory");
                Thread.Sleep(300);
                return Regex.IsMatch(player.Log.Substring(from), "^BonusRoll: [1-9]", RegexOptions.Multiline);
            }, "the Bonus Roll for finishing the duel");
            TwoPlayers.NoBonusRolls(player);
        }

        // The ranked game's result, once the board has the game's end.
        private static string Outcome(Player player)
        {
            var mark = player.Log.Length;
            player.Until(() =>
            {
                player.Send("downloadgame");
                player.Send("look RankedGameConsequenceViewModel");
                Thread.Sleep(500);
                return player.Log.IndexOf("GameOutcomeText = ", mark, StringComparison.Ordinal) >= 0;
            }, "the duel's result");
            return player.Look("RankedGameConsequenceViewModel");
        }

        // Accepts the alert with that title, once the alerts before it are out of the way.
        private static void Accept(Player player, string title)
        {
            player.Until(() =>
            {
                var alert = player.Look("AlertViewModel");
                player.Send("tap AlertViewModel Accept");
                return alert.Contains("Title = " + title);
            }, "the alert " + title);
        }

        private static string Shows(Player player, string view, string text)
        {
            string shown = null;
            player.Until(() => (shown = player.Look()).StartsWith("== " + view) && shown.Contains(text), view + " with " + text);
            return shown;
        }

        private string Since(int mark)
        {
            return _harness.ServerLog.Substring(mark);
        }
    }
}
