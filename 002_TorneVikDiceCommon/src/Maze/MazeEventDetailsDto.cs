using System;
using ProtoBuf;

namespace TorneVik.Dice.Common.Maze
{
    /// <summary>
    /// What the main menu needs to list a maze event, without its map.
    /// </summary>
    [ProtoContract]
    public class MazeEventDetailsDto
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Description { get; set; }

        [ProtoMember(4)]
        public DateTime EndDate { get; set; }

        [ProtoMember(5)]
        public DateTime WarningDate { get; set; }

        [ProtoMember(6)]
        public bool ShowMainMenuEntry { get; set; }
    }
}
