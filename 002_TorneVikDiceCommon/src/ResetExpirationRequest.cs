/*
 * Game mutation request to reset expiration, with a flag to keep position.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class ResetExpirationRequest : MutateGameRequest
	{
		[ProtoMember(101)]
		public bool MaintainPosition { get; set; }
	}
}
