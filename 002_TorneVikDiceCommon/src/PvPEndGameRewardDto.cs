using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Adds no fields; marks the base reward as the one for a finished PvP game.
    /// </summary>
    [ProtoContract]
    public class PvPEndGameRewardDto : BaseEndGameRewardDto
    {
    }
}
