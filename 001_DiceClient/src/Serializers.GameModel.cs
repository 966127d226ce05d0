/*
 * Converts game replies between objects and the protobuf wire format. The layers nest: a Response
 * envelope holds a GameResponse, which holds a GameModel, whose players, positions and last roll
 * are nested messages of their own. Each Write emits one object's fields as tagged entries and
 * passes each nested object to the Write overload for its static type, bracketed by StartSubItem
 * and EndSubItem. Each Read loops over field headers and hands nested fields to the matching Read
 * overload in the same way. A Read creates its target object lazily and registers it with the
 * reader. When it is given an existing object, it merges into that object instead of replacing it.
 */
namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes one GameModel message and returns instance with the stream's fields applied on
        /// top of whatever it already held. When instance is null, it is created at the first field
        /// seen, or after the loop if the message has no fields, so the result is never null unless
        /// an exception is thrown. A scalar field repeated in the stream is overwritten, so the
        /// last occurrence wins. A repeated nested field merges, because the current property value
        /// is what gets passed to the nested Read.
        /// </summary>
        private static global::TorneVik.Dice.Common.GameModel Read(global::TorneVik.Dice.Common.GameModel instance, global::ProtoBuf.ProtoReader source)
        {
            // Declared once for the whole message. Every accepted branch of the status switch
            // assigns it before it is stored, so a value from an earlier status field cannot leak
            // into a later one.
            global::TorneVik.Dice.Common.PvEGameStatus newVal_4 = default(global::TorneVik.Dice.Common.PvEGameStatus);
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message, or at the end of the enclosing
            // sub-item when this Read is nested, and that ends the loop. The header also records
            // the field's wire type, which the read call inside the case uses to decode the value.
            // Every case ends with continue, so each pass consumes exactly one field.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    // Each case begins with the same lazy creation. The new object is passed to
                    // NoteObject, which records it with the reader for protobuf-net's reference
                    // tracking, before the field value is read. Field 1 carries the game id.
                    case 1:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game;
                            global::ProtoBuf.ProtoReader.NoteObject(game = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game;
                        }
                        // Only a null result is skipped, which leaves an existing Id in a
                        // prefilled instance untouched. An empty string is not null, so it is
                        // still assigned.
                        string id = source.ReadString();
                        if (id != null)
                            instance.Id = id;
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_1;
                            global::ProtoBuf.ProtoReader.NoteObject(game_1 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_1;
                        }
                        // Read as a varint. If field 2 appears twice, the second value overwrites
                        // the first.
                        instance.CurrentPlayerId = source.ReadInt32();
                        continue;
                    case 3:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_2;
                            global::ProtoBuf.ProtoReader.NoteObject(game_2 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_2;
                        }
                        // Follows the same last-one-wins rule as CurrentPlayerId. A value that is
                        // missing from the stream leaves whatever the new or passed-in object
                        // already held.
                        instance.WinningPlayerId = source.ReadInt32();
                        continue;
                    case 4:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_3;
                            global::ProtoBuf.ProtoReader.NoteObject(game_3 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_3;
                        }
                        // Status travels as a raw int32 and is mapped by hand. Only 0 to
                        // 8 are accepted; any other value throws
                        // through ThrowEnumException and no status is stored. If values are added
                        // to PvEGameStatus, this table must be extended, or replies that use them
                        // will fail to deserialize.
                        int statusValue = source.ReadInt32();
                        // As examples, a raw 3 selects PlayerWon and a raw 8 selects TowerExpired.
                        // The break after ThrowEnumException is there to satisfy C# switch rules,
                        // since that call does not return normally.
                        switch (statusValue)
                        {
                            default:
                                source.ThrowEnumException(typeof(global::TorneVik.Dice.Common.PvEGameStatus), statusValue);
                                break;
                            case 0:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.Unknown;
                                break;
                            case 1:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.Available;
                                break;
                            case 2:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.InProgress;
                                break;
                            case 3:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.PlayerWon;
                                break;
                            case 4:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.PlayerLost;
                                break;
                            case 5:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.Win;
                                break;
                            case 6:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.Loss;
                                break;
                            case 7:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.Tie;
                                break;
                            case 8:
                                newVal_4 = global::TorneVik.Dice.Common.PvEGameStatus.TowerExpired;
                                break;
                        }
                        // This assignment is reached only when one of the listed cases matched,
                        // because the default branch throws before getting here.
                        instance.Status = newVal_4;
                        continue;
                    case 5:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_4;
                            global::ProtoBuf.ProtoReader.NoteObject(game_4 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_4;
                        }
                        // StatusOrdinal arrives as its own plain int in field 5. It is not
                        // compared with Status, so the two properties are stored independently and
                        // can disagree.
                        instance.StatusOrdinal = source.ReadInt32();
                        continue;
                    case 6:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_5;
                            global::ProtoBuf.ProtoReader.NoteObject(game_5 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_5;
                        }
                        // Player1 and Player2 are decoded by different overloads, chosen by the
                        // declared types of the properties: field 6 goes to the
                        // GameChallengerModel overload and field 7 to the GamePlayerModel one. The
                        // current Player1, which may be null, is passed down so that a second
                        // field 6 merges into the same object.
                        global::TorneVik.Dice.Common.GameChallengerModel game_6 = instance.Player1;
                        // StartSubItem reads the nested message's length prefix and limits the
                        // reader to that span. As a result, the nested loop's ReadFieldHeader
                        // returns 0 at the nested end instead of running into the parent's next
                        // field. EndSubItem must then be called with this same token to restore
                        // the outer limit. Leaving it out, or pairing tokens in the wrong order,
                        // leaves the reader positioned in the wrong message.
                        global::ProtoBuf.SubItemToken token_6 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_6 = Read(game_6, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_6, source);
                        // Only a non-null result replaces Player1, so an existing player object is
                        // kept if the nested Read hands back null.
                        if (newInstance_6 != null)
                            instance.Player1 = newInstance_6;
                        continue;
                    case 7:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_7;
                            global::ProtoBuf.ProtoReader.NoteObject(game_7 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_7;
                        }
                        // Field 7 is decoded by the GamePlayerModel Read later in this class. That
                        // overload's field numbers, UserId through EmojiImagePath, are the ones
                        // expected inside this sub-item.
                        global::TorneVik.Dice.Common.GamePlayerModel game_8 = instance.Player2;
                        global::ProtoBuf.SubItemToken token_8 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_8 = Read(game_8, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_8, source);
                        if (newInstance_8 != null)
                            instance.Player2 = newInstance_8;
                        continue;
                    case 8:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_9;
                            global::ProtoBuf.ProtoReader.NoteObject(game_9 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_9;
                        }
                        // BclHelpers.ReadDateTime decodes protobuf-net's own DateTime
                        // representation rather than a bare integer. The data in fields 8 to 10
                        // therefore has to have been written with the matching BclHelpers
                        // encoding.
                        instance.LastMoveDate = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        continue;
                    case 9:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_10;
                            global::ProtoBuf.ProtoReader.NoteObject(game_10 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_10;
                        }
                        instance.GameOverDate = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        continue;
                    case 10:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_11;
                            global::ProtoBuf.ProtoReader.NoteObject(game_11 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_11;
                        }
                        // Expiration is stored as decoded, with no comparison against LastMoveDate
                        // or GameOverDate.
                        instance.Expiration = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        continue;
                    case 11:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_12;
                            global::ProtoBuf.ProtoReader.NoteObject(game_12 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_12;
                        }
                        // RewindCost is a plain varint. A negative value still decodes, since
                        // ReadInt32 accepts the full int range.
                        instance.RewindCost = source.ReadInt32();
                        continue;
                    case 12:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_13;
                            global::ProtoBuf.ProtoReader.NoteObject(game_13 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_13;
                        }
                        // Same null-skip rule as the id in field 1.
                        string rewindCostKey = source.ReadString();
                        if (rewindCostKey != null)
                            instance.RewindCostKey = rewindCostKey;
                        continue;
                    case 13:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_14;
                            global::ProtoBuf.ProtoReader.NoteObject(game_14 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_14;
                        }
                        // The boolean arrives as a varint, and the last occurrence wins like the
                        // other scalars.
                        instance.ShowRewindPrompt = source.ReadBoolean();
                        continue;
                    case 14:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_15;
                            global::ProtoBuf.ProtoReader.NoteObject(game_15 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_15;
                        }
                        // Fields 14 to 16 share the TowerPositionModel overload. Each one passes
                        // its own current object as the merge target, so the three positions stay
                        // separate even though they share a type.
                        global::TorneVik.Dice.Common.TowerPositionModel game_16 = instance.CurrentPosition;
                        global::ProtoBuf.SubItemToken token_16 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_16 = Read(game_16, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_16, source);
                        if (newInstance_16 != null)
                            instance.CurrentPosition = newInstance_16;
                        continue;
                    case 15:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_17;
                            global::ProtoBuf.ProtoReader.NoteObject(game_17 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_17;
                        }
                        global::TorneVik.Dice.Common.TowerPositionModel game_18 = instance.WinPosition;
                        global::ProtoBuf.SubItemToken token_18 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_18 = Read(game_18, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_18, source);
                        if (newInstance_18 != null)
                            instance.WinPosition = newInstance_18;
                        continue;
                    case 16:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_19;
                            global::ProtoBuf.ProtoReader.NoteObject(game_19 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_19;
                        }
                        // From field 16 onward the tag needs two bytes. For field 16 with the
                        // length-delimited type, (16 << 3) | 2 = 130, encoded as the varint 0x82
                        // 0x01.
                        global::TorneVik.Dice.Common.TowerPositionModel game_20 = instance.LossPosition;
                        global::ProtoBuf.SubItemToken token_20 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_20 = Read(game_20, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_20, source);
                        if (newInstance_20 != null)
                            instance.LossPosition = newInstance_20;
                        continue;
                    case 17:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_21;
                            global::ProtoBuf.ProtoReader.NoteObject(game_21 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_21;
                        }
                        // LastRoll is field 17, whose tag (17 << 3) | 2 = 138 is written as 0x8A
                        // 0x01. It is decoded by the TurnModel overload, which also serves field 8
                        // of GamePlayerModel.
                        global::TorneVik.Dice.Common.TurnModel game_22 = instance.LastRoll;
                        global::ProtoBuf.SubItemToken token_22 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_22 = Read(game_22, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_22, source);
                        global::TorneVik.Dice.Common.TurnModel lastRoll = newInstance_22;
                        if (lastRoll != null)
                            instance.LastRoll = lastRoll;
                        continue;
                    // Field numbers not listed here are stepped over by SkipField, using the wire
                    // type from the header. This lets a message with extra fields still decode.
                    // The instance is created first, so a message made only of unknown fields
                    // still yields an object.
                    default:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameModel game_23;
                            global::ProtoBuf.ProtoReader.NoteObject(game_23 = new global::TorneVik.Dice.Common.GameModel(), source);
                            instance = game_23;
                        }
                        source.SkipField();
                        continue;
                }
            // An empty message never enters the switch, for example a zero-length sub-item where
            // ReadFieldHeader returns 0 at once. This block creates and registers the object in
            // that case, so the caller never receives null.
            if (instance == null)
            {
                global::TorneVik.Dice.Common.GameModel game_24;
                global::ProtoBuf.ProtoReader.NoteObject(game_24 = new global::TorneVik.Dice.Common.GameModel(), source);
                instance = game_24;
            }
            return instance;
        }
        /// <summary>
        /// Encodes a GamePlayerModel as fields 1 to 11, the same numbering the GamePlayerModel Read
        /// expects. Int fields are written every time, even when zero. Strings and nested objects
        /// are omitted when null, so on read such a property keeps whatever the receiving object
        /// already held.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GamePlayerModel instance, global::ProtoBuf.ProtoWriter dest)
        {
            // Requires the exact declared type. A subclass instance is rejected through
            // ThrowUnexpectedSubtype, because this method writes only the fields listed here and
            // would otherwise drop any extra data the subclass carries.
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GamePlayerModel))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GamePlayerModel), instance.GetType());
            int userId = instance.UserId;
            // The header for field 1 with the Variant type is (1 << 3) | 0 = 8, a single byte. A
            // UserId of 0 still costs two bytes, header plus a zero varint, because default values
            // are not suppressed. A negative value takes ten bytes as a varint.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(userId, dest);
            string name = instance.Name;
            if (name != null)
            {
                // WireType.String is protobuf's length-delimited type, used for UTF-8 text. For a
                // Name of "ab" the bytes are 0x12, then the length 0x02, then the two characters.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(name, dest);
            }
            string displayName = instance.DisplayName;
            if (displayName != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(displayName, dest);
            }
            // ProjectedScore and Score, in fields 4 and 6, are separate values. Both are written
            // on every call.
            int projectedScore = instance.ProjectedScore;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(projectedScore, dest);
            global::TorneVik.Dice.Common.EquippedVanityItemsModel equippedVanityItems = instance.EquippedVanityItems;
            if (equippedVanityItems != null)
            {
                // Nested objects also use the length-delimited type. StartSubItem returns a token,
                // and EndSubItem with that token completes the nested message's length prefix. The
                // two calls must bracket exactly the one nested Write between them.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var token_5 = global::ProtoBuf.ProtoWriter.StartSubItem(equippedVanityItems, dest);
                Write(equippedVanityItems, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_5, dest);
            }
            // Score goes in field 6 even though it comes after the nested field 5. The writer
            // follows the order of these statements, and the reader accepts fields in any order.
            int score = instance.Score;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(score, dest);
            // State goes through the ClientGameStateModel overload, framed like any other nested
            // object, and is omitted entirely when null.
            global::TorneVik.Dice.Common.ClientGameStateModel state = instance.State;
            if (state != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                var token_7 = global::ProtoBuf.ProtoWriter.StartSubItem(state, dest);
                Write(state, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_7, dest);
            }
            // Here LastRoll is field 8, while in GameModel it is field 17. Field numbers are
            // scoped to each message type, so the same TurnModel encoding sits under different
            // tags.
            global::TorneVik.Dice.Common.TurnModel lastRoll = instance.LastRoll;
            if (lastRoll != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                var token_8 = global::ProtoBuf.ProtoWriter.StartSubItem(lastRoll, dest);
                Write(lastRoll, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_8, dest);
            }
            // StateVersion is written unconditionally as a varint. A reader sees 0 on the wire
            // rather than a missing field.
            int stateVersion = instance.StateVersion;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(stateVersion, dest);
            // DoOverStatus in field 10 follows the same null-skip and sub-item framing as State.
            global::TorneVik.Dice.Common.DoOverStatusModel doOverStatus = instance.DoOverStatus;
            if (doOverStatus != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                var token_10 = global::ProtoBuf.ProtoWriter.StartSubItem(doOverStatus, dest);
                Write(doOverStatus, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_10, dest);
            }
            // EmojiImagePath is the last field, 11. Its header (11 << 3) | 2 = 90 still fits in
            // one byte.
            string emojiImagePath = instance.EmojiImagePath;
            if (emojiImagePath != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(emojiImagePath, dest);
            }
        }
        /// <summary>
        /// Mirrors the GamePlayerModel Write: each case number matches the field number written
        /// there, so renumbering on one side requires the same change on the other. It follows the
        /// same lazy-creation, null-string and merge rules as the GameModel reader.
        /// </summary>
        private static global::TorneVik.Dice.Common.GamePlayerModel Read(global::TorneVik.Dice.Common.GamePlayerModel instance, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer;
                        }
                        // A zero UserId is written explicitly by the Write above, so after a round
                        // trip this assignment runs even for 0.
                        instance.UserId = source.ReadInt32();
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_1;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_1 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_1;
                        }
                        // A null result leaves an existing Name in place. An empty string replaces
                        // it.
                        string name = source.ReadString();
                        if (name != null)
                            instance.Name = name;
                        continue;
                    case 3:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_2;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_2 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_2;
                        }
                        string displayName = source.ReadString();
                        if (displayName != null)
                            instance.DisplayName = displayName;
                        continue;
                    case 4:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_3;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_3 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_3;
                        }
                        instance.ProjectedScore = source.ReadInt32();
                        continue;
                    case 5:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_4;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_4 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_4;
                        }
                        // The current EquippedVanityItems, which may be null, is the merge target
                        // passed to its overload, and only a non-null result is stored back.
                        global::TorneVik.Dice.Common.EquippedVanityItemsModel gamePlayer_5 = instance.EquippedVanityItems;
                        global::ProtoBuf.SubItemToken token_5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_5 = Read(gamePlayer_5, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_5, source);
                        global::TorneVik.Dice.Common.EquippedVanityItemsModel equippedVanityItems = newInstance_5;
                        if (equippedVanityItems != null)
                            instance.EquippedVanityItems = equippedVanityItems;
                        continue;
                    case 6:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_6;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_6 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_6;
                        }
                        instance.Score = source.ReadInt32();
                        continue;
                    case 7:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_7;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_7 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_7;
                        }
                        // The State sub-item is read inside its own StartSubItem/EndSubItem pair.
                        // That pairing keeps the ClientGameStateModel reader from consuming fields
                        // that belong to the player.
                        global::TorneVik.Dice.Common.ClientGameStateModel gamePlayer_8 = instance.State;
                        global::ProtoBuf.SubItemToken token_8 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_8 = Read(gamePlayer_8, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_8, source);
                        global::TorneVik.Dice.Common.ClientGameStateModel state = newInstance_8;
                        if (state != null)
                            instance.State = state;
                        continue;
                    case 8:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_9;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_9 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_9;
                        }
                        // This uses the same TurnModel overload as GameModel field 17, so a change
                        // to how rolls decode affects both places.
                        global::TorneVik.Dice.Common.TurnModel gamePlayer_10 = instance.LastRoll;
                        global::ProtoBuf.SubItemToken token_10 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_10 = Read(gamePlayer_10, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_10, source);
                        global::TorneVik.Dice.Common.TurnModel lastRoll = newInstance_10;
                        if (lastRoll != null)
                            instance.LastRoll = lastRoll;
                        continue;
                    case 9:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_11;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_11 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_11;
                        }
                        // StateVersion is taken as is, with no check against any earlier value.
                        instance.StateVersion = source.ReadInt32();
                        continue;
                    case 10:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_12;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_12 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_12;
                        }
                        // DoOverStatus is merged like State, and a null result keeps the existing
                        // object.
                        global::TorneVik.Dice.Common.DoOverStatusModel gamePlayer_13 = instance.DoOverStatus;
                        global::ProtoBuf.SubItemToken token_13 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var newInstance_13 = Read(gamePlayer_13, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_13, source);
                        global::TorneVik.Dice.Common.DoOverStatusModel doOverStatus = newInstance_13;
                        if (doOverStatus != null)
                            instance.DoOverStatus = doOverStatus;
                        continue;
                    case 11:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_14;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_14 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_14;
                        }
                        string emojiImagePath = source.ReadString();
                        if (emojiImagePath != null)
                            instance.EmojiImagePath = emojiImagePath;
                        continue;
                    // Unknown player fields are skipped by wire type, so extra fields from a newer
                    // writer do not break decoding of the known ones.
                    default:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_15;
                            global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_15 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                            instance = gamePlayer_15;
                        }
                        source.SkipField();
                        continue;
                }
            // An empty player sub-item still produces a registered GamePlayerModel. That object
            // then replaces a null Player2 in the GameModel reader.
            if (instance == null)
            {
                global::TorneVik.Dice.Common.GamePlayerModel gamePlayer_16;
                global::ProtoBuf.ProtoReader.NoteObject(gamePlayer_16 = new global::TorneVik.Dice.Common.GamePlayerModel(), source);
                instance = gamePlayer_16;
            }
            return instance;
        }
        /// <summary>
        /// Encodes a GameResponse as the game in field 1, the tower status in field 2 and the
        /// global bonus roll count in field 3. Game and TowerStatus are left out when null. The
        /// count is always written.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GameResponse instance, global::ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GameResponse))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GameResponse), instance.GetType());
            global::TorneVik.Dice.Common.GameModel game = instance.Game;
            if (game != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var token_1 = global::ProtoBuf.ProtoWriter.StartSubItem(game, dest);
                // Uses the GameModel Write overload, whose field numbers have to agree with the
                // GameModel Read earlier in this class for replies to decode.
                Write(game, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_1, dest);
            }
            global::TorneVik.Dice.Common.TowerStatusModel towerStatus = instance.TowerStatus;
            if (towerStatus != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var token_2 = global::ProtoBuf.ProtoWriter.StartSubItem(towerStatus, dest);
                // TowerStatus is framed as a sub-item and encoded by the TowerStatusModel
                // overload.
                Write(towerStatus, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_2, dest);
            }
            // A count of 0 is still written as header 0x18 followed by a zero byte, since (3 << 3)
            // | 0 = 24.
            int globalBonusRollCount = instance.GlobalBonusRollCount;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(globalBonusRollCount, dest);
        }
        /// <summary>
        /// Decodes a GameResponse with the same lazy creation, last-one-wins scalars and merging
        /// nested fields as the readers above.
        /// </summary>
        private static global::TorneVik.Dice.Common.GameResponse Read(global::TorneVik.Dice.Common.GameResponse instance, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameResponse gameResponse;
                            global::ProtoBuf.ProtoReader.NoteObject(gameResponse = new global::TorneVik.Dice.Common.GameResponse(), source);
                            instance = gameResponse;
                        }
                        global::TorneVik.Dice.Common.GameModel gameResponse_1 = instance.Game;
                        global::ProtoBuf.SubItemToken token_1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The GameModel reader never returns null, so once field 1 appears, Game
                        // is always set to the decoded or merged object.
                        var newInstance_1 = Read(gameResponse_1, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_1, source);
                        global::TorneVik.Dice.Common.GameModel game = newInstance_1;
                        if (game != null)
                            instance.Game = game;
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameResponse gameResponse_2;
                            global::ProtoBuf.ProtoReader.NoteObject(gameResponse_2 = new global::TorneVik.Dice.Common.GameResponse(), source);
                            instance = gameResponse_2;
                        }
                        global::TorneVik.Dice.Common.TowerStatusModel gameResponse_3 = instance.TowerStatus;
                        global::ProtoBuf.SubItemToken token_3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The TowerStatusModel overload decodes field 2 within the limit set by
                        // StartSubItem.
                        var newInstance_3 = Read(gameResponse_3, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_3, source);
                        global::TorneVik.Dice.Common.TowerStatusModel towerStatus = newInstance_3;
                        if (towerStatus != null)
                            instance.TowerStatus = towerStatus;
                        continue;
                    case 3:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameResponse gameResponse_4;
                            global::ProtoBuf.ProtoReader.NoteObject(gameResponse_4 = new global::TorneVik.Dice.Common.GameResponse(), source);
                            instance = gameResponse_4;
                        }
                        // Stored directly; the last occurrence wins.
                        instance.GlobalBonusRollCount = source.ReadInt32();
                        continue;
                    default:
                        if (instance == null)
                        {
                            global::TorneVik.Dice.Common.GameResponse gameResponse_5;
                            global::ProtoBuf.ProtoReader.NoteObject(gameResponse_5 = new global::TorneVik.Dice.Common.GameResponse(), source);
                            instance = gameResponse_5;
                        }
                        // Skipped fields leave Game, TowerStatus and the count unchanged.
                        source.SkipField();
                        continue;
                }
            // A zero-length GameResponse payload still yields an empty object, so Data in the
            // envelope is set rather than left null.
            if (instance == null)
            {
                global::TorneVik.Dice.Common.GameResponse gameResponse_6;
                global::ProtoBuf.ProtoReader.NoteObject(gameResponse_6 = new global::TorneVik.Dice.Common.GameResponse(), source);
                instance = gameResponse_6;
            }
            return instance;
        }
        /// <summary>
        /// Encodes the response envelope: Error in field 1, IsSuccess in field 2, Trace in field 3
        /// and the payload in field 101. Numbers 4 to 100 are not used in this message. The payload
        /// number must match case 101 in the reader below.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> instance, global::ProtoBuf.ProtoWriter dest)
        {
            // The check compares against the closed generic type Response<GameResponse>, so a
            // subclass of that type, or a Response with any other payload type, is rejected.
            if (instance.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>))
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>), instance.GetType());
            global::TorneVik.Common.Error error = instance.Error;
            if (error != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var token_1 = global::ProtoBuf.ProtoWriter.StartSubItem(error, dest);
                // Error goes through its own overload and is omitted entirely when null, so a
                // successful reply normally carries no field 1.
                Write(error, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_1, dest);
            }
            // IsSuccess is written even when false, as header 0x10, from (2 << 3) | 0 = 16,
            // followed by 0 or 1.
            bool isSuccess = instance.IsSuccess;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, dest);
            string trace = instance.Trace;
            if (trace != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                // Trace is a plain string and is skipped when null.
                global::ProtoBuf.ProtoWriter.WriteString(trace, dest);
            }
            global::TorneVik.Dice.Common.GameResponse data = instance.Data;
            if (data != null)
            {
                // Field 101 with the length-delimited type has the tag (101 << 3) | 2 = 810. As a
                // varint that takes two bytes, 0xAA 0x06: the low seven bits, 42, with the
                // continuation bit set, then 810 >> 7 = 6.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
                var token_4 = global::ProtoBuf.ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token_4, dest);
            }
        }
        /// <summary>
        /// Decodes the envelope. This is the outermost reader for a game reply and descends through
        /// GameResponse into GameModel and the player and position readers.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> instance, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (instance == null)
                        {
                            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> response;
                            global::ProtoBuf.ProtoReader.NoteObject(response = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>(), source);
                            instance = response;
                        }
                        global::TorneVik.Common.Error response_1 = instance.Error;
                        global::ProtoBuf.SubItemToken token_1 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The Error sub-item is decoded into the existing Error if there is one,
                        // and only a non-null result is stored.
                        var newInstance_1 = Read(response_1, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_1, source);
                        global::TorneVik.Common.Error error = newInstance_1;
                        if (error != null)
                            instance.Error = error;
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> response_2;
                            global::ProtoBuf.ProtoReader.NoteObject(response_2 = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>(), source);
                            instance = response_2;
                        }
                        // IsSuccess is taken from the wire. If field 2 is absent, the new or
                        // passed-in object's own value is kept.
                        instance.IsSuccess = source.ReadBoolean();
                        continue;
                    case 3:
                        if (instance == null)
                        {
                            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> response_3;
                            global::ProtoBuf.ProtoReader.NoteObject(response_3 = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>(), source);
                            instance = response_3;
                        }
                        string trace = source.ReadString();
                        if (trace != null)
                            instance.Trace = trace;
                        continue;
                    // This must match the 101 used by the writer. A payload under any other number
                    // would fall through to default and be skipped without error, leaving Data
                    // unset.
                    case 101:
                        if (instance == null)
                        {
                            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> response_4;
                            global::ProtoBuf.ProtoReader.NoteObject(response_4 = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>(), source);
                            instance = response_4;
                        }
                        global::TorneVik.Dice.Common.GameResponse response_5 = instance.Data;
                        global::ProtoBuf.SubItemToken token_5 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The GameResponse reader returns an object for any well-formed sub-item,
                        // even an empty one, so Data is filled whenever field 101 is present.
                        var newInstance_5 = Read(response_5, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token_5, source);
                        global::TorneVik.Dice.Common.GameResponse data = newInstance_5;
                        if (data != null)
                            instance.Data = data;
                        continue;
                    // Unknown envelope fields are stepped over, so the numbers between 4 and 100
                    // can carry data this reader ignores.
                    default:
                        if (instance == null)
                        {
                            global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> response_6;
                            global::ProtoBuf.ProtoReader.NoteObject(response_6 = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>(), source);
                            instance = response_6;
                        }
                        source.SkipField();
                        continue;
                }
            // A completely empty reply still becomes a Response object, with IsSuccess, Error,
            // Trace and Data at whatever the new object starts with.
            if (instance == null)
            {
                global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse> response_7;
                global::ProtoBuf.ProtoReader.NoteObject(response_7 = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.GameResponse>(), source);
                instance = response_7;
            }
            return instance;
        }
    }
}
