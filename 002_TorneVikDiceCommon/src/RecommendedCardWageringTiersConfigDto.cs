/*
 * Protobuf-net contract for priority and hidden tier lists keyed by string. It differs from the
 * fast-play variant only in the element type.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class RecommendedCardWageringTiersConfigDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<string> _priorityTiers;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<string> _hiddenTiers;

		/// <summary>
		/// Tags 1 and 2 match the fast-play contract, but the element types differ, so the two
		/// messages are not interchangeable.
		/// </summary>
		[ProtoMember(1)]
		public List<string> PriorityTiers
		{
			get { return _priorityTiers; }
			set { _priorityTiers = value; }
		}

		[ProtoMember(2)]
		public List<string> HiddenTiers
		{
			get { return _hiddenTiers; }
			set { _hiddenTiers = value; }
		}
	}
}
