/*
 * Protobuf payload marked with Response<> that carries geolocation, a client update, an incentive
 * inventory adjustment, PusherKey and the user; only these five tagged properties are serialized
 * by protobuf-net.
 */
using System;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract, ProtobufGenericType(typeof(Response<>))]
    public class OpenResponse
    {
        public OpenResponse()
        {
           
        }

        [ProtoMember(1)]
        public GeoLocation GeoLocation { get; set; }

        [ProtoMember(2)]
        public ClientUpdate ClientUpdate { get; set; }

        [ProtoMember(3)]
        public InventoryAdjustmentDto PushNotificationIncentive { get; set; }

        [ProtoMember(4)]
        public string PusherKey { get; set; }

		[ProtoMember(5)]
        public UserDto User { get; set; }

		[Obsolete("Old analytic thing not used")]
	    public string SessionId { get; set; }

	    [Obsolete("Use GeoLocation")]
		public DemographicInfo Demographics { get; set; }

        /// <summary>
        /// Untagged, so it is not part of the protobuf message even though PusherKey is.
        /// </summary>
        public string PusherChannel { get; set; }

        [Obsolete]
        public DateTime? WhenUserLinkedToGame { get; set; }
    }
}
