/*
 * Converts achievement objects to and from the protobuf wire format with protobuf-net's
 * ProtoReader and ProtoWriter, using one private static Read or Write overload per type, chosen by
 * the static parameter type. Response wrappers carry Error as field 1, IsSuccess as field 2, Trace
 * as field 3 and their payload as field 101. Each nested object's overload is called between
 * StartSubItem and EndSubItem, so it sees only its own length-prefixed bytes. Read methods loop
 * over field headers until the current message ends, create the target lazily, skip unknown
 * fields, and return a non-null object even for empty input. Write methods reject subclasses and
 * omit null reference members, while value members and enums are always written.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using TorneVik.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {

        /// <summary>
        /// Fills obj, or a new instance when obj is null, from the fields of the current message;
        /// the caller must already have source positioned at a message start or inside a
        /// StartSubItem. Fields may arrive in any order, and a later occurrence of a scalar field
        /// overwrites an earlier one, so a stream holding field 2 as true and then false leaves
        /// IsSuccess false.
        /// </summary>
        private static TorneVik.Common.Response<AchievementGetResponse> Read(TorneVik.Common.Response<AchievementGetResponse> obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader yields 0 when the enclosing sub-message or the stream is exhausted,
            // which ends the loop; any positive value is a field number to dispatch on.
            while((fieldNumber = source.ReadFieldHeader())>0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            // Creation waits until a field is seen and is repeated in every
                            // branch, so an existing obj passed by the caller is filled in place.
                            // NoteObject registers a new instance with the reader before any of
                            // its children are read.
                            if(obj == null) { obj = new TorneVik.Common.Response<AchievementGetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            // StartSubItem reads the length prefix and limits the reader to that
                            // many bytes. The returned token must be handed to EndSubItem after
                            // the nested Read, or the position for the following fields is wrong.
                            var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The current Error is passed in as the starting instance, so a second
                            // field 1 in the same message reaches the nested reader with the
                            // object built by the first.
                            obj.Error = (global::TorneVik.Common.Error)Read(obj.Error, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            continue;
                        }
                    case 2:
                        {
                            if(obj == null) { obj = new TorneVik.Common.Response<AchievementGetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            obj.IsSuccess = source.ReadBoolean();
                            continue;
                        }
                    case 3:
                        {
                            if(obj == null) { obj = new TorneVik.Common.Response<AchievementGetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            obj.Trace = source.ReadString();
                            continue;
                        }
                    case 101:
                        {
                            if(obj == null) { obj = new TorneVik.Common.Response<AchievementGetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Field 101 carries the typed payload, read by the
                            // AchievementGetResponse overload with the same sub-item bracketing as
                            // Error.
                            obj.Data = (global::TorneVik.Common.AchievementGetResponse)Read(obj.Data, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            continue;
                        }
                }
                // An unrecognised field number still creates the object, then SkipField discards
                // the value according to its wire type, so extra fields are dropped rather than
                // failing the read.
                if(obj == null) { obj = new TorneVik.Common.Response<AchievementGetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                source.SkipField();
            }
            // Reached when the message held no fields at all, such as a zero-length sub-item; the
            // caller then receives a new instance instead of null.
            if(obj == null) { obj = new TorneVik.Common.Response<AchievementGetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes the mode as a varint under field 1. The switch admits only Set and Increment; any
        /// other number cast to the enum falls to the default branch, where ThrowEnumException
        /// raises an error after the field header has already gone to dest.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementIncrementMode obj, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (obj)
            {
                case global::TorneVik.Common.AchievementIncrementMode.Set:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)obj, dest);
                    break;
                case global::TorneVik.Common.AchievementIncrementMode.Increment:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)obj, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
                    break;
            }
        }
        /// <summary>
        /// Maps the varint back to AchievementIncrementMode; the obj argument is never read and
        /// only selects this overload. A number matching neither Set nor Increment makes
        /// ThrowEnumException raise an error, so the default held in ret is replaced on every
        /// accepted path.
        /// </summary>
        private static global::TorneVik.Common.AchievementIncrementMode Read(global::TorneVik.Common.AchievementIncrementMode obj, global::ProtoBuf.ProtoReader source)
        {
            global::TorneVik.Common.AchievementIncrementMode ret = default(global::TorneVik.Common.AchievementIncrementMode);
            int num1 = source.ReadInt32();
            switch (num1)
            {
                case (int)global::TorneVik.Common.AchievementIncrementMode.Set: ret = global::TorneVik.Common.AchievementIncrementMode.Set; break;
                case (int)global::TorneVik.Common.AchievementIncrementMode.Increment: ret = global::TorneVik.Common.AchievementIncrementMode.Increment; break;
                default: source.ThrowEnumException(typeof(global::TorneVik.Common.AchievementIncrementMode), num1); break;
            }
            return ret;
        }
        /// <summary>
        /// Writes each achievement in Achievements as a separate field-1 sub-message, in
        /// enumeration order. A null list and an empty list both write nothing, so a reader cannot
        /// tell them apart.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementManifestResponse obj, global::ProtoBuf.ProtoWriter dest)
        {
            var tmpX = obj.GetType();
            // Only the exact declared type is accepted; an instance of a derived class makes
            // ThrowUnexpectedSubtype raise an error before any byte is written.
            if(tmpX != typeof(global::TorneVik.Common.AchievementManifestResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementManifestResponse), tmpX);
            }
            if(obj.Achievements != null)
                foreach (global::TorneVik.Common.Achievement item in obj.Achievements)
                {
                    // The header for field 1 with wire type String is the single byte 0x0A, that
                    // is (1 << 3) | 2. It is repeated once per element rather than packed.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // StartSubItem reserves the length prefix that EndSubItem completes once the
                    // nested Write has produced the element's bytes; the two calls must pair up in
                    // order.
                    var tmp = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tmp, dest);
                }
        }
        /// <summary>
        /// Rebuilds the Achievements list from the repeated field 1, accepting its entries whether
        /// they arrive together or spread among other fields.
        /// </summary>
        private static global::TorneVik.Common.AchievementManifestResponse Read(global::TorneVik.Common.AchievementManifestResponse obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader())>0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            // If obj already has a list, new elements are appended to it rather
                            // than replacing it. Only when the list is null is a fresh
                            // List<Achievement> created, and it is assigned after the elements are
                            // read.
                            var oldVal = obj.Achievements;
                            var newVal = oldVal;
                            if(newVal == null) newVal = new List<Achievement>();
                            // source.FieldNumber is the number just consumed, 1 here, captured so
                            // that TryReadFieldHeader can test whether the next header repeats it.
                            int num = source.FieldNumber;
                            do
                            {
                                var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Each element starts from null, so the Achievement overload
                                // builds a fresh instance rather than merging into a previous
                                // element.
                                newVal.Add((global::TorneVik.Common.Achievement)Read((global::TorneVik.Common.Achievement)null, source));
                                global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            } while (source.TryReadFieldHeader(num));
                            if(oldVal == null) obj.Achievements = newVal;
                            continue;
                        }
                }
                if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                source.SkipField();
            }
            if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Emits the wrapper's fields in ascending number order. Error, Trace and Data are written
        /// only when non-null, while IsSuccess is always written, so a false flag still costs the
        /// two bytes 0x10 0x00.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse> obj, global::ProtoBuf.ProtoWriter dest)
        {
            var tmpX = obj.GetType();
            if(tmpX != typeof(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>), tmpX);
            }
            // Error is a nested message, so its bytes are length-prefixed by the StartSubItem and
            // EndSubItem pair around the Error overload.
            if(obj.Error != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                var tmp = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Error, dest);
                Write(obj.Error, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp, dest);
            }
            // The header for field 2 as a varint is 0x10; a true value follows as 0x01.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(obj.IsSuccess, dest);
            if(obj.Trace != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.Trace, dest);
            }
            if(obj.Data != null)
            {
                // Field 101 with wire type String encodes its key (101 << 3) | 2 = 810 as the
                // two-byte varint 0xAA 0x06. Fields 1 to 15 need only one byte for their key.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                var tmp = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Data, dest);
                Write(obj.Data, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp, dest);
            }
        }
        /// <summary>
        /// Mirrors the Write above field for field, and both must keep the numbers 1, 2, 3 and 101
        /// aligned, because a number this reader does not know is skipped instead of being
        /// assigned.
        /// </summary>
        private static global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse> Read(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse> obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader())>0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            obj.Error = (global::TorneVik.Common.Error)Read(obj.Error, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            continue;
                        }
                    case 2:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            obj.IsSuccess = source.ReadBoolean();
                            continue;
                        }
                    case 3:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            obj.Trace = source.ReadString();
                            continue;
                        }
                    case 101:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The payload goes through the AchievementManifestResponse overload.
                            // If Data was already set by an earlier field 101, its existing list
                            // is appended to.
                            obj.Data = (global::TorneVik.Common.AchievementManifestResponse)Read(obj.Data, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            continue;
                        }
                }
                if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                source.SkipField();
            }
            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes each AchievementDto as its own field-1 sub-message, then Version as a
        /// length-prefixed UTF-8 string in field 2 when non-null. An empty Version is still
        /// written, as header 0x12 followed by length 0.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementManifestResponseV2 obj, global::ProtoBuf.ProtoWriter dest)
        {
            var tmpX = obj.GetType();
            if(tmpX != typeof(global::TorneVik.Common.AchievementManifestResponseV2))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementManifestResponseV2), tmpX);
            }
            if(obj.Achievements != null)
                foreach (global::TorneVik.Common.AchievementDto item in obj.Achievements)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    var tmp = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tmp, dest);
                }
            if(obj.Version != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.Version, dest);
            }
        }
        /// <summary>
        /// Uses the same accumulation as the first manifest reader, with AchievementDto elements,
        /// plus Version from field 2. A later Version replaces an earlier one, while achievements
        /// keep accumulating.
        /// </summary>
        private static global::TorneVik.Common.AchievementManifestResponseV2 Read(global::TorneVik.Common.AchievementManifestResponseV2 obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader())>0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponseV2(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var oldVal = obj.Achievements;
                            var newVal = oldVal;
                            // A null list is replaced by a new List<AchievementDto>; an existing
                            // one receives the decoded elements in wire order.
                            if(newVal == null) newVal = new List<AchievementDto>();
                            int num = source.FieldNumber;
                            do
                            {
                                var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Every element is read into a fresh AchievementDto, so list
                                // entries never share an instance.
                                newVal.Add((global::TorneVik.Common.AchievementDto)Read((global::TorneVik.Common.AchievementDto)null, source));
                                global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            } while (source.TryReadFieldHeader(num));
                            if(oldVal == null) obj.Achievements = newVal;
                            continue;
                        }
                    case 2:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponseV2(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            // A missing field 2 never reaches this branch, so Version then keeps
                            // whatever value the instance already had.
                            obj.Version = source.ReadString();
                            continue;
                        }
                }
                if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponseV2(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                source.SkipField();
            }
            if(obj == null) { obj = new global::TorneVik.Common.AchievementManifestResponseV2(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Uses the same wrapper layout as the other manifest response; only the payload overload
        /// used for the field-101 sub-message differs.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2> obj, global::ProtoBuf.ProtoWriter dest)
        {
            var tmpX = obj.GetType();
            if(tmpX != typeof(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>), tmpX);
            }
            if(obj.Error != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                var tmp = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Error, dest);
                Write(obj.Error, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp, dest);
            }
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(obj.IsSuccess, dest);
            if(obj.Trace != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(obj.Trace, dest);
            }
            if(obj.Data != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                var tmp = global::ProtoBuf.ProtoWriter.StartSubItem(obj.Data, dest);
                Write(obj.Data, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tmp, dest);
            }
        }
        /// <summary>
        /// Reads the V2 wrapper with the same field numbers and lazy creation as the other
        /// wrappers. Both manifest payloads use field 101, and the caller's choice of overload
        /// alone decides how that field is decoded.
        /// </summary>
        private static global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2> Read(global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2> obj, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader())>0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            obj.Error = (global::TorneVik.Common.Error)Read(obj.Error, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            continue;
                        }
                    case 2:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            obj.IsSuccess = source.ReadBoolean();
                            continue;
                        }
                    case 3:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            obj.Trace = source.ReadString();
                            continue;
                        }
                    case 101:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            obj.Data = (global::TorneVik.Common.AchievementManifestResponseV2)Read(obj.Data, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tmp, source);
                            continue;
                        }
                }
                if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                source.SkipField();
            }
            if(obj == null) { obj = new global::TorneVik.Common.Response<TorneVik.Common.AchievementManifestResponseV2>(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes Id, MetricProgress and Status unconditionally, zero values included, and ValidTo
        /// only when it has a value. For Id 7, MetricProgress 250 and no ValidTo, the output is
        /// 0x08 0x07, then 0x10 0xFA 0x01, then 0x18 followed by the status number.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementProgressDto obj, global::ProtoBuf.ProtoWriter dest)
        {
            var tmpX = obj.GetType();
            if(tmpX != typeof(global::TorneVik.Common.AchievementProgressDto))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementProgressDto), tmpX);
            }
            var tmpId = obj.Id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpId, dest);
            var tmp00 = obj.MetricProgress;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            // MetricProgress is a 64-bit varint, so a negative value is sign-extended and takes
            // ten bytes.
            global::ProtoBuf.ProtoWriter.WriteInt64(tmp00, dest);
            var tmpStatus = obj.Status;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            // Each status named in this switch writes its own underlying number. A value not named
            // here reaches the default branch and raises an error after field 3's header is
            // already written.
            switch (tmpStatus)
            {
                case global::TorneVik.Common.AchievementStatus.Incomplete:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.ReadyForCompletion:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Complete:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.ClientMarkedReadyForCompletion:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Available:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Awarded:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.CLAIMED:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Collectable:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.CollectableProcessing:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Earned:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.HasBeenClaimed:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Popped:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Rewarded:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.UNLOCKED:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                case global::TorneVik.Common.AchievementStatus.Unavailable:
                    global::ProtoBuf.ProtoWriter.WriteInt32((Int32)tmpStatus, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmpStatus);
                    break;
            }
            // ValidTo is nullable. When it is null, field 4 is omitted entirely, so reading it
            // back leaves ValidTo untouched.
            if (obj.ValidTo != null) {
                var tmp = obj.ValidTo.Value;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                // BclHelpers writes the DateTime as protobuf-net's own nested message, which is
                // why the header uses wire type String rather than a fixed-width type.
                global::ProtoBuf.BclHelpers.WriteDateTime(tmp, dest);
            }
        }
        /// <summary>
        /// Decodes Id, MetricProgress, Status and ValidTo from fields 1 to 4; scalar fields that
        /// repeat overwrite earlier values.
        /// </summary>
        private static global::TorneVik.Common.AchievementProgressDto Read(global::TorneVik.Common.AchievementProgressDto obj, global::ProtoBuf.ProtoReader source)
        {
            // tmpStatus is declared outside the loop and is assigned only from a recognised
            // number, so each accepted field 3 overwrites it and Status ends with the last value
            // on the wire.
            global::TorneVik.Common.AchievementStatus tmpStatus = default(global::TorneVik.Common.AchievementStatus);
            int fieldNumber;
            while((fieldNumber = source.ReadFieldHeader())>0)
            {
                switch (fieldNumber)
                {
                    case 1:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.AchievementProgressDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmpX = source.ReadInt32();
                            obj.Id = tmpX;
                            continue;
                        }
                    case 2:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.AchievementProgressDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            var tmpX = source.ReadInt64();
                            obj.MetricProgress = tmpX;
                            continue;
                        }
                    case 3:
                        {
                            if(obj == null) { obj = new global::TorneVik.Common.AchievementProgressDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                            int num3 = source.ReadInt32();
                            // Only numbers equal to one of the fifteen members listed here are
                            // accepted. Any other number makes ThrowEnumException raise an error,
                            // so an unrecognised status fails the whole read rather than being
                            // skipped the way unknown field numbers are.
                            switch (num3)
                            {
                                case (int)global::TorneVik.Common.AchievementStatus.Incomplete: tmpStatus = global::TorneVik.Common.AchievementStatus.Incomplete; break;
                                case (int)global::TorneVik.Common.AchievementStatus.ReadyForCompletion: tmpStatus = global::TorneVik.Common.AchievementStatus.ReadyForCompletion; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Complete: tmpStatus = global::TorneVik.Common.AchievementStatus.Complete; break;
                                case (int)global::TorneVik.Common.AchievementStatus.ClientMarkedReadyForCompletion: tmpStatus = global::TorneVik.Common.AchievementStatus.ClientMarkedReadyForCompletion; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Available: tmpStatus = global::TorneVik.Common.AchievementStatus.Available; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Awarded: tmpStatus = global::TorneVik.Common.AchievementStatus.Awarded; break;
                                case (int)global::TorneVik.Common.AchievementStatus.CLAIMED: tmpStatus = global::TorneVik.Common.AchievementStatus.CLAIMED; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Collectable: tmpStatus = global::TorneVik.Common.AchievementStatus.Collectable; break;
                                case (int)global::TorneVik.Common.AchievementStatus.CollectableProcessing: tmpStatus = global::TorneVik.Common.AchievementStatus.CollectableProcessing; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Earned: tmpStatus = global::TorneVik.Common.AchievementStatus.Earned; break;
                                case (int)global::TorneVik.Common.AchievementStatus.HasBeenClaimed: tmpStatus = global::TorneVik.Common.AchievementStatus.HasBeenClaimed; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Popped: tmpStatus = global::TorneVik.Common.AchievementStatus.Popped; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Rewarded: tmpStatus = global::TorneVik.Common.AchievementStatus.Rewarded; break;
                                case (int)global::TorneVik.Common.AchievementStatus.UNLOCKED: tmpStatus = global::TorneVik.Common.AchievementStatus.UNLOCKED; break;
                                case (int)global::TorneVik.Common.AchievementStatus.Unavailable: tmpStatus = global::TorneVik.Common.AchievementStatus.Unavailable; break;
                                default: source.ThrowEnumException(typeof(global::TorneVik.Common.AchievementStatus), num3); break;
                            }
                            obj.Status = tmpStatus;
                            continue;
                        }
                    case 4:
                    {
                        if(obj == null) { obj = new global::TorneVik.Common.AchievementProgressDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                        // ReadDateTime consumes the nested message written by
                        // BclHelpers.WriteDateTime, and the result is stored in the nullable
                        // ValidTo.
                        var tmpX = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        obj.ValidTo = tmpX;
                        continue;
                    }
                }
                if(obj == null) { obj = new global::TorneVik.Common.AchievementProgressDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
                source.SkipField();
            }
            if(obj == null) { obj = new global::TorneVik.Common.AchievementProgressDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, source); }
            return obj;
        }
        /// <summary>
        /// Writes the Progress dictionary as repeated field-1 entries, one sub-message per
        /// key/value pair, then UserAchievements as a single field-2 sub-message when it is
        /// non-null.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementProgressResponse obj, global::ProtoBuf.ProtoWriter dest)
        {
            var tmpX = obj.GetType();
            if(tmpX != typeof(global::TorneVik.Common.AchievementProgressResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementProgressResponse), tmpX);
            }
            { var tmp = obj.Progress;
                // Entries follow the dictionary's enumeration order, and a null dictionary and an
                // empty one both produce no bytes.
                if (tmp != null)
                    foreach (KeyValuePair<int, AchievementProgressDto> item in tmp)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                        // StartSubItem receives null instead of an object here. The pair overload
                        // of Write produces the entry's inner fields between this call and
                        // EndSubItem.
                        var tmpPair = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                        Write(item, dest);
                        global::ProtoBuf.ProtoWriter.EndSubItem(tmpPair, dest);
                    }
            }
            {
                // UserAchievements goes through its own overload inside one sub-message under
                // field 2, whose header is 0x12, and is skipped entirely when null.
                var tmp = obj.UserAchievements;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    var tmpSub = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                    Write(tmp, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tmpSub, dest);
                }
            }
        }
    }
}
