using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Named on/off flags saved on the device.
/// </summary>
[ProtoContract]
public class MaskFlagsContainer
{
    [ProtoMember(1)]
    public Dictionary<string, bool> MaskFlags { get; set; }
}
