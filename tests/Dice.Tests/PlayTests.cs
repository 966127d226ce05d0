using System.IO;
using System.Linq;
using TorneVik.Common;
using Xunit;

namespace Dice.Tests
{
    // Jobs 24-34: playing a PvP game between the two players of the shared server.
    [Collection("Games")]
    public class PlayTests
    {
        private const string Board = TwoPlayers.Board;

        private readonly TwoPlayers _players;
        private readonly Player _one;
        private readonly Player _two;

        public PlayTests(TwoPlayers players)
        {
            _players = players;
            _one = players.One;
            _two = players.Two;
        }

        // A whole game: the challenge accepted, thirteen turns each (one out of turn refused), the scores on both
        // boards as the game's rules add them, the winner the higher score, the last turn's player on both banners;
        // the result screen shows and clears the game from the list; the stats count it.
        [Fact]
        public void WholeGameEndsWithTheWinnerAndCounts()
        {
            var id = _players.NewGame();
            var categories = new[] { "Chance", "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeOfAKind", "FourOfAKind", "FullHouse", "SmallStraight", "LargeStraight", "FiveOfAKind" };
            TwoPlayers.Turn(_one, categories[0]);
            // The turn sent, the game waits on the opponent: the end-of-turn overlay doesn't offer it as his turn.
            TwoPlayers.Shows(_one, "EndOfTurnOverlayPvpViewModel", "IsShown = True");
            Assert.DoesNotContain("{GameId=" + id + ",", TwoPlayers.LookAt(_one, "EndOfTurnOverlayPvpViewModel"));
            _players.Challenged(id, "Accept");
            TwoPlayers.Turn(_two, categories[0]);

            // Out of turn, the board still lets him roll and score, but the server refuses the turn.
            TwoPlayers.Roll(_two, 3);
            _two.Tap("GameBoardCellViewModel:(Ones)", "PlayDice");
            _two.Tap("GameBoardCellViewModel:(Ones)", "Submit");
            TwoPlayers.AlertSays(_two, "error while submitting your turn");
            TwoPlayers.ClearAlerts(_two);
            Assert.Contains("POST /games/turn -> Error 5002 (409): It is not your turn.", _players.Harness.ServerLog);

            foreach (var category in categories.Skip(1))
            {
                QuickTurn(_one, category);
                QuickTurn(_two, category);
            }
            _one.Until(() =>
            {
                _one.Send("downloadgame");
                return TwoPlayers.Prop(_one.Look(Board), "IsGameOver") == "True";
            }, "the end of the game");
            var one = _one.Look(Board);
            var two = _two.Look(Board);
            int mine = int.Parse(TwoPlayers.Prop(one, "TotalPlayerScore")), theirs = int.Parse(TwoPlayers.Prop(two, "TotalPlayerScore"));
            Assert.Equal(mine.ToString(), TwoPlayers.Prop(two, "TotalOpponentScore"));
            Assert.Contains(mine == theirs ? "Status=Tied" : "WinningPlayerId=" + (mine > theirs ? 1 : 2), one);
            // The second player's turn ended the game; both banners name him.
            Assert.StartsWith("Player2 played ", TwoPlayers.Prop(one, "LastTurnPlayed"));
            Assert.StartsWith("Player2 played ", TwoPlayers.Prop(two, "LastTurnPlayed"));

            var result = TwoPlayers.LookAt(_two, "PVPGameConsequenceViewModel");
            Assert.Contains("TotalPlayerScore = " + theirs, result);
            _two.Until(() => _players.Harness.ServerLog.Contains("DELETE /games/" + id), "the finished game cleared");

            TwoPlayers.Leave(_two);
            TwoPlayers.Open(_two, "HeaderViewModel", "ShowStats", "StatsHeaderViewModel");
            TwoPlayers.Shows(_two, "PlayerStatsViewModel", "HighestScore = " + theirs);
            Assert.Contains("GET /xp", _players.Harness.ServerLog);
            TwoPlayers.Open(_two, "SubMenuHeaderViewModel", "NavigateBack", "ApplicationRootViewModel");
        }

        private int TurnsTaken
        {
            get { return _players.Harness.ServerLog.Split('\n').Count(line => line.Contains("POST /games/turn -> ok")); }
        }

        // A turn of a player whose opponent has just played: the game downloaded, three rolls, the category; the
        // server's log tells when the turn is taken. A turn that doesn't go (a prompt in the way) is taken the slow way.
        private void QuickTurn(Player player, string category)
        {
            var turns = TurnsTaken;
            var downloads = _players.Harness.ServerLog.Split('\n').Count(line => line.Contains("GET /games/"));
            player.Send("downloadgame");
            player.Until(() => _players.Harness.ServerLog.Split('\n').Count(line => line.Contains("GET /games/")) > downloads, "the game downloaded");
            System.Threading.Thread.Sleep(300);
            foreach (var line in new[] { "Roll", "ToggleDieHeld 0", "", "Roll", "", "Roll", "" })
            {
                if (line == "")
                {
                    System.Threading.Thread.Sleep(250);
                    continue;
                }
                player.Send("tap " + Board + " " + line);
            }
            player.Send("tap GameBoardCellViewModel:(" + category + ") PlayDice");
            player.Send("tap GameBoardCellViewModel:(" + category + ") Submit");
            for (var i = 0; i < 20 && TurnsTaken == turns; i++)
            {
                System.Threading.Thread.Sleep(200);
            }
            if (TurnsTaken == turns)
            {
                TwoPlayers.ClearAlerts(player);
                TwoPlayers.Turn(player, category);
            }
        }

