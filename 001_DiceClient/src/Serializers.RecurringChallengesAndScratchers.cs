/*
 * Hand-written protobuf-net serializers for recurring-challenge, scratcher-redemption,
 * scratcher-manifest and sit-and-go list payloads, along with the generic Response<T> envelopes
 * that carry them. Every Write first rejects anything that is not exactly the expected type, then
 * emits its fields in ascending field order. Every Read loops over field headers until the current
 * message or sub-item ends. Reads merge into the value passed in, or lazily create one on the
 * first field, and skip fields they do not recognize. Nested messages always go through paired
 * StartSubItem/EndSubItem calls. The envelopes share one layout: 1 Error, 2 IsSuccess, 3 Trace and
 * 101 Data.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;

namespace Dice.Client
{
     public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
/// <summary>
/// Decodes a RecurringChallengesResponse. Field 1 is the repeated Challenges list and field 2 is
/// CurrentTime. If value is non-null, the decoded data is merged into it instead of a new object
/// being built. An empty message still returns a fresh instance, never null.
/// </summary>
private static TorneVik.Common.RecurringChallenges.RecurringChallengesResponse Read(TorneVik.Common.RecurringChallenges.RecurringChallengesResponse value, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Inside a nested call, that end is the length boundary set by the caller's
        // StartSubItem.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // The object is created only when the first field arrives, and the same guard
                    // is repeated in every branch. This guarantees an instance exists before any
                    // property is set. NoteObject records the newly built instance with the
                    // reader.
                    if (value == null)
                    {
                        value = new TorneVik.Common.RecurringChallenges.RecurringChallengesResponse();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // An existing list is reused, so incoming items are appended to it rather than
                    // replacing it. originalList remembers whether the property was null before
                    // reading, which decides whether the list must be assigned back later.
                    List<TorneVik.Common.RecurringChallenges.RecurringChallengeDto> list = value.Challenges;
                    List<TorneVik.Common.RecurringChallenges.RecurringChallengeDto> originalList = list;
                    if (list == null)
                        list = new List<TorneVik.Common.RecurringChallenges.RecurringChallengeDto>();
                    // The current field number is captured so the do-while can consume a run of
                    // consecutive entries with the same number in one pass. For example, three
                    // back-to-back field-1 records add three challenges. TryReadFieldHeader
                    // consumes the next header only when it matches, so a different field falls
                    // back to the outer loop.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        List<TorneVik.Common.RecurringChallenges.RecurringChallengeDto> target = list;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Each element is read starting from null, so every challenge is a new
                        // object rather than a merge into a previous element.
                        TorneVik.Common.RecurringChallenges.RecurringChallengeDto item = Serializers.Read((TorneVik.Common.RecurringChallenges.RecurringChallengeDto) null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    // When the list already existed, items were added in place and nothing needs
                    // reassigning. This break leaves the switch and the while loop continues,
                    // which has the same effect as the continue used elsewhere.
                    if (originalList != null)
                        break;
                    // Assignment happens only when the property started out null; the freshly
                    // built list becomes the property value.
                    value.Challenges = list;
                    continue;
                case 2:
                    if (value == null)
                    {
                        value = new TorneVik.Common.RecurringChallenges.RecurringChallengesResponse();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // CurrentTime uses protobuf-net's BclHelpers DateTime encoding. Both sides
                    // must use that same helper for the value to round-trip.
                    DateTime dateTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    value.CurrentTime = dateTime;
                    continue;
                default:
                    if (value == null)
                    {
                        value = new TorneVik.Common.RecurringChallenges.RecurringChallengesResponse();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // Unknown field numbers are skipped, so extra fields in a payload do not break
                    // parsing. The object is still created first, so even a message made only of
                    // unknown fields yields an instance.
                    reader.SkipField();
                    continue;
            }
        }
        // This covers an empty message, where the loop never ran. The caller always gets a
        // non-null object with default property values.
        if (value == null)
        {
            value = new TorneVik.Common.RecurringChallenges.RecurringChallengesResponse();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
/// <summary>
/// Encodes the envelope around a RecurringChallengesResponse. Error (field 1) and Trace (field 3)
/// are written only when non-null. IsSuccess (field 2) is always written, even when false. Data
/// goes last at field 101, as a nested message.
/// </summary>
private static void Write(TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse> value, ProtoWriter writer)
    {
        // Only the exact closed generic type is accepted; a derived instance throws instead of
        // silently losing its extra members.
        if (value.GetType() != typeof (TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>), value.GetType());
        // Error, IsSuccess and Trace are read through the non-generic Response base, where they
        // are declared. Data comes from the generic type.
        Error error = ((Response) value).Error;
        if (error != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // StartSubItem and EndSubItem wrap the nested Error in a length-delimited block. The
            // two calls must stay paired, and the nested Write must run between them, or the
            // output stream is corrupted.
            SubItemToken token = ProtoWriter.StartSubItem(error, writer);
            Serializers.Write(error, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        bool isSuccess = ((Response) value).IsSuccess;
        // IsSuccess has no null check, so a false value still appears explicitly on the wire as a
        // varint.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isSuccess, writer);
        string trace = ((Response) value).Trace;
        if (trace != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(trace, writer);
        }
        // Returning early is only safe because Data is the last field written. Any field added
        // after it would have to move above this check.
        TorneVik.Common.RecurringChallenges.RecurringChallengesResponse data = value.Data;
        if (data == null)
            return;
        ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
        SubItemToken dataToken = ProtoWriter.StartSubItem(data, writer);
        Serializers.Write(data, writer);
        ProtoWriter.EndSubItem(dataToken, writer);
    }
/// <summary>
/// Decodes a Response envelope holding a RecurringChallengesResponse, mirroring the field numbers
/// used by the matching Write. It merges into value when one is supplied and never returns null.
/// </summary>
private static TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse> Read(TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse> value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // The current Error is passed to the nested Read, so a repeated field 1 merges
                    // into the same object instead of replacing it.
                    Error currentError = ((Response) value).Error;
                    SubItemToken errorToken = ProtoReader.StartSubItem(reader);
                    Error readError = Serializers.Read(currentError, reader);
                    ProtoReader.EndSubItem(errorToken, reader);
                    // The property is assigned only when the nested read yields an object;
                    // otherwise the existing Error is kept as is.
                    if (readError == null)
                        continue;
                    ((Response) value).Error = readError;
                    continue;
                case 2:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // A later field 2 simply overwrites an earlier one, so the last occurrence
                    // wins.
                    bool isSuccess = reader.ReadBoolean();
                    ((Response) value).IsSuccess = isSuccess;
                    continue;
                case 3:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // A null result leaves any earlier Trace in place; otherwise the last
                    // occurrence wins.
                    string trace = reader.ReadString();
                    if (trace == null)
                        continue;
                    ((Response) value).Trace = trace;
                    continue;
                case 101:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // Data is merged the same way as Error: the existing payload goes into the
                    // RecurringChallengesResponse Read above, and that Read fills it in place.
                    TorneVik.Common.RecurringChallenges.RecurringChallengesResponse currentData = value.Data;
                    SubItemToken dataToken = ProtoReader.StartSubItem(reader);
                    TorneVik.Common.RecurringChallenges.RecurringChallengesResponse readData = Serializers.Read(currentData, reader);
                    ProtoReader.EndSubItem(dataToken, reader);
                    if (readData == null)
                        continue;
                    value.Data = readData;
                    continue;
                default:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    // Unrecognized envelope fields are discarded without failing the read.
                    reader.SkipField();
                    continue;
            }
        }
        // An empty envelope still decodes to an instance, with IsSuccess false and the reference
        // properties at their defaults.
        if (value == null)
        {
            value = new TorneVik.Common.Response<TorneVik.Common.RecurringChallenges.RecurringChallengesResponse>();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
/// <summary>
/// Encodes a RedeemScratcherResponse, whose only field is Adjustments at number 1. A null
/// Adjustments produces an empty message.
/// </summary>
private static void Write(TorneVik.Common.RedeemScratcherResponse value, ProtoWriter writer)
    {
        if (value.GetType() != typeof (TorneVik.Common.RedeemScratcherResponse))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.RedeemScratcherResponse), value.GetType());
        InventoryAdjustmentDto adjustments = value.Adjustments;
        if (adjustments == null)
            return;
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        // The adjustment is written as a length-delimited sub-message by the
        // InventoryAdjustmentDto Write overload.
        SubItemToken token = ProtoWriter.StartSubItem(adjustments, writer);
        Serializers.Write(adjustments, writer);
        ProtoWriter.EndSubItem(token, writer);
    }
/// <summary>
/// Decodes a RedeemScratcherResponse. Field 1 merges into any existing Adjustments and every other
/// field is skipped. The result is never null.
/// </summary>
private static TorneVik.Common.RedeemScratcherResponse Read(TorneVik.Common.RedeemScratcherResponse value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // With a single known field, an if/else replaces the switch used elsewhere; the
            // lazy-creation rule is the same in both branches.
            if (field != 1)
            {
                if (value == null)
                {
                    value = new TorneVik.Common.RedeemScratcherResponse();
                    ProtoReader.NoteObject(value, reader);
                }
                reader.SkipField();
            }
            else
            {
                if (value == null)
                {
                    value = new TorneVik.Common.RedeemScratcherResponse();
                    ProtoReader.NoteObject(value, reader);
                }
                InventoryAdjustmentDto currentAdjustments = value.Adjustments;
                SubItemToken token = ProtoReader.StartSubItem(reader);
                // Passing the current Adjustments makes repeated field-1 entries merge into one
                // object.
                InventoryAdjustmentDto readAdjustments = Serializers.Read(currentAdjustments, reader);
                ProtoReader.EndSubItem(token, reader);
                if (readAdjustments != null)
                    value.Adjustments = readAdjustments;
            }
        }
        if (value == null)
        {
            value = new TorneVik.Common.RedeemScratcherResponse();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
        /// <summary>
        /// Encodes the envelope around a RedeemScratcherResponse, using the same 1/2/3/101 layout
        /// and null rules as the other envelope writers.
        /// </summary>
        private static void Write(Response<RedeemScratcherResponse> value, ProtoWriter writer)
        {
            if (value.GetType() != typeof (Response<RedeemScratcherResponse>))
                TypeModel.ThrowUnexpectedSubtype(typeof (Response<RedeemScratcherResponse>), value.GetType());
            Error error = ((Response) value).Error;
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(error, writer);
                Serializers.Write(error, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            bool isSuccess = ((Response) value).IsSuccess;
            // IsSuccess is always emitted, so readers see an explicit false.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isSuccess, writer);
            string trace = ((Response) value).Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(trace, writer);
            }
            RedeemScratcherResponse data = value.Data;
            // The early return skips only Data, which is written last at field 101.
            if (data == null)
                return;
            ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
            SubItemToken dataToken = ProtoWriter.StartSubItem(data, writer);
            Serializers.Write(data, writer);
            ProtoWriter.EndSubItem(dataToken, writer);
        }
/// <summary>
/// Decodes a Response envelope holding a RedeemScratcherResponse. Fields 1 and 101 merge into the
/// existing nested objects, fields 2 and 3 keep the last value seen, and unknown fields are
/// skipped.
/// </summary>
private static Response<RedeemScratcherResponse> Read(Response<RedeemScratcherResponse> value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (value == null)
                    {
                        value = new Response<RedeemScratcherResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    Error currentError = ((Response) value).Error;
                    SubItemToken errorToken = ProtoReader.StartSubItem(reader);
                    Error readError = Serializers.Read(currentError, reader);
                    ProtoReader.EndSubItem(errorToken, reader);
                    if (readError == null)
                        continue;
                    ((Response) value).Error = readError;
                    continue;
                case 2:
                    if (value == null)
                    {
                        value = new Response<RedeemScratcherResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    bool isSuccess = reader.ReadBoolean();
                    ((Response) value).IsSuccess = isSuccess;
                    continue;
                case 3:
                    if (value == null)
                    {
                        value = new Response<RedeemScratcherResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    string trace = reader.ReadString();
                    if (trace == null)
                        continue;
                    ((Response) value).Trace = trace;
                    continue;
                case 101:
                    if (value == null)
                    {
                        value = new Response<RedeemScratcherResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    RedeemScratcherResponse currentData = value.Data;
                    SubItemToken dataToken = ProtoReader.StartSubItem(reader);
                    // The nested RedeemScratcherResponse Read fills currentData in place, or
                    // builds a new one when it is null.
                    RedeemScratcherResponse readData = Serializers.Read(currentData, reader);
                    ProtoReader.EndSubItem(dataToken, reader);
                    if (readData == null)
                        continue;
                    value.Data = readData;
                    continue;
                default:
                    if (value == null)
                    {
                        value = new Response<RedeemScratcherResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if (value == null)
        {
            value = new Response<RedeemScratcherResponse>();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
/// <summary>
/// Encodes a ScratcherManifestResponse by writing each entry of the ScratcherInventoryAdjustments
/// dictionary as its own field-1 sub-message. A dictionary with two entries gives two consecutive
/// field-1 records, in the dictionary's enumeration order. A null dictionary and an empty one both
/// write nothing.
/// </summary>
private static void Write(TorneVik.Common.ScratcherManifestResponse value, ProtoWriter writer)
    {
        if (value.GetType() != typeof (TorneVik.Common.ScratcherManifestResponse))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.ScratcherManifestResponse), value.GetType());
        Dictionary<string, InventoryAdjustmentDto> adjustments = value.ScratcherInventoryAdjustments;
        if (adjustments == null)
            return;
        foreach (KeyValuePair<string, InventoryAdjustmentDto> keyValuePair in adjustments)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // The pair is a value type, so null is passed as the instance; the sub-item is still
            // length-delimited.
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Serializers.Write(keyValuePair, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
/// <summary>
/// Decodes a ScratcherManifestResponse by rebuilding the dictionary from repeated field-1 key/value
/// sub-messages. It merges into an existing dictionary when one is present.
/// </summary>
private static TorneVik.Common.ScratcherManifestResponse Read(TorneVik.Common.ScratcherManifestResponse value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (value == null)
                {
                    value = new TorneVik.Common.ScratcherManifestResponse();
                    ProtoReader.NoteObject(value, reader);
                }
                reader.SkipField();
            }
            else
            {
                if (value == null)
                {
                    value = new TorneVik.Common.ScratcherManifestResponse();
                    ProtoReader.NoteObject(value, reader);
                }
                // As with the lists above, an existing dictionary is filled in place, and a new
                // one is assigned only when the property was null.
                Dictionary<string, InventoryAdjustmentDto> dictionary = value.ScratcherInventoryAdjustments;
                Dictionary<string, InventoryAdjustmentDto> originalDictionary = dictionary;
                if (dictionary == null)
                    dictionary = new Dictionary<string, InventoryAdjustmentDto>();
                int fieldNumber = reader.FieldNumber;
                do
                {
                    Dictionary<string, InventoryAdjustmentDto> target = dictionary;
                    // A default pair is the starting value for the nested read, which returns the
                    // decoded key and value.
                    KeyValuePair<string, InventoryAdjustmentDto> emptyPair = new KeyValuePair<string, InventoryAdjustmentDto>();
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    KeyValuePair<string, InventoryAdjustmentDto> pair = Serializers.Read(emptyPair, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // Dictionary.Add throws ArgumentException on a key already present, whether it
                    // was repeated in the payload or already in a merged dictionary. It throws
                    // ArgumentNullException on a null key. Either exception aborts the whole read.
                    target.Add(pair.Key, pair.Value);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // The continue goes straight to the next header and skips the assignment, because
                // the entries were already added to the existing dictionary.
                if (originalDictionary != null)
                    continue;
                value.ScratcherInventoryAdjustments = dictionary;
            }
        }
        if (value == null)
        {
            value = new TorneVik.Common.ScratcherManifestResponse();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
/// <summary>
/// Encodes the envelope around a ScratcherManifestResponse: Error, IsSuccess, Trace, then Data at
/// 101.
/// </summary>
private static void Write(TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse> value, ProtoWriter writer)
    {
        if (value.GetType() != typeof (TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>), value.GetType());
        Error error = ((Response) value).Error;
        if (error != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // The Error instance is handed to StartSubItem along with the writer before the nested
            // fields are written.
            SubItemToken token = ProtoWriter.StartSubItem(error, writer);
            Serializers.Write(error, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        bool isSuccess = ((Response) value).IsSuccess;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isSuccess, writer);
        string trace = ((Response) value).Trace;
        if (trace != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(trace, writer);
        }
        // Data is optional; without it the envelope ends after IsSuccess and the optional Trace.
        TorneVik.Common.ScratcherManifestResponse data = value.Data;
        if (data == null)
            return;
        ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
        SubItemToken dataToken = ProtoWriter.StartSubItem(data, writer);
        Serializers.Write(data, writer);
        ProtoWriter.EndSubItem(dataToken, writer);
    }
/// <summary>
/// Decodes a Response envelope holding a ScratcherManifestResponse. It follows the same
/// merge-or-create rules as the other envelope readers and always returns an instance.
/// </summary>
private static TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse> Read(TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse> value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    Error currentError = ((Response) value).Error;
                    SubItemToken errorToken = ProtoReader.StartSubItem(reader);
                    Error readError = Serializers.Read(currentError, reader);
                    ProtoReader.EndSubItem(errorToken, reader);
                    if (readError == null)
                        continue;
                    ((Response) value).Error = readError;
                    continue;
                case 2:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    bool isSuccess = reader.ReadBoolean();
                    ((Response) value).IsSuccess = isSuccess;
                    continue;
                case 3:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    string trace = reader.ReadString();
                    if (trace == null)
                        continue;
                    ((Response) value).Trace = trace;
                    continue;
                case 101:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    TorneVik.Common.ScratcherManifestResponse currentData = value.Data;
                    SubItemToken dataToken = ProtoReader.StartSubItem(reader);
                    // Merging into currentData means a second field-101 block adds entries to the
                    // same dictionary, so a key repeated across the blocks throws.
                    TorneVik.Common.ScratcherManifestResponse readData = Serializers.Read(currentData, reader);
                    ProtoReader.EndSubItem(dataToken, reader);
                    if (readData == null)
                        continue;
                    value.Data = readData;
                    continue;
                default:
                    if (value == null)
                    {
                        value = new TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>();
                        ProtoReader.NoteObject(value, reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if (value == null)
        {
            value = new TorneVik.Common.Response<TorneVik.Common.ScratcherManifestResponse>();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
/// <summary>
/// Encodes a SitAndGoListModel as repeated field-1 sub-messages, one per entry in ActiveTiers. A
/// null list and an empty list both produce an empty message, so a reader cannot tell the two
/// apart.
/// </summary>
private static void Write(TorneVik.Common.SitAndGoListModel value, ProtoWriter writer)
    {
        if (value.GetType() != typeof (TorneVik.Common.SitAndGoListModel))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.SitAndGoListModel), value.GetType());
        List<TorneVik.Common.SitAndGoTierModel> activeTiers = value.ActiveTiers;
        if (activeTiers == null)
            return;
        foreach (TorneVik.Common.SitAndGoTierModel tier in activeTiers)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // Each tier is length-delimited and written by the SitAndGoTierModel overload.
            SubItemToken token = ProtoWriter.StartSubItem(tier, writer);
            Serializers.Write(tier, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
/// <summary>
/// Decodes a SitAndGoListModel, appending field-1 tiers to an existing ActiveTiers list or to a new
/// one assigned at the end.
/// </summary>
private static TorneVik.Common.SitAndGoListModel Read(TorneVik.Common.SitAndGoListModel value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (field != 1)
            {
                if (value == null)
                {
                    value = new TorneVik.Common.SitAndGoListModel();
                    ProtoReader.NoteObject(value, reader);
                }
                reader.SkipField();
            }
            else
            {
                if (value == null)
                {
                    value = new TorneVik.Common.SitAndGoListModel();
                    ProtoReader.NoteObject(value, reader);
                }
                List<TorneVik.Common.SitAndGoTierModel> list = value.ActiveTiers;
                List<TorneVik.Common.SitAndGoTierModel> originalList = list;
                if (list == null)
                    list = new List<TorneVik.Common.SitAndGoTierModel>();
                // Consecutive field-1 headers are consumed in one do-while pass; a tier that
                // reappears after another field starts a new pass that appends to the same list.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    List<TorneVik.Common.SitAndGoTierModel> target = list;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // Each tier starts from null, so elements are always new objects.
                    TorneVik.Common.SitAndGoTierModel tier = Serializers.Read((TorneVik.Common.SitAndGoTierModel) null, reader);
                    ProtoReader.EndSubItem(token, reader);
                    target.Add(tier);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // An existing list already holds the appended tiers, so only a newly created list
                // is assigned back.
                if (originalList != null)
                    continue;
                value.ActiveTiers = list;
            }
        }
        if (value == null)
        {
            value = new TorneVik.Common.SitAndGoListModel();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
/// <summary>
/// Encodes the envelope around a SitAndGoListModel. Error and Trace are written only when non-null,
/// IsSuccess is written always, and Data is written last at field 101.
/// </summary>
private static void Write(TorneVik.Common.Response<TorneVik.Common.SitAndGoListModel> value, ProtoWriter writer)
    {
        if (value.GetType() != typeof (TorneVik.Common.Response<TorneVik.Common.SitAndGoListModel>))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.Response<TorneVik.Common.SitAndGoListModel>), value.GetType());
        Error error = ((Response) value).Error;
        if (error != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(error, writer);
            Serializers.Write(error, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        bool isSuccess = ((Response) value).IsSuccess;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isSuccess, writer);
        string trace = ((Response) value).Trace;
        if (trace != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(trace, writer);
        }
        TorneVik.Common.SitAndGoListModel data = value.Data;
        if (data == null)
            return;
        ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
        // The list model is written as one length-delimited block whose content is the repeated
        // tier records from the writer above.
        SubItemToken dataToken = ProtoWriter.StartSubItem(data, writer);
        Serializers.Write(data, writer);
        ProtoWriter.EndSubItem(dataToken, writer);
    }
    
    }
}
