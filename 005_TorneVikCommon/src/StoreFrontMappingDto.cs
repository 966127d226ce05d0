using System;
using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// A store front and the period it is shown in; a null date leaves that end open.
	/// </summary>
	[ProtoContract]
	public class StoreFrontMappingDto
	{
		[ProtoMember(1)]
		public StoreFrontDto StoreFront { get; set; }

		[ProtoMember(2)]
		public DateTime? StartDate { get; set; }

		[ProtoMember(3)]
		public DateTime? EndDate { get; set; }
	}
}
