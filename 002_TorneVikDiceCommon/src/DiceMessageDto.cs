using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Known to the type model beside the message requests; no caller reads a member of it.
    /// </summary>
    [ProtoContract]
    public class DiceMessageDto
    {
    }
}
