/*
 * Holds a dice game's state as a protobuf contract and derives scores from it. Initial() creates
 * an instance and calls SetInitialValues, which gives GameBoard 13 slots of -1, where -1 marks an
 * unfilled slot; the first six slots form the upper section and the rest the lower. GetScore adds
 * the upper and lower sums, plus 35 when the upper sum reaches 63 after taking 50 off any value of
 * 50 or more. Rolls is serialized only through RollsContainer, and AreIdentical compares every
 * field except the rolls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class ClientGameState : IAchievementInspectorClientGameState
    {
        public const string TURN_COUNT = "turnCount";
        public const string ROLL_DICE = "rollDice";
        public const string TIMESTAMP = "timestamp";
        public const string TURN_OVER = "turnOver";
        public const string LAST_PLAYED = "lastPlayed";
        public const string CURRENT_TURN = "currentTurn";
        public const string MOVE = "move";
        public const string GAME_OVER = "gameOver";
        public const string GAMEBOARD = "gameboard";
        public const string NEED_TO_PLAY = "needToPlay";

        public static ClientGameState Initial()
        {
            var gs = new ClientGameState();
            gs.SetInitialValues();
            return gs;
        }

        public void SetInitialValues()
        {
            TurnCount = 0;
            RollDice = new[] { false, false, false, false, false };
            Timestamp = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
            // Every slot starts at -1; the score sums skip all negative values, while
            // GetScoreCount skips only exactly -1.
            GameBoard = Enumerable.Range(0, 13).Select(i => -1).ToArray();
            CurrentTurn = new[] { 0, 0, 0, 0, 0 };
        }

        [ProtoMember(1)]
        public int TurnCount { get; set; }

        [ProtoMember(2)]
        public bool[] RollDice { get; set; }

        [ProtoMember(3)]
        public byte[] Timestamp { get; set; }

        [ProtoMember(4)]
        public bool TurnOver { get; set; }

        [ProtoMember(5)]
        public string LastPlayed { get; set; }

        [ProtoMember(6)]
        public int[] CurrentTurn { get; set; }

        [ProtoMember(7)]
        public int Move { get; set; }

        [ProtoMember(8)]
        public bool GameOver { get; set; }

        [ProtoMember(9)]
        public int[] GameBoard { get; set; }

        [ProtoMember(10)]
        public bool NeedsToPlay { get; set; }

        /// <summary>
        /// Field 11 serializes a dictionary built from Rolls on each get, and a set replaces Rolls
        /// with the converted nested list.
        /// </summary>
        [ProtoMember(11)]
        public Dictionary<int, List<Roll>> RollsContainer
        {
            get { return Rolls.ToListDictionary(); }
            set { Rolls = value.ToNestedList(); }
        }

        public List<List<Roll>> Rolls { get; set; }

        public int GetScore()
        {

            var upperSum = GetUpperScoreForBonus();

            var upperScore = GetUpperScore();

            var bonus = 0;
            // Uses the adjusted sum: upper slots 3, 6, 9, 12, 15 and 18 total 63 and earn 35,
            // while a slot of 53 adds only 3 here but adds 53 to upperScore.
            if (upperSum >= 63)            
                bonus = 35;
            

            var lowerScore = GetLowerScore();

            

            return upperScore + bonus + lowerScore;
        }

        public IEnumerable<int> GetUpperBoard()
        {
            return GameBoard.Take(6);
        }

        public IEnumerable<int> GetLowerBoard()
        {
            return GameBoard.Skip(6);
        }

        public int GetUpperScoreForBonus()
        {

            //skull added to 50 so we can't count of 3 skulls as 3 score
            return GetUpperBoard().Where(s => s >= 0).Select(s => (s < 50 ? s : s - 50)).Sum();

        }

        public int GetUpperScore()
        {
            return GetUpperBoard().Where(s => s >= 0).Sum();
        }

        public int GetLowerScore()
        {
            return GetLowerBoard().Where(s => s >= 0).Sum();
        }

        /// <summary>
        /// Counts slots that are not exactly -1, so any other value, including 0, counts as filled.
        /// </summary>
        public int GetScoreCount()
        {
            return GameBoard.Count(s => s != -1);
        }

        /// <summary>
        /// Scalars and LastPlayed use ==, and the four arrays go through StructuralComparison;
        /// Rolls is not compared, and other must be non-null because its members are read directly.
        /// </summary>
        public bool AreIdentical(ClientGameState other)
        {
            bool areIdentical =               
                TurnCount == other.TurnCount &&
                TurnOver == other.TurnOver &&
                LastPlayed == other.LastPlayed &&
                Move == other.Move &&
                GameOver == other.GameOver &&
                NeedsToPlay == other.NeedsToPlay &&
                TorneVik.Common.StructuralComparison.AreEqual(RollDice, other.RollDice) &&
                TorneVik.Common.StructuralComparison.AreEqual(Timestamp, other.Timestamp) &&
                TorneVik.Common.StructuralComparison.AreEqual(CurrentTurn, other.CurrentTurn) &&
                TorneVik.Common.StructuralComparison.AreEqual(GameBoard, other.GameBoard);

                

            return areIdentical;
        }
    }
}
