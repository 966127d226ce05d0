using ProtoBuf;

namespace TorneVik.Common.Clubs.PusherEvents
{
    /// <summary>
    /// Raised when a club reaches a new level.
    /// </summary>
    [ProtoContract]
    public class ClubLeveledUp
    {
        [ProtoMember(1)]
        public int Level { get; set; }
    }
}
