/*
 * Request kinds on the wire; no member is 0, so a default value names neither kind.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public enum FacebookRequestType
    {
        Gift = 1,
        Invite = 2
    }
}
