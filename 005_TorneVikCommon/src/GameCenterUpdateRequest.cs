using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Links a Game Center player to the signed-in user.
    /// </summary>
    [ProtoContract]
    public class GameCenterUpdateRequest : Request
    {
        [ProtoMember(1)]
        public string PlayerId { get; set; }

        [ProtoMember(2)]
        public string PlayerName { get; set; }
    }
}
