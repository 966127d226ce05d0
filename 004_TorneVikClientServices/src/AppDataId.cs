/*
 * Holds a protobuf-serializable identifier that is set to a new GUID string each time an instance
 * is constructed.
 */
namespace TorneVik.Client.Services
{
	using System;
	using global::ProtoBuf;
	
	[ProtoContract]
	public class AppDataId
	{
		public AppDataId ()
		{
			this.Id = Guid.NewGuid().ToString();
		}
		
		[ProtoMember(1)]
		public string Id {
			get; set;
		}
	}
}
