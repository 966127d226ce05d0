/*
 * Hand-coded protobuf-net write and read routines for the Serializers type model, covering club
 * and subscription enums, three event shapes, the feature manifest and its response envelope, and
 * the Error hierarchy. Each Write emits fields in ascending number order and leaves out null
 * strings and null nested objects, while value-type fields are always written. Each Read loops
 * over field headers until the reader reports 0, creates the target object only when it first
 * needs it, registers it with NoteObject, and skips unknown field numbers. Nested messages are
 * bracketed by StartSubItem and EndSubItem, whose tokens must be paired in strict nesting order.
 */
namespace Dice.Client
{
	using ProtoBuf;
	using ProtoBuf.Meta;
	using System;
	using System.Collections.Generic;
	using TorneVik.Common;
	using TorneVik.Common.Enums;

	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Writes field 1 as a varint, but only for the values 0, 1 and 2. Any other value, such as
		/// a cast 3 or combined bits, reaches ThrowEnumException, so each new member value needs
		/// its own branch here and in the matching Read.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.ClubMembershipRoles a, ProtoWriter b)
		{
			// The header goes out before the value is checked, so an out-of-range value fails
			// after field 1 has already been started in the writer.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			if (a == (TorneVik.Common.Enums.ClubMembershipRoles)0) {
				ProtoBuf.ProtoWriter.WriteInt32((int)0, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubMembershipRoles)1) {
				ProtoBuf.ProtoWriter.WriteInt32((int)1, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubMembershipRoles)2) {
				ProtoBuf.ProtoWriter.WriteInt32((int)2, b);
			}
			else {
				ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)a);
			}
		}

		/// <summary>
		/// Unlike Write, this consumes no field header; the caller must already have read it. The
		/// incoming value a is ignored, and the result depends only on the varint, so 2 maps back
		/// to member 2 and 7 goes to ThrowEnumException.
		/// </summary>
		private static TorneVik.Common.Enums.ClubMembershipRoles Read(TorneVik.Common.Enums.ClubMembershipRoles a, ProtoReader b)
		{
			TorneVik.Common.Enums.ClubMembershipRoles result = (TorneVik.Common.Enums.ClubMembershipRoles)0;
			int num = b.ReadInt32();
			switch (num) {
				case 0:
					result = (TorneVik.Common.Enums.ClubMembershipRoles)0;
					break;
				case 1:
					result = (TorneVik.Common.Enums.ClubMembershipRoles)1;
					break;
				case 2:
					result = (TorneVik.Common.Enums.ClubMembershipRoles)2;
					break;
				default:
					b.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubMembershipRoles), num);
					break;
			}
			return result;
		}

		/// <summary>
		/// Same closed-set pattern as ClubMembershipRoles, widened to the four values 0 through 3;
		/// anything else is refused.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.ClubMembershipUpdates a, ProtoWriter b)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			if (a == (TorneVik.Common.Enums.ClubMembershipUpdates)0) {
				ProtoBuf.ProtoWriter.WriteInt32((int)0, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubMembershipUpdates)1) {
				ProtoBuf.ProtoWriter.WriteInt32((int)1, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubMembershipUpdates)2) {
				ProtoBuf.ProtoWriter.WriteInt32((int)2, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubMembershipUpdates)3) {
				ProtoBuf.ProtoWriter.WriteInt32((int)3, b);
			}
			else {
				ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)a);
			}
		}

		/// <summary>
		/// Maps the varint 0 to 3 back to the enum; a stored value outside that range, for example
		/// 4, is reported through ThrowEnumException.
		/// </summary>
		private static TorneVik.Common.Enums.ClubMembershipUpdates Read(TorneVik.Common.Enums.ClubMembershipUpdates a, ProtoReader b)
		{
			TorneVik.Common.Enums.ClubMembershipUpdates result = (TorneVik.Common.Enums.ClubMembershipUpdates)0;
			int num = b.ReadInt32();
			switch (num) {
				case 0:
					result = (TorneVik.Common.Enums.ClubMembershipUpdates)0;
					break;
				case 1:
					result = (TorneVik.Common.Enums.ClubMembershipUpdates)1;
					break;
				case 2:
					result = (TorneVik.Common.Enums.ClubMembershipUpdates)2;
					break;
				case 3:
					result = (TorneVik.Common.Enums.ClubMembershipUpdates)3;
					break;
				default:
					b.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubMembershipUpdates), num);
					break;
			}
			return result;
		}

		/// <summary>
		/// Flag enum: the value is cast straight to int with no check, so any bit combination, e.g.
		/// 1 | 4 = 5, is written as 5. A negative value takes the standard ten-byte int32 varint
		/// form.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.ClubPerkFlags a, ProtoWriter b)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32((int)a, b);
		}

		/// <summary>
		/// Accepts whatever int arrives, including bits no member defines, so unknown flags survive
		/// a round trip.
		/// </summary>
		private static TorneVik.Common.Enums.ClubPerkFlags Read(TorneVik.Common.Enums.ClubPerkFlags a, ProtoReader b)
		{
			return (TorneVik.Common.Enums.ClubPerkFlags)b.ReadInt32();
		}

		/// <summary>
		/// Closed set 0, 1, 2 checked branch by branch; other values are rejected before any value
		/// is written.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.ClubRequestStatuses a, ProtoWriter b)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			if (a == (TorneVik.Common.Enums.ClubRequestStatuses)0) {
				ProtoBuf.ProtoWriter.WriteInt32((int)0, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubRequestStatuses)1) {
				ProtoBuf.ProtoWriter.WriteInt32((int)1, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubRequestStatuses)2) {
				ProtoBuf.ProtoWriter.WriteInt32((int)2, b);
			}
			else {
				ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)a);
			}
		}

		/// <summary>
		/// Varints 0 to 2 become the enum; any other number, e.g. 3, is rejected.
		/// </summary>
		private static TorneVik.Common.Enums.ClubRequestStatuses Read(TorneVik.Common.Enums.ClubRequestStatuses a, ProtoReader b)
		{
			TorneVik.Common.Enums.ClubRequestStatuses result = (TorneVik.Common.Enums.ClubRequestStatuses)0;
			int num = b.ReadInt32();
			switch (num) {
				case 0:
					result = (TorneVik.Common.Enums.ClubRequestStatuses)0;
					break;
				case 1:
					result = (TorneVik.Common.Enums.ClubRequestStatuses)1;
					break;
				case 2:
					result = (TorneVik.Common.Enums.ClubRequestStatuses)2;
					break;
				default:
					b.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubRequestStatuses), num);
					break;
			}
			return result;
		}

		/// <summary>
		/// Only 0 and 1 are valid here; a value of 2 throws on write.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.ClubTypes a, ProtoWriter b)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			if (a == (TorneVik.Common.Enums.ClubTypes)0) {
				ProtoBuf.ProtoWriter.WriteInt32((int)0, b);
			}
			else if (a == (TorneVik.Common.Enums.ClubTypes)1) {
				ProtoBuf.ProtoWriter.WriteInt32((int)1, b);
			}
			else {
				ProtoBuf.ProtoWriter.ThrowEnumException(b, (object)a);
			}
		}

		/// <summary>
		/// Reads 0 or 1 back; a value of 2 or more, or a negative one, is refused.
		/// </summary>
		private static TorneVik.Common.Enums.ClubTypes Read(TorneVik.Common.Enums.ClubTypes a, ProtoReader b)
		{
			TorneVik.Common.Enums.ClubTypes result = (TorneVik.Common.Enums.ClubTypes)0;
			int num = b.ReadInt32();
			switch (num) {
				case 0:
					result = (TorneVik.Common.Enums.ClubTypes)0;
					break;
				case 1:
					result = (TorneVik.Common.Enums.ClubTypes)1;
					break;
				default:
					b.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubTypes), num);
					break;
			}
			return result;
		}

		/// <summary>
		/// Written as a raw int like ClubPerkFlags, so combined flags pass without validation.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.SubscriptionFlags a, ProtoWriter b)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32((int)a, b);
		}

		/// <summary>
		/// No range check: the int is cast back as is.
		/// </summary>
		private static TorneVik.Common.Enums.SubscriptionFlags Read(TorneVik.Common.Enums.SubscriptionFlags a, ProtoReader b)
		{
			return (TorneVik.Common.Enums.SubscriptionFlags)b.ReadInt32();
		}

		/// <summary>
		/// Same unchecked flag encoding as SubscriptionFlags, field 1 as a varint.
		/// </summary>
		private static void Write(TorneVik.Common.Enums.SubscriptionGrantFlags a, ProtoWriter b)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32((int)a, b);
		}

		/// <summary>
		/// Any int becomes a SubscriptionGrantFlags value, defined or not.
		/// </summary>
		private static TorneVik.Common.Enums.SubscriptionGrantFlags Read(TorneVik.Common.Enums.SubscriptionGrantFlags a, ProtoReader b)
		{
			return (TorneVik.Common.Enums.SubscriptionGrantFlags)b.ReadInt32();
		}

		/// <summary>
		/// The exact-type check rejects any subclass of ClubEvent. ClubId, Type and Base64Data go
		/// out as length-delimited fields 1, 2 and 3. A null property is omitted entirely, so the
		/// reader leaves it at whatever the new object holds.
		/// </summary>
		private static void Write(TorneVik.Common.ClubEvent a, ProtoWriter b)
		{
			if (((object)a).GetType() != (object)typeof(TorneVik.Common.ClubEvent))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.ClubEvent), ((object)a).GetType());
			}
			string z = a.ClubId;
			if (z != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(z, b);
			}
			string text = a.Type;
			if (text != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text, b);
			}
			string text2 = a.Base64Data;
			if (text2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text2, b);
			}
		}

		/// <summary>
		/// Each case builds the ClubEvent on first use when the caller passed null, and registers
		/// it with NoteObject before filling it. If a field number appears twice, the later string
		/// overwrites the earlier one.
		/// </summary>
		private static TorneVik.Common.ClubEvent Read(TorneVik.Common.ClubEvent a, ProtoReader b)
		{
			for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader())
			{
				string text;
				switch (num)
				{
					case 1:
						if ((object)a == null)
						{
							a = new TorneVik.Common.ClubEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						text = b.ReadString();
						if (text != null)
						{
							a.ClubId = text;
						}
						break;

					case 2:
						if ((object)a == null)
						{
							a = new TorneVik.Common.ClubEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						text = b.ReadString();
						if (text != null)
						{
							a.Type = text;
						}
						break;

					case 3:
						if ((object)a == null)
						{
							a = new TorneVik.Common.ClubEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						text = b.ReadString();
						if (text != null)
						{
							a.Base64Data = text;
						}
						break;

					// Unknown field numbers are skipped with SkipField, so a message carrying
					// extra fields still parses into the known properties.
					default:
						if ((object)a == null)
						{
							a = new TorneVik.Common.ClubEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						b.SkipField();
						break;

				}
			}
			// A message with no fields at all still returns a fresh instance rather than null.
			if ((object)a == null)
			{
				a = new TorneVik.Common.ClubEvent();
				ProtoBuf.ProtoReader.NoteObject((object)a, b);
			}
			return a;
		}

		/// <summary>
		/// Same three-string layout as ClubEvent, with Channel in field 1. Only the exact
		/// RawServerEvent type is allowed.
		/// </summary>
		private static void Write(TorneVik.Common.RawServerEvent a, ProtoWriter b)
		{
			if (((object)a).GetType() != (object)typeof(TorneVik.Common.RawServerEvent))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.RawServerEvent), ((object)a).GetType());
			}
			string text = a.Channel;
			if (text != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text, b);
			}
			string text2 = a.Type;
			if (text2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text2, b);
			}
			string text3 = a.Base64Data;
			if (text3 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text3, b);
			}
		}

		/// <summary>
		/// Same lazy-create, fill, skip-unknown loop as the ClubEvent reader, writing into Channel,
		/// Type and Base64Data.
		/// </summary>
		private static TorneVik.Common.RawServerEvent Read(TorneVik.Common.RawServerEvent a, ProtoReader b)
		{
			for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader()) {
				switch (num) {
					case 1: {
						if ((object)a == null) {
							a = new TorneVik.Common.RawServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text = b.ReadString();
						if (text != null) {
							a.Channel = text;
						}
						break;
					}
					case 2: {
						if ((object)a == null) {
							a = new TorneVik.Common.RawServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text2 = b.ReadString();
						if (text2 != null) {
							a.Type = text2;
						}
						break;
					}
					case 3: {
						if ((object)a == null) {
							a = new TorneVik.Common.RawServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text3 = b.ReadString();
						if (text3 != null) {
							a.Base64Data = text3;
						}
						break;
					}
					default: {
						if ((object)a == null) {
							a = new TorneVik.Common.RawServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						b.SkipField();
						break;
					}
				}
			}
			// With an empty message the loop never runs, so the instance is created here.
			if ((object)a == null) {
				a = new TorneVik.Common.RawServerEvent();
				ProtoBuf.ProtoReader.NoteObject((object)a, b);
			}
			return a;
		}

		/// <summary>
		/// UserId is an int, so field 1 is always emitted, even when it is 0. Only Type and
		/// Base64Data are optional.
		/// </summary>
		private static void Write(TorneVik.Common.ServerEvent a, ProtoWriter b)
		{
			if (((object)a).GetType() != (object)typeof(TorneVik.Common.ServerEvent))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.ServerEvent), ((object)a).GetType());
			}
			int value = a.UserId;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32(value, b);
			string text = a.Type;
			if (text != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text, b);
			}
			string text2 = a.Base64Data;
			if (text2 != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text2, b);
			}
		}

		private static TorneVik.Common.ServerEvent Read(TorneVik.Common.ServerEvent a, ProtoReader b)
		{
			for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader()) {
				switch (num) {
					case 1: {
						if ((object)a == null) {
							a = new TorneVik.Common.ServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						// Assigned unconditionally; if field 1 repeats, the last varint read wins.
						int num2 = b.ReadInt32();
						a.UserId = num2;
						break;
					}
					case 2: {
						if ((object)a == null) {
							a = new TorneVik.Common.ServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text = b.ReadString();
						if (text != null) {
							a.Type = text;
						}
						break;
					}
					case 3: {
						if ((object)a == null) {
							a = new TorneVik.Common.ServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text2 = b.ReadString();
						if (text2 != null) {
							a.Base64Data = text2;
						}
						break;
					}
					default: {
						if ((object)a == null) {
							a = new TorneVik.Common.ServerEvent();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						b.SkipField();
						break;
					}
				}
			}
			// Guarantees a non-null ServerEvent even for an empty message.
			if ((object)a == null) {
				a = new TorneVik.Common.ServerEvent();
				ProtoBuf.ProtoReader.NoteObject((object)a, b);
			}
			return a;
		}

		/// <summary>
		/// Each set entry becomes its own field-1 string, in the unpacked repeated form, in
		/// whatever order the HashSet enumerates. A null set and an empty set both produce no
		/// bytes, so the reader cannot tell them apart.
		/// </summary>
		private static void Write(TorneVik.Common.FeatureManifestResponse a, ProtoWriter b)
		{
			if (((object)a).GetType() != (object)typeof(TorneVik.Common.FeatureManifestResponse))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.FeatureManifestResponse), ((object)a).GetType());
			}
			System.Collections.Generic.HashSet<string> manifest = a.Manifest;
			if (manifest != null)
			{
				System.Collections.Generic.HashSet<string>.Enumerator enumerator = manifest.GetEnumerator();
				while (enumerator.MoveNext()) {
					string current = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
					ProtoBuf.ProtoWriter.WriteString(current, b);
				}
			}
		}

		/// <summary>
		/// Field 1 is repeated: the inner do/while keeps adding strings while the next header is
		/// the same field number. A later, non-adjacent run of field 1 re-enters this branch and
		/// adds to the same set. HashSet.Add drops repeats, so the wire values "x", "y", "x" yield
		/// a set of two.
		/// </summary>
		private static TorneVik.Common.FeatureManifestResponse Read(TorneVik.Common.FeatureManifestResponse a, ProtoReader b)
		{
			for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader()) {
				if (num != 1) {
					if ((object)a == null) {
						a = new TorneVik.Common.FeatureManifestResponse();
						ProtoBuf.ProtoReader.NoteObject((object)a, b);
					}
					b.SkipField();
				}
				else {
					if ((object)a == null) {
						a = new TorneVik.Common.FeatureManifestResponse();
						ProtoBuf.ProtoReader.NoteObject((object)a, b);
					}
					// hashSet keeps the original reference so that, after reading, the code can
					// tell whether a new set was created.
					System.Collections.Generic.HashSet<string> manifest = a.Manifest;
					System.Collections.Generic.HashSet<string> hashSet = manifest;
					if (manifest == null) {
						manifest = new System.Collections.Generic.HashSet<string>();
					}
					int fieldNumber = b.FieldNumber;
					do {
						manifest.Add(b.ReadString());
					} while (b.TryReadFieldHeader(fieldNumber));
					// If the existing set was filled in place, the two references match and no
					// assignment is needed; only a newly created set is stored back into Manifest.
					hashSet = ((hashSet == manifest) ? null : manifest);
					if (hashSet != null) {
						a.Manifest = hashSet;
					}
				}
			}
			if ((object)a == null) {
				a = new TorneVik.Common.FeatureManifestResponse();
				ProtoBuf.ProtoReader.NoteObject((object)a, b);
			}
			return a;
		}

		/// <summary>
		/// Envelope layout: Error is a nested message in field 1, IsSuccess is always written as
		/// field 2, and Trace is field 3 when not null. The payload is nested in field 101, which
		/// leaves the low numbers to the base Response fields.
		/// </summary>
		private static void Write(Response<FeatureManifestResponse> a, ProtoWriter b)
		{
			if (((object)a).GetType() != (object)typeof(Response<FeatureManifestResponse>))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Response<FeatureManifestResponse>), ((object)a).GetType());
			}
			TorneVik.Common.Error error = ((Response)a).Error;
			ProtoBuf.SubItemToken value;
			if (error != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
				// The token returned by StartSubItem must reach the matching EndSubItem; the
				// nested Write must run between the two calls.
				value = ProtoBuf.ProtoWriter.StartSubItem((object)error, b);
				Write(error, b);
				ProtoBuf.ProtoWriter.EndSubItem(value, b);
			}
			bool isSuccess = ((Response)a).IsSuccess;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, b);
			string text = ((Response)a).Trace;
			if (text != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(text, b);
			}
			TorneVik.Common.FeatureManifestResponse data = a.Data;
			if (data != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, b);
				value = ProtoBuf.ProtoWriter.StartSubItem((object)data, b);
				Write(data, b);
				ProtoBuf.ProtoWriter.EndSubItem(value, b);
			}
		}

		/// <summary>
		/// Nested fields pass the current Error or Data into the inner reader, so a repeated field
		/// 1 or 101 merges into the same object instead of replacing it. Only a non-null inner
		/// result is stored back.
		/// </summary>
		private static Response<TorneVik.Common.FeatureManifestResponse> Read(Response<TorneVik.Common.FeatureManifestResponse> a, ProtoReader b)
		{
			for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader()) {
				switch (num) {
					case 1: {
						if ((object)a == null) {
							a = new Response<TorneVik.Common.FeatureManifestResponse>();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						TorneVik.Common.Error error = ((Response)a).Error;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						TorneVik.Common.Error result = Read(error, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						error = result;
						if (error != null) {
							((Response)a).Error = error;
						}
						break;
					}
					case 2: {
						if ((object)a == null) {
							a = new Response<TorneVik.Common.FeatureManifestResponse>();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						// IsSuccess is set from the wire whenever field 2 appears; if field 2 is
						// absent, the new object keeps its default.
						bool isSuccess = b.ReadBoolean();
						((Response)a).IsSuccess = isSuccess;
						break;
					}
					case 3: {
						if ((object)a == null) {
							a = new Response<TorneVik.Common.FeatureManifestResponse>();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text = b.ReadString();
						if (text != null) {
							((Response)a).Trace = text;
						}
						break;
					}
					case 101: {
						if ((object)a == null) {
							a = new Response<TorneVik.Common.FeatureManifestResponse>();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						TorneVik.Common.FeatureManifestResponse data = a.Data;
						ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(b);
						TorneVik.Common.FeatureManifestResponse result2 = Read(data, b);
						ProtoBuf.ProtoReader.EndSubItem(token2, b);
						data = result2;
						if (data != null) {
							a.Data = data;
						}
						break;
					}
					default: {
						if ((object)a == null) {
							a = new Response<TorneVik.Common.FeatureManifestResponse>();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						b.SkipField();
						break;
					}
				}
			}
			if ((object)a == null) {
				a = new Response<TorneVik.Common.FeatureManifestResponse>();
				ProtoBuf.ProtoReader.NoteObject((object)a, b);
			}
			return a;
		}

		/// <summary>
		/// A FacebookError is first written as a nested field 100 holding its complete
		/// serialization. The base fields 1 to 4 are then also written at the outer level, so those
		/// values appear twice for that subtype. Any other subclass of Error is rejected.
		/// </summary>
		private static void Write(TorneVik.Common.Error a, ProtoWriter b)
		{
			TorneVik.Common.FacebookError facebookError = a as TorneVik.Common.FacebookError;
			ProtoBuf.SubItemToken value;
			if (a is TorneVik.Common.FacebookError) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, b);
				// The subtype sub-item is started with a null object, unlike the Data and Error
				// sub-items in the Response writer.
				value = ProtoBuf.ProtoWriter.StartSubItem((object)null, b);
				Write(facebookError, b);
				ProtoBuf.ProtoWriter.EndSubItem(value, b);
			}
			else if (((object)a).GetType() != (object)typeof(TorneVik.Common.Error)) {
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Error), ((object)a).GetType());
			}
			// ErrorCode and StatusCode are value types and are always written; StatusCode is
			// written as its int value.
			int errorCode = a.ErrorCode;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32(errorCode, b);
			System.Net.HttpStatusCode statusCode = a.StatusCode;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32((int)statusCode, b);
			string message = a.Message;
			if (message != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(message, b);
			}
			string stackTrace = a.StackTrace;
			if (stackTrace != null) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(stackTrace, b);
			}
		}

		/// <summary>
		/// Reads base fields 1 to 4 into an Error, and switches to FacebookError when field 100 is
		/// met. From Write's output, field 100 comes first while a is still null, so the subtype
		/// reader gets null. The later outer fields 1 to 4 then land on the FacebookError it
		/// returned.
		/// </summary>
		private static TorneVik.Common.Error Read(TorneVik.Common.Error a, ProtoReader b)
		{
			for (int num = b.ReadFieldHeader(); num > 0; num = b.ReadFieldHeader()) {
				switch (num) {
					case 1: {
						if ((object)a == null) {
							a = new TorneVik.Common.Error();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						int num2 = b.ReadInt32();
						a.ErrorCode = num2;
						break;
					}
					case 2: {
						if ((object)a == null) {
							a = new TorneVik.Common.Error();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						// Any int becomes an HttpStatusCode, including codes with no named member,
						// such as 999.
						System.Net.HttpStatusCode statusCode = (System.Net.HttpStatusCode)b.ReadInt32();
						a.StatusCode = statusCode;
						break;
					}
					case 3: {
						if ((object)a == null) {
							a = new TorneVik.Common.Error();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text = b.ReadString();
						if (text != null) {
							a.Message = text;
						}
						break;
					}
					case 4: {
						if ((object)a == null) {
							a = new TorneVik.Common.Error();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						string text2 = b.ReadString();
						if (text2 != null) {
							a.StackTrace = text2;
						}
						break;
					}
					case 100: {
						// If a plain Error was already built from earlier fields, Merge carries
						// its values into a new FacebookError so those fields are kept once the
						// object is upgraded.
						if ((object)a != null && !((object)a is TorneVik.Common.FacebookError)) {
							ProtoBuf.ProtoReader protoReader = b;
							TorneVik.Common.Error arg = a;
							TorneVik.Common.FacebookError base_ = new TorneVik.Common.FacebookError();
							ProtoBuf.ProtoReader.NoteObject((object)base_, b);
							a = (TorneVik.Common.Error)(object)ProtoBuf.ProtoReader.Merge(protoReader, (object)arg, (object)base_);
						}
						// At this point a is null or already a FacebookError, so the cast
						// succeeds, and the value is passed to the subtype reader inside its own
						// sub-item.
						TorneVik.Common.FacebookError a2 = (TorneVik.Common.FacebookError)(object)a;
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						TorneVik.Common.FacebookError result = Read(a2, b);
						ProtoBuf.ProtoReader.EndSubItem(token, b);
						a = result;
						break;
					}
					default: {
						if ((object)a == null) {
							a = new TorneVik.Common.Error();
							ProtoBuf.ProtoReader.NoteObject((object)a, b);
						}
						b.SkipField();
						break;
					}
				}
			}
			// An empty message yields a plain Error, not the subtype.
			if ((object)a == null) {
				a = new TorneVik.Common.Error();
				ProtoBuf.ProtoReader.NoteObject((object)a, b);
			}
			return a;
		}

		/// <summary>
		/// Writes the inherited fields 1 to 4 with the same rules as the base writer, then always
		/// adds FacebookErrorCode as varint field 101, even when it is 0. The exact-type check
		/// rejects any further subclass.
		/// </summary>
		private static void Write(TorneVik.Common.FacebookError a, ProtoWriter b)
		{
			if (((object)a).GetType() != (object)typeof(TorneVik.Common.FacebookError))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.FacebookError), ((object)a).GetType());
			}
			int errorCode = ((TorneVik.Common.Error)a).ErrorCode;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32(errorCode, b);
			System.Net.HttpStatusCode statusCode = ((TorneVik.Common.Error)a).StatusCode;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32((int)statusCode, b);
			string message = ((TorneVik.Common.Error)a).Message;
			if (message != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(message, b);
			}
			string stackTrace = ((TorneVik.Common.Error)a).StackTrace;
			if (stackTrace != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
				ProtoBuf.ProtoWriter.WriteString(stackTrace, b);
			}
			int facebookErrorCode = a.FacebookErrorCode;
			ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.Variant, b);
			ProtoBuf.ProtoWriter.WriteInt32(facebookErrorCode, b);
		}
	}
}
