/*
 * Converts several boss-challenge and buddy-list payload types, and the Response envelope that
 * carries each of them, to and from the protobuf wire format through overloaded static Read and
 * Write methods on the Serializers type model. Each Read pulls field headers until the reader
 * reports zero, creates its target object lazily on the first field, and dispatches on the field
 * number. For nested messages it recurses into the matching Read overload, wrapping each call in
 * StartSubItem and EndSubItem. Each Write first checks that the object is exactly the expected
 * type, then emits the fields that are present in ascending field-number order, calling the
 * matching Write overload for nested values. The envelope overloads share one layout: field 1 is
 * Error, 2 is IsSuccess, 3 is Trace and 101 is Data, and Data goes through the payload overloads
 * defined here.
 */
using System;
using TorneVik.Common;
using TorneVik.Dice;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Fills a BossChallengeResponse from the current message. A null obj makes the method
        /// create one; a non-null obj is updated in place, so fields the stream does not mention
        /// keep their previous values.
        /// </summary>
        static global::TorneVik.Dice.Common.BossChallengeResponse Read(global::TorneVik.Dice.Common.BossChallengeResponse obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, which
            // ends the loop.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        // The new instance is registered with the reader through NoteObject right
                        // after it is created, before any of its fields are read.
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.BossChallengeResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // Unknown field numbers are skipped and their data is discarded, so a
                        // sender that adds new fields does not break this reader.
                        reader.SkipField();
                        break;
                    case 1:
                        // An existing BossChallenges list is appended to rather than replaced; a
                        // new list is created only when the property was null.
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.BossChallengeResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.BossChallenges; var newVal = tmp; if (tmp == null) tmp = new System.Collections.Generic.List<global::TorneVik.Dice.Common.BossChallengeDto>();
                        // The field number is kept so the loop keeps consuming consecutive entries
                        // of the same repeated field. TryReadFieldHeader advances only when the
                        // next header matches, which leaves any other field for the outer switch.
                        int field = reader.FieldNumber;
                        do
                        {
                            var tmp_2 = tmp;
                            // StartSubItem limits the reader to this element's length-prefixed
                            // bytes and returns a token that must be passed to EndSubItem, which
                            // closes the element before reading continues.
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing default (null) makes the nested Read allocate a fresh
                            // BossChallengeDto for every element.
                            var tmp_3 = Read(default(global::TorneVik.Dice.Common.BossChallengeDto), reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp_2.Add(tmp_3);
                        } while (reader.TryReadFieldHeader(field));
                        // newVal still holds the original reference, so equality with tmp means
                        // the list was filled in place and needs no assignment. Example: the
                        // property is null, a new list receives 3 items, newVal (null) differs
                        // from tmp, and the new list is assigned.
                        newVal = (object)newVal == (object)tmp ? null : tmp; if (newVal != null) obj.BossChallenges = newVal; }
                        break;
                    case 2:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.BossChallengeResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // CurrentServerTime is decoded with protobuf-net's BclHelpers DateTime
                        // format rather than as a plain scalar.
                        global::System.DateTime tmp_4 = ProtoBuf.BclHelpers.ReadDateTime(reader);
                        obj.CurrentServerTime = tmp_4;
                        break;
                }
            }
            // A message with no fields, where the first header is already zero, still yields a new
            // instance, so this Read does not return null.
            if (obj == null) { obj = new global::TorneVik.Dice.Common.BossChallengeResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Writes the envelope around a BossChallengeResponse payload.
        /// </summary>
        static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse> obj, ProtoBuf.ProtoWriter writer)
        {
            // A subclass is rejected with ThrowUnexpectedSubtype, because this method writes only
            // the fields of the exact generic type. Error and Data are written as length-delimited
            // sub-messages only when they are non-null, and Trace only when non-null. IsSuccess is
            // written as a varint every time, including when it is false.
            if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>), obj.GetType());
            { var tmp = obj.Error; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } }
            { bool tmp = obj.IsSuccess; ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer); }
            { string tmp = obj.Trace; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(tmp, writer); } }
            { var tmp = obj.Data; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } }
        }

        /// <summary>
        /// Reads the envelope whose field 101 carries a BossChallengeResponse. Merge rules match
        /// the payload reader: existing nested objects are filled in place.
        /// </summary>
        static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse> obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                    case 1:
                        // The current obj.Error is passed into the nested Read, which fills it in
                        // place or creates one. The result is assigned only when it is non-null.
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.Error; var tok = ProtoBuf.ProtoReader.StartSubItem(reader); var tmp_2 = Read(tmp, reader); ProtoBuf.ProtoReader.EndSubItem(tok, reader); global::TorneVik.Common.Error newVal = tmp_2; if (newVal != null) obj.Error = newVal; }
                        break;
                    case 2:
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // A repeated IsSuccess field simply overwrites the earlier value.
                        bool tmp_3 = reader.ReadBoolean();
                        obj.IsSuccess = tmp_3;
                        break;
                    case 3:
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        string tmp_4 = reader.ReadString();
                        // Trace is assigned only for a non-null string; otherwise the previous
                        // value stays.
                        if (tmp_4 != default(string)) obj.Trace = tmp_4;
                        break;
                    case 101:
                        // Data is read through the BossChallengeResponse overload above and merges
                        // into any Data instance already present.
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.Data; var tok = ProtoBuf.ProtoReader.StartSubItem(reader); var tmp_5 = Read(tmp, reader); ProtoBuf.ProtoReader.EndSubItem(tok, reader); global::TorneVik.Dice.Common.BossChallengeResponse newVal = tmp_5; if (newVal != null) obj.Data = newVal; }
                        break;
                }
            }
            // An envelope with no fields on the wire still comes back as a new instance rather
            // than null.
            if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.BossChallengeResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Writes the States array as repeated field 1.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse obj, ProtoBuf.ProtoWriter writer)
        {
            // Each non-null element becomes its own length-delimited field-1 entry, written in
            // array order. Null elements and a null array produce no output, so a read of this
            // data gives back only the elements that were written.
            if (obj.GetType() != typeof(global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse), obj.GetType());
            { var tmp = obj.States; if (tmp != null) { for (int i = 0; i < tmp.Length; i++) { var tmp2 = tmp[i]; if (tmp2 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer); Write(tmp2, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } } } }
        }

        /// <summary>
        /// Reads a BossChallengeTurnResponse; unknown fields are skipped as in the other readers.
        /// </summary>
        static global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse Read(global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                    // States is an array and cannot grow in place. Entries from consecutive
                    // field-1 headers are collected in a list, then a new array of old length plus
                    // new count is allocated. The old entries are copied to the front and the new
                    // ones after them; the local named field is reused as the copy offset.
                    // Example: an existing array of 2 and 3 incoming entries give 5 elements, with
                    // the new ones at indexes 2 to 4.
                    case 1:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { global::TorneVik.Dice.Common.PvEGameStateModel[] oldVal = obj.States, newVal; System.Collections.Generic.List<global::TorneVik.Dice.Common.PvEGameStateModel> finalVal = new System.Collections.Generic.List<global::TorneVik.Dice.Common.PvEGameStateModel>(); int field = reader.FieldNumber; do { var tmp_2 = finalVal; var token = ProtoBuf.ProtoReader.StartSubItem(reader); var tmp_3 = Read(default(global::TorneVik.Dice.Common.PvEGameStateModel), reader); ProtoBuf.ProtoReader.EndSubItem(token, reader); tmp_2.Add(tmp_3); } while (reader.TryReadFieldHeader(field)); int oldLen = oldVal == null ? 0 : oldVal.Length; field = oldLen; newVal = new global::TorneVik.Dice.Common.PvEGameStateModel[oldLen + finalVal.Count]; if (field != 0) oldVal.CopyTo(newVal, 0); finalVal.CopyTo(newVal, field); if (newVal != null) obj.States = newVal; }
                        break;
                }
            }
            // An empty message still yields an instance whose States is left unset.
            if (obj == null) { obj = new global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Writes the envelope around a BossChallengeTurnResponse, using the same field layout and
        /// exact-type check as the BossChallengeResponse envelope.
        /// </summary>
        static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse> obj, ProtoBuf.ProtoWriter writer)
        {
            // Data is passed to the BossChallengeTurnResponse Write overload, so its null States
            // elements are dropped there.
            if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>), obj.GetType());
            { var tmp = obj.Error; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } }
            { bool tmp = obj.IsSuccess; ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer); }
            { string tmp = obj.Trace; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(tmp, writer); } }
            { var tmp = obj.Data; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } }
        }

        /// <summary>
        /// Reads the envelope whose field 101 carries a BossChallengeTurnResponse.
        /// </summary>
        static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse> obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                    case 1:
                        // The existing Error, if any, is filled in place by the nested Read. A
                        // null result leaves the property untouched.
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.Error; var tok = ProtoBuf.ProtoReader.StartSubItem(reader); var tmp_2 = Read(tmp, reader); ProtoBuf.ProtoReader.EndSubItem(tok, reader); global::TorneVik.Common.Error newVal = tmp_2; if (newVal != null) obj.Error = newVal; }
                        break;
                    case 2:
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        // IsSuccess takes the value of the last field-2 entry seen.
                        bool tmp_3 = reader.ReadBoolean();
                        obj.IsSuccess = tmp_3;
                        break;
                    case 3:
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        string tmp_4 = reader.ReadString();
                        // A null string leaves any previous Trace unchanged.
                        if (tmp_4 != default(string)) obj.Trace = tmp_4;
                        break;
                    case 101:
                        // Because the existing Data is passed in, reading into an envelope that
                        // already has Data appends the new turn states after the old ones instead
                        // of replacing them.
                        if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.Data; var tok = ProtoBuf.ProtoReader.StartSubItem(reader); var tmp_5 = Read(tmp, reader); ProtoBuf.ProtoReader.EndSubItem(tok, reader); global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse newVal = tmp_5; if (newVal != null) obj.Data = newVal; }
                        break;
                }
            }
            // Returns a new envelope when the message contained no fields.
            if (obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Modules.BossChallengeTurnResponse>(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Writes the buddy-list payload. Items is repeated field 1, and the Rivalries and
        /// UnreadMessageSummaries dictionaries are repeated key-value entries in fields 2 and 3.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.DiceBuddyListItemsResponse obj, ProtoBuf.ProtoWriter writer)
        {
            // The dictionaries are written as one sub-message per KeyValuePair, in the
            // dictionary's enumeration order. StartSubItem gets null for these entries because a
            // KeyValuePair is a value type with no object identity to track. A null collection
            // writes nothing for its field.
            if (obj.GetType() != typeof(global::TorneVik.Dice.Common.DiceBuddyListItemsResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceBuddyListItemsResponse), obj.GetType());
            { var tmp = obj.Items; if (tmp != null) { foreach (var item in tmp) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } } }
            { var tmp = obj.Rivalries; if (tmp != null) { foreach (System.Collections.Generic.KeyValuePair<int, global::TorneVik.Dice.Common.Rivalry.RivalryDto> item in tmp) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(null, writer); Write(item, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } } }
            { var tmp = obj.UnreadMessageSummaries; if (tmp != null) { foreach (System.Collections.Generic.KeyValuePair<int, global::TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto> item in tmp) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(null, writer); Write(item, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } } }
        }

        /// <summary>
        /// Reads the buddy-list payload. The list and both dictionaries are merged into existing
        /// instances when obj already holds them.
        /// </summary>
        static global::TorneVik.Dice.Common.DiceBuddyListItemsResponse Read(global::TorneVik.Dice.Common.DiceBuddyListItemsResponse obj, ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    default:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.DiceBuddyListItemsResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        reader.SkipField();
                        break;
                    case 1:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.DiceBuddyListItemsResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.Items; var newVal = tmp; if (tmp == null) tmp = new System.Collections.Generic.List<global::TorneVik.Common.BuddyListItem>();
                        int field = reader.FieldNumber;
                        do
                        {
                            var tmp_2 = tmp;
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp_3 = Read(default(global::TorneVik.Common.BuddyListItem), reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp_2.Add(tmp_3);
                        } while (reader.TryReadFieldHeader(field));
                        newVal = (object)newVal == (object)tmp ? null : tmp; if (newVal != null) obj.Items = newVal; }
                        break;
                    case 2:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.DiceBuddyListItemsResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.Rivalries; var newVal = tmp; if (tmp == null) tmp = new System.Collections.Generic.Dictionary<int, global::TorneVik.Dice.Common.Rivalry.RivalryDto>();
                        int field = reader.FieldNumber;
                        do
                        {
                            var tmp_2 = tmp;
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // A default pair is passed in because the pair is a struct; the nested
                            // Read returns the decoded key and value by value.
                            var tmp_3 = Read(new System.Collections.Generic.KeyValuePair<int, global::TorneVik.Dice.Common.Rivalry.RivalryDto>(), reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, global::TorneVik.Dice.Common.Rivalry.RivalryDto>>)tmp_2).Add(tmp_3);
                        } while (reader.TryReadFieldHeader(field));
                        // The new dictionary is assigned only when one had to be created; an
                        // existing one was filled in place.
                        newVal = (object)newVal == (object)tmp ? null : tmp; if (newVal != null) obj.Rivalries = newVal; }
                        break;
                    case 3:
                        if (obj == null) { obj = new global::TorneVik.Dice.Common.DiceBuddyListItemsResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        { var tmp = obj.UnreadMessageSummaries; var newVal = tmp; if (tmp == null) tmp = new System.Collections.Generic.Dictionary<int, global::TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto>();
                        int field = reader.FieldNumber;
                        do
                        {
                            var tmp_2 = tmp;
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Each summary entry is decoded as a key-value sub-message through the
                            // pair overload.
                            var tmp_3 = Read(new System.Collections.Generic.KeyValuePair<int, global::TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto>(), reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, global::TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto>>)tmp_2).Add(tmp_3);
                        } while (reader.TryReadFieldHeader(field));
                        // Assignment happens only when the property was null before this field was
                        // read.
                        newVal = (object)newVal == (object)tmp ? null : tmp; if (newVal != null) obj.UnreadMessageSummaries = newVal; }
                        break;
                }
            }
            // An empty message yields a new payload whose collections stay at whatever the
            // constructor sets.
            if (obj == null) { obj = new global::TorneVik.Dice.Common.DiceBuddyListItemsResponse(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        /// <summary>
        /// Writes the envelope around a DiceBuddyListItemsResponse payload.
        /// </summary>
        static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DiceBuddyListItemsResponse> obj, ProtoBuf.ProtoWriter writer)
        {
            // This uses the same exact-type check and field order as the other envelopes. Data is
            // written through the buddy-list Write overload, and IsSuccess is always emitted.
            if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DiceBuddyListItemsResponse>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DiceBuddyListItemsResponse>), obj.GetType());
            { var tmp = obj.Error; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } }
            { bool tmp = obj.IsSuccess; ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer); }
            { string tmp = obj.Trace; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(tmp, writer); } }
            { var tmp = obj.Data; if (tmp != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer); var tok = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer); Write(tmp, writer); ProtoBuf.ProtoWriter.EndSubItem(tok, writer); } }
        }

    }
}