        // Declining the challenge ends the game for both; each result says who declined.
        [Fact]
        public void DeclinedChallengeEndsTheGame()
        {
            var id = _players.NewGame();
            TwoPlayers.Turn(_one, "Chance");
            _players.Challenged(id, "Dismiss");
            TwoPlayers.Shows(_two, "PVPGameConsequenceViewModel", "GameOutcomeText = YOU DECLINED");
            _one.Until(() =>
            {
                _one.Send("downloadgame");
                return _one.Look(Board).Contains("Status=Rejected");
            }, "the decline on the other board");
            TwoPlayers.Shows(_one, "PVPGameConsequenceViewModel", "GameOutcomeText = Player2 DECLINED");
        }

        // Without bonus rolls the board offers to buy them, and no video fills. A triple replay costs two bonus rolls:
        // with one left after the bonus roll, the code's prompt for what is lacking; with enough, the turn is drawn
        // again.
        [Fact]
        public void TripleReplayAndBonusRolls()
        {
            _players.NewGame();
            TwoPlayers.NoBonusRolls(_one);
            TwoPlayers.Roll(_one, 3);
            var board = _one.Look(Board);
            Assert.Equal("BuyPlay", TwoPlayers.Prop(board, "RollState"));
            Assert.Equal("False", TwoPlayers.Prop(board, "IsIncentivizedVideoAvailable"));
            _one.Tap(Board, "WatchVideo");

            _one.Send("credit BonusRoll 2");
            _one.Until(() => TwoPlayers.Prop(_one.Look(Board), "HaveBonusRolls") == "True", "the bonus rolls");
            _one.Tap(Board, "Roll");
            _one.Until(() => TwoPlayers.Prop(_one.Look(Board), "ShowTripleReplayButton") == "True", "the triple replay");
            _one.Tap(Board, "Roll");
            TwoPlayers.Shows(_one, "InsufficientInventoryViewModel", "You need an additional 1");

            _one.Send("credit BonusRoll 1");
            _one.Until(() => TwoPlayers.Prop(_one.Look(Board), "BonusRollInventory").StartsWith("3<"), "three bonus rolls");
            _one.Tap(Board, "Roll");
            _one.Until(() => TwoPlayers.Prop(_one.Look(Board), "CurrentRollSequenceNumber") == "-1", "the turn drawn again");
            Assert.Contains("/do-over -> ok", _players.Harness.ServerLog);
        }

        // A forfeit ends the game and the other player wins, both boards naming the one who resigned; a nudge before
        // the opponent has let a day go by is refused and the code says so.
        [Fact]
        public void ForfeitAndNudge()
        {
            var id = _players.NewGame();
            TwoPlayers.Turn(_one, "Chance");
            TwoPlayers.Leave(_one);
            _one.Until(() =>
            {
                _one.Send("pull TurnsModuleViewModel");
                return TwoPlayers.LookAt(_one, "TurnsModuleViewModel").Contains("GameId=" + id);
            }, "the game in the list");
            Assert.Contains("ShowNudge = False", TwoPlayers.LookAt(_one, "GameCellViewModel:Player2"));
            _one.Tap("GameCellViewModel:Player2", "NudgeUser");
            TwoPlayers.AlertSays(_one, "problem nudging");
            TwoPlayers.ClearAlerts(_one);

            _players.Challenged(id, "Accept");
            _two.Until(() => TwoPlayers.Prop(_two.Look(Board), "IsPlayerTurn") == "True", "his turn");
            _two.Tap(Board, "ForfeitButton");
            TwoPlayers.AlertSays(_two, "Are you sure you want to forfeit");
            _two.Tap("AlertViewModel", "Accept");
            _two.Until(() => _two.Look(Board).Contains("Status=Resigned"), "the forfeit");
            Assert.Contains("WinningPlayerId=1", _two.Look(Board));
            Assert.Contains("LastTurnPlayed = Player2 resigned!", _two.Look(Board));
            _one.Send("loadpvpgame " + id);
            TwoPlayers.Shows(_one, Board, "LastTurnPlayed = Player2 resigned!");
        }

