/*
 * Protobuf-net contract that pairs priority and hidden lists, each given both by string ids and by
 * TournamentType values. The four lists are independent: nothing here checks overlap between them
 * or removes duplicates.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class RecommendedCardTournamentConfigDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<string> _priorityTournamentIds;
		/// <summary>
		/// TournamentType is a type from TorneVik.Common, so its members travel by their serialized
		/// value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<TournamentType> _priorityTournamentTypes;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<string> _hiddenTournamentIds;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<TournamentType> _hiddenTournamentTypes;

		[ProtoMember(1)]
		public List<string> PriorityTournamentIds
		{
			get { return _priorityTournamentIds; }
			set { _priorityTournamentIds = value; }
		}

		/// <summary>
		/// Type lists sit beside the id lists, so an entry may be named by id, by type, or both.
		/// </summary>
		[ProtoMember(2)]
		public List<TournamentType> PriorityTournamentTypes
		{
			get { return _priorityTournamentTypes; }
			set { _priorityTournamentTypes = value; }
		}

		/// <summary>
		/// Hidden ids use tag 3 and hidden types use tag 4, following the priority pair's order.
		/// </summary>
		[ProtoMember(3)]
		public List<string> HiddenTournamentIds
		{
			get { return _hiddenTournamentIds; }
			set { _hiddenTournamentIds = value; }
		}

		/// <summary>
		/// A list left null is omitted when serialized.
		/// </summary>
		[ProtoMember(4)]
		public List<TournamentType> HiddenTournamentTypes
		{
			get { return _hiddenTournamentTypes; }
			set { _hiddenTournamentTypes = value; }
		}
	}
}
