using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Dice.Tests
{
    // One server (DiceUXV5, RecurringChallenges) and two guests who have left onboarding, the first with the Ocean dice
    // equipped, shared by the lobby and play tests; each test starts its own games.
    public sealed class TwoPlayers : IDisposable
    {
        public const string Board = "PVPGameboardSingleScreenViewModel";

        public readonly Harness Harness;
        public readonly Player One;
        public readonly Player Two;

        public TwoPlayers() : this("DiceUXV5", "RecurringChallenges")
        {
        }

        internal TwoPlayers(params string[] features)
        {
            Harness = new Harness(features);
            One = Harness.Guest();
            One.Send("completeOnboarding");
            ClearAlerts(One);
            // Before the second logs in, whose lobby's cards of the first name them (job 20).
            One.Send("credit VanityDice.Ocean 1");
            One.Until("Inventory adjusted");
            One.Send("deeplink dice://game/vanityDice");
            One.Tap("VanityCollectionCellViewModel:Ocean", "OnEquipDetailedView");
            One.Until(() => Harness.ServerLog.Contains("PUT /me/vanity-items/VanityDice -> ok"), "the Ocean dice equipped");
            One.Tap("SubMenuHeaderViewModel", "NavigateBack");
            Two = Harness.Guest();
            Two.Send("completeOnboarding");
            ClearAlerts(Two);
        }

        // A property of what "look" prints for the view, or null.
        public static string Prop(string look, string name)
        {
            var match = Regex.Match(look, "^  " + name + " = (.*)$", RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value : null;
        }

        public static string Top(Player player)
        {
            return player.Look().Split('\n')[0];
        }

        // What "look <view>" prints, or "Nothing shown" while the view isn't.
        public static string LookAt(Player player, string view)
        {
            var from = player.Log.Length;
            player.Send("look " + view);
            player.Until(() => player.Log.IndexOf("== ", from, StringComparison.Ordinal) >= 0 || player.Log.IndexOf("Nothing shown", from, StringComparison.Ordinal) >= 0, "look " + view, 10);
            Thread.Sleep(300);
            return player.Log.Substring(from);
        }

        // Until the view shows the text.
        public static void Shows(Player player, string view, string text)
        {
            player.Until(() => LookAt(player, view).Contains(text), text + " on " + view);
        }

        // Back to the main menu, closing what is open (a lesson that the menu brings up too).
        public static void Home(Player player)
        {
            for (var i = 0; i < 8; i++)
            {
                ClearAlerts(player);
                var top = Top(player).Split(' ')[1];
                if (top == "ApplicationRootViewModel")
                {
                    return;
                }
                foreach (var command in new[] { "NavigateBack", "CloseChat", "Dismiss", "CloseFtue" })
                {
                    player.Send("tap " + top + " " + command);
                }
                Thread.Sleep(1000);
            }
        }

        // Taps the alerts away, whatever they say; gives the last one seen.
        public static string ClearAlerts(Player player, string until = null)
        {
            string last = null;
            for (var i = 0; i < 30; i++)
            {
                var look = player.Look();
                var at = look.IndexOf("== AlertViewModel", StringComparison.Ordinal);
                var prompt = look.IndexOf("== ContextualPromptAlertViewModel", StringComparison.Ordinal);
                if (at < 0 && prompt < 0)
                {
                    return last;
                }
                last = look.Substring(Math.Max(at, prompt));
                if (until != null && last.Contains(until))
                {
                    return last;
                }
                player.Send("tap " + (prompt >= 0 ? "ContextualPromptAlertViewModel" : "AlertViewModel") + " Accept");
                Thread.Sleep(400);
            }
            return last;
        }

        // Waits for an alert that says the text, tapping others away; leaves it shown.
        public static void AlertSays(Player player, string text)
        {
            player.Until(() => (ClearAlerts(player, text) ?? "").Contains(text), "an alert saying " + text);
        }

        // Taps until the screen that the tap opens is the top of the view stack (a tap during a transition is dropped,
        // as on a device).
        public static void Open(Player player, string view, string command, string screen, string argument = null)
        {
            player.Until(() =>
            {
                ClearAlerts(player);
                if (Top(player).StartsWith("== " + screen))
                {
                    return true;
                }
                player.Send("tap " + view + " " + command + (argument == null ? "" : " " + argument));
                Thread.Sleep(1000);
                return Top(player).StartsWith("== " + screen);
            }, screen, 40);
        }

        // Spends the bonus rolls that earlier games gave (their rewards), so that what follows starts with none.
        public static void NoBonusRolls(Player player)
        {
            var from = player.Log.Length;
            player.Send("inventory");
            player.Until("Nothing shown: no InventoryEnd", "look InventoryEnd");
            var held = Regex.Match(player.Log.Substring(from), "^BonusRoll: (\\d+)", RegexOptions.Multiline).Groups[1].Value;
            if (held != "" && held != "0")
            {
                player.Send("credit BonusRoll -" + held);
                player.Until("BonusRoll: 0", "inventory");
            }
        }

        // Sends the line until the view shows the text.
        public static void Until(Player player, string line, string view, string text)
        {
            player.Until(() =>
            {
                player.Send(line);
                Thread.Sleep(700);
                return LookAt(player, view).Contains(text);
            }, text + " on " + view);
        }

        public static void Leave(Player player)
        {
            Home(player);
            player.Until(() => Top(player).StartsWith("== ApplicationRootViewModel"), "the main menu");
        }

        // A new random game of the first player, shown on his board; gives its id.
        public string NewGame()
        {
            Leave(One);
            One.Send("deeplink dice://game/random/start");
            One.Until(() => Top(One).StartsWith("== " + Board), "the gameboard");
            return GameId(One);
        }

        // The id of the game on the player's board, as loggameinfo prints it.
        public static string GameId(Player player)
        {
            return player.Until("GameId:", "loggameinfo").Substring(7).Split('\n')[0].Trim();
        }

        // Waits for the player's turn (downloading the game), rolls three times holding the first die, plays the
        // category and submits; the turn passes.
        public static void Turn(Player player, string category)
        {
            player.Until(() =>
            {
                if (Prop(player.Look(Board), "IsPlayerTurn") == "True")
                {
                    return true;
                }
                player.Send("downloadgame");
                Thread.Sleep(500);
                return false;
            }, "the turn of " + category, 60);
            Roll(player, 3);
            player.Tap("GameBoardCellViewModel:(" + category + ")", "PlayDice");
            player.Tap("GameBoardCellViewModel:(" + category + ")", "Submit");
            player.Until(() => Prop(player.Look(Board), "IsPlayerTurn") == "False", "the turn submitted");
        }

        public static void Roll(Player player, int times)
        {
            for (var i = 0; i < times; i++)
            {
                player.Tap(Board, "Roll");
                Thread.Sleep(300);
                if (i == 0)
                {
                    player.Tap(Board, "ToggleDieHeld", "0");
                }
            }
        }

        // The second player opens the game and answers the challenge.
        public void Challenged(string id, string answer)
        {
            Leave(Two);
            Two.Send("loadpvpgame " + id);
            AlertSays(Two, "has challenged you");
            Two.Tap("AlertViewModel", answer);
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    [CollectionDefinition("Games")]
    public class GamesCollection : ICollectionFixture<TwoPlayers>
    {
    }

    // Jobs 14-23: the games list, tabs, and starting a PvP game, from the Player against the server stand-in.
    [Collection("Games")]
    public class LobbyTests
    {
        private readonly TwoPlayers _players;
        private readonly Player _one;
        private readonly Player _two;

        public LobbyTests(TwoPlayers players)
        {
            _players = players;
            _one = players.One;
            _two = players.Two;
        }

        // The challenged player pulls his lobby to refresh it: the game shows among the challenges, and logallgames
        // prints it.
        [Fact]
        public void GamesListRefreshesAndPrints()
        {
            var id = _players.NewGame();
            TwoPlayers.Turn(_one, "Chance");
            TwoPlayers.Leave(_two);
            _two.Until(() =>
            {
                _two.Send("pull TurnsModuleViewModel");
                return TwoPlayers.LookAt(_two, "TurnsModuleViewModel").Contains("GameId=" + id);
            }, "the game in the lobby");
            var lobby = TwoPlayers.LookAt(_two, "TurnsModuleViewModel");
            Assert.Contains("ShowUnacceptedGames = True", lobby);
            Assert.Matches(@"LocalizedTurnString = \d+, Chance", lobby);
            Assert.StartsWith("[GameInfoDto] GameId=" + id + " OpponentName=Player1", _two.Until("[GameInfoDto] GameId=" + id, "logallgames"));
        }

        // Tabs change the page, by tap and by deep link; the header opens the stats screen and its own header closes
        // it.
        [Fact]
        public void TabsAndHeaderOpenTheirScreens()
        {
            TwoPlayers.Leave(_one);
            TwoPlayers.Until(_one, "tap ApplicationRootViewModel OpenGoals", "ApplicationRootViewModel", "ActivePage = Goals");
            TwoPlayers.Until(_one, "deeplink dice://game/buddies", "ApplicationRootViewModel", "ActivePage = Buddies");
            TwoPlayers.Until(_one, "deeplink dice://game/home", "ApplicationRootViewModel", "ActivePage = MainLobby");
            TwoPlayers.Open(_one, "HeaderViewModel", "ShowStats", "StatsHeaderViewModel");
            TwoPlayers.Open(_one, "SubMenuHeaderViewModel", "NavigateBack", "ApplicationRootViewModel");
        }

        // The new-game overlay's smart match finds the other account, the user's turn first. Then the rematch list
        // holds him, and its cell starts a game.
        [Fact]
        public void RandomOpponentThenRematchList()
        {
            TwoPlayers.Leave(_two);
            NewBuddy(_two);
            var board = _two.Look(TwoPlayers.Board);
            Assert.Contains("IsPlayerTurn = True", board);
            Assert.Contains("OpponentName = Player1", board);

            TwoPlayers.Leave(_two);
            TwoPlayers.Open(_two, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            TwoPlayers.Open(_two, "NewGameOverlayViewModel", "ShowRematch", "BuddiesViewModel");
            TwoPlayers.Shows(_two, "BuddyCellViewModel", "PlayerName = Player1");
            TwoPlayers.Open(_two, "BuddyCellViewModel:Player1", "PlayBuddy", TwoPlayers.Board);
            Assert.Contains("OpponentName = Player1", _two.Look(TwoPlayers.Board));
        }

        // The new-game overlay's smart match: a game with the other account, on the board.
        private void NewBuddy(Player player)
        {
            TwoPlayers.Open(player, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            TwoPlayers.Open(player, "NewGameOverlayViewModel", "CreateSmartMatch", TwoPlayers.Board);
        }

        // From a game's rival stats, the head-to-head page (GET stats/pvp) plays the same opponent again by name.
        [Fact]
        public void KnownPlayerFromRivalStats()
        {
            var id = _players.NewGame();
            TwoPlayers.Open(_one, TwoPlayers.Board, "OpenRivalStats", "StatsHeaderViewModel");
            TwoPlayers.Until(_one, "tap StatsHeaderViewModel ChangeStatsPage 2", "PVPStatsViewModel", "PlayRivalButtonText = Play Player2");
            Assert.Contains("GET /stats/pvp -> ok", _players.Harness.ServerLog);
            _one.Tap("PVPStatsViewModel", "PlayRivalOpponent");
            _one.Until(() => TwoPlayers.Top(_one).StartsWith("== " + TwoPlayers.Board), "the new game's board");
            Assert.NotEqual(id, TwoPlayers.GameId(_one));
            Assert.Contains("OpponentName = Player2", _one.Look(TwoPlayers.Board));
        }

        // A game ended by a forfeit shows its result, whose Rematch starts a new game with the same opponent.
        [Fact]
        public void RematchFromTheResult()
        {
            var id = _players.NewGame();
            _one.Tap(TwoPlayers.Board, "ForfeitButton");
            TwoPlayers.AlertSays(_one, "Are you sure you want to forfeit");
            _one.Tap("AlertViewModel", "Accept");
            TwoPlayers.Shows(_one, "PVPGameConsequenceViewModel", "GameOutcomeText = Player2 WON!");
            _one.Tap("PVPGameConsequenceViewModel", "Rematch");
            _one.Until(() => TwoPlayers.GameId(_one) != id, "the rematch's board");
            Assert.Contains("OpponentName = Player2", _one.Look(TwoPlayers.Board));
        }

        // A typed username finds the account; an unknown name and one's own come back as the code's messages.
        [Fact]
        public void ByUsername()
        {
            TwoPlayers.Leave(_one);
            TwoPlayers.Open(_one, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            TwoPlayers.Open(_one, "NewGameOverlayViewModel", "ShowUsernamePrompt", "SearchBuddyUsernameViewModel");
            foreach (var name in new[] { "Nobody", "Player1" })
            {
                _one.Type("SearchBuddyUsernameViewModel", "UsernameToSearchFor", name);
                _one.Tap("SearchBuddyUsernameViewModel", "SearchForBuddy");
                var expected = name == "Nobody" ? "could not find a user named: Nobody" : "cannot start a game with yourself";
                TwoPlayers.AlertSays(_one, expected);
                TwoPlayers.ClearAlerts(_one);
            }
            _one.Type("SearchBuddyUsernameViewModel", "UsernameToSearchFor", "Player2");
            TwoPlayers.Open(_one, "SearchBuddyUsernameViewModel", "SearchForBuddy", TwoPlayers.Board);
            Assert.Contains("OpponentName = Player2", _one.Look(TwoPlayers.Board));
        }

        // The deck of suggested games deals the match of the day first, with the account the server picked and its
        // reward, and its card starts that game; then it plays the suggested opponent's card, whose title takes the
        // theme's colour.
        [Fact]
        public void SuggestedOpponentAndMatchOfTheDay()
        {
            TwoPlayers.Leave(_two);
            TwoPlayers.Shows(_two, "RecommendedGamesModuleViewModel", "TopContentText = Start a game with <b> Player1</b>");
            var cards = TwoPlayers.LookAt(_two, "RecommendedGamesModuleViewModel");
            Assert.Contains("BottomContentText = Earn 2<sprite name=\"BonusRolls\"> for playing!", cards);
            Assert.Contains("VanityDiceName = Ocean Dice", cards);
            _two.Tap("RecommendedGamesModuleViewModel", "PlayCurrent");
            _two.Until(() => TwoPlayers.Top(_two).StartsWith("== " + TwoPlayers.Board), "the match of the day's board");
            Assert.Contains("POST /games/motd -> ok", _players.Harness.ServerLog);
            Assert.Contains("OpponentName = Player1", _two.Look(TwoPlayers.Board));
            TwoPlayers.Leave(_two);
            TwoPlayers.Shows(_two, "RecommendedGamesModuleViewModel", "OpponentName=Player1");
            var deck = TwoPlayers.LookAt(_two, "RecommendedGamesModuleViewModel");
            Assert.Contains("CardTitleColor = {}", deck);
            Assert.DoesNotContain("CardTitleColor = (", deck);
            // The Dice Masters card, which has no suggested player, names the classic dice.
            Assert.Contains("IsDms = True", deck);
            Assert.DoesNotContain("VanityDiceName = (", deck);
            TwoPlayers.Open(_two, "RecommendedGamesModuleViewModel", "PlayCurrent", TwoPlayers.Board);
        }

        // With nobody signed in to Facebook, signing in from the rematch list comes back cancelled; the new-game overlay's
        // invite shows the invite screen; a local game passes the device between two seats, the banner naming the roll.
        [Fact]
        public void FacebookInviteAndLocalGame()
        {
            TwoPlayers.Leave(_one);
            TwoPlayers.Open(_one, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            TwoPlayers.Open(_one, "NewGameOverlayViewModel", "ShowInvite", "InviteBuddiesViewModel");
            TwoPlayers.Leave(_one);
            TwoPlayers.Open(_one, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            TwoPlayers.Open(_one, "NewGameOverlayViewModel", "ShowRematch", "BuddiesViewModel");
            _one.Tap("BuddiesViewModel", "LoginFacebook");
            _one.Until("Facebook login cancelled");
            Assert.Contains("IsFacebookConnected = False", TwoPlayers.LookAt(_one, "BuddiesViewModel"));
            TwoPlayers.Open(_one, "BuddiesViewModel", "NavigateBack", "ApplicationRootViewModel");

            TwoPlayers.Open(_one, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            TwoPlayers.Open(_one, "NewGameOverlayViewModel", "CreateLocalGame", TwoPlayers.Board);
            Assert.Contains("IsLocalGame = True", _one.Look(TwoPlayers.Board));
            TwoPlayers.Roll(_one, 3);
            _one.Tap("GameBoardCellViewModel:(Chance)", "PlayDice");
            _one.Tap("GameBoardCellViewModel:(Chance)", "Submit");
            _one.Until(() => TwoPlayers.Prop(_one.Look(TwoPlayers.Board), "PlayerName") == "Local Match", "the other seat's turn");
            Assert.Matches("^Player1 played \\d+, Chance$", TwoPlayers.Prop(_one.Look(TwoPlayers.Board), "LastTurnPlayed"));

            // Three of each face in the first seat's upper section, 63, earns that seat the upper bonus in its score.
            var played = TwoPlayers.Prop(_one.Look(TwoPlayers.Board), "LastTurnPlayed");
            var chance = int.Parse(Regex.Match(played, "played (\\d+)").Groups[1].Value);
            var faces = new[] { "Chance", "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes" };
            var threes = new[] { "12341", "21342", "31243", "41234", "51235", "61236" };
            for (var turn = 0; turn < 12; turn++)
            {
                var next = turn % 2 == 0 ? "Player1" : "Local Match";
                if (next == "Local Match")
                {
                    _one.Send("custom_roll " + threes[turn / 2]);
                }
                TwoPlayers.Roll(_one, 3);
                _one.Tap("GameBoardCellViewModel:(" + faces[turn / 2 + turn % 2] + ")", "PlayDice");
                _one.Tap("GameBoardCellViewModel:(" + faces[turn / 2 + turn % 2] + ")", "Submit");
                _one.Until(() => TwoPlayers.Prop(_one.Look(TwoPlayers.Board), "PlayerName") == next, "the turn of " + next);
            }
            Assert.Equal((63 + 35 + chance).ToString(), TwoPlayers.Prop(_one.Look(TwoPlayers.Board), "TotalOpponentScore"));
        }
    }
}
