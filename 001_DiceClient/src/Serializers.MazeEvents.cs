/*
 * Converts the maze event messages to and from the protobuf wire format, using protobuf-net's
 * low-level ProtoWriter and ProtoReader, with one static Write and one static Read overload per
 * message type inside the partial Serializers type model. Each Write first rejects any object
 * whose runtime type is not exactly the declared type. It then emits a field header before each
 * value and wraps every nested message in StartSubItem/EndSubItem so that a length prefix
 * surrounds it. Each Read walks the field headers until the message ends, creates its target on
 * the first field and registers it with NoteObject, fills any instance passed in, and skips field
 * numbers it does not know. Both Response wrappers use the same field layout: error 1, success
 * flag 2, trace 3, payload 101.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;

namespace Dice.Client
{
    using TorneVik.Dice.Common.Maze;

    using global::ProtoBuf;
    using global::ProtoBuf.Meta;

    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Writes the wrapped maze event details response. The error is tag 1, the success flag is
        /// tag 2, the trace is tag 3 and the payload is tag 101, in that order. Null references are
        /// left out of the output, but the flag is always present.
        /// </summary>
        private static void Write(Response<MazeEventDetailsResponse> obj, ProtoWriter dest)
        {
            // The exact-type comparison means a derived class is refused before any bytes are
            // written, so none of its extra members can be dropped without notice.
            if (obj.GetType() != typeof (Response<MazeEventDetailsResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<MazeEventDetailsResponse>), obj.GetType());
            }
            // An error is written only when one exists. A reader that finds no tag 1 keeps
            // whatever Error the target already holds.
            if (obj.Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // The sub-item token records where the nested message begins. EndSubItem then goes
                // back and fills in its length, so the Write and EndSubItem calls have to stay
                // paired in this order.
                SubItemToken errorToken = ProtoWriter.StartSubItem(obj.Error, dest);
                Write(obj.Error, dest);
                ProtoWriter.EndSubItem(errorToken, dest);
            }
            // The flag is written even when false, so false takes two bytes on the wire: header
            // 0x10, which is (2 << 3) | 0, followed by 0x00. A true value is 0x10 0x01.
            bool isSuccess = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);
            // A null trace gets no header at all. An empty string, by contrast, is written as tag
            // 3 with length zero.
            global::System.String trace = obj.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }
            global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse data = obj.Data;
            if (data != null)
            {
                // Tag 101 with wire type 2 gives the header value (101 << 3) | 2 = 810. That is
                // more than 127, so it takes two varint bytes: 0xAA 0x06.
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                SubItemToken dataToken = ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                ProtoWriter.EndSubItem(dataToken, dest);
            }
        }

        /// <summary>
        /// Reads the wrapped maze event details response. When obj is non-null, the fields found
        /// overwrite its members and the same instance is returned. When obj is null, a new
        /// instance is created, so the result is never null, even for an empty message.
        /// </summary>
        private static Response<MazeEventDetailsResponse> Read(Response<MazeEventDetailsResponse> obj, ProtoReader source)
        {
            int field;
            // ReadFieldHeader returns zero when the current message or sub-item has no more bytes,
            // so the loop stops at the message boundary and not at the end of the stream.
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        // The target is created only once the first field arrives, and this same
                        // guard is repeated in every case. Tags may come in any order, so
                        // whichever tag comes first does the creation.
                        if (obj == null)
                        {
                            Response<MazeEventDetailsResponse> created = new Response<MazeEventDetailsResponse>();
                            // NoteObject registers the new instance with the reader before its
                            // fields are filled. This has to happen at creation time, because that
                            // is when the reader's object tracking expects it.
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // The current error is passed to the nested Read, so a second tag-1
                            // record merges into the same Error object and does not replace it.
                            global::TorneVik.Common.Error existingError = obj.Error;
                            SubItemToken errorToken = ProtoReader.StartSubItem(source);
                            global::TorneVik.Common.Error readError = Read(existingError, source);
                            ProtoReader.EndSubItem(errorToken, source);
                            global::TorneVik.Common.Error error = readError;
                            // The nested result is assigned only when it is non-null. That keeps
                            // an existing value when the nested read gives nothing back.
                            if (error != null) obj.Error = error;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            Response<MazeEventDetailsResponse> created = new Response<MazeEventDetailsResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Booleans are read from a varint, and any non-zero value counts as
                            // true.
                            bool isSuccess = source.ReadBoolean();
                            obj.IsSuccess = isSuccess;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            Response<MazeEventDetailsResponse> created = new Response<MazeEventDetailsResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String trace = source.ReadString();
                            // A trace that is absent or read as null leaves the earlier Trace in
                            // place. A later tag 3 replaces an earlier one, so the last one wins.
                            if (trace != null) obj.Trace = trace;
                        }
                        continue;
                    case 101:
                        if (obj == null)
                        {
                            Response<MazeEventDetailsResponse> created = new Response<MazeEventDetailsResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse existingData = obj.Data;
                            SubItemToken dataToken = ProtoReader.StartSubItem(source);
                            // The existing Data is passed in, so repeated tag-101 records
                            // accumulate into one MazeEventDetailsResponse object.
                            global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse readData = Read(existingData, source);
                            ProtoReader.EndSubItem(dataToken, source);
                            global::TorneVik.Dice.Common.Maze.MazeEventDetailsResponse data = readData;
                            if (data != null) obj.Data = data;
                        }
                        continue;
                    // Unknown tags still cause the target to be created, so a message holding only
                    // unknown fields reads as an empty object and not as null.
                    default:
                        if (obj == null)
                        {
                            Response<MazeEventDetailsResponse> created = new Response<MazeEventDetailsResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        // SkipField uses the wire type from the header to step over the value.
                        // Newer fields therefore pass through this reader without error.
                        source.SkipField();
                        continue;
                }
            }
            // This covers a zero-length message, where the loop never runs. The caller still gets
            // a fresh registered instance.
            if (obj == null)
            {
                Response<MazeEventDetailsResponse> created = new Response<MazeEventDetailsResponse>();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes a maze event in tag order 1 to 15. Strings are left out when null. The three
        /// dates and the two integer fields are always written. The map, reward progress and earned
        /// reward collections each become one repeated record per element.
        /// </summary>
        private static void Write(MazeEventDto obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (MazeEventDto))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(MazeEventDto), obj.GetType());
            }

            global::System.String id = obj.Id;
            if (id != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(id, dest);
            }
            global::System.String name = obj.Name;
            if (name != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(name, dest);
            }
            global::System.String description = obj.Description;
            if (description != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(description, dest);
            }
            // BclHelpers writes each DateTime as its own nested message, which is why these tags
            // use wire type String. Because there is no null check, default(DateTime) is written
            // as well.
            global::System.DateTime startDate = obj.StartDate;
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            BclHelpers.WriteDateTime(startDate, dest);
            global::System.DateTime warningDate = obj.WarningDate;
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            BclHelpers.WriteDateTime(warningDate, dest);
            global::System.DateTime endDate = obj.EndDate;
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            BclHelpers.WriteDateTime(endDate, dest);
            // A null dictionary and an empty one both produce no tag-7 records, so a reader cannot
            // tell the two apart.
            global::System.Collections.Generic.Dictionary<String, UserMazeCellDto> map = obj.Map;
            if (map != null)
            {
                global::System.Collections.Generic.Dictionary<String, UserMazeCellDto> cells = map;
                // Each key/value pair becomes its own tag-7 record with header 0x3A, which is (7
                // << 3) | 2. The records come out in the dictionary's enumeration order.
                foreach (global::System.Collections.Generic.KeyValuePair<String, UserMazeCellDto> cell in cells)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.String, dest);

                    // The pair is a struct, so no instance is passed to StartSubItem. The sub-item
                    // is still length-prefixed like any other nested message.
                    SubItemToken cellToken = ProtoWriter.StartSubItem(null, dest);
                    Write(cell, dest);
                    ProtoWriter.EndSubItem(cellToken, dest);
                }
            }
            global::System.Int32 currency = obj.Currency;
            // Int32 is written as a plain varint and not zig-zag encoded. A negative currency is
            // therefore sign-extended to ten bytes, while 5 takes a single byte after the header
            // 0x40.
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
            ProtoWriter.WriteInt32(currency, dest);
            global::System.Collections.Generic.Dictionary<String, UserMazeRewardProgressDto> rewardProgress = obj.RewardProgress;
            if (rewardProgress != null)
            {
                global::System.Collections.Generic.Dictionary<String, UserMazeRewardProgressDto> rewards = rewardProgress;
                foreach (global::System.Collections.Generic.KeyValuePair<String, UserMazeRewardProgressDto> reward in rewards)
                {
                    ProtoWriter.WriteFieldHeader(9, WireType.String, dest);

                    // Reward progress entries follow the same pattern as the map, each as a tag-9
                    // record.
                    SubItemToken rewardToken = ProtoWriter.StartSubItem(null, dest);
                    Write(reward, dest);
                    ProtoWriter.EndSubItem(rewardToken, dest);
                }
            }
            // The explore cost is written even when it is zero, as header 0x50 followed by 0x00.
            global::System.Int32 exploreCost = obj.ExploreCostPerHiddenCell;
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            ProtoWriter.WriteInt32(exploreCost, dest);

            // Earned rewards are written in list order as repeated tag-11 sub-messages. Each
            // element goes to the Write overload for its type, so a null element reaches that
            // overload unchecked.
            global::System.Collections.Generic.List<GrantedLineItemAdjustmentDto> earnedRewards = obj.EarnedRewards;
            if (earnedRewards != null)
            {
                global::System.Collections.Generic.List<GrantedLineItemAdjustmentDto> earnedList = earnedRewards;
                foreach (GrantedLineItemAdjustmentDto earned in earnedList)
                {
                    ProtoWriter.WriteFieldHeader(11, WireType.String, dest);

                    SubItemToken earnedToken = ProtoWriter.StartSubItem(earned, dest);
                    Write(earned, dest);
                    ProtoWriter.EndSubItem(earnedToken, dest);
                }
            }

            // Tags 12 to 15 are optional display strings. Each one is written only when it is
            // non-null.
            global::System.String currencyName = obj.CurrencyName;
            if (currencyName != null)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                ProtoWriter.WriteString(currencyName, dest);
            }
            global::System.String currencyIcon = obj.CurrencyIcon;
            if (currencyIcon != null)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                ProtoWriter.WriteString(currencyIcon, dest);
            }
            global::System.String startingCellKey = obj.StartingCellKey;
            if (startingCellKey != null)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                ProtoWriter.WriteString(startingCellKey, dest);
            }
            global::System.String mazeIcon = obj.MazeIcon;
            if (mazeIcon != null)
            {
                ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
                ProtoWriter.WriteString(mazeIcon, dest);
            }
        }

        /// <summary>
        /// Reads a maze event. Scalar and string tags overwrite the matching member, with later
        /// occurrences winning. Collection tags append to any existing Map, RewardProgress or
        /// EarnedRewards, so reading into a populated instance adds entries rather than clearing
        /// them first.
        /// </summary>
        private static MazeEventDto Read(MazeEventDto obj, ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String value = source.ReadString();
                            // A string that reads as null keeps the previous Id. The same guard
                            // applies to every string tag below.
                            if (value != null) obj.Id = value;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String value = source.ReadString();
                            if (value != null) obj.Name = value;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String value = source.ReadString();
                            if (value != null) obj.Description = value;
                        }
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Each date is read back through BclHelpers to match the
                            // nested-message format used by Write.
                            global::System.DateTime value = BclHelpers.ReadDateTime(source);
                            obj.StartDate = value;
                        }
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.DateTime value = BclHelpers.ReadDateTime(source);
                            obj.WarningDate = value;
                        }
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.DateTime value = BclHelpers.ReadDateTime(source);
                            obj.EndDate = value;
                        }
                        continue;
                    case 7:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // The map is read in place when it already exists. A new dictionary is
                            // made only when the member is null.
                            global::System.Collections.Generic.Dictionary<String, UserMazeCellDto> map = obj.Map;
                            global::System.Collections.Generic.Dictionary<String, UserMazeCellDto> existing = map;
                            // existing keeps the original reference so that, after the loop, the
                            // code can tell whether a new dictionary has to be stored back.
                            if (map == null) map = new global::System.Collections.Generic.Dictionary<String, UserMazeCellDto>();

                            // FieldNumber is saved so the loop can keep reading while the
                            // following headers carry the same tag.
                            int fieldNumber = source.FieldNumber;
                            // The first header has already been consumed by the outer loop.
                            // TryReadFieldHeader consumes the next header only when it matches.
                            // For example, with three tag-7 records followed by tag 8, the loop
                            // reads three entries and leaves tag 8 for the outer ReadFieldHeader.
                            do
                            {
                                global::System.Collections.Generic.Dictionary<String, UserMazeCellDto> target = map;

                                KeyValuePair<String, UserMazeCellDto> empty = default(KeyValuePair<String, UserMazeCellDto>);
                                KeyValuePair<String, UserMazeCellDto> entry = empty;
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Each entry starts from a default pair and is decoded by the
                                // KeyValuePair overload. It is then added through ICollection, and
                                // Dictionary throws ArgumentException on a duplicate key, whether
                                // that key repeats within the message or already exists in the
                                // map.
                                KeyValuePair<String, UserMazeCellDto> readEntry = Read(entry, source);
                                ProtoReader.EndSubItem(token, source);
                                ((ICollection<KeyValuePair<String, UserMazeCellDto>>)target).Add(readEntry);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // When the existing dictionary was filled in place, nothing needs to
                            // be stored back. Only a newly created one is assigned, which the next
                            // line does.
                            existing = existing == map ? null : map;
                            // Tag-7 records that are not consecutive enter this case again. They
                            // then find the map already assigned and keep adding to it.
                            if (existing != null) obj.Map = existing;
                        }
                        continue;
                    case 8:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.Int32 value = source.ReadInt32();
                            obj.Currency = value;
                        }
                        continue;
                    case 9:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Reward progress uses the same in-place append and duplicate-key rule
                            // as the map.
                            global::System.Collections.Generic.Dictionary<String, UserMazeRewardProgressDto> rewards = obj.RewardProgress;
                            global::System.Collections.Generic.Dictionary<String, UserMazeRewardProgressDto> existing = rewards;
                            if (rewards == null) rewards = new global::System.Collections.Generic.Dictionary<String, UserMazeRewardProgressDto>();

                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.Dictionary<String, UserMazeRewardProgressDto> target = rewards;

                                KeyValuePair<String, UserMazeRewardProgressDto> empty = default(KeyValuePair<String, UserMazeRewardProgressDto>);
                                KeyValuePair<String, UserMazeRewardProgressDto> entry = empty;
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                KeyValuePair<String, UserMazeRewardProgressDto> readEntry = Read(entry, source);
                                ProtoReader.EndSubItem(token, source);
                                ((ICollection<KeyValuePair<String, UserMazeRewardProgressDto>>)target).Add(readEntry);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            // Like the map, the dictionary is stored back only when it was created
                            // during this read.
                            existing = existing == rewards ? null : rewards;
                            if (existing != null) obj.RewardProgress = existing;
                        }
                        continue;
                    case 10:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.Int32 value = source.ReadInt32();
                            obj.ExploreCostPerHiddenCell = value;
                        }
                        continue;
                    case 11:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Earned rewards are appended to any existing list, and duplicates are
                            // allowed.
                            global::System.Collections.Generic.List<GrantedLineItemAdjustmentDto> earnedRewards = obj.EarnedRewards;
                            global::System.Collections.Generic.List<GrantedLineItemAdjustmentDto> existing = earnedRewards;
                            if (earnedRewards == null) earnedRewards = new global::System.Collections.Generic.List<GrantedLineItemAdjustmentDto>();

                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                global::System.Collections.Generic.List<GrantedLineItemAdjustmentDto> target = earnedRewards;

                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Null is passed on purpose, so every record decodes into a fresh
                                // instance and not into an earlier element.
                                GrantedLineItemAdjustmentDto earned = Read((GrantedLineItemAdjustmentDto)null, source);
                                ProtoReader.EndSubItem(token, source);
                                // The decoded element is added as returned, one per tag-11 record,
                                // keeping the order in which it was read.
                                target.Add(earned);
                            } while (source.TryReadFieldHeader(fieldNumber));
                            existing = existing == earnedRewards ? null : earnedRewards;
                            if (existing != null) obj.EarnedRewards = existing;
                        }
                        continue;
                    case 12:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Tags 12 to 15 follow the same non-null-only assignment as the other
                            // strings.
                            global::System.String value = source.ReadString();
                            if (value != null) obj.CurrencyName = value;
                        }
                        continue;
                    case 13:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String value = source.ReadString();
                            if (value != null) obj.CurrencyIcon = value;
                        }
                        continue;
                    case 14:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String value = source.ReadString();
                            if (value != null) obj.StartingCellKey = value;
                        }
                        continue;
                    case 15:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String value = source.ReadString();
                            if (value != null) obj.MazeIcon = value;
                        }
                        continue;
                    // Unknown tags are skipped, and the event is still created for them.
                    default:
                        if (obj == null)
                        {
                            MazeEventDto created = new MazeEventDto();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            // An empty event message yields a new, registered MazeEventDto.
            if (obj == null)
            {
                MazeEventDto created = new MazeEventDto();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes the outer event response. Its only content is the event, as tag 1, and a null
        /// event gives an empty message.
        /// </summary>
        private static void Write(MazeEventResponse obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (MazeEventResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(MazeEventResponse), obj.GetType());
            }
            // The event goes through the MazeEventDto Write overload above, inside a
            // length-prefixed sub-item.
            if (obj.MazeEvent != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken eventToken = ProtoWriter.StartSubItem(obj.MazeEvent, dest);
                Write(obj.MazeEvent, dest);
                ProtoWriter.EndSubItem(eventToken, dest);
            }
        }

        /// <summary>
        /// Reads the outer event response, creating it when obj is null and never returning null.
        /// </summary>
        private static MazeEventResponse Read(MazeEventResponse obj, ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            MazeEventResponse created = new MazeEventResponse();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Any existing event is passed down, so a repeated tag 1 merges into
                            // the same MazeEventDto and its collections keep growing.
                            global::TorneVik.Dice.Common.Maze.MazeEventDto existingEvent = obj.MazeEvent;
                            SubItemToken eventToken = ProtoReader.StartSubItem(source);
                            global::TorneVik.Dice.Common.Maze.MazeEventDto readEvent = Read(existingEvent, source);
                            ProtoReader.EndSubItem(eventToken, source);
                            global::TorneVik.Dice.Common.Maze.MazeEventDto mazeEvent = readEvent;
                            // A null nested result would leave the earlier MazeEvent unchanged.
                            if (mazeEvent != null) obj.MazeEvent = mazeEvent;
                        }
                        continue;
                    default:
                        if (obj == null)
                        {
                            MazeEventResponse created = new MazeEventResponse();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                MazeEventResponse created = new MazeEventResponse();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes the wrapped event response with the same tag layout and null rules as the details
        /// wrapper at the top.
        /// </summary>
        private static void Write(Response<MazeEventResponse> obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (Response<MazeEventResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<MazeEventResponse>), obj.GetType());
            }
            // The error is tag 1 and is left out when null.
            if (obj.Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken errorToken = ProtoWriter.StartSubItem(obj.Error, dest);
                Write(obj.Error, dest);
                ProtoWriter.EndSubItem(errorToken, dest);
            }
            // The success flag is always present, even when false.
            bool isSuccess = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);
            global::System.String trace = obj.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }
            // The payload is tag 101, encoded with the two-byte header 0xAA 0x06, and is left out
            // when null.
            global::TorneVik.Dice.Common.Maze.MazeEventResponse data = obj.Data;
            if (data != null)
            {
                // The payload goes to the MazeEventResponse Write overload, which in turn nests
                // the event.
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                SubItemToken dataToken = ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                ProtoWriter.EndSubItem(dataToken, dest);
            }
        }

        /// <summary>
        /// Reads the wrapped event response. It merges into obj when one is given and otherwise
        /// creates a new instance, so an empty message still returns an object.
        /// </summary>
        private static Response<MazeEventResponse> Read(Response<MazeEventResponse> obj, ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        if (obj == null)
                        {
                            Response<MazeEventResponse> created = new Response<MazeEventResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // The existing error is passed down so that repeated error records
                            // merge into one object.
                            global::TorneVik.Common.Error existingError = obj.Error;
                            SubItemToken errorToken = ProtoReader.StartSubItem(source);
                            global::TorneVik.Common.Error readError = Read(existingError, source);
                            ProtoReader.EndSubItem(errorToken, source);
                            global::TorneVik.Common.Error error = readError;
                            if (error != null) obj.Error = error;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            Response<MazeEventResponse> created = new Response<MazeEventResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            bool isSuccess = source.ReadBoolean();
                            obj.IsSuccess = isSuccess;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            Response<MazeEventResponse> created = new Response<MazeEventResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            global::System.String trace = source.ReadString();
                            if (trace != null) obj.Trace = trace;
                        }
                        continue;
                    // Tag 101 holds the payload. It goes through the MazeEventResponse Read, so
                    // the nested event is merged as well.
                    case 101:
                        if (obj == null)
                        {
                            Response<MazeEventResponse> created = new Response<MazeEventResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        {
                            // Any existing Data is reused as the merge target.
                            global::TorneVik.Dice.Common.Maze.MazeEventResponse existingData = obj.Data;
                            SubItemToken dataToken = ProtoReader.StartSubItem(source);
                            global::TorneVik.Dice.Common.Maze.MazeEventResponse readData = Read(existingData, source);
                            ProtoReader.EndSubItem(dataToken, source);
                            global::TorneVik.Dice.Common.Maze.MazeEventResponse data = readData;
                            if (data != null) obj.Data = data;
                        }
                        continue;
                    default:
                        if (obj == null)
                        {
                            Response<MazeEventResponse> created = new Response<MazeEventResponse>();
                            ProtoReader.NoteObject(created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            // When no fields arrived, a fresh registered wrapper is returned rather than null.
            if (obj == null)
            {
                Response<MazeEventResponse> created = new Response<MazeEventResponse>();
                ProtoReader.NoteObject(created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes a reward purchase request, which has a single field: the reward id as tag 1.
        /// </summary>
        private static void Write(PurchaseMazeRewardRequest obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (PurchaseMazeRewardRequest))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PurchaseMazeRewardRequest), obj.GetType());
            }

            // A null reward id is left out, so the message is empty.
            global::System.String rewardId = obj.RewardId;
            if (rewardId != null)
            {
                // The header is 0x0A, which is (1 << 3) | 2, followed by the UTF-8 length and
                // bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(rewardId, dest);
            }

        }
    }
}
