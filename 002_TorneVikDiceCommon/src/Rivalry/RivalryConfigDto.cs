/*
 * Protobuf-net rivalry settings: an integer level count, two reward lists of
 * LineItemAdjustmentDto, and an integer streak count. The class is tagged with
 * Response<RivalryConfigDto>, which names this concrete type instead of the open generic used by
 * the rivals responses.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace TorneVik.Dice.Common.Rivalry
{
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<RivalryConfigDto>))]
	public class RivalryConfigDto
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _levelsPerTrack;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<LineItemAdjustmentDto> _firstTimeBonus;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<LineItemAdjustmentDto> _streakBonus;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _streakCount;

		[ProtoMember(1)]
		public int LevelsPerTrack
		{
			get { return _levelsPerTrack; }
			set { _levelsPerTrack = value; }
		}

		/// <summary>
		/// FirstTimeBonus and StreakBonus each hold several adjustments under separate tags, 2 and
		/// 3.
		/// </summary>
		[ProtoMember(2)]
		public List<LineItemAdjustmentDto> FirstTimeBonus
		{
			get { return _firstTimeBonus; }
			set { _firstTimeBonus = value; }
		}

		[ProtoMember(3)]
		public List<LineItemAdjustmentDto> StreakBonus
		{
			get { return _streakBonus; }
			set { _streakBonus = value; }
		}

		/// <summary>
		/// StreakCount is tag 4, placed after the bonus lists; a value left unset reads as 0.
		/// </summary>
		[ProtoMember(4)]
		public int StreakCount
		{
			get { return _streakCount; }
			set { _streakCount = value; }
		}
	}
}
