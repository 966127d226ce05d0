/*
 * Describes a recurring schedule: weekdays, a start time kept as text, and a minute count.
 */
using ProtoBuf;
using System;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class RecurringSettingModel
	{
		public DayOfWeek[] WeekdayIndices { get; set; }
		[ProtoMember(2)]
		public String StartTime { get; set; }
		[ProtoMember(3)]
		public int ScheduledMinutes { get; set; }
	}
}
