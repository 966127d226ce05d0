/*
 * Visibility of one maze cell, stored as 0, 1 or 2.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    public enum MazeCellStatus
    {
        Hidden = 0,
        Explorable = 1,
        Explored = 2
    }
}
