/*
 * Converts scratcher messages to and from the protobuf wire format using protobuf-net's
 * ProtoReader and ProtoWriter, inside a TypeModel that has static Write and Read overloads chosen
 * by parameter type. Each Write emits its fields in ascending field-number order and skips null
 * references. It wraps every nested object in a StartSubItem/EndSubItem pair so the object gets a
 * length prefix. Each Read loops over field headers until the current message or sub-item ends,
 * creates its target lazily and hands nested objects to the matching overload. The response
 * wrappers nest a scratcher or scratcher type under field 101, and the obtained event nests a list
 * of scratchers, so one top-level call walks the whole tree.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common.PrizeBoxes;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads a ScratcherDto from the current message or sub-item, merging into obj when one is
        /// passed and otherwise creating it at the first field header. Strings are kept only when
        /// non-null, booleans and integers overwrite, and field 5 appends to Contents. The loop
        /// ends when ReadFieldHeader returns zero, which happens at the end of the stream or at the
        /// length boundary set by the caller's StartSubItem.
        /// </summary>
        private static TorneVik.Dice.Common.ScratchersV2.ScratcherDto Read(TorneVik.Dice.Common.ScratchersV2.ScratcherDto obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            // The switch uses the wire tags directly: 1 to 5 for the ordinary fields and 101 for
            // RewardLevel. Any other tag falls to the default branch.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // Every branch creates the object before touching it, and NoteObject
                        // registers the new instance with the reader.
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        // A null string leaves any Id already on a merged object untouched instead
                        // of clearing it.
                        string str = reader.ReadString();
                        if (str != null)
                            obj.Id = str;
                        break;
                    case 2:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        string str10 = reader.ReadString();
                        if (str10 != null)
                            obj.PrizeBoxTypeId = str10;
                        break;
                    case 3:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        // BclHelpers.ReadDateTime decodes protobuf-net's own DateTime layout, so
                        // the writer must use the matching BclHelpers encoding for the value to
                        // round-trip.
                        obj.Date = BclHelpers.ReadDateTime(reader);
                        break;
                    case 4:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        bool flag = reader.ReadBoolean();
                        obj.Claimed = flag;
                        break;
                    case 5:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        // The current Contents is held in two variables: one may be replaced and
                        // grows, the other remembers the original so the code can tell whether a
                        // new list had to be made.
                        List<PrizeBoxContentDto> list19 = obj.Contents;
                        List<PrizeBoxContentDto> list20 = list19;
                        // With no existing list a new one is made; with one, the items read here
                        // are appended to it, so merging into a filled object keeps its old
                        // entries.
                        if (list19 == null)
                            list19 = new List<PrizeBoxContentDto>();
                        // Repeated entries arrive as one header per element, all with the same
                        // field number, so that number is captured to test the headers that
                        // follow.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // StartSubItem bounds the reader to this element's length prefix, so
                            // the nested Read stops at the element's end. EndSubItem must follow
                            // with the same token to restore the outer limit.
                            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Passing null makes each element a fresh instance rather than a
                            // reused item.
                            PrizeBoxContentDto item = Read((PrizeBoxContentDto)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list19.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // TryReadFieldHeader consumes the next header only if it carries the same
                        // number. For example, three back-to-back field-5 entries add three items
                        // in one pass, while a different tag ends the loop and goes to the outer
                        // switch. The list is assigned back only when it was newly created, so a
                        // later, non-adjacent run of field 5 finds it already set and appends to
                        // it.
                        if ((object)list20 != (object)list19)
                            obj.Contents = list19;
                        break;
                    case 101:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        // RewardLevel is read as a varint Int32, matching the Variant wire type
                        // used for the integer fields in this document.
                        int num1001 = reader.ReadInt32();
                        obj.RewardLevel = num1001;
                        break;
                    default:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto()), reader);
                        // Unknown tags are skipped according to their wire type, so messages
                        // carrying extra fields still decode. The object is created first so the
                        // result is never null.
                        reader.SkipField();
                        continue;
                }
            }
            // A message with no fields at all, such as an empty sub-item, still yields a fresh
            // registered instance, so callers receive an object rather than null.
            if (obj == null)
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherDto(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a Response wrapping a ScratcherDto: an optional Error at 1, IsSuccess at 2, an
        /// optional Trace at 3 and optional Data at 101. obj must not be null, since GetType is
        /// called on it straight away.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> obj, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact closed generic type is accepted. A derived instance throws, so
            // subclasses with extra members are rejected instead of being written partially.
            if (((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>), ((object)obj).GetType());

            var Error = obj.Error;
            if (Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // The sub-item token frames the nested Error with a length prefix; Write and
                // EndSubItem must run in that order with the same token.
                var token = ProtoWriter.StartSubItem((object)Error, writer);
                Write(Error, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            // IsSuccess is written even when false, so field 2 is always present on the wire.
            bool IsSuccess = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(IsSuccess, writer);

            // Trace is omitted when null; reading the message back then leaves the target's Trace
            // as it was.
            var Trace = obj.Trace;
            if (Trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(Trace, writer);
            }

            var Data = obj.Data;
            if (Data != null)
            {
                // Data uses field 101 and is handed to the ScratcherDto Write overload inside its
                // own length-prefixed sub-item.
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                var token = ProtoWriter.StartSubItem((object)Data, writer);
                Write(Data, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        /// <summary>
        /// Reads a Response of ScratcherDto, merging into obj when one is given. Nested Error and
        /// Data are read into their current values, so merging updates those objects in place
        /// instead of replacing them.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> Read(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>()), reader);
                        var Error_ = obj.Error;
                        var token1 = ProtoReader.StartSubItem(reader);
                        // The existing Error is passed in, so repeated field-1 entries merge into
                        // one Error object.
                        var Error = Read(Error_, reader);
                        ProtoReader.EndSubItem(token1, reader);
                        if (Error != null)
                            obj.Error = (TorneVik.Common.Error)Error;
                        break;
                    case 2:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>()), reader);
                        // A boolean read here overwrites. If the wire has no field 2, IsSuccess
                        // keeps whatever value the new or passed object already had.
                        bool IsSuccess = reader.ReadBoolean();
                        obj.IsSuccess = IsSuccess;
                        break;
                    case 3:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>()), reader);
                        string Trace = reader.ReadString();
                        if (Trace != null)
                            obj.Trace = Trace;
                        break;
                    case 101:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>()), reader);
                        var Data_ = obj.Data;
                        var token2 = ProtoReader.StartSubItem(reader);
                        // Data goes to the ScratcherDto Read overload, which creates it when null
                        // or fills the existing one. The sub-item limit ends that overload's loop
                        // at the nested message's end.
                        var Data = Read(Data_, reader);
                        ProtoReader.EndSubItem(token2, reader);
                        if (Data != null)
                            obj.Data = (TorneVik.Dice.Common.ScratchersV2.ScratcherDto)Data;
                        break;
                    default:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>()), reader);
                        reader.SkipField();
                        continue;
                }
            }
            // Empty input still returns a new registered Response with its fields at their
            // defaults.
            if (obj == null)
                ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a ScratcherTypeDto. Strings at 1, 2 and 4 to 7 are written only when non-null,
        /// and each Loot item becomes a separate field-3 sub-item. MatchCount and Priority are
        /// always written at 101 and 102, even when zero.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto), ((object)obj).GetType());

            var Id = obj.Id;
            if (Id != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(Id, writer);
            }

            var Name = obj.Name;
            if (Name != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(Name, writer);
            }

            // A null Loot list and an empty one both write nothing, so they produce the same bytes
            // and cannot be told apart when read back.
            var Loot = obj.Loot;
            if (Loot != null)
            {
                foreach (PrizeBoxLootDto item in Loot)
                {
                    // The header is repeated for each element. This is the unpacked repeated
                    // layout that the Read side collects with TryReadFieldHeader.
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem((object)item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }

            var ClosedImage = obj.ClosedImage;
            if (ClosedImage != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(ClosedImage, writer);
            }

            var OpenedImage = obj.OpenedImage;
            if (OpenedImage != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(OpenedImage, writer);
            }

            var PluralName = obj.PluralName;
            if (PluralName != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(PluralName, writer);
            }

            var Description = obj.Description;
            if (Description != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                ProtoWriter.WriteString(Description, writer);
            }

            // Integers go out as Variant varints. A negative value such as -1 takes ten bytes,
            // because Int32 is sign-extended to 64 bits on the wire.
            int MatchCount = obj.MatchCount;
            ProtoWriter.WriteFieldHeader(101, WireType.Variant, writer);
            ProtoWriter.WriteInt32(MatchCount, writer);

            int Priority = obj.Priority;
            ProtoWriter.WriteFieldHeader(102, WireType.Variant, writer);
            ProtoWriter.WriteInt32(Priority, writer);
        }

        /// <summary>
        /// Reads a ScratcherTypeDto with the same lazy creation and merge rules as the ScratcherDto
        /// reader. Loot items under field 3 are appended to any existing list.
        /// </summary>
        private static TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto Read(TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        string str = reader.ReadString();
                        if (str != null)
                            obj.Id = str;
                        break;
                    case 2:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        string str10 = reader.ReadString();
                        if (str10 != null)
                            obj.Name = str10;
                        break;
                    case 3:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        List<PrizeBoxLootDto> list19 = obj.Loot;
                        List<PrizeBoxLootDto> list20 = list19;
                        if (list19 == null)
                            list19 = new List<PrizeBoxLootDto>();
                        // Captures field 3 so consecutive Loot entries are read in one pass; any
                        // different tag ends the run.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                            PrizeBoxLootDto item = Read((PrizeBoxLootDto)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list19.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // Only a newly made list needs assigning; an existing Loot list was
                        // already filled in place.
                        if ((object)list20 != (object)list19)
                            obj.Loot = list19;
                        break;
                    case 4:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        string str20 = reader.ReadString();
                        if (str20 != null)
                            obj.ClosedImage = str20;
                        break;
                    case 5:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        string str30 = reader.ReadString();
                        if (str30 != null)
                            obj.OpenedImage = str30;
                        break;
                    case 6:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        string str40 = reader.ReadString();
                        if (str40 != null)
                            obj.PluralName = str40;
                        break;
                    case 7:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        string str50 = reader.ReadString();
                        if (str50 != null)
                            obj.Description = str50;
                        break;
                    case 101:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        // MatchCount and Priority overwrite any merged value each time their tag
                        // appears, so the last occurrence wins.
                        int num60 = reader.ReadInt32();
                        obj.MatchCount = num60;
                        break;
                    case 102:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        int num70 = reader.ReadInt32();
                        obj.Priority = num70;
                        break;
                    default:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto()), reader);
                        reader.SkipField();
                        continue;
                }
            }
            if (obj == null)
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a Response of ScratcherTypeDto with the same layout as the ScratcherDto response:
        /// Error at 1, IsSuccess at 2, Trace at 3 and Data at 101. Data goes through the
        /// ScratcherTypeDto Write overload.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>), ((object)obj).GetType());

            var Error = obj.Error;
            if (Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                var token = ProtoWriter.StartSubItem((object)Error, writer);
                Write(Error, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            bool IsSuccess = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(IsSuccess, writer);

            var Trace = obj.Trace;
            if (Trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(Trace, writer);
            }

            var Data = obj.Data;
            if (Data != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                var token = ProtoWriter.StartSubItem((object)Data, writer);
                Write(Data, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        /// <summary>
        /// Reads a Response of ScratcherTypeDto. Error and Data are merged into their existing
        /// values, and Data is decoded by the ScratcherTypeDto Read overload.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> Read(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>()), reader);
                        // The current Error is fed back into the nested read, so a partly filled
                        // response keeps and updates its Error object.
                        var Error_ = obj.Error;
                        var token1 = ProtoReader.StartSubItem(reader);
                        var Error = Read(Error_, reader);
                        ProtoReader.EndSubItem(token1, reader);
                        if (Error != null)
                            obj.Error = (TorneVik.Common.Error)Error;
                        break;
                    case 2:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>()), reader);
                        bool IsSuccess = reader.ReadBoolean();
                        obj.IsSuccess = IsSuccess;
                        break;
                    case 3:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>()), reader);
                        string Trace = reader.ReadString();
                        if (Trace != null)
                            obj.Trace = Trace;
                        break;
                    case 101:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>()), reader);
                        // As with Error, the existing Data object is reused as the merge target
                        // rather than replaced.
                        var Data_ = obj.Data;
                        var token2 = ProtoReader.StartSubItem(reader);
                        var Data = Read(Data_, reader);
                        ProtoReader.EndSubItem(token2, reader);
                        if (Data != null)
                            obj.Data = (TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto)Data;
                        break;
                    default:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>()), reader);
                        reader.SkipField();
                        continue;
                }
            }
            if (obj == null)
                ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>(), reader);
            return obj;
        }

        /// <summary>
        /// Writes a ScratcherObtainedEvent: each scratcher as its own field-1 sub-item through the
        /// ScratcherDto Write overload, then FromStore at field 2, which is always written.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent obj, ProtoBuf.ProtoWriter writer)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent), ((object)obj).GetType());

            // A null or empty Scratchers list produces no field-1 entries at all.
            var Scratchers = obj.Scratchers;
            if (Scratchers != null)
            {
                foreach (TorneVik.Dice.Common.ScratchersV2.ScratcherDto item in Scratchers)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoWriter.StartSubItem((object)item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }

            bool FromStore = obj.FromStore;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(FromStore, writer);
        }

        /// <summary>
        /// Reads a ScratcherObtainedEvent, appending each field-1 sub-item to Scratchers through
        /// the ScratcherDto reader and taking FromStore from field 2.
        /// </summary>
        private static TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent Read(TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent()), reader);
                        List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> list19 = obj.Scratchers;
                        List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> list20 = list19;
                        if (list19 == null)
                            list19 = new List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each scratcher starts from null, so every list entry is a separate
                            // instance even when two carry the same Id.
                            TorneVik.Dice.Common.ScratchersV2.ScratcherDto item = Read((TorneVik.Dice.Common.ScratchersV2.ScratcherDto)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list19.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // Assigns back only a newly made list; an existing one was already filled
                        // in place.
                        if ((object)list20 != (object)list19)
                            obj.Scratchers = list19;
                        break;
                    case 2:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent()), reader);
                        // FromStore overwrites on each occurrence. Without field 2 it keeps the
                        // new object's default or the merged value.
                        bool flag = reader.ReadBoolean();
                        obj.FromStore = flag;
                        break;
                    default:
                        if (obj == null)
                            ProtoReader.NoteObject((object)(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent()), reader);
                        reader.SkipField();
                        continue;
                }
            }
            // An event with no fields still comes back as a registered instance instead of null.
            if (obj == null)
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.ScratchersV2.ScratcherObtainedEvent(), reader);
            return obj;
        }
    }
}
