/*
 * Game mutation request for paying ahead, carrying one optional override flag.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class PayAheadRequest : MutateGameRequest
	{
		[ProtoMember(1)]
		public bool IncentivizedVideoOverride { get; set; }

	}
}
