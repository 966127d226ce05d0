/*
 * Tests the dice game's shared rules by building plain DTOs and asserting on the helpers that read
 * them. MazeUtility works on the MazeEventDto it is given, so ExploreCell's changes show up in
 * maze.Map and in later cost checks on the same utility. Cell keys are two comma-separated
 * numbers, and the parity of the second number decides which six neighbours a cell has.
 */
using System;
using System.Linq;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.Maze;
using Xunit;

namespace Dice.Tests
{
    public class DiceCommonTests
    {
        /// <summary>
        /// Builds a maze whose cells start with the given statuses and default costs, and with
        /// ExploreCostPerHiddenCell at 10.
        /// </summary>
        static MazeEventDto Maze(params (string key, MazeCellStatus status)[] cells)
        {
            return new MazeEventDto
            {
                ExploreCostPerHiddenCell = 10,
                Map = cells.ToDictionary(c => c.key, c => new UserMazeCellDto { Status = c.status })
            };
        }

        [Fact]
        public void OddAndEvenRowsHaveDifferentNeighbours()
        {
            // For 2,3 (odd second number), one neighbour has first number 1 and three have first
            // number 3. For 2,2 (even) it is the reverse: three have 1 and one has 3.
            Assert.Equal(new[] { "1,3", "2,2", "2,4", "3,2", "3,3", "3,4" }, MazeUtility.GetAllPossibleAdjacentTileCoordinateKeys("2,3"));
            Assert.Equal(new[] { "1,1", "1,2", "1,3", "2,1", "2,3", "3,2" }, MazeUtility.GetAllPossibleAdjacentTileCoordinateKeys("2,2"));
            Assert.True("2,3".IsAdjacent("3,4"));
            Assert.False("2,2".IsAdjacent("3,3"));
            Assert.Throws<ArgumentException>(() => MazeUtility.GetCoordinatesFromKey("2"));
        }

        [Fact]
        public void ExploringACellOpensItsHiddenNeighbours()
        {
            var maze = Maze(("2,2", MazeCellStatus.Explorable), ("2,3", MazeCellStatus.Hidden), ("3,2", MazeCellStatus.Hidden), ("5,5", MazeCellStatus.Hidden));
            var utility = new MazeUtility(maze);

            // Set-up behind the 20: the cost per hidden cell is 10, and 2,2 has two hidden
            // neighbours, 2,3 and 3,2. 5,5 is not adjacent and stays hidden after the explore.
            Assert.Equal(20, utility.CalculateExploreCost("2,2"));
            utility.ExploreCell("2,2");

            Assert.Equal(MazeCellStatus.Explored, maze.Map["2,2"].Status);
            Assert.Equal(MazeCellStatus.Explorable, maze.Map["2,3"].Status);
            Assert.Equal(MazeCellStatus.Explorable, maze.Map["3,2"].Status);
            Assert.Equal(MazeCellStatus.Hidden, maze.Map["5,5"].Status);
            Assert.Equal(0, utility.CalculateExploreCost("2,2"));
            Assert.Throws<ArgumentException>(() => utility.ExploreCell("9,9"));
        }

        [Fact]
        public void ExplorableNeedsAnExploredNeighbourAndPurchaseNeedsCurrency()
        {
            var maze = Maze(("2,2", MazeCellStatus.Explored), ("2,3", MazeCellStatus.Hidden), ("5,5", MazeCellStatus.Hidden));
            maze.Map["2,3"].Cost = 15;
            maze.Map["5,5"].FixedCost = true;
            maze.Map["5,5"].Cost = 7;
            var utility = new MazeUtility(maze);

            Assert.True(utility.IsExplorable("2,3"));
            Assert.False(utility.IsExplorable("5,5"));
            // FixedCost makes the stored Cost of 7 the explore cost, even though 5,5 is not
            // explorable.
            Assert.Equal(7, utility.CalculateExploreCost("5,5"));
            // 14 is one short of the 15 this cell needs and 15 is enough, so equal currency can
            // buy it.
            maze.Currency = 14;
            Assert.False(utility.IsPurchaseable("2,3"));
            maze.Currency = 15;
            Assert.True(utility.IsPurchaseable("2,3"));
        }

        [Fact]
        public void DoOverCostIsFixedOnlyWithThirteenMatchingEntries()
        {
            var config = new DoOverConfig { CostByTurn = Enumerable.Range(0, 13).Select(i => new DoOverCost { CostCommodityKey = "dice", Cost = 5 }).ToArray() };
            Assert.True(config.HasCost());
            Assert.True(config.IsFixedCost());

            // Each entry is a separate object made by Select, so only the last entry changes here.
            config.CostByTurn[12].Cost = 6;
            Assert.False(config.IsFixedCost());

            // Dropping the 13th entry (the 6) leaves twelve 5s. HasCost now fails on the count,
            // while IsFixedCost holds for the equal entries that are left.
            config.CostByTurn = config.CostByTurn.Take(12).ToArray();
            Assert.False(config.HasCost());
            Assert.True(config.IsFixedCost());
        }

