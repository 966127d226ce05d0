/*
 * Converts club request objects, a user-club response and response envelopes to and from the
 * protobuf wire format, using protobuf-net's ProtoWriter and ProtoReader. Each Write overload
 * first checks the exact runtime type. It then emits fields in ascending field-number order,
 * skipping null references and nullables without a value, and hands nested objects to the matching
 * Write overload inside a length-prefixed sub-item. Each Read overload loops over field headers
 * until none remain, creates its target lazily on the first field, merges each field into it and
 * skips unknown fields. Enums map to fixed integers through explicit switches, so any other value
 * throws instead of being sent or accepted.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;

using System.Collections.Generic;

using TorneVik.Common;
using TorneVik.Common.Enums;
using TorneVik.Common.Modules.Clubs;
using TorneVik.Client.Services;


namespace Dice.Client {
    public sealed partial class Serializers : TypeModel {
        #pragma warning disable CS0675 // bitwise-or on signed
        #pragma warning disable CS0169 // never used fields
        #pragma warning disable CS0649 // never assigned field
        /// <summary>
        /// Serializes a CreateClubRequest as fields 1 to 4. Name and Image are left out when null,
        /// while Type and IsPremiumImage are always written, so a false flag or a Public type still
        /// goes on the wire.
        /// </summary>
        private static void Write(CreateClubRequest obj, ProtoWriter writer) {
            // Only the exact CreateClubRequest type is accepted. A derived instance throws,
            // because this method writes only the four fields it knows and would drop any extra
            // state a subclass carries.
            if (((object)obj).GetType() != typeof(CreateClubRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(CreateClubRequest), ((object)obj).GetType());
            { // Name
                var __val = obj.Name;
                if (__val != null) {
                    // Field 1 uses the length-delimited wire type. An empty string is still
                    // written, with length zero; only null is skipped.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
            { // Type
                var __val = obj.Type;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                // Enum values are mapped explicitly: Public becomes 0 and Private becomes 1. Any
                // other value, such as one cast from an integer, reaches the default branch and
                // throws instead of being written.
                switch (__val) { // Type - (enum-as-int)
                    case ClubTypes.Public:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case ClubTypes.Private:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, __val);
                        break;
                }
            }
            { // Image
                var __val = obj.Image;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
            { // IsPremiumImage
                var __val = obj.IsPremiumImage;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(__val, writer);
            }
        }
        /// <summary>
        /// Deserializes a CreateClubRequest, merging into obj when the caller passes one. Fields
        /// absent from the stream keep whatever value obj already held.
        /// </summary>
        private static CreateClubRequest Read(CreateClubRequest obj, ProtoReader reader) {
            // Holds the decoded enum between the switch and the assignment. It starts at the
            // enum's default, and each valid field 2 overwrites it.
            ClubTypes __calc_Type = default(ClubTypes);
            // ReadFieldHeader returns zero at the end of the message or sub-item, which ends the
            // loop. A field repeated in the stream is simply read again, and the last value wins.
            while (reader.ReadFieldHeader() > 0) { switch (reader.FieldNumber) {
                // Each case first creates obj if no earlier field has done so. A null input
                // therefore becomes a fresh CreateClubRequest, registered with the reader through
                // NoteObject before it is filled.
                case 1: {
                    // Name
                    if (obj == null) ProtoReader.NoteObject(obj = new CreateClubRequest(), reader);
                    var __val = obj.Name;
                    __val = reader.ReadString();
                    // A null from ReadString leaves the existing Name untouched rather than
                    // clearing it.
                    if (__val != null) obj.Name = __val;
                    continue;
                }
                case 2: {
                    // Type
                    if (obj == null) ProtoReader.NoteObject(obj = new CreateClubRequest(), reader);
                    var __val = obj.Type;
                        var __tmp = reader.ReadInt32();
                        // The wire integer is mapped back with the same table the writer uses: 0
                        // gives Public and 1 gives Private. A value such as 2 throws, so an
                        // unknown club type is rejected rather than stored.
                        switch ((int)__tmp) { // enum-as-int
                            case (int)0: __calc_Type = ClubTypes.Public; break;
                            case (int)1: __calc_Type = ClubTypes.Private; break;
                            default: reader.ThrowEnumException(typeof(ClubTypes), (int)__tmp); break;
                        }
                    __val = (ClubTypes)__calc_Type; // enum-as-int
                    obj.Type = __val;
                    continue;
                }
                case 3: {
                    // Image
                    if (obj == null) ProtoReader.NoteObject(obj = new CreateClubRequest(), reader);
                    var __val = obj.Image;
                    __val = reader.ReadString();
                    if (__val != null) obj.Image = __val;
                    continue;
                }
                case 4: {
                    // IsPremiumImage
                    if (obj == null) ProtoReader.NoteObject(obj = new CreateClubRequest(), reader);
                    var __val = obj.IsPremiumImage;
                    __val = reader.ReadBoolean();
                    obj.IsPremiumImage = __val;
                    continue;
                }
                // Unknown field numbers are skipped, so a message carrying extra fields still
                // parses. obj is created first, so even a message made only of such fields yields
                // an instance.
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new CreateClubRequest(), reader);
                    reader.SkipField();
                    continue;
                }
            } }
            // Handles an empty message. With no fields read, the loop never created obj, so a
            // default instance is created here and returned instead of null.
            if (obj == null) ProtoReader.NoteObject(obj = new CreateClubRequest(), reader);
            return obj;
        }
        /// <summary>
        /// Serializes a SearchClubsRequest. Unlike the create request, its Type is nullable, and
        /// field 2 is written only when it has a value, so a search without a type filter omits the
        /// field entirely.
        /// </summary>
        private static void Write(SearchClubsRequest obj, ProtoWriter writer) {
            if (((object)obj).GetType() != typeof(SearchClubsRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(SearchClubsRequest), ((object)obj).GetType());
            { // Name
                var __val = obj.Name;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
            { // Type
                var __val = obj.Type;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    // The nullable is cast to ClubTypes only after the null check, so the cast
                    // always has a value. The same 0/1 mapping as the create request applies.
                    switch ((ClubTypes)__val) { // Type - (enum-as-int)
                        case ClubTypes.Public:
                            ProtoWriter.WriteInt32((int)0, writer);
                            break;
                        case ClubTypes.Private:
                            ProtoWriter.WriteInt32((int)1, writer);
                            break;
                        default:
                            ProtoWriter.ThrowEnumException(writer, (ClubTypes)__val);
                            break;
                    }
                }
            }
            { // Token
                var __val = obj.Token;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
        }
        /// <summary>
        /// Deserializes a SearchClubsRequest with the same lazy creation, merge and skip rules as
        /// the create request.
        /// </summary>
        private static SearchClubsRequest Read(SearchClubsRequest obj, ProtoReader reader) {
            ClubTypes __calc_Type = default(ClubTypes);
            while (reader.ReadFieldHeader() > 0) { switch (reader.FieldNumber) {
                case 1: {
                    // Name
                    if (obj == null) ProtoReader.NoteObject(obj = new SearchClubsRequest(), reader);
                    var __val = obj.Name;
                    __val = reader.ReadString();
                    if (__val != null) obj.Name = __val;
                    continue;
                }
                case 2: {
                    // Type
                    if (obj == null) ProtoReader.NoteObject(obj = new SearchClubsRequest(), reader);
                    var __val = obj.Type;
                        var __tmp = reader.ReadInt32();
                        switch ((int)__tmp) { // enum-as-int
                            case (int)0: __calc_Type = ClubTypes.Public; break;
                            case (int)1: __calc_Type = ClubTypes.Private; break;
                            default: reader.ThrowEnumException(typeof(ClubTypes), (int)__tmp); break;
                        }
                    // Any field 2 on the wire yields a non-null Type, even when its value is 0
                    // (Public). Type stays null only when field 2 is absent.
                    __val = (ClubTypes?)__calc_Type; // enum-as-int
                    obj.Type = __val;
                    continue;
                }
                case 3: {
                    // Token
                    if (obj == null) ProtoReader.NoteObject(obj = new SearchClubsRequest(), reader);
                    var __val = obj.Token;
                    __val = reader.ReadString();
                    if (__val != null) obj.Token = __val;
                    continue;
                }
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new SearchClubsRequest(), reader);
                    reader.SkipField();
                    continue;
                }
            } }
            if (obj == null) ProtoReader.NoteObject(obj = new SearchClubsRequest(), reader);
            return obj;
        }
        /// <summary>
        /// Serializes an UpdateClubMembershipRequest: the action as field 1, each user id as its
        /// own field 2 entry, and the optional new leader as field 3.
        /// </summary>
        private static void Write(UpdateClubMembershipRequest obj, ProtoWriter writer) {
            if (((object)obj).GetType() != typeof(UpdateClubMembershipRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(UpdateClubMembershipRequest), ((object)obj).GetType());
            { // Action
                var __val = obj.Action;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                // Action values map to 0 through 3 in the order None, Promote, Demote, Remove.
                // None is written explicitly as 0 rather than omitted.
                switch (__val) { // Action - (enum-as-int)
                    case ClubMembershipUpdates.None:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case ClubMembershipUpdates.Promote:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case ClubMembershipUpdates.Demote:
                        ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    case ClubMembershipUpdates.Remove:
                        ProtoWriter.WriteInt32((int)3, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, __val);
                        break;
                }
            }
            { // UserIds
                var __val = obj.UserIds;
                if (__val != null) {
                    var __to = __val;
                    // The list is written unpacked, with a field header for each id, so ids 5 and
                    // 7 become two separate field 2 entries. An empty list writes nothing and
                    // looks the same on the wire as null.
                    foreach (int __item in __to) {
                        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                        ProtoWriter.WriteInt32(__item, writer);
                    }
                }
            }
            { // NewLeaderId
                // NewLeaderId is nullable. Only a value is written, cast to int after the null
                // check.
                var __val = obj.NewLeaderId;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                    ProtoWriter.WriteInt32((int)__val, writer);
                }
            }
        }
        /// <summary>
        /// Deserializes an UpdateClubMembershipRequest. UserIds entries are appended to any list
        /// obj already has, so reading into an existing object adds ids rather than replacing them.
        /// </summary>
        private static UpdateClubMembershipRequest Read(UpdateClubMembershipRequest obj, ProtoReader reader) {
            ClubMembershipUpdates __calc_Action = default(ClubMembershipUpdates);
            while (reader.ReadFieldHeader() > 0) { switch (reader.FieldNumber) {
                case 1: {
                    // Action
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubMembershipRequest(), reader);
                    var __val = obj.Action;
                        var __tmp = reader.ReadInt32();
                        switch ((int)__tmp) { // enum-as-int
                            case (int)0: __calc_Action = ClubMembershipUpdates.None; break;
                            case (int)1: __calc_Action = ClubMembershipUpdates.Promote; break;
                            case (int)2: __calc_Action = ClubMembershipUpdates.Demote; break;
                            case (int)3: __calc_Action = ClubMembershipUpdates.Remove; break;
                            default: reader.ThrowEnumException(typeof(ClubMembershipUpdates), (int)__tmp); break;
                        }
                    __val = (ClubMembershipUpdates)__calc_Action; // enum-as-int
                    obj.Action = __val;
                    continue;
                }
                case 2: {
                    // UserIds
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubMembershipRequest(), reader);
                    var __val = obj.UserIds;
                        // A list is created only when the property is null; otherwise the current
                        // list is filled in place.
                        if (__val == null) __val = new List<int>();
                        // Both repeated encodings are accepted. A length-delimited wire type means
                        // a packed block of varints, read until the sub-item ends; any other wire
                        // type means unpacked entries read one at a time.
                        if(reader.WireType == WireType.String) { // packed
                            var __token = ProtoReader.StartSubItem(reader); // start subitem
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                                __val.Add(reader.ReadInt32());
                            ProtoReader.EndSubItem(__token, reader); // end subitem
                        } else {
                            var fieldNumber = reader.FieldNumber;
                            // TryReadFieldHeader consumes the next header only if it carries the
                            // same field number, so consecutive unpacked ids are gathered in one
                            // pass. A header with another number is left for the outer loop.
                            do { __val.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        // When the ids went into the list the property already held, the local
                        // reference is cleared so the property is not reassigned to itself. Only a
                        // newly created list is stored.
                        if (object.ReferenceEquals(__val, obj.UserIds)) {
                            __val = (List<int>)null;
                        }
                    if (__val != null) obj.UserIds = __val;
                    continue;
                }
                case 3: {
                    // NewLeaderId
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubMembershipRequest(), reader);
                    var __val = obj.NewLeaderId;
                    // A field 3 on the wire always produces a value, so NewLeaderId becomes
                    // non-null even for 0. It stays null only when field 3 is absent.
                    __val = reader.ReadInt32();
                    obj.NewLeaderId = __val;
                    continue;
                }
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubMembershipRequest(), reader);
                    reader.SkipField();
                    continue;
                }
            } }
            if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubMembershipRequest(), reader);
            return obj;
        }
        /// <summary>
        /// Serializes an UpdateClubRequest with the same field numbers, null handling and enum
        /// mapping as CreateClubRequest, so the two messages share one wire layout.
        /// </summary>
        private static void Write(UpdateClubRequest obj, ProtoWriter writer) {
            if (((object)obj).GetType() != typeof(UpdateClubRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(UpdateClubRequest), ((object)obj).GetType());
            { // Name
                var __val = obj.Name;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
            { // Type
                var __val = obj.Type;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                switch (__val) { // Type - (enum-as-int)
                    case ClubTypes.Public:
                        ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case ClubTypes.Private:
                        ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, __val);
                        break;
                }
            }
            { // Image
                var __val = obj.Image;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
            { // IsPremiumImage
                var __val = obj.IsPremiumImage;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(__val, writer);
            }
        }
        /// <summary>
        /// Deserializes an UpdateClubRequest with the same merge rules and enum table as the create
        /// request.
        /// </summary>
        private static UpdateClubRequest Read(UpdateClubRequest obj, ProtoReader reader) {
            ClubTypes __calc_Type = default(ClubTypes);
            while (reader.ReadFieldHeader() > 0) { switch (reader.FieldNumber) {
                case 1: {
                    // Name
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubRequest(), reader);
                    var __val = obj.Name;
                    __val = reader.ReadString();
                    if (__val != null) obj.Name = __val;
                    continue;
                }
                case 2: {
                    // Type
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubRequest(), reader);
                    var __val = obj.Type;
                        var __tmp = reader.ReadInt32();
                        switch ((int)__tmp) { // enum-as-int
                            case (int)0: __calc_Type = ClubTypes.Public; break;
                            case (int)1: __calc_Type = ClubTypes.Private; break;
                            default: reader.ThrowEnumException(typeof(ClubTypes), (int)__tmp); break;
                        }
                    // Field 2 throws on any value but 0 or 1, so whenever the field was present,
                    // Type here is Public or Private.
                    __val = (ClubTypes)__calc_Type; // enum-as-int
                    obj.Type = __val;
                    continue;
                }
                case 3: {
                    // Image
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubRequest(), reader);
                    var __val = obj.Image;
                    __val = reader.ReadString();
                    if (__val != null) obj.Image = __val;
                    continue;
                }
                case 4: {
                    // IsPremiumImage
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubRequest(), reader);
                    var __val = obj.IsPremiumImage;
                    __val = reader.ReadBoolean();
                    obj.IsPremiumImage = __val;
                    continue;
                }
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubRequest(), reader);
                    reader.SkipField();
                    continue;
                }
            } }
            if (obj == null) ProtoReader.NoteObject(obj = new UpdateClubRequest(), reader);
            return obj;
        }
        /// <summary>
        /// Serializes a UserClubResponse by nesting its Club and Configs objects as
        /// length-delimited fields 1 and 2. Each is omitted when null.
        /// </summary>
        private static void Write(UserClubResponse obj, ProtoWriter writer) {
            if (((object)obj).GetType() != typeof(UserClubResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(UserClubResponse), ((object)obj).GetType());
            { // Club
                var __val = obj.Club;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // StartSubItem and EndSubItem bracket the nested message so that its length
                    // prefix covers exactly what the inner Write call emits. The two calls must
                    // stay paired around it.
                    var __token = ProtoWriter.StartSubItem(__val, writer); // ->Club
                    // Overload resolution picks the Write for the static type of Club, so the
                    // nested object is serialized with its own field layout.
                    Write(__val, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
            { // Configs
                var __val = obj.Configs;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    var __token = ProtoWriter.StartSubItem(__val, writer); // ->Configs
                    Write(__val, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
        }
        /// <summary>
        /// Deserializes a UserClubResponse. The nested readers get the current Club or Configs
        /// value, so data arriving for an object already present is merged into it instead of
        /// replacing it.
        /// </summary>
        private static UserClubResponse Read(UserClubResponse obj, ProtoReader reader) {
            while (reader.ReadFieldHeader() > 0) { switch (reader.FieldNumber) {
                case 1: {
                    // Club
                    if (obj == null) ProtoReader.NoteObject(obj = new UserClubResponse(), reader);
                    var __val = obj.Club;
                    {
                        var __tmp = __val;
                        // The sub-item token limits the nested Read to the bytes of this field.
                        // EndSubItem then returns the reader to the enclosing message.
                        var __token = ProtoReader.StartSubItem(reader);
                        __val = Read(__tmp, reader);
                        ProtoReader.EndSubItem(__token, reader);
                    }
                    if (__val != null) obj.Club = __val;
                    continue;
                }
                case 2: {
                    // Configs
                    if (obj == null) ProtoReader.NoteObject(obj = new UserClubResponse(), reader);
                    var __val = obj.Configs;
                    {
                        var __tmp = __val;
                        var __token = ProtoReader.StartSubItem(reader);
                        __val = Read(__tmp, reader);
                        ProtoReader.EndSubItem(__token, reader);
                    }
                    if (__val != null) obj.Configs = __val;
                    continue;
                }
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new UserClubResponse(), reader);
                    reader.SkipField();
                    continue;
                }
            } }
            if (obj == null) ProtoReader.NoteObject(obj = new UserClubResponse(), reader);
            return obj;
        }
        /// <summary>
        /// Serializes the Response envelope around a UserClubResponse. Error, IsSuccess and Trace
        /// occupy fields 1 to 3, and the payload sits at field 101, apart from the envelope fields.
        /// </summary>
        private static void Write(Response<UserClubResponse> obj, ProtoWriter writer) {
            // The exact-type check uses the closed generic type, so only
            // Response<UserClubResponse> itself is accepted here.
            if (((object)obj).GetType() != typeof(Response<UserClubResponse>)) TypeModel.ThrowUnexpectedSubtype(typeof(Response<UserClubResponse>), ((object)obj).GetType());
            { // Error
                var __val = obj.Error;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    var __token = ProtoWriter.StartSubItem(__val, writer); // ->Error
                    Write(__val, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
            { // IsSuccess
                var __val = obj.IsSuccess;
                // IsSuccess is always written, so a false result is explicit on the wire rather
                // than implied by absence.
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(__val, writer);
            }
            { // Trace
                var __val = obj.Trace;
                if (__val != null) {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoWriter.WriteString(__val, writer);
                }
            }
            {
                UserClubResponse __val = obj.Data; /*[Data=101]*/
                if (__val != null) {
                    // The payload is a nested message under field 101. A null Data writes nothing,
                    // leaving only the envelope fields.
                    ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                    var __token = ProtoWriter.StartSubItem(__val, writer); // ->Data
                    Write(__val, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
        }
        /// <summary>
        /// Deserializes the Response envelope for a ClubsPerksDto payload, using field 1 for Error,
        /// 2 for IsSuccess, 3 for Trace and 101 for Data.
        /// </summary>
        private static Response<ClubsPerksDto> Read(Response<ClubsPerksDto> obj, ProtoReader reader) {
            while (reader.ReadFieldHeader() > 0) { switch (reader.FieldNumber) {
                case 1: {
                    // Error
                    if (obj == null) ProtoReader.NoteObject(obj = new Response<ClubsPerksDto>(), reader);
                    var __val = obj.Error;
                    {
                        var __tmp = __val;
                        var __token = ProtoReader.StartSubItem(reader);
                        // The existing Error is passed in, so the Read overload for its static
                        // type merges the incoming fields into it.
                        __val = Read(__tmp, reader);
                        ProtoReader.EndSubItem(__token, reader);
                    }
                    if (__val != null) obj.Error = __val;
                    continue;
                }
                case 2: {
                    // IsSuccess
                    if (obj == null) ProtoReader.NoteObject(obj = new Response<ClubsPerksDto>(), reader);
                    var __val = obj.IsSuccess;
                    __val = reader.ReadBoolean();
                    obj.IsSuccess = __val;
                    continue;
                }
                case 3: {
                    // Trace
                    if (obj == null) ProtoReader.NoteObject(obj = new Response<ClubsPerksDto>(), reader);
                    var __val = obj.Trace;
                    __val = reader.ReadString();
                    if (__val != null) obj.Trace = __val;
                    continue;
                }
                // Field 101 carries the payload. It is read as a length-delimited nested message
                // into the existing Data, if any.
                case 101: { /*[Data=101]*/
                    if (obj == null) ProtoReader.NoteObject(obj = new Response<ClubsPerksDto>(), reader);
                    var __val = obj.Data;
                    {
                        var __tmp = __val;
                        var __token = ProtoReader.StartSubItem(reader);
                        __val = Read(__tmp, reader);
                        ProtoReader.EndSubItem(__token, reader);
                    }
                    if (__val != null) obj.Data = __val;
                    continue;
                }
                // Any other field number is skipped, so unknown envelope fields do not stop the
                // rest of the message from decoding.
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new Response<ClubsPerksDto>(), reader);
                    reader.SkipField();
                    continue;
                }
            } }
            // An empty envelope still yields a new Response instance with default values rather
            // than null.
            if (obj == null) ProtoReader.NoteObject(obj = new Response<ClubsPerksDto>(), reader);
            return obj;
        }
        #pragma warning restore CS0675
        #pragma warning restore CS0169
        #pragma warning restore CS0649
    }
}
