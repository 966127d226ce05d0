/*
 * Encodes and decodes club-related objects in the protobuf wire format, using protobuf-net's
 * ProtoWriter and ProtoReader. The types covered are response wrappers holding a club list, a
 * single club or a member list, plus club inventory, club level and club member records. Each
 * Write method emits a fixed set of field numbers in order and hands nested objects to the Write
 * overload for their type, inside a StartSubItem/EndSubItem pair. Each Read method loops over
 * field headers until the reader reports the end of the current message. It creates the target
 * object the first time it is needed, merges repeated or nested fields into existing values, and
 * skips field numbers it does not know.
 */
namespace Dice.Client
{
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;

    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Response layout: Error goes in field 1 as a sub-message, and only when it is non-null.
        /// IsSuccess goes in field 2 and is always written. Trace goes in field 3, and only when it
        /// is non-null. Each club in Data is written as its own field 101 sub-message. A null list
        /// and an empty list both write no field 101, so the encoded bytes cannot tell them apart.
        /// </summary>
        private static void Write(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a, ProtoWriter b)
        {
            // Only this exact closed generic type is accepted. A derived instance makes
            // ThrowUnexpectedSubtype throw, because this method knows only these four fields.
            // Calling GetType also means a null argument fails here with a NullReferenceException.
            if (a.GetType() != typeof(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>)) {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>), a.GetType());
            }
            TorneVik.Common.Error error = a.Error;
            if (error != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                // The token from StartSubItem must be passed back to EndSubItem after the nested
                // Write, so that the length-delimited Error message is closed at the right place.
                // Writing anything else between the two calls would end up inside the sub-message.
                SubItemToken token = ProtoWriter.StartSubItem(error, b);
                Write(error, b);
                ProtoWriter.EndSubItem(token, b);
            }
            bool isSuccess = a.IsSuccess;
            // IsSuccess is written even when it is false, so field 2 appears in every encoded
            // response of this shape.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteBoolean(isSuccess, b);
            string trace = a.Trace;
            if (trace != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                ProtoWriter.WriteString(trace, b);
            }
            List<TorneVik.Common.Modules.Clubs.ClubDto> data = a.Data;
            if (data != null)
            {
                // Each element gets its own header and sub-message. This makes Data an unpacked
                // repeated field, and the Read method below consumes it the same way.
                List<TorneVik.Common.Modules.Clubs.ClubDto>.Enumerator enumerator = data.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    TorneVik.Common.Modules.Clubs.ClubDto current = enumerator.Current;
                    // 0x65 is field number 101. It is shared by the Data member of every response
                    // wrapper in this class, whatever the element type.
                    ProtoWriter.WriteFieldHeader(0x65, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }

        /// <summary>
        /// Pass an existing response as a to merge the stream into it, or null to create one. Every
        /// branch creates the object on demand and calls NoteObject to register the new instance
        /// with the reader. As a result, even a message with no fields returns a non-null response
        /// whose members keep the values its constructor gives them.
        /// </summary>
        private static TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> Read(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a, ProtoReader b)
        {
            while (true)
            {
                int fieldNumber = b.ReadFieldHeader();
                // A field number of zero or less marks the end of the current message or sub-item.
                // This is the only exit from the loop.
                if (fieldNumber <= 0) {
                    if (a == null)
                    {
                        TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a2 = new TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>();
                        ProtoReader.NoteObject(a2, b);
                        a = a2;
                    }
                    return a;
                }
                if (fieldNumber != 1) {
                    if (fieldNumber != 2) {
                        if (fieldNumber != 3) {
                            if (fieldNumber != 0x65) {
                                if (a == null)
                                {
                                    TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a4 = new TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>();
                                    ProtoReader.NoteObject(a4, b);
                                    a = a4;
                                }
                                // Unrecognised field numbers are skipped rather than rejected, so
                                // extra fields sent by the other side do not break decoding.
                                b.SkipField();
                            }
                            else
                            {
                                if (a == null)
                                {
                                    TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a5 = new TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>();
                                    ProtoReader.NoteObject(a5, b);
                                    a = a5;
                                }
                                // Any list already on Data is appended to, not replaced. local5
                                // remembers the original reference so that the property setter
                                // runs only when a new list had to be created.
                                List<TorneVik.Common.Modules.Clubs.ClubDto> data = a.Data;
                                List<TorneVik.Common.Modules.Clubs.ClubDto> local5 = data;
                                if (data == null) {
                                    data = new List<TorneVik.Common.Modules.Clubs.ClubDto>();
                                }
                                // The header for the first element is already consumed, so
                                // b.FieldNumber gives 101 here. That number is used to recognise
                                // the elements that follow.
                                int field = b.FieldNumber;
                                // Elements with the same field number that arrive back to back are
                                // read in one pass. TryReadFieldHeader consumes the next header
                                // only if it matches. For the field sequence 101, 101, 3, two
                                // clubs are appended, the loop stops, and the outer loop then
                                // reads field 3. A later, non-adjacent 101 comes back into this
                                // branch and appends to the same list, because Data is set by
                                // then.
                                do
                                {
                                    List<TorneVik.Common.Modules.Clubs.ClubDto> instance = data;
                                    SubItemToken token = ProtoReader.StartSubItem(b);
                                    // Passing null makes the ClubDto reader build a fresh object
                                    // for every element. Elements are never merged into existing
                                    // list entries.
                                    TorneVik.Common.Modules.Clubs.ClubDto item = Read((TorneVik.Common.Modules.Clubs.ClubDto)null, b);
                                    ProtoReader.EndSubItem(token, b);
                                    instance.Add(item);
                                }
                                while (b.TryReadFieldHeader(field));
                                // This compares references, not contents. When Data was already
                                // non-null, the items were added to that same list in place.
                                if (data != local5) {
                                    a.Data = data;
                                }
                            }
                        }
                        else
                        {
                            if (a == null)
                            {
                                TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a6 = new TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>();
                                ProtoReader.NoteObject(a6, b);
                                a = a6;
                            }
                            // A null result leaves any existing Trace untouched. A later field 3
                            // replaces an earlier one.
                            string str2 = b.ReadString();
                            if (str2 != null) {
                                a.Trace = str2;
                            }
                        }
                    }
                    else
                    {
                        if (a == null)
                        {
                            TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a7 = new TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>();
                            ProtoReader.NoteObject(a7, b);
                            a = a7;
                        }
                        // If field 2 appears more than once, each occurrence overwrites the last,
                        // so the final value in the stream wins.
                        bool flag = b.ReadBoolean();
                        a.IsSuccess = flag;
                    }
                }
                else
                {
                    if (a == null)
                    {
                        TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>> a3 = new TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubDto>>();
                        ProtoReader.NoteObject(a3, b);
                        a = a3;
                    }
                    // The current Error is handed to its reader, so repeated field 1 occurrences
                    // go to the same Error object instead of creating new ones. The result is
                    // assigned only when non-null.
                    TorneVik.Common.Error error = a.Error;
                    SubItemToken token = ProtoReader.StartSubItem(b);
                    TorneVik.Common.Error error2 = Read(error, b);
                    ProtoReader.EndSubItem(token, b);
                    TorneVik.Common.Error error4 = error2;
                    if (error4 != null) {
                        a.Error = error4;
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as the club-list response: Error is field 1, IsSuccess field 2 (always
        /// written) and Trace field 3. The difference is that field 101 holds at most one club
        /// sub-message, and it is omitted when Data is null.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a, ProtoWriter b)
        {
            if (a.GetType() != typeof(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>)) {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>), a.GetType());
            }
            TorneVik.Common.Error error = a.Error;
            if (error != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem(error, b);
                Write(error, b);
                ProtoWriter.EndSubItem(token, b);
            }
            bool isSuccess = a.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteBoolean(isSuccess, b);
            string trace = a.Trace;
            if (trace != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                ProtoWriter.WriteString(trace, b);
            }
            TorneVik.Common.Modules.Clubs.ClubDto data = a.Data;
            if (data != null) {
                ProtoWriter.WriteFieldHeader(0x65, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem(data, b);
                Write(data, b);
                ProtoWriter.EndSubItem(token, b);
            }
        }

        /// <summary>
        /// Same field handling as the list reader. The only difference is that field 101 is decoded
        /// as one club rather than appended to a list.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> Read(TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a, ProtoReader b)
        {
            while (true)
            {
                int fieldNumber = b.ReadFieldHeader();
                if (fieldNumber <= 0) {
                    if (a == null)
                    {
                        TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a2 = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>();
                        ProtoReader.NoteObject(a2, b);
                        a = a2;
                    }
                    return a;
                }
                if (fieldNumber != 1) {
                    if (fieldNumber != 2) {
                        if (fieldNumber != 3) {
                            if (fieldNumber != 0x65) {
                                if (a == null)
                                {
                                    TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a4 = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>();
                                    ProtoReader.NoteObject(a4, b);
                                    a = a4;
                                }
                                b.SkipField();
                            }
                            else
                            {
                                if (a == null)
                                {
                                    TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a5 = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>();
                                    ProtoReader.NoteObject(a5, b);
                                    a = a5;
                                }
                                // The existing Data is handed to the ClubDto reader instead of
                                // null. If field 101 appears several times, each occurrence is
                                // read into the same club, and Data is assigned only when the
                                // reader returns a non-null result.
                                TorneVik.Common.Modules.Clubs.ClubDto data = a.Data;
                                SubItemToken token = ProtoReader.StartSubItem(b);
                                TorneVik.Common.Modules.Clubs.ClubDto clubDto2 = Read(data, b);
                                ProtoReader.EndSubItem(token, b);
                                TorneVik.Common.Modules.Clubs.ClubDto clubDto4 = clubDto2;
                                if (clubDto4 != null) {
                                    a.Data = clubDto4;
                                }
                            }
                        }
                        else
                        {
                            if (a == null)
                            {
                                TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a6 = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>();
                                ProtoReader.NoteObject(a6, b);
                                a = a6;
                            }
                            string str2 = b.ReadString();
                            if (str2 != null) {
                                a.Trace = str2;
                            }
                        }
                    }
                    else
                    {
                        if (a == null)
                        {
                            TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a7 = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>();
                            ProtoReader.NoteObject(a7, b);
                            a = a7;
                        }
                        bool flag = b.ReadBoolean();
                        a.IsSuccess = flag;
                    }
                }
                else
                {
                    if (a == null)
                    {
                        TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto> a3 = new TorneVik.Common.Response<TorneVik.Common.Modules.Clubs.ClubDto>();
                        ProtoReader.NoteObject(a3, b);
                        a = a3;
                    }
                    TorneVik.Common.Error error = a.Error;
                    SubItemToken token = ProtoReader.StartSubItem(b);
                    TorneVik.Common.Error error2 = Read(error, b);
                    ProtoReader.EndSubItem(token, b);
                    TorneVik.Common.Error error4 = error2;
                    if (error4 != null) {
                        a.Error = error4;
                    }
                }
            }
        }

        /// <summary>
        /// Writes only Images, each string as its own field 1 entry. A null list writes nothing, so
        /// an inventory with no images produces an empty message body.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Clubs.ClubInventoryDto a, ProtoWriter b)
        {
            if (a.GetType() != typeof(TorneVik.Common.Modules.Clubs.ClubInventoryDto)) {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Modules.Clubs.ClubInventoryDto), a.GetType());
            }
            List<string> images = a.Images;
            if (images != null)
            {
                List<string>.Enumerator enumerator = images.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    ProtoWriter.WriteString(current, b);
                }
            }
        }

        /// <summary>
        /// Reads any number of field 1 strings into Images and skips every other field. An empty
        /// message yields a new inventory whose Images is left as its constructor set it.
        /// </summary>
        private static TorneVik.Common.Modules.Clubs.ClubInventoryDto Read(TorneVik.Common.Modules.Clubs.ClubInventoryDto a, ProtoReader b)
        {
            while (true)
            {
                int fieldNumber = b.ReadFieldHeader();
                if (fieldNumber <= 0) {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubInventoryDto a2 = new TorneVik.Common.Modules.Clubs.ClubInventoryDto();
                        ProtoReader.NoteObject(a2, b);
                        a = a2;
                    }
                    return a;
                }
                if (fieldNumber != 1) {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubInventoryDto a4 = new TorneVik.Common.Modules.Clubs.ClubInventoryDto();
                        ProtoReader.NoteObject(a4, b);
                        a = a4;
                    }
                    b.SkipField();
                }
                else
                {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubInventoryDto a3 = new TorneVik.Common.Modules.Clubs.ClubInventoryDto();
                        ProtoReader.NoteObject(a3, b);
                        a = a3;
                    }
                    // Strings are appended to any existing Images list. A new list is created and
                    // assigned only when the property was null.
                    List<string> images = a.Images;
                    List<string> local2 = images;
                    if (images == null) {
                        images = new List<string>();
                    }
                    int field = b.FieldNumber;
                    // Adjacent field 1 strings are read in one pass. For example, three image
                    // strings in a row add three entries before control returns to the outer loop.
                    do
                    {
                        images.Add(b.ReadString());
                    }
                    while (b.TryReadFieldHeader(field));
                    if (images != local2) {
                        a.Images = images;
                    }
                }
            }
        }

        /// <summary>
        /// Level (field 1) and ClubPoints (field 3) are always written as varint Int32. Description
        /// (field 2) is written only when non-null, and each perk goes out as a field 4
        /// sub-message. WriteInt32 uses plain varint, not zigzag, so a negative value such as -1
        /// takes ten bytes.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Clubs.ClubLevelDto a, ProtoWriter b)
        {
            if (a.GetType() != typeof(TorneVik.Common.Modules.Clubs.ClubLevelDto)) {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Modules.Clubs.ClubLevelDto), a.GetType());
            }
            int level = a.Level;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(level, b);
            string description = a.Description;
            if (description != null) {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                ProtoWriter.WriteString(description, b);
            }
            int clubPoints = a.ClubPoints;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(clubPoints, b);
            // Perks are written as an unpacked repeated field, one header per element. A null list
            // and an empty list both produce no field 4.
            List<TorneVik.Common.Modules.Clubs.ClubPerkDto> perks = a.Perks;
            if (perks != null)
            {
                List<TorneVik.Common.Modules.Clubs.ClubPerkDto>.Enumerator enumerator = perks.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    TorneVik.Common.Modules.Clubs.ClubPerkDto current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }

        /// <summary>
        /// Level uses field numbers 1 to 4, not the 101 used by the response wrappers. Every other
        /// number is skipped, and an empty message gives a fresh level object.
        /// </summary>
        private static TorneVik.Common.Modules.Clubs.ClubLevelDto Read(TorneVik.Common.Modules.Clubs.ClubLevelDto a, ProtoReader b)
        {
            while (true)
            {
                int fieldNumber = b.ReadFieldHeader();
                if (fieldNumber <= 0) {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubLevelDto a2 = new TorneVik.Common.Modules.Clubs.ClubLevelDto();
                        ProtoReader.NoteObject(a2, b);
                        a = a2;
                    }
                    return a;
                }
                if (fieldNumber != 1) {
                    if (fieldNumber != 2) {
                        if (fieldNumber != 3) {
                            if (fieldNumber != 4) {
                                if (a == null) {
                                    TorneVik.Common.Modules.Clubs.ClubLevelDto a5 = new TorneVik.Common.Modules.Clubs.ClubLevelDto();
                                    ProtoReader.NoteObject(a5, b);
                                    a = a5;
                                }
                                b.SkipField();
                            }
                            else
                            {
                                if (a == null) {
                                    TorneVik.Common.Modules.Clubs.ClubLevelDto a6 = new TorneVik.Common.Modules.Clubs.ClubLevelDto();
                                    ProtoReader.NoteObject(a6, b);
                                    a = a6;
                                }
                                // Perks are appended to any existing list, with the same
                                // keep-the-original-reference rule as the other list fields.
                                List<TorneVik.Common.Modules.Clubs.ClubPerkDto> perks = a.Perks;
                                List<TorneVik.Common.Modules.Clubs.ClubPerkDto> local5 = perks;
                                if (perks == null) {
                                    perks = new List<TorneVik.Common.Modules.Clubs.ClubPerkDto>();
                                }
                                int field = b.FieldNumber;
                                do
                                {
                                    List<TorneVik.Common.Modules.Clubs.ClubPerkDto> instance = perks;
                                    SubItemToken token = ProtoReader.StartSubItem(b);
                                    // A null target makes each perk a new object, read from its
                                    // own length-delimited sub-message.
                                    TorneVik.Common.Modules.Clubs.ClubPerkDto item = Read((TorneVik.Common.Modules.Clubs.ClubPerkDto)null, b);
                                    ProtoReader.EndSubItem(token, b);
                                    instance.Add(item);
                                }
                                while (b.TryReadFieldHeader(field));
                                if (perks != local5) {
                                    a.Perks = perks;
                                }
                            }
                        }
                        else
                        {
                            if (a == null) {
                                TorneVik.Common.Modules.Clubs.ClubLevelDto a4 = new TorneVik.Common.Modules.Clubs.ClubLevelDto();
                                ProtoReader.NoteObject(a4, b);
                                a = a4;
                            }
                            // The last ClubPoints in the stream wins if field 3 repeats.
                            int num3 = b.ReadInt32();
                            a.ClubPoints = num3;
                        }
                    }
                    else
                    {
                        if (a == null) {
                            TorneVik.Common.Modules.Clubs.ClubLevelDto a3 = new TorneVik.Common.Modules.Clubs.ClubLevelDto();
                            ProtoReader.NoteObject(a3, b);
                            a = a3;
                        }
                        // A null Description from the reader leaves the current value in place.
                        string str = b.ReadString();
                        if (str != null) {
                            a.Description = str;
                        }
                    }
                }
                else
                {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubLevelDto a2 = new TorneVik.Common.Modules.Clubs.ClubLevelDto();
                        ProtoReader.NoteObject(a2, b);
                        a = a2;
                    }
                    // Level takes whatever Int32 is on the wire. No range is enforced here.
                    int num2 = b.ReadInt32();
                    a.Level = num2;
                }
            }
        }

        /// <summary>
        /// Fields 1, 2 and 4 are varint Int32 values: UserId, Role and ClubPoints. Field 3 is
        /// Joined, written through BclHelpers. All four are written unconditionally, because none
        /// of them is a reference type that could be null.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Clubs.ClubMemberDto a, ProtoWriter b)
        {
            if (a.GetType() != typeof(TorneVik.Common.Modules.Clubs.ClubMemberDto)) {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Modules.Clubs.ClubMemberDto), a.GetType());
            }
            int userId = a.UserId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(userId, b);
            TorneVik.Common.Enums.ClubMembershipRoles role = a.Role;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            // Role is mapped to wire values name by name, so Member is 0, CoLeader is 1 and Leader
            // is 2, regardless of the enum's own numeric values. Any other value, such as an int
            // cast to the enum, makes ThrowEnumException throw. By then the field 2 header has
            // already gone out and UserId has been written.
            TorneVik.Common.Enums.ClubMembershipRoles roles2 = role;
            switch (roles2)
            {
                case TorneVik.Common.Enums.ClubMembershipRoles.Member:
                    ProtoWriter.WriteInt32(0, b);
                    break;

                case TorneVik.Common.Enums.ClubMembershipRoles.CoLeader:
                    ProtoWriter.WriteInt32(1, b);
                    break;

                case TorneVik.Common.Enums.ClubMembershipRoles.Leader:
                    ProtoWriter.WriteInt32(2, b);
                    break;

                default:
                    ProtoWriter.ThrowEnumException(b, roles2);
                    break;
            }
            DateTime joined = a.Joined;
            // The DateTime is written by BclHelpers as a length-delimited structure, hence
            // WireType.String rather than a scalar type. It must be read back with
            // BclHelpers.ReadDateTime.
            ProtoWriter.WriteFieldHeader(3, WireType.String, b);
            BclHelpers.WriteDateTime(joined, b);
            int clubPoints = a.ClubPoints;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(clubPoints, b);
        }

        /// <summary>
        /// Reading mirrors the member layout above. Each known field overwrites its property, so
        /// for a repeated field the last occurrence wins, and unknown field numbers are skipped.
        /// </summary>
        private static TorneVik.Common.Modules.Clubs.ClubMemberDto Read(TorneVik.Common.Modules.Clubs.ClubMemberDto a, ProtoReader b)
        {
            while (true)
            {
                int fieldNumber = b.ReadFieldHeader();
                if (fieldNumber <= 0) {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubMemberDto a2 = new TorneVik.Common.Modules.Clubs.ClubMemberDto();
                        ProtoReader.NoteObject(a2, b);
                        a = a2;
                    }
                    return a;
                }
                if (fieldNumber == 1)
                {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubMemberDto a3 = new TorneVik.Common.Modules.Clubs.ClubMemberDto();
                        ProtoReader.NoteObject(a3, b);
                        a = a3;
                    }
                    int num2 = b.ReadInt32();
                    a.UserId = num2;
                }
                else if (fieldNumber == 2)
                {
                    if (a == null) {
                        TorneVik.Common.Modules.Clubs.ClubMemberDto a4 = new TorneVik.Common.Modules.Clubs.ClubMemberDto();
                        ProtoReader.NoteObject(a4, b);
                        a = a4;
                    }
                    int num3 = b.ReadInt32();
                    // This reverses the write mapping: 0 becomes Member, 1 CoLeader and 2 Leader.
                    // Any other number, for example 3, goes to ThrowEnumException, so a member
                    // with an unrecognised role makes the whole read throw instead of being
                    // skipped.
                    switch (num3)
                    {
                        case 0:
                            a.Role = TorneVik.Common.Enums.ClubMembershipRoles.Member;
                            break;

                        case 1:
                            a.Role = TorneVik.Common.Enums.ClubMembershipRoles.CoLeader;
                            break;

                        case 2:
                            a.Role = TorneVik.Common.Enums.ClubMembershipRoles.Leader;
                            break;

                        default:
                            b.ThrowEnumException(typeof(TorneVik.Common.Enums.ClubMembershipRoles), num3);
                            break;
                    }
                }
                else
                {
                    if (fieldNumber != 3)
                    {
                        if (fieldNumber == 4)
                        {
                            if (a == null) {
                                TorneVik.Common.Modules.Clubs.ClubMemberDto a6 = new TorneVik.Common.Modules.Clubs.ClubMemberDto();
                                ProtoReader.NoteObject(a6, b);
                                a = a6;
                            }
                            int num4 = b.ReadInt32();
                            a.ClubPoints = num4;
                        }
                        else
                        {
                            if (a == null) {
                                TorneVik.Common.Modules.Clubs.ClubMemberDto a7 = new TorneVik.Common.Modules.Clubs.ClubMemberDto();
                                ProtoReader.NoteObject(a7, b);
                                a = a7;
                            }
                            b.SkipField();
                        }
                    }
                    else
                    {
                        if (a == null) {
                            TorneVik.Common.Modules.Clubs.ClubMemberDto a5 = new TorneVik.Common.Modules.Clubs.ClubMemberDto();
                            ProtoReader.NoteObject(a5, b);
                            a = a5;
                        }
                        // Joined is decoded by the same BclHelpers routine family that encoded it,
                        // so the two sides must agree on that format.
                        DateTime time = BclHelpers.ReadDateTime(b);
                        a.Joined = time;
                    }
                }
            }
        }

        /// <summary>
        /// Same wrapper layout as the club-list response. Error is field 1 when non-null, IsSuccess
        /// is field 2 and always written, Trace is field 3 when non-null, and each member is a
        /// field 101 sub-message.
        /// </summary>
        private static void Write(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubMemberDto>> a, ProtoWriter b)
        {
            if (a.GetType() != typeof(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>)) {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<List<TorneVik.Common.Modules.Clubs.ClubMemberDto>>), a.GetType());
            }
            TorneVik.Common.Error error = a.Error;
            if (error != null) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem(error, b);
                Write(error, b);
                ProtoWriter.EndSubItem(token, b);
            }
            bool isSuccess = a.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteBoolean(isSuccess, b);
            string trace = a.Trace;
            if (trace != null) {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                ProtoWriter.WriteString(trace, b);
            }
            List<TorneVik.Common.Modules.Clubs.ClubMemberDto> data = a.Data;
            if (data != null)
            {
                // Members are written one after another, each as its own field 101 entry with its
                // own length prefix.
                List<TorneVik.Common.Modules.Clubs.ClubMemberDto>.Enumerator enumerator = data.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    TorneVik.Common.Modules.Clubs.ClubMemberDto current = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(0x65, WireType.String, b);
                    SubItemToken token = ProtoWriter.StartSubItem(current, b);
                    // This uses the member writer above. A member with an unmapped Role throws
                    // partway through the list, after the earlier members have already been
                    // written to b.
                    Write(current, b);
                    ProtoWriter.EndSubItem(token, b);
                }
            }
        }
    }
}
