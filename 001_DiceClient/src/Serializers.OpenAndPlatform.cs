/*
 * Converts several TorneVik.Common message types and two enums to and from protobuf wire format,
 * using protobuf-net's ProtoWriter and ProtoReader, as static Write/Read overloads on the partial
 * Serializers TypeModel. Each writer checks the exact runtime type first. It then emits each field
 * as a numbered header plus value, and wraps nested messages in StartSubItem/EndSubItem so they
 * are length-prefixed. Nested objects go to the Write or Read overload chosen by their static
 * type. Readers loop over field headers until ReadFieldHeader returns zero, create the target
 * lazily on the first field, merge into any instance passed in, and skip unknown field numbers;
 * enums map case by case to fixed integers, with other values sent to ThrowEnumException.
 */
using System;
using ProtoBuf.Meta;


namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{

		#region Manual implementation of TorneVik.Common.GeoLocation

		/// <summary>
		/// Merges Lat (field 1) and Lng (field 2) into item, or into a new GeoLocation when item is
		/// null. An empty message still returns a fresh instance, so callers never get null back,
		/// and fields absent from the stream keep whatever value item already had.
		/// </summary>
		private static global::TorneVik.Common.GeoLocation Read(global::TorneVik.Common.GeoLocation item, global::ProtoBuf.ProtoReader reader)
		{
			// ReadFieldHeader returns zero at the end of the current message or sub-item, which
			// ends the loop; inside a sub-item that boundary is the length the caller opened with
			// StartSubItem.
			for (int field; (field = reader.ReadFieldHeader()) > 0; )
			{
				double value;
				switch (field)
				{
					// Unknown field numbers are skipped rather than rejected, so a sender that
					// adds fields does not break this reader; the instance is still created first
					// so the result is non-null.
					default:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.GeoLocation();
								// The new instance is registered with the reader right after
								// construction, before any of its fields are read; every branch
								// repeats this pair so whichever field arrives first does the
								// creation.
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							reader.SkipField();
							continue;
						}
					case 1:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.GeoLocation();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// Doubles need no null check since they are value types; if field 1
							// appears twice, the last value read wins.
							value = reader.ReadDouble();
							item.Lat = value;
							continue;
						}
					case 2:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.GeoLocation();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							value = reader.ReadDouble();
							item.Lng = value;
							continue;
						}
				}
			}
			// Covers a message with no fields at all, for example a zero-length sub-item, which
			// would otherwise return the caller's null.
			if (item == null)
			{
				item = new global::TorneVik.Common.GeoLocation();
				global::ProtoBuf.ProtoReader.NoteObject(item, reader);
			}
			return item;
		}

		#endregion

		#region Manual implementation of TorneVik.Common.OpenRequest

		/// <summary>
		/// Writes PushToken as field 1 and FacebookAccessToken as field 2, both length-delimited
		/// strings; a null property is omitted entirely rather than written empty.
		/// </summary>
		private static void Write(global::TorneVik.Common.OpenRequest item, global::ProtoBuf.ProtoWriter writer)
		{
			// Exact type comparison rejects subclasses, because this method writes only the
			// declared fields; the mismatch is passed to ThrowUnexpectedSubtype with the expected
			// and actual types.
			if (item.GetType() != typeof(global::TorneVik.Common.OpenRequest))
			{
				Serializers.ThrowUnexpectedSubtype
				(
					   typeof(global::TorneVik.Common.OpenRequest),
					   item.GetType()
				);
			}
			string str = item.PushToken;
			// An empty string is not null, so it is still written as a zero-length field 1 and the
			// reader will assign it.
			if (str != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(str, writer);
			}
			string str2 = item.FacebookAccessToken;
			if (str2 != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(str2, writer);
			}
		}

		/// <summary>
		/// Mirrors the writer: field 1 goes to PushToken and field 2 to FacebookAccessToken,
		/// merging into item when one is supplied.
		/// </summary>
		private static global::TorneVik.Common.OpenRequest Read(global::TorneVik.Common.OpenRequest item, global::ProtoBuf.ProtoReader reader)
		{
			for (int field; (field = reader.ReadFieldHeader()) > 0; )
			{
				string txt;
				switch (field)
				{
					default:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							reader.SkipField();
							continue;
						}
					case 1:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							txt = reader.ReadString();
							// A null result leaves any existing PushToken in place instead of
							// clearing it.
							if (txt != null)
							{
								item.PushToken = txt;
							}
							continue;
						}
					case 2:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							txt = reader.ReadString();
							if (txt != null)
							{
								item.FacebookAccessToken = txt;
							}
							continue;
						}
				}
			}
			if (item == null)
			{
				item = new global::TorneVik.Common.OpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(item, reader);
			}
			return item;
		}

		#endregion

		#region Manual implementation of TorneVik.Common.OpenResponse

		/// <summary>
		/// Writes four nested messages (fields 1, 2, 3 and 5) and the PusherKey string (field 4),
		/// skipping any that are null; fields go out in ascending number order.
		/// </summary>
		private static void Write(global::TorneVik.Common.OpenResponse item, global::ProtoBuf.ProtoWriter writer)
		{
			if (item.GetType() != typeof(global::TorneVik.Common.OpenResponse))
			{
				Serializers.ThrowUnexpectedSubtype
				(
					   typeof(global::TorneVik.Common.OpenResponse),
					   item.GetType()
				);
			}
			global::TorneVik.Common.GeoLocation geo = item.GeoLocation;
			if (geo != null)
			{
				// Sub-messages use the length-delimited wire type; StartSubItem and EndSubItem
				// bracket the nested Write so the writer can emit its length prefix, and the token
				// must be handed back to the matching EndSubItem.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(geo, writer);
				// Overload resolution on the static type GeoLocation picks that type's Write; the
				// nested call must finish before EndSubItem closes the length.
				Write(geo, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.ClientUpdate clientUpdate = item.ClientUpdate;
			if (clientUpdate != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(clientUpdate, writer);
				Write(clientUpdate, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			global::TorneVik.Common.InventoryAdjustmentDto pushNotificationIncentive = item.PushNotificationIncentive;
			if (pushNotificationIncentive != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(pushNotificationIncentive, writer);
				Write(pushNotificationIncentive, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			string str = item.PusherKey;
			if (str != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(str, writer);
			}
			global::TorneVik.Common.UserDto user = item.User;
			if (user != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(user, writer);
				Write(user, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Each nested field reads into the existing child (for example item.GeoLocation), so
		/// repeated occurrences of one field number merge into a single object instead of replacing
		/// it.
		/// </summary>
		private static global::TorneVik.Common.OpenResponse Read(global::TorneVik.Common.OpenResponse item, global::ProtoBuf.ProtoReader reader)
		{
			for (int field; (field = reader.ReadFieldHeader()) > 0; )
			{
				switch (field)
				{
					default:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenResponse();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							reader.SkipField();
							continue;
						}
					case 1:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenResponse();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// StartSubItem limits the nested Read to the sub-message's length, so
							// its ReadFieldHeader loop returns zero at that boundary instead of
							// consuming the parent's later fields; EndSubItem then restores the
							// outer position.
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// Passing item.GeoLocation lets the nested Read merge into a child
							// already present; when it is null the nested Read creates one.
							global::TorneVik.Common.GeoLocation geo = Read(item.GeoLocation, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							// The GeoLocation Read above always returns an instance, so this check
							// only guards the assignment.
							if (geo != null)
							{
								item.GeoLocation = geo;
							}
							continue;
						}
					case 2:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenResponse();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::TorneVik.Common.ClientUpdate clientUpdate = Read(item.ClientUpdate, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if (clientUpdate != null)
							{
								item.ClientUpdate = clientUpdate;
							}
							continue;
						}
					case 3:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenResponse();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// The local name differs from the property, but the value lands in
							// PushNotificationIncentive, the same property the writer sends as
							// field 3.
							global::TorneVik.Common.InventoryAdjustmentDto inventoryAdjustment = Read(item.PushNotificationIncentive, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if (inventoryAdjustment != null)
							{
								item.PushNotificationIncentive = inventoryAdjustment;
							}
							continue;
						}
					case 4:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenResponse();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// PusherKey is the only plain string field in this message; a null
							// read keeps the prior value.
							string txt = reader.ReadString();
							if (txt != null)
							{
								item.PusherKey = txt;
							}
							continue;
						}
					case 5:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.OpenResponse();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							global::TorneVik.Common.UserDto user = Read(item.User, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if (user != null)
							{
								item.User = user;
							}
							continue;
						}
				}
			}
			if (item == null)
			{
				item = new global::TorneVik.Common.OpenResponse();
				global::ProtoBuf.ProtoReader.NoteObject(item, reader);
			}
			return item;
		}

		#endregion

		#region Manual implementation of TorneVik.Common.ResponseOpenResponse

		/// <summary>
		/// Writes the envelope: Error as field 1, IsSuccess as field 2, Trace as field 3, and the
		/// OpenResponse payload as field 101.
		/// </summary>
		private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse> item, global::ProtoBuf.ProtoWriter writer)
		{
			if (item.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>))
			{
				Serializers.ThrowUnexpectedSubtype
				(
					   typeof(global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>),
					   item.GetType()
				);
			}
			global::TorneVik.Common.Error error = item.Error;
			if (error != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(error, writer);
				Write(error, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);

			}
			bool isSuccess = item.IsSuccess;
			// IsSuccess is written unconditionally, so false still appears on the wire as field 2
			// with value 0, unlike the reference fields, which are left out when null.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
			string trace = item.Trace;
			if (trace != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(trace, writer);
			}
			global::TorneVik.Common.OpenResponse data = item.Data;
			if (data != null)
			{
				// The payload is field 101, and the reader below dispatches on the same number;
				// changing either side alone would send the payload into the reader's skip branch.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(data, writer);
				Write(data, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Reads the envelope written above. A stream lacking field 2 leaves IsSuccess as item held
		/// it, or as a new Response initially holds it.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse> item, global::ProtoBuf.ProtoReader reader)
		{
			for (int field; (field = reader.ReadFieldHeader()) > 0; )
			{
				switch (field)
				{
					default:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							reader.SkipField();
							continue;
						}
					case 1:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// Error is read as a nested sub-message and merged into any existing
							// item.Error; it is left unchanged when field 1 is absent.
							global::TorneVik.Common.Error error = Read(item.Error, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if (error != null)
							{
								item.Error = error;
							}
							continue;
						}
					case 2:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// Booleans arrive as varints and replace IsSuccess directly, with no
							// null check needed.
							bool isSuccess = reader.ReadBoolean();
							item.IsSuccess = isSuccess;
							continue;
						}
					case 3:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// Trace, like the other strings, is only overwritten when ReadString
							// returns non-null.
							string txt = reader.ReadString();
							if (txt != null)
							{
								item.Trace = txt;
							}
							continue;
						}
					case 101:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							// Reads the payload through the OpenResponse overload above, merging
							// into item.Data if one is already set.
							global::TorneVik.Common.OpenResponse obj = Read(item.Data, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if (obj != null)
							{
								item.Data = obj;
							}
							continue;
						}
				}
			}
			if (item == null)
			{
				item = new global::TorneVik.Common.Response<global::TorneVik.Common.OpenResponse>();
				global::ProtoBuf.ProtoReader.NoteObject(item, reader);
			}
			return item;
		}

		#endregion

		#region Manual implementation of TorneVik.Common.Platform

		/// <summary>
		/// Emits field 1 as a varint. The integer comes from this switch rather than from casting
		/// the enum, so each member's wire number is fixed here.
		/// </summary>
		private static void Write(global::TorneVik.Common.Platform item, global::ProtoBuf.ProtoWriter writer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (item)
			{
				// Any value with no case here, such as a cast integer that names no member, goes
				// to ThrowEnumException; the field header has already been written by then.
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, item);
					break;
				case global::TorneVik.Common.Platform.Unknown:
					global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case global::TorneVik.Common.Platform.iOS:
					global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case global::TorneVik.Common.Platform.Android:
					global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case global::TorneVik.Common.Platform.Blackberry:
					global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case global::TorneVik.Common.Platform.WindowsPhone:
					global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case global::TorneVik.Common.Platform.WindowsCE:
					global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case global::TorneVik.Common.Platform.SymbianOS:
					global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case global::TorneVik.Common.Platform.NokiaOS:
					global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case global::TorneVik.Common.Platform.WebOS:
					global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case global::TorneVik.Common.Platform.Meego:
					global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case global::TorneVik.Common.Platform.Bada:
					global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case global::TorneVik.Common.Platform.Windows:
					global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case global::TorneVik.Common.Platform.Mac:
					global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case global::TorneVik.Common.Platform.Other:
					global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case global::TorneVik.Common.Platform.Linux:
					// The numbering skips 14 and 15, so those integers have no member and the
					// reader rejects them; Linux is 16 and Facebook 17.
					global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case global::TorneVik.Common.Platform.Facebook:
					global::ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case global::TorneVik.Common.Platform.Server:
					global::ProtoBuf.ProtoWriter.WriteInt32(100, writer);
					break;
				case global::TorneVik.Common.Platform.All:
					// All is written as 999999, and the reader's case 999999 must stay in step
					// with this number.
					global::ProtoBuf.ProtoWriter.WriteInt32(999999, writer);
					break;
			}
		}

		/// <summary>
		/// Ignores item and reads one Int32 from the current position without reading a field
		/// header, mapping it back through the same table as the writer; e.g. 16 yields Linux,
		/// while 14 reaches ThrowEnumException.
		/// </summary>
		private static global::TorneVik.Common.Platform Read(global::TorneVik.Common.Platform item, global::ProtoBuf.ProtoReader reader)
		{
			// do nothing with the input object
			global::TorneVik.Common.Platform result = default(global::TorneVik.Common.Platform);
			int value = reader.ReadInt32();
			switch (value)
			{
				default:
					reader.ThrowEnumException(typeof(global::TorneVik.Common.Platform), value);
					break;
				case 0:
					result = global::TorneVik.Common.Platform.Unknown;
					break;
				case 1:
					result = global::TorneVik.Common.Platform.iOS;
					break;
				case 2:
					result = global::TorneVik.Common.Platform.Android;
					break;
				case 3:
					result = global::TorneVik.Common.Platform.Blackberry;
					break;
				case 4:
					result = global::TorneVik.Common.Platform.WindowsPhone;
					break;
				case 5:
					result = global::TorneVik.Common.Platform.WindowsCE;
					break;
				case 6:
					result = global::TorneVik.Common.Platform.SymbianOS;
					break;
				case 7:
					result = global::TorneVik.Common.Platform.NokiaOS;
					break;
				case 8:
					result = global::TorneVik.Common.Platform.WebOS;
					break;
				case 9:
					result = global::TorneVik.Common.Platform.Meego;
					break;
				case 10:
					result = global::TorneVik.Common.Platform.Bada;
					break;
				case 11:
					result = global::TorneVik.Common.Platform.Windows;
					break;
				case 12:
					result = global::TorneVik.Common.Platform.Mac;
					break;
				case 13:
					result = global::TorneVik.Common.Platform.Other;
					break;
				case 16:
					result = global::TorneVik.Common.Platform.Linux;
					break;
				case 17:
					result = global::TorneVik.Common.Platform.Facebook;
					break;
				case 100:
					result = global::TorneVik.Common.Platform.Server;
					break;
				case 999999:
					result = global::TorneVik.Common.Platform.All;
					break;
			}
			return result;
		}

		#endregion

		#region Manual implementation of TorneVik.Common.PlatformStore

		/// <summary>
		/// Same scheme as Platform with a shorter table: Unknown is 0 up through Flexion at 5,
		/// written after a field 1 header.
		/// </summary>
		private static void Write(global::TorneVik.Common.PlatformStore item, global::ProtoBuf.ProtoWriter writer)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			switch (item)
			{
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, item);
					break;
				case global::TorneVik.Common.PlatformStore.Unknown:
					global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case global::TorneVik.Common.PlatformStore.AppleAppStore:
					global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case global::TorneVik.Common.PlatformStore.GoogleCheckout:
					global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case global::TorneVik.Common.PlatformStore.AmazonMarketplace:
					global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case global::TorneVik.Common.PlatformStore.Facebook:
					global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case global::TorneVik.Common.PlatformStore.Flexion:
					global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
			}
		}

		/// <summary>
		/// Reads one Int32 without a field header and maps 0–5 back to members; result starts at
		/// Unknown, and any other integer, such as 6, goes to ThrowEnumException.
		/// </summary>
		private static global::TorneVik.Common.PlatformStore Read(global::TorneVik.Common.PlatformStore item, global::ProtoBuf.ProtoReader reader)
		{
			// do nothing with the input object
			global::TorneVik.Common.PlatformStore result = global::TorneVik.Common.PlatformStore.Unknown;
			int value = reader.ReadInt32();
			switch (value)
			{
				default:
					reader.ThrowEnumException(typeof(global::TorneVik.Common.PlatformStore), value);
					break;
				case 0:
					result = global::TorneVik.Common.PlatformStore.Unknown;
					break;
				case 1:
					result = global::TorneVik.Common.PlatformStore.AppleAppStore;
					break;
				case 2:
					result = global::TorneVik.Common.PlatformStore.GoogleCheckout;
					break;
				case 3:
					result = global::TorneVik.Common.PlatformStore.AmazonMarketplace;
					break;
				case 4:
					result = global::TorneVik.Common.PlatformStore.Facebook;
					break;
				case 5:
					result = global::TorneVik.Common.PlatformStore.Flexion;
					break;
			}
			return result;
		}

		#endregion

		#region Manual implementation of TorneVik.Common.BasePurchaseCreateRequest

		/// <summary>
		/// Writes seven fields in order: IsDebug 1, UserId 2, Store 3, three strings 4–6 and
		/// AutoRedeem 7. The bool, int and enum fields are always written, even when false, zero or
		/// Unknown, while null strings are skipped.
		/// </summary>
		private static void Write(global::TorneVik.Common.BasePurchaseCreateRequest item, global::ProtoBuf.ProtoWriter writer)
		{
			if (item.GetType() != typeof(global::TorneVik.Common.BasePurchaseCreateRequest))
			{
				Serializers.ThrowUnexpectedSubtype
				(
					   typeof(global::TorneVik.Common.BasePurchaseCreateRequest),
					   item.GetType()
				);
			}
			bool isDebug = item.IsDebug;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isDebug, writer);
			int userID = item.UserId;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			// UserId is written as a plain varint, so under the protobuf encoding a negative id
			// takes ten bytes.
			global::ProtoBuf.ProtoWriter.WriteInt32(userID, writer);
			global::TorneVik.Common.PlatformStore store = item.Store;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			// Store is encoded inline with the same table as the PlatformStore Write above rather
			// than by calling it, so the two tables must change together.
			switch (store)
			{
				default:
					global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, store);
					break;
				case global::TorneVik.Common.PlatformStore.Unknown:
					global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case global::TorneVik.Common.PlatformStore.AppleAppStore:
					global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case global::TorneVik.Common.PlatformStore.GoogleCheckout:
					global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case global::TorneVik.Common.PlatformStore.AmazonMarketplace:
					global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case global::TorneVik.Common.PlatformStore.Facebook:
					global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case global::TorneVik.Common.PlatformStore.Flexion:
					global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
			}
			string str = item.StoreUserId;
			if (str != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(str, writer);
			}
			string str2 = item.StoreReceiptData;
			if (str2 != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(str2, writer);
			}
			string str3 = item.StoreReceiptSignature;
			if (str3 != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(str3, writer);
			}
			bool autoRedeem = item.AutoRedeem;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(autoRedeem, writer);
		}

		/// <summary>
		/// Fields 1–7 map back to the same properties. result holds the last decoded Store value
		/// and is shared across iterations, starting at Unknown.
		/// </summary>
		private static global::TorneVik.Common.BasePurchaseCreateRequest Read(global::TorneVik.Common.BasePurchaseCreateRequest item, global::ProtoBuf.ProtoReader reader)
		{
			global::TorneVik.Common.PlatformStore result = global::TorneVik.Common.PlatformStore.Unknown;
			for (int field; (field = reader.ReadFieldHeader()) > 0; )
			{
				bool isDebug;
				switch (field)
				{
					default:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							reader.SkipField();
							continue;
						}
					case 1:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							isDebug = reader.ReadBoolean();
							item.IsDebug = isDebug;
							continue;
						}
					case 2:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// Read as a varint Int32, matching the WriteInt32 used for field 2 in
							// the writer.
							int obj = reader.ReadInt32();
							item.UserId = obj;
							continue;
						}
					case 3:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// For example, index 2 sets result to GoogleCheckout, which is then
							// copied to item.Store; an out-of-range index such as 9 goes to
							// ThrowEnumException.
							int index = reader.ReadInt32();
							switch (index)
							{
								default:
									reader.ThrowEnumException(typeof(global::TorneVik.Common.PlatformStore), index);
									break;
								case 0:
									result = global::TorneVik.Common.PlatformStore.Unknown;
									break;
								case 1:
									result = global::TorneVik.Common.PlatformStore.AppleAppStore;
									break;
								case 2:
									result = global::TorneVik.Common.PlatformStore.GoogleCheckout;
									break;
								case 3:
									result = global::TorneVik.Common.PlatformStore.AmazonMarketplace;
									break;
								case 4:
									result = global::TorneVik.Common.PlatformStore.Facebook;
									break;
								case 5:
									result = global::TorneVik.Common.PlatformStore.Flexion;
									break;
							}
							item.Store = result;
							continue;
						}
					case 4:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							string txt = reader.ReadString();
							if (txt != null)
							{
								item.StoreUserId = txt;
							}
							continue;
						}
					case 5:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							string txt = reader.ReadString();
							if (txt != null)
							{
								item.StoreReceiptData = txt;
							}
							continue;
						}
					case 6:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							string txt = reader.ReadString();
							if (txt != null)
							{
								item.StoreReceiptSignature = txt;
							}
							continue;
						}
					case 7:
						{
							if (item == null)
							{
								item = new global::TorneVik.Common.BasePurchaseCreateRequest();
								global::ProtoBuf.ProtoReader.NoteObject(item, reader);
							}
							// The isDebug local is reused here for field 7; the value read is
							// assigned only to AutoRedeem, and IsDebug is untouched.
							isDebug = reader.ReadBoolean();
							item.AutoRedeem = isDebug;
							continue;
						}
				}
			}
			// As in the other readers, an empty message returns a new BasePurchaseCreateRequest
			// rather than null.
			if (item == null)
			{
				item = new global::TorneVik.Common.BasePurchaseCreateRequest();
				global::ProtoBuf.ProtoReader.NoteObject(item, reader);
			}
			return item;
		}

		#endregion

	}
}
