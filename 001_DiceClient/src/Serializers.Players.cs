/*
 * Converts player records to and from protobuf bytes with protobuf-net's ProtoWriter and
 * ProtoReader. Each Write overload emits its properties in rising field-number order, leaves out
 * null references and empty nullables, and hands nested objects to other Write overloads of this
 * partial class inside length-delimited blocks. The Read for PlayerDto loops over field headers
 * until the reader reports the end of the message or block. It creates the target lazily, merges
 * each field into it, and appends repeated dice values to any array already present. Nested reads
 * and writes call overloads chosen by each property's static type, so every StartSubItem must be
 * matched by its EndSubItem around that call.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes one PlayerDto as fields 1 to 12 and 14 to 21; field number 13 is never emitted.
        /// Value-type properties are written even when zero, while reference properties are skipped
        /// when null.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.PlayerDto obj, global::ProtoBuf.ProtoWriter writer)
        {
            var typed = (global::TorneVik.Dice.Common.PlayerDto)obj;
            // Only the exact PlayerDto type is accepted. A derived instance would carry data these
            // fixed fields cannot describe, so it is rejected through ThrowUnexpectedSubtype
            // before any bytes are written.
            if (typed.GetType() != typeof(global::TorneVik.Dice.Common.PlayerDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PlayerDto), typed.GetType());
            {
                // UserId has no presence check, so 0 is written as well. The Read then always
                // assigns it, rather than keeping a previous value.
                var val = typed.UserId;
                // Variant means varint encoding. Small positive ids take one or two bytes. A
                // negative int32 such as -1 takes ten, because protobuf sign-extends int32 varints
                // to 64 bits.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                var val = typed.Name;
                // A null Name writes nothing, so a merging Read keeps the target's current Name.
                // An empty string is still written, as a zero-length field.
                if (val != null)
                {
                    // The String wire type is protobuf's length-delimited form: the header is
                    // followed by a byte count, then the UTF-8 text.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.DisplayName;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.Score;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                // The bool travels as a varint, 0 or 1.
                var val = typed.HasHiddenGame;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(val, writer);
            }
            {
                var val = typed.GameBonusRollCount;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                // State is a nested message. The header with the String wire type must come first.
                // StartSubItem opens the length-delimited block and returns the token that
                // EndSubItem needs to close it, and the Write in between is chosen by the static
                // type of State.
                var val = typed.State;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                // StateVersion is a nullable ulong and is written only when it has a value. After
                // the null check, GetValueOrDefault returns that value.
                var val = typed.StateVersion;
                if (val != null)
                {
                    var nonNullable = val.GetValueOrDefault();
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                    // A ulong varint is never sign-extended. A version of 300 takes two bytes.
                    global::ProtoBuf.ProtoWriter.WriteUInt64(nonNullable, writer);
                }
            }
            {
                var val = typed.PictureUrlSmall;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.PictureUrlMedium;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.PictureUrlLarge;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                // RolledDice is written unpacked, with one header per element. For example, [3, 5]
                // becomes header 12, 3, header 12, 5. An empty array writes nothing, so a reader
                // sees it the same as null.
                var val = typed.RolledDice;
                if (val != null)
                {
                    for (int i = 0; i < val.Length; i++)
                    {
                        var item = val[i];
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                        global::ProtoBuf.ProtoWriter.WriteInt32(item, writer);
                    }
                }
            }
            {
                // LastRoll takes field 14, and number 13 is skipped. A reader that meets field 13
                // in PlayerDto data treats it as unknown.
                var val = typed.LastRoll;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var val = typed.Level;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                // The header is written before the switch. If ThrowEnumException fires, the header
                // is already in the output.
                var val = typed.PlayerType;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                // Each named member maps to a fixed wire number: Human 0, Bot 1, Supernatural 2.
                // This does not depend on the enum's own numeric values. Any other value, such as
                // a cast integer outside these three, goes to ThrowEnumException.
                switch(val)
                {
                    case TorneVik.Common.PlayerType.Human:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, writer);
                        break;
                    case TorneVik.Common.PlayerType.Bot:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, writer);
                        break;
                    case TorneVik.Common.PlayerType.Supernatural:
                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, writer);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, val);
                        break;
                }
                
            }
            {
                // The remaining nested objects use the same header, StartSubItem, Write,
                // EndSubItem pattern as State, with field numbers 17 to 21.
                var val = typed.EquippedVanityItems;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var val = typed.RankedPlayRank;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var val = typed.DoOverStatus;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var val = typed.Presence;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                // UserPicture is the last field, 21. Its block closes before the method returns,
                // so the caller's own sub-item can be ended next.
                var val = typed.UserPicture;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Reads a PlayerDto from the reader's current message or block. If obj is not null, fields
        /// are merged into it. If obj is null, the instance is created when the first field or the
        /// end is seen, so the method never returns null.
        /// </summary>
        private static global::TorneVik.Dice.Common.PlayerDto Read(global::TorneVik.Dice.Common.PlayerDto obj, global::ProtoBuf.ProtoReader reader)
        {
            // Declared outside the loop and default-initialized, because the default branch of the
            // enum switch below does not assign it. C# definite assignment requires a value before
            // it is read.
            TorneVik.Common.PlayerType playerType = default;
            int field;
            // ReadFieldHeader returns 0 at the end of the input or at the end of the current
            // sub-item, which ends the loop. Fields may arrive in any order and more than once;
            // for scalars, the last occurrence wins.
            while ((field = reader.ReadFieldHeader()) > 0) switch (field)
                {
                    case 1:
                        // Every case repeats this lazy creation, because any field may be the
                        // first one seen. NoteObject registers the new instance with the reader
                        // right after it is created.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp3 = reader.ReadInt32();
                            obj.UserId = tmp3;
                        }
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp6 = reader.ReadString();
                            // A null result leaves the existing Name untouched instead of clearing
                            // it.
                            if(tmp6 != null) obj.Name = tmp6;
                        }
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp7 = reader.ReadString();
                            if (tmp7 != null) obj.DisplayName = tmp7;
                        }
                        break;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp8 = reader.ReadInt32();
                            obj.Score = tmp8;
                        }
                        break;
                    case 5:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp9 = reader.ReadBoolean();
                            obj.HasHiddenGame = tmp9;
                        }
                        break;
                    case 6:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp10 = reader.ReadInt32();
                            obj.GameBonusRollCount = tmp10;
                        }
                        break;
                    case 7:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            // The current State is passed into the nested Read, so incoming fields
                            // merge into the existing object. If State is null, the nested Read
                            // creates a new one.
                            var val = obj.State;
                            // StartSubItem limits the reader to this field's length. The nested
                            // Read's header loop then stops at the end of the block instead of
                            // reading the next PlayerDto field.
                            var tmp11 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp12 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp11, reader);
                            if (tmp12 != null) obj.State = tmp12;
                        }
                        break;
                    case 8:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            // The field being present is what gives StateVersion a value. If field
                            // 8 is absent, the property keeps whatever it held before.
                            var tmp13 = new System.Nullable<ulong>(reader.ReadUInt64());
                            obj.StateVersion = tmp13;
                        }
                        break;
                    case 9:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp14 = reader.ReadString();
                            if (tmp14 != null) obj.PictureUrlSmall = tmp14;
                        }
                        break;
                    case 10:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp15 = reader.ReadString();
                            if (tmp15 != null) obj.PictureUrlMedium = tmp15;
                        }
                        break;
                    case 11:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp16 = reader.ReadString();
                            if (tmp16 != null) obj.PictureUrlLarge = tmp16;
                        }
                        break;
                    // This case runs the lazy creation inside its block, before reading the
                    // existing RolledDice for the merge.
                    case 12:
                        {
                            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                            var val = obj.RolledDice;
                            int[] tmp18;
                            var tmp17 = new System.Collections.Generic.List<int>();
                            // Both repeated encodings are accepted. The String wire type means
                            // packed: one length-delimited block of varints, read until
                            // HasSubValue reports the block is used up. Any other wire type means
                            // unpacked entries, each with its own header 12.
                            if (reader.WireType == global::ProtoBuf.WireType.String)
                            {
                                var tmpfld = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                                while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) tmp17.Add(reader.ReadInt32());
                                global::ProtoBuf.ProtoReader.EndSubItem(tmpfld, reader);
                            }
                            else { var tmpfld = reader.FieldNumber; do tmp17.Add(reader.ReadInt32()); while (reader.TryReadFieldHeader(tmpfld));  }
                            // New values are appended to any existing array rather than replacing
                            // it. For example, an existing [1, 2] plus incoming [6] becomes [1, 2,
                            // 6]. Field 12 seen twice in one message also grows the array across
                            // both cases.
                            if(val != null) {
                            int oldLen; var arr = new int[(oldLen = val.Length) + tmp17.Count];
                            if(oldLen != 0) val.CopyTo(arr, 0);
                            tmp17.CopyTo(arr, oldLen);
                            // When there is no existing array, the collected list becomes the
                            // array directly. An empty packed block therefore yields a zero-length
                            // array, not null.
                            tmp18 = arr; } else tmp18 = tmp17.ToArray();
                            if (tmp18 != null) obj.RolledDice = tmp18;
                        }
                        break;
                    case 14:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var val = obj.LastRoll;
                            var tmp20 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp21 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp20, reader);
                            if (tmp21 != null) obj.LastRoll = tmp21;
                        }
                        break;
                    case 15:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var tmp22 = reader.ReadInt32();
                            obj.Level = tmp22;
                        }
                        break;
                    case 16:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            int tmp23 = reader.ReadInt32();
                            // The wire numbers 0, 1 and 2 mirror the mapping in Write. Any other
                            // number, such as 3, goes to ThrowEnumException, and the assignment
                            // below is reached only after a known value.
                            switch (tmp23)
                            {
                                case 0: playerType = TorneVik.Common.PlayerType.Human; break;
                                case 1: playerType = TorneVik.Common.PlayerType.Bot; break;
                                case 2: playerType = TorneVik.Common.PlayerType.Supernatural; break;
                                default:
                                    reader.ThrowEnumException(typeof(TorneVik.Common.PlayerType), tmp23);
                                    break;
                            }
                            var tmp24 = playerType;
                            obj.PlayerType = tmp24;
                        }
                        break;
                    case 17:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            // EquippedVanityItems and the nested fields after it merge into
                            // existing instances, in the same way as State.
                            var val = obj.EquippedVanityItems;
                            var tmp26 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp27 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp26, reader);
                            if (tmp27 != null) obj.EquippedVanityItems = tmp27;
                        }
                        break;
                    case 18:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var val = obj.RankedPlayRank;
                            var tmp28 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp29 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp28, reader);
                            if (tmp29 != null) obj.RankedPlayRank = tmp29;
                        }
                        break;
                    case 19:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var val = obj.DoOverStatus;
                            var tmp30 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp31 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp30, reader);
                            if (tmp31 != null) obj.DoOverStatus = tmp31;
                        }
                        break;
                    case 20:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var val = obj.Presence;
                            var tmp32 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp33 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp32, reader);
                            if (tmp33 != null) obj.Presence = tmp33;
                        }
                        break;
                    case 21:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        {
                            var val = obj.UserPicture;
                            var tmp34 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            var tmp35 = Read(val, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp34, reader);
                            if (tmp35 != null) obj.UserPicture = tmp35;
                        }
                        break;
                    default:
                        // Unknown numbers, including 13, still create the target. SkipField
                        // consumes the payload according to its wire type, so the next
                        // ReadFieldHeader starts at a real header.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
                        reader.SkipField();
                        break;
                }
            // Covers a message with no fields at all, such as a zero-length sub-item. The caller
            // then gets a new PlayerDto with default values, never null.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.PlayerDto(), reader);
            return obj;
        }
        /// <summary>
        /// Writes one PlayerInfoDto with its own numbering, 1 to 15. Properties that share names
        /// with PlayerDto use different numbers here; for example PictureUrlSmall is 5 here but 9
        /// in PlayerDto. Bytes written for one type therefore do not decode field-for-field as the
        /// other.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.PlayerInfoDto obj, global::ProtoBuf.ProtoWriter writer)
        {
            var typed = (global::TorneVik.Dice.Common.PlayerInfoDto)obj;
            // The same exact-type rule as for PlayerDto: a derived instance is rejected before
            // anything is written.
            if (typed.GetType() != typeof(global::TorneVik.Dice.Common.PlayerInfoDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PlayerInfoDto), typed.GetType());
            {
                // UserId, Score, Level and TurnCount are value types and are always written, zero
                // included.
                var val = typed.UserId;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                var val = typed.Name;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.DisplayName;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.Score;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                var val = typed.PictureUrlSmall;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.PictureUrlMedium;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.PictureUrlLarge;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                // Skin is a plain string in this message, field 8, and is omitted when null.
                var val = typed.Skin;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
            }
            {
                var val = typed.Level;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                // Nested objects start at field 10 here, against 17 in PlayerDto. Each is framed
                // by a StartSubItem and EndSubItem pair around the Write overload for its static
                // type.
                var val = typed.EquippedVanityItems;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                var val = typed.RankedPlayRank;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                // LastRoll is field 12 here and field 14 in PlayerDto.
                var val = typed.LastRoll;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                // TurnCount is field 13, written even when 0. It sits between the nested LastRoll
                // and Presence blocks, so the rising field order holds.
                var val = typed.TurnCount;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
            {
                var val = typed.Presence;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            {
                // UserPicture closes the message as field 15. It is skipped when null, like the
                // other nested objects.
                var val = typed.UserPicture;
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                    Write(val, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021
