using System;
using System.Collections.Generic;
using System.Linq;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{

    /// <summary>
    /// Instance wrapper that binds the static maze helpers to one event, so each call works on that
    /// event's map and mutates it in place.
    /// </summary>
    public class MazeUtility
    {

        private readonly MazeEventDto _mazeEventDto;

        public MazeUtility(MazeEventDto mazeEvent)
        {
            _mazeEventDto = mazeEvent;
        }

        /// <summary>
        /// Gets all adjacent coordinate pairs to a given coordinate.
        /// </summary>
        public IEnumerable<string> GetAdjacentCoordinateKeys(string coordinateKey)
        {
            return MazeUtilityExtensions.GetAdjacentCoordinateKeys(_mazeEventDto.Map, coordinateKey);
        }

        /// <summary>
        /// Gets all adjacent coordinates that are not hidden.
        /// </summary>
        public IEnumerable<string> GetVisibleAdjacentCoordinateKeys(string coordinateKey)
        {
            return MazeUtilityExtensions.GetVisibleAdjacentCoordinateKeys(_mazeEventDto.Map, coordinateKey);
        }
        /// <summary>
        /// Gets all adjacent coordinates that are hidden
        /// </summary>
        public IEnumerable<string> GetHiddenAdjacentCoordinateKeys(string coordinateKey)
        {
            return MazeUtilityExtensions.GetAdjacentHiddenCoordinateKeys(_mazeEventDto.Map, coordinateKey);
        }

        /// <summary>
        /// Determines if a tile is explorable.
        /// </summary>
        public bool IsExplorable(string coordinateKey)
        {
            return MazeUtilityExtensions.IsExplorable(_mazeEventDto.Map, coordinateKey);
        }
        /// <summary>
        /// Determines if a tile is purchaseable.
        /// </summary>
        public bool IsPurchaseable(string coordinateKey)
        {
            return MazeUtilityExtensions.IsPurchaseable(_mazeEventDto, coordinateKey);
        }

        /// <summary>
        /// Calculates the amount of currency necessary to explore a given tile.
        /// </summary>
        public int CalculateExploreCost(string coordinateKey)
        {
            return MazeUtilityExtensions.CalculateExploreCost(_mazeEventDto, coordinateKey);
        }

        /// <summary>
        /// Updates the Maze state to mark a given tile as explored.
        /// </summary>
        public MazeEventDto ExploreCell(string coordinateKey)
        {
            return MazeUtilityExtensions.ExploreCell(_mazeEventDto, coordinateKey);
        }



        /// <summary>
        /// Gets all the possible adjacents tile keys for a given tile.
        /// </summary>
        public static IEnumerable<string> GetAllPossibleAdjacentTileCoordinateKeys(string coordinateKey)
        {
            // Throws ArgumentException for a key without exactly one comma, and int.Parse throws
            // on non-numeric parts.
            var coords = GetCoordinatesFromKey(coordinateKey);
            return GetAllPossibleAdjacentTileCoordinateKeys(coords.Item1, coords.Item2);
        }

        public static IEnumerable<string> GetAllPossibleAdjacentTileCoordinateKeys(int posX, int posY)
        {

            // Offset rows use a different neighbour set; odd and even are decided by Y, so
            // negative odd rows (remainder -1) still take the odd table.
            var adjacentTiles = posY % 2 != 0 ? OddRowAdjacentTileTransforms : EvenRowAdjacentTileTransforms;

            foreach (var tile in adjacentTiles)
            {
                // Yields keys whether or not the map holds them, so callers must filter against
                // the map. For example "2,3" (odd row) gives "1,3", "2,2", "2,4", "3,2", "3,3",
                // "3,4".
                yield return GetTileCoordinateKey(posX + tile.Item1, posY + tile.Item2);
            }

        }

        /// <summary>
        /// Checks whether the two tiles are adjacent.
        /// </summary>
        public static bool CheckAdjacency(string originCoordinateKey, string targetCoordinateKey)
        {
            // Compares formatted keys, so a target such as "02,3" or "2, 3" never matches even
            // when it names a neighbour.
            return GetAllPossibleAdjacentTileCoordinateKeys(originCoordinateKey).Contains(targetCoordinateKey);
        }

        /// <summary>
        /// Gets the coordinate key for a given tile.
        /// </summary>
        public static string GetTileCoordinateKey(int xPos, int yPos)
        {
            // Keys are "x,y" with no spaces; every map lookup depends on this exact format.
            return string.Format("{0},{1}", xPos, yPos);
        }

        public static Tuple<int, int> GetCoordinatesFromKey(string coordinateKey)
        {

            var split = coordinateKey.Split(',');
            if (split.Length != 2)
            {
                throw new System.ArgumentException(string.Format("Maze Cell key invalid - {0}", coordinateKey));
            }

            return new Tuple<int, int>(int.Parse(split[0]), int.Parse(split[1]));
        }

        /// <summary>
        /// Gets all valid adjacents tile keys for a given tile.
        /// </summary>
        public static IEnumerable<string> GetAdjacentCoordinateKeys(Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            // Drops neighbours outside the map and slots holding null, so later status lookups on
            // these keys cannot hit a missing or null cell.
            return GetAllPossibleAdjacentTileCoordinateKeys(coordinateKey).Where(adjKey => map.ContainsKey(adjKey) && map[adjKey] != null);
        }

        /// <summary>
        /// Gets all valid non-hidden adjacent tile keys for a given tile.
        /// </summary>
        public static IEnumerable<string> GetVisibleAdjacentCoordinateKeys(Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            return GetAdjacentCoordinateKeys(map, coordinateKey).Where(adjKey => map[adjKey].Status != MazeCellStatus.Hidden);
        }

        /// <summary>
        /// Gets all valid hidden adjacent tile keys for a given tile.
        /// </summary>
        public static IEnumerable<string> GetHiddenAdjacentCoordinateKeys(Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            return GetAdjacentCoordinateKeys(map, coordinateKey).Where(adjKey => map[adjKey].Status == MazeCellStatus.Hidden);
        }

        /// <summary>
        /// Indicates whether or not a given tile is explorable.
        /// </summary>
        public static bool IsExplorable(Dictionary<string, UserMazeCellDto> map, string coordinateKey)
        {
            // A tile already marked Explorable wins without checking neighbours; otherwise it
            // needs at least one Explored neighbour, even if the tile itself is absent from the
            // map.
            if (map.ContainsKey(coordinateKey) && map[coordinateKey].Status == MazeCellStatus.Explorable)
                return true;

            var visibleAdjacents = GetVisibleAdjacentCoordinateKeys(map, coordinateKey);
            foreach (var adjKey in visibleAdjacents)
            {
                if (map.ContainsKey(adjKey))
                {
                    if (map[adjKey].Status == MazeCellStatus.Explored)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Indicates whether or not a given tile is purchaseable.
        /// </summary>
        public static bool TilePurchaseable(MazeEventDto maze, string coordinateKey)
        {
            // Indexes the map after IsExplorable, which can be true for a key missing from the
            // map, and then throws KeyNotFoundException.
            return (maze.Map.IsExplorable(coordinateKey) && (maze.Currency >= maze.Map[coordinateKey].Cost));
        }

        /// <summary>
        /// Calculates the amount of currency required to purchase a given tile.
        /// </summary>
        public static int CalculateExploreCost(MazeEventDto maze, string coordinateKey)
        {
            if (!maze.Map.ContainsKey(coordinateKey))
            {
                throw new System.ArgumentException("Invalid coordinate key", "coordinateKey");
            }

            var cell = maze.Map[coordinateKey];
            // A fixed cost overrides the neighbour-based price.
            if (cell.FixedCost)
                return cell.Cost;

            // Cost grows with hidden neighbours: 3 hidden at 10 per cell costs 30. A tile with no
            // hidden neighbours costs 0.
            return (GetHiddenAdjacentCoordinateKeys(maze.Map, coordinateKey).Count() * maze.ExploreCostPerHiddenCell);
        }

        /// <summary>
        /// Marks a given tile as explored and its hidden neighbours as explorable.
        /// </summary>
        public static MazeEventDto ExploreCell(MazeEventDto maze, string coordinateKey)
        {
            if (!maze.Map.ContainsKey(coordinateKey))
            {
                throw new System.ArgumentException("Invalid coordinate key", "coordinateKey");
            }

            // The tile is marked first so it never counts among its own hidden neighbours; only
            // Hidden neighbours are promoted, and Explored ones stay as they are.
            maze.Map[coordinateKey].Status = MazeCellStatus.Explored;

            foreach (var adjKey in GetHiddenAdjacentCoordinateKeys(maze.Map, coordinateKey))
            {
                maze.Map[adjKey].Status = MazeCellStatus.Explorable;
            }

            // Returns the same instance that was mutated, not a copy.
            return maze;
        }
        /// <summary>
        /// Offsets are (dX, dY) with six entries each, one per hex side.
        /// </summary>
        private static readonly Tuple<int, int>[] EvenRowAdjacentTileTransforms = new Tuple<int, int>[] 
        { 
            new Tuple<int, int>(-1,-1), new Tuple<int, int>(-1, 0), new Tuple<int, int>(-1, 1), new Tuple<int, int>(0, -1), new Tuple<int, int>(0, 1), new Tuple<int, int>(1, 0)
        };

        private static readonly Tuple<int, int>[] OddRowAdjacentTileTransforms = new Tuple<int, int>[] 
        { 
            new Tuple<int, int>(-1, 0), new Tuple<int, int>(0, -1), new Tuple<int, int>(0, 1), new Tuple<int, int>(1, -1), new Tuple<int, int>(1, 0), new Tuple<int, int>(1, 1)
        };
    }
}
