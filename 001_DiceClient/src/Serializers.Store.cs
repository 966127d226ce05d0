/*
 * Maps a tree of store DTOs to and from the protobuf wire format through protobuf-net's
 * ProtoReader and ProtoWriter. The top-level StoreResponseDto holds a StoreDto and purchase
 * counts. The StoreDto holds a keyed map of storefront mappings; each mapping wraps a
 * StoreFrontDto and an optional date window; each storefront holds named listings whose
 * StoreListingSkuDto can nest further SKUs and inventory adjustments. Each Write method shown
 * rejects subclasses, omits null members and writes each nested object as a length-prefixed
 * sub-item. Each Read method shown merges fields into a passed-in instance or a lazily created
 * one, skips unknown field numbers and never returns null. Key/value pairs, inventory adjustments
 * and purchase counts are handled by other overloads of the same names in this class.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Field 1 carries repeated StoreFronts map entries and field 2 carries Version; when value
		/// is null a new StoreDto is created on the first field or at the end, so an empty message
		/// still yields an empty instance.
		/// </summary>
		private static TorneVik.Common.StoreDto Read(TorneVik.Common.StoreDto value, ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of the current message or sub-item, which is
			// what ends this loop.
			while((num = source.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
				case 1:
					// NoteObject registers the new instance with the reader before any of its
					// fields are filled; the same lazy create-and-note step repeats in every case
					// so that the first field seen, whatever its number, creates the object.
					if(value == null)
					{
						TorneVik.Common.StoreDto newP = new TorneVik.Common.StoreDto();
						ProtoReader.NoteObject(newP, source);value = newP;
					}
					// dictionary2 remembers the original reference so the property is assigned
					// back only when a new dictionary had to be created; an existing dictionary is
					// appended to in place, so reading into a populated StoreDto adds entries
					// rather than replacing them.
					Dictionary<string, TorneVik.Common.StoreFrontMappingDto> dictionary = value.StoreFronts;
					Dictionary<string, TorneVik.Common.StoreFrontMappingDto> dictionary2 = dictionary;
					if(dictionary == null)
					{
						dictionary = new Dictionary<string, TorneVik.Common.StoreFrontMappingDto>();
					}
					// Keeping the field number lets TryReadFieldHeader consume a run of adjacent
					// entries in one pass; for example, three consecutive field-1 entries are all
					// read here, while a later field-1 entry after a field-2 entry re-enters this
					// case and appends to the same dictionary.
					int fieldNumber3 = source.FieldNumber;
					do
					{
						ICollection<KeyValuePair<string, TorneVik.Common.StoreFrontMappingDto>> target = dictionary;
						// Each map entry starts from a default pair and is read by the
						// KeyValuePair overload inside the sub-item bounds, which StartSubItem and
						// EndSubItem must bracket in this order.
						KeyValuePair<string, TorneVik.Common.StoreFrontMappingDto> keyValuePair = default(KeyValuePair<string, TorneVik.Common.StoreFrontMappingDto>);
						KeyValuePair<string, TorneVik.Common.StoreFrontMappingDto> value2 = keyValuePair;
						SubItemToken token = ProtoReader.StartSubItem(source);
						KeyValuePair<string, TorneVik.Common.StoreFrontMappingDto> value3 = Serializers.Read(value2, source);
						ProtoReader.EndSubItem(token, source);
						// Dictionary's ICollection Add throws on a key already present, so a
						// repeated key in the stream, or one already in the passed-in dictionary,
						// fails the read instead of overwriting.
						target.Add(value3);
					}
					while(source.TryReadFieldHeader(fieldNumber3));
					if(dictionary2 != dictionary)
					{
						value.StoreFronts = dictionary;
					}
					continue;
				case 2:
					if(value == null)
					{
						TorneVik.Common.StoreDto newP2 = new TorneVik.Common.StoreDto();
						ProtoReader.NoteObject(newP2, source);value = newP2;
					}
					// A null result leaves any existing Version untouched.
					string pb = source.ReadString();
					if(pb != null)
					{
						value.Version = pb;
					}
					continue;
				}
				// Field numbers not handled above still cause the object to be created, then
				// SkipField discards their payload so extra fields do not break decoding.
				if(value == null)
				{
					TorneVik.Common.StoreDto newP3 = new TorneVik.Common.StoreDto();
					ProtoReader.NoteObject(newP3, source);value = newP3;
				}
				source.SkipField();
			}
			// Reached when the message had no fields at all; without this an empty sub-message
			// would come back as null.
			if(value == null)
			{
				TorneVik.Common.StoreDto newP4 = new TorneVik.Common.StoreDto();
				ProtoReader.NoteObject(newP4, source);value = newP4;
			}
			return value;
		}

		/// <summary>
		/// Writes Name as field 1, each listing as a field-2 sub-item and each DisplayDetails entry
		/// as a field-3 sub-item; a null or empty collection writes nothing, so the reader leaves
		/// the corresponding property untouched.
		/// </summary>
		private static void Write(TorneVik.Common.StoreFrontDto value, ProtoWriter writer)
		{
			// Only this exact type's fields are known here, so a derived instance makes
			// ThrowUnexpectedSubtype throw rather than silently dropping the extra data.
			if(((object)value).GetType() != typeof(TorneVik.Common.StoreFrontDto))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.StoreFrontDto), ((object)value).GetType());
			}
			string name = value.Name;
			if(name != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(name, writer);
			}
			List<TorneVik.Common.StoreFrontStoreListingDto> listings = value.Listings;
			if(listings != null)
		    {
				List<TorneVik.Common.StoreFrontStoreListingDto> list = listings;
				foreach(TorneVik.Common.StoreFrontStoreListingDto item in list)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					// The token from StartSubItem must be passed to the matching EndSubItem, which
					// completes the length prefix of the nested message.
					SubItemToken token = ProtoWriter.StartSubItem(item, writer);
					Write(item, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			Dictionary<string, string> displayDetails = value.DisplayDetails;
			if(displayDetails != null)
			{
				Dictionary<string, string> dictionary = displayDetails;
				// Entries are written in the dictionary's enumeration order, one field-3 sub-item
				// per entry.
				foreach(KeyValuePair<string, string> value2 in dictionary)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					// Map entries are value-type pairs, so no object is passed to StartSubItem.
					SubItemToken token2 = ProtoWriter.StartSubItem(null, writer);
					Write(value2, writer);
					ProtoWriter.EndSubItem(token2, writer);
				}
			}
		}

		/// <summary>
		/// Field 1 sets Name, field 2 appends listings and field 3 adds DisplayDetails entries;
		/// unknown fields are skipped and the result is never null.
		/// </summary>
		private static TorneVik.Common.StoreFrontDto Read(TorneVik.Common.StoreFrontDto value, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
				case 1:
					if(value == null)
					{
						TorneVik.Common.StoreFrontDto newP = new TorneVik.Common.StoreFrontDto();
						ProtoReader.NoteObject(newP, source);value = newP;
					}
					string pb = source.ReadString();
					if(pb != null)
					{
						value.Name = pb;
					}
					continue;
				case 2:
				{
					if(value == null)
					{
						TorneVik.Common.StoreFrontDto newP2 = new TorneVik.Common.StoreFrontDto();
						ProtoReader.NoteObject(newP2, source);value = newP2;
					}
					// list keeps the original reference so the property is reassigned only when
					// the list was freshly created; an existing list is appended to, so listings
					// accumulate across merges.
					List<TorneVik.Common.StoreFrontStoreListingDto> listings = value.Listings;
					List<TorneVik.Common.StoreFrontStoreListingDto> list = listings;
					if(listings == null)
					{
						listings = new List<TorneVik.Common.StoreFrontStoreListingDto>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						List<TorneVik.Common.StoreFrontStoreListingDto> target = listings;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Each listing is read from null, so every entry becomes a new instance
						// rather than merging into an existing element.
						TorneVik.Common.StoreFrontStoreListingDto item = Read((TorneVik.Common.StoreFrontStoreListingDto)null, source);
						ProtoReader.EndSubItem(token, source);
						target.Add(item);
					}
					while(source.TryReadFieldHeader(fieldNumber));
					if(list != listings)
					{
						value.Listings = listings;
					}
					continue;
				}
				case 3:
				{
					if(value == null)
					{
						TorneVik.Common.StoreFrontDto newP3 = new TorneVik.Common.StoreFrontDto();
						ProtoReader.NoteObject(newP3, source);value = newP3;
					}
					// Same merge pattern as the listings: an existing dictionary gains entries,
					// and a repeated key throws on Add.
					Dictionary<string, string> displayDetails = value.DisplayDetails;
					Dictionary<string, string> dictionary = displayDetails;
					if(displayDetails == null)
					{
						displayDetails = new Dictionary<string, string>();
					}
					int fieldNumber2 = source.FieldNumber;
					do
					{
						ICollection<KeyValuePair<string, string>> target = displayDetails;
						KeyValuePair<string, string> keyValuePair = default(KeyValuePair<string, string>);
						KeyValuePair<string, string> value2 = keyValuePair;
						SubItemToken token2 = ProtoReader.StartSubItem(source);
						KeyValuePair<string, string> value3 = Serializers.Read(value2, source);
						ProtoReader.EndSubItem(token2, source);
						target.Add(value3);
					}
					while(source.TryReadFieldHeader(fieldNumber2));
					if(dictionary != displayDetails)
					{
						value.DisplayDetails = displayDetails;
					}
					continue;
				}
				}
				if(value == null)
				{
					TorneVik.Common.StoreFrontDto newP4 = new TorneVik.Common.StoreFrontDto();
					ProtoReader.NoteObject(newP4, source);value = newP4;
				}
				source.SkipField();
			}
			if(value == null)
			{
				TorneVik.Common.StoreFrontDto newP5 = new TorneVik.Common.StoreFrontDto();
				ProtoReader.NoteObject(newP5, source);value = newP5;
			}
			return value;
		}

		/// <summary>
		/// Writes StoreFront as a field-1 sub-item and StartDate and EndDate as fields 2 and 3;
		/// dates are written only when they have a value, so a reader leaves them unset, null for a
		/// new object.
		/// </summary>
		private static void Write(TorneVik.Common.StoreFrontMappingDto value, ProtoWriter writer)
		{
			if(((object)value).GetType() != typeof(TorneVik.Common.StoreFrontMappingDto))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.StoreFrontMappingDto), ((object)value).GetType());
			}
			TorneVik.Common.StoreFrontDto storeFront = value.StoreFront;
			if(storeFront != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(storeFront, writer);
				Write(storeFront, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			DateTime? startDate = value.StartDate;
			if(startDate != null)
			{
				DateTime valueOrDefault = startDate.GetValueOrDefault();
				// BclHelpers.WriteDateTime encodes the date as a nested message, hence the String
				// (length-delimited) wire type in the header.
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				BclHelpers.WriteDateTime(valueOrDefault, writer);
			}
			// The startDate local is reused to hold EndDate for field 3.
			startDate = value.EndDate;
			if(startDate != null)
			{
				DateTime valueOrDefault2 = startDate.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				BclHelpers.WriteDateTime(valueOrDefault2, writer);
			}
		}

		/// <summary>
		/// Field 1 merges into StoreFront, fields 2 and 3 set the dates; unknown fields are skipped
		/// and an empty message yields a new instance.
		/// </summary>
		private static TorneVik.Common.StoreFrontMappingDto Read(TorneVik.Common.StoreFrontMappingDto value, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
				case 1:
				{
					if(value == null)
					{
						TorneVik.Common.StoreFrontMappingDto newP = new TorneVik.Common.StoreFrontMappingDto();
						ProtoReader.NoteObject(newP, source);value = newP;
					}
					TorneVik.Common.StoreFrontDto storeFront = value.StoreFront;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Passing the existing StoreFront makes the nested Read merge into it rather
					// than replace it; because that Read never returns null, the null check below
					// always passes.
					TorneVik.Common.StoreFrontDto pb = Read(storeFront, source);
					ProtoReader.EndSubItem(token, source);
					TorneVik.Common.StoreFrontDto storeFront2 = pb;
					if(storeFront2 != null)
					{
						value.StoreFront = storeFront2;
					}
					continue;
				}
				case 2:
					if(value == null)
					{
						TorneVik.Common.StoreFrontMappingDto newP2 = new TorneVik.Common.StoreFrontMappingDto();
						ProtoReader.NoteObject(newP2, source);value = newP2;
					}
					// The mere presence of field 2 makes StartDate non-null; when the field is
					// absent the property keeps whatever it held.
					value.StartDate = new System.DateTime?(BclHelpers.ReadDateTime(source));
					continue;
				case 3:
					if(value == null)
					{
						TorneVik.Common.StoreFrontMappingDto newP3 = new TorneVik.Common.StoreFrontMappingDto();
						ProtoReader.NoteObject(newP3, source);value = newP3;
					}
					value.EndDate = new System.DateTime?(BclHelpers.ReadDateTime(source));
					continue;
				}
				if(value == null)
				{
					TorneVik.Common.StoreFrontMappingDto newP4 = new TorneVik.Common.StoreFrontMappingDto();
					ProtoReader.NoteObject(newP4, source);value = newP4;
				}
				source.SkipField();
			}
			if(value == null)
			{
				TorneVik.Common.StoreFrontMappingDto newP5 = new TorneVik.Common.StoreFrontMappingDto();
				ProtoReader.NoteObject(newP5, source);value = newP5;
			}
			return value;
		}

		/// <summary>
		/// Writes Name as field 1 and StoreListing as a field-2 sub-item, omitting either when
		/// null.
		/// </summary>
		private static void Write(TorneVik.Common.StoreFrontStoreListingDto value, ProtoWriter writer)
		{
			if(((object)value).GetType() != typeof(TorneVik.Common.StoreFrontStoreListingDto))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.StoreFrontStoreListingDto), ((object)value).GetType());
			}
			string name = value.Name;
			if(name != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(name, writer);
			}
			TorneVik.Common.StoreListingSkuDto storeListing = value.StoreListing;
			if(storeListing != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(storeListing, writer);
				Write(storeListing, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Field 1 sets Name and field 2 merges into the existing StoreListing; other fields are
		/// skipped.
		/// </summary>
		private static TorneVik.Common.StoreFrontStoreListingDto Read(TorneVik.Common.StoreFrontStoreListingDto value, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
				case 1:
					if(value == null)
					{
						TorneVik.Common.StoreFrontStoreListingDto newP = new TorneVik.Common.StoreFrontStoreListingDto();
						ProtoReader.NoteObject(newP, source);value = newP;
					}
					string pb = source.ReadString();
					if(pb != null)
					{
						value.Name = pb;
					}
					continue;
				case 2:
				{
					if(value == null)
					{
						TorneVik.Common.StoreFrontStoreListingDto newP2 = new TorneVik.Common.StoreFrontStoreListingDto();
						ProtoReader.NoteObject(newP2, source);value = newP2;
					}
					TorneVik.Common.StoreListingSkuDto storeListing = value.StoreListing;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// The existing StoreListing is passed in, so repeated field-2 sub-items merge
					// into one SKU rather than replacing it.
					TorneVik.Common.StoreListingSkuDto pb2 = Read(storeListing, source);
					ProtoReader.EndSubItem(token, source);
					TorneVik.Common.StoreListingSkuDto storeListing2 = pb2;
					if(storeListing2 != null)
					{
						value.StoreListing = storeListing2;
					}
					continue;
				}
				}
				if(value == null)
				{
					TorneVik.Common.StoreFrontStoreListingDto newP3 = new TorneVik.Common.StoreFrontStoreListingDto();
					ProtoReader.NoteObject(newP3, source);value = newP3;
				}
				source.SkipField();
			}
			if(value == null)
			{
				TorneVik.Common.StoreFrontStoreListingDto newP4 = new TorneVik.Common.StoreFrontStoreListingDto();
				ProtoReader.NoteObject(newP4, source);value = newP4;
			}
			return value;
		}

		/// <summary>
		/// Writes ten optional fields: two strings, Debit and Credit adjustments, a purchase limit,
		/// three nested SKUs of this same type, and two maps; every null member is skipped, so
		/// recursion through the nested SKUs goes only as deep as the object graph.
		/// </summary>
		private static void Write(TorneVik.Common.StoreListingSkuDto value, ProtoWriter writer)
		{
			if(((object)value).GetType() != typeof(TorneVik.Common.StoreListingSkuDto))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.StoreListingSkuDto), ((object)value).GetType());
			}
			string name = value.Name;
			if(name != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(name, writer);
			}
			string iapSku = value.IapSku;
			if(iapSku != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(iapSku, writer);
			}
			TorneVik.Common.InventoryAdjustmentDto debit = value.Debit;
			if(debit != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(debit, writer);
				Write(debit, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			TorneVik.Common.InventoryAdjustmentDto credit = value.Credit;
			if(credit != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(credit, writer);
				Write(credit, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
			// A null limit writes nothing, which a reader distinguishes from an explicit 0 because
			// zero is still written when set.
			int? purchaseLimitPerCustomer = value.PurchaseLimitPerCustomer;
			if(purchaseLimitPerCustomer != null)
			{
				int valueOrDefault = purchaseLimitPerCustomer.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				// WriteInt32 uses varint encoding; a negative limit sign-extends to ten bytes on
				// the wire.
				ProtoWriter.WriteInt32(valueOrDefault, writer);
			}
			TorneVik.Common.StoreListingSkuDto originalListing = value.OriginalListing;
			if(originalListing != null)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				SubItemToken token3 = ProtoWriter.StartSubItem(originalListing, writer);
				Write(originalListing, writer);
				ProtoWriter.EndSubItem(token3, writer);
			}
			TorneVik.Common.StoreListingSkuDto fallbackListing = value.FallbackListing;
			if(fallbackListing != null)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
				SubItemToken token4 = ProtoWriter.StartSubItem(fallbackListing, writer);
				Write(fallbackListing, writer);
				ProtoWriter.EndSubItem(token4, writer);
			}
			Dictionary<string, string> displayDetails = value.DisplayDetails;
			if(displayDetails != null)
			{
				Dictionary<string, string> dictionary = displayDetails;
				foreach(KeyValuePair<string, string> pair in dictionary)
				{
					// Each DisplayDetails pair becomes its own field-8 sub-item.
					ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
					SubItemToken token5 = ProtoWriter.StartSubItem(null, writer);
					Write(pair, writer);
					ProtoWriter.EndSubItem(token5, writer);
				}
			}
			TorneVik.Common.StoreListingSkuDto secondaryListing = value.SecondaryListing;
			if(secondaryListing != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
				SubItemToken token6 = ProtoWriter.StartSubItem(secondaryListing, writer);
				Write(secondaryListing, writer);
				ProtoWriter.EndSubItem(token6, writer);
			}
			Dictionary<string, TorneVik.Common.InventoryAdjustmentDto> extraCredit = value.ExtraCredit;
			if(extraCredit != null)
			{
				Dictionary<string, TorneVik.Common.InventoryAdjustmentDto> dictionary2 = extraCredit;
				foreach(KeyValuePair<string, TorneVik.Common.InventoryAdjustmentDto> current in dictionary2)
				{
					// Each ExtraCredit pair becomes a field-10 sub-item, with its adjustment value
					// written by the KeyValuePair overload.
					ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
					SubItemToken token7 = ProtoWriter.StartSubItem(null, writer);
					Write(current, writer);
					ProtoWriter.EndSubItem(token7, writer);
				}
			}
		}

		/// <summary>
		/// Reads the ten fields written by the matching Write; nested adjustments and SKUs merge
		/// into existing instances, maps gain entries, and unknown fields are skipped.
		/// </summary>
		private static TorneVik.Common.StoreListingSkuDto Read(TorneVik.Common.StoreListingSkuDto value, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
				case 1:
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP, source);value = newP;
					}
					string pb = source.ReadString();
					if(pb != null)
					{
						value.Name = pb;
					}
					continue;
				case 2:
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP2 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP2, source);value = newP2;
					}
					string pb2 = source.ReadString();
					if(pb2 != null)
					{
						value.IapSku = pb2;
					}
					continue;
				case 3:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP3 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP3, source);value = newP3;
					}
					TorneVik.Common.InventoryAdjustmentDto debit = value.Debit;
					SubItemToken token = ProtoReader.StartSubItem(source);
					// The current Debit is passed in, so a second field-3 sub-item merges into the
					// adjustment already read.
					TorneVik.Common.InventoryAdjustmentDto pb3 = Read(debit, source);
					ProtoReader.EndSubItem(token, source);
					TorneVik.Common.InventoryAdjustmentDto inventoryAdjustmentDto = pb3;
					if(inventoryAdjustmentDto != null)
					{
						value.Debit = inventoryAdjustmentDto;
					}
					continue;
				}
				case 4:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP4 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP4, source);value = newP4;
					}
					TorneVik.Common.InventoryAdjustmentDto credit = value.Credit;
					SubItemToken token2 = ProtoReader.StartSubItem(source);
					TorneVik.Common.InventoryAdjustmentDto pb4 = Read(credit, source);
					ProtoReader.EndSubItem(token2, source);
					TorneVik.Common.InventoryAdjustmentDto inventoryAdjustmentDto2 = pb4;
					if(inventoryAdjustmentDto2 != null)
					{
						value.Credit = inventoryAdjustmentDto2;
					}
					continue;
				}
				case 5:
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP5 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP5, source);value = newP5;
					}
					// Any field-5 value, including 0, becomes a non-null limit; an absent field
					// leaves the property as it was.
					value.PurchaseLimitPerCustomer = new int?(source.ReadInt32());
					continue;
				case 6:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP6 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP6, source);value = newP6;
					}
					TorneVik.Common.StoreListingSkuDto originalListing = value.OriginalListing;
					SubItemToken token3 = ProtoReader.StartSubItem(source);
					// Fields 6, 7 and 9 recurse into this same method, so nesting depth follows
					// the stream's nesting.
					TorneVik.Common.StoreListingSkuDto pb5 = Read(originalListing, source);
					ProtoReader.EndSubItem(token3, source);
					TorneVik.Common.StoreListingSkuDto storeListingSkuDto = pb5;
					if(storeListingSkuDto != null)
					{
						value.OriginalListing = storeListingSkuDto;
					}
					continue;
				}
				case 7:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP7 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP7, source);value = newP7;
					}
					TorneVik.Common.StoreListingSkuDto fallbackListing = value.FallbackListing;
					SubItemToken token4 = ProtoReader.StartSubItem(source);
					TorneVik.Common.StoreListingSkuDto pb6 = Read(fallbackListing, source);
					ProtoReader.EndSubItem(token4, source);
					TorneVik.Common.StoreListingSkuDto storeListingSkuDto2 = pb6;
					if(storeListingSkuDto2 != null)
					{
						value.FallbackListing = storeListingSkuDto2;
					}
					continue;
				}
				case 8:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP8 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP8, source);value = newP8;
					}
					Dictionary<string, string> displayDetails = value.DisplayDetails;
					Dictionary<string, string> dictionary = displayDetails;
					if(displayDetails == null)
					{
						displayDetails = new Dictionary<string, string>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						ICollection<KeyValuePair<string, string>> target = displayDetails;
						KeyValuePair<string, string> keyValuePair = default(KeyValuePair<string, string>);
						KeyValuePair<string, string> value2 = keyValuePair;
						SubItemToken token5 = ProtoReader.StartSubItem(source);
						// A default pair is filled by the KeyValuePair overload; a key already in
						// DisplayDetails makes Add throw.
						KeyValuePair<string, string> value3 = Serializers.Read(value2, source);
						ProtoReader.EndSubItem(token5, source);
						target.Add(value3);
					}
					while(source.TryReadFieldHeader(fieldNumber));
					if(dictionary != displayDetails)
					{
						value.DisplayDetails = displayDetails;
					}
					continue;
				}
				case 9:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP9 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP9, source);value = newP9;
					}
					TorneVik.Common.StoreListingSkuDto secondaryListing = value.SecondaryListing;
					SubItemToken token6 = ProtoReader.StartSubItem(source);
					TorneVik.Common.StoreListingSkuDto pb7 = Read(secondaryListing, source);
					ProtoReader.EndSubItem(token6, source);
					TorneVik.Common.StoreListingSkuDto storeListingSkuDto3 = pb7;
					if(storeListingSkuDto3 != null)
					{
						value.SecondaryListing = storeListingSkuDto3;
					}
					continue;
				}
				case 10:
				{
					if(value == null)
					{
						TorneVik.Common.StoreListingSkuDto newP10 = new TorneVik.Common.StoreListingSkuDto();
						ProtoReader.NoteObject(newP10, source);value = newP10;
					}
					// dictionary2 holds the original reference so ExtraCredit is reassigned only
					// when a new dictionary was created here.
					Dictionary<string, TorneVik.Common.InventoryAdjustmentDto> extraCredit = value.ExtraCredit;
					Dictionary<string, TorneVik.Common.InventoryAdjustmentDto> dictionary2 = extraCredit;
					if(extraCredit == null)
					{
						extraCredit = new Dictionary<string, TorneVik.Common.InventoryAdjustmentDto>();
					}
					int fieldNumber2 = source.FieldNumber;
					do
					{
						ICollection<KeyValuePair<string, TorneVik.Common.InventoryAdjustmentDto>> target = extraCredit;
						KeyValuePair<string, TorneVik.Common.InventoryAdjustmentDto> keyValuePair = default(KeyValuePair<string, TorneVik.Common.InventoryAdjustmentDto>);
						KeyValuePair<string, TorneVik.Common.InventoryAdjustmentDto> value4 = keyValuePair;
						SubItemToken token7 = ProtoReader.StartSubItem(source);
						KeyValuePair<string, TorneVik.Common.InventoryAdjustmentDto> value5 = Serializers.Read(value4, source);
						ProtoReader.EndSubItem(token7, source);
						target.Add(value5);
					}
					while(source.TryReadFieldHeader(fieldNumber2));
					if(dictionary2 != extraCredit)
					{
						value.ExtraCredit = extraCredit;
					}
					continue;
				}
				}
				if(value == null)
				{
					TorneVik.Common.StoreListingSkuDto newP11 = new TorneVik.Common.StoreListingSkuDto();
					ProtoReader.NoteObject(newP11, source);value = newP11;
				}
				source.SkipField();
			}
			if(value == null)
			{
				TorneVik.Common.StoreListingSkuDto newP12 = new TorneVik.Common.StoreListingSkuDto();
				ProtoReader.NoteObject(newP12, source);value = newP12;
			}
			return value;
		}

		/// <summary>
		/// Writes the top-level response as Store in field 1 and PurchaseCounts in field 2, each as
		/// a length-prefixed sub-item and each omitted when null.
		/// </summary>
		private static void Write(TorneVik.Common.StoreResponseDto value, ProtoWriter writer)
		{
			if(((object)value).GetType() != typeof(TorneVik.Common.StoreResponseDto))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.StoreResponseDto), ((object)value).GetType());
			}
			TorneVik.Common.StoreDto store = value.Store;
			if(store != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(store, writer);
				Write(store, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			TorneVik.Common.PurchaseCountsDto purchaseCounts = value.PurchaseCounts;
			if(purchaseCounts != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(purchaseCounts, writer);
				Write(purchaseCounts, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
		}
	}
}
