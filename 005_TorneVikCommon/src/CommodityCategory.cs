using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// Represents an abstract CommodityCategory.
	/// </summary>
	[ProtoContract]
	public class CommodityCategory
	{
		#region properties

		/// <summary>
		/// Id
		/// </summary>
		[ProtoMember(1)]
		public virtual int Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		[ProtoMember(2)]
		public virtual string Name { get; set; }

		/// <summary>
		/// Key
		/// </summary>
		[ProtoMember(3)]
		public virtual string Key { get; set; }

		/// <summary>
		/// System
		/// </summary>
		[ProtoMember(4)]
		public virtual bool System { get; set; }

		#endregion properties
	}
}