        // A chat line reaches the other player; an empty one is not sent; clearing empties the chat.
        [Fact]
        public void ChatReachesTheOtherPlayer()
        {
            var id = _players.NewGame();
            TwoPlayers.Open(_one, Board, "OpenChat", "ChatViewModel");
            _one.Type("ChatViewModel", "UserMessage", "Good luck");
            _one.Tap("ChatViewModel", "Send");
            _one.Tap("ChatViewModel", "Send");
            _one.Until(() => _players.Harness.ServerLog.Contains("POST /messages/" + id), "the message sent");
            TwoPlayers.Open(_one, "ChatViewModel", "CloseChat", Board);

            TwoPlayers.Leave(_two);
            _two.Send("loadpvpgame " + id);
            _two.Until(() => TwoPlayers.Top(_two).StartsWith("== " + Board), "the gameboard");
            TwoPlayers.Open(_two, Board, "OpenChat", "ChatViewModel");
            TwoPlayers.Shows(_two, "ChatViewModel", "Text=Good luck");
            Assert.Single(_players.Harness.ServerLog.Split('\n'), line => line.Contains("POST /messages/" + id));
            _two.Tap("ChatViewModel", "ClearMessages");
            TwoPlayers.Shows(_two, "ChatViewModel", "Messages = [0]");
            _two.Tap("ChatViewModel", "CloseChat");
        }

        // The same account on a second device, whose board a turn played on the first has left behind: once it is his
        // turn again, the server refuses the stale turn and the code says it could not be submitted.
        [Fact]
        public void StaleTurnFromASecondDeviceIsRefused()
        {
            var id = _players.NewGame();
            var copy = Directory.CreateTempSubdirectory().FullName;
            foreach (var file in Directory.GetFiles(_one.DataPath, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(copy, Path.GetRelativePath(_one.DataPath, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            var other = _players.Harness.Start(copy);
            other.Until("== ApplicationRootViewModel", "look", 60);
            TwoPlayers.ClearAlerts(other);
            other.Send("loadpvpgame " + id);
            other.Until(() => TwoPlayers.Prop(TwoPlayers.LookAt(other, Board), "IsPlayerTurn") == "True", "the board on the second device");

            TwoPlayers.Turn(_one, "Chance");
            _players.Challenged(id, "Accept");
            TwoPlayers.Turn(_two, "Chance");
            TwoPlayers.Roll(other, 3);
            other.Tap("GameBoardCellViewModel:(Ones)", "PlayDice");
            other.Tap("GameBoardCellViewModel:(Ones)", "Submit");
            TwoPlayers.AlertSays(other, "error while submitting your turn");
            Assert.Contains("POST /games/turn -> Error 5003", _players.Harness.ServerLog);
            other.Dispose();
        }

        // With DiceUXV5 off, the opponent's profile offers a compliment on his dice, which reaches his chat. On this
        // server of its own, where more accounts can register without changing the other tests' opponents, the match
        // of the day's card (job 21) that the second player's lobby deck deals still starts the game with the account
        // it names after they have.
        [Fact]
        public void ComplimentReachesTheOpponentsChatAndTheMatchOfTheDayStays()
        {
            using (var players = new TwoPlayers(new string[0]))
            {
                var id = players.NewGame();
                TwoPlayers.Open(players.One, Board, "OpenPlayerStats", "StatsHeaderViewModel");
                TwoPlayers.Until(players.One, "tap StatsHeaderViewModel OpenOpponentStats", "PlayerStatsViewModel", "StatsPlayerName = Player2");
                TwoPlayers.Open(players.One, "PlayerStatsViewModel", "OpenDice", "ComplimentPopupViewModel");
                players.One.Tap("ComplimentPopupViewModel", "Compliment");
                players.One.Until(() => players.Harness.ServerLog.Contains("POST /messages/" + id), "the compliment sent");

                players.Two.Send("loadpvpgame " + id);
                TwoPlayers.Open(players.Two, Board, "OpenChat", "ChatViewModel");
                TwoPlayers.Shows(players.Two, "ChatViewModel", "Text=I love your Classic Dice!");

                TwoPlayers.Leave(players.Two);
                TwoPlayers.Shows(players.Two, "RecommendedGamesModuleViewModel", "TopContentText = Start a game with <b> Player1</b>");
                // Enough accounts register that a pick taken afresh in turn by the day (the day's number modulo the
                // number of the others) would be another account; the card still starts the game with Player1.
                var day = (int)(System.DateTime.UtcNow - System.DateTime.UnixEpoch).TotalDays;
                var others = 1;
                do
                {
                    players.Harness.Call<UserLoginResponse>("POST", "users", new UserCreateRequest { AutoGenerateName = true }, null);
                    others++;
                }
                while (day % others == 0);
                players.Two.Tap("RecommendedGamesModuleViewModel", "PlayCurrent");
                players.Two.Until(() => TwoPlayers.Top(players.Two).StartsWith("== " + Board), "the match of the day's board");
                Assert.Contains("OpponentName = Player1", players.Two.Look(Board));
                Assert.Contains("POST /games/motd -> ok", players.Harness.ServerLog);
            }
        }
    }
}
