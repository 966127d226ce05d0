/*
 * Converts buff-related DTOs, a buff manifest and their Response wrappers to and from the protobuf
 * wire format through protobuf-net's ProtoReader and ProtoWriter. Each Read overload loops over
 * field headers and dispatches on the field number. It creates the target object lazily, registers
 * it with NoteObject, merges into an instance the caller passes in, and skips fields it does not
 * recognise. Each Write overload first rejects subclasses, then emits fields in ascending number
 * order and leaves out null references. Nested messages and map entries call the matching overload
 * between StartSubItem and EndSubItem. The Response variants share one layout: Error 1, IsSuccess
 * 2, Trace 3 and Data 101.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Common.Modules.Buffs;

namespace Dice.Client {
	public sealed partial class Serializers : TypeModel {
		
		/// <summary>
		/// Fills a BuffDto from the current message scope. When object_ is null, the instance is
		/// created as soon as the first field header arrives, and NoteObject registers it with the
		/// reader's object tracking. A non-null object_ has its fields overwritten in place. For
		/// example, a message holding only field 5 with the value "Fire", read into null, gives a
		/// new BuffDto whose Name is "Fire" and whose other members keep their constructor
		/// defaults.
		/// </summary>
		private static TorneVik.Common.Modules.Buffs.BuffDto Read(TorneVik.Common.Modules.Buffs.BuffDto object_, ProtoReader reader) {
			int num;
			// ReadFieldHeader returns 0 once the current sub-message or stream is exhausted. That
			// ends the loop, and fields can then arrive in any order.
			while ((num = reader.ReadFieldHeader()) > 0) {
				string text;
				switch (num) {
				case 1: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto, reader);
							object_ = buffDto;
						}
						// The null check means a null read leaves any value already on a merged
						// instance unchanged. The other string fields below follow the same rule.
						text = reader.ReadString();
						if (text != null) {
							object_.Id = text;
							continue;
						}
						continue;
					}
				case 2: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto2 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto2, reader);
							object_ = buffDto2;
						}
						text = reader.ReadString();
						if (text != null) {
							object_.CommodityKey = text;
							continue;
						}
						continue;
					}
				case 3: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto3 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto3, reader);
							object_ = buffDto3;
						}
						text = reader.ReadString();
						if (text != null) {
							object_.Category = text;
							continue;
						}
						continue;
					}
				case 4: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto4 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto4, reader);
							object_ = buffDto4;
						}
						text = reader.ReadString();
						if (text != null) {
							object_.Type = text;
							continue;
						}
						continue;
					}
				case 5: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto5 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto5, reader);
							object_ = buffDto5;
						}
						text = reader.ReadString();
						if (text != null) {
							object_.Name = text;
							continue;
						}
						continue;
					}
				case 6: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto6 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto6, reader);
							object_ = buffDto6;
						}
						text = reader.ReadString();
						if (text != null) {
							object_.Description = text;
							continue;
						}
						continue;
					}
				case 7: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto7 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto7, reader);
							object_ = buffDto7;
						}
						// BclHelpers reads TimeSpan as its own nested message. Wrapping the result
						// makes Duration non-null whenever field 7 is present. When the field is
						// absent, the case never runs and Duration keeps its prior value.
						Nullable<TimeSpan> timeSpan = new Nullable<TimeSpan>(BclHelpers.ReadTimeSpan(reader));
						object_.Duration = timeSpan;
						continue;
					}
				case 8: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto8 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto8, reader);
							object_ = buffDto8;
						}
						text = reader.ReadString();
						if (text != null) {
							object_.IconName = text;
							continue;
						}
						continue;
					}
				case 9: {
						if (object_ == null) {
							TorneVik.Common.Modules.Buffs.BuffDto buffDto9 = new TorneVik.Common.Modules.Buffs.BuffDto();
							ProtoReader.NoteObject(buffDto9, reader);
							object_ = buffDto9;
						}
						// Each map entry arrives as a separate field-9 sub-message holding one
						// key/value pair. An existing MetaData dictionary is reused, so entries
						// accumulate into it rather than replacing it.
						Dictionary<string, string> dictionary2 = object_.MetaData;
						Dictionary<string, string> dictionary = dictionary2 ?? new Dictionary<string, string>();
						// The field number is saved so that TryReadFieldHeader only consumes
						// further field-9 headers that follow back to back. Any other header ends
						// the do-loop and goes to the outer switch. A later run of field 9
						// re-enters this case, and because MetaData is assigned by then, it
						// appends to the same dictionary.
						int fieldNumber = reader.FieldNumber;
						do {
							KeyValuePair<string, string> keyValuePair2 = default(KeyValuePair<string, string>);
							SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
							KeyValuePair<string, string> keyValuePair3 = Read(keyValuePair2, reader);
							ProtoReader.EndSubItem(subItemToken, reader);
							((ICollection<KeyValuePair<string, string>>)dictionary).Add(keyValuePair3);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						// Only a freshly created dictionary needs assigning. For example, if
						// MetaData was null, the new dictionary is stored. If MetaData already
						// existed, the entries were added to it in place and no assignment
						// happens.
						dictionary2 = dictionary == dictionary2 ? null : dictionary;
						if (dictionary2 != null) {
							object_.MetaData = dictionary2;
							continue;
						}
						continue;
					}
				}
				// For an unknown field number, the object is still created so the result is never
				// null. SkipField then discards the payload according to its wire type, so newer
				// senders with extra fields remain readable.
				if (object_ == null) {
					TorneVik.Common.Modules.Buffs.BuffDto buffDto10 = new TorneVik.Common.Modules.Buffs.BuffDto();
					ProtoReader.NoteObject(buffDto10, reader);
					object_ = buffDto10;
				}
				reader.SkipField();
			}
			// A message with no fields at all still produces a registered, default-valued instance
			// rather than null.
			if (object_ == null) {
				TorneVik.Common.Modules.Buffs.BuffDto buffDto11 = new TorneVik.Common.Modules.Buffs.BuffDto();
				ProtoReader.NoteObject(buffDto11, reader);
				object_ = buffDto11;
			}
			return object_;
		}
		
		/// <summary>
		/// Only an object of exactly this type is written. A subclass makes ThrowUnexpectedSubtype
		/// throw instead of writing just the base fields. The Error sub-message, IsSuccess, Trace
		/// and Data are emitted in field order 1, 2, 3, 101.
		/// </summary>
		private static void Write(Response<TorneVik.Common.Modules.Buffs.BuffDto> object_, ProtoWriter writer) {
			if (object_.GetType() != typeof(Response<TorneVik.Common.Modules.Buffs.BuffDto>)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<TorneVik.Common.Modules.Buffs.BuffDto>), object_.GetType());
			}
			Error error = object_.Error;
			SubItemToken subItemToken;
			if (error != null) {
				// StartSubItem opens a length-delimited region and EndSubItem closes it with the
				// final length. The nested Write must sit between them, and the token must be
				// passed back in the same pairing.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				subItemToken = ProtoWriter.StartSubItem(error, writer);
				Write(error, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
			bool isSuccess = object_.IsSuccess;
			// Unlike the reference-typed fields, IsSuccess is written on every call, false
			// included. The reader therefore always receives an explicit value.
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isSuccess, writer);
			string trace = object_.Trace;
			if (trace != null) {
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(trace, writer);
			}
			TorneVik.Common.Modules.Buffs.BuffDto data = object_.Data;
			if (data != null) {
				// Data travels under field 101, which the Read overload below handles in its case
				// 101. It is written as a nested BuffDto message only when non-null.
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				subItemToken = ProtoWriter.StartSubItem(data, writer);
				Write(data, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
		}
		
		/// <summary>
		/// Mirrors the Write above. Error and Data are passed into their nested Read calls, so a
		/// message that repeats field 1 or 101 merges into the instance already held instead of
		/// replacing it.
		/// </summary>
		private static Response<TorneVik.Common.Modules.Buffs.BuffDto> Read(Response<TorneVik.Common.Modules.Buffs.BuffDto> object_, ProtoReader reader) {
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) {
				switch (num) {
				case 1:
					if (object_ == null) {
						Response<TorneVik.Common.Modules.Buffs.BuffDto> response = new Response<TorneVik.Common.Modules.Buffs.BuffDto>();
						ProtoReader.NoteObject(response, reader);
						object_ = response;
					}
					{
						Error error = object_.Error;
						SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
						// The nested read works only within the sub-item bounds set by
						// StartSubItem. EndSubItem must follow, so the outer loop resumes at the
						// next field of the Response.
						Error error2 = Read(error, reader);
						ProtoReader.EndSubItem(subItemToken, reader);
						Error error3 = error2;
						if (error3 != null) {
							object_.Error = error3;
						}
						continue;
					}
				case 2:
					if (object_ == null) {
						Response<TorneVik.Common.Modules.Buffs.BuffDto> response2 = new Response<TorneVik.Common.Modules.Buffs.BuffDto>();
						ProtoReader.NoteObject(response2, reader);
						object_ = response2;
					}
					{
						// The value is read as a varint, and the last occurrence of field 2 in the
						// stream wins.
						bool flag = reader.ReadBoolean();
						object_.IsSuccess = flag;
						continue;
					}
				case 3:
					if (object_ == null) {
						Response<TorneVik.Common.Modules.Buffs.BuffDto> response3 = new Response<TorneVik.Common.Modules.Buffs.BuffDto>();
						ProtoReader.NoteObject(response3, reader);
						object_ = response3;
					}
					{
						string text = reader.ReadString();
						if (text != null) {
							object_.Trace = text;
							continue;
						}
						continue;
					}
				case 101:
					if (object_ == null) {
						Response<TorneVik.Common.Modules.Buffs.BuffDto> response4 = new Response<TorneVik.Common.Modules.Buffs.BuffDto>();
						ProtoReader.NoteObject(response4, reader);
						object_ = response4;
					}
					{
						TorneVik.Common.Modules.Buffs.BuffDto data = object_.Data;
						SubItemToken subItemToken2 = ProtoReader.StartSubItem(reader);
						// If Data already exists, the buff fields are overwritten on that same
						// instance. Otherwise the nested Read builds a new BuffDto, which is then
						// assigned.
						TorneVik.Common.Modules.Buffs.BuffDto buffDto = Read(data, reader);
						ProtoReader.EndSubItem(subItemToken2, reader);
						TorneVik.Common.Modules.Buffs.BuffDto buffDto2 = buffDto;
						if (buffDto2 != null) {
							object_.Data = buffDto2;
							continue;
						}
						continue;
					}
				}
				if (object_ == null) {
					Response<TorneVik.Common.Modules.Buffs.BuffDto> response5 = new Response<TorneVik.Common.Modules.Buffs.BuffDto>();
					ProtoReader.NoteObject(response5, reader);
					object_ = response5;
				}
				reader.SkipField();
			}
			if (object_ == null) {
				Response<TorneVik.Common.Modules.Buffs.BuffDto> response6 = new Response<TorneVik.Common.Modules.Buffs.BuffDto>();
				ProtoReader.NoteObject(response6, reader);
				object_ = response6;
			}
			return object_;
		}
		
		/// <summary>
		/// Writes the Buffs dictionary as a repeated field 1, one key/value sub-message per entry,
		/// followed by Version. A null dictionary and an empty one both write nothing for field 1,
		/// so a reader cannot tell them apart, and after reading Buffs stays as it was (null if it
		/// was null).
		/// </summary>
		private static void Write(BuffsManifest object_, ProtoWriter writer) {
			if (object_.GetType() != typeof(BuffsManifest)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(BuffsManifest), object_.GetType());
			}
			Dictionary<string, TorneVik.Common.Modules.Buffs.BuffDto> buffs = object_.Buffs;
			if (buffs != null) {
				foreach (KeyValuePair<string, TorneVik.Common.Modules.Buffs.BuffDto> keyValuePair in buffs) {
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					// A null instance is passed because the entry is a KeyValuePair struct with no
					// object identity to record. The pair overload then writes the key and the
					// BuffDto value.
					SubItemToken subItemToken = ProtoWriter.StartSubItem(null, writer);
					Write(keyValuePair, writer);
					ProtoWriter.EndSubItem(subItemToken, writer);
				}
			}
			string version = object_.Version;
			if (version != null) {
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(version, writer);
			}
		}
		
		/// <summary>
		/// Rebuilds the manifest. Field 1 entries are collected into the existing Buffs dictionary
		/// or a new one, and field 2 sets Version. A buff key that appears twice throws from
		/// Dictionary's Add, so two entries with the same key cannot both be kept.
		/// </summary>
		private static BuffsManifest Read(BuffsManifest object_, ProtoReader reader) {
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) {
				switch (num) {
				case 1:
					if (object_ == null) {
						BuffsManifest buffsManifest = new BuffsManifest();
						ProtoReader.NoteObject(buffsManifest, reader);
						object_ = buffsManifest;
					}
					{
						Dictionary<string, TorneVik.Common.Modules.Buffs.BuffDto> dictionary2 = object_.Buffs;
						Dictionary<string, TorneVik.Common.Modules.Buffs.BuffDto> dictionary = dictionary2 ?? new Dictionary<string, TorneVik.Common.Modules.Buffs.BuffDto>();
						// As with MetaData, only back-to-back field-1 headers are consumed here.
						// An interleaved Version field returns to the outer loop, and later
						// entries still land in the same dictionary.
						int fieldNumber = reader.FieldNumber;
						do {
							KeyValuePair<string, TorneVik.Common.Modules.Buffs.BuffDto> keyValuePair2 = default(KeyValuePair<string, TorneVik.Common.Modules.Buffs.BuffDto>);
							SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
							KeyValuePair<string, TorneVik.Common.Modules.Buffs.BuffDto> keyValuePair3 = Read(keyValuePair2, reader);
							ProtoReader.EndSubItem(subItemToken, reader);
							((ICollection<KeyValuePair<string, TorneVik.Common.Modules.Buffs.BuffDto>>)dictionary).Add(keyValuePair3);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						// Assignment happens only when a new dictionary was created. For example,
						// a manifest read into null gets the new dictionary, while a manifest that
						// already had Buffs is extended in place.
						dictionary2 = dictionary == dictionary2 ? null : dictionary;
						if (dictionary2 != null) {
							object_.Buffs = dictionary2;
							continue;
						}
						continue;
					}
				case 2:
					if (object_ == null) {
						BuffsManifest buffsManifest2 = new BuffsManifest();
						ProtoReader.NoteObject(buffsManifest2, reader);
						object_ = buffsManifest2;
					}
					{
						string text = reader.ReadString();
						if (text != null) {
							object_.Version = text;
							continue;
						}
						continue;
					}
				}
				if (object_ == null) {
					BuffsManifest buffsManifest3 = new BuffsManifest();
					ProtoReader.NoteObject(buffsManifest3, reader);
					object_ = buffsManifest3;
				}
				reader.SkipField();
			}
			if (object_ == null) {
				BuffsManifest buffsManifest4 = new BuffsManifest();
				ProtoReader.NoteObject(buffsManifest4, reader);
				object_ = buffsManifest4;
			}
			return object_;
		}
		
		/// <summary>
		/// Same envelope layout as the BuffDto response. Here Data is a BuffsManifest nested under
		/// field 101, which in turn nests its buffs as map entries.
		/// </summary>
		private static void Write(Response<BuffsManifest> object_, ProtoWriter writer) {
			if (object_.GetType() != typeof(Response<BuffsManifest>)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<BuffsManifest>), object_.GetType());
			}
			Error error = object_.Error;
			SubItemToken subItemToken;
			if (error != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				subItemToken = ProtoWriter.StartSubItem(error, writer);
				Write(error, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
			bool isSuccess = object_.IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isSuccess, writer);
			string trace = object_.Trace;
			if (trace != null) {
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(trace, writer);
			}
			BuffsManifest data = object_.Data;
			if (data != null) {
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				subItemToken = ProtoWriter.StartSubItem(data, writer);
				Write(data, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
		}
		
		/// <summary>
		/// Reads the manifest envelope. It follows the same merge rules as the BuffDto response: a
		/// null Error or Data result leaves the property untouched, and unknown fields are skipped.
		/// </summary>
		private static Response<BuffsManifest> Read(Response<BuffsManifest> object_, ProtoReader reader) {
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) {
				switch (num) {
				case 1:
					if (object_ == null) {
						Response<BuffsManifest> response = new Response<BuffsManifest>();
						ProtoReader.NoteObject(response, reader);
						object_ = response;
					}
					{
						Error error = object_.Error;
						SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
						Error error2 = Read(error, reader);
						ProtoReader.EndSubItem(subItemToken, reader);
						Error error3 = error2;
						if (error3 != null) {
							object_.Error = error3;
						}
						continue;
					}
				case 2:
					if (object_ == null) {
						Response<BuffsManifest> response2 = new Response<BuffsManifest>();
						ProtoReader.NoteObject(response2, reader);
						object_ = response2;
					}
					{
						bool flag = reader.ReadBoolean();
						object_.IsSuccess = flag;
						continue;
					}
				case 3:
					if (object_ == null) {
						Response<BuffsManifest> response3 = new Response<BuffsManifest>();
						ProtoReader.NoteObject(response3, reader);
						object_ = response3;
					}
					{
						string text = reader.ReadString();
						if (text != null) {
							object_.Trace = text;
							continue;
						}
						continue;
					}
				case 101:
					if (object_ == null) {
						Response<BuffsManifest> response4 = new Response<BuffsManifest>();
						ProtoReader.NoteObject(response4, reader);
						object_ = response4;
					}
					{
						BuffsManifest data = object_.Data;
						SubItemToken subItemToken2 = ProtoReader.StartSubItem(reader);
						// The manifest Read reuses data.Buffs when present, so reading a second
						// Data block adds its buffs into the first manifest's dictionary.
						BuffsManifest buffsManifest = Read(data, reader);
						ProtoReader.EndSubItem(subItemToken2, reader);
						BuffsManifest buffsManifest2 = buffsManifest;
						if (buffsManifest2 != null) {
							object_.Data = buffsManifest2;
							continue;
						}
						continue;
					}
				}
				if (object_ == null) {
					Response<BuffsManifest> response5 = new Response<BuffsManifest>();
					ProtoReader.NoteObject(response5, reader);
					object_ = response5;
				}
				reader.SkipField();
			}
			if (object_ == null) {
				Response<BuffsManifest> response6 = new Response<BuffsManifest>();
				ProtoReader.NoteObject(response6, reader);
				object_ = response6;
			}
			return object_;
		}
		
		/// <summary>
		/// Writes a user buff's string fields 1 to 4, then LedgerEntryType as a nested message
		/// under 5, then Expiry under 6. Every field is optional on the wire, and null members are
		/// simply left out.
		/// </summary>
		private static void Write(UserBuffDto object_, ProtoWriter writer) {
			if (object_.GetType() != typeof(UserBuffDto)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(UserBuffDto), object_.GetType());
			}
			string id = object_.Id;
			if (id != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(id, writer);
			}
			string commodityKey = object_.CommodityKey;
			if (commodityKey != null) {
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(commodityKey, writer);
			}
			string category = object_.Category;
			if (category != null) {
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(category, writer);
			}
			string type = object_.Type;
			if (type != null) {
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				ProtoWriter.WriteString(type, writer);
			}
			LedgerEntryType ledgerEntryType = object_.LedgerEntryType;
			SubItemToken subItemToken;
			// LedgerEntryType is tested against null, so it is a reference type here. It gets its
			// own length-delimited sub-message, written by its own Write overload.
			if (ledgerEntryType != null) {
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				subItemToken = ProtoWriter.StartSubItem(ledgerEntryType, writer);
				Write(ledgerEntryType, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
			Nullable<DateTime> expiry = object_.Expiry;
			// When Expiry has no value, field 6 is omitted. Reading such a message leaves Expiry
			// at whatever the target instance already holds.
			if (expiry.HasValue) {
				DateTime value = expiry.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				// The DateTime goes out as a nested BCL DateTime message. That is why the header
				// uses WireType.String, the length-delimited type, rather than a fixed or varint
				// type.
				BclHelpers.WriteDateTime(value, writer);
			}
		}
		
		/// <summary>
		/// Reads a UserBuffDto field by field with the same lazy creation and merge behaviour as
		/// the BuffDto reader. LedgerEntryType is read as a nested message that can merge into an
		/// existing instance, and field 6 sets Expiry.
		/// </summary>
		private static UserBuffDto Read(UserBuffDto object_, ProtoReader reader) {
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) {
				string text;
				switch (num) {
				case 1:
					if (object_ == null) {
						UserBuffDto userBuffDto = new UserBuffDto();
						ProtoReader.NoteObject(userBuffDto, reader);
						object_ = userBuffDto;
					}
					{
						text = reader.ReadString();
						if (text != null) {
							object_.Id = text;
							continue;
						}
						continue;
					}
				case 2:
					if (object_ == null) {
						UserBuffDto userBuffDto2 = new UserBuffDto();
						ProtoReader.NoteObject(userBuffDto2, reader);
						object_ = userBuffDto2;
					}
					{
						text = reader.ReadString();
						if (text != null) {
							object_.CommodityKey = text;
							continue;
						}
						continue;
					}
				case 3:
					if (object_ == null) {
						UserBuffDto userBuffDto3 = new UserBuffDto();
						ProtoReader.NoteObject(userBuffDto3, reader);
						object_ = userBuffDto3;
					}
					{
						text = reader.ReadString();
						if (text != null) {
							object_.Category = text;
							continue;
						}
						continue;
					}
				case 4:
					if (object_ == null) {
						UserBuffDto userBuffDto4 = new UserBuffDto();
						ProtoReader.NoteObject(userBuffDto4, reader);
						object_ = userBuffDto4;
					}
					{
						text = reader.ReadString();
						if (text != null) {
							object_.Type = text;
							continue;
						}
						continue;
					}
				case 5:
					if (object_ == null) {
						UserBuffDto userBuffDto5 = new UserBuffDto();
						ProtoReader.NoteObject(userBuffDto5, reader);
						object_ = userBuffDto5;
					}
					{
						LedgerEntryType ledgerEntryType = object_.LedgerEntryType;
						SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
						// The current LedgerEntryType is passed in, so a repeated field 5 updates
						// the same object. A null result from the nested read does not clear the
						// property.
						LedgerEntryType ledgerEntryType2 = Read(ledgerEntryType, reader);
						ProtoReader.EndSubItem(subItemToken, reader);
						LedgerEntryType ledgerEntryType3 = ledgerEntryType2;
						if (ledgerEntryType3 != null) {
							object_.LedgerEntryType = ledgerEntryType3;
							continue;
						}
						continue;
					}
				case 6:
					if (object_ == null) {
						UserBuffDto userBuffDto6 = new UserBuffDto();
						ProtoReader.NoteObject(userBuffDto6, reader);
						object_ = userBuffDto6;
					}
					{
						// BclHelpers decodes the nested DateTime message. The Nullable wrapper
						// gives Expiry a value whenever field 6 is present.
						Nullable<DateTime> nullable = new Nullable<DateTime>(BclHelpers.ReadDateTime(reader));
						object_.Expiry = nullable;
						continue;
					}
				}
				if (object_ == null) {
					UserBuffDto userBuffDto7 = new UserBuffDto();
					ProtoReader.NoteObject(userBuffDto7, reader);
					object_ = userBuffDto7;
				}
				reader.SkipField();
			}
			if (object_ == null) {
				UserBuffDto userBuffDto8 = new UserBuffDto();
				ProtoReader.NoteObject(userBuffDto8, reader);
				object_ = userBuffDto8;
			}
			return object_;
		}
		
		/// <summary>
		/// Writes the list response envelope. Each element of Data becomes its own field-101
		/// sub-message, one header per item, not packed. For example, a list of three buffs
		/// produces three consecutive field-101 blocks, while a null or empty list produces none.
		/// </summary>
		private static void Write(Response<List<UserBuffDto>> object_, ProtoWriter writer) {
			if (object_.GetType() != typeof(Response<List<UserBuffDto>>)) {
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<List<UserBuffDto>>), object_.GetType());
			}
			Error error = object_.Error;
			SubItemToken subItemToken;
			if (error != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				subItemToken = ProtoWriter.StartSubItem(error, writer);
				Write(error, writer);
				ProtoWriter.EndSubItem(subItemToken, writer);
			}
			bool isSuccess = object_.IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isSuccess, writer);
			string trace = object_.Trace;
			if (trace != null) {
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(trace, writer);
			}
			List<UserBuffDto> data = object_.Data;
			if (data != null) {
				foreach (UserBuffDto userBuffDto in data) {
					ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
					subItemToken = ProtoWriter.StartSubItem(userBuffDto, writer);
					Write(userBuffDto, writer);
					ProtoWriter.EndSubItem(subItemToken, writer);
				}
			}
		}
	}
}
