using ProtoBuf;
using Facet;

namespace TorneVik.Common
{
  /// <summary>
  /// The field is sent by protobuf tag number, so renaming the property keeps the wire format, but
  /// changing tag 1 breaks older clients.
  /// </summary>
  [ProtoContract]
  [ProtobufGenericType(typeof(Response<>))]
  ///<summary>
  ///Provided when a UserUpdateRequest is made. Contains the result of the request
  ///</summary>
  public class UserUpdateResponse
  {
    /// <summary>
    /// Tag 1 must stay fixed; the property name can change without touching serialized data.
    /// </summary>
    [ProtoMember(1)]
    public InventoryAdjustmentDto FacebookConnectInventives { get; set; }
  }
}
