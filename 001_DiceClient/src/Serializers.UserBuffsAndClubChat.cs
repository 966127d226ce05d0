/*
 * Converts buff and club-chat types to and from the protobuf wire format as static Read and Write
 * overloads on the partial Serializers type model. Each Write checks the exact runtime type and
 * then emits fields by number. It nests sub-objects as length-delimited sub-items by calling the
 * matching Write overload between StartSubItem and EndSubItem. Each Read loops over field headers
 * and creates its target on first need. It then passes known field numbers to property setters or
 * nested Read overloads and skips all other fields. Every Response wrapper here uses one layout:
 * Error in field 1, IsSuccess in field 2, Trace in field 3 and the payload Data in field 101.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Common.Modules.Buffs;
using TorneVik.Common.Modules.ClubChat;
using TorneVik.Common.Modules.ClubChat.PusherEvents;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Reads a response whose Data is a list of buffs, filling the passed-in value or building
        /// a new one. Every return path assigns an instance first, so the result is never null and
        /// an empty message still yields a default Response.
        /// </summary>
        private static Response<System.Collections.Generic.List<UserBuffDto>> Read(Response<System.Collections.Generic.List<UserBuffDto>> value, ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns zero at the end of the current sub-item or stream, which
            // ends the loop. Each case ends with continue, so only unmatched field numbers reach
            // the skip code below the switch.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken token;
                switch (field)
                {
                    case 1:
                        // Each case creates the target lazily on its first field and registers the
                        // new instance with the reader through NoteObject before reading into it.
                        // The same two steps repeat in every case and after the loop.
                        if (value == null)
                        {
                            value = new Response<System.Collections.Generic.List<UserBuffDto>>(); ProtoReader.NoteObject(value, reader);
                        }

                        Error prop;
                        // Error is a nested message. The token from StartSubItem bounds reading to
                        // that sub-item's length, and the current Error is handed to the nested
                        // Read as its starting value.
                        token = ProtoReader.StartSubItem(reader);
                        prop = Serializers.Read(value.Error, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // Only a non-null result replaces the property, so a null from the nested
                        // Read leaves any earlier Error in place.
                        if (prop != null)
                        {
                            value.Error = prop;
                        }

                        continue;
                    case 2:
                        if (value == null)
                        {
                            value = new Response<System.Collections.Generic.List<UserBuffDto>>(); ProtoReader.NoteObject(value, reader);
                        }

                        // IsSuccess is set only when field 2 is present on the wire. If the sender
                        // left it out, the instance keeps the value it already had.
                        bool boolean = reader.ReadBoolean();
                        value.IsSuccess = boolean;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            value = new Response<System.Collections.Generic.List<UserBuffDto>>(); ProtoReader.NoteObject(value, reader);
                        }

                        string trace = reader.ReadString();
                        // A null string never overwrites an existing Trace.
                        if (trace != null)
                        {
                            value.Trace = trace;
                        }

                        continue;
                    // Field 101 is a repeated, non-packed field here: each list element arrives as
                    // its own length-delimited entry carrying the same field number.
                    case 101:
                        if (value == null)
                        {
                            value = new Response<System.Collections.Generic.List<UserBuffDto>>(); ProtoReader.NoteObject(value, reader);
                        }

                        // existing keeps the list that was on the instance before this run, so the
                        // code can tell afterwards whether it had to create one.
                        System.Collections.Generic.List<UserBuffDto> data = value.Data;
                        System.Collections.Generic.List<UserBuffDto> existing = data;
                        if (data == null)
                        {
                            data = new System.Collections.Generic.List<UserBuffDto>();
                        }

                        // The current field number is captured so that TryReadFieldHeader below
                        // continues only while the next header repeats it. Any other header is
                        // left for the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            token = ProtoReader.StartSubItem(reader);
                            // Each element is read from a null starting value, so every entry
                            // becomes a separate object rather than a merge into an earlier one.
                            UserBuffDto item = Serializers.Read((UserBuffDto)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            data.Add(item);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // A list that was already on the instance was filled in place and needs no
                        // reassignment, so only a newly created list is stored back. Example: with
                        // Data null and three consecutive 101 entries, a new list of three is
                        // assigned. A later, separate run of two more 101 entries re-enters this
                        // case, finds that list and appends to it, giving five.
                        existing = (existing == data) ? null : data;
                        if (existing != null)
                        {
                            value.Data = existing;
                        }

                        continue;
                }

                // Unknown field numbers still force creation of the instance, so a message holding
                // only unrecognised fields returns an empty object rather than null.
                if (value == null)
                {
                    value = new Response<System.Collections.Generic.List<UserBuffDto>>(); ProtoReader.NoteObject(value, reader);
                }

                // SkipField consumes the unknown field's payload according to its wire type, so
                // the next header read starts at the right position.
                reader.SkipField();
            }
            // Reached when the message had no fields at all; creating the instance here keeps the
            // non-null return.
            if (value == null)
            {
                value = new Response<System.Collections.Generic.List<UserBuffDto>>(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }

        /// <summary>
        /// Writes a single-buff response. The exact-type check makes any subclass throw instead of
        /// being written with only these fields.
        /// </summary>
        private static void Write(Response<UserBuffDto> value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(Response<UserBuffDto>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<UserBuffDto>), value.GetType());
            }

            Error error = value.Error;
            SubItemToken token;
            // A null Error, Trace or Data is left out entirely, so a reader leaves the matching
            // property at its default.
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                token = ProtoWriter.StartSubItem(error, dest);
                Serializers.Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }

            // IsSuccess is a value type and is written unconditionally, even when false, so every
            // encoded response carries field 2.
            bool isSuccess = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);

            string trace = value.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }

            // Data goes under field 101 as a length-delimited sub-item. StartSubItem and
            // EndSubItem must bracket the nested Write with the same token so the writer can
            // record the length of what was emitted.
            UserBuffDto data = value.Data;
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                token = ProtoWriter.StartSubItem(data, dest);
                Serializers.Write(data, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Uses the same reading scheme as the list response, except that field 101 holds one buff.
        /// The existing Data is passed into the nested Read, so a repeated 101 entry is read
        /// starting from whatever the previous one left in Data.
        /// </summary>
        private static Response<UserBuffDto> Read(Response<UserBuffDto> value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken token;
                switch (field)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new Response<UserBuffDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        Error prop;
                        token = ProtoReader.StartSubItem(reader);
                        prop = Serializers.Read(value.Error, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (prop != null)
                        {
                            value.Error = prop;
                        }

                        continue;
                    case 2:
                        if (value == null)
                        {
                            value = new Response<UserBuffDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        bool boolean = reader.ReadBoolean();
                        value.IsSuccess = boolean;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            value = new Response<UserBuffDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        string trace = reader.ReadString();
                        if (trace != null)
                        {
                            value.Trace = trace;
                        }

                        continue;
                    case 101:
                        if (value == null)
                        {
                            value = new Response<UserBuffDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        UserBuffDto data = value.Data;
                        token = ProtoReader.StartSubItem(reader);
                        UserBuffDto dataValue = Serializers.Read(data, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // A null result keeps the previous Data.
                        if (dataValue != null)
                        {
                            value.Data = dataValue;
                        }

                        continue;
                }

                if (value == null)
                {
                    value = new Response<UserBuffDto>(); ProtoReader.NoteObject(value, reader);
                }

                reader.SkipField();
            }
            if (value == null)
            {
                value = new Response<UserBuffDto>(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }

        /// <summary>
        /// Writes the buff payload together with the server clock: the buff in field 1 when
        /// present, and CurrentServerTime in field 2 every time.
        /// </summary>
        private static void Write(UserBuffResponse value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(UserBuffResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(UserBuffResponse), value.GetType());
            }

            UserBuffDto userBuff = value.UserBuff;
            if (userBuff != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(userBuff, dest);
                Serializers.Write(userBuff, dest);
                ProtoWriter.EndSubItem(token, dest);
            }

            // BclHelpers encodes DateTime as a nested length-delimited message, which is why the
            // header uses WireType.String rather than Variant. A default DateTime is still written
            // because a value type gets no null check.
            DateTime currentServerTime = value.CurrentServerTime;
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            BclHelpers.WriteDateTime(currentServerTime, dest);
        }

        /// <summary>
        /// Mirrors the Write above. Field 2 is decoded with BclHelpers.ReadDateTime, matching the
        /// WriteDateTime encoding, and an absent field 2 leaves CurrentServerTime unchanged.
        /// </summary>
        private static UserBuffResponse Read(UserBuffResponse value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new UserBuffResponse(); ProtoReader.NoteObject(value, reader);
                        }

                        UserBuffDto userBuff = value.UserBuff;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        UserBuffDto userBuffValue = Serializers.Read(userBuff, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (userBuffValue != null)
                        {
                            value.UserBuff = userBuffValue;
                        }

                        continue;
                    case 2:
                        if (value == null)
                        {
                            value = new UserBuffResponse(); ProtoReader.NoteObject(value, reader);
                        }

                        DateTime time = BclHelpers.ReadDateTime(reader);
                        value.CurrentServerTime = time;
                        continue;
                }

                if (value == null)
                {
                    value = new UserBuffResponse(); ProtoReader.NoteObject(value, reader);
                }

                reader.SkipField();
            }
            if (value == null)
            {
                value = new UserBuffResponse(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }

        /// <summary>
        /// Wraps a UserBuffResponse in the common response layout. Only the payload type differs
        /// from the other Response writers, and the payload is written through the UserBuffResponse
        /// Write above.
        /// </summary>
        private static void Write(Response<UserBuffResponse> value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(Response<UserBuffResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<UserBuffResponse>), value.GetType());
            }

            Error error = value.Error;
            SubItemToken token;
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                token = ProtoWriter.StartSubItem(error, dest);
                Serializers.Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }

            bool isSuccess = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);

            string trace = value.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }

            UserBuffResponse data = value.Data;
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                token = ProtoWriter.StartSubItem(data, dest);
                Serializers.Write(data, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Reads the wrapper around UserBuffResponse. The payload in field 101 is read through the
        /// UserBuffResponse Read above, so its buff and server time come from that one nested
        /// sub-item.
        /// </summary>
        private static Response<UserBuffResponse> Read(Response<UserBuffResponse> value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken token;
                switch (field)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new Response<UserBuffResponse>(); ProtoReader.NoteObject(value, reader);
                        }

                        Error prop;
                        token = ProtoReader.StartSubItem(reader);
                        prop = Serializers.Read(value.Error, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (prop != null)
                        {
                            value.Error = prop;
                        }

                        continue;
                    case 2:
                        if (value == null)
                        {
                            value = new Response<UserBuffResponse>(); ProtoReader.NoteObject(value, reader);
                        }

                        bool boolean = reader.ReadBoolean();
                        value.IsSuccess = boolean;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            value = new Response<UserBuffResponse>(); ProtoReader.NoteObject(value, reader);
                        }

                        string trace = reader.ReadString();
                        if (trace != null)
                        {
                            value.Trace = trace;
                        }

                        continue;
                    case 101:
                        if (value == null)
                        {
                            value = new Response<UserBuffResponse>(); ProtoReader.NoteObject(value, reader);
                        }

                        UserBuffResponse data = value.Data;
                        token = ProtoReader.StartSubItem(reader);
                        UserBuffResponse dataValue = Serializers.Read(data, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (dataValue != null)
                        {
                            value.Data = dataValue;
                        }

                        continue;
                }

                if (value == null)
                {
                    value = new Response<UserBuffResponse>(); ProtoReader.NoteObject(value, reader);
                }

                reader.SkipField();
            }
            if (value == null)
            {
                value = new Response<UserBuffResponse>(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }

        /// <summary>
        /// Writes a chat event whose only content is the message in field 1. An event with a null
        /// ChatMessage encodes as an empty message.
        /// </summary>
        private static void Write(ClubChatEvent value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(ClubChatEvent))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ClubChatEvent), value.GetType());
            }

            ClubChatDto chatMessage = value.ChatMessage;
            if (chatMessage != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(chatMessage, dest);
                Serializers.Write(chatMessage, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Every field other than 1 is skipped, so an event read from empty or unfamiliar input
        /// comes back as a ClubChatEvent whose ChatMessage is still null.
        /// </summary>
        private static ClubChatEvent Read(ClubChatEvent value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new ClubChatEvent(); ProtoReader.NoteObject(value, reader);
                        }

                        // The current ChatMessage is passed into the nested Read as its starting
                        // value, and only a non-null result replaces it.
                        ClubChatDto chatMessage = value.ChatMessage;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        ClubChatDto chatMessageValue = Serializers.Read(chatMessage, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (chatMessageValue != null)
                        {
                            value.ChatMessage = chatMessageValue;
                        }

                        continue;
                }

                if (value == null)
                {
                    value = new ClubChatEvent(); ProtoReader.NoteObject(value, reader);
                }

                reader.SkipField();
            }
            if (value == null)
            {
                value = new ClubChatEvent(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }

        /// <summary>
        /// Writes one chat entry. TimeStamp and PlayerId are value types and are always emitted;
        /// Message is emitted only when it is not null.
        /// </summary>
        private static void Write(ClubChatDto value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(ClubChatDto))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ClubChatDto), value.GetType());
            }

            // TimeStamp uses the same nested BclHelpers DateTime encoding as CurrentServerTime,
            // hence WireType.String.
            DateTime timeStamp = value.TimeStamp;
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            BclHelpers.WriteDateTime(timeStamp, dest);

            // PlayerId goes out as a plain int32 varint. A negative id therefore takes ten bytes
            // on the wire, because protobuf sign-extends negative int32 varints to 64 bits.
            int playerId = value.PlayerId;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(playerId, dest);

            string message = value.Message;
            if (message != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(message, dest);
            }
        }

        /// <summary>
        /// Reads a chat entry. Fields may arrive in any order, and a later duplicate of a scalar
        /// field overwrites the earlier value because each case simply assigns.
        /// </summary>
        private static ClubChatDto Read(ClubChatDto value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new ClubChatDto(); ProtoReader.NoteObject(value, reader);
                        }

                        DateTime time = BclHelpers.ReadDateTime(reader);
                        value.TimeStamp = time;
                        continue;
                    case 2:
                        if (value == null)
                        {
                            value = new ClubChatDto(); ProtoReader.NoteObject(value, reader);
                        }

                        int playerId = reader.ReadInt32();
                        value.PlayerId = playerId;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            value = new ClubChatDto(); ProtoReader.NoteObject(value, reader);
                        }

                        // A missing or null message leaves Message at its current value.
                        string message = reader.ReadString();
                        if (message != null)
                        {
                            value.Message = message;
                        }

                        continue;
                }

                if (value == null)
                {
                    value = new ClubChatDto(); ProtoReader.NoteObject(value, reader);
                }

                reader.SkipField();
            }
            if (value == null)
            {
                value = new ClubChatDto(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }

        /// <summary>
        /// Writes a chat-entry response. The 0x65 used below equals 101, the Data field number used
        /// by the other Response writers, so all these wrappers share one field layout.
        /// </summary>
        private static void Write(Response<ClubChatDto> value, ProtoWriter dest)
        {
            if (value.GetType() != typeof(Response<ClubChatDto>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<ClubChatDto>), value.GetType());
            }

            Error error = value.Error;
            SubItemToken token;
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                token = ProtoWriter.StartSubItem(error, dest);
                Serializers.Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }

            bool isSuccess = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);

            string trace = value.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }

            ClubChatDto data = value.Data;
            if (data != null)
            {
                ProtoWriter.WriteFieldHeader(0x65, WireType.String, dest);
                token = ProtoWriter.StartSubItem(data, dest);
                Serializers.Write(data, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Reads the chat-entry response. Case 0x65 matches the field number 101 used by Write, and
        /// the existing Data is handed to the ClubChatDto Read as its starting value.
        /// </summary>
        private static Response<ClubChatDto> Read(Response<ClubChatDto> value, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken token;
                switch (field)
                {
                    case 1:
                        if (value == null)
                        {
                            value = new Response<ClubChatDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        Error prop;
                        token = ProtoReader.StartSubItem(reader);
                        prop = Serializers.Read(value.Error, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (prop != null)
                        {
                            value.Error = prop;
                        }

                        continue;
                    case 2:
                        if (value == null)
                        {
                            value = new Response<ClubChatDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        bool boolean = reader.ReadBoolean();
                        value.IsSuccess = boolean;
                        continue;
                    case 3:
                        if (value == null)
                        {
                            value = new Response<ClubChatDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        string trace = reader.ReadString();
                        if (trace != null)
                        {
                            value.Trace = trace;
                        }

                        continue;
                    case 0x65:
                        if (value == null)
                        {
                            value = new Response<ClubChatDto>(); ProtoReader.NoteObject(value, reader);
                        }

                        ClubChatDto data = value.Data;
                        token = ProtoReader.StartSubItem(reader);
                        ClubChatDto dataValue = Serializers.Read(data, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (dataValue != null)
                        {
                            value.Data = dataValue;
                        }

                        continue;
                }

                if (value == null)
                {
                    value = new Response<ClubChatDto>(); ProtoReader.NoteObject(value, reader);
                }

                reader.SkipField();
            }
            // Reached for an empty message, so the caller always receives an instance, with Error,
            // Trace and Data left at their defaults.
            if (value == null)
            {
                value = new Response<ClubChatDto>(); ProtoReader.NoteObject(value, reader);
            }

            return value;
        }
    }
}
