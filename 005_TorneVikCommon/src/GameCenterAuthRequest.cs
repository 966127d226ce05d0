/*
 * Carries the values of a Game Center identity verification: the key URL, player and bundle ids,
 * signature, salt and timestamp, plus the player's name, for the server to check.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The Game Center identity signature the server verifies.
    /// </summary>
    [ProtoContract]
    public class GameCenterAuthRequest
    {
        [ProtoMember(1)]
        public string PublicKeyUrl { get; set; }

        [ProtoMember(2)]
        public string PlayerId { get; set; }

        [ProtoMember(3)]
        public string BundleIdentifier { get; set; }

        [ProtoMember(4)]
        public string Signature { get; set; }

        [ProtoMember(5)]
        public string Salt { get; set; }

        [ProtoMember(6)]
        public long Timestamp { get; set; }

        [ProtoMember(7)]
        public string PlayerName { get; set; }
    }
}
