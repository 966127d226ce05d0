/*
 * Protobuf message pairing a user id, an invited flag and user details.
 */
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
	public class PlayerEntry
	{
		[ProtoMember(1)]
		public int UserId { get; set; }
		[ProtoMember(2)]
		public bool Invited { get; set; }
		[ProtoMember(3)]
		public UserInfo Player { get; set; }
	}
}
