/*
 * Converts PvE game responses, their success-or-error envelopes, game status codes and opponent
 * snapshots to and from protocol buffer bytes with protobuf-net's ProtoWriter and ProtoReader.
 * Each writer first requires the exact runtime type, then writes fields in ascending number order.
 * Nested objects are wrapped in StartSubItem and EndSubItem so they become length-prefixed
 * sub-messages. Each reader loops over field headers until the current message ends, creates its
 * object on the first field and registers it with NoteObject, merges into existing nested objects
 * and skips unknown numbers. Overloads are picked by static parameter type, so envelope writers
 * call payload writers, which call the game, error and achievement writers; the readers follow the
 * same chain.
 */
namespace Dice.Client
{
	using global::System;
	using global::System.Collections;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::ProtoBuf;
	using global::ProtoBuf.Meta;
	using global::System.Collections.Generic;
	
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Writes the game as field 1 and the global bonus roll count as field 2. Both are read
		/// through a cast to PvEGameStateModel, so the bytes have exactly the layout the
		/// PvEGameStateModel writer produces, and either reader accepts them.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.PvEGameResponse obj, ProtoWriter writer)
		{
			// If the runtime type is anything other than exactly PvEGameResponse, this throws
			// before a single field reaches the writer.
			if (((object)obj).GetType() != typeof(global::TorneVik.Dice.Common.PvEGameResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvEGameResponse), ((object)obj).GetType());
			global::TorneVik.Dice.Common.PvEGameModel __fld_Game = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game;
			// A null Game writes no field 1 at all, and the reader then leaves Game at whatever
			// the constructor set.
			if(__fld_Game != default(global::TorneVik.Dice.Common.PvEGameModel))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// The token from StartSubItem must go back to EndSubItem after the nested write.
				// The pair produces the length prefix that the String wire type needs, so every
				// start must be matched by its end in this order.
				SubItemToken __tok_Game = ProtoWriter.StartSubItem(__fld_Game, writer);
				Write(__fld_Game, writer);
				ProtoWriter.EndSubItem(__tok_Game, writer);
			}
			// The count is written even when it is zero. Example: a count of 3 goes out as the
			// bytes 0x10 0x03, which are the varint header for field 2 followed by the value. A
			// negative count takes ten bytes, as int32 varints do.
			int __fld_GlobalBonusRollCount = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).GlobalBonusRollCount;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_GlobalBonusRollCount, writer);
		}
		/// <summary>
		/// Merges the fields of the current message into obj, which may be null, and returns the
		/// filled instance. The loop ends when ReadFieldHeader returns 0 at the end of the
		/// enclosing sub-message or stream, so the caller's StartSubItem decides how much is read.
		/// </summary>
		private static global::TorneVik.Dice.Common.PvEGameResponse Read(global::TorneVik.Dice.Common.PvEGameResponse obj, ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
				case 1:
					// Every case repeats this lazy creation because any field, known or unknown,
					// may be the first to arrive.
					if(obj == default(global::TorneVik.Dice.Common.PvEGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameResponse(), reader);
					{
						// The current Game is passed to the game reader, so a second field 1
						// merges into the same object. A null result leaves Game as it was.
						global::TorneVik.Dice.Common.PvEGameModel newObj = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game = newObj;
					}
					break;
				case 2:
					if(obj == default(global::TorneVik.Dice.Common.PvEGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameResponse(), reader);
					{
						// A later field 2 overwrites an earlier one, so the last value on the wire
						// wins.
						int val = reader.ReadInt32();
						((global::TorneVik.Dice.Common.PvEGameStateModel)obj).GlobalBonusRollCount = val;
					}
					break;
				default:
					if(obj == default(global::TorneVik.Dice.Common.PvEGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameResponse(), reader);
					// An unknown field number is skipped whole, whatever its wire type, and
					// reading continues with the next header.
					reader.SkipField();
					break;
			}
			// This is reached when the message had no fields, for example a zero-length
			// sub-message, so the method never returns null.
			if(obj == default(global::TorneVik.Dice.Common.PvEGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameResponse(), reader);
			return obj;
		}
		/// <summary>
		/// Writes the response envelope: Error as field 1, IsSuccess as field 2 and Trace as field
		/// 3, all read through a cast to the non-generic Response, then the PvEGameResponse payload
		/// as field 101. Field 101 needs the two-byte header 0xAA 0x06, because only field numbers
		/// 1 to 15 fit in one header byte.
		/// </summary>
		private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse> obj, ProtoWriter writer)
		{
			if (((object)obj).GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>), ((object)obj).GetType());
			global::TorneVik.Common.Error __fld_Error = ((global::TorneVik.Common.Response)obj).Error;
			if(__fld_Error != default(global::TorneVik.Common.Error))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken __tok_Error = ProtoWriter.StartSubItem(__fld_Error, writer);
				Write(__fld_Error, writer);
				ProtoWriter.EndSubItem(__tok_Error, writer);
			}
			// IsSuccess is always written, so a failed response still carries an explicit false,
			// as the bytes 0x10 0x00.
			bool __fld_IsSuccess = ((global::TorneVik.Common.Response)obj).IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(__fld_IsSuccess, writer);
			string __fld_Trace = ((global::TorneVik.Common.Response)obj).Trace;
			// An empty string is not null, so it is still written as a zero-length field 3 and
			// reads back as empty rather than staying at its default.
			if(__fld_Trace != default(string))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(__fld_Trace, writer);
			}
			global::TorneVik.Dice.Common.PvEGameResponse __fld_Data = obj.Data;
			// The payload is nested through the PvEGameResponse writer above, which in turn nests
			// the game under its own field 1, so the game sits two sub-message levels below the
			// envelope.
			if(__fld_Data != default(global::TorneVik.Dice.Common.PvEGameResponse))
			{
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken __tok_Data = ProtoWriter.StartSubItem(__fld_Data, writer);
				Write(__fld_Data, writer);
				ProtoWriter.EndSubItem(__tok_Data, writer);
			}
		}
		/// <summary>
		/// Mirrors the envelope writer: fields 1 to 3 fill the base Response through casts, and
		/// field 101 fills Data. Fields may arrive in any order, and a field seen twice is merged
		/// or overwritten as its case decides.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse> obj, ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
				case 1:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>(), reader);
					{
						// The existing Error is handed to the Error reader, so repeated field 1
						// entries merge into one object instead of replacing it.
						global::TorneVik.Common.Error newObj = ((global::TorneVik.Common.Response)obj).Error;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)((global::TorneVik.Common.Response)obj).Error = newObj;
					}
					break;
				case 2:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>(), reader);
					{
						bool val = reader.ReadBoolean();
						((global::TorneVik.Common.Response)obj).IsSuccess = val;
					}
					break;
				case 3:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>(), reader);
					{
						string val = reader.ReadString();
						if(val != null)((global::TorneVik.Common.Response)obj).Trace = val;
					}
					break;
				case 101:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>(), reader);
					{
						// Data is merged through the PvEGameResponse reader. If Data is still
						// null, that reader creates a new payload.
						global::TorneVik.Dice.Common.PvEGameResponse newObj = obj.Data;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)obj.Data = newObj;
					}
					break;
				default:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>(), reader);
					reader.SkipField();
					break;
			}
			// An envelope with no fields still yields an instance, with every member at its
			// constructor value.
			if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEGameResponse>(), reader);
			return obj;
		}
		/// <summary>
		/// Uses the same field numbers, wire types and order as the PvEGameResponse writer, so
		/// messages from either writer have identical layout.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.PvEGameStateModel obj, ProtoWriter writer)
		{
			// Only an object whose runtime type is exactly PvEGameStateModel passes. Anything else
			// throws before a byte is written.
			if (((object)obj).GetType() != typeof(global::TorneVik.Dice.Common.PvEGameStateModel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvEGameStateModel), ((object)obj).GetType());
			global::TorneVik.Dice.Common.PvEGameModel __fld_Game = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game;
			if(__fld_Game != default(global::TorneVik.Dice.Common.PvEGameModel))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken __tok_Game = ProtoWriter.StartSubItem(__fld_Game, writer);
				Write(__fld_Game, writer);
				ProtoWriter.EndSubItem(__tok_Game, writer);
			}
			int __fld_GlobalBonusRollCount = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).GlobalBonusRollCount;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_GlobalBonusRollCount, writer);
		}
		/// <summary>
		/// Reads fields 1 and 2 exactly as the PvEGameResponse reader does. The only difference is
		/// the type it creates when obj is null.
		/// </summary>
		private static global::TorneVik.Dice.Common.PvEGameStateModel Read(global::TorneVik.Dice.Common.PvEGameStateModel obj, ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
				case 1:
					if(obj == default(global::TorneVik.Dice.Common.PvEGameStateModel)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameStateModel(), reader);
					{
						global::TorneVik.Dice.Common.PvEGameModel newObj = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game = newObj;
					}
					break;
				case 2:
					if(obj == default(global::TorneVik.Dice.Common.PvEGameStateModel)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameStateModel(), reader);
					{
						int val = reader.ReadInt32();
						((global::TorneVik.Dice.Common.PvEGameStateModel)obj).GlobalBonusRollCount = val;
					}
					break;
				default:
					if(obj == default(global::TorneVik.Dice.Common.PvEGameStateModel)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameStateModel(), reader);
					reader.SkipField();
					break;
			}
			if(obj == default(global::TorneVik.Dice.Common.PvEGameStateModel)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEGameStateModel(), reader);
			return obj;
		}
		/// <summary>
		/// Writes a status as field 1 followed by a fixed code. The nine listed members map to 0
		/// through 8 in the order shown; for example, Tie maps to 7 and TowerExpired to 8. The
		/// reader below turns the same codes back into members, so the two switches must change
		/// together.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.PvEGameStatus obj, ProtoWriter writer)
		{
			// The header is written before the value is checked, so an unlisted value throws after
			// the header of field 1 is already in the stream.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			switch(obj)
			{
				case global::TorneVik.Dice.Common.PvEGameStatus.Unknown:
					ProtoWriter.WriteInt32(0, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.Available:
					ProtoWriter.WriteInt32(1, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.InProgress:
					ProtoWriter.WriteInt32(2, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.PlayerWon:
					ProtoWriter.WriteInt32(3, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.PlayerLost:
					ProtoWriter.WriteInt32(4, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.Win:
					ProtoWriter.WriteInt32(5, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.Loss:
					ProtoWriter.WriteInt32(6, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.Tie:
					ProtoWriter.WriteInt32(7, writer);
					break;
				case global::TorneVik.Dice.Common.PvEGameStatus.TowerExpired:
					ProtoWriter.WriteInt32(8, writer);
					break;
				default:
					ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}
		/// <summary>
		/// Reads one varint at the current position, so the caller must already have consumed the
		/// field header. Example: 3 gives PlayerWon and 8 gives TowerExpired, while 9 or any other
		/// unlisted code goes to ThrowEnumException.
		/// </summary>
		private static global::TorneVik.Dice.Common.PvEGameStatus Read(global::TorneVik.Dice.Common.PvEGameStatus obj, ProtoReader reader) {
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0: return global::TorneVik.Dice.Common.PvEGameStatus.Unknown;
				case 1: return global::TorneVik.Dice.Common.PvEGameStatus.Available;
				case 2: return global::TorneVik.Dice.Common.PvEGameStatus.InProgress;
				case 3: return global::TorneVik.Dice.Common.PvEGameStatus.PlayerWon;
				case 4: return global::TorneVik.Dice.Common.PvEGameStatus.PlayerLost;
				case 5: return global::TorneVik.Dice.Common.PvEGameStatus.Win;
				case 6: return global::TorneVik.Dice.Common.PvEGameStatus.Loss;
				case 7: return global::TorneVik.Dice.Common.PvEGameStatus.Tie;
				case 8: return global::TorneVik.Dice.Common.PvEGameStatus.TowerExpired;
				default: reader.ThrowEnumException(typeof(global::TorneVik.Dice.Common.PvEGameStatus), value); break;
			}
			return default(global::TorneVik.Dice.Common.PvEGameStatus);
		}
		/// <summary>
		/// Writes the two state fields exactly as the other game writers do, then each completed
		/// achievement as its own field 401 sub-message. The header for field 401 takes two bytes,
		/// 0x8A 0x19, because the number is above 15.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.PvEMutateGameResponse obj, ProtoWriter writer)
		{
			if (((object)obj).GetType() != typeof(global::TorneVik.Dice.Common.PvEMutateGameResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvEMutateGameResponse), ((object)obj).GetType());
			global::TorneVik.Dice.Common.PvEGameModel __fld_Game = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game;
			if(__fld_Game != default(global::TorneVik.Dice.Common.PvEGameModel))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken __tok_Game = ProtoWriter.StartSubItem(__fld_Game, writer);
				Write(__fld_Game, writer);
				ProtoWriter.EndSubItem(__tok_Game, writer);
			}
			int __fld_GlobalBonusRollCount = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).GlobalBonusRollCount;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_GlobalBonusRollCount, writer);
			// A null array and an empty array both write nothing for field 401, so the reader
			// cannot tell them apart.
			global::TorneVik.Common.AchievementWithProgress[] __fld_CompletedAchievements = obj.CompletedAchievements;
			if(__fld_CompletedAchievements != default(global::TorneVik.Common.AchievementWithProgress[]))
			foreach(global::TorneVik.Common.AchievementWithProgress subObj in __fld_CompletedAchievements)
			{
				// Null elements are skipped rather than written. Example: the array [a, null, b]
				// produces two field 401 sub-messages and reads back as the two-element array [a,
				// b].
				if(subObj == default(global::TorneVik.Common.AchievementWithProgress)) continue;
				ProtoWriter.WriteFieldHeader(401, WireType.String, writer);
				SubItemToken __tok_CompletedAchievements = ProtoWriter.StartSubItem(subObj, writer);
				Write(subObj, writer);
				ProtoWriter.EndSubItem(__tok_CompletedAchievements, writer);
			}
		}
		/// <summary>
		/// Reads fields 1 and 2 into the state members and collects field 401 into
		/// CompletedAchievements, growing that array rather than replacing it.
		/// </summary>
		private static global::TorneVik.Dice.Common.PvEMutateGameResponse Read(global::TorneVik.Dice.Common.PvEMutateGameResponse obj, ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
				case 1:
					if(obj == default(global::TorneVik.Dice.Common.PvEMutateGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEMutateGameResponse(), reader);
					{
						global::TorneVik.Dice.Common.PvEGameModel newObj = ((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)((global::TorneVik.Dice.Common.PvEGameStateModel)obj).Game = newObj;
					}
					break;
				case 2:
					if(obj == default(global::TorneVik.Dice.Common.PvEMutateGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEMutateGameResponse(), reader);
					{
						int val = reader.ReadInt32();
						((global::TorneVik.Dice.Common.PvEGameStateModel)obj).GlobalBonusRollCount = val;
					}
					break;
				case 401:
					if(obj == default(global::TorneVik.Dice.Common.PvEMutateGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEMutateGameResponse(), reader);
					{
						// Arrays cannot grow, so each run of field 401 entries is collected in a
						// list and then copied into a new array after any elements already
						// present.
						global::TorneVik.Common.AchievementWithProgress[] oldArr = obj.CompletedAchievements, newArr;
						List<global::TorneVik.Common.AchievementWithProgress> list = new List<global::TorneVik.Common.AchievementWithProgress>();
						// field_ remembers 401, so TryReadFieldHeader consumes only further 401
						// headers. Any other header ends the run and returns control to the outer
						// switch. A 401 that arrives later starts a new run, which appends to the
						// array built so far.
						int field_ = reader.FieldNumber;
						do {
							SubItemToken token_ = ProtoReader.StartSubItem(reader);
							// Passing null makes each achievement a new object instead of merging
							// it into an earlier one.
							list.Add(Read((global::TorneVik.Common.AchievementWithProgress)null, reader));
							ProtoReader.EndSubItem(token_, reader);
						} while (reader.TryReadFieldHeader(field_));
						// Example: with 2 achievements already present and a run of 3 arriving,
						// newArr has length 5. The old entries land at indexes 0 and 1 and the new
						// ones at 2 to 4. With no existing array, oldLen is 0 and only the list is
						// copied.
						int oldLen = oldArr?.Length ?? 0;
						newArr = new global::TorneVik.Common.AchievementWithProgress[oldLen + list.Count];
						if (oldLen != 0) oldArr.CopyTo(newArr, 0);
						list.CopyTo(newArr, oldLen);
						if(newArr != null)obj.CompletedAchievements = newArr;
					}
					break;
				default:
					if(obj == default(global::TorneVik.Dice.Common.PvEMutateGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEMutateGameResponse(), reader);
					reader.SkipField();
					break;
			}
			if(obj == default(global::TorneVik.Dice.Common.PvEMutateGameResponse)) ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PvEMutateGameResponse(), reader);
			return obj;
		}
		/// <summary>
		/// Uses the same envelope layout as the PvEGameResponse envelope: fields 1 to 3 come from
		/// the base Response, and the payload goes under field 101, here written by the
		/// PvEMutateGameResponse writer.
		/// </summary>
		private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse> obj, ProtoWriter writer)
		{
			if (((object)obj).GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>), ((object)obj).GetType());
			global::TorneVik.Common.Error __fld_Error = ((global::TorneVik.Common.Response)obj).Error;
			if(__fld_Error != default(global::TorneVik.Common.Error))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken __tok_Error = ProtoWriter.StartSubItem(__fld_Error, writer);
				Write(__fld_Error, writer);
				ProtoWriter.EndSubItem(__tok_Error, writer);
			}
			bool __fld_IsSuccess = ((global::TorneVik.Common.Response)obj).IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(__fld_IsSuccess, writer);
			string __fld_Trace = ((global::TorneVik.Common.Response)obj).Trace;
			if(__fld_Trace != default(string))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(__fld_Trace, writer);
			}
			// The payload carries its achievements too, so they end up nested two sub-message
			// levels below the envelope.
			global::TorneVik.Dice.Common.PvEMutateGameResponse __fld_Data = obj.Data;
			if(__fld_Data != default(global::TorneVik.Dice.Common.PvEMutateGameResponse))
			{
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken __tok_Data = ProtoWriter.StartSubItem(__fld_Data, writer);
				Write(__fld_Data, writer);
				ProtoWriter.EndSubItem(__tok_Data, writer);
			}
		}
		/// <summary>
		/// Mirrors the writer. A field 101 payload is read by the PvEMutateGameResponse reader, so
		/// achievements arriving in it are appended to any already in Data.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse> obj, ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
				case 1:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>(), reader);
					{
						global::TorneVik.Common.Error newObj = ((global::TorneVik.Common.Response)obj).Error;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)((global::TorneVik.Common.Response)obj).Error = newObj;
					}
					break;
				case 2:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>(), reader);
					{
						bool val = reader.ReadBoolean();
						((global::TorneVik.Common.Response)obj).IsSuccess = val;
					}
					break;
				case 3:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>(), reader);
					{
						string val = reader.ReadString();
						if(val != null)((global::TorneVik.Common.Response)obj).Trace = val;
					}
					break;
				case 101:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>(), reader);
					{
						global::TorneVik.Dice.Common.PvEMutateGameResponse newObj = obj.Data;
						SubItemToken token_ = ProtoReader.StartSubItem(reader);
						newObj = Read(newObj, reader);
						ProtoReader.EndSubItem(token_, reader);
						if(newObj != null)obj.Data = newObj;
					}
					break;
				default:
					if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>(), reader);
					reader.SkipField();
					break;
			}
			if(obj == default(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>)) ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvEMutateGameResponse>(), reader);
			return obj;
		}
		/// <summary>
		/// Writes an opponent snapshot as fields 1 to 11. The four integers, UserId,
		/// ProjectedScore, Score and StateVersion, are written even when zero. The three strings
		/// and the four nested models are left out when null.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.PvEOpponentModel obj, ProtoWriter writer)
		{
			if (((object)obj).GetType() != typeof(global::TorneVik.Dice.Common.PvEOpponentModel)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvEOpponentModel), ((object)obj).GetType());
			// Example: UserId 42 is written as 0x08 0x2A, which is the varint header for field 1
			// followed by the value.
			int __fld_UserId = obj.UserId;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_UserId, writer);
			string __fld_Name = obj.Name;
			if(__fld_Name != default(string))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(__fld_Name, writer);
			}
			string __fld_DisplayName = obj.DisplayName;
			if(__fld_DisplayName != default(string))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(__fld_DisplayName, writer);
			}
			int __fld_ProjectedScore = obj.ProjectedScore;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_ProjectedScore, writer);
			// Each nested model goes through its own writer inside a StartSubItem and EndSubItem
			// pair, so each becomes a separate length-prefixed sub-message.
			global::TorneVik.Dice.Common.EquippedVanityItemsModel __fld_EquippedVanityItems = obj.EquippedVanityItems;
			if(__fld_EquippedVanityItems != default(global::TorneVik.Dice.Common.EquippedVanityItemsModel))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				SubItemToken __tok_EquippedVanityItems = ProtoWriter.StartSubItem(__fld_EquippedVanityItems, writer);
				Write(__fld_EquippedVanityItems, writer);
				ProtoWriter.EndSubItem(__tok_EquippedVanityItems, writer);
			}
			int __fld_Score = obj.Score;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_Score, writer);
			global::TorneVik.Dice.Common.ClientGameStateModel __fld_State = obj.State;
			if(__fld_State != default(global::TorneVik.Dice.Common.ClientGameStateModel))
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
				SubItemToken __tok_State = ProtoWriter.StartSubItem(__fld_State, writer);
				Write(__fld_State, writer);
				ProtoWriter.EndSubItem(__tok_State, writer);
			}
			global::TorneVik.Dice.Common.TurnModel __fld_LastRoll = obj.LastRoll;
			if(__fld_LastRoll != default(global::TorneVik.Dice.Common.TurnModel))
			{
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				SubItemToken __tok_LastRoll = ProtoWriter.StartSubItem(__fld_LastRoll, writer);
				Write(__fld_LastRoll, writer);
				ProtoWriter.EndSubItem(__tok_LastRoll, writer);
			}
			// StateVersion is always written, so a reader sees an explicit 0 rather than a missing
			// field.
			int __fld_StateVersion = obj.StateVersion;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteInt32(__fld_StateVersion, writer);
			global::TorneVik.Dice.Common.DoOverStatusModel __fld_DoOverStatus = obj.DoOverStatus;
			if(__fld_DoOverStatus != default(global::TorneVik.Dice.Common.DoOverStatusModel))
			{
				ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
				SubItemToken __tok_DoOverStatus = ProtoWriter.StartSubItem(__fld_DoOverStatus, writer);
				Write(__fld_DoOverStatus, writer);
				ProtoWriter.EndSubItem(__tok_DoOverStatus, writer);
			}
			// Picture is the last field. As with Name and DisplayName, an empty string is still
			// written and only null is left out.
			string __fld_Picture = obj.Picture;
			if(__fld_Picture != default(string))
			{
				ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				ProtoWriter.WriteString(__fld_Picture, writer);
			}
		}
	}
}
