/*
 * Encodes and decodes commodity manifest, inventory, inventory-transaction and inventory line-item
 * messages, plus the Response envelopes around the first three, in the protobuf wire format using
 * protobuf-net's ProtoReader and ProtoWriter. Each Write emits its fields in ascending
 * field-number order. Each Read loops over field headers, so an envelope's Write places its
 * payload inside a length-delimited sub-item, and its Read calls the matching payload Read between
 * StartSubItem and EndSubItem. Readers create their target on the first field seen, register it
 * with NoteObject, skip unknown field numbers, and still return a new instance for an empty
 * message. Only field numbers travel on the wire, so both sides must agree on them.
 */
using ProtoBuf.Meta;
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Fills the manifest passed in, or a new one when obj is null, so a caller holding an
        /// existing instance gets merge semantics: map entries are added to its dictionary and
        /// Version is overwritten.
        /// </summary>
        private static TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto> Read(TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto> obj, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 when the current sub-item or the stream is exhausted,
            // which ends the message. Fields may arrive in any order and may repeat.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    // Field 1 is a protobuf map. Each entry arrives as a separate field-1
                    // sub-message holding one key/value pair.
                    case 1:
                    {
                        // The object is created here, and not before the loop, so that a
                        // caller-supplied instance is kept. NoteObject registers the new instance
                        // with the reader before any nested reads run.
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>(), source);
                        System.Collections.Generic.Dictionary<string, TorneVik.Common.CommodityDto> existing;
                        // Reuses the dictionary already on the object, so entries from repeated or
                        // non-adjacent field-1 runs all go into one map instead of replacing each
                        // other.
                        var items = (existing = obj.AllCommodities) == null ? new System.Collections.Generic.Dictionary<string, TorneVik.Common.CommodityDto>() : existing;
                        // Remembers the map's field number so the do/while below can consume a run
                        // of consecutive entries without going back through the outer switch.
                        int fieldNumber = source.FieldNumber;
                        // Each pass adds one pair through ICollection.Add, which on a Dictionary
                        // throws ArgumentException when the key is already present. A map carrying
                        // a duplicate key therefore fails the whole read instead of keeping the
                        // last value.
                        do
                        {
                            var kvp = default(System.Collections.Generic.KeyValuePair<string, TorneVik.Common.CommodityDto>);
                            var tmp = kvp;
                            // The token from StartSubItem bounds the nested read to this entry's
                            // length prefix. EndSubItem must receive the same token, or the reader
                            // loses its position in the outer message.
                            var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                            kvp = Read(tmp, source);
                            ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, TorneVik.Common.CommodityDto>>)items).Add(kvp);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        // Assigns only when a new dictionary was created. When obj already held
                        // one, the entries have been added to it in place.
                        if (existing != items) {
                            obj.AllCommodities = items;
                        }
                        continue;
                    }
                    case 2:
                    {
                        // A new manifest's Version stays at whatever its constructor sets unless
                        // field 2 appears. The null check keeps a present value from being
                        // cleared.
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>(), source);
                        var tmp = source.ReadString();
                        if (tmp != null) obj.Version = tmp;
                        continue;
                    }
                    default:
                    {
                        // Unknown field numbers are skipped, which tolerates fields this reader
                        // does not model. The object is still created so that a message holding
                        // only such fields returns non-null.
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>(), source);
                        source.SkipField();
                        continue;
                    }
                }
            }
            // Reached when the message has no fields at all, for example a zero-length sub-item.
            // It yields a default-constructed instance instead of null.
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>(), source);
            return obj;
        }

        /// <summary>
        /// Envelope layout: Error as field 1, IsSuccess as field 2, Trace as field 3 and the
        /// payload as field 101. For IsSuccess=true, Trace null and Error null, the output starts
        /// 0x10 0x01, then the field-101 tag, which needs two varint bytes: (101&lt;&lt;3)|2 = 810
        /// encodes as 0xAA 0x06.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>> obj, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact envelope type is accepted. Any subclass instance fails here, because
            // its extra members would have no field numbers in this layout.
            if (((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>), ((object)obj).GetType());
            var tmp = obj.Error;
            if (tmp != null)
            {
                // WireType.String marks a length-delimited field. StartSubItem reserves room for
                // the length, and EndSubItem fills it in once the nested Write has produced its
                // bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            // IsSuccess is written on every call, false included, so a reader always sees field 2
            // from this writer.
            var tmp0 = obj.IsSuccess;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp0, dest);
            var tmp1 = obj.Trace;
            // A null Trace is omitted instead of being written empty. On read, its absence leaves
            // Trace at the instance's existing value.
            if (tmp1 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
            }
            var tmp2 = obj.Data;
            // A null payload is omitted. A failed response can therefore carry only Error,
            // IsSuccess and Trace.
            if (tmp2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                Write(tmp2, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }

        /// <summary>
        /// Reads the envelope back field by field. Nested fields are read into whatever the
        /// envelope already holds, so calling this on a populated instance merges into it.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>> Read(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>> obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>(), source);
                        // The current Error value is passed to the nested Read so it can be filled
                        // in place. A null result leaves the existing value untouched.
                        var tmp = obj.Error;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Error = tmp3;
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>(), source);
                        // Unlike the reference fields, IsSuccess is assigned unconditionally, so a
                        // later field 2 overrides an earlier one.
                        var tmp = source.ReadBoolean();
                        obj.IsSuccess = tmp;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>(), source);
                        var tmp = source.ReadString();
                        if (tmp != null) obj.Trace = tmp;
                        continue;
                    }
                    case 101:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>(), source);
                        // The existing Data is handed to the manifest Read above, so its commodity
                        // entries are added to the same dictionary and any previous Version is
                        // replaced only when field 2 is present.
                        var tmp = obj.Data;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Data = tmp3;
                        continue;
                    }
                    default:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>(), source);
                        source.SkipField();
                        continue;
                    }
                }
            }
            // An envelope with no fields still yields an instance, with IsSuccess at its default.
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Common.CommodityDto>>(), source);
            return obj;
        }

        /// <summary>
        /// Writes OwnedItems as a protobuf map: one field-1 sub-message per entry, in the
        /// dictionary's enumeration order. A null dictionary writes nothing.
        /// </summary>
        private static void Write(TorneVik.Common.InventoryResponse obj, ProtoBuf.ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Common.InventoryResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.InventoryResponse), ((object)obj).GetType());
            var tmp = obj.OwnedItems;
            if (tmp != null)
            {
                var tmp1 = tmp;
                // An empty dictionary also writes no bytes, so a reader cannot tell it from a null
                // one. It only sees that field 1 is absent.
                foreach (var tmp0 in tmp1)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    // Passes null as the tracked instance because each entry is a KeyValuePair
                    // struct with no object reference to track.
                    var tok = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(tmp0, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }

        /// <summary>
        /// Reads the inventory map into obj's existing OwnedItems when it has one. This follows the
        /// manifest reader above, including the exception on a duplicate key.
        /// </summary>
        private static TorneVik.Common.InventoryResponse Read(TorneVik.Common.InventoryResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryResponse(), source);
                        System.Collections.Generic.Dictionary<string, TorneVik.Common.UserInventoryLineItemDto> existing;
                        // Reusing the current dictionary means that decoding into a populated
                        // inventory adds to it, and a key already present makes the Add in the
                        // loop throw.
                        var items = (existing = obj.OwnedItems) == null ? new System.Collections.Generic.Dictionary<string, TorneVik.Common.UserInventoryLineItemDto>() : existing;
                        // Entries of one map normally arrive back to back. TryReadFieldHeader
                        // consumes the next header only when it carries this same number, so any
                        // other field is left for the outer loop.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            var kvp = default(System.Collections.Generic.KeyValuePair<string, TorneVik.Common.UserInventoryLineItemDto>);
                            var tmp = kvp;
                            var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                            kvp = Read(tmp, source);
                            ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, TorneVik.Common.UserInventoryLineItemDto>>)items).Add(kvp);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        // Only a newly created dictionary needs to be attached to the object.
                        if (existing != items) {
                            obj.OwnedItems = items;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryResponse(), source);
                        source.SkipField();
                        continue;
                    }
                }
            }
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryResponse(), source);
            return obj;
        }

        /// <summary>
        /// Uses the same envelope field numbers as the manifest envelope, so the two differ on the
        /// wire only in what field 101 contains.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.InventoryResponse> obj, ProtoBuf.ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Common.InventoryResponse>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.InventoryResponse>), ((object)obj).GetType());
            var tmp = obj.Error;
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            var tmp0 = obj.IsSuccess;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp0, dest);
            var tmp1 = obj.Trace;
            if (tmp1 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
            }
            var tmp2 = obj.Data;
            if (tmp2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                Write(tmp2, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }

        /// <summary>
        /// Reads an inventory envelope. A field-101 payload is decoded by the inventory Read, which
        /// merges into any existing Data.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.InventoryResponse> Read(TorneVik.Common.Response<TorneVik.Common.InventoryResponse> obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryResponse>(), source);
                        // Error is read into its current value and kept when the nested read
                        // returns null.
                        var tmp = obj.Error;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Error = tmp3;
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryResponse>(), source);
                        // The boolean is assigned directly, with no presence check beyond the
                        // field appearing.
                        var tmp = source.ReadBoolean();
                        obj.IsSuccess = tmp;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryResponse>(), source);
                        // Trace is set only when a string is actually returned, so an earlier
                        // value is not cleared.
                        var tmp = source.ReadString();
                        if (tmp != null) obj.Trace = tmp;
                        continue;
                    }
                    case 101:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryResponse>(), source);
                        // The current Data is passed down, so an existing OwnedItems dictionary
                        // receives the decoded entries instead of being replaced.
                        var tmp = obj.Data;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Data = tmp3;
                        continue;
                    }
                    default:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryResponse>(), source);
                        source.SkipField();
                        continue;
                    }
                }
            }
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryResponse>(), source);
            return obj;
        }

        /// <summary>
        /// Writes the transaction payload: Inventory as field 1 and Adjustments as field 2, each as
        /// a length-delimited sub-message and each omitted when null.
        /// </summary>
        private static void Write(TorneVik.Common.InventoryTransactionResponse obj, ProtoBuf.ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Common.InventoryTransactionResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.InventoryTransactionResponse), ((object)obj).GetType());
            var tmp = obj.Inventory;
            if (tmp != null)
            {
                // The nested Write chosen by overload resolution must match the Read used for
                // field 1 on the other side, or the sub-item bytes will not parse.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            var tmp0 = obj.Adjustments;
            if (tmp0 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp0, dest);
                Write(tmp0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }

        /// <summary>
        /// Reads the transaction payload. Each of the two nested fields is read into its current
        /// value, so partial messages merge into an existing instance.
        /// </summary>
        private static TorneVik.Common.InventoryTransactionResponse Read(TorneVik.Common.InventoryTransactionResponse obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryTransactionResponse(), source);
                        // Passing the existing Inventory lets repeated field-1 occurrences
                        // accumulate into one object instead of replacing it.
                        var tmp = obj.Inventory;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        // A null result from the nested read leaves the previous Inventory in
                        // place.
                        if (tmp3 != null) obj.Inventory = tmp3;
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryTransactionResponse(), source);
                        // Adjustments follows the same in-place pattern as field 1.
                        var tmp = obj.Adjustments;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Adjustments = tmp3;
                        continue;
                    }
                    default:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryTransactionResponse(), source);
                        source.SkipField();
                        continue;
                    }
                }
            }
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.InventoryTransactionResponse(), source);
            return obj;
        }

        /// <summary>
        /// Uses the same envelope layout, with the transaction payload as field 101.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse> obj, ProtoBuf.ProtoWriter dest)
        {
            // The exact-type guard runs before any bytes are written, so a rejected subclass
            // leaves nothing partial in dest.
            if (((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>), ((object)obj).GetType());
            var tmp = obj.Error;
            if (tmp != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
            var tmp0 = obj.IsSuccess;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp0, dest);
            var tmp1 = obj.Trace;
            if (tmp1 != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
            }
            // The payload is omitted when null, so an envelope carrying only an error has no field
            // 101.
            var tmp2 = obj.Data;
            if (tmp2 != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp2, dest);
                Write(tmp2, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }

        /// <summary>
        /// Decodes the transaction envelope. Fields 1 and 101 merge into existing nested objects,
        /// and fields 2 and 3 overwrite.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse> Read(TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse> obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>(), source);
                        var tmp = obj.Error;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Error = tmp3;
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>(), source);
                        var tmp = source.ReadBoolean();
                        obj.IsSuccess = tmp;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>(), source);
                        var tmp = source.ReadString();
                        if (tmp != null) obj.Trace = tmp;
                        continue;
                    }
                    case 101:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>(), source);
                        // The existing transaction payload is passed to its Read, which in turn
                        // merges Inventory and Adjustments.
                        var tmp = obj.Data;
                        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
                        var tmp2 = Read(tmp, source);
                        ProtoBuf.ProtoReader.EndSubItem(tok, source);
                        var tmp3 = tmp2;
                        if (tmp3 != null) obj.Data = tmp3;
                        continue;
                    }
                    default:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>(), source);
                        source.SkipField();
                        continue;
                    }
                }
            }
            // An empty envelope still returns a default instance, never null.
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.InventoryTransactionResponse>(), source);
            return obj;
        }

        /// <summary>
        /// Writes one inventory line: Count as field 1, Modified as field 2, and RechargeDate as
        /// field 3 only when it has a value.
        /// </summary>
        private static void Write(TorneVik.Common.UserInventoryLineItemDto obj, ProtoBuf.ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(TorneVik.Common.UserInventoryLineItemDto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.UserInventoryLineItemDto), ((object)obj).GetType());
            // Count is written even when zero. As a plain int32 varint, a negative count takes ten
            // bytes on the wire, because the sign bits are kept.
            var tmp0 = obj.Count;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp0, dest);
            var tmp1 = obj.Modified;
            // A DateTime is a nested message in protobuf-net's BCL encoding, which is why its
            // header uses the length-delimited String wire type and not Variant.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.BclHelpers.WriteDateTime(tmp1, dest);
            var tmp2 = obj.RechargeDate;
            // Absence of field 3 is the only null marker, so a reader sees no field instead of a
            // sentinel date.
            if (tmp2 != null)
            {
                // The null check above has already ruled out the empty case, so GetValueOrDefault
                // returns the stored date here.
                var tmp3 = tmp2.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.BclHelpers.WriteDateTime(tmp3, dest);
            }
        }

        /// <summary>
        /// Reads a line item. Count and Modified overwrite whenever present. RechargeDate is set
        /// only when field 3 appears and otherwise keeps its existing value.
        /// </summary>
        private static TorneVik.Common.UserInventoryLineItemDto Read(TorneVik.Common.UserInventoryLineItemDto obj, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.UserInventoryLineItemDto(), source);
                        // A count of -1 reads back from its ten-byte varint as -1, because
                        // ReadInt32 truncates the 64-bit value to 32 bits.
                        var tmp = source.ReadInt32();
                        obj.Count = tmp;
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.UserInventoryLineItemDto(), source);
                        // ReadDateTime consumes the whole nested DateTime message, including its
                        // own sub-item bounds.
                        var tmp = ProtoBuf.BclHelpers.ReadDateTime(source);
                        obj.Modified = tmp;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.UserInventoryLineItemDto(), source);
                        // Wrapping the decoded date in a nullable marks it as present. A missing
                        // field 3 never reaches this case, so the date is never explicitly set to
                        // null.
                        var tmp = new System.DateTime?(ProtoBuf.BclHelpers.ReadDateTime(source));
                        obj.RechargeDate = tmp;
                        continue;
                    }
                    default:
                    {
                        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.UserInventoryLineItemDto(), source);
                        // Unknown fields inside a line item are skipped, so extra fields from a
                        // sender do not break decoding.
                        source.SkipField();
                        continue;
                    }
                }
            }
            // A zero-length line item yields a new instance with Count and Modified at their
            // defaults.
            if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.UserInventoryLineItemDto(), source);
            return obj;
        }
    }
}
