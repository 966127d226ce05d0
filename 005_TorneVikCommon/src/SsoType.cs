/*
 * Lists single sign-on providers with explicit numbers from 1, so the default value 0 names no
 * provider.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [JsonNumeric]
    [ProtoContract]
    public enum SsoType
    {
        [ProtoEnum]
        Facebook = 1,

        [ProtoEnum]
        Google = 2,

        [ProtoEnum]
        Amazon = 3,

        [ProtoEnum]
        GoogleNew = 4,

        [ProtoEnum]
        GooglePlayGame = 5,

        [ProtoEnum]
        GameCenter = 6,
        /// <summary>
        /// GooglePlaySilent has no explicit value and follows GameCenter, so it is 7.
        /// </summary>
        GooglePlaySilent,

        /// <summary>
        /// GooglePlus and GooglePlayGames are aliases sharing the values 2 and 5. A value turned
        /// back into a name may come out under either spelling.
        /// </summary>
        GooglePlus = Google,
        GooglePlayGames = GooglePlayGame
    }
}
