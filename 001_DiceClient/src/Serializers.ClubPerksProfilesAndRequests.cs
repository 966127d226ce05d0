/*
 * Converts club-related objects to and from the protobuf wire format field by field, with a Write
 * and a Read for each type as static members of the Serializers type model. Each Write first
 * checks that the object is exactly the expected type. It then emits fields in ascending
 * field-number order, leaving out null strings, null sub-objects and an empty nullable, while
 * always emitting value-type fields. Each Read loops over field headers until the current message
 * or sub-message ends, creates the target on the first field, merges each known field into it and
 * skips unknown ones. Nested objects go through the matching overload inside a
 * StartSubItem/EndSubItem pair, so the response and request methods call the overloads for their
 * Error, member and club parts.
 */
namespace Dice.Client
{
    using System;
    using ProtoBuf;
    using ProtoBuf.Meta;
    public sealed partial class Serializers : TypeModel {
        /// <summary>
        /// Fills a response whose payload is a list of club members. It merges into obj when one is
        /// passed and returns a new instance otherwise, with the reader positioned at the start of
        /// the response's own fields.
        /// </summary>
        private static TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>> Read(TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>> obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            // ReadFieldHeader yields zero once the bounds of the current message run out, which
            // ends the loop; each case below handles one field number and continues to the next
            // header.
            while ((num = reader.ReadFieldHeader()) > 0) {
                global::ProtoBuf.SubItemToken subItemToken;
                switch (num) {
                case 1:
                    // The instance is created only when a field arrives, and NoteObject registers
                    // it with the reader straight away, before any nested read can run.
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Passing the current Error lets the Error overload of Read merge into it;
                    // when it is null that overload builds a fresh one.
                    TorneVik.Common.Error existingError = obj.Error;
                    // The token marks the bounds of the length-prefixed sub-message so the nested
                    // Read stops at its end; EndSubItem must follow so the reader resumes the
                    // outer message after those bounds.
                    subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    TorneVik.Common.Error readError = Read(existingError, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    TorneVik.Common.Error error = readError;
                    // A null result never clears an existing Error, because the guard keeps the
                    // previous value.
                    if (error != null) {
                    obj.Error = error;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Booleans arrive as varints; a later occurrence of field 2 overwrites an
                    // earlier one, so the last value read wins.
                    bool isSuccess = reader.ReadBoolean();
                    obj.IsSuccess = isSuccess;
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    string trace = reader.ReadString();
                    // A null string leaves Trace untouched, so merging into an object that already
                    // has a trace keeps it unless the stream carries a new one.
                    if (trace != null) {
                    obj.Trace = trace;
                    }
                    continue;
                case 101:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // list starts as the existing Data, and newList keeps that same reference so
                    // the code can tell afterwards whether a new list had to be created.
                    System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto> list = obj.Data, newList = list;
                    // Items are appended, so merging into a response that already holds three
                    // members and reading two more leaves five entries in the same list.
                    if (list == null) list = new System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                    // Remembering the field number lets the loop below pick up consecutive repeats
                    // of field 101 without returning to the outer switch.
                    int field = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto> target = list;
                        subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each element is read starting from default, so every entry is a new
                        // member object and never a merge into an earlier one.
                        TorneVik.Common.Modules.Clubs.ClubMemberDto member = Read(default(TorneVik.Common.Modules.Clubs.ClubMemberDto), reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        target.Add(member);
                    } while (reader.TryReadFieldHeader(field));
                    // When Data was already set, the list was filled in place, newList becomes
                    // null and nothing is assigned. When Data was null, newList is still null
                    // while list is the new list, so the references differ and the new list is
                    // stored. For example, with Data null and two members read, Data ends as a
                    // two-item list.
                    newList = (object)newList == (object)list ? null : list;
                    if (newList != null) {
                    obj.Data = newList;
                    }
                    continue;
                }
                // Reaching here means the field number matched no case. The instance is still
                // created, so a message holding only unknown fields yields an object, and then the
                // field's payload is skipped according to its wire type.
                if (obj == null)
                {
                    obj = new TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                }
                reader.SkipField();
            }
            // A message with no fields at all, or an empty sub-message, still returns a new empty
            // response instead of null.
            if (obj == null)
            {
                obj = new TorneVik.Common.Response<System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>();
                global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a response carrying a single club member. obj must be non-null, because its
        /// runtime type is read first.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto> obj, global::ProtoBuf.ProtoWriter writer) {
            // Only the exact type is handled, so a subclass instance is passed with both types to
            // ThrowUnexpectedSubtype instead of being written as the base type.
            if (((object)(obj).GetType()) != (typeof(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>)))
            {
                ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>), ((object)(obj)).GetType());
            }
            TorneVik.Common.Error error = obj.Error;
            global::ProtoBuf.SubItemToken subItemToken;
            // A null Error writes nothing for field 1, and the Read methods treat an absent field
            // as leaving Error at its current value.
            if (error != null) {
            // WireType.String here marks a length-delimited nested message; StartSubItem and
            // EndSubItem wrap the Error's own fields with their length prefix.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(error, writer);
            Write(error, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            // IsSuccess is written even when false, so field 2 is present in every message this
            // method writes.
            bool isSuccess = obj.IsSuccess;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
            string trace = obj.Trace;
            if (trace != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(trace, writer);
            }
            // The member goes under field 101 as one length-delimited sub-message, the same shape
            // each list item takes in the list response Read above; a message written here
            // therefore reads through that overload as a one-element list.
            TorneVik.Common.Modules.Clubs.ClubMemberDto result = obj.Data;
            if (result != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
            subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(result, writer);
            Write(result, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
        }
        /// <summary>
        /// Reads the single-member response the same way as the list version, except that field 101
        /// is merged into the existing Data object instead of being appended to a list.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto> Read(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto> obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                global::ProtoBuf.SubItemToken subItemToken;
                switch (num) {
                case 1:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    TorneVik.Common.Error existingError = obj.Error;
                    subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    TorneVik.Common.Error readError = Read(existingError, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    TorneVik.Common.Error error = readError;
                    if (error != null) {
                    obj.Error = error;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    bool isSuccess = reader.ReadBoolean();
                    obj.IsSuccess = isSuccess;
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    string trace = reader.ReadString();
                    if (trace != null) {
                    obj.Trace = trace;
                    }
                    continue;
                case 101:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Passing the existing member means repeated occurrences of field 101 merge
                    // into the same object, and a later occurrence overwrites only the fields it
                    // carries.
                    TorneVik.Common.Modules.Clubs.ClubMemberDto existingData = obj.Data;
                    subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    TorneVik.Common.Modules.Clubs.ClubMemberDto readData = Read(existingData, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    TorneVik.Common.Modules.Clubs.ClubMemberDto data = readData;
                    if (data != null) {
                    obj.Data = data;
                    }
                    continue;
                }
                // Unknown fields are skipped once the instance exists, just as in the list
                // response.
                if (obj == null)
                {
                    obj = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                }
                reader.SkipField();
            }
            if (obj == null)
            {
                obj = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubMemberDto>();
                global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a club perk as seven flat fields with no nested messages.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Clubs.ClubPerkDto obj, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(obj).GetType()) != (typeof(TorneVik.Common.Modules.Clubs.ClubPerkDto)))
            {
                ThrowUnexpectedSubtype(typeof(TorneVik.Common.Modules.Clubs.ClubPerkDto), ((object)(obj)).GetType());
            }
            // Each string field is left out when null, so Id, Name, Description, Icon and PerkKey
            // can be absent on the wire, and the reader then keeps whatever the target already
            // held.
            string id = obj.Id;
            if (id != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(id, writer);
            }
            string name = obj.Name;
            if (name != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            string description = obj.Description;
            if (description != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(description, writer);
            }
            // Flags go out as the plain integer value of the enum, with no check against named
            // members, so a combination of several flags is written as their combined number.
            TorneVik.Common.Enums.ClubPerkFlags flags = obj.Flags;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)flags, writer);
            string icon = obj.Icon;
            if (icon != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(icon, writer);
            }
            string perkKey = obj.PerkKey;
            if (perkKey != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(perkKey, writer);
            }
            // Quantity is always written, zero included; a negative quantity becomes a ten-byte
            // varint because WriteInt32 sign-extends it to 64 bits.
            int quantity = obj.Quantity;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(quantity, writer);
        }
        /// <summary>
        /// Reads a perk field by field; the shared text variable holds each string before
        /// assignment, and a null string leaves the matching property unchanged.
        /// </summary>
        private static TorneVik.Common.Modules.Clubs.ClubPerkDto Read(TorneVik.Common.Modules.Clubs.ClubPerkDto obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                string text;
                switch (num) {
                case 1:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Id = text;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Name = text;
                    }
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Description = text;
                    }
                    continue;
                case 4:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Unlike the enum fields of the profile and request types, this integer is
                    // cast straight to ClubPerkFlags with no switch. Any value read is therefore
                    // accepted as is, including bits that name no flag.
                    TorneVik.Common.Enums.ClubPerkFlags flags = (TorneVik.Common.Enums.ClubPerkFlags)reader.ReadInt32();
                    obj.Flags = flags;
                    continue;
                case 5:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Icon = text;
                    }
                    continue;
                case 6:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.PerkKey = text;
                    }
                    continue;
                case 7:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Quantity is assigned directly; a missing field 7 leaves the existing or
                    // default value in place.
                    int quantity = reader.ReadInt32();
                    obj.Quantity = quantity;
                    continue;
                }
                // Field numbers above 7, or any others not listed, are skipped after making sure
                // an instance exists.
                if (obj == null)
                {
                    obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                }
                reader.SkipField();
            }
            // An empty perk message returns a perk holding only its default values.
            if (obj == null)
            {
                obj = new TorneVik.Common.Modules.Clubs.ClubPerkDto();
                global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a club profile. Its two enum fields are mapped through explicit switches, so
        /// their wire numbers are fixed here and do not depend on the enums' underlying values.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Clubs.ClubProfileDto obj, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(obj).GetType()) != (typeof(TorneVik.Common.Modules.Clubs.ClubProfileDto)))
            {
                ThrowUnexpectedSubtype(typeof(TorneVik.Common.Modules.Clubs.ClubProfileDto), ((object)(obj)).GetType());
            }
            string id = obj.Id;
            if (id != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(id, writer);
            }
            string name = obj.Name;
            if (name != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            // Type is always written. The header for field 3 goes out before the switch, so a
            // value other than Public or Private reaches ThrowEnumException after that header is
            // already written.
            TorneVik.Common.Enums.ClubTypes type = obj.Type;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            switch (type)
            {
            // Public is 0 and Private is 1 on the wire; for example, a Private profile writes
            // header 3 followed by the varint 1.
            case TorneVik.Common.Enums.ClubTypes.Public: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
            case TorneVik.Common.Enums.ClubTypes.Private: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, type); break;
            }
            string image = obj.Image;
            if (image != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(image, writer);
            }
            // Role follows the same pattern as Type: Member is 0, CoLeader 1 and Leader 2, and any
            // other value goes to ThrowEnumException.
            TorneVik.Common.Enums.ClubMembershipRoles role = obj.Role;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            switch (role)
            {
            case TorneVik.Common.Enums.ClubMembershipRoles.Member: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
            case TorneVik.Common.Enums.ClubMembershipRoles.CoLeader: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
            case TorneVik.Common.Enums.ClubMembershipRoles.Leader: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, role); break;
            }
        }
        /// <summary>
        /// Reads a club profile, mapping the wire integers of fields 3 and 5 back to enum members
        /// with the same tables the Write uses.
        /// </summary>
        private static TorneVik.Common.Modules.Clubs.ClubProfileDto Read(TorneVik.Common.Modules.Clubs.ClubProfileDto obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                string text;
                switch (num) {
                case 1:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Id = text;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Name = text;
                    }
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Only 0 and 1 are accepted; a value of 2 matches no case and is passed with
                    // the enum type to ThrowEnumException, without setting Type.
                    int typeValue = reader.ReadInt32();
                    switch (typeValue) {
                    case 0: obj.Type = TorneVik.Common.Enums.ClubTypes.Public; break;
                    case 1: obj.Type = TorneVik.Common.Enums.ClubTypes.Private; break;
                    default: reader.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubTypes), typeValue); break;
                    }
                    continue;
                case 4:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    text = reader.ReadString();
                    if (text != null) {
                    obj.Image = text;
                    }
                    continue;
                case 5:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Values 0 to 2 map to Member, CoLeader and Leader; anything else, such as 3
                    // or -1, goes to ThrowEnumException.
                    int roleValue = reader.ReadInt32();
                    switch (roleValue) {
                    case 0: obj.Role = TorneVik.Common.Enums.ClubMembershipRoles.Member; break;
                    case 1: obj.Role = TorneVik.Common.Enums.ClubMembershipRoles.CoLeader; break;
                    case 2: obj.Role = TorneVik.Common.Enums.ClubMembershipRoles.Leader; break;
                    default: reader.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubMembershipRoles), roleValue); break;
                    }
                    continue;
                }
                // Unknown fields are skipped, so a profile carrying extra fields still reads.
                if (obj == null)
                {
                    obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                }
                reader.SkipField();
            }
            if (obj == null)
            {
                obj = new TorneVik.Common.Modules.Clubs.ClubProfileDto();
                global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a club request as a nested club, an integer sender, a mapped status, a date and
        /// an optional integer receiver.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Clubs.ClubRequestDto obj, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(obj).GetType()) != (typeof(TorneVik.Common.Modules.Clubs.ClubRequestDto)))
            {
                ThrowUnexpectedSubtype(typeof(TorneVik.Common.Modules.Clubs.ClubRequestDto), ((object)(obj)).GetType());
            }
            // The club is written as a length-delimited sub-message through the ClubDto overload
            // of Write, and only when Club is non-null.
            TorneVik.Common.Modules.Clubs.ClubDto club = obj.Club;
            global::ProtoBuf.SubItemToken subItemToken;
            if (club != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(club, writer);
            Write(club, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            // Sender is a plain int and is always written, even when it is zero.
            int sender = obj.Sender;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(sender, writer);
            TorneVik.Common.Enums.ClubRequestStatuses status = obj.Status;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            // Status uses a fixed table of PendingApproval 0, Approved 1 and Denied 2; any other
            // value goes to ThrowEnumException after the header for field 4's predecessor, field
            // 3, is already written.
            switch (status)
            {
            case TorneVik.Common.Enums.ClubRequestStatuses.PendingApproval: global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer); break;
            case TorneVik.Common.Enums.ClubRequestStatuses.Approved: global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer); break;
            case TorneVik.Common.Enums.ClubRequestStatuses.Denied: global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer); break;
            default: global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, status); break;
            }
            // The date is always written, as a length-delimited value produced by
            // BclHelpers.WriteDateTime, which is why the header uses WireType.String and not a
            // varint.
            System.DateTime date = obj.Date;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(date, writer);
            // Field 5 is written only when Receiver has a value; for example, a receiver of 42
            // writes header 5 and the varint 42, while null writes nothing.
            System.Nullable<int> receiver = obj.Receiver;
            if (receiver != null) {
            int receiverValue = (int)receiver;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(receiverValue, writer);
            }
        }
        /// <summary>
        /// Reads a club request, merging the nested club and setting each scalar field as it
        /// arrives.
        /// </summary>
        private static TorneVik.Common.Modules.Clubs.ClubRequestDto Read(TorneVik.Common.Modules.Clubs.ClubRequestDto obj, global::ProtoBuf.ProtoReader reader) {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0) {
                global::ProtoBuf.SubItemToken subItemToken;
                switch (num) {
                case 1:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Merging into the existing Club means a repeated field 1 updates one club
                    // object instead of replacing it.
                    TorneVik.Common.Modules.Clubs.ClubDto existingClub = obj.Club;
                    subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    TorneVik.Common.Modules.Clubs.ClubDto readClub = Read(existingClub, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                    TorneVik.Common.Modules.Clubs.ClubDto club = readClub;
                    if (club != null) {
                    obj.Club = club;
                    }
                    continue;
                case 2:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    int sender = reader.ReadInt32();
                    obj.Sender = sender;
                    continue;
                case 3:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // The status table mirrors the Write: 0, 1 and 2 map to PendingApproval,
                    // Approved and Denied, and other values go to ThrowEnumException.
                    int statusValue = reader.ReadInt32();
                    switch (statusValue) {
                    case 0: obj.Status = TorneVik.Common.Enums.ClubRequestStatuses.PendingApproval; break;
                    case 1: obj.Status = TorneVik.Common.Enums.ClubRequestStatuses.Approved; break;
                    case 2: obj.Status = TorneVik.Common.Enums.ClubRequestStatuses.Denied; break;
                    default: reader.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubRequestStatuses), statusValue); break;
                    }
                    continue;
                case 4:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // ReadDateTime must read the same format WriteDateTime produced, so the two
                    // calls have to stay paired.
                    System.DateTime date = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.Date = date;
                    continue;
                case 5:
                    if (obj == null)
                    {
                        obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                        global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    // Field 5 being present turns the int into a non-null Receiver; when the field
                    // is absent, Receiver is left as it was.
                    System.Nullable<int> receiver = (System.Nullable<int>)reader.ReadInt32();
                    obj.Receiver = receiver;
                    continue;
                }
                if (obj == null)
                {
                    obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
                }
                reader.SkipField();
            }
            // As with the other Read methods, a request with no fields comes back as a new empty
            // instance and not null.
            if (obj == null)
            {
                obj = new TorneVik.Common.Modules.Clubs.ClubRequestDto();
                global::ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
    }
}
