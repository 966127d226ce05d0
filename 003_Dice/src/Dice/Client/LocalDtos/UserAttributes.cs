using System.Collections.Generic;
using ProtoBuf;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// Named values saved for the user, by type.
    /// </summary>
    [ProtoContract]
    public class UserAttributes
    {
        [ProtoMember(1)]
        public Dictionary<string, int> IntAttributes { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, float> FloatAttributes { get; set; }

        [ProtoMember(3)]
        public Dictionary<string, string> StringAttributes { get; set; }
    }
}
