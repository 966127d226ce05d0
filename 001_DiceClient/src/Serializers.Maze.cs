/*
 * Converts a dice turn model and the maze feature's messages to and from the protocol buffers wire
 * format, using protobuf-net's ProtoReader and ProtoWriter inside a TypeModel subclass. Each type
 * has a Write that emits its fields by field number and a Read that loops over incoming field
 * headers. Read merges what it finds into the instance passed in, creating a new one only when
 * given null, and always returns a non-null result. Nested messages, such as the response's error
 * and payload, the reward line items and the event list, are wrapped in StartSubItem/EndSubItem
 * around a call to the matching Read or Write overload, which is chosen by static type. Field
 * numbers must match on both sides. Number 101 carries the payload and the maze id next to
 * base-class fields 1 to 3.
 */
namespace Dice.Client {
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Merges one TurnModel message from reader into value. Fields 1 and 2 overwrite Category
        /// and Points, while field 3 appends to Dice. The loop ends when ReadFieldHeader returns 0,
        /// which happens at the end of the stream or at the boundary of the enclosing sub-item.
        /// </summary>
        private static global::TorneVik.Dice.Common.TurnModel Read(global::TorneVik.Dice.Common.TurnModel value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                
                // Every branch creates the instance lazily before it stores anything. A caller
                // that passes null therefore gets an object that was registered with the reader
                // before any field was set on it.
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.TurnModel)(value)) == null) {
                        global::TorneVik.Dice.Common.TurnModel created;
                        // NoteObject hands the new instance to the reader's object tracking before
                        // it is filled in, so the reader knows about the object while it is still
                        // being built.
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.TurnModel())), reader);
                        value = created;
                    }
                    // The wire integer is cast straight to RollCategory with no range check. An
                    // unlisted number is stored as an undeclared enum value, whereas the
                    // MazeCellStatus reader further down throws for unknown numbers.
                    global::TorneVik.Dice.Common.RollCategory category = ((global::TorneVik.Dice.Common.RollCategory)(reader.ReadInt32()));
                    value.Category = category;
                    continue;
                }
                if (field == 2) {
                    if (((global::TorneVik.Dice.Common.TurnModel)(value)) == null) {
                        global::TorneVik.Dice.Common.TurnModel created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.TurnModel())), reader);
                        value = created;
                    }
                    // A repeated field 2 overwrites Points each time, so the last occurrence in
                    // the message wins.
                    int points = reader.ReadInt32();
                    value.Points = points;
                    continue;
                }
                if (field == 3) {
                    if (((global::TorneVik.Dice.Common.TurnModel)(value)) == null) {
                        global::TorneVik.Dice.Common.TurnModel created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.TurnModel())), reader);
                        value = created;
                    }
                    // Dice is an array, so it cannot grow in place. The existing contents and the
                    // newly read items are copied into a fresh array of their combined length.
                    int[] existing = value.Dice, merged;
                    System.Collections.Generic.List<int> items = new System.Collections.Generic.List<int>();
                    int fieldNumber;
                    // Repeated ints arrive in one of two layouts: unpacked, where each element has
                    // its own field-3 header, or packed, as a single length-delimited block of
                    // varints. The wire type of the header just read tells which layout is in use.
                    if (reader.WireType != global::ProtoBuf.WireType.String) {
                        fieldNumber = reader.FieldNumber;
                        // The first element's header has already been consumed. TryReadFieldHeader
                        // consumes the next header only when it is field 3 again, so a run of
                        // consecutive field-3 entries is read in one pass and any other header is
                        // left for the outer loop.
                        do {
                            items.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(fieldNumber));
                    } else {
                        // The packed block is a length-prefixed sub-item. StartSubItem limits the
                        // reader to that length, and EndSubItem, given the same token, restores
                        // the outer limit.
                        global::ProtoBuf.SubItemToken packedToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        
                        // HasSubValue stays true until the packed block's bytes are used up. For
                        // example, a block holding the varints 3, 5 and 6 yields three items.
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
                            items.Add(reader.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(packedToken, reader);
                    }
                    // Example: an existing Dice of [2, 4] plus items [1, 6, 6] gives a merged
                    // array of length 5, namely [2, 4, 1, 6, 6]. With a null Dice, existingLength
                    // is 0 and merged holds only the new items.
                    int existingLength = (existing == null) ? 0 : existing.Length;
                    merged = new int[existingLength + items.Count];
                    if (existingLength > 0) {
                        existing.CopyTo(merged, 0);
                    }
                    // The new items go after the existing ones, so wire order is kept and the
                    // existing values come first.
                    items.CopyTo(merged, existingLength);
                    if (merged != null) {
                        value.Dice = merged;
                    }
                    continue;
                }
                // An unknown field number still forces the instance into existence before
                // SkipField discards that field's bytes. The field is dropped and the rest of the
                // message is still read.
                if (((global::TorneVik.Dice.Common.TurnModel)(value)) == null) {
                    global::TorneVik.Dice.Common.TurnModel created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.TurnModel())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            // A message with no fields at all, such as a zero-length sub-item, never enters the
            // loop body. This block creates the instance in that case, so the method never returns
            // null.
            if (((global::TorneVik.Dice.Common.TurnModel)(value)) == null) {
                global::TorneVik.Dice.Common.TurnModel created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.TurnModel())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.TurnModel)(value));
        }
        
        /// <summary>
        /// Writes both coordinates as varint fields 1 and 2 on every call, so a coordinate of zero
        /// is still emitted. value must not be null, because GetType is called on it.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.ExploreMazeRequest value, global::ProtoBuf.ProtoWriter writer) {
            // The exact-type check sends any subclass to ThrowUnexpectedSubtype, because this
            // method writes only this type's own fields.
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Dice.Common.Maze.ExploreMazeRequest)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Maze.ExploreMazeRequest), ((object)(value)).GetType());
            }
            int cellPosX = value.CellPosX;
            // WriteInt32 with the Variant wire type encodes a negative number as a ten-byte
            // varint. For example, a CellPosX of -1 takes ten bytes, while 3 takes one.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(cellPosX, writer);
            int cellPosY = value.CellPosY;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(cellPosY, writer);
        }
        /// <summary>
        /// Fields 1 and 2 overwrite CellPosX and CellPosY, and if a field repeats, the last
        /// occurrence wins. A field missing from the message leaves whatever value the passed-in or
        /// newly constructed instance already holds.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.ExploreMazeRequest Read(global::TorneVik.Dice.Common.Maze.ExploreMazeRequest value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.Maze.ExploreMazeRequest)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.ExploreMazeRequest created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.ExploreMazeRequest())), reader);
                        value = created;
                    }
                    int number = reader.ReadInt32();
                    value.CellPosX = number;
                    continue;
                }
                if (field == 2) {
                    if (((global::TorneVik.Dice.Common.Maze.ExploreMazeRequest)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.ExploreMazeRequest created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.ExploreMazeRequest())), reader);
                        value = created;
                    }
                    int number = reader.ReadInt32();
                    value.CellPosY = number;
                    continue;
                }
                // Unknown numbers are skipped rather than rejected. The instance is still created
                // first, so a message carrying only unknown fields still returns an object.
                if (((global::TorneVik.Dice.Common.Maze.ExploreMazeRequest)(value)) == null) {
                    global::TorneVik.Dice.Common.Maze.ExploreMazeRequest created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.ExploreMazeRequest())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            // For an empty message the result is a freshly constructed request, so both
            // coordinates have the values the constructor gives them.
            if (((global::TorneVik.Dice.Common.Maze.ExploreMazeRequest)(value)) == null) {
                global::TorneVik.Dice.Common.Maze.ExploreMazeRequest created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.ExploreMazeRequest())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.Maze.ExploreMazeRequest)(value));
        }
        
        /// <summary>
        /// Emits the earned currency count as varint field 1, even when the count is zero.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse value, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse), ((object)(value)).GetType());
            }
            int currencyEarned = value.CurrencyEarnedSinceLastAcknowledged;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(currencyEarned, writer);
        }
        /// <summary>
        /// Mirrors the writer. Field 1 sets CurrencyEarnedSinceLastAcknowledged, every other field
        /// is skipped, and an instance is returned even when the message is empty.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse Read(global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse())), reader);
                        value = created;
                    }
                    // Each field-1 entry overwrites the count, so for repeated entries only the
                    // last one survives.
                    int currencyEarned = reader.ReadInt32();
                    value.CurrencyEarnedSinceLastAcknowledged = currencyEarned;
                    continue;
                }
                if (((global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)(value)) == null) {
                    global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            if (((global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)(value)) == null) {
                global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)(value));
        }
        
        /// <summary>
        /// Serializes the response envelope. It writes the inherited Error (field 1), IsSuccess
        /// (field 2) and Trace (field 3) from the non-generic Response base, then the payload as
        /// field 101, which keeps the payload's number clear of the base's 1 to 3.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> value, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>), ((object)(value)).GetType());
            }
            // The cast to the non-generic Response reaches the members the generic type inherits.
            // A null Error writes nothing, so a reader sees that field as absent.
            global::TorneVik.Common.Error error = ((global::TorneVik.Common.Response)(value)).Error;
        if (error != null) {
            
            // The length-delimited header is followed by a sub-item. StartSubItem and EndSubItem
            // bracket the nested Write so that the nested bytes get a length prefix, and the token
            // pairs the two calls and must be passed back unchanged.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken errorToken = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(error)), writer);
            Write(((global::TorneVik.Common.Error)(error)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(errorToken, writer);
        }
            bool isSuccess = ((global::TorneVik.Common.Response)(value)).IsSuccess;
            // IsSuccess is a bool and has no null case, so it is always written, including when it
            // is false.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
            string trace = ((global::TorneVik.Common.Response)(value)).Trace;
        if (trace != null) {
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            // Trace is written only when it is non-null. An empty string is still written, as a
            // zero-length field.
            global::ProtoBuf.ProtoWriter.WriteString(trace, writer);
        }
            global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse data = value.Data;
        if (data != null) {
            
            // The payload is written last, using the payload type's own Write inside a
            // length-prefixed sub-item under field 101.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken dataToken = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(data)), writer);
            Write(((global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)(data)), writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(dataToken, writer);
        }
        }
        /// <summary>
        /// Merges an envelope. Error and Data are passed to their nested Read as existing objects,
        /// so a repeated entry merges into them. IsSuccess is overwritten, and Trace is overwritten
        /// only by a non-null string.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                global::ProtoBuf.SubItemToken token;
                
                if (field == 1) {
                    if (((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value)) == null) {
                        global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>())), reader);
                        value = created;
                    }
                    // The current Error, which may be null, is handed to the nested Read. The
                    // result replaces it only when it is non-null.
                    global::TorneVik.Common.Error error = ((global::TorneVik.Common.Response)(value)).Error;
                    // StartSubItem limits the reader to the length-prefixed nested bytes, so the
                    // nested Read's loop ends at the sub-item boundary rather than at the end of
                    // the whole stream. EndSubItem must follow with the same token to restore the
                    // outer limit.
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    error = Read(((global::TorneVik.Common.Error)(error)), reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (error != null) {
                        
                        ((global::TorneVik.Common.Response)(value)).Error = error;
                    }
                    continue;
                }
                if (field == 2) {
                    if (((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value)) == null) {
                        global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>())), reader);
                        value = created;
                    }
                    // ReadBoolean overwrites IsSuccess. If field 2 is absent, the instance keeps
                    // its current value.
                    bool isSuccess = reader.ReadBoolean();
                    ((global::TorneVik.Common.Response)(value)).IsSuccess = isSuccess;
                    continue;
                }
                if (field == 3) {
                    if (((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value)) == null) {
                        global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>())), reader);
                        value = created;
                    }
                    // When ReadString returns null, the existing Trace is left untouched rather
                    // than cleared.
                    string trace = reader.ReadString();
                    if (trace != null) {
                        
                        ((global::TorneVik.Common.Response)(value)).Trace = trace;
                    }
                    continue;
                }
                // Field 101 carries the payload. Because the current Data is passed in, a second
                // occurrence merges into the Data read by the first instead of replacing it.
                if (field == 101) {
                    if (((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value)) == null) {
                        global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>())), reader);
                        value = created;
                    }
                    global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse data = value.Data;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    data = Read(((global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse)(data)), reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (data != null) {
                        
                        value.Data = data;
                    }
                    continue;
                }
                // A field number that is none of 1, 2, 3 or 101 is skipped after the envelope is
                // created.
                if (((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value)) == null) {
                    global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            // An empty envelope message still yields a new Response instance with no Error, Trace
            // or Data read from the wire.
            if (((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value)) == null) {
                global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse> created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>())), reader);
                value = created;
            }
            return ((global::TorneVik.Common.Response<global::TorneVik.Dice.Common.Maze.MazeAcknowledgeResponse>)(value));
        }
        
        /// <summary>
        /// Writes the status under its own field-1 header, using explicit wire numbers: Hidden 0,
        /// Explorable 1, Explored 2. This switch fixes the wire values independently of the enum's
        /// underlying numbers.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.MazeCellStatus value, global::ProtoBuf.ProtoWriter writer) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (value) {
        case global::TorneVik.Dice.Common.Maze.MazeCellStatus.Hidden:
            global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), writer);
            break;
        case global::TorneVik.Dice.Common.Maze.MazeCellStatus.Explorable:
            global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), writer);
            break;
        case global::TorneVik.Dice.Common.Maze.MazeCellStatus.Explored:
            global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), writer);
            break;
        // Any value outside the three named members, such as an integer cast to the enum, goes to
        // ThrowEnumException instead of being written.
        default:
            global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
            break;
        }
        }
        /// <summary>
        /// Reads only the integer value, with no field header and no loop, and maps it back through
        /// the same table as the writer. For example, 2 gives Explored, while 7 goes to
        /// ThrowEnumException.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.MazeCellStatus Read(global::TorneVik.Dice.Common.Maze.MazeCellStatus value, global::ProtoBuf.ProtoReader reader) {
            global::TorneVik.Dice.Common.Maze.MazeCellStatus result;
            int key = reader.ReadInt32();
            switch (key) {
            case ((int)(0)):
                result = global::TorneVik.Dice.Common.Maze.MazeCellStatus.Hidden;
                break;
            case ((int)(1)):
                result = global::TorneVik.Dice.Common.Maze.MazeCellStatus.Explorable;
                break;
            case ((int)(2)):
                result = global::TorneVik.Dice.Common.Maze.MazeCellStatus.Explored;
                break;
            default:
                reader.ThrowEnumException(typeof(global::TorneVik.Dice.Common.Maze.MazeCellStatus), key);
                // Gives result a value on the default path, so that every branch of the switch
                // assigns it before the return.
                result = default(global::TorneVik.Dice.Common.Maze.MazeCellStatus);
                break;
            }
            return result;
        }
        
        /// <summary>
        /// Writes the base BaseEndGameRewardDto fields first, with Rewards as repeated field 1 and
        /// RewardInboxId as field 2, then this type's MazeId as field 101.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto value, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto), ((object)(value)).GetType());
            }
            System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> rewards =  ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)(value)).Rewards;
        // A null Rewards list and an empty one both produce no bytes, so a reader cannot tell the
        // two apart.
        if (rewards != null) {
            
            System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> list = rewards;
            // Each reward becomes its own field-1 entry wrapped in a length-prefixed sub-item,
            // which is the unpacked layout for repeated messages. For example, three rewards
            // produce three field-1 entries in list order.
            foreach (global::TorneVik.Common.GrantedLineItemAdjustmentDto reward in list) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken rewardToken = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(reward)), writer);
                Write(((global::TorneVik.Common.GrantedLineItemAdjustmentDto)(reward)), writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(rewardToken, writer);
            }
        }
            string rewardInboxId =  ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)(value)).RewardInboxId;
        if (rewardInboxId != null) {
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(rewardInboxId, writer);
        }
            string mazeId = value.MazeId;
        if (mazeId != null) {
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(mazeId, writer);
        }
        }
        /// <summary>
        /// Merges into value. Rewards that are read are appended to any existing Rewards list,
        /// while RewardInboxId and MazeId are overwritten only by non-null strings.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto Read(global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> list, original;
                int fieldNumber;
                global::ProtoBuf.SubItemToken token;
                
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto())), reader);
                        value = created;
                    }
                    // list starts as the existing Rewards, and original remembers that reference
                    // so the code can tell afterwards whether a new list had to be created.
                    list =  ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)(value)).Rewards;
                    original = list;
                    if (list == null) {
                        list = new System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto>();
                    }
                    fieldNumber = reader.FieldNumber;
                    // Each element is read with a null starting value, so it is always a new
                    // object. Consecutive field-1 entries are consumed in one go through
                    // TryReadFieldHeader.
                    do {
                        System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> target = list;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.GrantedLineItemAdjustmentDto item = Read(((global::TorneVik.Common.GrantedLineItemAdjustmentDto)(null)), reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    // If the existing list was reused, the elements are already in it and no
                    // setter is called. Only a newly created list is assigned back. For example,
                    // with Rewards null and two entries on the wire, a new two-item list is
                    // assigned.
                    original = object.ReferenceEquals(original, list) ? null : list;
                    if (original != null) {
                        
                        ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)(value)).Rewards = original;
                    }
                    continue;
                }
                string text;
                if (field == 2) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto())), reader);
                        value = created;
                    }
                    // A null string leaves RewardInboxId as it was, and a repeated field 2
                    // overwrites it with the last non-null value.
                    text = reader.ReadString();
                    if (text != null) {
                        
                        ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)(value)).RewardInboxId = text;
                    }
                    continue;
                }
                // MazeId sits at number 101, matching the writer, so it does not clash with the
                // base type's numbers 1 and 2.
                if (field == 101) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto())), reader);
                        value = created;
                    }
                    text = reader.ReadString();
                    if (text != null) {
                        
                        value.MazeId = text;
                    }
                    continue;
                }
                // Unknown fields are skipped without disturbing the reward list or the strings
                // already read.
                if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)(value)) == null) {
                    global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)(value)) == null) {
                global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.Maze.MazeCurrencyEndGameRewardDto)(value));
        }
        
        /// <summary>
        /// Writes Quantity as varint field 1. Zero and negative amounts are emitted as well.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent value, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent), ((object)(value)).GetType());
            }
            int quantity = value.Quantity;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteInt32(quantity, writer);
        }
        /// <summary>
        /// Field 1 overwrites Quantity, with the last occurrence winning if it repeats. Any other
        /// field is skipped, and an empty message still returns a new instance.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent Read(global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent())), reader);
                        value = created;
                    }
                    int quantity = reader.ReadInt32();
                    value.Quantity = quantity;
                    continue;
                }
                if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent)(value)) == null) {
                    global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            if (((global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent)(value)) == null) {
                global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.Maze.MazeCurrencyObtainedEvent)(value));
        }
        
        /// <summary>
        /// Writes Id, Name and Description as fields 1 to 3 only when they are non-null. It then
        /// writes EndDate and WarningDate as fields 4 and 5 and ShowMainMenuEntry as field 6 on
        /// every call.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto value, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto), ((object)(value)).GetType());
            }
            string id = value.Id;
        if (id != null) {
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(id, writer);
        }
            string name = value.Name;
        if (name != null) {
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
            string description = value.Description;
        if (description != null) {
            
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(description, writer);
        }
            // DateTime is a struct, so there is no null case and both dates are always written.
            // BclHelpers.WriteDateTime encodes each date as a nested message, which is why the
            // header uses the String (length-delimited) wire type.
            System.DateTime endDate = value.EndDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(endDate, writer);
            System.DateTime warningDate = value.WarningDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(warningDate, writer);
            bool showMainMenuEntry = value.ShowMainMenuEntry;
            // The flag is written even when it is false, so a reader always receives an explicit
            // value for field 6.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer); global::ProtoBuf.ProtoWriter.WriteBoolean(showMainMenuEntry, writer);
        }
        
        /// <summary>
        /// Text fields 1 to 3 overwrite only when the string read is non-null. The dates in fields
        /// 4 and 5 and the flag in field 6 overwrite unconditionally. Any field absent from the
        /// message keeps the instance's existing value.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto Read(global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                string text;
                
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                        value = created;
                    }
                    // The three text fields share this local. Each branch assigns it fresh from
                    // ReadString before testing it for null.
                    text = reader.ReadString();
                    if (text != null) {
                        
                        value.Id = text;
                    }
                    continue;
                }
                if (field == 2) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                        value = created;
                    }
                    text = reader.ReadString();
                    if (text != null) {
                        
                        value.Name = text;
                    }
                    continue;
                }
                if (field == 3) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                        value = created;
                    }
                    text = reader.ReadString();
                    if (text != null) {
                        
                        value.Description = text;
                    }
                    continue;
                }
                System.DateTime date;
                
                if (field == 4) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                        value = created;
                    }
                    // ReadDateTime handles the nested date message itself, so unlike the other
                    // nested reads here, no StartSubItem/EndSubItem pair surrounds it.
                    date = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                    value.EndDate = date;
                    continue;
                }
                
                if (field == 5) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                        value = created;
                    }
                    date = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                    value.WarningDate = date;
                    continue;
                }
                if (field == 6) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                        value = created;
                    }
                    // ReadBoolean replaces ShowMainMenuEntry outright. An absent field 6 leaves
                    // the value the instance already had.
                    bool showMainMenuEntry = reader.ReadBoolean();
                    value.ShowMainMenuEntry = showMainMenuEntry;
                    continue;
                }
                // Unknown field numbers fall through every branch above and are discarded here
                // once the instance exists.
                if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                    global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value)) == null) {
                global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(value));
        }
        
        /// <summary>
        /// Writes each event in MazeEvents as repeated field 1, one length-prefixed sub-item per
        /// event in list order. A null or empty list writes nothing.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse value, global::ProtoBuf.ProtoWriter writer) {
            if (((object)(((object)(value)).GetType())) != typeof(global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse), ((object)(value)).GetType());
            }
            System.Collections.Generic.List<global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto> mazeEvents = value.MazeEvents;
        if (mazeEvents != null) {
            
            System.Collections.Generic.List<global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto> list = mazeEvents;
            foreach (global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto mazeEvent in list) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken eventToken = global::ProtoBuf.ProtoWriter.StartSubItem(((object)(mazeEvent)), writer);
                Write(((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(mazeEvent)), writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(eventToken, writer);
            }
        }
        }
        /// <summary>
        /// Appends every field-1 event to MazeEvents, reusing the existing list if there is one,
        /// and assigns a list back only when it had to create one.
        /// </summary>
        private static global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse Read(global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                
                if (field == 1) {
                    if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse)(value)) == null) {
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse created;
                        global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse())), reader);
                        value = created;
                    }
                    System.Collections.Generic.List<global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto> list = value.MazeEvents, original;
                    original = list;
                    if (list == null) {
                        list = new System.Collections.Generic.List<global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto>();
                    }
                    // The field number is captured so that TryReadFieldHeader keeps consuming
                    // consecutive field-1 entries inside the loop below.
                    int fieldNumber = reader.FieldNumber;
                    do {
                        System.Collections.Generic.List<global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto> target = list;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null makes each event a new MazeEventDetailsDto, filled by that
                        // type's Read within the bounds of its sub-item.
                        global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto item = Read(((global::TorneVik.Dice.Common.Maze.MazeEventDetailsDto)(null)), reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));
                    // Example: when MazeEvents already holds one event and two more arrive on the
                    // wire, it ends with three events in the same list object, and the setter is
                    // not called.
                    original = object.ReferenceEquals(original, list) ? null : list;
                    if (original != null) {
                        
                        value.MazeEvents = original;
                    }
                    continue;
                }
                if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse)(value)) == null) {
                    global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse created;
                    global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse())), reader);
                    value = created;
                }
                reader.SkipField();
            }
            
            // A message with no fields returns a new response without touching MazeEvents.
            if (((global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse)(value)) == null) {
                global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse created;
                global::ProtoBuf.ProtoReader.NoteObject(((object)(created = new global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse())), reader);
                value = created;
            }
            return ((global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse)(value));
        }
    }
}
