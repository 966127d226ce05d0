/*
 * Extends a tower position with what a resurrection costs and optional entry and game end times.
 */
using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
	[ProtoContract]
	public class ResurrectionOptionModel : TowerPositionModel
	{
		/// <summary>
		/// Lets protobuf-net create instances when deserializing.
		/// </summary>
		public ResurrectionOptionModel ()
		{
		}

		public ResurrectionOptionModel(ITowerPosition pos):base(pos) { }

		[ProtoBuf.ProtoMemberAttribute(1, IsRequired=false)]
		public Int32 Cost { get; set; }
		[ProtoBuf.ProtoMemberAttribute(2, IsRequired=false)]
		public String CostKey { get; set; }
		/// <summary>
		/// Null here and in GameEndTime means the time is not set.
		/// </summary>
		[ProtoBuf.ProtoMemberAttribute(3, IsRequired=false)]
		public DateTime? EntryEndTime { get; set; }
		[ProtoBuf.ProtoMemberAttribute(4, IsRequired=false)]
		public DateTime? GameEndTime { get; set; }
	}
}
