/*
 * Converts user-update, vanity-item and version messages to and from the protobuf wire format
 * using protobuf-net's ProtoReader and ProtoWriter. Each Read method loops over field headers
 * until the reader reports no more fields in the current scope. It creates its target lazily on
 * the first field, or at the end for an empty message, merges values into any instance passed in,
 * and skips field numbers it does not know. Each Write method first rejects derived runtime types
 * and then emits fields in ascending number order, leaving out null references. Nested messages go
 * to the matching Read or Write overload inside StartSubItem/EndSubItem brackets, so the overloads
 * call one another by argument type.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Fills a UserUpdateRequest from fields 1 to 11. When obj is non-null, decoded values
		/// overwrite its properties in place, so fields absent from the message keep whatever obj
		/// already held. Example: a message carrying only field 2 "bob", read into an obj whose
		/// DisplayName is "Bob", returns that obj with Name "bob" and DisplayName still "Bob".
		/// </summary>
		private static UserUpdateRequest Read(UserUpdateRequest obj, ProtoReader reader)
		{
			while (true)
			{
				// ReadFieldHeader returns the next field number, or zero once the current message
				// or sub-item has no more data, which ends the loop.
				int num = reader.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				// Each handled case ends with continue, which restarts the while loop and bypasses
				// the skip path below. Any number other than 1 to 11 falls out of the switch.
				switch (num)
				{
					case 1:
					{
						// The instance is created only when a field actually arrives, and
						// NoteObject registers it with the reader before any value is read into
						// it.
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						int userId = reader.ReadInt32();
						obj.UserId = userId;
						continue;
					}
					case 2:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						string name = reader.ReadString();
						// A null result leaves the existing Name untouched; the same guard recurs
						// for every string field below.
						if (name != null)
						{
							obj.Name = name;
						}
						continue;
					}
					case 3:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						string displayName = reader.ReadString();
						if (displayName != null)
						{
							obj.DisplayName = displayName;
						}
						continue;
					}
					case 4:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						string password = reader.ReadString();
						if (password != null)
						{
							obj.Password = password;
						}
						continue;
					}
					case 5:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						string email = reader.ReadString();
						if (email != null)
						{
							obj.Email = email;
						}
						continue;
					}
					case 6:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						string facebookAccessToken = reader.ReadString();
						if (facebookAccessToken != null)
						{
							obj.FacebookAccessToken = facebookAccessToken;
						}
						continue;
					}
					case 7:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						// ReadBoolean yields a plain bool that converts implicitly, so a present
						// field always sets the nullable flag to true or false. A flag keeps its
						// prior value only when its field is missing from the message.
						bool? facebookTimelineEnabled = reader.ReadBoolean();
						obj.FacebookTimelineEnabled = facebookTimelineEnabled;
						continue;
					}
					case 8:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						bool? promotedBuddiesEnabled = reader.ReadBoolean();
						obj.PromotedBuddiesEnabled = promotedBuddiesEnabled;
						continue;
					}
					case 9:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						bool? presenceEnabled = reader.ReadBoolean();
						obj.PresenceEnabled = presenceEnabled;
						continue;
					}
					case 10:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						bool? pvPWageringInvitesEnabled = reader.ReadBoolean();
						obj.PvPWageringInvitesEnabled = pvPWageringInvitesEnabled;
						continue;
					}
					case 11:
					{
						if (obj == null)
						{
							UserUpdateRequest userUpdateRequest;
							ProtoReader.NoteObject(userUpdateRequest = new UserUpdateRequest(), reader);
							obj = userUpdateRequest;
						}
						// As with the flags, ReadInt32 gives a plain int, so a present field 11
						// always sets OnboardingStep, including to zero.
						int? onboardingStep = reader.ReadInt32();
						obj.OnboardingStep = onboardingStep;
						continue;
					}
				}
				// Reached only for field numbers the switch does not handle. The object is still
				// created, so a message with only unknown fields yields an instance. SkipField
				// consumes the unknown field's payload so the next header read starts at the right
				// position.
				if (obj == null)
				{
					UserUpdateRequest userUpdateRequest2;
					ProtoReader.NoteObject(userUpdateRequest2 = new UserUpdateRequest(), reader);
					obj = userUpdateRequest2;
				}
				reader.SkipField();
			}
			// An empty message never enters the switch, so the instance is created here instead;
			// the method therefore never returns null.
			if (obj == null)
			{
				UserUpdateRequest userUpdateRequest3;
				ProtoReader.NoteObject(userUpdateRequest3 = new UserUpdateRequest(), reader);
				obj = userUpdateRequest3;
			}
			return obj;
		}

		/// <summary>
		/// Writes a UserUpdateResponse as at most one field: the inventory adjustment as a
		/// length-delimited field 1. ThrowUnexpectedSubtype rejects derived types because this
		/// writer handles only the exact type's fields.
		/// </summary>
		private static void Write(UserUpdateResponse obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(UserUpdateResponse))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(UserUpdateResponse), obj.GetType());
			}
			InventoryAdjustmentDto facebookConnectInventives = obj.FacebookConnectInventives;
			// With no adjustment nothing is written, so the message encodes as zero bytes and
			// reads back as a fresh instance with FacebookConnectInventives at its default.
			if (facebookConnectInventives == null)
			{
				return;
			}
			// The header must come before StartSubItem. The token returned by StartSubItem has to
			// be handed back to EndSubItem so the writer can close the length-prefixed block
			// around the nested message.
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(facebookConnectInventives, writer);
			Write(facebookConnectInventives, writer);
			ProtoWriter.EndSubItem(token, writer);
		}

		/// <summary>
		/// Field 1 is decoded with the current FacebookConnectInventives passed in as the merge
		/// target; every other field number is skipped.
		/// </summary>
		private static UserUpdateResponse Read(UserUpdateResponse obj, ProtoReader reader)
		{
			while (true)
			{
				int num = reader.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				if (num == 1)
				{
					if (obj == null)
					{
						UserUpdateResponse userUpdateResponse2;
						ProtoReader.NoteObject(userUpdateResponse2 = new UserUpdateResponse(), reader);
						obj = userUpdateResponse2;
					}
					InventoryAdjustmentDto value = obj.FacebookConnectInventives;
					// StartSubItem limits the reader to the nested message's length. The inner
					// Read stops when ReadFieldHeader reaches that boundary, and EndSubItem then
					// resumes the outer message.
					SubItemToken token = ProtoReader.StartSubItem(reader);
					InventoryAdjustmentDto inventoryAdjustmentDto = Serializers.Read(value, reader);
					ProtoReader.EndSubItem(token, reader);
					value = inventoryAdjustmentDto;
					if (value != null)
					{
						obj.FacebookConnectInventives = value;
					}
				}
				else
				{
					if (obj == null)
					{
						UserUpdateResponse userUpdateResponse3;
						ProtoReader.NoteObject(userUpdateResponse3 = new UserUpdateResponse(), reader);
						obj = userUpdateResponse3;
					}
					reader.SkipField();
				}
			}
			if (obj == null)
			{
				UserUpdateResponse userUpdateResponse4;
				ProtoReader.NoteObject(userUpdateResponse4 = new UserUpdateResponse(), reader);
				obj = userUpdateResponse4;
			}
			return obj;
		}

		/// <summary>
		/// The reference fields Error, Trace and Data are omitted when null, but IsSuccess is
		/// written every time. Example: a success with no error or trace encodes only field 2 true
		/// and the field 101 block.
		/// </summary>
		private static void Write(Response<UserUpdateResponse> obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(Response<UserUpdateResponse>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<UserUpdateResponse>), obj.GetType());
			}
			Error error = obj.Error;
			if (error != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(error, writer);
				Serializers.Write(error, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			// No null check is needed because bool is a value type. A false result is still
			// written explicitly, taking two bytes: the field 2 header and a zero.
			bool write = obj.IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(write, writer);
			string text = obj.Trace;
			if (text != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(text, writer);
			}
			UserUpdateResponse userUpdateResponse = obj.Data;
			if (userUpdateResponse != null)
			{
				// The payload is nested through the UserUpdateResponse overload above as a
				// length-delimited sub-message.
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(userUpdateResponse, writer);
				Serializers.Write(userUpdateResponse, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Error and Data are decoded into their current values as merge targets, IsSuccess is
		/// overwritten whenever field 2 appears, and unrecognised numbers such as 4 are skipped.
		/// </summary>
		private static Response<UserUpdateResponse> Read(Response<UserUpdateResponse> obj, ProtoReader reader)
		{
			while (true)
			{
				int fieldNumber = reader.ReadFieldHeader();
				if (fieldNumber <= 0)
				{
					break;
				}
				switch (fieldNumber)
				{
					case 1:
					{
						if (obj == null)
						{
							Response<UserUpdateResponse> response2;
							ProtoReader.NoteObject(response2 = new Response<UserUpdateResponse>(), reader);
							obj = response2;
						}
						Error value = obj.Error;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Error error = Serializers.Read(value, reader);
						ProtoReader.EndSubItem(token, reader);
						value = error;
						if (value != null)
						{
							obj.Error = value;
						}
						continue;
					}
					case 2:
					{
						if (obj == null)
						{
							Response<UserUpdateResponse> response3;
							ProtoReader.NoteObject(response3 = new Response<UserUpdateResponse>(), reader);
							obj = response3;
						}
						bool isSuccess = reader.ReadBoolean();
						obj.IsSuccess = isSuccess;
						continue;
					}
					case 3:
					{
						if (obj == null)
						{
							Response<UserUpdateResponse> response4;
							ProtoReader.NoteObject(response4 = new Response<UserUpdateResponse>(), reader);
							obj = response4;
						}
						string trace = reader.ReadString();
						if (trace != null)
						{
							obj.Trace = trace;
						}
						continue;
					}
					// The UserUpdateResponse Read overload never returns null, so whenever field
					// 101 is present, Data ends up set.
					case 101:
					{
						if (obj == null)
						{
							Response<UserUpdateResponse> response5;
							ProtoReader.NoteObject(response5 = new Response<UserUpdateResponse>(), reader);
							obj = response5;
						}
						UserUpdateResponse value2 = obj.Data;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						UserUpdateResponse userUpdateResponse = Serializers.Read(value2, reader);
						ProtoReader.EndSubItem(token, reader);
						value2 = userUpdateResponse;
						if (value2 != null)
						{
							obj.Data = value2;
						}
						continue;
					}
				}
				if (obj == null)
				{
					Response<UserUpdateResponse> response6;
					ProtoReader.NoteObject(response6 = new Response<UserUpdateResponse>(), reader);
					obj = response6;
				}
				reader.SkipField();
			}
			if (obj == null)
			{
				Response<UserUpdateResponse> response7;
				ProtoReader.NoteObject(response7 = new Response<UserUpdateResponse>(), reader);
				obj = response7;
			}
			return obj;
		}

		/// <summary>
		/// Writes the two strings as fields 1 and 2, omitting either one when null. An empty string
		/// is still written, as a header followed by a zero length.
		/// </summary>
		private static void Write(EquipVanityItemRequest obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(EquipVanityItemRequest))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(EquipVanityItemRequest), obj.GetType());
			}
			string text = obj.VanityItem;
			if (text != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(text, writer);
			}
			string text2 = obj.CommodityKey;
			if (text2 != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(text2, writer);
			}
		}

		/// <summary>
		/// Reads fields 1 and 2 back into VanityItem and CommodityKey, leaving an existing value in
		/// place when its field is missing.
		/// </summary>
		private static EquipVanityItemRequest Read(EquipVanityItemRequest obj, ProtoReader reader)
		{
			while (true)
			{
				int num = reader.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
					case 1:
					{
						if (obj == null)
						{
							EquipVanityItemRequest equipVanityItemRequest;
							ProtoReader.NoteObject(equipVanityItemRequest = new EquipVanityItemRequest(), reader);
							obj = equipVanityItemRequest;
						}
						string vanityItem = reader.ReadString();
						if (vanityItem != null)
						{
							obj.VanityItem = vanityItem;
						}
						continue;
					}
					case 2:
					{
						if (obj == null)
						{
							EquipVanityItemRequest equipVanityItemRequest;
							ProtoReader.NoteObject(equipVanityItemRequest = new EquipVanityItemRequest(), reader);
							obj = equipVanityItemRequest;
						}
						string commodityKey = reader.ReadString();
						if (commodityKey != null)
						{
							obj.CommodityKey = commodityKey;
						}
						continue;
					}
				}
				if (obj == null)
				{
					EquipVanityItemRequest equipVanityItemRequest2;
					ProtoReader.NoteObject(equipVanityItemRequest2 = new EquipVanityItemRequest(), reader);
					obj = equipVanityItemRequest2;
				}
				reader.SkipField();
			}
			if (obj == null)
			{
				EquipVanityItemRequest equipVanityItemRequest3;
				ProtoReader.NoteObject(equipVanityItemRequest3 = new EquipVanityItemRequest(), reader);
				obj = equipVanityItemRequest3;
			}
			return obj;
		}

		/// <summary>
		/// Uses the same wrapper layout as Response&lt;UserUpdateResponse&gt;, here carrying an
		/// EquipVanityItemRequest as field 101.
		/// </summary>
		private static void Write(Response<EquipVanityItemRequest> obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(Response<EquipVanityItemRequest>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<EquipVanityItemRequest>), obj.GetType());
			}
			Error error = obj.Error;
			if (error != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(error, writer);
				Serializers.Write(error, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			bool writeValue = obj.IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(writeValue, writer);
			string text = obj.Trace;
			if (text != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(text, writer);
			}
			EquipVanityItemRequest equipVanityItemRequest = obj.Data;
			if (equipVanityItemRequest != null)
			{
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(equipVanityItemRequest, writer);
				Serializers.Write(equipVanityItemRequest, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reader counterpart of the writer above. Data is built by the EquipVanityItemRequest Read
		/// overload, which never returns null, so a present field 101 always sets Data.
		/// </summary>
		private static Response<EquipVanityItemRequest> Read(Response<EquipVanityItemRequest> obj, ProtoReader reader)
		{
			while (true)
			{
				int fieldNumber = reader.ReadFieldHeader();
				if (fieldNumber <= 0)
				{
					break;
				}
				switch (fieldNumber)
				{
					case 1:
					{
						if (obj == null)
						{
							Response<EquipVanityItemRequest> response2;
							ProtoReader.NoteObject(response2 = new Response<EquipVanityItemRequest>(), reader);
							obj = response2;
						}
						Error value = obj.Error;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Error error = Serializers.Read(value, reader);
						ProtoReader.EndSubItem(token, reader);
						value = error;
						if (value != null)
						{
							obj.Error = value;
						}
						continue;
					}
					case 2:
					{
						if (obj == null)
						{
							Response<EquipVanityItemRequest> response3;
							ProtoReader.NoteObject(response3 = new Response<EquipVanityItemRequest>(), reader);
							obj = response3;
						}
						bool isSuccess = reader.ReadBoolean();
						obj.IsSuccess = isSuccess;
						continue;
					}
					case 3:
					{
						if (obj == null)
						{
							Response<EquipVanityItemRequest> response4;
							ProtoReader.NoteObject(response4 = new Response<EquipVanityItemRequest>(), reader);
							obj = response4;
						}
						string trace = reader.ReadString();
						if (trace != null)
						{
							obj.Trace = trace;
						}
						continue;
					}
					case 101:
					{
						if (obj == null)
						{
							Response<EquipVanityItemRequest> response5;
							ProtoReader.NoteObject(response5 = new Response<EquipVanityItemRequest>(), reader);
							obj = response5;
						}
						EquipVanityItemRequest value2 = obj.Data;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						EquipVanityItemRequest equipVanityItemRequest = Serializers.Read(value2, reader);
						ProtoReader.EndSubItem(token, reader);
						value2 = equipVanityItemRequest;
						if (value2 != null)
						{
							obj.Data = value2;
						}
						continue;
					}
				}
				if (obj == null)
				{
					Response<EquipVanityItemRequest> response6;
					ProtoReader.NoteObject(response6 = new Response<EquipVanityItemRequest>(), reader);
					obj = response6;
				}
				reader.SkipField();
			}
			if (obj == null)
			{
				Response<EquipVanityItemRequest> response7;
				ProtoReader.NoteObject(response7 = new Response<EquipVanityItemRequest>(), reader);
				obj = response7;
			}
			return obj;
		}

		/// <summary>
		/// Writes each dictionary entry as its own repeated field 1, a sub-message produced by the
		/// KeyValuePair&lt;string, string&gt; overload, followed by UserId as field 2. A dictionary
		/// with three entries yields three field-1 blocks and then one field 2. A null or empty
		/// dictionary writes no field 1 at all, and UserId is written even when it is zero.
		/// </summary>
		private static void Write(EquippedVanityItems obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(EquippedVanityItems))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(EquippedVanityItems), obj.GetType());
			}
			Dictionary<string, string> items = obj.Items;
			if (items != null)
			{
				// Disposing the enumerator in finally releases it even if a write throws midway.
				// Entries go out in the dictionary's enumeration order.
				IEnumerator<KeyValuePair<string, string>> enumerator = items.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
						KeyValuePair<string, string> current = enumerator.Current;
						SubItemToken token = ProtoWriter.StartSubItem(null, writer);
						Serializers.Write(current, writer);
						ProtoWriter.EndSubItem(token, writer);
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
			}
			int userId = obj.UserId;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(userId, writer);
		}

		/// <summary>
		/// Rebuilds the dictionary from runs of field-1 entries and reads UserId from field 2.
		/// </summary>
		private static EquippedVanityItems Read(EquippedVanityItems obj, ProtoReader reader)
		{
			while (true)
			{
				int num = reader.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				switch (num)
				{
					case 1:
					{
						if (obj == null)
						{
							EquippedVanityItems equippedVanityItems2;
							ProtoReader.NoteObject(equippedVanityItems2 = new EquippedVanityItems(), reader);
							obj = equippedVanityItems2;
						}
						// If obj already holds a dictionary, entries are added to it in place;
						// otherwise a new one is made. dictionary2 keeps the original reference so
						// the two cases can be told apart afterwards. For the order 1, 1, 2, 1,
						// the last run re-enters this case and appends to the dictionary the first
						// run stored.
						Dictionary<string, string> dictionary = obj.Items;
						Dictionary<string, string> dictionary2 = dictionary;
						if (dictionary == null)
						{
							dictionary = new Dictionary<string, string>();
						}
						// Keeps the current field number (1) so that TryReadFieldHeader below
						// consumes consecutive field-1 headers in one pass. It stops at the first
						// header with another number and leaves that header for the outer loop's
						// switch.
						int num2 = reader.FieldNumber;
						do
						{
							Dictionary<string, string> target = dictionary;
							// Each entry starts from a default pair, so nothing carries over from
							// the previous entry.
							KeyValuePair<string, string> initial = default(KeyValuePair<string, string>);
							KeyValuePair<string, string> value = initial;
							SubItemToken token = ProtoReader.StartSubItem(reader);
							// The decoded pair is added through ICollection.Add, which on a
							// Dictionary adds by key. A key that appears twice in the message, or
							// that is already in an existing dictionary, therefore throws
							// ArgumentException.
							KeyValuePair<string, string> keyValuePair = Read(value, reader);
							ProtoReader.EndSubItem(token, reader);
							((ICollection<KeyValuePair<string, string>>)target).Add(keyValuePair);
						}
						while (reader.TryReadFieldHeader(num2));
						// If the original dictionary was reused, the result is null and Items is
						// not reassigned, because the entries were already added to it in place.
						// If a new dictionary was created, it is assigned. Example: Items is null
						// on entry, so dictionary2 is null, which differs from the new dictionary,
						// and Items receives it.
						dictionary2 = (dictionary2 == dictionary) ? null : dictionary;
						dictionary = dictionary2;
						if (dictionary != null)
						{
							obj.Items = dictionary;
						}
						continue;
					}
					case 2:
					{
						if (obj == null)
						{
							EquippedVanityItems equippedVanityItems3;
							ProtoReader.NoteObject(equippedVanityItems3 = new EquippedVanityItems(), reader);
							obj = equippedVanityItems3;
						}
						int userId = reader.ReadInt32();
						obj.UserId = userId;
						continue;
					}
				}
				if (obj == null)
				{
					EquippedVanityItems equippedVanityItems4;
					ProtoReader.NoteObject(equippedVanityItems4 = new EquippedVanityItems(), reader);
					obj = equippedVanityItems4;
				}
				reader.SkipField();
			}
			if (obj == null)
			{
				EquippedVanityItems equippedVanityItems5;
				ProtoReader.NoteObject(equippedVanityItems5 = new EquippedVanityItems(), reader);
				obj = equippedVanityItems5;
			}
			return obj;
		}

		/// <summary>
		/// Uses the same wrapper layout, with EquippedVanityItems as the payload in field 101.
		/// </summary>
		private static void Write(Response<EquippedVanityItems> obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(Response<EquippedVanityItems>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<EquippedVanityItems>), obj.GetType());
			}
			Error error = obj.Error;
			if (error != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(error, writer);
				Serializers.Write(error, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			bool writeValue = obj.IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(writeValue, writer);
			string text = obj.Trace;
			if (text != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(text, writer);
			}
			EquippedVanityItems equippedVanityItems = obj.Data;
			if (equippedVanityItems != null)
			{
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(equippedVanityItems, writer);
				Serializers.Write(equippedVanityItems, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reader counterpart of the writer above. A field-101 payload is decoded into the existing
		/// Data, so any of its dictionary keys already present there throw, as in the
		/// EquippedVanityItems reader.
		/// </summary>
		private static Response<EquippedVanityItems> Read(Response<EquippedVanityItems> obj, ProtoReader reader)
		{
			while (true)
			{
				int fieldNumber = reader.ReadFieldHeader();
				if (fieldNumber <= 0)
				{
					break;
				}
				switch (fieldNumber)
				{
					case 1:
					{
						if (obj == null)
						{
							Response<EquippedVanityItems> response2;
							ProtoReader.NoteObject(response2 = new Response<EquippedVanityItems>(), reader);
							obj = response2;
						}
						Error value = obj.Error;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Error error = Serializers.Read(value, reader);
						ProtoReader.EndSubItem(token, reader);
						value = error;

						if (value != null)
						{
							obj.Error = value;
						}
						continue;
					}
					case 2:
					{
						if (obj == null)
						{
							Response<EquippedVanityItems> response3;
							ProtoReader.NoteObject(response3 = new Response<EquippedVanityItems>(), reader);
							obj = response3;
						}
						bool isSuccess = reader.ReadBoolean();
						obj.IsSuccess = isSuccess;
						continue;
					}
					case 3:
					{
						if (obj == null)
						{
							Response<EquippedVanityItems> response4;
							ProtoReader.NoteObject(response4 = new Response<EquippedVanityItems>(), reader);
							obj = response4;
						}
						string trace = reader.ReadString();
						if (trace != null)
						{
							obj.Trace = trace;
						}
						continue;
					}
					case 101:
					{
						if (obj == null)
						{
							Response<EquippedVanityItems> response5;
							ProtoReader.NoteObject(response5 = new Response<EquippedVanityItems>(), reader);
							obj = response5;
						}
						EquippedVanityItems value2 = obj.Data;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						EquippedVanityItems equippedVanityItems = Serializers.Read(value2, reader);
						ProtoReader.EndSubItem(token, reader);
						value2 = equippedVanityItems;

						if (value2 != null)
						{
							obj.Data = value2;
						}
						continue;
					}
				}
				if (obj == null)
				{
					Response<EquippedVanityItems> response6;
					ProtoReader.NoteObject(response6 = new Response<EquippedVanityItems>(), reader);
					obj = response6;
				}
				reader.SkipField();
			}
			if (obj == null)
			{
				Response<EquippedVanityItems> response7;
				ProtoReader.NoteObject(response7 = new Response<EquippedVanityItems>(), reader);
				obj = response7;
			}
			return obj;
		}

		/// <summary>
		/// Writes the version string as field 1 only when it is not null; a null Value produces an
		/// empty message.
		/// </summary>
		private static void Write(ResponseVersion obj, ProtoWriter writer)
		{
			if (obj.GetType() != typeof(ResponseVersion))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ResponseVersion), obj.GetType());
			}
			string text = obj.Value;
			if (text != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(text, writer);
			}
		}

		/// <summary>
		/// Reads field 1 into Value and skips anything else. As with the other readers, an empty
		/// message returns a new instance with Value left at its default.
		/// </summary>
		private static ResponseVersion Read(ResponseVersion obj, ProtoReader reader)
		{
			while (true)
			{
				int num = reader.ReadFieldHeader();
				if (num <= 0)
				{
					break;
				}
				if (num == 1)
				{
					if (obj == null)
					{
						ResponseVersion responseVersion2;
						ProtoReader.NoteObject(responseVersion2 = new ResponseVersion(), reader);
						obj = responseVersion2;
					}
					// A null string leaves the existing Value in place, which only has an effect
					// when an existing obj is passed in for merging.
					string value = reader.ReadString();
					if (value != null)
					{
						obj.Value = value;
					}
				}
				else
				{
					if (obj == null)
					{
						ResponseVersion responseVersion3;
						ProtoReader.NoteObject(responseVersion3 = new ResponseVersion(), reader);
						obj = responseVersion3;
					}
					reader.SkipField();
				}
			}
			if (obj == null)
			{
				ResponseVersion responseVersion4;
				ProtoReader.NoteObject(responseVersion4 = new ResponseVersion(), reader);
				obj = responseVersion4;
			}
			return obj;
		}
	}
}
