/*
 * Protobuf enum of fidelity levels; RETINA and NONRETINA are aliases of High and Low.
 */
using ProtoBuf;

namespace TorneVik.Common
{
  [ProtoContract]
  public enum FidelityType {
    [ProtoEnum]
    High = 0,
    [ProtoEnum]
    Low = 1,
    [ProtoEnum]
    ExtraHigh = 2,
    RETINA = High,
    NONRETINA = Low
  }
}
