/*
 * Reads and writes several message types in protocol buffer wire format through protobuf-net's
 * ProtoReader and ProtoWriter. The types are a response envelope (Error, IsSuccess, Trace, and a
 * payload at field 101) for three payload types, a last-roll record, a chat message record and a
 * list of such messages. Each Write emits the fields in ascending field-number order and wraps
 * nested messages between StartSubItem and EndSubItem. Each Read loops over field headers,
 * dispatches on the field number, and calls the overload for any nested type. Reads merge into an
 * instance passed in, or create and register one with NoteObject, so even empty input returns a
 * non-null object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

using TorneVik;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Merges a response envelope carrying a GameListResponse payload into __pbn__this, or into
        /// a new instance when it is null, and returns it. Fields 1 and 101 are length-delimited
        /// nested messages, 2 is a bool and 3 a string; any other field number is skipped.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse> Read(
            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse> __pbn__this,
            global::ProtoBuf.ProtoReader __pbn__source)
        {
            // ReadFieldHeader yields the next field number and its wire type, and 0 at the end of
            // the current message or sub-item, which ends the loop.
            int num;
            while((num = __pbn__source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
                    case 1:
                    {
                        // The instance is created only when the first field arrives, so an
                        // instance supplied by the caller is filled in place; NoteObject registers
                        // the new object with the reader before any nested read can run.
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // The current Error is handed to its reader so repeated occurrences of
                        // field 1 merge into one object, as protobuf merging requires for embedded
                        // messages.
                        global::TorneVik.Common.Error currentError = __pbn__this.Error;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes; EndSubItem with the same token restores the outer limit, and
                        // leaving it out would leave the reader in the wrong position for the
                        // outer message.
                        SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                        global::TorneVik.Common.Error error = Serializers.Read(currentError, __pbn__source);
                        ProtoReader.EndSubItem(token, __pbn__source);
                        // Error is only overwritten when the nested read gave back an object, so a
                        // null result keeps whatever was there.
                        if(error != null)
                            __pbn__this.Error = error;
                        continue;
                    }
                    case 2:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Plain assignment, so if field 2 occurs more than once the last value
                        // wins.
                        bool isSuccess = __pbn__source.ReadBoolean();
                        __pbn__this.IsSuccess = isSuccess;
                        continue;
                    }
                    case 3:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        string trace = __pbn__source.ReadString();
                        // The null check keeps an existing Trace when ReadString gives back no
                        // string; repeated occurrences otherwise overwrite, last one wins.
                        if(trace != null)
                            __pbn__this.Trace = trace;
                        continue;
                    }
                    // Field 101 holds the payload; it follows the same merge-into-existing pattern
                    // as Error at field 1.
                    case 101:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        global::TorneVik.Dice.Common.GameListResponse currentData = __pbn__this.Data;
                        SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                        global::TorneVik.Dice.Common.GameListResponse data = Serializers.Read(currentData, __pbn__source);
                        ProtoReader.EndSubItem(token, __pbn__source);
                        if(data != null)
                            __pbn__this.Data = data;
                        continue;
                    }
                    // Unknown field numbers are consumed by SkipField according to their wire
                    // type, so extra fields from a sender are tolerated; the instance is still
                    // created so the result is non-null even when only unknown fields appear.
                    default:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        __pbn__source.SkipField();
                        continue;
                    }
                }
            }
            // Reached when the input held no fields at all: an empty message still yields a new,
            // registered instance rather than null.
            if(__pbn__this == null)
            {
                __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameListResponse>();
                ProtoReader.NoteObject(__pbn__this, __pbn__source);
            }
            return __pbn__this;
        }

        /// <summary>
        /// Writes a LastRollDto: Category at field 1 and Points at field 2 as varints, then each
        /// die as its own field 3 and each buff id as its own field 4.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.LastRollDto __pbn__type, global::ProtoBuf.ProtoWriter __pbn__dest)
        {
            // Only the exact type is written; a derived instance goes to ThrowUnexpectedSubtype
            // instead of being written with just these fields.
            if(__pbn__type.GetType() != typeof(global::TorneVik.Dice.Common.LastRollDto))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.LastRollDto), __pbn__type.GetType());
            // Category is written as its underlying int and, like Points, is always written, even
            // at zero, because no default value is suppressed here; a negative int32 takes ten
            // bytes as a varint.
            global::TorneVik.Dice.Common.RollCategory category = __pbn__type.Category;
            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteInt32((int)category, __pbn__dest);
            int points = __pbn__type.Points;
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteInt32(points, __pbn__dest);
            // Dice are written unpacked, one header per element: dice {3, 5} becomes field 3 = 3
            // followed by field 3 = 5. A null or empty array writes nothing, and the reader below
            // accepts this form as well as the packed one.
            int[] dice = __pbn__type.Dice;
            if(dice != null)
            {
                foreach(int die in dice)
                {
                    ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, __pbn__dest);
                    ProtoWriter.WriteInt32(die, __pbn__dest);
                }
            }
            // Buff ids are likewise written one field 4 per entry, in list order; a null list
            // writes nothing.
            List<string> activeBuffIds = __pbn__type.ActiveBuffIds;
            if(activeBuffIds != null)
            {
                foreach(string buffId in activeBuffIds)
                {
                    ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, __pbn__dest);
                    ProtoWriter.WriteString(buffId, __pbn__dest);
                }
            }
        }

        /// <summary>
        /// Merges a LastRollDto from the reader into __pbn__this, or into a new instance when null.
        /// Scalars overwrite, while Dice and ActiveBuffIds append to whatever the instance already
        /// holds.
        /// </summary>
        private static global::TorneVik.Dice.Common.LastRollDto Read(
            global::TorneVik.Dice.Common.LastRollDto __pbn__this,
            global::ProtoBuf.ProtoReader __pbn__source)
        {
            int num;
            while((num = __pbn__source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
                    case 1:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.LastRollDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // The int is cast straight to RollCategory with no range check, so a value
                        // with no named member is stored as it stands.
                        global::TorneVik.Dice.Common.RollCategory category = (global::TorneVik.Dice.Common.RollCategory)__pbn__source.ReadInt32();
                        __pbn__this.Category = category;
                        continue;
                    }
                    case 2:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.LastRollDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Points is overwritten on each occurrence; the last value in the stream
                        // wins.
                        int points = __pbn__source.ReadInt32();
                        __pbn__this.Points = points;
                        continue;
                    }
                    case 3:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.LastRollDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // The do/while(false) runs exactly once and only scopes the locals. Dice
                        // can arrive unpacked (one varint per header) or packed (one
                        // length-delimited block), and both are gathered into readDice and then
                        // appended to the existing array.
                        do {int[] existingDice = __pbn__this.Dice;
                        int[] dice;
                        List<int> readDice = new List<int>();
                        // Unpacked form: the first value is read, then TryReadFieldHeader consumes
                        // the next header only if it carries the same field number, so a run of
                        // adjacent field 3 entries is read in one pass; a later, non-adjacent run
                        // comes back through case 3.
                        if(__pbn__source.WireType != global::ProtoBuf.WireType.String)
                        {
                            int fieldNumber = __pbn__source.FieldNumber;
                            do
                            {
                                readDice.Add(__pbn__source.ReadInt32());
                            } while(__pbn__source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // Packed form: the block is bounded by its length prefix, and
                            // HasSubValue keeps returning true until that limit is reached, so a
                            // zero-length block adds no values.
                            SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                            while(ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, __pbn__source))
                            {
                                readDice.Add(__pbn__source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, __pbn__source);
                        }
                        // existingCount is 0 when Dice was null, so the copy below is skipped for
                        // a fresh instance.
                        int existingCount;
                        if(existingDice == null)
                        {
                            existingCount = 0;
                        }
                        else
                        {
                            existingCount = existingDice.Length;
                        }
                        // The new array holds old values first, then new ones: existing [1, 2]
                        // plus read [3, 4] gives [1, 2, 3, 4]. Repeated runs therefore accumulate
                        // rather than replace.
                        dice = new int[existingCount + readDice.Count];
                        if(existingCount != 0)
                        {
                            existingDice.CopyTo(dice, 0);
                        }
                        readDice.CopyTo(dice, existingCount);
                        // dice was just allocated, so it always differs from existingDice and is
                        // never null, and Dice is replaced by the new array each time this case
                        // runs.
                        if(dice != existingDice)
                        {
                            if(dice != null)
                                __pbn__this.Dice = dice;
                        } } while(false);
                        continue;
                    }
                    case 4:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.LastRollDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // ActiveBuffIds is appended to in place when a list already exists; a new
                        // list is made only when it is null.
                        do {List<string> buffIds = __pbn__this.ActiveBuffIds;
                        List<string> existingBuffIds = buffIds;
                        if(buffIds == null) buffIds = new List<string>();
                        // FieldNumber holds the current field (4) so TryReadFieldHeader can pick
                        // up adjacent repeats of it; strings only come unpacked, so no packed
                        // branch is needed.
                        int fieldNumber = __pbn__source.FieldNumber;
                        do
                        {
                            buffIds.Add(__pbn__source.ReadString());
                        } while(__pbn__source.TryReadFieldHeader(fieldNumber));
                        // The property is assigned only when a new list was created; otherwise the
                        // existing list object has already grown in place.
                        if(existingBuffIds != buffIds)
                        {
                            if(buffIds != null)
                                __pbn__this.ActiveBuffIds = buffIds;
                        } } while(false);
                        continue;
                    }
                    default:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.LastRollDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Unknown fields are skipped, and the instance is created first so the
                        // result is never null.
                        __pbn__source.SkipField();
                        continue;
                    }
                }
            }
            // With no fields in the input a new, default LastRollDto is returned.
            if(__pbn__this == null)
            {
                __pbn__this = new global::TorneVik.Dice.Common.LastRollDto();
                ProtoReader.NoteObject(__pbn__this, __pbn__source);
            }
            return __pbn__this;
        }

        /// <summary>
        /// Writes a MessageDto as fields 1 to 6: MessageId as a 64-bit varint, FromPlayerId,
        /// IsSystem, Text only when non-null, CreatedDate and ToPlayerId. Every field except Text
        /// is always written, including zero or false values.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MessageDto __pbn__type, global::ProtoBuf.ProtoWriter __pbn__dest)
        {
            // Exact-type check: a derived instance is rejected through ThrowUnexpectedSubtype.
            if(__pbn__type.GetType() != typeof(global::TorneVik.Dice.Common.MessageDto))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MessageDto), __pbn__type.GetType());
            long messageId = __pbn__type.MessageId;
            ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteInt64(messageId, __pbn__dest);
            int fromPlayerId = __pbn__type.FromPlayerId;
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteInt32(fromPlayerId, __pbn__dest);
            bool isSystem = __pbn__type.IsSystem;
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteBoolean(isSystem, __pbn__dest);
            // A null Text is simply left out, and the reader then leaves the property untouched.
            string text = __pbn__type.Text;
            if(text != null)
            {
                ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, __pbn__dest);
                ProtoWriter.WriteString(text, __pbn__dest);
            }
            // BclHelpers writes a DateTime as a nested length-delimited message, hence the String
            // wire type on the header; the value must be read back with BclHelpers.ReadDateTime,
            // as case 5 below does.
            DateTime createdDate = __pbn__type.CreatedDate;
            ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, __pbn__dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(createdDate, __pbn__dest);
            // ToPlayerId is written last only because it has the highest field number, keeping
            // fields in ascending order.
            int toPlayerId = __pbn__type.ToPlayerId;
            ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteInt32(toPlayerId, __pbn__dest);
        }

        /// <summary>
        /// Merges a MessageDto into __pbn__this, or into a new instance when null. Each known field
        /// overwrites its property, so for a repeated field the last occurrence wins.
        /// </summary>
        private static global::TorneVik.Dice.Common.MessageDto Read(
            global::TorneVik.Dice.Common.MessageDto __pbn__this,
            global::ProtoBuf.ProtoReader __pbn__source)
        {
            int num;
            while((num = __pbn__source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
                    case 1:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // MessageId is read as a 64-bit varint, matching WriteInt64 in the writer.
                        long messageId = __pbn__source.ReadInt64();
                        __pbn__this.MessageId = messageId;
                        continue;
                    }
                    case 2:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        int fromPlayerId = __pbn__source.ReadInt32();
                        __pbn__this.FromPlayerId = fromPlayerId;
                        continue;
                    }
                    case 3:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        bool isSystem = __pbn__source.ReadBoolean();
                        __pbn__this.IsSystem = isSystem;
                        continue;
                    }
                    case 4:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Text is assigned only when ReadString returns non-null, so a previous
                        // value is otherwise kept.
                        string text = __pbn__source.ReadString();
                        if(text != null)
                            __pbn__this.Text = text;
                        continue;
                    }
                    case 5:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // ReadDateTime consumes the nested message written by WriteDateTime and
                        // turns it back into a DateTime.
                        DateTime createdDate = global::ProtoBuf.BclHelpers.ReadDateTime(__pbn__source);
                        __pbn__this.CreatedDate = createdDate;
                        continue;
                    }
                    case 6:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        int toPlayerId = __pbn__source.ReadInt32();
                        __pbn__this.ToPlayerId = toPlayerId;
                        continue;
                    }
                    default:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Unknown fields are skipped, and the instance is still created so the
                        // method returns non-null.
                        __pbn__source.SkipField();
                        continue;
                    }
                }
            }
            // An empty input gives a new default MessageDto rather than null.
            if(__pbn__this == null)
            {
                __pbn__this = new global::TorneVik.Dice.Common.MessageDto();
                ProtoReader.NoteObject(__pbn__this, __pbn__source);
            }
            return __pbn__this;
        }

        /// <summary>
        /// Writes the response envelope around a MessageDto payload with the same layout the
        /// readers expect: Error at 1 and Data at 101 as nested messages when non-null, IsSuccess
        /// at 2 always, Trace at 3 when non-null.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto> __pbn__type, global::ProtoBuf.ProtoWriter __pbn__dest)
        {
            // Only the exact closed generic type is accepted; a subtype throws before anything is
            // written.
            if(__pbn__type.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>), __pbn__type.GetType());
            global::TorneVik.Common.Error error = __pbn__type.Error;
            if(error != null)
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, __pbn__dest);
                // StartSubItem begins the length-delimited body for the Error and EndSubItem fills
                // in its length; the two calls must pair up with the same token.
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(error, __pbn__dest);
                Serializers.Write(error, __pbn__dest);
                ProtoWriter.EndSubItem(token, __pbn__dest);
            }
            // IsSuccess is written even when false, so the reader always sees field 2 for output
            // from this writer.
            bool isSuccess = __pbn__type.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteBoolean(isSuccess, __pbn__dest);
            string trace = __pbn__type.Trace;
            if(trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, __pbn__dest);
                ProtoWriter.WriteString(trace, __pbn__dest);
            }
            // A null Data writes no field 101, and a reader merging into an existing envelope then
            // keeps that envelope's Data as it was.
            global::TorneVik.Dice.Common.MessageDto data = __pbn__type.Data;
            if(data != null)
            {
                ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, __pbn__dest);
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(data, __pbn__dest);
                Serializers.Write(data, __pbn__dest);
                ProtoWriter.EndSubItem(token, __pbn__dest);
            }
        }

        /// <summary>
        /// Merges an envelope carrying a MessageDto payload: Error and Data are merged into their
        /// current objects through their own Read overloads, and IsSuccess and Trace overwrite.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto> Read(
            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto> __pbn__this,
            global::ProtoBuf.ProtoReader __pbn__source)
        {
            int num;
            while((num = __pbn__source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
                    case 1:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        global::TorneVik.Common.Error currentError = __pbn__this.Error;
                        SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                        // The current Error is passed in so repeated field 1 occurrences merge
                        // rather than replace.
                        global::TorneVik.Common.Error error = Serializers.Read(currentError, __pbn__source);
                        ProtoReader.EndSubItem(token, __pbn__source);
                        if(error != null)
                            __pbn__this.Error = error;
                        continue;
                    }
                    case 2:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        bool isSuccess = __pbn__source.ReadBoolean();
                        __pbn__this.IsSuccess = isSuccess;
                        continue;
                    }
                    case 3:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Trace keeps its old value when ReadString gives null.
                        string trace = __pbn__source.ReadString();
                        if(trace != null)
                            __pbn__this.Trace = trace;
                        continue;
                    }
                    case 101:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        global::TorneVik.Dice.Common.MessageDto currentData = __pbn__this.Data;
                        SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                        // The payload merges into the existing Data through the MessageDto reader,
                        // inside its own sub-item bounds.
                        global::TorneVik.Dice.Common.MessageDto data = Serializers.Read(currentData, __pbn__source);
                        ProtoReader.EndSubItem(token, __pbn__source);
                        if(data != null)
                            __pbn__this.Data = data;
                        continue;
                    }
                    default:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Skipped fields do not stop reading; the loop goes on with the next
                        // header.
                        __pbn__source.SkipField();
                        continue;
                    }
                }
            }
            // With no fields present a new empty envelope is returned.
            if(__pbn__this == null)
            {
                __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDto>();
                ProtoReader.NoteObject(__pbn__this, __pbn__source);
            }
            return __pbn__this;
        }

        /// <summary>
        /// Writes each message in the list as a separate field 1 nested message, in list order; a
        /// null or empty list writes no fields.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MessageDtosResponse __pbn__type, global::ProtoBuf.ProtoWriter __pbn__dest)
        {
            if(__pbn__type.GetType() != typeof(global::TorneVik.Dice.Common.MessageDtosResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MessageDtosResponse), __pbn__type.GetType());
            List<global::TorneVik.Dice.Common.MessageDto> messages = __pbn__type.Messages;
            if(messages != null)
            {
                foreach(global::TorneVik.Dice.Common.MessageDto message in messages)
                {
                    ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, __pbn__dest);
                    // Each element gets its own StartSubItem/EndSubItem pair, so every message
                    // carries its own length prefix.
                    SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(message, __pbn__dest);
                    Serializers.Write(message, __pbn__dest);
                    ProtoWriter.EndSubItem(token, __pbn__dest);
                }
            }
        }

        /// <summary>
        /// Reads a MessageDtosResponse, appending every field 1 message to the Messages list;
        /// unknown fields are skipped.
        /// </summary>
        private static global::TorneVik.Dice.Common.MessageDtosResponse Read(
            global::TorneVik.Dice.Common.MessageDtosResponse __pbn__this,
            global::ProtoBuf.ProtoReader __pbn__source)
        {
            int num;
            while((num = __pbn__source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
                    case 1:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDtosResponse();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Runs once, only to scope the locals. The existing list is reused and
                        // appended to, and a new list is created only when Messages is null.
                        do {List<global::TorneVik.Dice.Common.MessageDto> messages = __pbn__this.Messages;
                        List<global::TorneVik.Dice.Common.MessageDto> existingMessages = messages;
                        if(messages == null) messages = new List<global::TorneVik.Dice.Common.MessageDto>();
                        // The field number is kept so adjacent field 1 entries are read in one
                        // pass; a later, non-adjacent run re-enters case 1 and appends to the same
                        // list.
                        int fieldNumber = __pbn__source.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                            // Null is passed, and cast so the MessageDto overload is chosen, so
                            // each entry becomes its own new object instead of merging into an
                            // earlier one: two field 1 entries give two list items.
                            global::TorneVik.Dice.Common.MessageDto message = Serializers.Read((global::TorneVik.Dice.Common.MessageDto)null, __pbn__source);
                            ProtoReader.EndSubItem(token, __pbn__source);
                            messages.Add(message);
                        } while(__pbn__source.TryReadFieldHeader(fieldNumber));
                        // Messages is assigned only when a new list was created; otherwise the
                        // items were added to the caller's list in place.
                        if(existingMessages != messages)
                        {
                            if(messages != null)
                                __pbn__this.Messages = messages;
                        } } while(false);
                        continue;
                    }
                    default:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Dice.Common.MessageDtosResponse();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        __pbn__source.SkipField();
                        continue;
                    }
                }
            }
            // If the input had no fields, a new default instance is returned.
            if(__pbn__this == null)
            {
                __pbn__this = new global::TorneVik.Dice.Common.MessageDtosResponse();
                ProtoReader.NoteObject(__pbn__this, __pbn__source);
            }
            return __pbn__this;
        }

        /// <summary>
        /// Writes the envelope around a MessageDtosResponse payload with the same field layout as
        /// the other envelope writers; only the nested payload type at field 101 differs.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse> __pbn__type, global::ProtoBuf.ProtoWriter __pbn__dest)
        {
            if(__pbn__type.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>), __pbn__type.GetType());
            // Error is omitted when null; when present it is written as a length-delimited nested
            // message through its own Write overload.
            global::TorneVik.Common.Error error = __pbn__type.Error;
            if(error != null)
            {
                ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, __pbn__dest);
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(error, __pbn__dest);
                Serializers.Write(error, __pbn__dest);
                ProtoWriter.EndSubItem(token, __pbn__dest);
            }
            // IsSuccess is always written, even when false.
            bool isSuccess = __pbn__type.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, __pbn__dest);
            ProtoWriter.WriteBoolean(isSuccess, __pbn__dest);
            string trace = __pbn__type.Trace;
            if(trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, __pbn__dest);
                ProtoWriter.WriteString(trace, __pbn__dest);
            }
            // The payload is written through the MessageDtosResponse writer, which in turn writes
            // each message as a nested item, so messages sit two sub-items deep.
            global::TorneVik.Dice.Common.MessageDtosResponse data = __pbn__type.Data;
            if(data != null)
            {
                ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, __pbn__dest);
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(data, __pbn__dest);
                Serializers.Write(data, __pbn__dest);
                ProtoWriter.EndSubItem(token, __pbn__dest);
            }
        }

        /// <summary>
        /// Merges an envelope carrying a MessageDtosResponse payload; merging Data at field 101
        /// appends the incoming messages to any list the existing payload already has.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse> Read(
            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse> __pbn__this,
            global::ProtoBuf.ProtoReader __pbn__source)
        {
            int num;
            while((num = __pbn__source.ReadFieldHeader()) > 0)
            {
                switch(num)
                {
                    case 1:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        global::TorneVik.Common.Error currentError = __pbn__this.Error;
                        SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                        // Error is read inside its sub-item bounds and merged into the current
                        // Error.
                        global::TorneVik.Common.Error error = Serializers.Read(currentError, __pbn__source);
                        ProtoReader.EndSubItem(token, __pbn__source);
                        if(error != null)
                            __pbn__this.Error = error;
                        continue;
                    }
                    case 2:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // The last IsSuccess value in the stream wins.
                        bool isSuccess = __pbn__source.ReadBoolean();
                        __pbn__this.IsSuccess = isSuccess;
                        continue;
                    }
                    case 3:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        string trace = __pbn__source.ReadString();
                        if(trace != null)
                            __pbn__this.Trace = trace;
                        continue;
                    }
                    case 101:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        global::TorneVik.Dice.Common.MessageDtosResponse currentData = __pbn__this.Data;
                        SubItemToken token = ProtoReader.StartSubItem(__pbn__source);
                        // The existing payload is handed in, so its Messages list grows with the
                        // new entries instead of being replaced.
                        global::TorneVik.Dice.Common.MessageDtosResponse data = Serializers.Read(currentData, __pbn__source);
                        ProtoReader.EndSubItem(token, __pbn__source);
                        if(data != null)
                            __pbn__this.Data = data;
                        continue;
                    }
                    default:
                    {
                        if(__pbn__this == null)
                        {
                            __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>();
                            ProtoReader.NoteObject(__pbn__this, __pbn__source);
                        }
                        // Unknown fields are consumed and ignored.
                        __pbn__source.SkipField();
                        continue;
                    }
                }
            }
            // No fields at all still yields a new, registered, empty envelope.
            if(__pbn__this == null)
            {
                __pbn__this = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.MessageDtosResponse>();
                ProtoReader.NoteObject(__pbn__this, __pbn__source);
            }
            return __pbn__this;
        }

    }
}
