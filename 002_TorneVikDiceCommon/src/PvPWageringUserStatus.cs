using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Sent as its plain integer value; no caller tests a named value.
    /// </summary>
    [ProtoContract]
    public enum PvPWageringUserStatus
    {
    }
}
