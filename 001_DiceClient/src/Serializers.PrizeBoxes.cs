/*
 * Converts the presence status enum, the prize box data types and two response envelopes that
 * carry prize boxes to and from the protobuf wire format using protobuf-net's ProtoWriter and
 * ProtoReader. Each message Write emits its fields in ascending field-number order, and each
 * message Read loops over incoming field headers until the reader reports zero, dispatching on the
 * number. Nesting works by recursion over the overloads. A response writes each PrizeBoxDto inside
 * a length-prefixed sub-item, and each PrizeBoxDto does the same for its PrizeBoxContentDto
 * entries. Readers create their target only when needed and skip field numbers they do not know,
 * so messages that carry extra fields still decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Maps each known status to a fixed wire number under field 1 as a varint: Unknown 0, None
        /// 1, Yellow 2, Green 3. The numbers come from these explicit branches and not from the
        /// enum's underlying values, so reordering the enum members does not change what goes on
        /// the wire.
        /// </summary>
        private static void Write(global::TorneVik.Common.Presence.PresenceStatus @value, ProtoWriter writer)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            // The header is already written when the value is checked, so a value outside the four
            // branches, such as an arbitrary integer cast to the enum, throws through
            // ThrowEnumException after field 1's header is in the output.
            if (@value == global::TorneVik.Common.Presence.PresenceStatus.Unknown) ProtoWriter.WriteInt32(0, writer);
            else if (@value == global::TorneVik.Common.Presence.PresenceStatus.None) ProtoWriter.WriteInt32(1, writer);
            else if (@value == global::TorneVik.Common.Presence.PresenceStatus.Yellow) ProtoWriter.WriteInt32(2, writer);
            else if (@value == global::TorneVik.Common.Presence.PresenceStatus.Green) ProtoWriter.WriteInt32(3, writer);
            else ProtoWriter.ThrowEnumException(writer, @value);
        }
        /// <summary>
        /// Reads only the varint number, so the caller must already have consumed the field header.
        /// The mapping is the exact inverse of Write; for example, 2 yields Yellow and 0 yields
        /// Unknown.
        /// </summary>
        private static global::TorneVik.Common.Presence.PresenceStatus Read(global::TorneVik.Common.Presence.PresenceStatus value, ProtoReader source)
        {
            // Starting from the enum default gives the method a value to return on every path,
            // including the default branch below.
            global::TorneVik.Common.Presence.PresenceStatus result = default(global::TorneVik.Common.Presence.PresenceStatus);
            int num = source.ReadInt32();
            switch (num)
            {
                case 0: result = global::TorneVik.Common.Presence.PresenceStatus.Unknown; break;
                case 1: result = global::TorneVik.Common.Presence.PresenceStatus.None; break;
                case 2: result = global::TorneVik.Common.Presence.PresenceStatus.Yellow; break;
                case 3: result = global::TorneVik.Common.Presence.PresenceStatus.Green; break;
                // A number outside 0 to 3, for example 7, raises an exception rather than being
                // mapped to Unknown or kept as a raw value.
                default:
                    source.ThrowEnumException(typeof(global::TorneVik.Common.Presence.PresenceStatus), num);
                    break;
            }
            return result;
        }
    }
}
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Writes one prize box content entry. The key and tag strings are written only when
        /// non-null, Quantity is always written, and the Tags list becomes one field-4 entry per
        /// string.
        /// </summary>
        private static void Write(global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto value, ProtoWriter writer)
        {
            // Only the exact type is accepted. This writer emits just the four fields declared
            // here, so a subclass instance is rejected rather than written partially.
            if (value.GetType() != typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto), value.GetType());
            string tmpCommodityKey = value.CommodityKey;
            // A null key writes nothing. On read, the property then keeps whatever the fresh
            // instance holds, so a null key and an absent key look the same to a receiver.
            if (tmpCommodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(tmpCommodityKey, writer);
            }
            // Quantity is written even when zero, and 0 costs two bytes: a one-byte header and a
            // one-byte varint. A negative quantity takes ten bytes because protobuf sign-extends
            // negative int32 varints to 64 bits.
            int tmpQuantity = value.Quantity;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(tmpQuantity, writer);
            string tmpTag = value.Tag;
            if (tmpTag != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(tmpTag, writer);
            }
            // Tags is written unpacked, with its own field-4 header before each string, so
            // ["a","b"] becomes two field-4 records in list order. A null list and an empty list
            // both write nothing, so a reader cannot tell them apart.
            System.Collections.Generic.List<string> tmpTags = value.Tags;
            if (tmpTags != null)
            {
                global::System.Collections.Generic.List<string> list = tmpTags;
                foreach (string n in list)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                    ProtoWriter.WriteString(n, writer);
                }
            }
        }
        /// <summary>
        /// Fills the passed-in instance when there is one; otherwise it creates an instance on the
        /// first field it sees. The result is never null, because an empty message still gets an
        /// instance at the end.
        /// </summary>
        private static global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto Read(global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto value, ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, which
            // ends the loop. Each positive field number is dispatched on below.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // Each branch makes sure the instance exists before storing into it.
                        // NoteObject registers a newly created instance with the reader right
                        // after construction, before any field is assigned.
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _CommodityKey = source.ReadString();
                            // If field 1 occurs more than once, each occurrence overwrites the
                            // key, so the last one wins, as protobuf requires for scalar fields.
                            if (_CommodityKey != null) value.CommodityKey = _CommodityKey;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            int _Quantity = source.ReadInt32();
                            // Quantity is assigned unconditionally, since an int read has no null
                            // case to filter.
                            value.Quantity = _Quantity;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _Tag = source.ReadString();
                            if (_Tag != null) value.Tag = _Tag;
                        }
                        break;
                    // Tags are appended to any existing list rather than replacing it, so reading
                    // into an object that already has tags adds to them.
                    case 4:
                        {
                            if (value == null)
                            {
                                value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto();
                                ProtoReader.NoteObject(value, source);
                            }
                            // newList keeps the original reference so that, after reading, the
                            // code can tell whether a fresh list was created and has to be
                            // assigned back.
                            global::System.Collections.Generic.List<string> oldList = value.Tags, newList = oldList;
                            if (oldList == null) oldList = new global::System.Collections.Generic.List<string>();
                            // ReadFieldHeader has already consumed the first tag's header. The
                            // do-while reads that string, then TryReadFieldHeader consumes the
                            // next header only if it is field 4 again, so a run of consecutive
                            // tags is read in one pass. Tags interleaved with other fields
                            // re-enter this case and append to the same list, because by then Tags
                            // holds it.
                            int field = source.FieldNumber;
                            do { oldList.Add(source.ReadString()); } while (source.TryReadFieldHeader(field));
                            // The setter is called only for a newly made list; an existing list
                            // has already been changed in place.
                            if (!object.ReferenceEquals(oldList, newList)) value.Tags = oldList;
                            break;
                        }
                    // Unknown field numbers are skipped according to their wire type, so input
                    // that carries extra fields stays readable. The instance is still created
                    // first, so the method never returns null.
                    default:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // This is reached only for an empty message, where no field created the instance.
            if (value == null)
            {
                value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
    }
}
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Writes a prize box. Id and PrizeBoxTypeId go to fields 1 and 2 only when non-null, Date
        /// and Claimed are always written, and each content entry becomes its own field-5
        /// sub-message.
        /// </summary>
        private static void Write(global::TorneVik.Common.PrizeBoxes.PrizeBoxDto value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxDto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxDto), value.GetType());
            string tmpId = value.Id;
            if (tmpId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(tmpId, writer);
            }
            string tmpPrizeBoxTypeId = value.PrizeBoxTypeId;
            if (tmpPrizeBoxTypeId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(tmpPrizeBoxTypeId, writer);
            }
            // BclHelpers writes the DateTime as a nested message, which is why the header uses the
            // length-delimited String wire type rather than Variant. The reader has to decode it
            // with BclHelpers.ReadDateTime to match.
            System.DateTime tmpDate = value.Date;
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            BclHelpers.WriteDateTime(tmpDate, writer);
            // Claimed is written even when false, so the flag is present on the wire in both
            // states.
            bool tmpClaimed = value.Claimed;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(tmpClaimed, writer);
            System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto> tmpContents = value.Contents;
            if (tmpContents != null)
            {
                global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto> list = tmpContents;
                // Each entry is framed by StartSubItem and EndSubItem around the recursive Write,
                // which lets the writer produce the length prefix for the nested fields. The token
                // ties each EndSubItem to its StartSubItem, so the pairs must nest strictly. Two
                // entries produce two field-5 records in list order.
                foreach (global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto n in list)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(n, writer);
                    Write(n, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Decodes a prize box with the same lazy creation, field dispatch and unknown-field
        /// skipping as the content reader, adding a BclHelpers date and nested content entries.
        /// </summary>
        private static global::TorneVik.Common.PrizeBoxes.PrizeBoxDto Read(global::TorneVik.Common.PrizeBoxes.PrizeBoxDto value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _Id = source.ReadString();
                            if (_Id != null) value.Id = _Id;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _PrizeBoxTypeId = source.ReadString();
                            if (_PrizeBoxTypeId != null) value.PrizeBoxTypeId = _PrizeBoxTypeId;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            // The date is read through BclHelpers so that it matches the nested
                            // form Write produces for field 3.
                            System.DateTime _Date = BclHelpers.ReadDateTime(source);
                            value.Date = _Date;
                        }
                        break;
                    case 4:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            // Claimed is assigned directly, so a later field-4 record overrides an
                            // earlier one.
                            bool _Claimed = source.ReadBoolean();
                            value.Claimed = _Claimed;
                        }
                        break;
                    case 5:
                        {
                            if (value == null)
                            {
                                value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                                ProtoReader.NoteObject(value, source);
                            }
                            // As with Tags, contents are appended to any existing list, and the
                            // list is assigned back only when it was freshly created.
                            global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto> oldList = value.Contents, newList = oldList;
                            if (oldList == null) oldList = new global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto>();
                            int field = source.FieldNumber;
                            do
                            {
                                // StartSubItem reads the length prefix and limits the reader to
                                // that one entry. The nested Read's header loop therefore reaches
                                // zero at the end of the entry instead of consuming the parent's
                                // following fields. EndSubItem then returns to the parent scope.
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Passing null makes the nested Read create a separate
                                // PrizeBoxContentDto for every entry instead of merging the
                                // entries into one object.
                                oldList.Add(Read((global::TorneVik.Common.PrizeBoxes.PrizeBoxContentDto)null, source));
                                ProtoReader.EndSubItem(token, source);
                            } while (source.TryReadFieldHeader(field));
                            if (!object.ReferenceEquals(oldList, newList)) value.Contents = oldList;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
            {
                value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxDto();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes the response envelope. Error is a nested message at field 1, IsSuccess is always
        /// written at field 2, Trace goes to field 3 when non-null, and the payload goes to field
        /// 101 as one sub-message per prize box. The single-box response below uses the same
        /// numbers, so both envelopes share a layout for fields 1 to 3.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>> value, ProtoWriter writer)
        {
            // The exact-type check keeps subclasses of this closed generic out, because only these
            // four members are written.
            if (value.GetType() != typeof(global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>), value.GetType());
            global::TorneVik.Common.Error tmpError = value.Error;
            if (tmpError != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(tmpError, writer);
                // The Error's fields are written by its own Write overload inside the
                // length-prefixed frame opened above.
                Write(tmpError, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            bool tmpIsSuccess = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(tmpIsSuccess, writer);
            string tmpTrace = value.Trace;
            if (tmpTrace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(tmpTrace, writer);
            }
            // A null Data list and an empty one both write no field 101, so a receiver cannot tell
            // them apart. For example, three boxes produce three field-101 records, each wrapping
            // a PrizeBoxDto with its own nested field-5 contents.
            global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> tmpData = value.Data;
            if (tmpData != null)
            {
                global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> list = tmpData;
                foreach (global::TorneVik.Common.PrizeBoxes.PrizeBoxDto n in list)
                {
                    ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(n, writer);
                    Write(n, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Decodes the list envelope field by field. A field that never arrives leaves the
        /// corresponding property as the passed-in or newly created instance had it.
        /// </summary>
        private static global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>> Read(global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>> value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            // The current Error is handed to its reader inside the framed
                            // sub-item, and the result replaces the property only when it is
                            // non-null.
                            global::TorneVik.Common.Error obj = value.Error;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            global::TorneVik.Common.Error _Error = Read(obj, source);
                            ProtoReader.EndSubItem(token, source);
                            if (_Error != null) value.Error = _Error;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            bool _IsSuccess = source.ReadBoolean();
                            value.IsSuccess = _IsSuccess;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _Trace = source.ReadString();
                            // A repeated field 3 overwrites Trace, so the last occurrence wins.
                            if (_Trace != null) value.Trace = _Trace;
                        }
                        break;
                    // Field 101 is the list payload. The numbers 4 to 100 are unused here and
                    // would be skipped by the default branch.
                    case 101:
                        {
                            if (value == null)
                            {
                                value = new global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>();
                                ProtoReader.NoteObject(value, source);
                            }
                            global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> oldList = value.Data, newList = oldList;
                            if (oldList == null) oldList = new global::System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                            // The do-while reads consecutive field-101 records in one pass. Each
                            // record is its own sub-item and gets its own PrizeBoxDto, because
                            // null is passed to Read.
                            int field = source.FieldNumber;
                            do
                            {
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                oldList.Add(Read((global::TorneVik.Common.PrizeBoxes.PrizeBoxDto)null, source));
                                ProtoReader.EndSubItem(token, source);
                            } while (source.TryReadFieldHeader(field));
                            // Data is reassigned only when a new list was created, matching the
                            // pattern for Tags and Contents.
                            if (!object.ReferenceEquals(oldList, newList)) value.Data = oldList;
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>();
                            ProtoReader.NoteObject(value, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
            {
                value = new global::TorneVik.Common.Response<System.Collections.Generic.List<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>>();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes the same envelope as the list response, except that field 101 holds at most one
        /// PrizeBoxDto and is written only when Data is non-null.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>), value.GetType());
            global::TorneVik.Common.Error tmpError = value.Error;
            if (tmpError != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(tmpError, writer);
                Write(tmpError, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            bool tmpIsSuccess = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(tmpIsSuccess, writer);
            string tmpTrace = value.Trace;
            if (tmpTrace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(tmpTrace, writer);
            }
            global::TorneVik.Common.PrizeBoxes.PrizeBoxDto tmpData = value.Data;
            if (tmpData != null)
            {
                // One field-101 sub-item wraps the whole box, including its nested field-5
                // contents.
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(tmpData, writer);
                Write(tmpData, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Decodes the single-box envelope with the same dispatch as the list version; only field
        /// 101 differs.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> Read(global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto> value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            global::TorneVik.Common.Error obj = value.Error;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            global::TorneVik.Common.Error _Error = Read(obj, source);
                            ProtoReader.EndSubItem(token, source);
                            if (_Error != null) value.Error = _Error;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            bool _IsSuccess = source.ReadBoolean();
                            value.IsSuccess = _IsSuccess;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _Trace = source.ReadString();
                            if (_Trace != null) value.Trace = _Trace;
                        }
                        break;
                    case 101:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            // Unlike the list response, the existing Data is passed to Read. A
                            // repeated field 101 therefore merges into the same PrizeBoxDto: later
                            // scalar fields overwrite earlier ones and its contents list grows,
                            // following protobuf's merge rule for nested messages.
                            global::TorneVik.Common.PrizeBoxes.PrizeBoxDto obj = value.Data;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            global::TorneVik.Common.PrizeBoxes.PrizeBoxDto _Data = Read(obj, source);
                            ProtoReader.EndSubItem(token, source);
                            if (_Data != null) value.Data = _Data;
                        }
                        break;
                    default:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                            ProtoReader.NoteObject(value, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty envelope still returns a new instance, so callers get a non-null response
            // object.
            if (value == null)
            {
                value = new global::TorneVik.Common.Response<global::TorneVik.Common.PrizeBoxes.PrizeBoxDto>();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
    }
}
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Writes a loot entry. The commodity key and overlay path go out only when non-null, Min
        /// and Max are always written as int32 varints, and Chance is written as a BclHelpers
        /// decimal.
        /// </summary>
        private static void Write(global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto)) TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto), value.GetType());
            string tmpCommodityKey = value.CommodityKey;
            if (tmpCommodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(tmpCommodityKey, writer);
            }
            // Min and Max travel as separate fields 2 and 3 and are each written even when zero.
            // This method relates them in no way, so any pair round-trips exactly as given.
            int tmpMin = value.Min;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(tmpMin, writer);
            int tmpMax = value.Max;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(tmpMax, writer);
            string tmpOverlayPath = value.OverlayPath;
            if (tmpOverlayPath != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(tmpOverlayPath, writer);
            }
            // Protobuf has no native decimal, so BclHelpers writes Chance as a nested message, and
            // the header therefore uses the String wire type. A value such as 0.25 keeps its exact
            // base-10 form instead of being rounded through a binary float.
            decimal tmpChance = value.Chance;
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            BclHelpers.WriteDecimal(tmpChance, writer);
        }
        /// <summary>
        /// Decodes a loot entry with the same lazy creation and unknown-field skipping as the other
        /// readers. The five known fields map one-to-one onto the fields written above.
        /// </summary>
        private static global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto Read(global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _CommodityKey = source.ReadString();
                            if (_CommodityKey != null) value.CommodityKey = _CommodityKey;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            int _Min = source.ReadInt32();
                            // Min and Max are assigned as read, with no range or ordering
                            // adjustment.
                            value.Min = _Min;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            int _Max = source.ReadInt32();
                            value.Max = _Max;
                        }
                        break;
                    case 4:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            string _OverlayPath = source.ReadString();
                            if (_OverlayPath != null) value.OverlayPath = _OverlayPath;
                        }
                        break;
                    case 5:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        {
                            // Chance must be read with BclHelpers.ReadDecimal so it matches the
                            // nested decimal message Write produces for field 5.
                            decimal _Chance = BclHelpers.ReadDecimal(source);
                            value.Chance = _Chance;
                        }
                        break;
                    default:
                        if (value == null)
                        {
                            value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                            ProtoReader.NoteObject(value, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
            {
                value = new global::TorneVik.Common.PrizeBoxes.PrizeBoxLootDto();
                ProtoReader.NoteObject(value, source);
            }
            return value;
        }
    }
}
