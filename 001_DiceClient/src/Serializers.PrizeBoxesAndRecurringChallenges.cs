/*
 * Serializes and deserializes the response envelopes for prize box and recurring challenge calls,
 * and the messages nested in them, using protobuf-net's low-level reader and writer. Every
 * envelope has the same layout: Error as nested field 1, IsSuccess as varint field 2, Trace as
 * string field 3 and the payload as nested field 101. Each Write method first checks the exact
 * runtime type, then emits fields in ascending number order. For each nested value it calls the
 * matching overload between StartSubItem and EndSubItem, so the writer can frame the value's
 * length. Each Read method loops over field headers until the current message ends, dispatches on
 * the field number, and merges into the instance passed in or into one it creates on demand. The
 * static type of each property decides which Read or Write overload of this partial class handles
 * a nested value, such as Error, UserInfo or PrizeBoxDto.
 */
using System;

namespace Dice.Client {
	public sealed partial class Serializers : ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Reads a Response envelope whose payload is PrizeBoxTypesResponse, merging into instance
		/// when one is given; with null it builds a new one.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse> instance, global::ProtoBuf.ProtoReader source) {
			global::ProtoBuf.SubItemToken token;
			int num;
			// ReadFieldHeader returns 0 when the current message or sub-item ends, so the loop
			// stops at the boundary the caller's StartSubItem set and never consumes the parent's
			// remaining fields.
			while ((num = source.ReadFieldHeader()) > 0) {
				switch (num) {
					case 1:
						// The instance is created only when the first field arrives and is passed
						// to NoteObject, so reference tracking sees the same object that is
						// finally returned.
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						// Passing the existing Error lets a second field 1 in the stream merge
						// into the object already read instead of discarding it.
						var currentError = instance.Error;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::TorneVik.Common.Error error = Read(currentError, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						// A null result keeps the current Error rather than clearing it.
						if(error != null)
						{
								instance.Error = error;
						}
						continue;
					case 2:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						// IsSuccess is assigned on every occurrence, so if field 2 appears twice
						// the last value wins.
						bool isSuccess = source.ReadBoolean();
						instance.IsSuccess = isSuccess;
						continue;
					case 3:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						// A string read from the wire is assigned only when non-null, so a Trace
						// already set is never blanked by this path.
						string trace = source.ReadString();
						if(trace != null)
						{
								instance.Trace = trace;
						}
						continue;
					case 101:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						var currentData = instance.Data;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Data's static type, PrizeBoxTypesResponse, selects the Read overload
						// that decodes the payload inside its own length-delimited sub-item.
						var data = Read(currentData, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						if(data != null)
						{
								instance.Data = data;
						}
						continue;
				}
				// Unknown field numbers still create the instance and are then skipped, so
				// messages carrying fields this reader does not know about decode without error.
				if(instance == null)
				{
						instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse>();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			// An empty message, with no fields at all, still yields a new default instance, so
			// callers never get null back.
			if(instance == null)
			{
					instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxTypesResponse>();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}
		
		/// <summary>
		/// Writes the fields of a PrizeBoxesResponse, which has one repeated field, PrizeBoxes, as
		/// field 1.
		/// </summary>
		private static void Write(global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse instance, global::ProtoBuf.ProtoWriter dest) {
			global::System.Type actualType = instance.GetType();
			// Only the exact type is accepted, because a subclass's extra members would be lost
			// silently; ThrowUnexpectedSubtype raises instead.
			if(actualType != typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse), actualType);
			}
			var prizeBoxes = instance.PrizeBoxes;
			// A null list writes nothing at all, so the message is empty and a reader leaves
			// PrizeBoxes untouched.
			if(prizeBoxes == null)
			{
					return;
			}
			// Items are written unpacked, one field-1 record per element; three boxes produce
			// three length-prefixed field-1 entries in list order.
			foreach(global::TorneVik.Common.PrizeBoxes.PrizeBoxDto item in prizeBoxes)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		
		/// <summary>
		/// Reads PrizeBoxesResponse, appending decoded boxes to the list already on the instance,
		/// or creating the list if the instance has none.
		/// </summary>
		private static global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse Read(global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse instance, global::ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				switch (num) {
					case 1:
						if(instance == null) { instance = new global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> list = instance.PrizeBoxes;
						// The original reference is kept so the method can tell afterwards whether
						// the property setter must be called.
						global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> original = list;
						if(list == null)
						{
								list = new global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
						}
						// The field number is captured so the loop below continues only while the
						// next header repeats the same field.
						int fieldNumber = source.FieldNumber;
						// TryReadFieldHeader consumes the next header only when it matches
						// fieldNumber, so consecutive elements are read in one pass; a later
						// non-adjacent field 1 re-enters this case and appends to the same list.
						do
						{
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Passing default, null, makes each element a fresh PrizeBoxDto rather
							// than merging into an earlier one.
							global::TorneVik.Common.PrizeBoxes.PrizeBoxDto item = Read(default(global::TorneVik.Common.PrizeBoxes.PrizeBoxDto), source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						}
						while(source.TryReadFieldHeader(fieldNumber));
						// If the instance already had a list, elements were appended in place and
						// the setter is skipped; for example, 2 existing items plus 3 read gives 5
						// items with no assignment. Only a newly created list is assigned back.
						original = (original == list) ? null : list;
						if(original != null)
						{
								instance.PrizeBoxes = original;
						}
						continue;
				}
				if(instance == null)
				{
						instance = new global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if(instance == null)
			{
					instance = new global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}
		
		/// <summary>
		/// Writes the Response envelope carrying a PrizeBoxesResponse payload, in field order 1, 2,
		/// 3, 101.
		/// </summary>
		private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse> instance, global::ProtoBuf.ProtoWriter dest) {
			global::System.Type actualType = instance.GetType();
			if(actualType != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>), actualType);
			}
			global::ProtoBuf.SubItemToken token;
			global::TorneVik.Common.Error error = instance.Error;
			// A null Error is omitted entirely, and a reader then leaves its Error property as it
			// is.
			if(error != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(error, dest);
				Write(error, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			// IsSuccess is written even when false, so every encoded envelope carries field 2
			// explicitly.
			bool isSuccess = instance.IsSuccess;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, dest);
			// Trace is written only when non-null; an empty string is still written, as a
			// zero-length field.
			string trace = instance.Trace;
			if(trace != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(trace, dest);
			}
			// The payload goes in field 101 as a nested message, framed by StartSubItem and
			// EndSubItem around the PrizeBoxesResponse overload.
			global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse data = instance.Data;
			if(data != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(data, dest);
				Write(data, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		
		/// <summary>
		/// Reads the envelope for PrizeBoxesResponse with the same merge and null rules as the
		/// PrizeBoxTypesResponse envelope reader.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse> instance, global::ProtoBuf.ProtoReader source) {
			global::ProtoBuf.SubItemToken token;
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				switch (num) {
					case 1:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						var currentError = instance.Error;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::TorneVik.Common.Error error = Read(currentError, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						if(error != null)
						{
								instance.Error = error;
						}
						continue;
					case 2:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						bool isSuccess = source.ReadBoolean();
						instance.IsSuccess = isSuccess;
						continue;
					case 3:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						string trace = source.ReadString();
						if(trace != null)
						{
								instance.Trace = trace;
						}
						continue;
					case 101:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						var currentData = instance.Data;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Data's static type selects the PrizeBoxesResponse reader above, which
						// appends to any list already held by currentData.
						var data = Read(currentData, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						if(data != null)
						{
								instance.Data = data;
						}
						continue;
				}
				if(instance == null)
				{
						instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if(instance == null)
			{
					instance = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxesResponse>();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}
		
		/// <summary>
		/// Writes RecurringChallengeBuddiesResponse, whose Buddies list is emitted as repeated
		/// field 1.
		/// </summary>
		private static void Write(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse instance, global::ProtoBuf.ProtoWriter dest) {
			global::System.Type actualType = instance.GetType();
			if(actualType != typeof(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse), actualType);
			}
			var buddies = instance.Buddies;
			// When Buddies is null nothing is written, and the message stays empty.
			if(buddies == null)
			{
					return;
			}
			// Each buddy is its own length-prefixed field-1 record, encoded by the
			// RecurringChallengeBuddyDto writer further down.
			foreach(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto item in buddies)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		
		/// <summary>
		/// Reads RecurringChallengeBuddiesResponse, adding decoded buddies to the existing list or
		/// to a new list that is then assigned.
		/// </summary>
		private static global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse Read(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse instance, global::ProtoBuf.ProtoReader source) {
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				switch (num) {
					case 1:
						if(instance == null) { instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						global::System.Collections.Generic.List<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto> list = instance.Buddies;
						global::System.Collections.Generic.List<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto> original = list;
						if(list == null)
						{
								list = new global::System.Collections.Generic.List<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto>();
						}
						// Consecutive field-1 headers are consumed by the do-while below, so one
						// pass reads a whole run of buddies.
						int fieldNumber = source.FieldNumber;
						do
						{
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto item = Read(default(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto), source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						}
						while(source.TryReadFieldHeader(fieldNumber));
						// Same rule as for prize boxes: the setter runs only when a new list was
						// created, never when the existing list grew in place.
						original = (original == list) ? null : list;
						if(original != null)
						{
								instance.Buddies = original;
						}
						continue;
				}
				if(instance == null)
				{
						instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if(instance == null)
			{
					instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}
		
		/// <summary>
		/// Writes the envelope around RecurringChallengeBuddiesResponse, with field 2 always
		/// present and fields 1, 3 and 101 only when non-null.
		/// </summary>
		private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse> instance, global::ProtoBuf.ProtoWriter dest) {
			global::System.Type actualType = instance.GetType();
			if(actualType != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>), actualType);
			}
			global::ProtoBuf.SubItemToken token;
			global::TorneVik.Common.Error error = instance.Error;
			if(error != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(error, dest);
				Write(error, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			bool isSuccess = instance.IsSuccess;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, dest);
			string trace = instance.Trace;
			if(trace != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(trace, dest);
			}
			// The payload is delegated to the RecurringChallengeBuddiesResponse writer inside a
			// length-delimited field 101.
			global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse data = instance.Data;
			if(data != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(data, dest);
				Write(data, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		
		/// <summary>
		/// Reads the envelope around RecurringChallengeBuddiesResponse; unknown fields are skipped
		/// and empty input yields a default instance.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse> instance, global::ProtoBuf.ProtoReader source) {
			global::ProtoBuf.SubItemToken token;
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				switch (num) {
					case 1:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						var currentError = instance.Error;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::TorneVik.Common.Error error = Read(currentError, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						if(error != null)
						{
								instance.Error = error;
						}
						continue;
					case 2:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						bool isSuccess = source.ReadBoolean();
						instance.IsSuccess = isSuccess;
						continue;
					case 3:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						string trace = source.ReadString();
						if(trace != null)
						{
								instance.Trace = trace;
						}
						continue;
					case 101:
						if(instance == null) { instance = new global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						var currentData = instance.Data;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Data's static type routes this call to the buddies-response reader,
						// which merges into currentData when it exists.
						var data = Read(currentData, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						if(data != null)
						{
								instance.Data = data;
						}
						continue;
				}
				if(instance == null)
				{
						instance = new global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if(instance == null)
			{
					instance = new global::TorneVik.Common.Response<global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddiesResponse>();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}
		
		/// <summary>
		/// Writes one buddy: the User sub-message as field 1, then Progress as varint field 2.
		/// </summary>
		private static void Write(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto instance, global::ProtoBuf.ProtoWriter dest) {
			global::System.Type actualType = instance.GetType();
			if(actualType != typeof(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto), actualType);
			}
			var user = instance.User;
			// A null User is omitted, so the buddy is encoded with Progress alone.
			if(user != null)
			{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(user, dest);
				Write(user, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			// Progress is always written, including 0; under the protobuf varint encoding a
			// negative int32 takes ten bytes.
			int progress = instance.Progress;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(progress, dest);
		}
		
		/// <summary>
		/// Reads one buddy, merging field 1 into any User already present and overwriting Progress
		/// with each field 2.
		/// </summary>
		private static global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto Read(global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto instance, global::ProtoBuf.ProtoReader source) {
			global::ProtoBuf.SubItemToken token;
			int num;
			while ((num = source.ReadFieldHeader()) > 0) {
				switch (num) {
					case 1:
						if(instance == null) { instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						// The current User is passed through, so repeated field-1 entries combine
						// into one UserInfo instead of replacing it.
						var currentUser = instance.User;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::TorneVik.Common.UserInfo user = Read(currentUser, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						if(user != null)
						{
								instance.User = user;
						}
						continue;
					case 2:
						if(instance == null) { instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto(); global::ProtoBuf.ProtoReader.NoteObject(instance, source); }
						// ReadInt32 takes the varint value, and a later field 2 would overwrite
						// this assignment.
						int progress = source.ReadInt32();
						instance.Progress = progress;
						continue;
				}
				if(instance == null)
				{
						instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto();
						global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
			}
			if(instance == null)
			{
					instance = new global::TorneVik.Common.RecurringChallenges.RecurringChallengeBuddyDto();
					global::ProtoBuf.ProtoReader.NoteObject(instance, source);
			}
			return instance;
		}
		
		/// <summary>
		/// Writes RecurringChallengeDto fields 1 to 8 in order: Id, PeriodStartDate, PeriodEndDate,
		/// WarningDate, CurrentScore, Goal, FeaturedItem and Milestones.
		/// </summary>
		private static void Write(global::TorneVik.Common.RecurringChallenges.RecurringChallengeDto instance, global::ProtoBuf.ProtoWriter dest) {
			global::System.Type actualType = instance.GetType();
			if(actualType != typeof(global::TorneVik.Common.RecurringChallenges.RecurringChallengeDto))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.RecurringChallenges.RecurringChallengeDto), actualType);
			}
			int id = instance.Id;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(id, dest);
			// DateTime values use WireType.String because BclHelpers.WriteDateTime encodes them as
			// a nested message, not as a scalar.
			System.DateTime periodStartDate = instance.PeriodStartDate;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteDateTime(periodStartDate, dest);
			System.DateTime periodEndDate = instance.PeriodEndDate;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteDateTime(periodEndDate, dest);
			// WarningDate is written only when it has a value, so a null date leaves field 4
			// absent rather than encoding a default.
			System.Nullable<System.DateTime> warningDate = instance.WarningDate;
			if(warningDate.HasValue)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.BclHelpers.WriteDateTime(warningDate.GetValueOrDefault(), dest);
			}
			// CurrentScore and Goal are always written as varints, even when zero.
			int currentScore = instance.CurrentScore;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(currentScore, dest);
			int goal = instance.Goal;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(goal, dest);
			global::ProtoBuf.SubItemToken token;
			// FeaturedItem is nested as field 7 only when non-null; its static type picks the
			// Write overload.
			var featuredItem = instance.FeaturedItem;
			if(featuredItem != null)
			{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(featuredItem, dest);
				Write(featuredItem, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			var milestones = instance.Milestones;
			// The early return skips nothing, because Milestones, field 8, is the last field; any
			// field added after it would need to be written before this return.
			if(milestones == null)
			{
					return;
			}
			// Each milestone is written as a separate length-prefixed field-8 record, in list
			// order.
			foreach(global::TorneVik.Common.RecurringChallenges.RecurringChallengeMilestoneDto milestone in milestones)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(milestone, dest);
				Write(milestone, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
	
	}

}
