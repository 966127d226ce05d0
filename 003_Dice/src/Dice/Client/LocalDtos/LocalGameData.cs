/*
 * Protobuf record of a local two-player game: each player's board, last roll and score, plus
 * game-over, last-move and forfeit fields. Boards are set through copies.
 */
using System;
using ProtoBuf;
using TorneVik.Dice.Common;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// A pass-and-play game saved on the device. Player 1 is the signed-in user.
    /// </summary>
    [ProtoContract]
    public class LocalGameData
    {
        [ProtoMember(1)]
        public string gameIdString;

        [ProtoMember(2)]
        public int[] player1Gameboard;

        [ProtoMember(3)]
        public int[] player2Gameboard;

        [ProtoMember(4)]
        public LastRollDto player1LastRoll;

        [ProtoMember(5)]
        public LastRollDto player2LastRoll;

        [ProtoMember(6)]
        public bool isGameOver;

        [ProtoMember(7)]
        public string lastMove;

        [ProtoMember(8)]
        public int player1Score;

        [ProtoMember(9)]
        public int player2Score;

        [ProtoMember(10)]
        public bool wasForfiet;

        [ProtoMember(11)]
        public bool player1Forfiet;

        public void SetPlayer1Gameboard(int[] gameboard)
        {
            // Copying keeps later edits to the caller's array from changing the saved board.
            player1Gameboard = CopyOf(gameboard);
        }

        public void SetPlayer2Gameboard(int[] gameboard)
        {
            player2Gameboard = CopyOf(gameboard);
        }

        /// <summary>
        /// Copies every element into a new array of the same length, so a 3-element board becomes a
        /// distinct 3-element array; a null board throws NullReferenceException on Length.
        /// </summary>
        private static int[] CopyOf(int[] gameboard)
        {
            var copy = new int[gameboard.Length];
            Array.Copy(gameboard, copy, gameboard.Length);
            return copy;
        }
    }
}
