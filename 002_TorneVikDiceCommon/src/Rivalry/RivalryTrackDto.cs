/*
 * Protobuf-net pairing of an optional game outcome with one reward adjustment.
 */
using System.Diagnostics;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Rivalry
{
	[ProtoContract]
	public class RivalryTrackDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private GameOutcome? _outcome;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private LineItemAdjustmentDto _reward;

		/// <summary>
		/// The nullable type lets an unset outcome arrive as null instead of the enum's default
		/// value.
		/// </summary>
		[ProtoMember(1)]
        public GameOutcome? Outcome 
		{
			get { return _outcome; }
			set { _outcome = value; }
		}

		[ProtoMember(2)]
		public LineItemAdjustmentDto Reward
		{
			get { return _reward; }
			set { _reward = value; }
		}
	}
}
