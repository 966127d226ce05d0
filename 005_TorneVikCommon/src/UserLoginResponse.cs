using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// The signed-in user after a login or create, and what connecting Facebook would earn.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class UserLoginResponse : DeviceUserDto
    {
        [ProtoMember(201)]
        public bool? FirstLoginForGame { get; set; }

        [ProtoMember(202)]
        public InventoryAdjustmentDto FacebookConnectIncentives { get; set; }
    }
}
