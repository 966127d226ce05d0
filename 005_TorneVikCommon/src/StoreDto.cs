using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// The store: its store fronts by name, and the version they were published under.
	/// </summary>
	[ProtoContract]
	public class StoreDto
	{
		[ProtoMember(1)]
		public Dictionary<string, StoreFrontMappingDto> StoreFronts { get; set; }

		[ProtoMember(2)]
		public string Version { get; set; }
	}
}
