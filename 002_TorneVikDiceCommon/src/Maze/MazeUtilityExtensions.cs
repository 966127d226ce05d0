/*
 * Exposes the maze helpers as extension methods on coordinate keys, cell maps and maze events.
 * Each one forwards unchanged to the matching static method of MazeUtility, which itself calls
 * back through these extensions.
 */
using System.Collections.Generic;

namespace TorneVik.Dice.Common.Maze
{
    public static class MazeUtilityExtensions
    {

        /// <summary>
        /// True when the target is one of the six row-parity offsets from the origin, whether or
        /// not either cell exists in a map.
        /// </summary>
        public static bool IsAdjacent(this string originCoordinateKey, string targetCoordinateKey)
        {
            return MazeUtility.CheckAdjacency(originCoordinateKey, targetCoordinateKey);
        }

        public static IEnumerable<string> GetAdjacentCoordinateKeys(
            this Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            return MazeUtility.GetAdjacentCoordinateKeys(map, coordinateKey);
        }

        public static IEnumerable<string> GetVisibleAdjacentCoordinateKeys(
            this Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            return MazeUtility.GetVisibleAdjacentCoordinateKeys(map, coordinateKey);
        }

        /// <summary>
        /// Returns the neighbours present in the map whose status is Hidden.
        /// </summary>
        public static IEnumerable<string> GetAdjacentHiddenCoordinateKeys(
            this Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            return MazeUtility.GetHiddenAdjacentCoordinateKeys(map, coordinateKey);
        }

        public static bool IsExplorable(this Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            return MazeUtility.IsExplorable(map, coordinateKey);
        }

        /// <summary>
        /// Requires an explorable tile and enough Currency for the cell's stored Cost, not for the
        /// value CalculateExploreCost returns.
        /// </summary>
        public static bool IsPurchaseable(this MazeEventDto maze, string coordinateKey)
        {
            return MazeUtility.TilePurchaseable(maze, coordinateKey);
        }

        public static int CalculateExploreCost(this MazeEventDto maze, string coordinateKey)
        {
            return MazeUtility.CalculateExploreCost(maze, coordinateKey);
        }

        /// <summary>
        /// Changes the passed maze in place and returns the same instance. A key absent from the
        /// map throws ArgumentException.
        /// </summary>
        public static MazeEventDto ExploreCell(this MazeEventDto maze, string coordinateKey)
        {
            return MazeUtility.ExploreCell(maze, coordinateKey);
        }
    }
}
