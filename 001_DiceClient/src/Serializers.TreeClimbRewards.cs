/*
 * Encodes and decodes the tree-climb reward, finalized-game and response messages to and from
 * protocol-buffer wire format with protobuf-net's ProtoReader and ProtoWriter, as one part of a
 * partial TypeModel class. Each Write overload rejects subclasses, writes its fields in ascending
 * field-number order, and passes nested messages and list elements to the matching Write overload
 * inside a StartSubItem/EndSubItem pair. Each Read overload loops over field headers until the
 * current message or sub-item ends and dispatches on the field number, bracketing nested reads the
 * same way. The Response wrappers call the TreeClimbResponse and TreeClimbRewardResponse
 * overloads, which in turn call the TreeClimbDto and LineItemAdjustmentDto overloads. The Read
 * overloads here never return null, and they skip unknown field numbers, so messages carrying
 * extra fields still decode.
 */
using System;
using System.Collections.Generic;
using TorneVik.Dice.Common;
using ProtoBuf;
using ProtoBuf.Meta;


namespace Dice.Client
{
    /// <summary>Provides protocol-buffer serialization capability for concrete types that have been compiled against the library (including the precompiled mobile/console libraries).</summary>
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills value, or a new TreeClimbFixedRewardDto when value is null, from the fields of the
        /// current message: 1 Key, 2 Score, 3 Rewards, 4 Claimed. A non-null value is updated in
        /// place, so fields missing from the input keep their existing values.
        /// </summary>
        private static TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto Read(TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto value, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
            // which ends the loop; a positive result is the field number of the next field.
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    // The instance is created on the first field seen, whatever its number, and
                    // NoteObject registers it with the reader before any nested reads happen.
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.String seq;
                    // The Key is assigned only when ReadString gives a non-null result, so a null
                    // read leaves the current Key unchanged.
                    if ((seq = source.ReadString()) != null) value.Key = seq;
                    break;
                case 2:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.Score = source.ReadInt32();
                    break;
                case 3:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto> list;
                    // The current list is kept in __typedarrayvalue so the code can tell
                    // afterwards whether it created a new list that must be stored back on the
                    // object.
                    var __typedarrayvalue = list = value.Rewards;
                    // An existing list is reused, so decoding into an object whose Rewards already
                    // holds items appends to those items instead of replacing them.
                    if ((object)list == null) list = new System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto>();
                    var privscoped = list;
                    // The field number of the repeated field is captured here, because the loop
                    // below keeps reading for as long as the next header carries this same number.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        // Each element is its own length-delimited sub-item, and the token from
                        // StartSubItem must be passed to EndSubItem so the reader returns to the
                        // enclosing message.
                        ProtoBuf.SubItemToken __token_privscoped = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes the LineItemAdjustmentDto overload build a fresh
                        // element for every entry, so no element is merged into another.
                        privscoped.Add(Read((TorneVik.Common.LineItemAdjustmentDto)null, source));
                        ProtoBuf.ProtoReader.EndSubItem(__token_privscoped, source);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // Only a newly created list has to be assigned; a reused list has already been
                    // changed in place.
                    if ((object)__typedarrayvalue != (object)list) value.Rewards = list;
                    break;
                case 4:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.Claimed = source.ReadBoolean();
                    break;
                default:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Unknown field numbers are skipped together with their payload, so input with
                    // extra fields still decodes into the known fields.
                    source.SkipField();
                    break;
            }
            // A message with no fields never enters the loop, so an empty instance is created here
            // and the method never returns null.
            if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbFixedRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes a TreeClimbGameFinalizedEvent as fields 1 TreeKey, 2 Won, 3 CurrentScore, 4
        /// GameId and 5 OpponentScore. For example, with TreeKey and Won null, CurrentScore 0,
        /// GameId set and OpponentScore 3, only fields 3, 4 and 5 are written.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent value, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted; a subclass instance makes ThrowUnexpectedSubtype
            // throw before any bytes are written.
            if ((object)value.GetType() != (object)typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent), value.GetType());
            {
                var writeval = value.TreeKey;
                // A null TreeKey is left out entirely, so the reader leaves its TreeKey at
                // whatever the target object held.
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(writeval, dest);
                }
            }
            // Won is nullable and is written only when it has a value, so null and false stay
            // distinct on the wire: null is absent, while false is written as field 2 with a 0
            // varint.
            if (value.Won != null)
            {
                bool writeval = value.Won.Value;
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteBoolean(writeval, dest);
            }
            // CurrentScore is written even when it is 0; its header is the single byte 24, which
            // is 3 shifted left by 3 with varint wire type 0.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value.CurrentScore, dest);
            {
                var writeval = value.GameId;
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(writeval, dest);
                }
            }
            // OpponentScore, like CurrentScore, is written unconditionally as a varint Int32.
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value.OpponentScore, dest);
        }
        /// <summary>
        /// Reads the fields written by the matching Write overload into value, or into a new
        /// TreeClimbGameFinalizedEvent when value is null.
        /// </summary>
        private static TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent Read(TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.String seq;
                    if ((seq = source.ReadString()) != null) value.TreeKey = seq;
                    break;
                case 2:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Won is set only when field 2 is present, so an absent field leaves the
                    // nullable Won as it was, null on a new instance.
                    value.Won = source.ReadBoolean();
                    break;
                case 3:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.CurrentScore = source.ReadInt32();
                    break;
                case 4:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // The seq variable declared in the field 1 case is in scope here because all
                    // switch sections share one block; it is always assigned before it is read.
                    if ((seq = source.ReadString()) != null) value.GameId = seq;
                    break;
                case 5:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.OpponentScore = source.ReadInt32();
                    break;
                default:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
            // As in every Read overload here, an input with no fields still gives a non-null,
            // default-initialized object.
            if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbGameFinalizedEvent(); ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes each entry of Trees as its own field-1 sub-message, in list order; a null Trees
        /// writes nothing, and an empty list also writes nothing.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.TreeClimb.TreeClimbResponse value, ProtoBuf.ProtoWriter dest)
        {
            // A subclass instance is rejected before anything is written, the same as in the other
            // Write overloads.
            if ((object)value.GetType() != (object)typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbResponse))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbResponse), value.GetType());
            {
                var writeval = value.Trees;
                if (writeval != null)
                {
                    // The cast expects the object held in Trees to be a List of TreeClimbDto at
                    // run time.
                    System.Collections.Generic.List<TorneVik.Dice.Common.TreeClimb.TreeClimbDto> writevalArr = (System.Collections.Generic.List<TorneVik.Dice.Common.TreeClimb.TreeClimbDto>)writeval;
                    foreach (TorneVik.Dice.Common.TreeClimb.TreeClimbDto writevalElem in writevalArr)
                    {
                        // Repeated message fields use length-delimited wire type 2, one header per
                        // element, so the reader sees one repeated field-1 entry per element.
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                        {
                            // StartSubItem opens the length-prefixed block for this element and
                            // EndSubItem closes it, so the nested Write must run between them.
                            ProtoBuf.SubItemToken __token_for_writevalElem = ProtoBuf.ProtoWriter.StartSubItem(writevalElem, dest);
                            Write(writevalElem, dest);
                            ProtoBuf.ProtoWriter.EndSubItem(__token_for_writevalElem, dest);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the repeated field 1 into Trees, appending to an existing list when value already
        /// has one; any other field number is skipped.
        /// </summary>
        private static TorneVik.Dice.Common.TreeClimb.TreeClimbResponse Read(TorneVik.Dice.Common.TreeClimb.TreeClimbResponse value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbResponse(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.Collections.Generic.List<TorneVik.Dice.Common.TreeClimb.TreeClimbDto> list;
                    // The original list is kept so that only a newly created list is assigned back
                    // to Trees.
                    var __typedarrayvalue = list = value.Trees;
                    if ((object)list == null) list = new System.Collections.Generic.List<TorneVik.Dice.Common.TreeClimb.TreeClimbDto>();
                    var privscoped = list;
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken __token_privscoped = ProtoBuf.ProtoReader.StartSubItem(source);
                        privscoped.Add(Read((TorneVik.Dice.Common.TreeClimb.TreeClimbDto)null, source));
                        ProtoBuf.ProtoReader.EndSubItem(__token_privscoped, source);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // Trees is assigned only when the list was created above; a list that already
                    // existed was filled in place.
                    if ((object)__typedarrayvalue != (object)list) value.Trees = list;
                    break;
                default:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbResponse(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
            if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbResponse(); ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes the response wrapper as 1 Error, 2 IsSuccess, 3 Trace and 101 Data, the last
        /// holding the TreeClimbResponse payload.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse> value, ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != (object)typeof(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>), value.GetType());
            {
                // A null Error is omitted; a non-null Error is written as a nested message with
                // the overload for its type.
                var writeval = value.Error;
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken __token_writeval = ProtoBuf.ProtoWriter.StartSubItem(writeval, dest);
                        Write(writeval, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(__token_writeval, dest);
                    }
                }
            }
            // IsSuccess is always written, so a false value is still present on the wire.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(value.IsSuccess, dest);
            {
                var writeval = value.Trace;
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(writeval, dest);
                }
            }
            {
                var writeval = value.Data;
                if (writeval != null)
                {
                    // Field 101 with wire type 2 has the tag 101 × 8 + 2 = 810, which needs two
                    // varint bytes, 0xAA 0x06, while fields 1 to 15 take one byte.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken __token_writeval = ProtoBuf.ProtoWriter.StartSubItem(writeval, dest);
                        Write(writeval, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(__token_writeval, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a response wrapper whose Data holds a TreeClimbResponse, using the same field
        /// numbers as the matching Write.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse> value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    {
                        ProtoBuf.SubItemToken __token_valueFieldNumber = ProtoBuf.ProtoReader.StartSubItem(source);
                        // The existing Error, if any, is passed in so the nested read can update
                        // it in place instead of building a separate object.
                        var readError = Read(value.Error, source);
                        ProtoBuf.ProtoReader.EndSubItem(__token_valueFieldNumber, source);
                        // Error is assigned only when the nested read gives a non-null result.
                        if (readError != null) value.Error = readError;
                    }
                    break;
                case 2:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.IsSuccess = source.ReadBoolean();
                    break;
                case 3:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.String seq;
                    if ((seq = source.ReadString()) != null) value.Trace = seq;
                    break;
                case 101:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    {
                        ProtoBuf.SubItemToken __token_valueFieldNumber = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Data is read the same way, so field 101 updates an existing
                        // TreeClimbResponse and, through it, appends to that response's existing
                        // Trees list.
                        var readData = Read(value.Data, source);
                        ProtoBuf.ProtoReader.EndSubItem(__token_valueFieldNumber, source);
                        if (readData != null) value.Data = readData;
                    }
                    break;
                default:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    // Field numbers 4 to 100 and any others not listed are skipped here.
                    source.SkipField();
                    break;
            }
            if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes each Rewards entry as a field-1 sub-message through the LineItemAdjustmentDto
        /// overload; a null list writes nothing.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse value, ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != (object)typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse), value.GetType());
            {
                var writeval = value.Rewards;
                if (writeval != null)
                {
                    // The cast expects the object held in Rewards to be a List of
                    // LineItemAdjustmentDto at run time.
                    System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto> writevalArr = (System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto>)writeval;
                    foreach (TorneVik.Common.LineItemAdjustmentDto writevalElem in writevalArr)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                        {
                            ProtoBuf.SubItemToken __token_for_writevalElem = ProtoBuf.ProtoWriter.StartSubItem(writevalElem, dest);
                            Write(writevalElem, dest);
                            ProtoBuf.ProtoWriter.EndSubItem(__token_for_writevalElem, dest);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the repeated field 1 into Rewards, reusing and appending to an existing list the
        /// same way the TreeClimbResponse overload treats Trees.
        /// </summary>
        private static TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse Read(TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto> list;
                    var __typedarrayvalue = list = value.Rewards;
                    if ((object)list == null) list = new System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto>();
                    var privscoped = list;
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        ProtoBuf.SubItemToken __token_privscoped = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each element starts from null, so every entry read adds one new
                        // LineItemAdjustmentDto to the list.
                        privscoped.Add(Read((TorneVik.Common.LineItemAdjustmentDto)null, source));
                        ProtoBuf.ProtoReader.EndSubItem(__token_privscoped, source);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    if ((object)__typedarrayvalue != (object)list) value.Rewards = list;
                    break;
                default:
                    if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
            if (value == null) { value = new TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse(); ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes the response wrapper for a TreeClimbRewardResponse payload with the same layout
        /// as the TreeClimbResponse wrapper: 1 Error, 2 IsSuccess, 3 Trace and 101 Data.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse> value, ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != (object)typeof(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>), value.GetType());
            {
                var writeval = value.Error;
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken __token_writeval = ProtoBuf.ProtoWriter.StartSubItem(writeval, dest);
                        Write(writeval, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(__token_writeval, dest);
                    }
                }
            }
            // IsSuccess is written unconditionally, while Error, Trace and Data are omitted when
            // null.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(value.IsSuccess, dest);
            {
                var writeval = value.Trace;
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(writeval, dest);
                }
            }
            {
                var writeval = value.Data;
                if (writeval != null)
                {
                    // The payload goes inside a length-prefixed block so its own field 1 entries
                    // do not clash with the wrapper's field 1, Error.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                    {
                        ProtoBuf.SubItemToken __token_writeval = ProtoBuf.ProtoWriter.StartSubItem(writeval, dest);
                        Write(writeval, dest);
                        ProtoBuf.ProtoWriter.EndSubItem(__token_writeval, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the TreeClimbRewardResponse wrapper, merging into value when it is non-null and
        /// creating a new wrapper otherwise.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse> value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) switch (num)
            {
                case 1:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    {
                        ProtoBuf.SubItemToken __token_valueFieldNumber = ProtoBuf.ProtoReader.StartSubItem(source);
                        var readError = Read(value.Error, source);
                        ProtoBuf.ProtoReader.EndSubItem(__token_valueFieldNumber, source);
                        if (readError != null) value.Error = readError;
                    }
                    break;
                case 2:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    value.IsSuccess = source.ReadBoolean();
                    break;
                case 3:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    System.String seq;
                    if ((seq = source.ReadString()) != null) value.Trace = seq;
                    break;
                case 101:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    {
                        ProtoBuf.SubItemToken __token_valueFieldNumber = ProtoBuf.ProtoReader.StartSubItem(source);
                        var readData = Read(value.Data, source);
                        ProtoBuf.ProtoReader.EndSubItem(__token_valueFieldNumber, source);
                        // Data is replaced only when the nested read gives a non-null result;
                        // otherwise the existing Data stays.
                        if (readData != null) value.Data = readData;
                    }
                    break;
                default:
                    if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
                    source.SkipField();
                    break;
            }
            if (value == null) { value = new TorneVik.Common.Response<TorneVik.Dice.Common.TreeClimb.TreeClimbRewardResponse>(); ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Writes a TreeClimbTimedRewardDto as 1 Key, 2 Score, 3 Rewards, 4 Claimed and 5
        /// Expiration; the first four fields match TreeClimbFixedRewardDto's layout.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto value, ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != (object)typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto))
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto), value.GetType());
            {
                var writeval = value.Key;
                if (writeval != null)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    ProtoBuf.ProtoWriter.WriteString(writeval, dest);
                }
            }
            // Score is written even when it is 0, as a varint Int32.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(value.Score, dest);
            {
                var writeval = value.Rewards;
                if (writeval != null)
                {
                    // The cast expects the object held in Rewards to be a List of
                    // LineItemAdjustmentDto at run time; each entry is written as a field-3
                    // sub-message.
                    System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto> writevalArr = (System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto>)writeval;
                    foreach (TorneVik.Common.LineItemAdjustmentDto writevalElem in writevalArr)
                    {
                        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                        {
                            ProtoBuf.SubItemToken __token_for_writevalElem = ProtoBuf.ProtoWriter.StartSubItem(writevalElem, dest);
                            Write(writevalElem, dest);
                            ProtoBuf.ProtoWriter.EndSubItem(__token_for_writevalElem, dest);
                        }
                    }
                }
            }
            // Claimed is always written, so false is written as an explicit 0 varint rather than
            // being left out.
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(value.Claimed, dest);
            // Expiration is nullable and is written only when it has a value; a null Expiration
            // produces no field 5.
            if (value.Expiration != null)
            {
                System.DateTime writeval = value.Expiration.Value;
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                // BclHelpers.WriteDateTime writes the DateTime as a length-delimited nested
                // message, which is why the field 5 header uses wire type String and not Variant.
                ProtoBuf.BclHelpers.WriteDateTime(writeval, dest);
            }
        }
    }
}
