/*
 * Converts key/value pairs and one leaderboard entry type to and from protobuf for a protobuf-net
 * TypeModel, by hand, one field at a time. Each pair is encoded as a small message with the key in
 * field 1 and the value in field 2, and each Write has a matching Read that walks the same field
 * numbers. Nested objects are framed with StartSubItem/EndSubItem tokens and handed to other Write
 * and Read overloads of the same partial class, which C# picks by the static type of the argument.
 * Reads start from the value passed in and overwrite only what appears on the wire, so a caller
 * can merge into an existing instance. GetKeyImpl looks up the static knownTypes table, which maps
 * CLR types to model keys.
 */
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using TorneVik.Common;
using ProtoBuf;
using System.Security.Permissions;
using System.Security;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Returns the key stored for type in knownTypes, or -1 when the type is absent;
        /// TryGetValue means an unknown type gives -1 and never throws.
        /// </summary>
        protected override int GetKeyImpl(System.Type type)
        {
            int key;
            return knownTypes.TryGetValue(type, out key) ? key : -1;
        }

        /// <summary>
        /// Static, so one table serves every Serializers instance; within these members it is only
        /// read, by GetKeyImpl.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
        /// <summary>
        /// Rebuilds a string-keyed pair from a sub-message. It starts from the key and value
        /// already in __value, so any field missing from the wire keeps its incoming value. It
        /// returns a new pair because KeyValuePair has no setters.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto> Read(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto> __value, global::ProtoBuf.ProtoReader source)
        {
            string key = __value.Key;
            TorneVik.Dice.Common.DiceCommodityDto value = __value.Value;
            int num;
            // ReadFieldHeader returns the next field number, and zero or less once the current
            // message or sub-item has ended, which stops the loop.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            string stringValue = source.ReadString();
                            // A null read leaves the previous key in place; for a default incoming
                            // pair, that previous key is null.
                            key = (((object)stringValue) == null) ? key : stringValue;
                            break;
                        }
                    case 2:
                        {
                            TorneVik.Dice.Common.DiceCommodityDto objValue = value;
                            // The token brackets the length-delimited value so the nested Read
                            // stops at its end; EndSubItem must get this same token, or the
                            // reader's position and nesting fall out of step.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing the current value lets the nested Read fill in an existing
                            // DiceCommodityDto instead of building a new one.
                            TorneVik.Dice.Common.DiceCommodityDto obj = Read(objValue, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            // A null result from the nested Read keeps the value the pair already
                            // had.
                            value = (((object)obj) == null) ? value : obj;
                            break;
                        }
                    // Any unrecognised field number is skipped rather than rejected, so a message
                    // with extra fields can still be read.
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto>(key, value);
            return __value;
        }
        /// <summary>
        /// Writes the pair as field 1 (string key) and field 2 (length-delimited AcceptAidResult).
        /// A null key or value is left out, and the matching Read then keeps whatever the caller
        /// passed in for that part.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.AcceptAidResult> __value, global::ProtoBuf.ProtoWriter dest)
        {
            string key = __value.Key;
            if (((object)key) != null)
            {
                // WireType.String is the protobuf length-delimited type, so the header for field 1
                // is (1 << 3) | 2 = 10.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            var value = __value.Value;
            if (((object)value) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                // EndSubItem closes the length-prefixed block opened here once the nested Write
                // has finished, so the two calls must stay paired around it with the same token.
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                Write(value, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Same merge rules as the DiceCommodityDto pair reader, with AcceptAidResult as the value
        /// type.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.AcceptAidResult> Read(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.AcceptAidResult> __value, global::ProtoBuf.ProtoReader source)
        {
            string key = __value.Key;
            TorneVik.Dice.Common.AcceptAidResult value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            string stringValue = source.ReadString();
                            key = (((object)stringValue) == null) ? key : stringValue;
                            break;
                        }
                    case 2:
                        {
                            TorneVik.Dice.Common.AcceptAidResult objValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.AcceptAidResult obj = Read(objValue, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            value = (((object)obj) == null) ? value : obj;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.AcceptAidResult>(key, value);
            return __value;
        }
        /// <summary>
        /// The int key is always written, even when zero, because there is no default check on it.
        /// Key 0 therefore costs two bytes: header 8 ((1 &lt;&lt; 3) | 0) and varint 0.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<TorneVik.Dice.Common.Roll>> __value, global::ProtoBuf.ProtoWriter dest)
        {
            int key = __value.Key;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(key, dest);
            var values = __value.Value;
            // A null list writes nothing for field 2, and neither does an empty list. On a read
            // that starts from a default pair, both come back as a null list.
            if (((object)values) != null)
            {
                // Each Roll becomes its own field-2 entry with its own length prefix, so the list
                // is encoded as repeated, unpacked sub-messages in list order.
                foreach (var value in values)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads an int key and a list of Roll sub-messages into a new pair, reusing the incoming
        /// list if there is one.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<TorneVik.Dice.Common.Roll>> Read(System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<TorneVik.Dice.Common.Roll>> __value, global::ProtoBuf.ProtoReader source)
        {
            int key = __value.Key;
            System.Collections.Generic.List<TorneVik.Dice.Common.Roll> value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // Field 1 is a plain varint Int32; if it is absent, the key stays at
                            // the incoming value, which is 0 for a default pair.
                            key = source.ReadInt32();
                            break;
                        }
                    case 2:
                        {
                            var __oldvalue = value;
                            // An existing list from the caller is appended to rather than
                            // replaced; only a null list is created fresh.
                            if (value == null) value = new System.Collections.Generic.List<TorneVik.Dice.Common.Roll>();
                            // FieldNumber is the number of the header just read, kept so the
                            // do-while can tell further entries of this field from other fields.
                            int fieldNumber = source.FieldNumber;
                            // TryReadFieldHeader consumes the next header only when it has this
                            // field number, so a run of consecutive Roll entries is read in this
                            // one inner loop. If other fields come between entries, the outer
                            // switch reaches case 2 again and appends to the same, now non-null
                            // list.
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Each element starts from a null object, so every Roll is a fresh
                                // instance and no earlier entry is merged into.
                                TorneVik.Dice.Common.Roll obj = Read((TorneVik.Dice.Common.Roll)null, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                value.Add(obj);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // Either way, value ends up as the list just filled: when the list was
                            // reused, __newvalue is null and value stays; otherwise __newvalue is
                            // that same new list.
                            var __newvalue = (object)__oldvalue == (object)value ? null : value;
                            value = __newvalue == null ? value : __newvalue;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<TorneVik.Dice.Common.Roll>>(key, value);
            return __value;
        }
        /// <summary>
        /// Writes a LeaderboardEntry&lt;DiceUserInfo&gt; field by field. Numeric fields equal to
        /// zero are left off the wire, so reading such an entry back leaves those properties at
        /// whatever a new instance starts with. For UserId 0, Rank 5, DisplayRank 0, Score 0 and no
        /// Player, only fields 2 and 3 are written.
        /// </summary>
        static void Write(TorneVik.Common.LeaderboardEntry<DiceUserInfo> obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Any derived runtime type is rejected through ThrowUnexpectedSubtype, because this
            // writer emits only the five fields declared here.
            if (obj.GetType() != typeof(TorneVik.Common.LeaderboardEntry<DiceUserInfo>)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.LeaderboardEntry<DiceUserInfo>), obj.GetType());
            int userId = obj.UserId;
            if ((userId) != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(userId, dest);
            }
            long rank = obj.Rank;
            if ((rank) != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(rank, dest);
            }
            // DisplayRank is nullable, so it is tested for null rather than zero: a DisplayRank of
            // 0 is still written as field 3, while null writes nothing.
            long? displayRank = obj.DisplayRank;
            if (displayRank != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                // GetValueOrDefault yields the stored number here, since null was ruled out just
                // above.
                global::ProtoBuf.ProtoWriter.WriteInt64(displayRank.GetValueOrDefault(), dest);
            }
            long score = obj.Score;
            if ((score) != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt64(score, dest);
            }
            TorneVik.Dice.Common.DiceUserInfo player = obj.Player;
            // Player is nested as length-delimited field 5 and handled by the DiceUserInfo Write
            // overload.
            if (((object)player) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(player, dest);
                Write(player, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Builds or fills a LeaderboardEntry from fields 1 to 5. A non-null obj passed in is
        /// updated in place, and fields absent from the wire keep their current values.
        /// </summary>
        static TorneVik.Common.LeaderboardEntry<DiceUserInfo> Read(TorneVik.Common.LeaderboardEntry<DiceUserInfo> obj, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The entry is created on the first field seen, and NoteObject registers
                        // the new instance with the reader right away, before any nested read
                        // runs. The same guard repeats in every case because any field may come
                        // first.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
                        obj.UserId = source.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
                        obj.Rank = source.ReadInt64();
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
                        // Wrapping the number in long? marks DisplayRank as present, so a wire
                        // value of 0 reads back as 0, not null.
                        obj.DisplayRank = new long?(source.ReadInt64());
                        break;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
                        obj.Score = source.ReadInt64();
                        break;
                    case 5:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The current Player is passed to the nested Read so an existing
                        // DiceUserInfo is filled in; a null result leaves obj.Player untouched.
                        TorneVik.Dice.Common.DiceUserInfo objValue = obj.Player;
                        TorneVik.Dice.Common.DiceUserInfo objectValue = Read(objValue, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if (((object)objectValue) != null) obj.Player = objectValue;
                        break;
                    default:
                        // Unknown fields also trigger creation, so a message holding only unknown
                        // fields still yields an entry.
                        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
                        source.SkipField(); 
                        break;
                }
            }
            // An empty sub-message never enters the loop body, so this last guard makes the method
            // return a new entry instead of null when obj came in null.
            if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.LeaderboardEntry<DiceUserInfo>(), source);
            return obj;
        }
        /// <summary>
        /// Same layout as the int-keyed Roll list writer, except that the key is a string and is
        /// left out when null; each RewardModel goes out as its own field-2 sub-message.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<TorneVik.Common.RewardModel>> __value, global::ProtoBuf.ProtoWriter dest)
        {
            string key = __value.Key;
            if (((object)key) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            var values = __value.Value;
            if (((object)values) != null)
            {
                foreach (var value in values)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads a string key and appends RewardModel entries to the incoming list, creating the
        /// list only when it is null; a null key string keeps the previous key.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<TorneVik.Common.RewardModel>> Read(System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<TorneVik.Common.RewardModel>> __value, global::ProtoBuf.ProtoReader source)
        {
            string key = __value.Key;
            System.Collections.Generic.List<TorneVik.Common.RewardModel> value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            string stringValue = source.ReadString();
                            key = (((object)stringValue) == null) ? key : stringValue;
                            break;
                        }
                    case 2:
                        {
                            var __oldvalue =  value;
                            if (value == null) value = new System.Collections.Generic.List<TorneVik.Common.RewardModel>();
                            int fieldNumber = source.FieldNumber;
                            // As in the Roll reader, consecutive field-2 entries are read here,
                            // and later non-consecutive ones append to the same list through the
                            // outer switch.
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                TorneVik.Common.RewardModel obj = Read((TorneVik.Common.RewardModel)null, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                value.Add(obj);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // Both branches leave value as the list just filled, whether it was
                            // reused or newly created.
                            var __newvalue = (object)__oldvalue == (object)value ? null : value;
                            value = __newvalue == null ? value : __newvalue;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<TorneVik.Common.RewardModel>>(key, value);
            return __value;
        }
        /// <summary>
        /// String key and a single nested UserMazeCellDto value, written as fields 1 and 2; each is
        /// skipped when null.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeCellDto> __value, global::ProtoBuf.ProtoWriter dest)
        {
            string key = __value.Key;
            if (((object)key) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            var value = __value.Value;
            if (((object)value) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                Write(value, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Merges into the incoming UserMazeCellDto through its own Read overload; a field 2 that
        /// yields null keeps the earlier value.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeCellDto> Read(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeCellDto> __value, global::ProtoBuf.ProtoReader source)
        {
            string key = __value.Key;
            TorneVik.Dice.Common.Maze.UserMazeCellDto value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            string stringValue = source.ReadString();
                            key = (((object)stringValue) == null) ? key : stringValue;
                            break;
                        }
                    case 2:
                        {
                            TorneVik.Dice.Common.Maze.UserMazeCellDto objValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.Maze.UserMazeCellDto obj = Read(objValue, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            value = (((object)obj) == null) ? value : obj;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeCellDto>(key, value);
            return __value;
        }
        /// <summary>
        /// Same pattern as the UserMazeCellDto pair writer, for UserMazeRewardProgressDto values.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto> __value, global::ProtoBuf.ProtoWriter dest)
        {
            string key = __value.Key;
            if (((object)key) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            var value = __value.Value;
            if (((object)value) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                Write(value, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Reads a string key and merges field 2 into the incoming UserMazeRewardProgressDto; null
        /// results keep the earlier key or value.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto> Read(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto> __value, global::ProtoBuf.ProtoReader source)
        {
            string key = __value.Key;
            TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            string stringValue = source.ReadString();
                            key = (((object)stringValue) == null) ? key : stringValue;
                            break;
                        }
                    case 2:
                        {
                            TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto objValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto obj = Read(objValue, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            value = (((object)obj) == null) ? value : obj;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.Maze.UserMazeRewardProgressDto>(key, value);
            return __value;
        }
        /// <summary>
        /// The key is always written as varint field 1; the value goes out as a length-delimited
        /// string in field 2 only when non-null. For (7, "a") the bytes are 08 07 12 01 61, where
        /// 0x12 = (2 &lt;&lt; 3) | 2.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<int, string> __value, global::ProtoBuf.ProtoWriter dest)
        {
            int key = __value.Key;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(key, dest);
            string value = __value.Value;
            if (((object)value) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(value, dest);
            }
        }
        /// <summary>
        /// A missing field 2 or a null string leaves the value as passed in, so (7, null) written
        /// and then read from a default pair comes back as (7, null).
        /// </summary>
        static System.Collections.Generic.KeyValuePair<int, string> Read(System.Collections.Generic.KeyValuePair<int, string> __value, global::ProtoBuf.ProtoReader source)
        {
            int key = __value.Key;
            string value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            key = source.ReadInt32();
                            break;
                        }
                    case 2:
                        {
                            string stringValue = source.ReadString();
                            value = (((object)stringValue) == null) ? value : stringValue;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<int, string>(key, value);
            return __value;
        }
        /// <summary>
        /// String key and a nested RollCategoryStat value as fields 1 and 2; each is skipped when
        /// null.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.RollCategoryStat> __value, global::ProtoBuf.ProtoWriter dest)
        {
            string key = __value.Key;
            if (((object)key) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            var value = __value.Value;
            if (((object)value) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                Write(value, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Merges field 2 into the incoming RollCategoryStat; unknown fields are skipped and null
        /// results keep the earlier values.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.RollCategoryStat> Read(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.RollCategoryStat> __value, global::ProtoBuf.ProtoReader source)
        {
            string key = __value.Key;
            TorneVik.Dice.Common.RollCategoryStat value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            string stringValue = source.ReadString();
                            key = (((object)stringValue) == null) ? key : stringValue;
                            break;
                        }
                    case 2:
                        {
                            TorneVik.Dice.Common.RollCategoryStat objValue = value;
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            TorneVik.Dice.Common.RollCategoryStat obj = Read(objValue, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            value = (((object)obj) == null) ? value : obj;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.RollCategoryStat>(key, value);
            return __value;
        }
        /// <summary>
        /// The enum key is cast to int and always written as varint field 1, so the enum member
        /// with value 0 still puts a field on the wire; each AchievementWithProgress follows as its
        /// own field-2 sub-message.
        /// </summary>
        static void Write(System.Collections.Generic.KeyValuePair<TorneVik.Common.AchievementType, System.Collections.Generic.List<TorneVik.Common.AchievementWithProgress>> __value, global::ProtoBuf.ProtoWriter dest)
        {
            var key = __value.Key;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)key, dest);
            var values = __value.Value;
            if (((object)values) != null)
            {
                foreach (var value in values)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    var token = global::ProtoBuf.ProtoWriter.StartSubItem(value, dest);
                    Write(value, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads an AchievementType key and a list of AchievementWithProgress entries into a new
        /// pair, reusing the incoming list if it is non-null.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<TorneVik.Common.AchievementType, System.Collections.Generic.List<TorneVik.Common.AchievementWithProgress>> Read(System.Collections.Generic.KeyValuePair<TorneVik.Common.AchievementType, System.Collections.Generic.List<TorneVik.Common.AchievementWithProgress>> __value, global::ProtoBuf.ProtoReader source)
        {
            TorneVik.Common.AchievementType key = __value.Key;
            System.Collections.Generic.List<TorneVik.Common.AchievementWithProgress> value = __value.Value;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // The int is cast back to AchievementType with no range check, so a
                            // number with no matching enum member is kept as that raw value.
                            key = (TorneVik.Common.AchievementType)source.ReadInt32();
                            break;
                        }
                    case 2:
                        {
                            var __oldvalue = value;
                            if (value == null) value = new System.Collections.Generic.List<TorneVik.Common.AchievementWithProgress>();
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                // Each entry starts from a null object, so entries are fresh
                                // instances appended in wire order.
                                TorneVik.Common.AchievementWithProgress obj = Read((TorneVik.Common.AchievementWithProgress)null, source);
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                value.Add(obj);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // As in the other list readers, value ends as the list just filled on
                            // both branches.
                            var __newvalue = (object)__oldvalue == (object)value ? null : value;
                            value = __newvalue == null ? value : __newvalue;
                            break;
                        }
                    default: source.SkipField(); break;
                }
            }
            __value = new System.Collections.Generic.KeyValuePair<TorneVik.Common.AchievementType, System.Collections.Generic.List<TorneVik.Common.AchievementWithProgress>>(key, value);
            return __value;
        }
        /// <summary>
        /// Returns false to the base TypeModel, which therefore does not request DateTime kind
        /// information when serializing DateTime values.
        /// </summary>
        protected override bool SerializeDateTimeKind() { return false; }
    }
    
}
