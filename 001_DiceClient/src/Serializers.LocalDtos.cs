/*
 * Reads and writes the client's locally stored records in protocol buffer format using
 * protobuf-net's ProtoReader and ProtoWriter: dice-roll state, whole-game snapshots, a cached
 * suggested-user list, a small name/size record and per-user attribute maps. Each Write checks the
 * exact runtime type, then emits fields in ascending field-number order. Each Read loops over
 * field headers and switches on the number, so fields may arrive in any order and unknown ones are
 * skipped. Nested messages are framed by matching StartSubItem/EndSubItem calls and handed to the
 * Read or Write overload for the nested type. When Read gets an existing instance it merges into
 * it: repeated values are appended, and null strings or sub-objects leave current values in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Rebuilds a GameRollData from the reader, merging into value when it is non-null and
        /// otherwise creating the instance lazily on the first field seen. Field numbers 1 to 8 map
        /// to gameId, currentRollSequence, didUseBonusRoll, player, heldDice, currentValues,
        /// heldCountedDice and numDieUsed, and must match whatever writer produced the bytes. The
        /// result is never null, even for an empty stream.
        /// </summary>
        private static  global::Dice.Client.LocalDtos.GameRollData Read(global::Dice.Client.LocalDtos.GameRollData value, ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item,
            // which ends the loop; any positive number is dispatched to the switch below.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        // Every case repeats this lazy creation, so the object exists before its
                        // first field is set no matter which field arrives first. NoteObject
                        // registers the new instance with the reader before any field is assigned.
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        {
                            string __gGameId_29__ = source.ReadString();
                            // A null string leaves any gameId already on a merged instance
                            // unchanged rather than clearing it.
                            if (__gGameId_29__ != null) value.gameId = __gGameId_29__;
                        }
                        break;
                    case 2:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        // Scalars simply overwrite, so if field 2 appears twice in the stream the
                        // last value read wins.
                        var __aCurrentRollSequence_30__ = source.ReadInt32();
                        value.currentRollSequence = __aCurrentRollSequence_30__;
                        break;
                    case 3:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        var __aDidUseBonusRoll_31__ = source.ReadBoolean();
                        value.didUseBonusRoll = __aDidUseBonusRoll_31__;
                        break;
                    case 4:
                        {
                            if(value == null    )  { object __newObj = new global::Dice.Client.LocalDtos.GameRollData    (); ProtoReader.NoteObject(__newObj, source);     ;     value = (global::Dice.Client.LocalDtos.GameRollData) __newObj         ; };
                            // The existing player is passed down so that, when merging, the nested
                            // Read updates that object rather than replacing it outright.
                            global::TorneVik.Dice.Common.PlayerDto __aPlayer_32__ = value.player;
                            // StartSubItem reads the length prefix and bounds the nested Read to
                            // those bytes. EndSubItem must then be called with the same token;
                            // skipping it would leave the reader out of step with the outer
                            // message.
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            var __subValue32=Read(__aPlayer_32__, source);
                            ProtoReader.EndSubItem(__pToken__, source);
                            global::TorneVik.Dice.Common.PlayerDto __aTmp__ = __subValue32;
                            // The nested Read returns a non-null object when it runs, but the
                            // guard keeps the current player if it ever returns null.
                            if (__aTmp__ != null) value.player = __aTmp__;
                        }
                        break;
                    case 5:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        // The current heldDice array is captured so newly read values are appended
                        // to it rather than replacing it, which is the merge behaviour protobuf
                        // defines for repeated fields.
                        int[]  __aHeldDice_33__ = value.heldDice;int[]  __aNewArray_33__;
                        var __bHeldDice_33__=new	List<int>();
				        // Repeated ints can arrive in two encodings. One is unpacked, with a
				        // header per element and a varint wire type. The other is packed, with a
				        // single length-delimited block, wire type String, holding all the varints
				        // back to back. Both branches fill the same temporary list.
				        if (source.WireType != WireType.String) {
				            // Unpacked form: the current element is read, then TryReadFieldHeader
				            // consumes the next header only if it carries the same field number. A
				            // run of consecutive field-5 entries is therefore gathered in one
				            // pass, and any other header is left for the outer loop.
				            fieldNumber = source.FieldNumber;
				            do {
				                __bHeldDice_33__.Add(source.ReadInt32());
				            } while (source.TryReadFieldHeader(fieldNumber));
				        } else {
                            // Packed form: HasSubValue keeps returning true until the sub-item's
                            // length is used up. Every varint inside is read as one element, and
                            // EndSubItem closes the block.
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                __bHeldDice_33__.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(__pToken__, source);
                        }
                        // Merge by concatenation. If heldDice already holds [2, 4] and the stream
                        // yields 1, 6 and 3, then oldLength is 2 and itemCount is 3. A 5-element
                        // array is allocated, the old values fill indices 0 to 1 and the new ones
                        // fill 2 to 4, giving [2, 4, 1, 6, 3]. A null existing array counts as
                        // length 0.
                        int __bLen_33__ = __aHeldDice_33__ == null ? 0 : __aHeldDice_33__.Length, __itemCount_33__ = __bHeldDice_33__.Count;
                        __aNewArray_33__ = new int[__bLen_33__ + __itemCount_33__];
                        if (__bLen_33__!=0) __aHeldDice_33__.CopyTo(__aNewArray_33__,0);
			            __bHeldDice_33__.CopyTo(__aNewArray_33__, __bLen_33__);
			            __aHeldDice_33__=__aNewArray_33__;
                        // The concatenated array is freshly allocated and so never null, which
                        // means heldDice is always reassigned here, even when zero items were
                        // read.
                        if (__aHeldDice_33__ != null) value.heldDice = __aHeldDice_33__;
                        break;
                    case 6:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        // Same append-and-concatenate pattern as heldDice, applied to
                        // currentValues under field 6.
                        int[]  __aCurrentValues_34__ = value.currentValues;int[]  __aNewArray_34__;
                        var __bCurrentValues_34__=new	List<int>();
				        if (source.WireType != WireType.String) {
				            fieldNumber = source.FieldNumber;
				            do {
				                __bCurrentValues_34__.Add(source.ReadInt32());
				            } while (source.TryReadFieldHeader(fieldNumber));
				        } else {
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                __bCurrentValues_34__.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(__pToken__, source);
                        }
                        int __bLen_34__ = __aCurrentValues_34__ == null ? 0 : __aCurrentValues_34__.Length, __itemCount_34__ = __bCurrentValues_34__.Count;
                        __aNewArray_34__ = new int[__bLen_34__ + __itemCount_34__];
                        if (__bLen_34__!=0) __aCurrentValues_34__.CopyTo(__aNewArray_34__,0);
			            __bCurrentValues_34__.CopyTo(__aNewArray_34__, __bLen_34__);
			            __aCurrentValues_34__=__aNewArray_34__;
                        if (__aCurrentValues_34__ != null) value.currentValues = __aCurrentValues_34__;
                        break;
                    case 7:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        // Same pattern for field 7, except that elements are read with ReadBoolean
                        // into a bool array.
                        bool[]  __aHeldCountedDice_35__ = value.heldCountedDice;bool[]  __aNewArray_35__;
                        var __bHeldCountedDice_35__=new	List<bool>();
				        if (source.WireType != WireType.String) {
				            fieldNumber = source.FieldNumber;
				            do {
				                __bHeldCountedDice_35__.Add(source.ReadBoolean());
				            } while (source.TryReadFieldHeader(fieldNumber));
				        } else {
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                __bHeldCountedDice_35__.Add(source.ReadBoolean());
                            }
                            ProtoReader.EndSubItem(__pToken__, source);
                        }
                        int __bLen_35__ = __aHeldCountedDice_35__ == null ? 0 : __aHeldCountedDice_35__.Length, __itemCount_35__ = __bHeldCountedDice_35__.Count;
                        __aNewArray_35__ = new bool[__bLen_35__ + __itemCount_35__];
                        if (__bLen_35__!=0) __aHeldCountedDice_35__.CopyTo(__aNewArray_35__,0);
			            __bHeldCountedDice_35__.CopyTo(__aNewArray_35__, __bLen_35__);
			            __aHeldCountedDice_35__=__aNewArray_35__;
                        if (__aHeldCountedDice_35__ != null) value.heldCountedDice = __aHeldCountedDice_35__;
                        break;
                    case 8:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        // numDieUsed is a plain int32 varint; a repeated header overwrites the
                        // earlier value.
                        var __aNumDieUsed_36__ = source.ReadInt32();
                        value.numDieUsed = __aNumDieUsed_36__;
                        break;
                    default:
                        // Unknown field numbers are skipped rather than rejected, so data carrying
                        // fields this reader does not know still loads. The object is still
                        // created so the method returns a usable instance.
                        if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
                        source.SkipField();
                        break;
                }
            }
			// Reached when the stream had no fields at all; callers get an empty default
			// GameRollData instead of null.
			if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.GameRollData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.GameRollData) __newObj  ; };
            return value;
        }
        /// <summary>
        /// Writes a LocalGameData as fields 1 to 11 in ascending order, matching the cases in the
        /// LocalGameData Read below. Reference-type members that are null are omitted entirely.
        /// Value-type members are always written, even when they hold their default value.
        /// </summary>
        private static  void Write(global::Dice.Client.LocalDtos.LocalGameData value, ProtoWriter dest)
        {
            // Only the exact type is accepted. A derived instance throws instead of being written
            // with its extra members silently dropped.
            if(((object)value).GetType() != typeof(global::Dice.Client.LocalDtos.LocalGameData))
                TypeModel.ThrowUnexpectedSubtype(typeof(global::Dice.Client.LocalDtos.LocalGameData), ((object)value).GetType());
            {
                string __isGameIdString_47__ = value.gameIdString;
                // A null gameIdString writes nothing, and reading the record back then leaves that
                // member at whatever the target instance already held.
                if (__isGameIdString_47__ != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(__isGameIdString_47__, dest);
                }
            }
            {
                int[] __iPlayer1Gameboard_48__ = value.player1Gameboard;
                // The board is written unpacked: one field-2 header and varint for every element.
                // For example [3, 0, 5] produces three separate field-2 entries. An empty or null
                // array emits nothing, and the Read side accepts this form through its non-String
                // branch.
                if(__iPlayer1Gameboard_48__ != null)
                {
                    for(int i = 0; i < __iPlayer1Gameboard_48__.Length; i++)
                    {
                        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                        ProtoWriter.WriteInt32(__iPlayer1Gameboard_48__[i], dest);
                    }
                }
            }
            {
                int[] __iPlayer2Gameboard_49__ = value.player2Gameboard;
                if(__iPlayer2Gameboard_49__ != null)
                {
                    for(int i = 0; i < __iPlayer2Gameboard_49__.Length; i++)
                    {
                        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                        ProtoWriter.WriteInt32(__iPlayer2Gameboard_49__[i], dest);
                    }
                }
            }
            {
                global::TorneVik.Dice.Common.LastRollDto __iPlayer1LastRoll_50__ = value.player1LastRoll;
                // Each last-roll object is written as a length-delimited sub-message. StartSubItem
                // reserves the length prefix and EndSubItem fills it in once the nested Write has
                // finished.
                if(__iPlayer1LastRoll_50__ != null)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                    SubItemToken __pToken__ = ProtoWriter.StartSubItem(__iPlayer1LastRoll_50__, dest);
                    Write(__iPlayer1LastRoll_50__, dest);
                    ProtoWriter.EndSubItem(__pToken__, dest);
                }
                global::TorneVik.Dice.Common.LastRollDto __iPlayer2LastRoll_51__ = value.player2LastRoll;
                // Second player's last roll, under field 5 with the same framing; it is skipped
                // when null.
                if(__iPlayer2LastRoll_51__ != null)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    SubItemToken __pToken__ = ProtoWriter.StartSubItem(__iPlayer2LastRoll_51__, dest);
                    Write(__iPlayer2LastRoll_51__, dest);
                    ProtoWriter.EndSubItem(__pToken__, dest);
                }
                bool __iIsGameOver_52__ = value.isGameOver;
                // isGameOver is always written, so a false value still takes up a header and one
                // byte on the wire.
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(__iIsGameOver_52__, dest);
            }
            {
                // A null lastMove is omitted; an empty string is still written as a zero-length
                // field.
                string __iLastMove_53__ = value.lastMove;
                if (__iLastMove_53__ != null)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                    ProtoWriter.WriteString(__iLastMove_53__, dest);
                }
            }
            {
                int __iPlayer1Score_54__ = value.player1Score;
                // Both scores are written unconditionally as int32 varints, fields 8 and 9;
                // negative values take the full ten-byte varint form.
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                ProtoWriter.WriteInt32(__iPlayer1Score_54__, dest);
            }
            {
                int __iPlayer2Score_55__ = value.player2Score;
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                ProtoWriter.WriteInt32(__iPlayer2Score_55__, dest);
            }
            {
                bool __iWasForfiet_56__ = value.wasForfiet;
                // Both forfeit flags, fields 10 and 11, are written unconditionally, like
                // isGameOver.
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(__iWasForfiet_56__, dest);
            }
            {
                bool __iPlayer1Forfiet_57__ = value.player1Forfiet;
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(__iPlayer1Forfiet_57__, dest);
            }
        }
        /// <summary>
        /// Reads a LocalGameData, mirroring the Write above field by field. It merges into value
        /// when it is given one and otherwise creates the instance lazily, and it always returns a
        /// non-null result.
        /// </summary>
        private static  global::Dice.Client.LocalDtos.LocalGameData Read(global::Dice.Client.LocalDtos.LocalGameData value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        {
                            string __gGameIdString_64__ = source.ReadString();
                            if (__gGameIdString_64__ != null) value.gameIdString = __gGameIdString_64__;
                        }
                        break;
                    case 2:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        // Board values are appended to any existing player1Gameboard. Reading the
                        // same bytes into an already populated instance therefore doubles the
                        // board's length rather than replacing it, for example 9 cells followed by
                        // 9 more gives 18.
                        int[]  __aPlayer1Gameboard_65__ = value.player1Gameboard;int[]  __aNewArray_65__;
                        var __bPlayer1Gameboard_65__=new	List<int>();
				        // Both encodings are accepted here: the unpacked form, which the Write
				        // above produces, and the packed form, a single length-delimited block.
				        if (source.WireType != WireType.String) {
				            fieldNumber = source.FieldNumber;
				            do {
				                __bPlayer1Gameboard_65__.Add(source.ReadInt32());
				            } while (source.TryReadFieldHeader(fieldNumber));
				        } else {
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                __bPlayer1Gameboard_65__.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(__pToken__, source);
                        }
                        int __bLen_65__ = __aPlayer1Gameboard_65__ == null ? 0 : __aPlayer1Gameboard_65__.Length, __itemCount_65__ = __bPlayer1Gameboard_65__.Count;
                        __aNewArray_65__ = new int[__bLen_65__ + __itemCount_65__];
                        if (__bLen_65__!=0) __aPlayer1Gameboard_65__.CopyTo(__aNewArray_65__,0);
			            __bPlayer1Gameboard_65__.CopyTo(__aNewArray_65__, __bLen_65__);
			            __aPlayer1Gameboard_65__=__aNewArray_65__;
                        if (__aPlayer1Gameboard_65__ != null) value.player1Gameboard = __aPlayer1Gameboard_65__;
                        break;
                    case 3:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        // Same append logic for player2Gameboard under field 3.
                        int[]  __aPlayer2Gameboard_66__ = value.player2Gameboard;int[]  __aNewArray_66__;
                        var __bPlayer2Gameboard_66__=new	List<int>();
				        if (source.WireType != WireType.String) {
				            fieldNumber = source.FieldNumber;
				            do {
				                __bPlayer2Gameboard_66__.Add(source.ReadInt32());
				            } while (source.TryReadFieldHeader(fieldNumber));
				        } else {
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source)) {
                                __bPlayer2Gameboard_66__.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(__pToken__, source);
                        }
                        int __bLen_66__ = __aPlayer2Gameboard_66__ == null ? 0 : __aPlayer2Gameboard_66__.Length, __itemCount_66__ = __bPlayer2Gameboard_66__.Count;
                        __aNewArray_66__ = new int[__bLen_66__ + __itemCount_66__];
                        if (__bLen_66__!=0) __aPlayer2Gameboard_66__.CopyTo(__aNewArray_66__,0);
			            __bPlayer2Gameboard_66__.CopyTo(__aNewArray_66__, __bLen_66__);
			            __aPlayer2Gameboard_66__=__aNewArray_66__;
                        if (__aPlayer2Gameboard_66__ != null) value.player2Gameboard = __aPlayer2Gameboard_66__;
                        break;
                    case 4:
                        {
                            if(value == null    )  { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData    (); ProtoReader.NoteObject(__newObj, source);     ;     value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj         ; };
                            // The existing last roll is handed to the nested Read so the two
                            // merge. The StartSubItem/EndSubItem pair confines that Read to the
                            // sub-message's bytes.
                            global::TorneVik.Dice.Common.LastRollDto __aPlayer1LastRoll_67__ = value.player1LastRoll;
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            var __subValue67=Read(__aPlayer1LastRoll_67__, source);
                            ProtoReader.EndSubItem(__pToken__, source);
                            global::TorneVik.Dice.Common.LastRollDto __aTmp__ = __subValue67;
                            if (__aTmp__ != null) value.player1LastRoll = __aTmp__;
                        }
                        break;
                    case 5:
                        {
                            if(value == null    )  { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData    (); ProtoReader.NoteObject(__newObj, source);     ;     value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj         ; };
                            // Field 5 merges into player2LastRoll the same way.
                            global::TorneVik.Dice.Common.LastRollDto __aPlayer2LastRoll_68__ = value.player2LastRoll;
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            var __subValue68=Read(__aPlayer2LastRoll_68__, source);
                            ProtoReader.EndSubItem(__pToken__, source);
                            global::TorneVik.Dice.Common.LastRollDto __aTmp__ = __subValue68;
                            if (__aTmp__ != null) value.player2LastRoll = __aTmp__;
                        }
                        break;
                    case 6:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        // Boolean fields overwrite directly; there is no null case for value
                        // types.
                        var __aIsGameOver_69__ = source.ReadBoolean();
                        value.isGameOver = __aIsGameOver_69__;
                        break;
                    case 7:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        {
                            string __gLastMove_70__ = source.ReadString();
                            // A null string keeps the previous lastMove.
                            if (__gLastMove_70__ != null) value.lastMove = __gLastMove_70__;
                        }
                        break;
                    case 8:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        var __aPlayer1Score_71__ = source.ReadInt32();
                        // Scores, fields 8 and 9, overwrite any prior value; a repeated header
                        // leaves the last one read.
                        value.player1Score = __aPlayer1Score_71__;
                        break;
                    case 9:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        var __aPlayer2Score_72__ = source.ReadInt32();
                        value.player2Score = __aPlayer2Score_72__;
                        break;
                    case 10:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        var __aWasForfiet_73__ = source.ReadBoolean();
                        // Forfeit flags, fields 10 and 11, are read back as plain booleans.
                        value.wasForfiet = __aWasForfiet_73__;
                        break;
                    case 11:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        var __aPlayer1Forfiet_74__ = source.ReadBoolean();
                        value.player1Forfiet = __aPlayer1Forfiet_74__;
                        break;
                    default:
                        if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
                        // Unrecognised fields are skipped, keeping the reader tolerant of records
                        // that carry extra fields.
                        source.SkipField();
                        break;
                }
            }
			// An empty stream still yields a default instance.
			if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.LocalGameData()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.LocalGameData) __newObj  ; };
            return value;
        }
        /// <summary>
        /// Writes a SuggestedUsersCache as three fields: the refresh time, each suggested user, and
        /// the match of the day.
        /// </summary>
        private static  void Write(global::Dice.Client.LocalDtos.SuggestedUsersCache value, ProtoWriter dest)
        {
            if(((object)value).GetType() != typeof(global::Dice.Client.LocalDtos.SuggestedUsersCache))
                TypeModel.ThrowUnexpectedSubtype(typeof(global::Dice.Client.LocalDtos.SuggestedUsersCache), ((object)value).GetType());
            {
                System.DateTime __iLastRefreshed_77__ = value.LastRefreshed;
                // The DateTime goes out under a String wire-type header because
                // BclHelpers.WriteDateTime encodes it as a nested message rather than a single
                // scalar. It is written even when it holds the default value.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                BclHelpers.WriteDateTime(__iLastRefreshed_77__, dest);
            }
            {
                System.Collections.Generic.List<global::TorneVik.Dice.Common.SuggestedUser> __iSuggestedUsers_78__ = value.SuggestedUsers;
                // A null list and an empty list both emit nothing, so the reader cannot tell them
                // apart.
                if(__iSuggestedUsers_78__ != null)
                {
                    // Each user gets its own field-2 header and sub-message, in list order; a list
                    // of 3 users produces three field-2 entries.
                    foreach(global::TorneVik.Dice.Common.SuggestedUser subItem in __iSuggestedUsers_78__)
                    {
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        SubItemToken __pToken__ = ProtoWriter.StartSubItem(subItem, dest);
                        Write(subItem, dest);
                        ProtoWriter.EndSubItem(__pToken__, dest);
                    }
                }
            }
            {
                global::TorneVik.Dice.Common.SuggestedUser __iMatchOfTheDay_79__ = value.MatchOfTheDay;
                // MatchOfTheDay is omitted when null; otherwise it is framed like the list items,
                // but under field 3.
                if(__iMatchOfTheDay_79__ != null)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    SubItemToken __pToken__ = ProtoWriter.StartSubItem(__iMatchOfTheDay_79__, dest);
                    Write(__iMatchOfTheDay_79__, dest);
                    ProtoWriter.EndSubItem(__pToken__, dest);
                }
            }
        }
        /// <summary>
        /// Reads a SuggestedUsersCache, merging into value when one is supplied and otherwise
        /// creating it on the first field. It always returns a non-null instance.
        /// </summary>
        private static  global::Dice.Client.LocalDtos.SuggestedUsersCache Read(global::Dice.Client.LocalDtos.SuggestedUsersCache value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.SuggestedUsersCache()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.SuggestedUsersCache) __newObj  ; };
                        // BclHelpers.ReadDateTime consumes the nested DateTime message that the
                        // Write side produced with WriteDateTime.
                        var __aLastRefreshed_83__ = BclHelpers.ReadDateTime(source);
                        value.LastRefreshed = __aLastRefreshed_83__;
                        break;
                    case 2:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.SuggestedUsersCache()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.SuggestedUsersCache) __newObj  ; };
                        {
                            // oldVal remembers whether a list already existed. If one did, new
                            // users are appended to it in place; if not, a new list is created
                            // here.
                            System.Collections.Generic.List<global::TorneVik.Dice.Common.SuggestedUser> __gSuggestedUsers_84__ = value.SuggestedUsers;
                            var oldVal=__gSuggestedUsers_84__;
if (__gSuggestedUsers_84__ == null) {__gSuggestedUsers_84__ = new System.Collections.Generic.List<global::TorneVik.Dice.Common.SuggestedUser>();}
                            // Consecutive field-2 headers are consumed in one pass.
                            // TryReadFieldHeader only advances past a header that carries this
                            // same field number.
                            int endFor=source.FieldNumber;
                            do {
                                System.Collections.Generic.List<global::TorneVik.Dice.Common.SuggestedUser> __targetLst__=__gSuggestedUsers_84__;
								SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                                // Passing null means each list entry is read into a newly created
                                // SuggestedUser rather than merged into an existing one.
                                var newItem=Read((global::TorneVik.Dice.Common.SuggestedUser)null, source);
                                ProtoReader.EndSubItem(__pToken__, source);
                                __targetLst__.Add(newItem);
                            } while (source.TryReadFieldHeader(endFor));
							// If the list was already present, items were added to it in place, so
							// the local is nulled to skip a needless reassignment. If the list was
							// newly created, it differs from oldVal and is assigned to the
							// property. For example, with SuggestedUsers null beforehand, oldVal
							// is null, the new list is not, and the new list is stored.
							__gSuggestedUsers_84__ = (object)oldVal==(object)__gSuggestedUsers_84__?null:__gSuggestedUsers_84__;
                            if (__gSuggestedUsers_84__ != null) value.SuggestedUsers = __gSuggestedUsers_84__;
                        }
                        break;
                    case 3:
                        {
                            if(value == null    )  { object __newObj = new global::Dice.Client.LocalDtos.SuggestedUsersCache    (); ProtoReader.NoteObject(__newObj, source);     ;     value = (global::Dice.Client.LocalDtos.SuggestedUsersCache) __newObj         ; };
                            // The existing match of the day is passed in so the nested Read can
                            // merge into it.
                            global::TorneVik.Dice.Common.SuggestedUser __aMatchOfTheDay_85__ = value.MatchOfTheDay;
                            SubItemToken __pToken__ = ProtoReader.StartSubItem(source);
                            var __subValue85=Read(__aMatchOfTheDay_85__, source);
                            ProtoReader.EndSubItem(__pToken__, source);
                            global::TorneVik.Dice.Common.SuggestedUser __aTmp__ = __subValue85;
                            // A null nested result leaves MatchOfTheDay as it was.
                            if (__aTmp__ != null) value.MatchOfTheDay = __aTmp__;
                        }
                        break;
                    default:
                        if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.SuggestedUsersCache()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.SuggestedUsersCache) __newObj  ; };
                        // Unknown fields are skipped.
                        source.SkipField();
                        break;
                }
            }
			// An empty stream yields a default cache whose members are left as the constructor set
			// them.
			if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.SuggestedUsersCache()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.SuggestedUsersCache) __newObj  ; };
            return value;
        }
        /// <summary>
        /// Writes a TestDto: Name as field 1 when it is non-null, and Size as field 2 always.
        /// </summary>
        private static  void Write(global::Dice.Client.LocalDtos.TestDto value, ProtoWriter dest)
        {
            if(((object)value).GetType() != typeof(global::Dice.Client.LocalDtos.TestDto))
                TypeModel.ThrowUnexpectedSubtype(typeof(global::Dice.Client.LocalDtos.TestDto), ((object)value).GetType());
            {
                string __iName_89__ = value.Name;
                if (__iName_89__ != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    ProtoWriter.WriteString(__iName_89__, dest);
                }
            }
            {
                int __iSize_90__ = value.Size;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // Size is written even when zero, so field 2 is present in every encoded TestDto.
                ProtoWriter.WriteInt32(__iSize_90__, dest);
            }
        }
        /// <summary>
        /// Reads a TestDto, overwriting Size and overwriting Name only with a non-null string.
        /// Unknown fields are skipped and the result is never null.
        /// </summary>
        private static  global::Dice.Client.LocalDtos.TestDto Read(global::Dice.Client.LocalDtos.TestDto value, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber)
                {
                    case 1:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.TestDto()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.TestDto) __newObj  ; };
                        {
                            string __gName_92__ = source.ReadString();
                            if (__gName_92__ != null) value.Name = __gName_92__;
                        }
                        break;
                    case 2:
                        if (value == null) { object __newObj = new global::Dice.Client.LocalDtos.TestDto()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.TestDto) __newObj  ; };
                        var __aSize_93__ = source.ReadInt32();
                        value.Size = __aSize_93__;
                        break;
                    default:
                        if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.TestDto()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.TestDto) __newObj  ; };
                        source.SkipField();
                        break;
                }
            }
			if(value == null) { object __newObj = new global::Dice.Client.LocalDtos.TestDto()     ; ProtoReader.NoteObject(__newObj, source);     ; value = (global::Dice.Client.LocalDtos.TestDto) __newObj  ; };
            return value;
        }
        /// <summary>
        /// Writes the three attribute dictionaries as repeated fields 1, 2 and 3, one for each
        /// value type: int, float and string. Each key/value pair is its own length-delimited
        /// entry. A null dictionary contributes nothing.
        /// </summary>
        private static  void Write(global::Dice.Client.LocalDtos.UserAttributes value, ProtoWriter dest)
        {
            if(((object)value).GetType() != typeof(global::Dice.Client.LocalDtos.UserAttributes))
                TypeModel.ThrowUnexpectedSubtype(typeof(global::Dice.Client.LocalDtos.UserAttributes), ((object)value).GetType());
            {
                System.Collections.Generic.Dictionary<string, int> __iIntAttributes_95__ = value.IntAttributes;
                if(__iIntAttributes_95__ != null)
                {
                    // Entries are written in the dictionary's enumeration order. A dictionary
                    // holding 2 pairs produces two field-1 entries, each framed as a sub-message.
                    foreach(System.Collections.Generic.KeyValuePair<string, int> subItem in __iIntAttributes_95__)
                    {
                        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                        // The pair is a value type, so null is passed to StartSubItem rather than
                        // the item. The body is written by the Write overload for KeyValuePair of
                        // string and int.
                        SubItemToken __pToken__ = ProtoWriter.StartSubItem(null, dest);
                        Write(subItem, dest);
                        ProtoWriter.EndSubItem(__pToken__, dest);
                    }
                }
            }
            {
                System.Collections.Generic.Dictionary<string, float> __iFloatAttributes_96__ = value.FloatAttributes;
                if(__iFloatAttributes_96__ != null)
                {
                    // Float attributes use the same entry framing under field 2, encoded by the
                    // string/float pair overload.
                    foreach(System.Collections.Generic.KeyValuePair<string, float> subItem in __iFloatAttributes_96__)
                    {
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        SubItemToken __pToken__ = ProtoWriter.StartSubItem(null, dest);
                        Write(subItem, dest);
                        ProtoWriter.EndSubItem(__pToken__, dest);
                    }
                }
            }
            {
                System.Collections.Generic.Dictionary<string, string> __iStringAttributes_97__ = value.StringAttributes;
                if(__iStringAttributes_97__ != null)
                {
                    // String attributes use field 3 and the string/string pair overload, with the
                    // same per-entry framing.
                    foreach(System.Collections.Generic.KeyValuePair<string, string> subItem in __iStringAttributes_97__)
                    {
                        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                        SubItemToken __pToken__ = ProtoWriter.StartSubItem(null, dest);
                        Write(subItem, dest);
                        ProtoWriter.EndSubItem(__pToken__, dest);
                    }
                }
            }
        }
    }
}
