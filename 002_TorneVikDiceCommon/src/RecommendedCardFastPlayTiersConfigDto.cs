/*
 * Protobuf-net contract with two integer tier lists, one for priority tiers and one for hidden
 * tiers. Each property reads and writes its private list without copying or validating it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class RecommendedCardFastPlayTiersConfigDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<int> _priorityTiers;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<int> _hiddenTiers;

		/// <summary>
		/// An empty list writes no entries, so a receiver may see null rather than an empty list.
		/// </summary>
		[ProtoMember(1)]
		public List<int> PriorityTiers
		{
			get { return _priorityTiers; }
			set { _priorityTiers = value; }
		}

		[ProtoMember(2)]
		public List<int> HiddenTiers
		{
			get { return _hiddenTiers; }
			set { _hiddenTiers = value; }
		}
	}
}
