/*
 * Data-transfer types for store listings, purchases, inventory adjustments and reward claims,
 * mostly marked as protobuf-net contracts with numbered members. Each class is a plain holder
 * whose properties read and write a private field with no checks, so null lists and dictionaries
 * pass through unchanged. LineItemAdjustmentDto is the exception: its quantity is converted by a
 * helper call on every get and set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using ProtoBuf;
namespace TorneVik.Common
{
	/// <summary>
	/// Unlike the other types here, this class has no ProtoContract attribute, so protobuf-net does
	/// not treat it as a contract; its two string lists are plain properties.
	/// </summary>
	public class StoreListRequest
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> storeFrontMappingOverrides;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> targetedScheduledStoreFronts;
		
		
		
		public List<string> StoreFrontMappingOverrides
		{
			get
			{
				return storeFrontMappingOverrides;
			}
			set
			{
				storeFrontMappingOverrides = value;
			}
		}
		
		
		public List<string> TargetedScheduledStoreFronts
		{
			get
			{
				return targetedScheduledStoreFronts;
			}
			set
			{
				targetedScheduledStoreFronts = value;
			}
		}
	}

	/// <summary>
	/// ProtoMember numbers are the wire field tags, so renumbering Store or PurchaseCounts changes
	/// how existing payloads are read.
	/// </summary>
	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class StoreResponseDto
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private StoreDto store;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PurchaseCountsDto purchaseCounts;
		
		
		
		[ProtoMember(1)]
		public StoreDto Store
		{
			get
			{
				return store;
			}
			set
			{
				store = value;
			}
		}
		
		
		[ProtoMember(2)]
		public PurchaseCountsDto PurchaseCounts
		{
			get
			{
				return purchaseCounts;
			}
			set
			{
				purchaseCounts = value;
			}
		}
	}
	
	[ProtoContract]
	public class SubscriptionPurchaseRequest : PurchaseRequest
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool autoRenewal;
		
		
		
		/// <summary>
		/// DataAnnotations validation always treats a non-nullable bool as present, because false
		/// is a value, so Required never rejects this property.
		/// </summary>
		[Required]
		[ProtoMember(1)]
		public bool AutoRenewal
		{
			get
			{
				return autoRenewal;
			}
			set
			{
				autoRenewal = value;
			}
		}
	}
	
	/// <summary>
	/// Tag 1 here numbers only this subclass's own member and is separate from whatever members
	/// RewardModel declares.
	/// </summary>
	[ProtoContract]
	public class GrantedRewardDto : RewardModel
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> commodityInstanceIds;
		
		
		
		[ProtoMember(1)]
		public List<string> CommodityInstanceIds
		{
			get
			{
				return commodityInstanceIds;
			}
			set
			{
				commodityInstanceIds = value;
			}
		}
	}
	
	[ProtoContract]
	public class GrantedLineItemAdjustmentDto : LineItemAdjustmentDto
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> commodityInstanceIds;
		
		
		
		[ProtoMember(1)]
		public List<string> CommodityInstanceIds
		{
			get
			{
				return commodityInstanceIds;
			}
			set
			{
				commodityInstanceIds = value;
			}
		}
	}
	
	[ProtoContract]
	public class InventoryAdjustmentDto
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<LineItemAdjustmentDto> adjustments;
		
		/// <summary>
		/// The setter stores the caller's dictionary reference as is, so changes the caller makes
		/// later to that dictionary show through this property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Dictionary<string, List<string>> commodityInstanceIds;
		
		
		
		[ProtoMember(1)]
		public List<LineItemAdjustmentDto> Adjustments
		{
			get
			{
				return adjustments;
			}
			set
			{
				adjustments = value;
			}
		}
		
		[ProtoMember(2)]
		public Dictionary<string, List<string>> CommodityInstanceIds
		{
			get
			{
				return commodityInstanceIds;
			}
			set
			{
				commodityInstanceIds = value;
			}
		}
	}
	
	[ProtoContract]
	public class LineItemAdjustmentDto : ICommodityReward
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string commodityKey;
		
		/// <summary>
		/// This field has no ProtoMember, so only the Quantity property is serialized and the
		/// double stays an internal form.
		/// </summary>
		private double _quantity;
		
		
		[ProtoMember(1)]
		public string CommodityKey
		{
			get
			{
				return commodityKey;
			}
			set
			{
				commodityKey = value;
			}
		}
		
		
		/// <summary>
		/// Quantity is an int on the outside but is kept as a double: the setter encodes the value
		/// into _quantity and the getter decodes it. Read and write it only through this property,
		/// not through the field.
		/// </summary>
		[ProtoMember(2)]
		public int Quantity
		{
			get
			{
					return ObfuscatorUtility.UnobfuscateValue(this._quantity);

			}
			set
			{
				this._quantity = ObfuscatorUtility.ObfuscateValue(value);

			}
		}
	}

	[ProtoContract]
	[ProtobufGenericType(typeof(Response<>))]
	public class ClaimRewardResponse
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string rewardId;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<GrantedRewardDto> rewardsReceived;
		
		
		
		[ProtoMember(1)]
		public string RewardId
		{
			get
			{
				return rewardId;
			}
			set
			{
				rewardId = value;
			}
		}
		
		
		/// <summary>
		/// This is null until a list is assigned, so callers iterating it should check for null
		/// first.
		/// </summary>
		[ProtoMember(2)]
		public List<GrantedRewardDto> RewardsReceived
		{
			get
			{
				return rewardsReceived;
			}
			set
			{
				rewardsReceived = value;
			}
		}
	}
}
