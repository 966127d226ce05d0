namespace TorneVik.Common
{
    /// <summary>
    /// A game element shown in a content section; the client reads none of its fields.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class GameElementModel
    {
    }
}
