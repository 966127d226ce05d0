/*
 * Converts several response payloads to and from the protobuf wire format, using hand-written
 * protobuf-net reader and writer routines on a TypeModel. Each payload type has a Write that emits
 * field headers and values in field order and a Read that loops over incoming field headers and
 * fills an object. Overloads are chosen by the static type of the argument, so writing or reading
 * a wrapper recurses into the overload for its Error or Data member and then into list elements.
 * The wrappers share one layout: Error is field 1, IsSuccess field 2, Trace field 3 and the
 * payload is field 101. Collections and claimed collectibles are repeated fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel {
        
        /// <summary>
        /// Reads the wrapper for a buddy-list payload. A caller may pass an existing instance to
        /// merge into, or null to have one created.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse> value, ProtoBuf.ProtoReader source) {
            int num;
            // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends
            // the loop. Fields can arrive in any order, and a repeated field number overwrites
            // scalars, so the last value wins.
            while ((num = source.ReadFieldHeader()) > 0) {
                if (num == 1) {
                    // The object is created lazily on the first field, and NoteObject registers it
                    // with the reader before any nested reads that might refer back to it. Every
                    // branch repeats this step because any field may come first.
                    if (value == null) {
                        value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse>();
                        ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // The token from StartSubItem limits the reader to the nested message's length
                    // prefix, and it must be passed to the matching EndSubItem so the reader
                    // returns to the outer message at the right byte.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Passing the current Error lets a second field 1 merge into the object
                    // already read instead of replacing it.
                    value.Error = Read(value.Error, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                }
                else if (num == 2) {
                    if (value == null) {
                        value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse>();
                        ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    value.IsSuccess = source.ReadBoolean();
                }
                else if (num == 3) {
                    if (value == null) {
                        value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse>();
                        ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // A null string leaves the current Trace as it is rather than clearing it.
                    string str = source.ReadString();
                    if (str != null) {
                        value.Trace = str;
                    }
                }
                else if (num == 101) {
                    if (value == null) {
                        value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse>();
                        ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Field 101 carries the payload as a nested message and dispatches to the Read
                    // overload for the Data type.
                    value.Data = Read(value.Data, source);
                    ProtoBuf.ProtoReader.EndSubItem(token2, source);
                }
                else {
                    if (value == null) {
                        value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse>();
                        ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // Field numbers this code does not know are skipped by wire type, so older
                    // clients can read messages that have extra fields.
                    source.SkipField();
                }
            }
            // An empty message with no fields still yields a fresh, registered instance, so the
            // caller never gets null back.
            if (value == null) {
                value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceBuddyListItemsResponse>();
                ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }

        /// <summary>
        /// Writes the collections payload as a sequence of field-1 sub-messages, one for each list
        /// entry.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.DiceMasterCollectionsResponse value, ProtoBuf.ProtoWriter dest) {
			// Only the exact declared type is accepted. A derived instance throws, because its
			// extra members would otherwise be dropped without any sign.
			if (value.GetType() != typeof(TorneVik.Dice.Common.DiceMasterCollectionsResponse)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceMasterCollectionsResponse), value.GetType());
			}
			// A null list writes nothing, and so does an empty list, so both read back the same
			// way: the reader never sees field 1 and leaves Collections at its default.
			if (value.Collections != null) {
				List<TorneVik.Dice.Common.DmcCollectionDto> list = value.Collections;
				foreach (TorneVik.Dice.Common.DmcCollectionDto item in list) {
					// Each element gets its own header and length prefix and is not packed. Tag 1
					// with length-delimited wire type is the single byte 0x0A, computed as (1 <<
					// 3) | 2 = 10.
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
					Write(item, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}

		/// <summary>
		/// Reads the collections payload. Elements are appended to any list already present on the
		/// passed value, so reading into a populated object adds to its entries instead of
		/// replacing them.
		/// </summary>
		private static TorneVik.Dice.Common.DiceMasterCollectionsResponse Read(TorneVik.Dice.Common.DiceMasterCollectionsResponse value, ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				if (num == 1) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DiceMasterCollectionsResponse();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// The existing list is kept so that, after the loop, the code can tell whether
					// a new list has to be assigned back to the property.
					List<TorneVik.Dice.Common.DmcCollectionDto> existing = value.Collections;
					List<TorneVik.Dice.Common.DmcCollectionDto> list = existing ?? new List<TorneVik.Dice.Common.DmcCollectionDto>();
					// The current field number is captured so that the do-while below can use
					// TryReadFieldHeader to take up runs of consecutive field-1 headers without
					// going back through the outer loop.
					int fieldNumber = source.FieldNumber;
					do {
						List<TorneVik.Dice.Common.DmcCollectionDto> list2 = list;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						// A null seed means each element is always a new object, so entries never
						// share state.
						TorneVik.Dice.Common.DmcCollectionDto item = Read((TorneVik.Dice.Common.DmcCollectionDto)null, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						list2.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// The list is assigned only when it was created here. If the property getter
					// returned a list, that same list has already been filled in place.
					if (existing != list) {
						value.Collections = list;
					}
				}
				else {
					if (value == null) {
						value = new TorneVik.Dice.Common.DiceMasterCollectionsResponse();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
				}
			}
			if (value == null) {
				value = new TorneVik.Dice.Common.DiceMasterCollectionsResponse();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes the collections wrapper. It uses the same field layout that the matching Read
		/// expects.
		/// </summary>
		private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse> value, ProtoBuf.ProtoWriter dest) {
			if (value.GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>), value.GetType());
			}
			// Error is omitted when null. The reader then leaves the Error property untouched
			// instead of setting it to null.
			if (value.Error != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value.Error, dest);
				Write(value.Error, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			// IsSuccess is always written, even when false, as a varint of 0 or 1 under tag 0x10,
			// so a reader that sees this message always gets the field explicitly.
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(value.IsSuccess, dest);
			if (value.Trace != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value.Trace, dest);
			}
			if (value.Data != null) {
				// Field 101 needs a two-byte tag: (101 << 3) | 2 = 810, encoded as varint 0xAA
				// 0x06, since 810 & 127 = 42 with the continuation bit set gives 0xAA, and 810 >>
				// 7 = 6 gives 0x06.
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(value.Data, dest);
				Write(value.Data, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
			}
		}

		/// <summary>
		/// Reads the collections wrapper. The steps mirror the buddy-list wrapper reader, with Data
		/// dispatched to the collections payload reader.
		/// </summary>
		private static TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse> value, ProtoBuf.ProtoReader source) {
			int num;
			// Any field outside 1, 2, 3 and 101 is skipped, but it still forces the wrapper to be
			// created.
			while ((num = source.ReadFieldHeader()) > 0) {
				if (num == 1) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					value.Error = Read(value.Error, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				else if (num == 2) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.IsSuccess = source.ReadBoolean();
				}
				else if (num == 3) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					string str = source.ReadString();
					if (str != null) {
						value.Trace = str;
					}
				}
				else if (num == 101) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
					value.Data = Read(value.Data, source);
					ProtoBuf.ProtoReader.EndSubItem(token2, source);
				}
				else {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
				}
			}
			if (value == null) {
				value = new TorneVik.Common.Response<TorneVik.Dice.Common.DiceMasterCollectionsResponse>();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes the claim-pack payload. Each claimed collectible goes out as its own field-1
		/// sub-message, in list order.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.DmcClaimPackResponse value, ProtoBuf.ProtoWriter dest) {
			if (value.GetType() != typeof(TorneVik.Dice.Common.DmcClaimPackResponse)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DmcClaimPackResponse), value.GetType());
			}
			// A null or empty Collectibles list produces a message with no fields at all, which
			// the reader turns into an instance with the list left at its default.
			if (value.Collectibles != null) {
				List<TorneVik.Dice.Common.DmcClaimedCollectibleDto> list = value.Collectibles;
				foreach (TorneVik.Dice.Common.DmcClaimedCollectibleDto item in list) {
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
					Write(item, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}

		/// <summary>
		/// Reads the claim-pack payload with the same append-into-existing-list rule as the
		/// collections reader.
		/// </summary>
		private static TorneVik.Dice.Common.DmcClaimPackResponse Read(TorneVik.Dice.Common.DmcClaimPackResponse value, ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				if (num == 1) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcClaimPackResponse();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// Whether a list came from the property is recorded here, so that a list
					// created in this method is assigned back only once, after all consecutive
					// entries are read.
					List<TorneVik.Dice.Common.DmcClaimedCollectibleDto> existing = value.Collectibles;
					List<TorneVik.Dice.Common.DmcClaimedCollectibleDto> list = existing ?? new List<TorneVik.Dice.Common.DmcClaimedCollectibleDto>();
					int fieldNumber = source.FieldNumber;
					do {
						List<TorneVik.Dice.Common.DmcClaimedCollectibleDto> list2 = list;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
						TorneVik.Dice.Common.DmcClaimedCollectibleDto item = Read((TorneVik.Dice.Common.DmcClaimedCollectibleDto)null, source);
						ProtoBuf.ProtoReader.EndSubItem(token, source);
						// Entries are added in wire order, so the list keeps the order in which
						// the writer emitted them.
						list2.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					if (existing != list) {
						value.Collectibles = list;
					}
				}
				else {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcClaimPackResponse();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
				}
			}
			if (value == null) {
				value = new TorneVik.Dice.Common.DmcClaimPackResponse();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes the claim-pack wrapper, with Error, IsSuccess, Trace and then Data under field
		/// 101.
		/// </summary>
		private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse> value, ProtoBuf.ProtoWriter dest) {
			if (value.GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>), value.GetType());
			}
			if (value.Error != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(value.Error, dest);
				Write(value.Error, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(value.IsSuccess, dest);
			// A null Trace writes no field, so a reader merging into an object keeps whatever
			// Trace that object already had.
			if (value.Trace != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value.Trace, dest);
			}
			if (value.Data != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(value.Data, dest);
				Write(value.Data, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
			}
		}

		/// <summary>
		/// Reads the claim-pack wrapper. Data is dispatched to the claim-pack payload reader
		/// through overload resolution on its static type.
		/// </summary>
		private static TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse> value, ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				if (num == 1) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					value.Error = Read(value.Error, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				else if (num == 2) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.IsSuccess = source.ReadBoolean();
				}
				else if (num == 3) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					string str = source.ReadString();
					if (str != null) {
						value.Trace = str;
					}
				}
				else if (num == 101) {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
					// Passing the current Data means a repeated field 101 merges into the payload,
					// which in turn appends to its Collectibles list.
					value.Data = Read(value.Data, source);
					ProtoBuf.ProtoReader.EndSubItem(token2, source);
				}
				else {
					if (value == null) {
						value = new TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
				}
			}
			if (value == null) {
				value = new TorneVik.Common.Response<TorneVik.Dice.Common.DmcClaimPackResponse>();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes one claimed collectible: the key as a string, then the quantity and the
		/// max-reached flag as varints.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.DmcClaimedCollectibleDto value, ProtoBuf.ProtoWriter dest) {
			if (value.GetType() != typeof(TorneVik.Dice.Common.DmcClaimedCollectibleDto)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DmcClaimedCollectibleDto), value.GetType());
			}
			// CommodityKey is optional on the wire. When it is null, no field 1 is written at all.
			if (value.CommodityKey != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value.CommodityKey, dest);
			}
			// Quantity is always written. A negative value takes ten varint bytes, because Int32
			// varints sign-extend to 64 bits.
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(value.Quantity, dest);
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(value.MaxReached, dest);
		}

		/// <summary>
		/// Reads one claimed collectible. The payload reader always calls this with null, so it
		/// returns a new instance every time.
		/// </summary>
		private static TorneVik.Dice.Common.DmcClaimedCollectibleDto Read(TorneVik.Dice.Common.DmcClaimedCollectibleDto value, ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				if (num == 1) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcClaimedCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					string str = source.ReadString();
					if (str != null) {
						value.CommodityKey = str;
					}
				}
				else if (num == 2) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcClaimedCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// Int32 fields are read as varints to match how Write emits them. A value that
					// does not fit in 32 bits makes the reader fail instead of cutting it down to
					// size.
					int val = source.ReadInt32();
					value.Quantity = val;
				}
				else if (num == 3) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcClaimedCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// Any nonzero varint reads as true.
					value.MaxReached = source.ReadBoolean();
				}
				else {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcClaimedCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
				}
			}
			if (value == null) {
				value = new TorneVik.Dice.Common.DmcClaimedCollectibleDto();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes the full collectible record: name and quote strings, rarity, foil flag, key and
		/// owned quantity as fields 1 to 6.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.DmcCollectibleDto value, ProtoBuf.ProtoWriter dest) {
			if (value.GetType() != typeof(TorneVik.Dice.Common.DmcCollectibleDto)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DmcCollectibleDto), value.GetType());
			}
			if (value.Name != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value.Name, dest);
			}
			if (value.Quote != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value.Quote, dest);
			}
			// Rarity and IsFoil are written even at 0 or false. Only the three string fields are
			// skipped when they are null.
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(value.Rarity, dest);
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(value.IsFoil, dest);
			if (value.CommodityKey != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(value.CommodityKey, dest);
			}
			// QuantityOwned follows the same varint rule as Quantity, so for example 3 is the tag
			// byte 0x30 followed by 0x03.
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(value.QuantityOwned, dest);
		}

		/// <summary>
		/// Reads the full collectible record. Each of the six known fields sets one property, and
		/// anything else is skipped.
		/// </summary>
		private static TorneVik.Dice.Common.DmcCollectibleDto Read(TorneVik.Dice.Common.DmcCollectibleDto value, ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				if (num == 1) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					string str = source.ReadString();
					if (str != null) {
						value.Name = str;
					}
				}
				else if (num == 2) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					string str = source.ReadString();
					if (str != null) {
						value.Quote = str;
					}
				}
				else if (num == 3) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// Rarity is kept as the raw integer from the wire, with no range check here.
					int val = source.ReadInt32();
					value.Rarity = val;
				}
				else if (num == 4) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.IsFoil = source.ReadBoolean();
				}
				else if (num == 5) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// Field 5 has the same null-keeps-current-value rule as the other string
					// fields.
					string str = source.ReadString();
					if (str != null) {
						value.CommodityKey = str;
					}
				}
				else if (num == 6) {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					int val = source.ReadInt32();
					value.QuantityOwned = val;
				}
				else {
					if (value == null) {
						value = new TorneVik.Dice.Common.DmcCollectibleDto();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
				}
			}
			// When no fields are present, the record is still created with its defaults, which
			// matches what Write produces for null strings and zero numbers.
			if (value == null) {
				value = new TorneVik.Dice.Common.DmcCollectibleDto();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}
	}
}
