/*
 * Reads and writes the aid-inbox message types as protocol buffers through protobuf-net's
 * ProtoReader and ProtoWriter, using static Read and Write overloads that the compiler picks by
 * the static type of the object passed. Each Write emits field headers and values in field-number
 * order and wraps nested messages and list elements in StartSubItem/EndSubItem pairs, so each one
 * becomes a length-delimited record. Each Read loops over field headers until the reader returns
 * 0, dispatches on the field number and skips numbers it does not know. Read takes an existing
 * object to merge into, or null, and creates the instance lazily, so it never returns null. A
 * Response wrapper nests its payload at field 101, and that payload nests lists of entries, so
 * reading a Response recurses down through these overloads.
 */
namespace Dice.Client
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using ProtoBuf.Meta;

    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Decodes an InvitableAidInboxEntry. Fields 1, 3, 4 and 101 are strings, field 2 is a
        /// request-type enum, and fields 5, 6 and 7 are nested messages handled by their own Read
        /// overloads. When obj is non-null, incoming fields overwrite or merge into it rather than
        /// replacing the whole object.
        /// </summary>
        private static TorneVik.Dice.Common.InvitableAidInboxEntry Read(TorneVik.Dice.Common.InvitableAidInboxEntry obj, ProtoReader source)
        {
            // Declared outside the loop so it holds the mapped enum value between the switch and
            // the property assignment; it starts at the type's default.
            TorneVik.Dice.Common.FacebookRequestType requestType = default(TorneVik.Dice.Common.FacebookRequestType);
            int num;
            // ReadFieldHeader returns 0 at the end of the current message. When this runs inside a
            // sub-item, the limit set by the caller's StartSubItem also stops it at the nested
            // record's end, so it never reads the parent's fields.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string str;
                int num3;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            // The object is created on the first field seen, and NoteObject
                            // records it with the reader for its reference tracking. Every case
                            // repeats this guard so obj is non-null before a property is set.
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        // A null string is not assigned, so any value already on a merged object
                        // is kept.
                        if ((str = source.ReadString()) != null)
                        {
                            obj.FacebookRequestId = str;
                        }
                        continue;

                    case 2:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        // Wire values map explicitly rather than by cast: 1 becomes Gift and 2
                        // becomes Invite. For example, a wire value of 2 sets Type to Invite.
                        switch ((num3 = source.ReadInt32()))
                        {
                            case 1:
                                requestType = TorneVik.Dice.Common.FacebookRequestType.Gift;
                                break;

                            case 2:
                                requestType = TorneVik.Dice.Common.FacebookRequestType.Invite;
                                break;

                            default:
                                // Any value other than 1 or 2, such as 0 or 3, is reported through
                                // the reader's enum error path instead of being stored.
                                source.ThrowEnumException(typeof(TorneVik.Dice.Common.FacebookRequestType), num3);
                                break;
                        }
                        obj.Type = requestType;
                        continue;

                    case 3:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        if ((str = source.ReadString()) != null)
                        {
                            obj.FriendName = str;
                        }
                        continue;

                    case 4:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        if ((str = source.ReadString()) != null)
                        {
                            obj.FriendImage = str;
                        }
                        continue;

                    case 5:
                    {
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        // The current value is passed in so a second field-5 record merges into
                        // the first instead of replacing it; if the property is null, the nested
                        // Read creates a new object.
                        TorneVik.Common.CommodityCredit commodityCredit = obj.CommodityCredit;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes. EndSubItem must receive the same token, after the nested Read, to
                        // restore the outer limit. Swapping or omitting either call misaligns
                        // every following field.
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        TorneVik.Common.CommodityCredit credit2 = Read(commodityCredit, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Common.CommodityCredit credit = credit2;
                        // A null result leaves the property untouched.
                        if (credit != null)
                        {
                            obj.CommodityCredit = credit;
                        }
                        continue;
                    }
                    case 6:
                    {
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        // Same merge pattern as field 5, applied to the nested vanity-item
                        // message.
                        TorneVik.Common.EquippedVanityItems equippedVanityItems = obj.EquippedVanityItems;
                        SubItemToken token2 = ProtoReader.StartSubItem(source);
                        TorneVik.Common.EquippedVanityItems items2 = Read(equippedVanityItems, source);
                        ProtoReader.EndSubItem(token2, source);
                        TorneVik.Common.EquippedVanityItems items = items2;
                        if (items != null)
                        {
                            obj.EquippedVanityItems = items;
                        }
                        continue;
                    }
                    case 7:
                    {
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        // Same merge pattern, applied to the nested presence message.
                        TorneVik.Common.Presence.PresenceDto presence = obj.Presence;
                        SubItemToken token3 = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Presence.PresenceDto dto2 = Read(presence, source);
                        ProtoReader.EndSubItem(token3, source);
                        TorneVik.Common.Presence.PresenceDto dto = dto2;
                        if (dto != null)
                        {
                            obj.Presence = dto;
                        }
                        continue;
                    }
                    // 0x65 is field number 101.
                    case 0x65:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                        }
                        if ((str = source.ReadString()) != null)
                        {
                            obj.FriendFacebookInviteToken = str;
                        }
                        continue;
                }
                // Unknown field numbers fall out of the switch. The object is still created here,
                // so a message made only of unknown fields yields an instance. SkipField consumes
                // the value according to its wire type, so the next header lines up.
                if (obj == null)
                {
                    ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
                }
                source.SkipField();
            }
            // An empty message, whose first header read returns 0, ends up here and produces a
            // default instance.
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.InvitableAidInboxEntry(), source);
            }
            return obj;
        }

        /// <summary>
        /// Encodes an AidInboxResponse as three repeated, non-packed fields. Each element of
        /// AidReceived (1), AidRequested (2) and InvitableAidRequested (3) becomes its own
        /// length-delimited record under that field number. Null or empty lists write nothing, so
        /// on read both come back as a null list.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.AidInboxResponse obj, ProtoWriter dest)
        {
            // Any runtime type other than exactly AidInboxResponse, subclasses included, throws
            // before anything is written.
            if (obj.GetType() != typeof(TorneVik.Dice.Common.AidInboxResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.AidInboxResponse), obj.GetType());
            }
            List<TorneVik.Dice.Common.AidInboxEntry> aidReceived = obj.AidReceived;
            if (aidReceived != null)
            {
                foreach (TorneVik.Dice.Common.AidInboxEntry entry in aidReceived)
                {
                    // WireType.String means length-delimited. The header comes first, then
                    // StartSubItem reserves room for the length, which EndSubItem fills in once
                    // the entry's bytes are written. Three entries therefore produce three
                    // separate field-1 records.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(entry, dest);
                    // Resolves to the AidInboxEntry Write overload of this class.
                    Write(entry, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<TorneVik.Dice.Common.AidInboxEntry> aidRequested = obj.AidRequested;
            if (aidRequested != null)
            {
                foreach (TorneVik.Dice.Common.AidInboxEntry entry2 in aidRequested)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    SubItemToken token2 = ProtoWriter.StartSubItem(entry2, dest);
                    Write(entry2, dest);
                    ProtoWriter.EndSubItem(token2, dest);
                }
            }
            List<TorneVik.Dice.Common.InvitableAidInboxEntry> invitableAidRequested = obj.InvitableAidRequested;
            if (invitableAidRequested != null)
            {
                foreach (TorneVik.Dice.Common.InvitableAidInboxEntry entry3 in invitableAidRequested)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    SubItemToken token3 = ProtoWriter.StartSubItem(entry3, dest);
                    // Resolves to the InvitableAidInboxEntry overload, which uses a different
                    // field layout from AidInboxEntry.
                    Write(entry3, dest);
                    ProtoWriter.EndSubItem(token3, dest);
                }
            }
        }

        /// <summary>
        /// Decodes an AidInboxResponse, appending decoded entries to any lists the object already
        /// has instead of replacing them.
        /// </summary>
        private static TorneVik.Dice.Common.AidInboxResponse Read(TorneVik.Dice.Common.AidInboxResponse obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                List<TorneVik.Dice.Common.AidInboxEntry> list;
                List<TorneVik.Dice.Common.AidInboxEntry> aidReceived;
                int fieldNumber;
                SubItemToken token;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidInboxResponse(), source);
                        }
                        // list keeps the reference found on the object, while aidReceived is the
                        // working list, newly created when the property is null.
                        list = aidReceived = obj.AidReceived;
                        if (aidReceived == null)
                        {
                            aidReceived = new List<TorneVik.Dice.Common.AidInboxEntry>();
                        }
                        // The field number is captured so the do-while loop consumes a run of
                        // adjacent records with this number. TryReadFieldHeader advances only when
                        // the next header matches; otherwise it leaves the header for the outer
                        // loop.
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            token = ProtoReader.StartSubItem(source);
                            // Each record is read with null, so it becomes a new entry rather than
                            // merging into an earlier one.
                            TorneVik.Dice.Common.AidInboxEntry item = Read((TorneVik.Dice.Common.AidInboxEntry) null, source);
                            ProtoReader.EndSubItem(token, source);
                            aidReceived.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // If the working list is the one already on the object, entries were
                        // appended in place and the setter is skipped. Otherwise the new list is
                        // assigned. For example, with AidReceived null, two adjacent records
                        // produce a new two-item list that is then assigned. A later, non-adjacent
                        // field-1 record re-enters this case, finds that list and appends to it in
                        // place.
                        list = ReferenceEquals(list, aidReceived) ? null : aidReceived;
                        if (list != null)
                        {
                            obj.AidReceived = list;
                        }
                        continue;

                    case 2:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidInboxResponse(), source);
                        }
                        // The variable roles are swapped here: list is the working list and
                        // aidReceived holds the original reference, which the ReferenceEquals test
                        // below compares against.
                        aidReceived = list = obj.AidRequested;
                        if (list == null)
                        {
                            list = new List<TorneVik.Dice.Common.AidInboxEntry>();
                        }
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            token = ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.AidInboxEntry item = Read((TorneVik.Dice.Common.AidInboxEntry) null, source);
                            ProtoReader.EndSubItem(token, source);
                            list.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        aidReceived = ReferenceEquals(aidReceived, list) ? null : list;
                        if (aidReceived != null)
                        {
                            obj.AidRequested = aidReceived;
                        }
                        continue;

                    case 3:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidInboxResponse(), source);
                        }
                    {
                        List<TorneVik.Dice.Common.InvitableAidInboxEntry> item;
                        // Here item is the working list and list2 is the original reference. The
                        // pattern matches fields 1 and 2, but elements are read with the
                        // InvitableAidInboxEntry overload.
                        List<TorneVik.Dice.Common.InvitableAidInboxEntry> list2 = item = obj.InvitableAidRequested;
                        if (item == null)
                        {
                            item = new List<TorneVik.Dice.Common.InvitableAidInboxEntry>();
                        }
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            token = ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.InvitableAidInboxEntry entry = Read((TorneVik.Dice.Common.InvitableAidInboxEntry) null, source);
                            ProtoReader.EndSubItem(token, source);
                            item.Add(entry);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        list2 = ReferenceEquals(list2, item) ? null : item;
                        if (list2 != null)
                        {
                            obj.InvitableAidRequested = list2;
                        }
                        continue;
                    }
                }
                if (obj == null)
                {
                    ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidInboxResponse(), source);
                }
                source.SkipField();
            }
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidInboxResponse(), source);
            }
            return obj;
        }

        /// <summary>
        /// Encodes a Response wrapper around an AidInboxResponse. Error (1), Trace (3) and Data
        /// (101) are written only when non-null. IsSuccess (2) is always written, so a false value
        /// is also on the wire.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>), obj.GetType());
            }
            TorneVik.Common.Error error = obj.Error;
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(error, dest);
                Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            bool isSuccess = obj.IsSuccess;
            // A boolean is encoded as a varint, 0 or 1. With no null check it is emitted for every
            // response.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);
            string trace = obj.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }
            TorneVik.Dice.Common.AidInboxResponse data = obj.Data;
            if (data != null)
            {
                // The payload is nested as a length-delimited field 101 and written with the
                // AidInboxResponse overload above.
                ProtoWriter.WriteFieldHeader(0x65, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }

        /// <summary>
        /// Decodes a Response wrapper around an AidInboxResponse. A repeated Error or Data field
        /// merges into the existing value, while IsSuccess and Trace take the last value read.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse> obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                TorneVik.Dice.Common.AidInboxResponse response;
                TorneVik.Dice.Common.AidInboxResponse response2;
                SubItemToken token;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>(), source);
                        }
                    {
                        // The existing Error is passed in so repeated field-1 records merge, and
                        // the StartSubItem/EndSubItem pair keeps the nested read inside the
                        // record's length.
                        TorneVik.Common.Error error = obj.Error;
                        token = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Error error2 = Read(error, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Common.Error error3 = error2;
                        if (error3 != null)
                        {
                            obj.Error = error3;
                        }
                        continue;
                    }
                    case 2:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>(), source);
                        }
                        // No null check is needed for a boolean. If field 2 repeats, the last
                        // occurrence wins.
                        obj.IsSuccess = source.ReadBoolean();
                        continue;

                    case 3:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>(), source);
                        }
                        string trace = source.ReadString();
                        if (trace != null)
                        {
                            obj.Trace = trace;
                        }
                        continue;

                    case 0x65:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>(), source);
                        }
                        // The existing payload is passed to the AidInboxResponse Read, so its
                        // lists are appended to rather than replaced.
                        response = obj.Data;
                        token = ProtoReader.StartSubItem(source);
                        response2 = Read(response, source);
                        ProtoReader.EndSubItem(token, source);
                        response = response2;
                        if (response != null)
                        {
                            obj.Data = response;
                        }
                        continue;
                }
                if (obj == null)
                {
                    ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>(), source);
                }
                // Same skip-and-continue handling of unknown fields as the other readers.
                source.SkipField();
            }
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidInboxResponse>(), source);
            }
            return obj;
        }

        /// <summary>
        /// Encodes an AidSentResponse as one repeated, non-packed field 1. Each entry in Sent
        /// becomes its own length-delimited AidInboxEntry record, and a null or empty list writes
        /// nothing.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.AidSentResponse obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(TorneVik.Dice.Common.AidSentResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.AidSentResponse), obj.GetType());
            }
            List<TorneVik.Dice.Common.AidInboxEntry> sent = obj.Sent;
            if (sent != null)
            {
                foreach (TorneVik.Dice.Common.AidInboxEntry entry in sent)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(entry, dest);
                    Write(entry, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }

        /// <summary>
        /// Decodes an AidSentResponse, appending each run of field-1 records to the Sent list.
        /// </summary>
        private static TorneVik.Dice.Common.AidSentResponse Read(TorneVik.Dice.Common.AidSentResponse obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                List<TorneVik.Dice.Common.AidInboxEntry> list;
                List<TorneVik.Dice.Common.AidInboxEntry> sent;
                int fieldNumber;
                SubItemToken token;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidSentResponse(), source);
                        }
                        // list holds the original reference and sent the working list, created
                        // only when the property is null.
                        list = sent = obj.Sent;
                        if (sent == null)
                        {
                            sent = new List<TorneVik.Dice.Common.AidInboxEntry>();
                        }
                        // Adjacent field-1 records are consumed in one pass. A non-adjacent record
                        // later in the stream comes back through this case and appends to the same
                        // list.
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            token = ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.AidInboxEntry item = Read((TorneVik.Dice.Common.AidInboxEntry) null, source);
                            ProtoReader.EndSubItem(token, source);
                            sent.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // The setter runs only when a new list was created; an existing list has
                        // already been extended in place.
                        list = ReferenceEquals(list, sent) ? null : sent;
                        if (list != null)
                        {
                            obj.Sent = list;
                        }
                        continue;
                }
                if (obj == null)
                {
                    ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidSentResponse(), source);
                }
                source.SkipField();
            }
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidSentResponse(), source);
            }
            return obj;
        }

        /// <summary>
        /// Encodes a Response wrapper around an AidSentResponse with the same layout as the
        /// AidInboxResponse wrapper: Error 1, IsSuccess 2 always written, Trace 3, Data 101.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>), obj.GetType());
            }
            TorneVik.Common.Error error = obj.Error;
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(error, dest);
                Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            bool isSuccess = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);
            string trace = obj.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }
            TorneVik.Dice.Common.AidSentResponse data = obj.Data;
            if (data != null)
            {
                // The payload goes out as a length-delimited field 101 through the AidSentResponse
                // overload.
                ProtoWriter.WriteFieldHeader(0x65, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
        }

        /// <summary>
        /// Decodes a Response wrapper around an AidSentResponse, with the same merge and
        /// last-value-wins rules as the AidInboxResponse wrapper reader.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse> obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                TorneVik.Dice.Common.AidSentResponse response;
                TorneVik.Dice.Common.AidSentResponse response2;
                SubItemToken token;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>(), source);
                        }
                    {
                        // The existing Error is merged into, and the result is assigned only when
                        // non-null.
                        TorneVik.Common.Error error = obj.Error;
                        token = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Error error2 = Read(error, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Common.Error error3 = error2;
                        if (error3 != null)
                        {
                            obj.Error = error3;
                        }
                        continue;
                    }
                    case 2:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>(), source);
                        }
                        // If field 2 repeats, the last value wins.
                        obj.IsSuccess = source.ReadBoolean();
                        continue;

                    case 3:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>(), source);
                        }
                        string trace = source.ReadString();
                        if (trace != null)
                        {
                            obj.Trace = trace;
                        }
                        continue;

                    case 0x65:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>(), source);
                        }
                        // The current payload is passed in so its Sent list keeps growing across
                        // repeated field-101 records.
                        response = obj.Data;
                        token = ProtoReader.StartSubItem(source);
                        response2 = Read(response, source);
                        ProtoReader.EndSubItem(token, source);
                        response = response2;
                        if (response != null)
                        {
                            obj.Data = response;
                        }
                        continue;
                }
                if (obj == null)
                {
                    ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>(), source);
                }
                source.SkipField();
            }
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.AidSentResponse>(), source);
            }
            return obj;
        }

        /// <summary>
        /// Encodes an AidRequestCreatedRequest: RequestId as field 1 when non-null, each user id as
        /// its own field-2 string, and ContentVariantId as field 3.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.AidRequestCreatedRequest obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(TorneVik.Dice.Common.AidRequestCreatedRequest))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.AidRequestCreatedRequest), obj.GetType());
            }
            string requestId = obj.RequestId;
            if (requestId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(requestId, dest);
            }
            string[] facebookUserIds = obj.FacebookUserIds;
            if (facebookUserIds != null)
            {
                // Null elements are skipped, so an array such as ["a", null, "b"] writes two
                // field-2 records and reads back as the two-element ["a", "b"].
                foreach (string str2 in facebookUserIds)
                {
                    if (str2 != null)
                    {
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        ProtoWriter.WriteString(str2, dest);
                    }
                }
            }
            // ContentVariantId is written with no default check, so 0 is also emitted as a field-3
            // varint.
            int contentVariantId = obj.ContentVariantId;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(contentVariantId, dest);
        }

        /// <summary>
        /// Decodes an AidRequestCreatedRequest. Field-2 strings are appended to any array already
        /// on the object, so the array grows rather than being replaced.
        /// </summary>
        private static TorneVik.Dice.Common.AidRequestCreatedRequest Read(TorneVik.Dice.Common.AidRequestCreatedRequest obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string str;
                string[] strArray;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidRequestCreatedRequest(), source);
                        }
                        if ((str = source.ReadString()) != null)
                        {
                            obj.RequestId = str;
                        }
                        continue;

                    case 2:
                    {
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidRequestCreatedRequest(), source);
                        }
                        // The current array is captured so new ids can be appended after it;
                        // arrays cannot grow in place, so a new one is built below.
                        string[] facebookUserIds = obj.FacebookUserIds;
                        // Collects one run of adjacent field-2 strings; a later, non-adjacent run
                        // comes back through this case and is appended again.
                        List<string> list = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // fieldNumber is reused here to hold the old array's length, which is also
                        // the offset where new ids start. For example, an existing array of 2 ids
                        // plus 3 read ids gives a 5-slot array: old ids at 0–1, new ids at 2–4.
                        int num3 = (facebookUserIds == null) ? 0 : facebookUserIds.Length;
                        fieldNumber = num3;
                        strArray = new string[num3 + list.Count];
                        // Copying is skipped when there was no array or it was empty, so a null
                        // array is never dereferenced.
                        if (fieldNumber != 0)
                        {
                            facebookUserIds.CopyTo(strArray, 0);
                        }
                        list.CopyTo(strArray, fieldNumber);
                        if (strArray != null)
                        {
                            obj.FacebookUserIds = strArray;
                        }
                        continue;
                    }
                    case 3:
                        if (obj == null)
                        {
                            ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidRequestCreatedRequest(), source);
                        }
                        // A repeated field 3 keeps the last value read.
                        obj.ContentVariantId = source.ReadInt32();
                        continue;
                }
                if (obj == null)
                {
                    ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidRequestCreatedRequest(), source);
                }
                source.SkipField();
            }
            // An empty message produces a default instance, so callers always receive an object.
            if (obj == null)
            {
                ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.AidRequestCreatedRequest(), source);
            }
            return obj;
        }
    }
}
