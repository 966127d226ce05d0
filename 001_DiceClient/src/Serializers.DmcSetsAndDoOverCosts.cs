/*
 * Hand-written protobuf-net encode and decode routines for the dice collection, pack inventory and
 * do-over cost messages, as part of the Serializers type model. Each Write checks that the value
 * is exactly its declared type, then writes its fields in ascending tag order, descending into
 * nested messages through StartSubItem and EndSubItem and the matching Write overload. Each Read
 * loops over field headers, creates its target lazily on the first header (or at the end if there
 * were none), merges every known field into it and skips unknown tags, so a Read never returns
 * null. Repeated fields are written as one entry per element under the same tag and are appended
 * to any existing collection on read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    /// <summary>
    /// Serializers for the dice related DTO classes.
    /// </summary>
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Writes a DmcCollectionDto as tags 1 to 5; null reference members and null dates are left
        /// out entirely, so a reader sees them as absent rather than empty.
        /// </summary>
        private static void Write(DmcCollectionDto value, ProtoWriter writer)
        {
            // The check is exact type equality, so an instance of a derived class is handed to
            // ThrowUnexpectedSubtype instead of being written with only its base fields.
            if (value.GetType() != typeof (DmcCollectionDto))
                ThrowUnexpectedSubtype(typeof (DmcCollectionDto), value.GetType());
            if (value.Name != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(value.Name, writer);
            }
            if (value.StartDate != null)
            {
                // Only the underlying DateTime goes out; a null StartDate produces no field at
                // all, and Read then leaves the property untouched.
                DateTime __val = value.StartDate.Value;
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // The date is written as a length-delimited nested value, which is why its header
                // uses WireType.String rather than a fixed-width wire type.
                BclHelpers.WriteDateTime(__val, writer);
            }
            if (value.EndDate != null)
            {
                DateTime __val = value.EndDate.Value;
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                BclHelpers.WriteDateTime(__val, writer);
            }
            if (value.CompletionRewards != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                // StartSubItem opens a length-prefixed nested message, and EndSubItem must receive
                // this same token after the nested Write finishes, or the enclosing length prefix
                // would not match the bytes written.
                SubItemToken __token = ProtoWriter.StartSubItem(value.CompletionRewards, writer);
                Write(value.CompletionRewards, writer);
                ProtoWriter.EndSubItem(__token, writer);
            }
            // An empty list writes nothing, exactly like a null list, so after a round trip the
            // reader cannot tell the two apart.
            if (value.ThemedSets != null)
            {
                List<DmcThemedSetDto> __list3 = value.ThemedSets;
                foreach (var __item in __list3)
                {
                    // Each element gets its own tag-5 header and length prefix rather than one
                    // combined block, which is how repeated message fields are encoded.
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    SubItemToken __token = ProtoWriter.StartSubItem(__item, writer);
                    Write(__item, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
        }

        /// <summary>
        /// Decodes a DmcCollectionDto, merging into value when one is passed in; any field absent
        /// from the stream keeps whatever value already held.
        /// </summary>
        private static DmcCollectionDto Read(DmcCollectionDto value, ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which is
            // what ends this loop.
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        // The instance is created on first need and registered with NoteObject
                        // before any field is set, so the reader's object tracking refers to the
                        // same object this method returns.
                        if (value == null)
                        {
                            DmcCollectionDto __newInst = new DmcCollectionDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        string __x2 = reader.ReadString();
                        // A null string from the reader does not overwrite a Name already on the
                        // instance.
                        if (__x2 != null) value.Name = __x2;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            DmcCollectionDto __newInst = new DmcCollectionDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        DateTime? __x3 = BclHelpers.ReadDateTime(reader);
                        // Unlike Name, the date is assigned unconditionally once tag 2 appears,
                        // and a later tag-2 entry replaces an earlier one.
                        value.StartDate = __x3;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            DmcCollectionDto __newInst = new DmcCollectionDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        DateTime? __x4 = BclHelpers.ReadDateTime(reader);
                        value.EndDate = __x4;
                        continue;
                    case 4:
                        if (value == null)
                        {
                            DmcCollectionDto __newInst = new DmcCollectionDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        SubItemToken __token4 = ProtoReader.StartSubItem(reader);
                        // The current CompletionRewards is passed in, so a nested message is
                        // merged into the existing object; when the property is null, the nested
                        // Read builds a new instance.
                        InventoryAdjustmentDto __x5 = Read(value.CompletionRewards, reader);
                        ProtoReader.EndSubItem(__token4, reader);
                        if (__x5 != null) value.CompletionRewards = __x5;
                        continue;
                    case 5:
                        if (value == null)
                        {
                            DmcCollectionDto __newInst = new DmcCollectionDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // __newValue starts as the existing list; if that list was null, a fresh
                        // one is filled instead, and the comparison after the loop decides whether
                        // to assign it.
                        List<DmcThemedSetDto> __oldValue = value.ThemedSets;
                        List<DmcThemedSetDto> __newValue = __oldValue;
                        if (__oldValue == null) __oldValue = new List<DmcThemedSetDto>();
                        // The tag is captured so the loop below consumes every consecutive entry
                        // carrying this same tag before control goes back to the switch.
                        int __fieldNumber5 = reader.FieldNumber;
                        do
                        {
                            SubItemToken __token = ProtoReader.StartSubItem(reader);
                            // Each element is read by passing null, so the nested Read creates a
                            // new DmcThemedSetDto for every entry instead of merging into an
                            // earlier one.
                            DmcThemedSetDto __x = Read((DmcThemedSetDto)null, reader);
                            ProtoReader.EndSubItem(__token, reader);
                            __oldValue.Add(__x);
                        }
                        while (reader.TryReadFieldHeader(__fieldNumber5));
                        // If elements were appended to the list already on value, both references
                        // match, __newValue becomes null and nothing is reassigned; only a newly
                        // created list is stored. Example: ThemedSets null and three tag-5 entries
                        // in a row yield a new three-item list assigned to ThemedSets.
                        __newValue = (object) __newValue == (object) __oldValue ? null : __oldValue;
                        if (__newValue != null) value.ThemedSets = __newValue;
                        continue;
                    default:
                        if (value == null)
                        {
                            DmcCollectionDto __newInst = new DmcCollectionDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // Unknown tags are skipped so data written with extra fields still
                        // decodes; the instance is created first so that a message holding only
                        // unknown fields still yields a non-null result.
                        reader.SkipField();
                        continue;
                }
            // Reached with a null value only when the stream had no fields at all, so an empty
            // message still produces a default instance.
            if (value == null)
            {
                DmcCollectionDto __newInst = new DmcCollectionDto();
                ProtoReader.NoteObject(__newInst, reader);
                value = __newInst;
            }
            return value;
        }

        /// <summary>
        /// Writes the pack list as repeated tag 1, followed by MultiPackOpen as a varint under tag
        /// 2.
        /// </summary>
        private static void Write(DmcPackInventoryResponse value, ProtoWriter writer)
        {
            if (value.GetType() != typeof (DmcPackInventoryResponse))
                ThrowUnexpectedSubtype(typeof (DmcPackInventoryResponse), value.GetType());
            if (value.Packs != null)
            {
                List<PrizeBoxDto> __list1 = value.Packs;
                foreach (var __item in __list1)
                {
                    // Each PrizeBoxDto gets its own tag-1 header and nested length prefix, and is
                    // encoded by the PrizeBoxDto Write overload.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken __token = ProtoWriter.StartSubItem(__item, writer);
                    Write(__item, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
            // MultiPackOpen is an int with no null or default check, so it is written even when
            // zero and the reader always receives an explicit value.
            int __val = value.MultiPackOpen;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(__val, writer);
        }

        /// <summary>
        /// Decodes a pack inventory, appending consecutive tag-1 PrizeBox entries to any existing
        /// Packs list and overwriting MultiPackOpen whenever tag 2 appears.
        /// </summary>
        private static DmcPackInventoryResponse Read(DmcPackInventoryResponse value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            DmcPackInventoryResponse __newInst = new DmcPackInventoryResponse();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // Packs follows the same merge rule as the other lists here: an existing
                        // list is extended in place, and a null one is replaced by a newly built
                        // list.
                        List<PrizeBoxDto> __oldValue1 = value.Packs;
                        List<PrizeBoxDto> __newValue1 = __oldValue1;
                        if (__oldValue1 == null) __oldValue1 = new List<PrizeBoxDto>();
                        int __fieldNumber1 = reader.FieldNumber;
                        do
                        {
                            SubItemToken __token1 = ProtoReader.StartSubItem(reader);
                            // Passing null makes every pack entry a fresh PrizeBoxDto built by its
                            // own Read overload.
                            PrizeBoxDto __x1 = Read((PrizeBoxDto)null, reader);
                            ProtoReader.EndSubItem(__token1, reader);
                            __oldValue1.Add(__x1);
                        }
                        while (reader.TryReadFieldHeader(__fieldNumber1));
                        // Equal references mean the items went into the list already on value, so
                        // no assignment is needed.
                        __newValue1 = (object) __newValue1 == (object) __oldValue1 ? null : __oldValue1;
                        if (__newValue1 != null) value.Packs = __newValue1;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            DmcPackInventoryResponse __newInst = new DmcPackInventoryResponse();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // If tag 2 repeats in the stream, the last value read wins.
                        int __x3 = reader.ReadInt32();
                        value.MultiPackOpen = __x3;
                        continue;
                    default:
                        if (value == null)
                        {
                            DmcPackInventoryResponse __newInst = new DmcPackInventoryResponse();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        reader.SkipField();
                        continue;
                }
            if (value == null)
            {
                DmcPackInventoryResponse __newInst = new DmcPackInventoryResponse();
                ProtoReader.NoteObject(__newInst, reader);
                value = __newInst;
            }
            return value;
        }

        /// <summary>
        /// Writes the response envelope: Error as nested tag 1 when set, IsSuccess always as tag 2,
        /// Trace as a string under tag 3 when set, and the DmcPackInventoryResponse payload under
        /// tag 101.
        /// </summary>
        private static void Write(Response<DmcPackInventoryResponse> value, ProtoWriter writer)
        {
            if (value.GetType() != typeof (Response<DmcPackInventoryResponse>))
                ThrowUnexpectedSubtype(typeof (Response<DmcPackInventoryResponse>), value.GetType());
            if (value.Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken __token = ProtoWriter.StartSubItem(value.Error, writer);
                // Error is encoded by its own Write overload inside the nested message opened just
                // above.
                Write(value.Error, writer);
                ProtoWriter.EndSubItem(__token, writer);
            }
            // IsSuccess is written even when false, so the reader always receives an explicit flag
            // instead of relying on a default.
            bool __val1 = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(__val1, writer);
            if (value.Trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(value.Trace, writer);
            }
            if (value.Data != null)
            {
                // The payload uses tag 101, which keeps it apart from the envelope fields in tags
                // 1 to 3; Read must use the same number in its switch or the payload would be
                // skipped as unknown.
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                SubItemToken __token = ProtoWriter.StartSubItem(value.Data, writer);
                Write(value.Data, writer);
                ProtoWriter.EndSubItem(__token, writer);
            }
        }

        /// <summary>
        /// Decodes the response envelope, merging Error and Data into objects already on value when
        /// present and skipping any tag other than 1, 2, 3 and 101.
        /// </summary>
        private static Response<DmcPackInventoryResponse> Read(Response<DmcPackInventoryResponse> value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            Response<DmcPackInventoryResponse> __newInst = new Response<DmcPackInventoryResponse>();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        SubItemToken __token1 = ProtoReader.StartSubItem(reader);
                        // The existing Error is passed in, so nested fields merge into it; a
                        // non-null result is then stored back on the envelope.
                        Error __x1 = Read(value.Error, reader);
                        ProtoReader.EndSubItem(__token1, reader);
                        if (__x1 != null) value.Error = __x1;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            Response<DmcPackInventoryResponse> __newInst = new Response<DmcPackInventoryResponse>();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // When tag 2 is absent, IsSuccess keeps whatever the instance already
                        // held.
                        bool __x2 = reader.ReadBoolean();
                        value.IsSuccess = __x2;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            Response<DmcPackInventoryResponse> __newInst = new Response<DmcPackInventoryResponse>();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        string __x3 = reader.ReadString();
                        // A null Trace from the reader leaves an existing Trace unchanged.
                        if (__x3 != null) value.Trace = __x3;
                        continue;
                    case 101:
                        if (value == null)
                        {
                            Response<DmcPackInventoryResponse> __newInst = new Response<DmcPackInventoryResponse>();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        SubItemToken __token101 = ProtoReader.StartSubItem(reader);
                        // Data is passed in so a payload already present is merged; the nested
                        // Read returns a new DmcPackInventoryResponse when Data is null.
                        DmcPackInventoryResponse __x101 = Read(value.Data, reader);
                        ProtoReader.EndSubItem(__token101, reader);
                        if (__x101 != null) value.Data = __x101;
                        continue;
                    default:
                        if (value == null)
                        {
                            Response<DmcPackInventoryResponse> __newInst = new Response<DmcPackInventoryResponse>();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        reader.SkipField();
                        continue;
                }
            if (value == null)
            {
                Response<DmcPackInventoryResponse> __newInst = new Response<DmcPackInventoryResponse>();
                ProtoReader.NoteObject(__newInst, reader);
                value = __newInst;
            }
            return value;
        }

        /// <summary>
        /// Uses the same layout as DmcCollectionDto for tags 1 to 4, with tag 5 carrying
        /// Collectibles instead of ThemedSets, each encoded by the DmcCollectibleDto overload.
        /// </summary>
        private static void Write(DmcThemedSetDto value, ProtoWriter writer)
        {
            // Exact type match again; a subclass of DmcThemedSetDto is handed to
            // ThrowUnexpectedSubtype rather than written.
            if (value.GetType() != typeof (DmcThemedSetDto))
                ThrowUnexpectedSubtype(typeof (DmcThemedSetDto), value.GetType());
            if (value.Name != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(value.Name, writer);
            }
            if (value.StartDate != null)
            {
                DateTime __val = value.StartDate.Value;
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                BclHelpers.WriteDateTime(__val, writer);
            }
            if (value.EndDate != null)
            {
                DateTime __val = value.EndDate.Value;
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                BclHelpers.WriteDateTime(__val, writer);
            }
            if (value.CompletionRewards != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken __token = ProtoWriter.StartSubItem(value.CompletionRewards, writer);
                Write(value.CompletionRewards, writer);
                ProtoWriter.EndSubItem(__token, writer);
            }
            // As with ThemedSets, a null or empty Collectibles list writes no tag-5 entries.
            if (value.Collectibles != null)
            {
                List<DmcCollectibleDto> __list3 = value.Collectibles;
                foreach (var __item in __list3)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    SubItemToken __token = ProtoWriter.StartSubItem(__item, writer);
                    Write(__item, writer);
                    ProtoWriter.EndSubItem(__token, writer);
                }
            }
        }

        /// <summary>
        /// Decodes a DmcThemedSetDto with the same merge rules as the DmcCollectionDto reader; this
        /// is also the overload the collection reader calls for each tag-5 entry.
        /// </summary>
        private static DmcThemedSetDto Read(DmcThemedSetDto value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            DmcThemedSetDto __newInst = new DmcThemedSetDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        string __x2 = reader.ReadString();
                        if (__x2 != null) value.Name = __x2;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            DmcThemedSetDto __newInst = new DmcThemedSetDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // The date is read back as a nested value, matching the length-delimited
                        // form produced by BclHelpers.WriteDateTime on the write side.
                        DateTime? __x3 = BclHelpers.ReadDateTime(reader);
                        value.StartDate = __x3;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            DmcThemedSetDto __newInst = new DmcThemedSetDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        DateTime? __x4 = BclHelpers.ReadDateTime(reader);
                        value.EndDate = __x4;
                        continue;
                    case 4:
                        if (value == null)
                        {
                            DmcThemedSetDto __newInst = new DmcThemedSetDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        SubItemToken __token4 = ProtoReader.StartSubItem(reader);
                        InventoryAdjustmentDto __x5 = Read(value.CompletionRewards, reader);
                        ProtoReader.EndSubItem(__token4, reader);
                        if (__x5 != null) value.CompletionRewards = __x5;
                        continue;
                    case 5:
                        if (value == null)
                        {
                            DmcThemedSetDto __newInst = new DmcThemedSetDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // Collectibles is extended in place when it already exists, otherwise a
                        // new list is filled and assigned after the loop.
                        List<DmcCollectibleDto> __oldValue = value.Collectibles;
                        List<DmcCollectibleDto> __newValue = __oldValue;
                        if (__oldValue == null) __oldValue = new List<DmcCollectibleDto>();
                        int __fieldNumber5 = reader.FieldNumber;
                        do
                        {
                            SubItemToken __token = ProtoReader.StartSubItem(reader);
                            // Each collectible is built fresh by the DmcCollectibleDto Read
                            // overload.
                            DmcCollectibleDto __x = Read((DmcCollectibleDto)null, reader);
                            ProtoReader.EndSubItem(__token, reader);
                            __oldValue.Add(__x);
                        }
                        while (reader.TryReadFieldHeader(__fieldNumber5));
                        // Equal references mean the existing list was extended, so no reassignment
                        // happens.
                        __newValue = (object) __newValue == (object) __oldValue ? null : __oldValue;
                        if (__newValue != null) value.Collectibles = __newValue;
                        continue;
                    default:
                        if (value == null)
                        {
                            DmcThemedSetDto __newInst = new DmcThemedSetDto();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        reader.SkipField();
                        continue;
                }
            if (value == null)
            {
                DmcThemedSetDto __newInst = new DmcThemedSetDto();
                ProtoReader.NoteObject(__newInst, reader);
                value = __newInst;
            }
            return value;
        }

        /// <summary>
        /// Writes the three limits as varints under tags 1 to 3 unconditionally, so zero values are
        /// sent too, then each non-null CostByTurn entry as a nested tag-4 message in array order.
        /// </summary>
        private static void Write(DoOverConfig value, ProtoWriter writer)
        {
            if (value.GetType() != typeof (DoOverConfig))
                ThrowUnexpectedSubtype(typeof (DoOverConfig), value.GetType());
            int __val = value.GameLimit;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(__val, writer);
            int __val2 = value.TurnLimit;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(__val2, writer);
            int __val3 = value.FreeLimit;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(__val3, writer);
            if (value.CostByTurn != null)
            {
                DoOverCost[] __arr11 = value.CostByTurn;
                // The array index itself is not written; position on the wire is the only ordering
                // the reader gets.
                for (int __i = 0; __i < __arr11.Length; __i++)
                {
                    DoOverCost __item = __arr11[__i];
                    // Null slots are dropped, so an array {a, null, b} is read back as {a, b} and
                    // every entry after the gap shifts down one index.
                    if (__item != null)
                    {
                        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                        SubItemToken __token = ProtoWriter.StartSubItem(__item, writer);
                        Write(__item, writer);
                        ProtoWriter.EndSubItem(__token, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a DoOverConfig; the limits are overwritten when their tags appear, and tag-4
        /// entries are appended to any existing CostByTurn array.
        /// </summary>
        private static DoOverConfig Read(DoOverConfig value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            DoOverConfig __newInst = new DoOverConfig();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // GameLimit, like TurnLimit and FreeLimit below, takes the last value read
                        // if its tag repeats.
                        int __x2 = reader.ReadInt32();
                        value.GameLimit = __x2;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            DoOverConfig __newInst = new DoOverConfig();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        int __x3 = reader.ReadInt32();
                        value.TurnLimit = __x3;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            DoOverConfig __newInst = new DoOverConfig();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        int __x4 = reader.ReadInt32();
                        value.FreeLimit = __x4;
                        continue;
                    case 4:
                        if (value == null)
                        {
                            DoOverConfig __newInst = new DoOverConfig();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        // CostByTurn is an array and cannot grow, so new entries are first
                        // collected in a list and a combined array is built after the loop.
                        DoOverCost[] __arr4 = value.CostByTurn;
                        DoOverCost[] __val4 = default(DoOverCost[]);
                        List<DoOverCost> __lst4 = new List<DoOverCost>();
                        // The tag is captured so the do-while consumes every consecutive tag-4
                        // entry in one pass.
                        int __fieldNumber4 = reader.FieldNumber;
                        do
                        {
                            SubItemToken __token = ProtoReader.StartSubItem(reader);
                            // Each DoOverCost is read from null, so every entry becomes a new
                            // object from the DoOverCost Read overload.
                            DoOverCost __x = Read((DoOverCost)null, reader);
                            ProtoReader.EndSubItem(__token, reader);
                            __lst4.Add(__x);
                        }
                        while (reader.TryReadFieldHeader(__fieldNumber4));
                        DoOverCost[] __old = __arr4;
                        int __oldLen = __old == null ? 0 : __old.Length;
                        // __fieldNumber4 is reused here to hold the old array length, which also
                        // serves as the offset where the new entries are copied.
                        __fieldNumber4 = __oldLen;
                        // Example: an existing CostByTurn of length 2 followed by three
                        // consecutive tag-4 entries gives a length-5 array, old items at indices 0
                        // and 1 and new ones at 2 to 4.
                        __val4 = new DoOverCost[__oldLen + __lst4.Count];
                        // Copying is skipped when there was no old array or it was empty, so a
                        // null CostByTurn is never dereferenced.
                        if (__fieldNumber4 > 0) __arr4.CopyTo(__val4, 0);
                        ((ICollection<DoOverCost>) __lst4).CopyTo(__val4, __fieldNumber4);
                        // __val4 was just allocated, so CostByTurn is always replaced with the new
                        // array, even when it holds the same items as before.
                        if (__val4 != null) value.CostByTurn = __val4;
                        continue;
                    default:
                        if (value == null)
                        {
                            DoOverConfig __newInst = new DoOverConfig();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        reader.SkipField();
                        continue;
                }
            if (value == null)
            {
                DoOverConfig __newInst = new DoOverConfig();
                ProtoReader.NoteObject(__newInst, reader);
                value = __newInst;
            }
            return value;
        }

        /// <summary>
        /// Writes CostCommodityKey as string tag 1 only when set, and Cost as varint tag 2 always,
        /// including zero.
        /// </summary>
        private static void Write(DoOverCost value, ProtoWriter writer)
        {
            if (value.GetType() != typeof (DoOverCost))
                ThrowUnexpectedSubtype(typeof (DoOverCost), value.GetType());
            if (value.CostCommodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(value.CostCommodityKey, writer);
            }
            int __val = value.Cost;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(__val, writer);
        }

        /// <summary>
        /// Decodes one DoOverCost; when called from the DoOverConfig reader, value is null, so a
        /// new instance is created for each entry.
        /// </summary>
        private static DoOverCost Read(DoOverCost value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            DoOverCost __newInst = new DoOverCost();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        string __x1 = reader.ReadString();
                        // A null key from the reader leaves an existing CostCommodityKey
                        // unchanged.
                        if (__x1 != null) value.CostCommodityKey = __x1;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            DoOverCost __newInst = new DoOverCost();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        int __x2 = reader.ReadInt32();
                        // Cost is overwritten each time tag 2 appears, so a repeated tag keeps the
                        // last value.
                        value.Cost = __x2;
                        continue;
                    default:
                        if (value == null)
                        {
                            DoOverCost __newInst = new DoOverCost();
                            ProtoReader.NoteObject(__newInst, reader);
                            value = __newInst;
                        }
                        reader.SkipField();
                        continue;
                }
            if (value == null)
            {
                DoOverCost __newInst = new DoOverCost();
                ProtoReader.NoteObject(__newInst, reader);
                value = __newInst;
            }
            return value;
        }

        /// <summary>
        /// Writes only BonusRollsSpent, as varint tag 1, even when it is zero, so the encoded
        /// request is never empty.
        /// </summary>
        private static void Write(DoOverRequest value, ProtoWriter writer)
        {
            if (value.GetType() != typeof (DoOverRequest))
                ThrowUnexpectedSubtype(typeof (DoOverRequest), value.GetType());
            // The exact type check above comes first, so only a plain DoOverRequest reaches this
            // field write.
            int __val = value.BonusRollsSpent;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(__val, writer);
        }

    }
}
