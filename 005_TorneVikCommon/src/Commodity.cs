using System;
using ProtoBuf;

namespace TorneVik.Common
{
	/// <summary>
	/// Represents an abstract Commodity.
	/// </summary>
	[ProtoContract]
	public class Commodity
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
        /// PluralName
        /// </summary>
        [ProtoMember(3)]
        public virtual string PluralName { get; set; }

		/// <summary>
		/// CategoryId
		/// </summary>
		[ProtoMember(4)]
		public virtual int CategoryId { get; set; }

		/// <summary>
		/// IsExternal
		/// </summary>
		[ProtoMember(5)]
		public virtual bool IsExternal { get; set; }

		/// <summary>
		/// MappedType
		/// </summary>
		[ProtoMember(6)]
		public virtual string MappedType { get; set; }

		/// <summary>
		/// MappedValue
		/// </summary>
		[ProtoMember(7)]
		public virtual int? MappedValue { get; set; }

        /// <summary>
        /// The "Key" of the commodity.  This is what you should use
        /// in the .IsMappedTo calls instead of hard-coding the number or the enum value.
        /// </summary>
        [ProtoMember(8)]
        public virtual string Key { get; set; }

        /// <summary>
        /// The maximum amount the user is allowed to have
        /// </summary>
        [ProtoMember(9)]
        public virtual int? Cap { get; set; }

        /// <summary>
        /// The amount of commodity that will be restored automatically over time
        /// </summary>
        [ProtoMember(10)]
        public virtual int? RechargeAmount { get; set; }

        /// <summary>
        /// How often the recharge occurs.
        /// </summary>
        [ProtoMember(11)]
        public virtual TimeSpan? RechargeTime { get; set; }

        /// <summary>
        /// Metadata stuff.
        /// </summary>
        [ProtoMember(12)]
        public virtual string Metadata { get; set; }

        /// <summary>
        /// Is this a system commodity?
        /// </summary>
        [ProtoMember(13)]
        public virtual bool System { get; set; }

        /// <summary>
        /// Active
        /// </summary>
        [ProtoMember(14)]
        public virtual bool Active { get; set; }
	    
        /// <summary>
        /// Is this thing consumed as part of the game?
        /// </summary>
	    [ProtoMember(15)]
	    public virtual bool Consumable { get; set; }

        /// <summary>
        /// Is the corresponding Capacity Enhancer
        /// </summary>
        [ProtoMember(16)]
        public virtual int? CapIncreaseCommodityId { get; set; }

		#endregion properties

        /// <summary>
		/// Are we mapped directly to an Enum?
		/// </summary>
		public bool IsMappedTo(Enum e)
		{
			// MappedType must hold the enum's full type name, namespace included. A null
			// MappedValue never matches. A null e throws.
			return MappedType == e.GetType().ToString() && MappedValue == ((IConvertible)e).ToInt32(null);
		}

        public virtual bool IsCapped()
        {
            // A Cap of 0 still counts as capped.
            return Cap.HasValue;
        }

        public bool CapCanIncrease()
        {
            // Only checks presence; the enhancer id is not validated here.
            return CapIncreaseCommodityId != null;
        }

	    public virtual bool IsRechargeable()
        {
            // All three must be non-zero, and null counts as zero. Amount 5, time 00:30:00 and cap
            // 100 recharges. With cap null it never does, so an uncapped commodity never
            // recharges.
            return RechargeAmount.GetValueOrDefault() != 0 && RechargeTime.GetValueOrDefault() != default(TimeSpan) && Cap.GetValueOrDefault() != 0;
        }

        [Obsolete("Don't use this")]
        public bool IsConsumable
        {
            // True for the listed keys even when Consumable is false.
            get { return (Key != null && Key.In("Coins", "BonusRoll", "Energy", "Stars", "TournamentToken")) || Consumable; } 
        }
    }
}
