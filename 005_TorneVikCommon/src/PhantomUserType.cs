using ProtoBuf;

namespace TorneVik.Common
{
  /// <summary>
  /// Values start at 1 and are stored, so 0 is not a valid user type.
  /// </summary>
  [JsonNumeric]
  [ProtoContract(EnumPassthru=true)]
  public enum PhantomUserType
  {
    // Be very careful changing the ordinals of these fields.  They are serialized for kv
    // and changing them can have bad short term effects.
    [ProtoEnum]
    Facebook = 1,
    [ProtoEnum]
    SMS = 2,
    [ProtoEnum]
    Email = 3,
    Guest,
    Phantom,
    Wild
  }
}
