using TorneVik.Common;
using Dice.Client.Modules.Game;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    /// <summary>
    /// Snapshot of one played turn. Game and GameId are separate properties, and nothing here keeps
    /// them in sync.
    /// </summary>
    public class PlayedTurnEvent : IDomainEvent
    {
        public int TurnNumber
        {
            get;
            set;
        }

        public bool IsWinning
        {
            get;
            set;
        }

        public Game Game
        {
            get;
            set;
        }

        public int DevicePlayerPendingScore
        {
            get;
            set;
        }

        public bool IsTutorial
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Only the first five properties are listed, so the later ones never appear in logged
            // output.
            return string.Format("[PlayedTurnEvent: TurnNumber={0}, IsWinning={1}, Game={2}, DevicePlayerPendingScore={3}, IsTutorial={4}]", TurnNumber, IsWinning, Game, DevicePlayerPendingScore, IsTutorial);
        }

        /// <summary>
        /// The game id
        /// </summary>
        public string GameId
        {
            get;
            set;
        }

        /// <summary>
        /// True if the game is a local game
        /// </summary>
        public bool IsLocalGame
        {
            get;
            set;
        }

        /// <summary>
        /// The net player object
        /// </summary>
        public PlayerDto PlayerDto
        {
            get;
            set;
        }

        /// <summary>
        /// The player's score
        /// </summary>
        public int DevicePlayerScore
        {
            get;
            set;
        }

        /// <summary>
        /// Does the device's player have a yahtzee bonus
        /// </summary>
        public bool HasYahtzeeBonus
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the cell selection was from the upper section on a player's board
        /// </summary>
        public bool IsUpperCell
        {
            get;
            set;
        }
    }

}