        [Fact]
        public void DoOverStateCountsFreeUsesAcrossTheGame()
        {
            var state = new DoOverState(new DoOverConfig { FreeLimit = 2 });
            state.FreeUsedByTurn[0] = 1;
            state.PaidUsedByTurn[0] = 2;
            Assert.True(state.HasFree());
            // Uses on a turn add free and paid uses: 1 + 2 = 3. Turn 13 reads as 0.
            Assert.Equal(3, state.GetUsedOnTurn(0));
            Assert.Equal(0, state.GetUsedOnTurn(13));

            state.FreeUsedByTurn[5] = 1;
            // Free uses are summed over all turns: 1 on turn 0 plus 1 on turn 5 reaches the limit
            // of 2. The total used is 1 + 2 + 1 = 4.
            Assert.False(state.HasFree());
            Assert.Equal(4, state.GetNumberUsed());
        }

        [Fact]
        public void UpperSectionBonusIgnoresTheSkullOffset()
        {
            var state = ClientGameState.Initial();
            // Slots 0 to 5 sum to exactly 63, which earns the 35 bonus. Slot 12 adds 20, for 118.
            new[] { 3, 6, 9, 12, 15, 18 }.CopyTo(state.GameBoard, 0);
            state.GameBoard[12] = 20;
            Assert.Equal(63 + 35 + 20, state.GetScore());

            state.GameBoard[0] = 50;
            // The expected 130 is the raw 110 plus 20 with no 35 bonus, so the 50 in slot 0 does
            // not count toward the bonus even though 110 exceeds 63.
            Assert.Equal(110 + 20, state.GetScore());
            Assert.Equal(7, state.GetScoreCount());
        }

        [Fact]
        public void PlayTurnRollsTravelInGroupsOfFive()
        {
            // Ten rolls with dice 2,3,4,5,6,1,2,3,4,5 and every second one kept. They pack into
            // two groups of five.
            var rolls = Enumerable.Range(1, 10).Select(i => new Roll { Die = i % 6 + 1, Kept = i % 2 == 0 }).ToArray();
            var request = new PlayTurnRequest { RollsFlattened = rolls };
            Assert.Equal(2, request.Rolls.Length);
            Assert.Equal(rolls, request.RollsFlattened);

            request.RollsFlattened = rolls.Take(7).ToArray();
            Assert.Equal(2, request.Rolls.Length);
        }

        [Fact]
        public void CreateRequestsFoldIntoTheCommonRequest()
        {
            var wager = new DiceCreatePvPWageringGameRequest { ExpectedEntryCost = 100 }.ToDiceGameCreateRequest(7);
            Assert.True(wager.IsRandom && wager.AllowDuplicate);
            Assert.Equal(7, wager.UserId);
            // An empty but non-null OpponentName already turns IsRandom off.
            Assert.False(new DiceCreatePvPWageringGameRequest { OpponentName = "" }.ToDiceGameCreateRequest(7).IsRandom);

            var ranked = new DiceCreateRankedGameRequest { StartContext = 3 }.ToDiceGameCreateRequest(7);
            Assert.Equal(DiceCreateRankedGameRequest.RankedPlayRankContext, ranked.RankedContext);
            Assert.Equal(3, ranked.StartContext);

            Assert.False(new DiceCreatePvPGameRequest { OpponentName = "  " }.IsValid().IsValid);
            Assert.True(new DiceCreatePvPGameRequest { OpponentUserId = 0 }.IsValid().IsValid);
        }

        [Fact]
        public void GameSummaryTakesTheOpponentFromTheOtherSeat()
        {
            var game = new GameDto { CurrentPlayerId = 1, Status = TorneVik.Common.GameStatus.Playing, Player1 = new PlayerDto { UserId = 1 }, Player2 = new PlayerDto { UserId = 2, Name = "two" } };
            // Populate reads IsYourTurn, so it must run again after that flag changes. With
            // CurrentPlayerId 1, your turn makes player 2 the opponent; otherwise the opponent is
            // player 1.
            var summary = new GameInfoDto(game) { IsYourTurn = true };
            summary.Populate();
            Assert.Equal(2, summary.OpponentUserId);
            Assert.Same(summary.Player2, summary.GetOpponentPlayerInfo());
            Assert.False(summary.IsGameOver);

            summary.IsYourTurn = false;
            summary.Populate();
            Assert.Equal(1, summary.OpponentUserId);
        }
    }
}
