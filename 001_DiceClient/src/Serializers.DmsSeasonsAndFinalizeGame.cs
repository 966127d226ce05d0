/*
 * Converts several season, game-finalizing and vanity-item message types to and from the protobuf
 * wire format using protobuf-net's low-level ProtoReader and ProtoWriter. Each Write method first
 * rejects any subclass of its exact type, then emits fields in ascending field-number order. Each
 * Read method loops over field headers until the current message or sub-item ends, creating the
 * target object lazily. Nested messages and list or dictionary entries go through the matching
 * Read/Write overload of this class, wrapped in a StartSubItem/EndSubItem pair. Reading always
 * merges into the object passed in: existing lists and nested objects are extended rather than
 * replaced, and unknown fields are skipped.
 */
using global::System;
using global::System.Collections.Generic;
using global::ProtoBuf;
using global::ProtoBuf.Meta;
using global::TorneVik.Common;
using global::TorneVik.Dice.Common;
namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads a DmsSeasonInfoDto message from source, merging into obj when it is non-null;
        /// string fields 1, 2, 3 and 6, date fields 4 and 5, and a repeated RankRewardModel field 7
        /// are recognised. It returns a non-null object even for an empty message, because the
        /// block after the loop creates one when no field was seen.
        /// </summary>
        static global::TorneVik.Dice.Common.DmsSeasonInfoDto Read(global::TorneVik.Dice.Common.DmsSeasonInfoDto obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns 0 when the current message or sub-item has no more fields,
            // so the loop stops at the sub-item boundary that the caller opened with StartSubItem
            // rather than running into the parent's fields.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string tmp;
                switch (num)
                {
                    case 1:
                        {
                            // Creating the instance inside each case, not before the loop, keeps a
                            // caller-supplied obj in use; a new object is built only if none was
                            // passed in and a field actually arrives.
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                // NoteObject registers the new instance with the reader before any
                                // of its fields are read, so that protobuf-net's reference
                                // tracking can resolve references to this object met later in the
                                // stream.
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadString();
                            // A null result leaves the existing Name untouched, so merging into an
                            // object that already has a Name keeps it unless the stream supplies a
                            // replacement.
                            if (tmp != null) { obj.Name = tmp; }
                            continue;
                        }
                    case 2:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadString();
                            if (tmp != null) { obj.Subtitle = tmp; }
                            continue;
                        }
                    case 3:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadString();
                            if (tmp != null) { obj.SeasonKey = tmp; }
                            continue;
                        }
                    case 4:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // BclHelpers.ReadDateTime reads the value in protobuf-net's own
                            // DateTime encoding, which is a nested message rather than a plain
                            // number, so the writer of this field has to use the matching
                            // BclHelpers encoding.
                            var val = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                            obj.StartDate = val;
                            continue;
                        }
                    case 5:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            var val = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                            obj.EndDate = val;
                            continue;
                        }
                    case 6:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadString();
                            if (tmp != null) { obj.TrackedCommodityKey = tmp; }
                            continue;
                        }
                    case 7:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // Repeated field 7 appends to whatever list obj already holds; for
                            // example, an existing list of 2 rewards plus 3 incoming entries ends
                            // with 5 items, while a null list is replaced by a new list holding
                            // only the 3 entries.
                            var tmpList = obj.RankRewards;
                            var origList = tmpList;
                            if (tmpList == null)
                            {
                                tmpList = new global::System.Collections.Generic.List<global::TorneVik.Common.RankRewardModel>();
                            }
                            // The field number is saved so that the do/while below can consume
                            // consecutive entries of this same field in one pass.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                var objList = tmpList;
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Each element starts from null, so every entry becomes a separate
                                // RankRewardModel instead of merging into a previous one.
                                var sub = global::Dice.Client.Serializers.Read((global::TorneVik.Common.RankRewardModel)null, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                objList.Add(sub);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // When the list already existed it was filled in place, so setting
                            // tmpList to null skips a pointless reassignment; only a newly created
                            // list is stored into RankRewards.
                            tmpList = (origList == tmpList) ? null : tmpList;
                            if (tmpList != null) { obj.RankRewards = tmpList; }
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // Unknown field numbers are skipped according to their wire type,
                            // which lets messages carrying fields this reader does not know still
                            // decode.
                            source.SkipField();
                            continue;
                        }
                }
            }
            // Reached when the message had no fields at all; for example, a zero-length sub-item
            // still yields a default DmsSeasonInfoDto rather than null.
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonInfoDto();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes a DmsSeasonPlayerDto as four numeric fields. All four are written
        /// unconditionally, so a zero value still costs a header plus a value byte. obj must be
        /// non-null, since obj.GetType() on null throws NullReferenceException before anything is
        /// written.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.DmsSeasonPlayerDto obj, ProtoWriter dest)
        {
            global::System.Type type;
            // Only the exact type is accepted; a derived instance makes ThrowUnexpectedSubtype
            // throw, because the fields listed here would silently drop anything a subclass adds.
            if ((type = obj.GetType()) != typeof(global::TorneVik.Dice.Common.DmsSeasonPlayerDto)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DmsSeasonPlayerDto), type); }
            global::System.Int32 val = obj.TotalMastersDefeated;
            // A varint header carries (field << 3) | 0, so field 1 is the single byte 0x08;
            // TotalMastersDefeated = 5 is then written as 0x08 0x05, and a negative Int32 is
            // sign-extended and takes 10 value bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            global::System.Int32 val2 = obj.TotalRewards;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
            global::System.Double val3 = obj.AverageScore;
            // Fixed64 makes the double a fixed 8-byte little-endian value; field 3's header is (3
            // << 3) | 1 = 0x19, so AverageScore always takes 9 bytes on the wire.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(val3, dest);
            // Rank is 64-bit, and its reader uses ReadInt64; reading this field as a 32-bit value
            // would lose anything beyond the Int32 range.
            global::System.Int64 val4 = obj.Rank;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(val4, dest);
        }
        /// <summary>
        /// Reads a DmsSeasonPlayerDto, merging into obj if supplied; fields 1 to 4 mirror the Write
        /// overload above, and the field numbers and wire types here must stay in step with it.
        /// </summary>
        static global::TorneVik.Dice.Common.DmsSeasonPlayerDto Read(global::TorneVik.Dice.Common.DmsSeasonPlayerDto obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                int tmp;
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonPlayerDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // The shared tmp local serves only the two Int32 fields; the double
                            // and long cases use their own locals because their types differ.
                            tmp = source.ReadInt32();
                            obj.TotalMastersDefeated = tmp;
                            continue;
                        }
                    case 2:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonPlayerDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadInt32();
                            obj.TotalRewards = tmp;
                            continue;
                        }
                    case 3:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonPlayerDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // ReadDouble expects the 8-byte Fixed64 encoding that Write uses for
                            // AverageScore.
                            var val = source.ReadDouble();
                            obj.AverageScore = val;
                            continue;
                        }
                    case 4:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonPlayerDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            var val = source.ReadInt64();
                            obj.Rank = val;
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonPlayerDto();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonPlayerDto();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes a DmsSeasonsResponse as repeated field 1, one length-delimited sub-message per
        /// DmsSeasonDto in ActiveSeasons, in list order. An empty list and a null list both produce
        /// no bytes, so a reader cannot tell them apart.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.DmsSeasonsResponse obj, ProtoWriter dest)
        {
            global::System.Type type;
            if ((type = obj.GetType()) != typeof(global::TorneVik.Dice.Common.DmsSeasonsResponse)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DmsSeasonsResponse), type); }
            global::System.Collections.Generic.List<global::TorneVik.Dice.Common.DmsSeasonDto> val;
            // A null ActiveSeasons is skipped entirely rather than written as an empty field.
            if ((val = obj.ActiveSeasons) != null)
            {
                global::System.Collections.Generic.List<global::TorneVik.Dice.Common.DmsSeasonDto> colTmp;
                // The list's enumerator throws InvalidOperationException if ActiveSeasons is
                // changed while it is being written, so the list must not be modified during
                // serialization.
                var enuTmp = (colTmp = val).GetEnumerator();
                try
                {
                    global::TorneVik.Dice.Common.DmsSeasonDto nestedVal;
                    while (enuTmp.MoveNext())
                    {
                        nestedVal = enuTmp.Current;
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                        // StartSubItem opens a length-prefixed region for one season; each element
                        // is passed so protobuf-net can detect an object that nests itself, and
                        // the region must be closed by the matching EndSubItem.
                        var token2 = global::ProtoBuf.ProtoWriter.StartSubItem(nestedVal, dest);
                        global::Dice.Client.Serializers.Write(nestedVal, dest);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
                    }
                }
                finally
                {
                    // Disposing in finally releases the enumerator even when writing a season
                    // throws partway through the list.
                    enuTmp.Dispose();
                }
            }
        }
        /// <summary>
        /// Reads a DmsSeasonsResponse, appending each field-1 sub-message to ActiveSeasons; other
        /// fields are skipped. Like the readers above, it returns a new instance when the input has
        /// no fields.
        /// </summary>
        static global::TorneVik.Dice.Common.DmsSeasonsResponse Read(global::TorneVik.Dice.Common.DmsSeasonsResponse obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // Existing ActiveSeasons entries are kept and new seasons are appended
                            // after them, so reading into a reused response object accumulates
                            // seasons across reads.
                            var tmpList = obj.ActiveSeasons;
                            var origList = tmpList;
                            if (tmpList == null)
                            {
                                tmpList = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.DmsSeasonDto>();
                            }
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                var objList = tmpList;
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Passing null makes each DmsSeasonDto a fresh object rather than
                                // a merge into an earlier element.
                                var sub = global::Dice.Client.Serializers.Read((global::TorneVik.Dice.Common.DmsSeasonDto)null, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                objList.Add(sub);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // Only a list created here is assigned back; a list that already
                            // existed was filled in place.
                            tmpList = (origList == tmpList) ? null : tmpList;
                            if (tmpList != null) { obj.ActiveSeasons = tmpList; }
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.DmsSeasonsResponse();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes the Response wrapper around DmsSeasonsResponse: field 1 Error, field 2 IsSuccess,
        /// field 3 Trace and field 101 Data. The object fields are optional, and IsSuccess is
        /// always written. The header for field 101 is (101 &lt;&lt; 3) | 2 = 810, which as a
        /// varint takes two bytes, 0xAA 0x06.
        /// </summary>
        static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse> obj, ProtoWriter dest)
        {
            global::System.Type type;
            if ((type = obj.GetType()) != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>), type); }
            global::TorneVik.Common.Error val;
            // Error is written only when present, as a nested sub-message encoded by the Error
            // overload of Write.
            if ((val = obj.Error) != null)
            {
                var token2 = default(global::ProtoBuf.SubItemToken);
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                token2 = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                global::Dice.Client.Serializers.Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
            }
            // IsSuccess is always emitted, as varint 0 or 1, so even a false value appears on the
            // wire.
            global::System.Boolean val2 = obj.IsSuccess;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(val2, dest);
            global::System.String val3;
            // A null Trace is omitted; the reader then leaves Trace as the new or passed-in object
            // had it.
            if ((val3 = obj.Trace) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
            }
            global::TorneVik.Dice.Common.DmsSeasonsResponse val4;
            if ((val4 = obj.Data) != null)
            {
                var token = default(global::ProtoBuf.SubItemToken);
                // Data uses field 101, and the reader's case 101 must use the same number for the
                // payload to be recognised; with any other number the reader would skip it as
                // unknown.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(val4, dest);
                global::Dice.Client.Serializers.Write(val4, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Reads a Response wrapper for DmsSeasonsResponse, merging each nested Error and Data into
        /// the instance obj already holds, so repeated occurrences of field 1 or 101 combine into
        /// one object rather than the last one winning.
        /// </summary>
        static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse> obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                global::ProtoBuf.SubItemToken sub;
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // The current Error, possibly null, is handed to the nested Read,
                            // which fills it in place or creates a new one; for example, an
                            // existing Error keeps fields the stream does not resend.
                            var tmp = obj.Error;
                            sub = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var term = global::Dice.Client.Serializers.Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(sub, source);
                            global::TorneVik.Common.Error tmp2;
                            // The property is set only when the nested Read returned an object, so
                            // a null result cannot wipe an existing Error.
                            if ((tmp2 = term) != null) { obj.Error = tmp2; }
                            continue;
                        }
                    case 2:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // ReadBoolean reads the varint written by WriteBoolean; when field 2
                            // is absent, IsSuccess keeps whatever the new or passed-in object
                            // already had.
                            var val2 = source.ReadBoolean();
                            obj.IsSuccess = val2;
                            continue;
                        }
                    case 3:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            var tmp3 = source.ReadString();
                            // As with the other strings, a null read keeps any existing Trace.
                            if (tmp3 != null) { obj.Trace = tmp3; }
                            continue;
                        }
                    case 101:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // Data merges the same way as Error: an existing DmsSeasonsResponse is
                            // extended, so its ActiveSeasons list gains the incoming seasons.
                            var tmp = obj.Data;
                            sub = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var term = global::Dice.Client.Serializers.Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(sub, source);
                            global::TorneVik.Dice.Common.DmsSeasonsResponse tmp2;
                            if ((tmp2 = term) != null) { obj.Data = tmp2; }
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DmsSeasonsResponse>();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes a DoOverMutateGameRequest: GameId as field 1 when non-null, then BonusRollsSpent
        /// as field 201. The field-201 header is 201 &lt;&lt; 3 = 1608, which as a varint takes two
        /// bytes, 0xC8 0x0C.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.DoOverMutateGameRequest obj, ProtoWriter dest)
        {
            global::System.Type type;
            if ((type = obj.GetType()) != typeof(global::TorneVik.Dice.Common.DoOverMutateGameRequest)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DoOverMutateGameRequest), type); }
            global::System.String val;
            if ((val = obj.GameId) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
            // BonusRollsSpent is written even when it is 0, so the request always carries an
            // explicit count.
            global::System.Int32 val2 = obj.BonusRollsSpent;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(201, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
        }
        /// <summary>
        /// Reads a DoOverMutateGameRequest; only fields 1 and 201 are recognised, and fields 2 to
        /// 200 or any other number are skipped.
        /// </summary>
        static global::TorneVik.Dice.Common.DoOverMutateGameRequest Read(global::TorneVik.Dice.Common.DoOverMutateGameRequest obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string tmp;
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DoOverMutateGameRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadString();
                            if (tmp != null) { obj.GameId = tmp; }
                            continue;
                        }
                    // The number here must match the 201 used in Write; the two numbers are not
                    // derived from anything shared, so changing one side alone makes the value
                    // land in the default branch and be skipped.
                    case 201:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DoOverMutateGameRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            var val = source.ReadInt32();
                            obj.BonusRollsSpent = val;
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.DoOverMutateGameRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.DoOverMutateGameRequest();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes EquippedVanityItemsModel.Items, a string-to-string dictionary, as repeated field
        /// 1; each entry is its own sub-message encoded by the KeyValuePair&lt;string, string&gt;
        /// overload. The entry order follows the dictionary's enumeration order, and a null
        /// dictionary writes nothing.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.EquippedVanityItemsModel obj, ProtoWriter dest)
        {
            global::System.Type type;
            if ((type = obj.GetType()) != typeof(global::TorneVik.Dice.Common.EquippedVanityItemsModel)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.EquippedVanityItemsModel), type); }
            global::System.Collections.Generic.Dictionary<string, string> val;
            if ((val = obj.Items) != null)
            {
                global::System.Collections.Generic.Dictionary<string, string> colTmp;
                var enuTmp = (colTmp = val).GetEnumerator();
                try
                {
                    global::System.Collections.Generic.KeyValuePair<string, string> nestedVal;
                    while (enuTmp.MoveNext())
                    {
                        nestedVal = enuTmp.Current;
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                        // The instance argument is null because each entry is a KeyValuePair
                        // struct with no object identity to track, unlike the list elements in the
                        // other writers.
                        var token2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                        // This resolves to the KeyValuePair<string, string> overload of Write,
                        // which writes the key and value inside the sub-item just opened.
                        global::Dice.Client.Serializers.Write(nestedVal, dest);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
                    }
                }
                finally
                {
                    enuTmp.Dispose();
                }
            }
        }
        /// <summary>
        /// Reads EquippedVanityItemsModel, adding each field-1 entry into Items. An existing
        /// dictionary is extended in place, and a new one is created only when Items was null.
        /// </summary>
        static global::TorneVik.Dice.Common.EquippedVanityItemsModel Read(global::TorneVik.Dice.Common.EquippedVanityItemsModel obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.EquippedVanityItemsModel();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            var tmpList = obj.Items;
                            var origList = tmpList;
                            if (tmpList == null)
                            {
                                tmpList = new global::System.Collections.Generic.Dictionary<string, string>();
                            }
                            int fieldNumber = source.FieldNumber;
                            // Entries are added through ICollection<KeyValuePair>.Add, which on a
                            // Dictionary throws ArgumentException for a key already present; so a
                            // stream repeating a key, or a key that is already in a reused Items
                            // dictionary, makes the read fail instead of overwriting.
                            do
                            {
                                var objList = tmpList;
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // A default pair is passed because KeyValuePair is a struct and
                                // cannot be merged into; the nested Read returns the decoded pair.
                                var sub = global::Dice.Client.Serializers.Read(default(global::System.Collections.Generic.KeyValuePair<string, string>), source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, string>>)objList).Add(sub);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // As with the lists, a dictionary that existed before was filled in
                            // place, and only a newly created one is assigned to Items.
                            tmpList = (origList == tmpList) ? null : tmpList;
                            if (tmpList != null) { obj.Items = tmpList; }
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.EquippedVanityItemsModel();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.EquippedVanityItemsModel();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes a FinalizeGameRequest, whose only field is GameId as field 1; a null GameId makes
        /// this an empty message.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.FinalizeGameRequest obj, ProtoWriter dest)
        {
            global::System.Type type;
            if ((type = obj.GetType()) != typeof(global::TorneVik.Dice.Common.FinalizeGameRequest)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.FinalizeGameRequest), type); }
            global::System.String val;
            if ((val = obj.GameId) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
        }
        /// <summary>
        /// Reads a FinalizeGameRequest; an empty message yields an instance whose GameId keeps its
        /// constructed value, because the null guard leaves it untouched.
        /// </summary>
        static global::TorneVik.Dice.Common.FinalizeGameRequest Read(global::TorneVik.Dice.Common.FinalizeGameRequest obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                string tmp;
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            tmp = source.ReadString();
                            if (tmp != null) { obj.GameId = tmp; }
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameRequest();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
        /// <summary>
        /// Writes a FinalizeGameResponse: the Game and TowerStatus sub-messages when non-null, then
        /// GlobalBonusRollCount as field 3. Game and TowerStatus are encoded by their own Write
        /// overloads inside length-prefixed sub-items.
        /// </summary>
        static void Write(global::TorneVik.Dice.Common.FinalizeGameResponse obj, ProtoWriter dest)
        {
            global::System.Type type;
            if ((type = obj.GetType()) != typeof(global::TorneVik.Dice.Common.FinalizeGameResponse)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.FinalizeGameResponse), type); }
            global::TorneVik.Dice.Common.GameModel val;
            if ((val = obj.Game) != null)
            {
                var token2 = default(global::ProtoBuf.SubItemToken);
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                token2 = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                global::Dice.Client.Serializers.Write(val, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
            }
            global::TorneVik.Dice.Common.TowerStatusModel val2;
            if ((val2 = obj.TowerStatus) != null)
            {
                var token = default(global::ProtoBuf.SubItemToken);
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(val2, dest);
                global::Dice.Client.Serializers.Write(val2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            // GlobalBonusRollCount is written unconditionally; a count of 7 becomes the bytes 0x18
            // 0x07, since field 3's varint header is (3 << 3) | 0 = 0x18.
            global::System.Int32 val3 = obj.GlobalBonusRollCount;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
        }
        /// <summary>
        /// Reads a FinalizeGameResponse, merging Game and TowerStatus into any instances obj
        /// already has and setting GlobalBonusRollCount from field 3.
        /// </summary>
        static global::TorneVik.Dice.Common.FinalizeGameResponse Read(global::TorneVik.Dice.Common.FinalizeGameResponse obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                global::ProtoBuf.SubItemToken sub;
                switch (num)
                {
                    case 1:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // Passing the current Game lets the nested Read update it in place, so
                            // fields not present in this occurrence keep their earlier values.
                            var tmp = obj.Game;
                            sub = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var term = global::Dice.Client.Serializers.Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(sub, source);
                            global::TorneVik.Dice.Common.GameModel tmp2;
                            if ((tmp2 = term) != null) { obj.Game = tmp2; }
                            continue;
                        }
                    case 2:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            var tmp = obj.TowerStatus;
                            sub = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var term = global::Dice.Client.Serializers.Read(tmp, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(sub, source);
                            global::TorneVik.Dice.Common.TowerStatusModel tmp2;
                            if ((tmp2 = term) != null) { obj.TowerStatus = tmp2; }
                            continue;
                        }
                    case 3:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            // A missing field 3 leaves GlobalBonusRollCount as the new or
                            // passed-in object had it, because no default is assigned here.
                            var val = source.ReadInt32();
                            obj.GlobalBonusRollCount = val;
                            continue;
                        }
                    default:
                        {
                            if ((object)obj == null)
                            {
                                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                                obj = __newInstance;
                            }
                            source.SkipField();
                            continue;
                        }
                }
            }
            // Guarantees a non-null result when the input has no fields, matching the other
            // readers.
            if ((object)obj == null)
            {
                var __newInstance = new global::TorneVik.Dice.Common.FinalizeGameResponse();
                global::ProtoBuf.ProtoReader.NoteObject(__newInstance, source);
                obj = __newInstance;
            }
            return obj;
        }
    }
}
