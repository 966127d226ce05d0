/*
 * Checks the board's scoring rules by subclassing BaseGameBoardViewModel, filling its protected
 * roll or game fields directly and calling its scoring members. Each category case feeds five
 * dice, and the bonus case builds a one-player game from a given upper section.
 */
using Dice.Client.Modules.Game;
using TorneVik.Dice.Common;
using UnityEngine;
using Xunit;

namespace Dice.Tests
{
    public class ScoringTests
    {
        // Exposes the board's category rules and bonus for a given roll and upper section.
        class Board : BaseGameBoardViewModel
        {
            public int Score(RollCategory category, params int[] dice)
            {
                // The scoring methods read the dice from this field, so it must be set before the
                // switch; any category not listed falls through to Chance.
                _currentValues = dice;
                switch (category)
                {
                    case RollCategory.Threes: return ScoreTop(3);
                    case RollCategory.ThreeOfAKind: return ScoreThreeOfAKind();
                    case RollCategory.FourOfAKind: return ScoreFourOfAKind();
                    case RollCategory.FullHouse: return ScoreFullHouse();
                    case RollCategory.SmallStraight: return ScoreSmallStraight();
                    case RollCategory.LargeStraight: return ScoreLargeStraight();
                    case RollCategory.FiveOfAKind: return ScoreFiveOfAKind();
                    default: return ScoreChance();
                }
            }

            public int UpperBonusFor(params int[] upperBoard)
            {
                var state = ClientGameState.Initial();
                // The given values fill the first slots of the initial board, and the remaining
                // slots keep whatever Initial set.
                upperBoard.CopyTo(state.GameBoard, 0);
                var player = new PlayerDto { UserId = 1, State = state };
                _game = new Game(new GameDto { CurrentPlayerId = 1, Player1 = player, Player2 = new PlayerDto { UserId = -1 } });
                _game.SetLocalStatus(true);
                return PlayerUpperBonus;
            }
        }

        static Board NewBoard()
        {
            return new GameObject("board").AddComponent<Board>();
        }

        /// <summary>
        /// Worked cases: three of a kind 4,2,4,6,4 scores the sum 20 but 0 with only two fours;
        /// four of a kind 5,5,1,5,5 sums to 21; full house is a flat 25 and five 5s do not count as
        /// one; 2,3,3,4,5 holds a run of four for 30; 1,2,3,4,6 is no large straight; all-zero dice
        /// score no five of a kind.
        /// </summary>
        [Theory]
        [InlineData(RollCategory.Threes, 9, 3, 3, 5, 3, 1)]
        [InlineData(RollCategory.ThreeOfAKind, 20, 4, 2, 4, 6, 4)]
        [InlineData(RollCategory.ThreeOfAKind, 0, 4, 2, 4, 6, 1)]
        [InlineData(RollCategory.FourOfAKind, 21, 5, 5, 1, 5, 5)]
        [InlineData(RollCategory.FullHouse, 25, 3, 3, 3, 6, 6)]
        [InlineData(RollCategory.FullHouse, 0, 5, 5, 5, 5, 5)]
        [InlineData(RollCategory.SmallStraight, 30, 2, 3, 3, 4, 5)]
        [InlineData(RollCategory.LargeStraight, 40, 2, 3, 4, 5, 6)]
        [InlineData(RollCategory.LargeStraight, 0, 1, 2, 3, 4, 6)]
        [InlineData(RollCategory.FiveOfAKind, 50, 6, 6, 6, 6, 6)]
        [InlineData(RollCategory.FiveOfAKind, 0, 0, 0, 0, 0, 0)]
        [InlineData(RollCategory.Chance, 17, 1, 2, 3, 5, 6)]
        public void CategoriesScoreTheRoll(RollCategory category, int expected, int d1, int d2, int d3, int d4, int d5)
        {
            Assert.Equal(expected, NewBoard().Score(category, d1, d2, d3, d4, d5));
        }

        [Fact]
        public void UpperBonusNeedsSixtyThreeInTheUpperSection()
        {
            // 3+6+9+12+15+18 is 63 and earns 35; lowering the last value to 17 gives 62 and no
            // bonus.
            Assert.Equal(35, NewBoard().UpperBonusFor(3, 6, 9, 12, 15, 18));
            Assert.Equal(0, NewBoard().UpperBonusFor(3, 6, 9, 12, 15, 17));
        }
    }
}
