namespace TorneVik.Client.Services
{
	using System;
	using ProtoBuf;
	
	/// <summary>
	/// Field numbers 1 and 6 are the wire identity; renumbering breaks previously serialized data.
	/// </summary>
	[ProtoContract()]
	public class InventoryItem : ICloneable
	{
		#region ICloneable implementation

		/// <summary>
		/// Shallow copy; both fields are an int and an immutable string, so the clone is
		/// independent.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone ();
		}

		#endregion

		public InventoryItem ()
		{
		}
		
		/// <summary>
		/// Quantity
		/// </summary>
		[ProtoMember(1)]
		public int Quantity {
			get;
			set;
		}
		
		/// <summary>
		/// Gets the commodity key.
		/// </summary>
		/// <value>The commodity key.</value>		
		[ProtoMember(6)]
		public string CommodityKey {
			get;
			set;
		}
	}
}
