/*
 * Protobuf-net contract holding general settings as one integer plus five dictionaries, each
 * serialized under its own tag from 1 to 6. No defaults are set, so unset dictionaries stay null
 * and DeckRefreshMinutes stays 0.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class RecommendedCardGeneralConfigDto
	{
		/// <summary>
		/// The debugger attribute hides the backing fields so the debugger shows only the matching
		/// properties.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _deckRefreshMinutes;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private Dictionary<string, int> _cooldownMinutes;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private Dictionary<string, int> _cooldownThresholds;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private Dictionary<string, int> _randomCards;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private Dictionary<int, string> _fixedCards;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private Dictionary<string, int> _backfillWeights;

		[ProtoMember(1)]
		public int DeckRefreshMinutes
		{
			get { return _deckRefreshMinutes; }
			set { _deckRefreshMinutes = value; }
		}

		/// <summary>
		/// CooldownMinutes and CooldownThresholds are both keyed by string but are separate maps,
		/// so a key present in one need not appear in the other.
		/// </summary>
		[ProtoMember(2)]
		public Dictionary<string, int> CooldownMinutes
		{
			get { return _cooldownMinutes; }
			set { _cooldownMinutes = value; }
		}

		[ProtoMember(3)]
		public Dictionary<string, int> CooldownThresholds
		{
			get { return _cooldownThresholds; }
			set { _cooldownThresholds = value; }
		}

		[ProtoMember(4)]
		public Dictionary<string, int> RandomCards
		{
			get { return _randomCards; }
			set { _randomCards = value; }
		}

		/// <summary>
		/// FixedCards is the only map keyed by int with string values, the reverse of the other
		/// four.
		/// </summary>
		[ProtoMember(5)]
		public Dictionary<int, string> FixedCards
		{
			get { return _fixedCards; }
			set { _fixedCards = value; }
		}

		/// <summary>
		/// Tags 1 to 6 fix the wire order; a new member needs an unused number.
		/// </summary>
		[ProtoMember(6)]
		public Dictionary<string, int> BackfillWeights
		{
			get { return _backfillWeights; }
			set { _backfillWeights = value; }
		}
	}
}
