/*
 * Converts several dice-game messages to and from protocol buffer fields by driving protobuf-net's
 * ProtoWriter and ProtoReader directly. Each Write first rejects any runtime type other than the
 * exact declared one. It then emits fields in ascending number order and brackets each nested
 * message with StartSubItem/EndSubItem, so the nested bytes are length-delimited. Each Read loops
 * over field headers until none remain, creates its target only when first needed, registers it
 * with NoteObject, and skips field numbers it does not know. The four Response wrappers share one
 * layout: error at 1, success flag at 2, trace at 3 and payload at 101.
 */
namespace Dice.Client {
	public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Writes the rivals response wrapper. Error and Data are nested messages handled by the
		/// Write overloads for their own types, and Trace is a plain string.
		/// </summary>
		static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse> obj, global::ProtoBuf.ProtoWriter dest) {
			// The field list below is fixed for this exact type, so a subclass carrying extra
			// members would lose them silently; throwing makes that mismatch visible instead.
			if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>), obj.GetType());
			// A null Error writes no bytes at all, so the reader leaves whatever Error the target
			// already had, which is null for a freshly created object.
			if(obj.Error != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Error, dest);
				Write(obj.Error, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
			}
			// IsSuccess has no null check and is written even when false, so a false flag still
			// travels explicitly as field 2.
			bool val;
			val = obj.IsSuccess;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
			if(obj.Trace != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj.Trace, dest);
			}
			// The payload uses field 101 rather than 4, which leaves a gap in the numbering; a
			// reader must look for 101 or it will skip the payload as an unknown field.
			if(obj.Data != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Data, dest);
				Write(obj.Data, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
			}
		}
		/// <summary>
		/// Reads into obj when the caller passes an existing instance and merges the incoming
		/// fields into it; with null, a new instance is created on the first field. The instance
		/// used is the one returned.
		/// </summary>
		static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse> obj, global::ProtoBuf.ProtoReader source) {
			int num;
			// ReadFieldHeader returns 0 when the current message or sub-item has no bytes left,
			// which ends the loop at the sub-item boundary that the caller opened.
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					// Creating the object and calling NoteObject before any nested read lets the
					// reader associate the instance with its position in the stream before
					// children are processed.
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Passing the current obj.Error lets the nested read merge into an existing
					// error object rather than replace it; the result is only assigned back when
					// it is non-null.
					var val_Error = Read(obj.Error, source);
					global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
					if(val_Error != null) obj.Error = val_Error;
					break;
				}
				case 2: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					bool val;
					val = source.ReadBoolean();
					obj.IsSuccess = val;
					break;
				}
				case 3: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					// When Trace appears several times, each occurrence overwrites the previous
					// one, so the last value on the wire wins.
					var val = source.ReadString();
					if(val != null) obj.Trace = val;
					break;
				}
				case 101: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
					var val_Data = Read(obj.Data, source);
					global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
					if(val_Data != null) obj.Data = val_Data;
					break;
				}
				// Unknown field numbers are skipped rather than rejected, so a sender that adds
				// fields can still talk to this reader.
				default: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			// An empty message still returns a usable instance: a zero-length sub-item yields a
			// new Response with IsSuccess false and Error, Trace and Data null.
			if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Rivalry.RivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Writes each rival as its own field 1 entry, with no list wrapper; an empty list and a
		/// null list therefore produce identical bytes, both zero entries.
		/// </summary>
		static void Write(global::TorneVik.Dice.Common.GetRivalsResponse obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Dice.Common.GetRivalsResponse))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GetRivalsResponse), obj.GetType());
			if(obj.Rivals != null) {
				global::System.Collections.Generic.List<global::TorneVik.Common.UserInfo> list = obj.Rivals;
				foreach(global::TorneVik.Common.UserInfo val in list) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
					Write(val, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
				}
			}
		}
		/// <summary>
		/// Reads the rivals list. Repeated field 1 entries are appended to any list that obj
		/// already holds, rather than replacing it.
		/// </summary>
		static global::TorneVik.Dice.Common.GetRivalsResponse Read(global::TorneVik.Dice.Common.GetRivalsResponse obj, global::ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.GetRivalsResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					// The original list reference is kept so that, after appending, the code can
					// tell whether a new list was created and needs to be assigned.
					global::System.Collections.Generic.List<global::TorneVik.Common.UserInfo> list = obj.Rivals;
					var val_Rivals = list;
					if(list == null) list = new global::System.Collections.Generic.List<global::TorneVik.Common.UserInfo>();
					// Records the field number so the loop below keeps reading elements only while
					// the following headers carry the same number.
					int field = source.FieldNumber;
					do {
						var list_add = list;
						global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Each element starts from null, so every rival is a fresh UserInfo built
						// from its own sub-item and nothing is merged between elements.
						var val = Read((global::TorneVik.Common.UserInfo)null, source);
						global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
						list_add.Add(val);
					} while(source.TryReadFieldHeader(field));
					// The property is only assigned when the list was newly created. For example,
					// with Rivals null and three entries on the wire, a new list of three is
					// assigned. With Rivals already holding two entries, that same list grows to
					// five and the property is left untouched.
					val_Rivals = ((object)val_Rivals == (object)list) ? null : list;
					if(val_Rivals != null) obj.Rivals = val_Rivals;
					break;
				}
				default: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.GetRivalsResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			if(obj == null) { obj = new global::TorneVik.Dice.Common.GetRivalsResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Uses the same wrapper layout as the rivals response, but its payload at field 101 is a
		/// GetRivalsResponse, which the overload above writes.
		/// </summary>
		static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse> obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>), obj.GetType());
			if(obj.Error != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Error, dest);
				Write(obj.Error, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
			}
			bool val;
			val = obj.IsSuccess;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
			if(obj.Trace != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj.Trace, dest);
			}
			// A null Data omits field 101 entirely; a Data with a null or empty Rivals list still
			// writes the 101 header and an empty sub-item.
			if(obj.Data != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Data, dest);
				Write(obj.Data, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
			}
		}
		/// <summary>
		/// This mirror of the wrapper read recovers a GetRivalsResponse payload. It relies on the
		/// list-reading overload above for field 101.
		/// </summary>
		static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse> obj, global::ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
					var val_Error = Read(obj.Error, source);
					global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
					if(val_Error != null) obj.Error = val_Error;
					break;
				}
				case 2: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					bool val;
					val = source.ReadBoolean();
					obj.IsSuccess = val;
					break;
				}
				case 3: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					var val = source.ReadString();
					if(val != null) obj.Trace = val;
					break;
				}
				case 101: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// When the payload arrives more than once, the second read merges into the
					// first, so rivals from both occurrences end up appended to the same list.
					var val_Data = Read(obj.Data, source);
					global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
					if(val_Data != null) obj.Data = val_Data;
					break;
				}
				default: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GetRivalsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Writes the turn state. GameId is optional and PlayerId is always present.
		/// </summary>
		static void Write(global::TorneVik.Dice.Common.TurnState obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Dice.Common.TurnState))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.TurnState), obj.GetType());
			if(obj.GameId != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj.GameId, dest);
			}
			// PlayerId is written as a plain varint Int32, not zigzag, so under the protobuf
			// encoding a negative id takes ten bytes on the wire, whereas small positive ids take
			// one.
			int val;
			val = obj.PlayerId;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
		}
		/// <summary>
		/// Reads the turn state. A missing field 2 leaves PlayerId at the value obj already had, or
		/// at 0 for a new instance.
		/// </summary>
		static global::TorneVik.Dice.Common.TurnState Read(global::TorneVik.Dice.Common.TurnState obj, global::ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.TurnState(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					var val = source.ReadString();
					if(val != null) obj.GameId = val;
					break;
				}
				case 2: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.TurnState(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					int val;
					val = source.ReadInt32();
					obj.PlayerId = val;
					break;
				}
				default: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.TurnState(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			if(obj == null) { obj = new global::TorneVik.Dice.Common.TurnState(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Writes the scratcher count. It is always emitted as field 1, so a count of 0 still
		/// appears on the wire.
		/// </summary>
		static void Write(global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse), obj.GetType());
			int val = obj.Count;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
		}
		/// <summary>
		/// Reads the count. A message without field 1 yields a new instance whose Count keeps its
		/// default value.
		/// </summary>
		static global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse Read(global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse obj, global::ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					int val;
					val = source.ReadInt32();
					obj.Count = val;
					break;
				}
				default: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			if(obj == null) { obj = new global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Wraps the scratcher count in the same error, success, trace and payload-at-101 layout
		/// used by the other Response types in this class.
		/// </summary>
		static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse> obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>), obj.GetType());
			if(obj.Error != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Error, dest);
				Write(obj.Error, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
			}
			bool val;
			val = obj.IsSuccess;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
			if(obj.Trace != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj.Trace, dest);
			}
			// The payload is omitted only when Data is null; a Data with Count 0 is still written
			// as a sub-item containing field 1 with value 0.
			if(obj.Data != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Data, dest);
				Write(obj.Data, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
			}
		}
		/// <summary>
		/// Reads the scratcher-count wrapper and delegates field 101 to the count reader, which
		/// merges into any existing Data.
		/// </summary>
		static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse> obj, global::ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
					var val_Error = Read(obj.Error, source);
					global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
					if(val_Error != null) obj.Error = val_Error;
					break;
				}
				case 2: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					bool val;
					val = source.ReadBoolean();
					obj.IsSuccess = val;
					break;
				}
				case 3: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					var val = source.ReadString();
					if(val != null) obj.Trace = val;
					break;
				}
				case 101: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
					var val_Data = Read(obj.Data, source);
					global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
					if(val_Data != null) obj.Data = val_Data;
					break;
				}
				default: {
					if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			if(obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.ScratchersV2.LegacyScratcherCountResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Writes each id as a separate field 1 string in list order, so the order of the ids is
		/// preserved on the wire.
		/// </summary>
		static void Write(global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest), obj.GetType());
			if(obj.Ids != null) {
				global::System.Collections.Generic.List<string> list = obj.Ids;
				foreach(string val in list) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.ProtoWriter.WriteString(val, dest);
				}
			}
		}
		/// <summary>
		/// Reads the ids and appends them to obj.Ids when that list already exists. As with the
		/// rivals list, a new list is assigned only when one had to be created.
		/// </summary>
		static global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest Read(global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest obj, global::ProtoBuf.ProtoReader source) {
			int num;
			while((num = source.ReadFieldHeader()) > 0) switch(num) {
				case 1: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					global::System.Collections.Generic.List<string> list = obj.Ids;
					var val_Ids = list;
					if(list == null) list = new global::System.Collections.Generic.List<string>();
					int field = source.FieldNumber;
					// Strings are added in the order they appear, so ids keep their sequence.
					// Repeated ids are kept as separate entries, since nothing here removes
					// duplicates.
					do {
						list.Add(source.ReadString());
					} while(source.TryReadFieldHeader(field));
					// When the existing list was reused, the comparison yields null and the
					// assignment below is skipped, because the appended items are already visible
					// through obj.Ids.
					val_Ids = ((object)val_Ids == (object)list) ? null : list;
					if(val_Ids != null) obj.Ids = val_Ids;
					break;
				}
				default: {
					if(obj == null) { obj = new global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
					source.SkipField();
					break;
				}
			}
			if(obj == null) { obj = new global::TorneVik.Dice.Common.ScratchersV2.RedeemScratchersRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
			return obj;
		}
		/// <summary>
		/// Writes a scratcher record. Id and PrizeBoxTypeId are optional strings, while Date,
		/// Claimed and RewardLevel are value types and are always written.
		/// </summary>
		static void Write(global::TorneVik.Dice.Common.ScratchersV2.ScratcherDto obj, global::ProtoBuf.ProtoWriter dest) {
			if(obj.GetType() != typeof(global::TorneVik.Dice.Common.ScratchersV2.ScratcherDto))
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.ScratchersV2.ScratcherDto), obj.GetType());
			if(obj.Id != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj.Id, dest);
			}
			if(obj.PrizeBoxTypeId != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj.PrizeBoxTypeId, dest);
			}
			// DateTime is a value type, so there is no null check, and even default(DateTime) is
			// written. Field 3 uses the length-delimited wire type, so BclHelpers.WriteDateTime
			// encodes it in protobuf-net's nested form rather than as a bare number.
			global::System.DateTime val_Date;
			val_Date = obj.Date;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteDateTime(val_Date, dest);
			// Claimed is always written, including false, so a reader can see it directly on the
			// wire and does not have to infer it from absence.
			bool val_Claimed = obj.Claimed;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(val_Claimed, dest);
			// Each content entry becomes its own field 5 sub-item, written by the overload for its
			// type; a null or empty Contents writes nothing.
			if(obj.Contents != null) {
				global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto> list = obj.Contents;
				foreach(global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto val in list) {
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
					Write(val, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
				}
			}
			// RewardLevel goes to field 101 after field 5. The numbering jump is deliberate in the
			// layout, and a reader must map 101 to RewardLevel for this type.
			int val_RewardLevel = obj.RewardLevel;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(val_RewardLevel, dest);
		}
	}
}
