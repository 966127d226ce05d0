using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Links a Google Play Games account to the signed-in user by its server auth code.
    /// </summary>
    [ProtoContract]
    public class GooglePlayGamesRequest : Request
    {
        [ProtoMember(1)]
        public string AuthCode { get; set; }
    }
}
