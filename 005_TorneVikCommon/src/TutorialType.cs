/*
 * Enumerates tutorial kinds with explicit values: None is 0 and Type1 through Type4 are 1 to 4.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [JsonNumeric]
    [ProtoContract]
    public enum TutorialType
    {
        [ProtoEnum]
        None = 0,

        [ProtoEnum]
        Type1 = 1,

        [ProtoEnum]
        Type2 = 2,

        [ProtoEnum]
        Type3 = 3,

        [ProtoEnum]
        Type4 = 4,
    }
}
