/*
 * Static Read and Write overloads of the Serializers type model convert the aid-inbox entry types,
 * the accept-aid result set and its response wrapper to and from protocol buffer wire format. Each
 * Write first rejects any object whose runtime type is not exactly the declared type. It then
 * emits fields in ascending number order, skips null references, and hands nested messages to the
 * matching Write overload between StartSubItem and EndSubItem. Each Read loops over field headers,
 * creates its target lazily and registers it with NoteObject, merges nested messages into any
 * existing value, and skips unknown fields. The entry types share field numbers 1 to 7 and each
 * reuses 101 for its own property, so the number alone does not say which property it holds.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf.Meta;

namespace Dice.Client {
	public sealed partial class Serializers : TypeModel {
		/// <summary>
		/// Merges the wire message into obj, or into a new instance when obj is null. Field 1
		/// carries the Results map as a run of repeated key/value entries, and the instance is
		/// returned even when the message had no fields.
		/// </summary>
		private static TorneVik.Dice.Common.AcceptAidResults Read(TorneVik.Dice.Common.AcceptAidResults obj, ProtoBuf.ProtoReader reader) {
			int field;
			// ReadFieldHeader returns 0 at the end of the current message or stream, which ends
			// the loop. Each case handles one field number, so fields may arrive in any order and
			// a repeated scalar field simply overwrites the earlier value.
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
			case 1:
				// The instance is created only when a field actually arrives. NoteObject registers
				// it with the reader before its contents are read, and every case in the readers
				// below repeats this pattern.
				if(obj == null) {
					global::TorneVik.Dice.Common.AcceptAidResults created = new global::TorneVik.Dice.Common.AcceptAidResults();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				// Entries are added to the dictionary already on obj when there is one, so reading
				// into an existing object merges maps instead of replacing them. The value seen
				// before reading is kept in original so the end of this case can tell whether a
				// new dictionary was made.
				Dictionary<string,global::TorneVik.Dice.Common.AcceptAidResult> results = obj.Results;
				Dictionary<string,global::TorneVik.Dice.Common.AcceptAidResult> original = results;
				if(results == null) {
					results = new Dictionary<string,global::TorneVik.Dice.Common.AcceptAidResult>();
				}
				// Remembers the current field number so the loop below keeps consuming map entries
				// while the next header has the same number. TryReadFieldHeader leaves any other
				// header unconsumed for the outer loop.
				int fieldNumber = reader.FieldNumber;
				do {
					Dictionary<string,global::TorneVik.Dice.Common.AcceptAidResult> target = results;
					KeyValuePair<string,global::TorneVik.Dice.Common.AcceptAidResult> entry = default(KeyValuePair<string,global::TorneVik.Dice.Common.AcceptAidResult>);
					KeyValuePair<string,global::TorneVik.Dice.Common.AcceptAidResult> initialEntry = entry;
					// Each map entry is its own nested message holding one key and one value. It
					// is decoded by the key/value pair overload of Read, which starts from a
					// default pair, and must be bracketed by a matching StartSubItem and
					// EndSubItem.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
					KeyValuePair<string,global::TorneVik.Dice.Common.AcceptAidResult> readEntry = Read(initialEntry, reader);
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
					((ICollection<KeyValuePair<string,global::TorneVik.Dice.Common.AcceptAidResult>>) target).Add
					(readEntry)
					;
				} while(reader.TryReadFieldHeader(fieldNumber));
				// If the entries went into the dictionary already on obj, original becomes null
				// and Results is left untouched. Only a newly created dictionary is assigned back
				// to the property.
				original = (object)original == (object)results ? null : results;
				if(original != null) { obj.Results = original; }
				break;
			// Unknown field numbers are skipped by wire type. They still cause an instance to be
			// created, so a message holding only unknown fields does not come back as null.
			default:
				if(obj == null) {
					global::TorneVik.Dice.Common.AcceptAidResults created = new global::TorneVik.Dice.Common.AcceptAidResults();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				reader.SkipField();
				break;
			}
			// Reached for an empty message with no fields at all. The caller still receives a new,
			// registered instance rather than null.
			if(obj == null) {
				global::TorneVik.Dice.Common.AcceptAidResults created = new global::TorneVik.Dice.Common.AcceptAidResults();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				obj = created;
			}
			return (global::TorneVik.Dice.Common.AcceptAidResults)obj;
		}
		/// <summary>
		/// Writes the response wrapper with the error as field 1, the success flag as field 2, the
		/// trace as field 3 and the AcceptAidResults payload as field 101.
		/// </summary>
		private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> obj, ProtoBuf.ProtoWriter writer) {
			// Only the exact closed generic type is accepted. A derived type fails here rather
			// than being written with its extra members silently dropped.
			if((object)obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>), obj.GetType());
			// Error, IsSuccess and Trace belong to the non-generic Response base type and are read
			// through a cast to it, while Data is read from the generic type.
			global::TorneVik.Common.Error error = ((global::TorneVik.Common.Response) obj).Error;
			// One token variable serves every nested field. Each StartSubItem must be closed by
			// its EndSubItem before the next nested field begins, or the length prefixes no longer
			// match the nesting.
			ProtoBuf.SubItemToken token;
			if(error != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(error, writer);
				Write(error, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			bool isSuccess = ((global::TorneVik.Common.Response) obj).IsSuccess;
			// The flag is written unconditionally, so false still appears on the wire, unlike the
			// null-checked reference fields around it.
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
			string trace = ((global::TorneVik.Common.Response) obj).Trace;
			if(trace != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(trace, writer);
			}
			// The payload is written by the AcceptAidResults overload of Write. A null payload
			// omits field 101 entirely, and a reader then leaves Data as it was.
			global::TorneVik.Dice.Common.AcceptAidResults data = obj.Data;
			if(data != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
				Write(data, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		/// <summary>
		/// Reads a response into obj or a lazily created instance. Nested fields are merged into
		/// their current values, and null results never clear a property that is already set.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> obj, ProtoBuf.ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
			case 1:
				if(obj == null) {
					global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				// The current Error is passed in so the nested read can update it in place when
				// present. The property is assigned only when the read returns a non-null value.
				global::TorneVik.Common.Error oldError = ((global::TorneVik.Common.Response) obj).Error;
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.Error readError = Read(oldError, reader);
				ProtoBuf.ProtoReader.EndSubItem(token, reader);
				global::TorneVik.Common.Error error = readError;
				if(error != null) { ((global::TorneVik.Common.Response) obj).Error = error; }
				break;
			case 2:
				if(obj == null) {
					global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				bool isSuccess;
				// A varint-encoded boolean, assigned directly, so the last occurrence of field 2
				// wins.
				isSuccess = reader.ReadBoolean();
				((global::TorneVik.Common.Response) obj).IsSuccess = isSuccess;
				break;
			case 3:
				if(obj == null) {
					global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string trace;
				trace = reader.ReadString();
				// A null string never clears an existing Trace; only a non-null value replaces it.
				if(trace != null) { ((global::TorneVik.Common.Response) obj).Trace = trace; }
				break;
			case 101:
				if(obj == null) {
					global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				// Delegates to the AcceptAidResults reader in this file, which adds map entries to
				// the dictionary already on an existing Data object, if any.
				global::TorneVik.Dice.Common.AcceptAidResults oldData = obj.Data;
				ProtoBuf.SubItemToken dataToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Dice.Common.AcceptAidResults readData = Read(oldData, reader);
				ProtoBuf.ProtoReader.EndSubItem(dataToken, reader);
				global::TorneVik.Dice.Common.AcceptAidResults data = readData;
				if(data != null) { obj.Data = data; }
				break;
			default:
				if(obj == null) {
					global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				reader.SkipField();
				break;
			}
			// As in the other readers, an empty message produces a fresh instance rather than
			// null.
			if(obj == null) {
				global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				obj = created;
			}
			return (global::TorneVik.Common.Response<global::TorneVik.Dice.Common.AcceptAidResults>)obj;
		}
		/// <summary>
		/// Writes the seven base entry fields. The AidInboxEntry and InvitableAidInboxEntry writers
		/// repeat these same numbers and types before adding their own field 101, so a change here
		/// must be mirrored in both.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.BaseAidInboxEntry obj, ProtoBuf.ProtoWriter writer) {
			// Subclass instances are rejected here, so AidInboxEntry and InvitableAidInboxEntry
			// objects must go through their own Write overloads to keep their extra field.
			if((object)obj.GetType() != typeof(global::TorneVik.Dice.Common.BaseAidInboxEntry))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.BaseAidInboxEntry), obj.GetType());
			string requestId = obj.FacebookRequestId;
			if(requestId != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(requestId, writer);
			}
			// The enum is mapped explicitly to wire values: Gift becomes 1 and Invite becomes 2.
			// The header for field 2 is written before the switch, so any other value raises an
			// exception after the header is already in the output.
			global::TorneVik.Dice.Common.FacebookRequestType type = obj.Type;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			switch (type) {
			case global::TorneVik.Dice.Common.FacebookRequestType.Gift:
				ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer);
				break;
			case global::TorneVik.Dice.Common.FacebookRequestType.Invite:
				ProtoBuf.ProtoWriter.WriteInt32((int) 2, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, type);
				break;
			}
			string friendName = obj.FriendName;
			if(friendName != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendName, writer);
			}
			string friendImage = obj.FriendImage;
			if(friendImage != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendImage, writer);
			}
			// Commodity credit, equipped vanity items and presence are nested messages. Each is
			// written by its own Write overload inside a sub-item and omitted when null.
			global::TorneVik.Common.CommodityCredit credit = obj.CommodityCredit;
			ProtoBuf.SubItemToken token;
			if(credit != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(credit, writer);
				Write(credit, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.EquippedVanityItems vanityItems = obj.EquippedVanityItems;
			if(vanityItems != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(vanityItems, writer);
				Write(vanityItems, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.Presence.PresenceDto presence = obj.Presence;
			if(presence != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(presence, writer);
				Write(presence, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		/// <summary>
		/// Reads the base entry fields into obj or a lazily created BaseAidInboxEntry. Field 101,
		/// used by the subtypes, is not handled here, falls to the default case and is skipped.
		/// </summary>
		private static global::TorneVik.Dice.Common.BaseAidInboxEntry Read(global::TorneVik.Dice.Common.BaseAidInboxEntry obj, ProtoBuf.ProtoReader reader) {
			// Holds the decoded enum value across loop iterations. It is copied to Type only after
			// field 2 has decoded to a known value.
			global::TorneVik.Dice.Common.FacebookRequestType callType = default(global::TorneVik.Dice.Common.FacebookRequestType);
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
			case 1:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string requestId;
				requestId = reader.ReadString();
				if(requestId != null) { obj.FacebookRequestId = requestId; }
				break;
			case 2:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				int rawType;
				// Reverse of the write mapping: 1 gives Gift, 2 gives Invite, and any other
				// number, for example 0 or 3, raises an exception through ThrowEnumException, so
				// the Type assignment below is not reached.
				rawType = reader.ReadInt32();
				switch (rawType) {
				case 1: callType = global::TorneVik.Dice.Common.FacebookRequestType.Gift; break;
				case 2: callType = global::TorneVik.Dice.Common.FacebookRequestType.Invite; break;
				default:
					reader.ThrowEnumException(typeof(global::TorneVik.Dice.Common.FacebookRequestType), rawType);
					break;
				}
				obj.Type = callType;
				break;
			case 3:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string friendName;
				friendName = reader.ReadString();
				if(friendName != null) { obj.FriendName = friendName; }
				break;
			case 4:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string friendImage;
				friendImage = reader.ReadString();
				if(friendImage != null) { obj.FriendImage = friendImage; }
				break;
			case 5:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				// The existing credit is handed to the nested Read so it is merged into rather
				// than replaced. Only a non-null result is stored, and the vanity items and
				// presence cases that follow work the same way.
				global::TorneVik.Common.CommodityCredit oldCredit = obj.CommodityCredit;
				ProtoBuf.SubItemToken creditToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.CommodityCredit readCredit = Read(oldCredit, reader);
				ProtoBuf.ProtoReader.EndSubItem(creditToken, reader);
				global::TorneVik.Common.CommodityCredit credit = readCredit;
				if(credit != null) { obj.CommodityCredit = credit; }
				break;
			case 6:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				global::TorneVik.Common.EquippedVanityItems oldVanityItems = obj.EquippedVanityItems;
				ProtoBuf.SubItemToken vanityToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.EquippedVanityItems readVanityItems = Read(oldVanityItems, reader);
				ProtoBuf.ProtoReader.EndSubItem(vanityToken, reader);
				global::TorneVik.Common.EquippedVanityItems vanityItems = readVanityItems;
				if(vanityItems != null) { obj.EquippedVanityItems = vanityItems; }
				break;
			case 7:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				global::TorneVik.Common.Presence.PresenceDto oldPresence = obj.Presence;
				ProtoBuf.SubItemToken presenceToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.Presence.PresenceDto readPresence = Read(oldPresence, reader);
				ProtoBuf.ProtoReader.EndSubItem(presenceToken, reader);
				global::TorneVik.Common.Presence.PresenceDto presence = readPresence;
				if(presence != null) { obj.Presence = presence; }
				break;
			default:
				if(obj == null) {
					global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				reader.SkipField();
				break;
			}
			// An entry message with no fields still yields a new, registered BaseAidInboxEntry.
			if(obj == null) {
				global::TorneVik.Dice.Common.BaseAidInboxEntry created = new global::TorneVik.Dice.Common.BaseAidInboxEntry();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				obj = created;
			}
			return (global::TorneVik.Dice.Common.BaseAidInboxEntry)obj;
		}
		/// <summary>
		/// Writes an AidInboxEntry: fields 1 to 7 exactly as for the base entry, read through casts
		/// to BaseAidInboxEntry, then FriendFacebookUserId as field 101 when it is not null.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.AidInboxEntry obj, ProtoBuf.ProtoWriter writer) {
			if((object)obj.GetType() != typeof(global::TorneVik.Dice.Common.AidInboxEntry))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.AidInboxEntry), obj.GetType());
			string requestId = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FacebookRequestId;
			if(requestId != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(requestId, writer);
			}
			// Uses the same Gift 1 and Invite 2 mapping as the base writer. Both writers and both
			// readers must change together to keep the wire values consistent.
			global::TorneVik.Dice.Common.FacebookRequestType type = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Type;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			switch (type) {
			case global::TorneVik.Dice.Common.FacebookRequestType.Gift:
				ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer);
				break;
			case global::TorneVik.Dice.Common.FacebookRequestType.Invite:
				ProtoBuf.ProtoWriter.WriteInt32((int) 2, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, type);
				break;
			}
			string friendName = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FriendName;
			if(friendName != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendName, writer);
			}
			string friendImage = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FriendImage;
			if(friendImage != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendImage, writer);
			}
			global::TorneVik.Common.CommodityCredit credit = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).CommodityCredit;
			ProtoBuf.SubItemToken token;
			if(credit != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(credit, writer);
				Write(credit, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.EquippedVanityItems vanityItems = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).EquippedVanityItems;
			if(vanityItems != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(vanityItems, writer);
				Write(vanityItems, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.Presence.PresenceDto presence = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Presence;
			if(presence != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(presence, writer);
				Write(presence, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// Field 101 holds the friend user id here, while InvitableAidInboxEntry uses the same
			// number for its invite token. A reader therefore has to know the concrete type before
			// decoding.
			string friendUserId = obj.FriendFacebookUserId;
			if(friendUserId != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendUserId, writer);
			}
		}
		/// <summary>
		/// Mirrors the base reader for fields 1 to 7, writing through BaseAidInboxEntry casts, and
		/// additionally accepts field 101 as FriendFacebookUserId.
		/// </summary>
		private static global::TorneVik.Dice.Common.AidInboxEntry Read(global::TorneVik.Dice.Common.AidInboxEntry obj, ProtoBuf.ProtoReader reader) {
			global::TorneVik.Dice.Common.FacebookRequestType callType = default(global::TorneVik.Dice.Common.FacebookRequestType);
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
			case 1:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string requestId;
				requestId = reader.ReadString();
				if(requestId != null) { ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FacebookRequestId = requestId; }
				break;
			case 2:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				int rawType;
				rawType = reader.ReadInt32();
				// Same decoding as the base reader: 1 and 2 map to Gift and Invite, and any other
				// number raises an exception before Type is set.
				switch (rawType) {
				case 1: callType = global::TorneVik.Dice.Common.FacebookRequestType.Gift; break;
				case 2: callType = global::TorneVik.Dice.Common.FacebookRequestType.Invite; break;
				default:
					reader.ThrowEnumException(typeof(global::TorneVik.Dice.Common.FacebookRequestType), rawType);
					break;
				}
				((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Type = callType;
				break;
			case 3:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string friendName;
				friendName = reader.ReadString();
				if(friendName != null) { ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FriendName = friendName; }
				break;
			case 4:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string friendImage;
				friendImage = reader.ReadString();
				if(friendImage != null) { ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FriendImage = friendImage; }
				break;
			case 5:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				// As in the base reader, the current credit is merged by the nested Read and
				// stored only when non-null.
				global::TorneVik.Common.CommodityCredit oldCredit = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).CommodityCredit;
				ProtoBuf.SubItemToken creditToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.CommodityCredit readCredit = Read(oldCredit, reader);
				ProtoBuf.ProtoReader.EndSubItem(creditToken, reader);
				global::TorneVik.Common.CommodityCredit credit = readCredit;
				if(credit != null) { ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).CommodityCredit = credit; }
				break;
			case 6:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				global::TorneVik.Common.EquippedVanityItems oldVanityItems = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).EquippedVanityItems;
				ProtoBuf.SubItemToken vanityToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.EquippedVanityItems readVanityItems = Read(oldVanityItems, reader);
				ProtoBuf.ProtoReader.EndSubItem(vanityToken, reader);
				global::TorneVik.Common.EquippedVanityItems vanityItems = readVanityItems;
				if(vanityItems != null) { ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).EquippedVanityItems = vanityItems; }
				break;
			case 7:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				global::TorneVik.Common.Presence.PresenceDto oldPresence = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Presence;
				ProtoBuf.SubItemToken presenceToken = ProtoBuf.ProtoReader.StartSubItem(reader);
				global::TorneVik.Common.Presence.PresenceDto readPresence = Read(oldPresence, reader);
				ProtoBuf.ProtoReader.EndSubItem(presenceToken, reader);
				global::TorneVik.Common.Presence.PresenceDto presence = readPresence;
				if(presence != null) { ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Presence = presence; }
				break;
			// Only this reader maps field 101. The base reader would skip the same bytes as an
			// unknown field.
			case 101:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				string friendUserId;
				friendUserId = reader.ReadString();
				if(friendUserId != null) { obj.FriendFacebookUserId = friendUserId; }
				break;
			default:
				if(obj == null) {
					global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					obj = created;
				}
				reader.SkipField();
				break;
			}
			// An empty message still yields a new AidInboxEntry rather than null.
			if(obj == null) {
				global::TorneVik.Dice.Common.AidInboxEntry created = new global::TorneVik.Dice.Common.AidInboxEntry();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				obj = created;
			}
			return (global::TorneVik.Dice.Common.AidInboxEntry)obj;
		}
		/// <summary>
		/// Writes an InvitableAidInboxEntry: the shared fields 1 to 7 through base-type casts, then
		/// FriendFacebookInviteToken as field 101.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.InvitableAidInboxEntry obj, ProtoBuf.ProtoWriter writer) {
			if((object)obj.GetType() != typeof(global::TorneVik.Dice.Common.InvitableAidInboxEntry))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.InvitableAidInboxEntry), obj.GetType());
			string requestId = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FacebookRequestId;
			if(requestId != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(requestId, writer);
			}
			global::TorneVik.Dice.Common.FacebookRequestType type = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Type;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			// Same explicit enum mapping as the other entry writers. An unmapped value throws
			// after the field 2 header has been written.
			switch (type) {
			case global::TorneVik.Dice.Common.FacebookRequestType.Gift:
				ProtoBuf.ProtoWriter.WriteInt32((int) 1, writer);
				break;
			case global::TorneVik.Dice.Common.FacebookRequestType.Invite:
				ProtoBuf.ProtoWriter.WriteInt32((int) 2, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, type);
				break;
			}
			string friendName = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FriendName;
			if(friendName != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendName, writer);
			}
			string friendImage = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).FriendImage;
			if(friendImage != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(friendImage, writer);
			}
			global::TorneVik.Common.CommodityCredit credit = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).CommodityCredit;
			ProtoBuf.SubItemToken token;
			if(credit != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(credit, writer);
				Write(credit, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.EquippedVanityItems vanityItems = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).EquippedVanityItems;
			if(vanityItems != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(vanityItems, writer);
				Write(vanityItems, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.Presence.PresenceDto presence = ((global::TorneVik.Dice.Common.BaseAidInboxEntry) obj).Presence;
			if(presence != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
				token = ProtoBuf.ProtoWriter.StartSubItem(presence, writer);
				Write(presence, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// A null invite token omits field 101. Otherwise the string is written as a
			// length-delimited field, like the other string fields.
			string inviteToken = obj.FriendFacebookInviteToken;
			if(inviteToken != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(inviteToken, writer);
			}
		}
	}
}
