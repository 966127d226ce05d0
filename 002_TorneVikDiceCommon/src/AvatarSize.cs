/*
 * Two avatar sizes, serialized by their fixed numbers 0 and 1.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public enum AvatarSize
    {
        Normal = 0,
        Large = 1
    }
}
