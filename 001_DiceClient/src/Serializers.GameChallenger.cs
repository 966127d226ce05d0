/*
 * Converts three game-data types to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader: Response<FinalizeGameResponse> and GameChallengerModel can be
 * written and read, and GameModel can be written. Each Write checks that the object is exactly the
 * expected type, then emits tagged fields. A reference-typed member is skipped when null, while
 * value-typed members are always emitted. Nested objects go inside a length-delimited sub-item and
 * are handled by the matching overload of Write or Read on this partial class. Each Read loops
 * over field headers until none remain. It creates the target object when the first field arrives,
 * or merges the fields into the instance it was given.
 */
namespace Dice.Client
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using TorneVik.Common;
    using TorneVik.Dice.Common;

    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Writes Error as field 1, IsSuccess as field 2, Trace as field 3 and Data as field 101,
        /// in that order. a must not be null, because a.GetType() is called on it first. Callers
        /// invoke this between StartSubItem and EndSubItem, or at the top level.
        /// </summary>
        private static void Write(Response<FinalizeGameResponse> /*!*/ a, ProtoWriter /*!*/ b)
        {
            // The exact-type comparison makes a derived instance throw through
            // ThrowUnexpectedSubtype rather than be written in the base layout.
            if (typeof(Response<FinalizeGameResponse>) != a.GetType())
            {
                ThrowUnexpectedSubtype(typeof(Response<FinalizeGameResponse>), a.GetType());
            }


            // A null Error writes nothing, so after a round trip the reader leaves Error at
            // whatever the target already held.
            if (a.Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                // StartSubItem returns a token for the length-prefixed nested message. EndSubItem
                // must get that same token after the nested Write, so that the prefix matches the
                // bytes written between the two calls.
                var token = ProtoWriter.StartSubItem(a.Error, b);
                Write(a.Error, b);

                ProtoWriter.EndSubItem(token, b);
            }


            {
                // IsSuccess is written even when false, as field 2 with varint 0. The flag is
                // therefore always present on the wire.
                bool value = a.IsSuccess;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean(value, b);
            }

            if (a.Trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                ProtoWriter.WriteString(a.Trace, b);
            }

            if (a.Data != null)
            {
                // Data uses field number 101. The nested payload is written through the Write
                // overload for the type of Data.
                ProtoWriter.WriteFieldHeader(101, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.Data, b);
                Write(a.Data, b);

                ProtoWriter.EndSubItem(token, b);
            }
        }

        /// <summary>
        /// a is either null, in which case a new object is built, or an existing instance whose
        /// members are overwritten or merged by the incoming fields. ReadFieldHeader returns 0 at
        /// the end of the current message or sub-item, and that ends the loop.
        /// </summary>
        private static Response<FinalizeGameResponse> /*!*/ Read(Response<FinalizeGameResponse> a, ProtoReader /*!*/ b)
        {
            int fieldNumber;
            while ((fieldNumber = b.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        // The object is created only when a field actually arrives. NoteObject
                        // registers the new instance with the reader, which must happen before
                        // nested reads run.
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new Response<FinalizeGameResponse>(), b);
                        }

                        {
                            var token = ProtoReader.StartSubItem(b);
                            // The current Error is passed in, so a second occurrence of field 1
                            // merges into the existing error instead of replacing it.
                            var value = Read(a.Error, b);

                            ProtoReader.EndSubItem(token, b);

                            // Assigning only a non-null result keeps the previous value if the
                            // nested Read returns nothing.
                            if (value != null)
                            {
                                a.Error = value;
                            }
                        }

                        break;
                    case 2:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new Response<FinalizeGameResponse>(), b);
                        }

                        {
                            var value = b.ReadBoolean();
                            a.IsSuccess = value;
                        }

                        break;
                    case 3:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new Response<FinalizeGameResponse>(), b);
                        }

                        {
                            // A null result from ReadString leaves Trace unchanged instead of
                            // clearing it.
                            var value = b.ReadString();
                            if (value != null)
                            {
                                a.Trace = value;
                            }
                        }

                        break;
                    case 101:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new Response<FinalizeGameResponse>(), b);
                        }

                        {
                            var token = ProtoReader.StartSubItem(b);

                            // As with Error, the existing Data is handed to Read so that repeated
                            // field 101 blocks merge.
                            var value = Read(a.Data, b);

                            ProtoReader.EndSubItem(token, b);

                            if (value != null)
                            {
                                a.Data = value;
                            }
                        }

                        break;
                    // Field numbers this reader does not handle are skipped with SkipField, so
                    // extra fields in the input do not stop the object from being read.
                    default:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new Response<FinalizeGameResponse>(), b);
                        }

                        b.SkipField();
                        break;
                }
            }


            // A message with no fields still yields a new, registered instance, so this method
            // never returns null.
            if (a == null)
            {
                ProtoReader.NoteObject(a = new Response<FinalizeGameResponse>(), b);
            }


            return a;
        }


        /// <summary>
        /// Writes the challenger as fields 1 to 11, then fields 201 to 205. Int members such as
        /// UserId, ProjectedScore, Score and StateVersion are always written, including zero.
        /// Strings and nested objects are written only when non-null.
        /// </summary>
        private static void Write(GameChallengerModel /*!*/ a, ProtoWriter /*!*/ b)
        {
            if (typeof(GameChallengerModel) != a.GetType())
            {
                ThrowUnexpectedSubtype(typeof(GameChallengerModel), a.GetType());
            }


            {
                int value = a.UserId;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            if (a.Name != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                ProtoWriter.WriteString(a.Name, b);
            }

            if (a.DisplayName != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                ProtoWriter.WriteString(a.DisplayName, b);
            }

            {
                // ProjectedScore is field 4, and Score is the separate field 6. Both are plain
                // varint int32 values.
                int value = a.ProjectedScore;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            // EquippedVanityItems, State, LastRoll and DoOverStatus are nested messages, each
            // wrapped in its own StartSubItem/EndSubItem pair.
            if (a.EquippedVanityItems != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.EquippedVanityItems, b);
                Write(a.EquippedVanityItems, b);

                ProtoWriter.EndSubItem(token, b);
            }

            {
                int value = a.Score;
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            if (a.State != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.State, b);
                Write(a.State, b);

                ProtoWriter.EndSubItem(token, b);
            }

            if (a.LastRoll != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.LastRoll, b);
                Write(a.LastRoll, b);

                ProtoWriter.EndSubItem(token, b);
            }

            {
                // StateVersion is written unconditionally, so a zero version still appears as
                // field 9.
                int value = a.StateVersion;
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            if (a.DoOverStatus != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.DoOverStatus, b);
                Write(a.DoOverStatus, b);

                ProtoWriter.EndSubItem(token, b);
            }

            if (a.EmojiImagePath != null)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, b);
                ProtoWriter.WriteString(a.EmojiImagePath, b);
            }

            {
                // RolledDice is written unpacked: each element gets its own field-201 header. For
                // example, [3, 5] becomes header 201, varint 3, header 201, varint 5. A null array
                // and an empty array both produce nothing, so the reader cannot tell them apart.
                var a1 = a.RolledDice;
                if (a1 != null)
                {

                    for (var i1 = 0; i1 < a1.Length; i1++)
                    {
                        ProtoWriter.WriteFieldHeader(201, WireType.Variant, b);

                        var value = a1[i1];
                        ProtoWriter.WriteInt32(value, b);
                    }
                }
            }

            {
                // The bonus and rewind counters occupy fields 202 to 205 and are always written,
                // even when zero.
                int value = a.GameBonusRollCount;
                ProtoWriter.WriteFieldHeader(202, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            {
                int value = a.BonusRollsUsed;
                ProtoWriter.WriteFieldHeader(203, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            {
                int value = a.BonusRollsSpent;
                ProtoWriter.WriteFieldHeader(204, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            {
                int value = a.RewindsUsed;
                ProtoWriter.WriteFieldHeader(205, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }
        }

        /// <summary>
        /// Reads a GameChallengerModel field by field. Scalars overwrite, strings overwrite only
        /// when non-null, nested objects merge into their current value, and RolledDice appends to
        /// any existing array.
        /// </summary>
        private static GameChallengerModel /*!*/ Read(GameChallengerModel a, ProtoReader /*!*/ b)
        {
            int fieldNumber;
            while ((fieldNumber = b.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            // Any ReadInt32 field simply overwrites the member, so the last
                            // occurrence on the wire wins.
                            var value = b.ReadInt32();
                            a.UserId = value;
                        }

                        break;
                    case 2:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadString();
                            if (value != null)
                            {
                                a.Name = value;
                            }
                        }

                        break;
                    case 3:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadString();
                            if (value != null)
                            {
                                a.DisplayName = value;
                            }
                        }

                        break;
                    case 4:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.ProjectedScore = value;
                        }

                        break;
                    case 5:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            // The nested read receives a.EquippedVanityItems, so an existing
                            // collection object is filled in rather than replaced when one is
                            // present.
                            var token = ProtoReader.StartSubItem(b);
                            var value = Read(a.EquippedVanityItems, b);

                            ProtoReader.EndSubItem(token, b);

                            if (value != null)
                            {
                                a.EquippedVanityItems = value;
                            }
                        }

                        break;
                    case 6:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.Score = value;
                        }

                        break;
                    case 7:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var token = ProtoReader.StartSubItem(b);
                            // State is merged the same way. The sub-item token must be closed with
                            // EndSubItem before the next header is read.
                            var value = Read(a.State, b);

                            ProtoReader.EndSubItem(token, b);

                            if (value != null)
                            {
                                a.State = value;
                            }
                        }

                        break;
                    case 8:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var token = ProtoReader.StartSubItem(b);
                            var value = Read(a.LastRoll, b);

                            ProtoReader.EndSubItem(token, b);

                            if (value != null)
                            {
                                a.LastRoll = value;
                            }
                        }

                        break;
                    case 9:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.StateVersion = value;
                        }

                        break;
                    case 10:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var token = ProtoReader.StartSubItem(b);

                            var value = Read(a.DoOverStatus, b);

                            ProtoReader.EndSubItem(token, b);

                            if (value != null)
                            {
                                a.DoOverStatus = value;
                            }
                        }

                        break;
                    case 11:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadString();
                            if (value != null)
                            {
                                a.EmojiImagePath = value;
                            }
                        }

                        break;
                    case 201:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            // RolledDice accepts both wire encodings of a repeated int. The values
                            // read are gathered in a2 first and then appended to the existing
                            // array.
                            var a1 = a.RolledDice;
                            var a2 = new List<int>();
                            // Packed form: one length-delimited block holding several varints.
                            // HasSubValue keeps returning true until the end of that block.
                            if (b.WireType == WireType.String)
                            {
                                var token = ProtoReader.StartSubItem(b);
                                while (ProtoReader.HasSubValue(WireType.Variant, b))
                                {
                                    a2.Add(b.ReadInt32());
                                }

                                ProtoReader.EndSubItem(token, b);
                            }
                            else
                            {
                                // Unpacked form: the current value is already positioned, and
                                // TryReadFieldHeader continues only while the next header is again
                                // this field number. A different header is left for the outer loop
                                // to read.
                                fieldNumber = b.FieldNumber;
                                do
                                {
                                    var value = b.ReadInt32();
                                    a2.Add(value);
                                }
                                while (b.TryReadFieldHeader(fieldNumber));
                            }

                            // The new array holds the old elements followed by the new ones. For
                            // example, an existing [2, 4] plus incoming [6] gives length 2 + 1 = 3
                            // and the result [2, 4, 6]. fieldNumber is reused here as the copy
                            // offset, and the outer while condition overwrites it before its next
                            // use.
                            var a3 = a1;
                            var i1 = a3 == null ? 0 : a3.Length;
                            fieldNumber = i1;
                            var a4 = new int[i1 + a2.Count];
                            // When there was no existing array, the length is 0, so CopyTo on the
                            // null array is skipped.
                            if (fieldNumber != 0)
                            {
                                a1.CopyTo(a4, 0);
                            }

                            // The incoming values are placed right after the copied prefix,
                            // starting at index i1.
                            a2.CopyTo(a4, fieldNumber);

                            a1 = a4;
                            if (a1 != null)
                            {
                                a.RolledDice = a1;
                            }
                        }

                        break;
                    case 202:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.GameBonusRollCount = value;
                        }

                        break;
                    case 203:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.BonusRollsUsed = value;
                        }

                        break;
                    case 204:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.BonusRollsSpent = value;
                        }

                        break;
                    case 205:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        {
                            var value = b.ReadInt32();
                            a.RewindsUsed = value;
                        }

                        break;
                    // Unrecognised field numbers are skipped after the target exists, so even a
                    // message with only unknown fields returns an instance.
                    default:
                        if (a == null)
                        {
                            ProtoReader.NoteObject(a = new GameChallengerModel(), b);
                        }

                        b.SkipField();
                        break;
                }
            }


            // An empty input still produces a new GameChallengerModel, so callers always receive a
            // non-null result.
            if (a == null)
            {
                ProtoReader.NoteObject(a = new GameChallengerModel(), b);
            }


            return a;
        }


        /// <summary>
        /// Writes GameModel fields 1 to 17. Optional values (nullable ints, nullable DateTimes,
        /// strings and nested objects) are written only when present, while CurrentPlayerId,
        /// Status, StatusOrdinal and ShowRewindPrompt are always written.
        /// </summary>
        private static void Write(GameModel /*!*/ a, ProtoWriter /*!*/ b)
        {
            if (typeof(GameModel) != a.GetType())
            {
                // This is the same exact-type check as the other Write overloads, called through
                // its fully qualified name.
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(GameModel), a.GetType());
            }

            if (a.Id != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                ProtoWriter.WriteString(a.Id, b);
            }


            {
                int value = a.CurrentPlayerId;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            {
                // WinningPlayerId is nullable. Field 3 is omitted when it has no value, and a
                // reader sees the missing field as null.
                int? value = a.WinningPlayerId;
                if (value != null)
                {
                    var b1 = value.GetValueOrDefault();
                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                    ProtoWriter.WriteInt32(b1, b);
                }
            }

            {
                var value = a.Status;
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
                // Status is always written. Its wire values are 0 to 8, and
                // they must stay fixed for existing data. For example, Loss is sent as 6.
                switch (value)
                {
                    case TorneVik.Dice.Common.PvEGameStatus.Unknown:
                        ProtoWriter.WriteInt32(0, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.Available:
                        ProtoWriter.WriteInt32(1, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.InProgress:
                        ProtoWriter.WriteInt32(2, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.PlayerWon:
                        ProtoWriter.WriteInt32(3, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.PlayerLost:
                        ProtoWriter.WriteInt32(4, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.Win:
                        ProtoWriter.WriteInt32(5, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.Loss:
                        ProtoWriter.WriteInt32(6, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.Tie:
                        ProtoWriter.WriteInt32(7, b);
                        break;
                    case TorneVik.Dice.Common.PvEGameStatus.TowerExpired:
                        ProtoWriter.WriteInt32(8, b);
                        break;
                    default:
                        // A Status value with no case above, such as an undefined cast integer,
                        // throws through ThrowEnumException. Any new PvEGameStatus member
                        // therefore needs a case here before it can be written.
                        ProtoWriter.ThrowEnumException(b, value);
                        break;
                }
            }

            {
                // StatusOrdinal is a separate int in field 5 and is written independently of the
                // Status mapping above.
                int value = a.StatusOrdinal;
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }

            if (a.Player1 != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.Player1, b);
                Write(a.Player1, b);

                ProtoWriter.EndSubItem(token, b);
            }

            if (a.Player2 != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.Player2, b);
                Write(a.Player2, b);

                ProtoWriter.EndSubItem(token, b);
            }

            {
                // Each nullable DateTime is written only when set. BclHelpers.WriteDateTime emits
                // it as a length-delimited value, which is why the header uses WireType.String.
                System.DateTime? value = a.LastMoveDate;
                if (value != null)
                {
                    var b1 = value.GetValueOrDefault();
                    ProtoWriter.WriteFieldHeader(8, WireType.String, b);
                    BclHelpers.WriteDateTime(b1, b);
                }
            }

            {
                System.DateTime? value = a.GameOverDate;
                if (value != null)
                {
                    var b1 = value.GetValueOrDefault();
                    ProtoWriter.WriteFieldHeader(9, WireType.String, b);
                    BclHelpers.WriteDateTime(b1, b);
                }
            }

            {
                System.DateTime? value = a.Expiration;
                if (value != null)
                {
                    var b1 = value.GetValueOrDefault();
                    ProtoWriter.WriteFieldHeader(10, WireType.String, b);
                    BclHelpers.WriteDateTime(b1, b);
                }
            }

            {
                // RewindCost is a nullable int in field 11, and RewindCostKey is a separate
                // optional string in field 12.
                int? value = a.RewindCost;
                if (value != null)
                {
                    var b1 = value.GetValueOrDefault();
                    ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
                    ProtoWriter.WriteInt32(b1, b);
                }
            }

            if (a.RewindCostKey != null)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.String, b);
                ProtoWriter.WriteString(a.RewindCostKey, b);
            }

            {
                // ShowRewindPrompt is always written, so false appears as field 13 with varint 0.
                bool value = a.ShowRewindPrompt;
                ProtoWriter.WriteFieldHeader(13, WireType.Variant, b);
                ProtoWriter.WriteBoolean(value, b);
            }

            // CurrentPosition, WinPosition and LossPosition are written as nested messages in
            // fields 14 to 16, each through the matching Write overload.
            if (a.CurrentPosition != null)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.CurrentPosition, b);
                Write(a.CurrentPosition, b);

                ProtoWriter.EndSubItem(token, b);
            }

            if (a.WinPosition != null)
            {
                ProtoWriter.WriteFieldHeader(15, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.WinPosition, b);
                Write(a.WinPosition, b);

                ProtoWriter.EndSubItem(token, b);
            }

            if (a.LossPosition != null)
            {
                ProtoWriter.WriteFieldHeader(16, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.LossPosition, b);
                Write(a.LossPosition, b);

                ProtoWriter.EndSubItem(token, b);
            }

            // The game's LastRoll uses field 17, while a challenger's LastRoll is field 8 in its
            // own message.
            if (a.LastRoll != null)
            {
                ProtoWriter.WriteFieldHeader(17, WireType.String, b);
                var token = ProtoWriter.StartSubItem(a.LastRoll, b);
                Write(a.LastRoll, b);

                ProtoWriter.EndSubItem(token, b);
            }
        }
    }
}
