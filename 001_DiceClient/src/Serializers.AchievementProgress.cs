/*
 * Converts achievement-related types to and from the protobuf wire format with protobuf-net's
 * ProtoReader and ProtoWriter, as part of a partial TypeModel class. The Write methods emit fields
 * in ascending field-number order and leave out null references and empty nullables. The Read
 * methods loop over field headers and create the target object lazily, either when the first field
 * arrives or when input ends, registering it with NoteObject. Nested messages and map entries are
 * framed by StartSubItem/EndSubItem pairs and passed to the Read or Write overload that matches
 * their type. Enums are either mapped member by member to fixed wire integers, throwing on
 * anything unmapped, or cast directly to and from int.
 */
#pragma warning disable CS0612

using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges an AchievementProgressResponse from the reader into obj, creating one if obj is
        /// null, and returns it. Field 1 carries repeated map entries that go into Progress, and
        /// field 2 carries a nested UserAchievements message. Any other field number is skipped
        /// rather than rejected.
        /// </summary>
        private static global::TorneVik.Common.AchievementProgressResponse Read(global::TorneVik.Common.AchievementProgressResponse obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop; a positive value is the field number that the switch dispatches on.
            while ((field = reader.ReadFieldHeader()) > 0) {
                // These locals are declared inside the loop but only used within a single case, so
                // nothing carries over from one field to the next.
                global::System.Collections.Generic.Dictionary<int, global::TorneVik.Common.AchievementProgressDto> progress, previous;
                int fieldNumber;
                global::System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto> pair;
                global::ProtoBuf.SubItemToken token;
                switch (field) {
                    case 1:
                        // The object is created only when a field actually arrives. A caller that
                        // passes an existing instance therefore gets its fields overwritten or
                        // merged rather than replaced.
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementProgressResponse createdForProgress = new global::TorneVik.Common.AchievementProgressResponse();
                            // NoteObject registers the freshly created instance with the reader
                            // before any of its fields are filled in.
                            global::ProtoBuf.ProtoReader.NoteObject(createdForProgress, reader);
                            obj = createdForProgress;
                        }
                        // Reusing the current Progress dictionary means entries from this read are
                        // added to whatever the object already held. The reference is kept in
                        // previous so it can be compared after the loop.
                        progress = obj.Progress;
                        previous = progress;
                        // A new dictionary is made only when the property was null. That is the
                        // only case in which the property setter will be called afterwards.
                        if (progress == null) {
                            progress = new global::System.Collections.Generic.Dictionary<int, global::TorneVik.Common.AchievementProgressDto>();
                        }
                        // The field number is captured so the do/while below can consume a run of
                        // consecutive entries with the same number in one pass. TryReadFieldHeader
                        // only advances when the next header matches fieldNumber; otherwise it
                        // leaves the header for the outer loop.
                        fieldNumber = reader.FieldNumber;
                        // Each iteration reads one length-delimited map entry into a key/value
                        // pair and adds it to the target dictionary.
                        do {
                            global::System.Collections.Generic.Dictionary<int, global::TorneVik.Common.AchievementProgressDto> target = progress;
                            // The pair starts from its default (key 0, value null). It is passed
                            // as the seed to the KeyValuePair overload of Read, which returns the
                            // filled pair.
                            pair = default(global::System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto>);
                            global::System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto> seed = pair;
                            // StartSubItem limits reading to this entry's length prefix so the
                            // nested Read stops at the entry's end. EndSubItem then restores the
                            // parent message's bounds.
                            token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The pair is added through ICollection<KeyValuePair>.Add, which on a
                            // Dictionary throws ArgumentException if the key is already present. A
                            // key repeated in the stream, or one already in a reused Progress
                            // dictionary, therefore stops the read instead of overwriting.
                            global::System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto> item = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto>>) target).Add(item);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        previous = ((((object) previous) == ((object) progress)) ? null : progress);
                        if (previous != null) {
                            obj.Progress = previous;
                        }
                        // continue goes back to ReadFieldHeader for the next field of this
                        // message.
                        continue;
                    case 2:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementProgressResponse createdForAchievements = new global::TorneVik.Common.AchievementProgressResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForAchievements, reader);
                            obj = createdForAchievements;
                        }
                        // The current UserAchievements, possibly null, is handed to the nested
                        // Read so that an existing instance is merged into rather than replaced.
                        global::TorneVik.Common.UserAchievementsV4Dto currentAchievements = obj.UserAchievements;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.UserAchievementsV4Dto readAchievements = Read(currentAchievements, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::TorneVik.Common.UserAchievementsV4Dto achievements = readAchievements;
                        // The property is set only when the nested Read produced an object. An
                        // existing value is kept when nothing new was built.
                        if (((object) achievements) != null) {
                            obj.UserAchievements = achievements;
                        }
                        continue;
                    // Unknown field numbers are skipped with SkipField, which uses the header's
                    // wire type to know how many bytes to pass over. The object is still created
                    // first, so a message with only unknown fields still yields an instance.
                    default:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementProgressResponse createdForSkip = new global::TorneVik.Common.AchievementProgressResponse();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForSkip, reader);
                            obj = createdForSkip;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            // With no fields at all, such as an empty sub-item, a fresh instance is still created
            // and registered, so the method never returns null.
            if (((object) obj) == null) {
                global::TorneVik.Common.AchievementProgressResponse createdEmpty = new global::TorneVik.Common.AchievementProgressResponse();
                global::ProtoBuf.ProtoReader.NoteObject(createdEmpty, reader);
                obj = createdEmpty;
            }
            return obj;
        }
        /// <summary>
        /// Writes Response&lt;AchievementProgressResponse&gt; as field 1 for Error, field 2 for
        /// IsSuccess, field 3 for Trace and field 101 for the Data payload.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> obj, global::ProtoBuf.ProtoWriter writer) {
            // Only the exact type is accepted. An instance of a derived type makes
            // ThrowUnexpectedSubtype throw before anything is written, instead of silently losing
            // the subclass's fields.
            if (((object) ((object) obj).GetType()) != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>), ((object) obj).GetType());
            }
            global::TorneVik.Common.Error error = obj.Error;
            global::ProtoBuf.SubItemToken token;
            // Error is written only when present. A reader that sees no field 1 leaves Error as
            // the new object's default.
            if (((object) error) != null) {
                // WireType.String marks the field as length-delimited. StartSubItem and EndSubItem
                // frame the nested Error so that its length prefix covers exactly the bytes
                // written by the Error overload of Write.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(error, writer);
                Write(error, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            bool isSuccess = obj.IsSuccess;
            // IsSuccess is always written, even when false, so the reader always receives an
            // explicit value for field 2.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
            string trace = obj.Trace;
            // A null Trace is left out entirely, whereas an empty string is still written as a
            // zero-length field.
            if (trace != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(trace, writer);
            }
            global::TorneVik.Common.AchievementProgressResponse data = obj.Data;
            // The payload uses field 101 and is delegated to the AchievementProgressResponse
            // overload of Write inside its own sub-item frame.
            if (((object) data) != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(data, writer);
                Write(data, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Reads a Response&lt;AchievementProgressResponse&gt; from the reader, merging into obj
        /// when given. It mirrors the field numbers used by the matching Write above.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                global::ProtoBuf.SubItemToken token;
                switch (field) {
                    case 1:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> createdForError = new global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForError, reader);
                            obj = createdForError;
                        }
                        // The existing Error is passed to the nested Read so that fields present
                        // in the stream are merged into it.
                        global::TorneVik.Common.Error currentError = obj.Error;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.Error readError = Read(currentError, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::TorneVik.Common.Error error = readError;
                        // Error is replaced only when the nested Read returned an object.
                        if (((object) error) != null) {
                            obj.Error = error;
                        }
                        continue;
                    case 2:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> createdForSuccess = new global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForSuccess, reader);
                            obj = createdForSuccess;
                        }
                        // IsSuccess is assigned unconditionally because a bool has no null case.
                        // If field 2 appears twice, the last value wins.
                        bool isSuccess = reader.ReadBoolean();
                        obj.IsSuccess = isSuccess;
                        continue;
                    case 3:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> createdForTrace = new global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForTrace, reader);
                            obj = createdForTrace;
                        }
                        string trace = reader.ReadString();
                        // The null check only guards the assignment. When a string arrives, it
                        // replaces any earlier Trace.
                        if (trace != null) {
                            obj.Trace = trace;
                        }
                        continue;
                    case 101:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> createdForData = new global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForData, reader);
                            obj = createdForData;
                        }
                        // Field 101 reuses the existing Data, so repeated field-101 sub-messages
                        // merge into one AchievementProgressResponse instead of keeping only the
                        // last.
                        global::TorneVik.Common.AchievementProgressResponse currentData = obj.Data;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.AchievementProgressResponse readData = Read(currentData, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::TorneVik.Common.AchievementProgressResponse data = readData;
                        // Data is set only when the nested Read produced a value.
                        if (((object) data) != null) {
                            obj.Data = data;
                        }
                        continue;
                    default:
                        // Unrecognised fields are skipped, so payloads carrying extra fields still
                        // deserialise.
                        if (((object) obj) == null) {
                            global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> createdForSkip = new global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForSkip, reader);
                            obj = createdForSkip;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            // An empty message still produces a new, registered Response instance rather than
            // null.
            if (((object) obj) == null) {
                global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse> createdEmpty = new global::TorneVik.Common.Response<global::TorneVik.Common.AchievementProgressResponse>();
                global::ProtoBuf.ProtoReader.NoteObject(createdEmpty, reader);
                obj = createdEmpty;
            }
            return obj;
        }
        /// <summary>
        /// Writes an AchievementReadyEvent as a single optional field 1 holding the nested
        /// Achievement message.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.AchievementReadyEvent obj, global::ProtoBuf.ProtoWriter writer) {
            // Like the other message writers, it rejects subclasses of the exact type so that no
            // data is dropped without notice.
            if (((object) ((object) obj).GetType()) != typeof(global::TorneVik.Dice.Common.AchievementReadyEvent)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.AchievementReadyEvent), ((object) obj).GetType());
            }
            global::TorneVik.Common.AchievementDto achievement = obj.Achievement;
            // A null Achievement writes nothing at all, producing an empty message. Reading that
            // back gives an event whose Achievement is left at its default.
            if (((object) achievement) != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(achievement, writer);
                Write(achievement, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Reads an AchievementReadyEvent, merging field 1 into the existing Achievement when obj
        /// already holds one.
        /// </summary>
        private static global::TorneVik.Dice.Common.AchievementReadyEvent Read(global::TorneVik.Dice.Common.AchievementReadyEvent obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                global::ProtoBuf.SubItemToken token;
                switch (field) {
                    case 1:
                        if (((object) obj) == null) {
                            global::TorneVik.Dice.Common.AchievementReadyEvent createdForAchievement = new global::TorneVik.Dice.Common.AchievementReadyEvent();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForAchievement, reader);
                            obj = createdForAchievement;
                        }
                        // The current Achievement is the seed for the nested Read, which fills it
                        // in place or creates a new one when it is null.
                        global::TorneVik.Common.AchievementDto currentAchievement = obj.Achievement;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.AchievementDto readAchievement = Read(currentAchievement, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::TorneVik.Common.AchievementDto achievement = readAchievement;
                        // Achievement is assigned only when the nested Read returned a non-null
                        // object.
                        if (((object) achievement) != null) {
                            obj.Achievement = achievement;
                        }
                        continue;
                    default:
                        // Other field numbers are skipped after making sure an instance exists.
                        if (((object) obj) == null) {
                            global::TorneVik.Dice.Common.AchievementReadyEvent createdForSkip = new global::TorneVik.Dice.Common.AchievementReadyEvent();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForSkip, reader);
                            obj = createdForSkip;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            // Input with no fields still yields a new, registered event.
            if (((object) obj) == null) {
                global::TorneVik.Dice.Common.AchievementReadyEvent createdEmpty = new global::TorneVik.Dice.Common.AchievementReadyEvent();
                global::ProtoBuf.ProtoReader.NoteObject(createdEmpty, reader);
                obj = createdEmpty;
            }
            return obj;
        }
        /// <summary>
        /// Writes an AchievementReward with CommodityKey as field 1, Quantity as field 2 and
        /// ItemType as field 4.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementReward obj, global::ProtoBuf.ProtoWriter writer) {
            if (((object) ((object) obj).GetType()) != typeof(global::TorneVik.Common.AchievementReward)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementReward), ((object) obj).GetType());
            }
            string commodityKey = obj.CommodityKey;
            // A null CommodityKey leaves out field 1. The reader then leaves CommodityKey at the
            // new object's default.
            if (commodityKey != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(commodityKey, writer);
            }
            int? quantity = obj.Quantity;
            // Field 2 is written only when Quantity has a value, so a null Quantity and a Quantity
            // of 0 stay distinguishable on the wire. GetValueOrDefault is safe here because the
            // null case was already excluded.
            if (quantity != null) {
                int quantityValue = quantity.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(quantityValue, writer);
            }
            global::TorneVik.Common.CommodityItemType itemType = obj.ItemType;
            // ItemType is always written. Its members map to fixed wire values: Inventory becomes
            // 0 and Giftable becomes 2.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            switch (itemType) {
                case global::TorneVik.Common.CommodityItemType.Inventory:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::TorneVik.Common.CommodityItemType.Giftable:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                // Any other CommodityItemType value makes ThrowEnumException throw instead of
                // writing an integer the reader could not map back.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, itemType);
                    break;
            }
        }
        /// <summary>
        /// Reads an AchievementReward. The itemType local lives outside the loop and starts at the
        /// enum default, then is overwritten each time field 4 arrives.
        /// </summary>
        private static global::TorneVik.Common.AchievementReward Read(global::TorneVik.Common.AchievementReward obj, global::ProtoBuf.ProtoReader reader) {
            global::TorneVik.Common.CommodityItemType itemType = default(global::TorneVik.Common.CommodityItemType);
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                switch (field) {
                    case 1:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementReward createdForKey = new global::TorneVik.Common.AchievementReward();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForKey, reader);
                            obj = createdForKey;
                        }
                        // A string from field 1 replaces CommodityKey. The null check only guards
                        // the assignment.
                        string commodityKey = reader.ReadString();
                        if (commodityKey != null) {
                            obj.CommodityKey = commodityKey;
                        }
                        continue;
                    case 2:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementReward createdForQuantity = new global::TorneVik.Common.AchievementReward();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForQuantity, reader);
                            obj = createdForQuantity;
                        }
                        // The value is wrapped in a nullable, so a 0 on the wire becomes a
                        // Quantity that has the value 0. A missing field 2 leaves Quantity
                        // untouched.
                        int? quantity = new int?(reader.ReadInt32());
                        obj.Quantity = quantity;
                        continue;
                    case 4:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementReward createdForItemType = new global::TorneVik.Common.AchievementReward();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForItemType, reader);
                            obj = createdForItemType;
                        }
                        // The raw integer is mapped back with the inverse of the writer's table.
                        // For example, 2 becomes Giftable, and 1 or any other unlisted number
                        // throws.
                        int rawItemType = reader.ReadInt32();
                        switch (rawItemType) {
                            case 0:
                                itemType = global::TorneVik.Common.CommodityItemType.Inventory;
                                break;
                            case 2:
                                itemType = global::TorneVik.Common.CommodityItemType.Giftable;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::TorneVik.Common.CommodityItemType), rawItemType);
                                break;
                        }
                        // Only 0 or 2 on the wire reach this assignment, so ItemType is only ever
                        // set to Inventory or Giftable here.
                        obj.ItemType = itemType;
                        continue;
                    default:
                        // Other fields are skipped after the instance is ensured, which keeps the
                        // reader tolerant of fields it does not know.
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementReward createdForSkip = new global::TorneVik.Common.AchievementReward();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForSkip, reader);
                            obj = createdForSkip;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            // An empty reward message still returns a new, registered instance.
            if (((object) obj) == null) {
                global::TorneVik.Common.AchievementReward createdEmpty = new global::TorneVik.Common.AchievementReward();
                global::ProtoBuf.ProtoReader.NoteObject(createdEmpty, reader);
                obj = createdEmpty;
            }
            return obj;
        }
        /// <summary>
        /// Writes a standalone AchievementRewardType wrapped as field 1. Star becomes 1 and
        /// Commodity becomes 2.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementRewardType value, global::ProtoBuf.ProtoWriter writer) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            switch (value) {
                case global::TorneVik.Common.AchievementRewardType.Star:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::TorneVik.Common.AchievementRewardType.Commodity:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                // Values outside the two mapped members throw rather than being written as raw
                // integers.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                    break;
            }
        }
        /// <summary>
        /// Reads a standalone AchievementRewardType from a raw integer. The result is decided only
        /// by that integer: 1 gives Star, 2 gives Commodity, and anything else throws.
        /// </summary>
        private static global::TorneVik.Common.AchievementRewardType Read(global::TorneVik.Common.AchievementRewardType value, global::ProtoBuf.ProtoReader reader) {
            // The default initialiser only satisfies definite assignment. Every path that reaches
            // the return has set result through one of the two cases.
            global::TorneVik.Common.AchievementRewardType result = default(global::TorneVik.Common.AchievementRewardType);
            int raw = reader.ReadInt32();
            switch (raw) {
                case 1:
                    result = global::TorneVik.Common.AchievementRewardType.Star;
                    break;
                case 2:
                    result = global::TorneVik.Common.AchievementRewardType.Commodity;
                    break;
                default:
                    reader.ThrowEnumException(typeof(global::TorneVik.Common.AchievementRewardType), raw);
                    break;
            }
            return result;
        }
        /// <summary>
        /// AchievementScope is written as its underlying integer with no mapping table, so any
        /// value, including one with no named member, is written unchanged.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementScope value, global::ProtoBuf.ProtoWriter writer) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int) value, writer);
        }
        /// <summary>
        /// The read side casts the integer straight back, so an unknown number becomes an
        /// AchievementScope value with no named member instead of an exception.
        /// </summary>
        private static global::TorneVik.Common.AchievementScope Read(global::TorneVik.Common.AchievementScope value, global::ProtoBuf.ProtoReader reader) {
            return (global::TorneVik.Common.AchievementScope) reader.ReadInt32();
        }
        /// <summary>
        /// Writes a standalone AchievementStatus as field 1 through a fixed table. Incomplete,
        /// ReadyForCompletion and Complete map to 0, 1 and 2, and the remaining members map to 15
        /// to 26 in the order listed. For example, Available becomes 16.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementStatus value, global::ProtoBuf.ProtoWriter writer) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            switch (value) {
                case global::TorneVik.Common.AchievementStatus.Incomplete:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.ReadyForCompletion:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Complete:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.ClientMarkedReadyForCompletion:
                    global::ProtoBuf.ProtoWriter.WriteInt32(15, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Available:
                    global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Awarded:
                    global::ProtoBuf.ProtoWriter.WriteInt32(17, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.CLAIMED:
                    global::ProtoBuf.ProtoWriter.WriteInt32(18, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Collectable:
                    global::ProtoBuf.ProtoWriter.WriteInt32(19, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.CollectableProcessing:
                    global::ProtoBuf.ProtoWriter.WriteInt32(20, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Earned:
                    global::ProtoBuf.ProtoWriter.WriteInt32(21, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.HasBeenClaimed:
                    global::ProtoBuf.ProtoWriter.WriteInt32(22, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Popped:
                    global::ProtoBuf.ProtoWriter.WriteInt32(23, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Rewarded:
                    global::ProtoBuf.ProtoWriter.WriteInt32(24, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.UNLOCKED:
                    global::ProtoBuf.ProtoWriter.WriteInt32(25, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Unavailable:
                    global::ProtoBuf.ProtoWriter.WriteInt32(26, writer);
                    break;
                // A status outside the table throws rather than writing a number the reader would
                // reject.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                    break;
            }
        }
        /// <summary>
        /// Reads a standalone AchievementStatus using the inverse of the writer's table. For
        /// example, 16 gives Available and 26 gives Unavailable.
        /// </summary>
        private static global::TorneVik.Common.AchievementStatus Read(global::TorneVik.Common.AchievementStatus value, global::ProtoBuf.ProtoReader reader) {
            global::TorneVik.Common.AchievementStatus result = default(global::TorneVik.Common.AchievementStatus);
            int raw = reader.ReadInt32();
            switch (raw) {
                case 0:
                    result = global::TorneVik.Common.AchievementStatus.Incomplete;
                    break;
                case 1:
                    result = global::TorneVik.Common.AchievementStatus.ReadyForCompletion;
                    break;
                case 2:
                    result = global::TorneVik.Common.AchievementStatus.Complete;
                    break;
                case 15:
                    result = global::TorneVik.Common.AchievementStatus.ClientMarkedReadyForCompletion;
                    break;
                case 16:
                    result = global::TorneVik.Common.AchievementStatus.Available;
                    break;
                case 17:
                    result = global::TorneVik.Common.AchievementStatus.Awarded;
                    break;
                case 18:
                    result = global::TorneVik.Common.AchievementStatus.CLAIMED;
                    break;
                case 19:
                    result = global::TorneVik.Common.AchievementStatus.Collectable;
                    break;
                case 20:
                    result = global::TorneVik.Common.AchievementStatus.CollectableProcessing;
                    break;
                case 21:
                    result = global::TorneVik.Common.AchievementStatus.Earned;
                    break;
                case 22:
                    result = global::TorneVik.Common.AchievementStatus.HasBeenClaimed;
                    break;
                case 23:
                    result = global::TorneVik.Common.AchievementStatus.Popped;
                    break;
                case 24:
                    result = global::TorneVik.Common.AchievementStatus.Rewarded;
                    break;
                case 25:
                    result = global::TorneVik.Common.AchievementStatus.UNLOCKED;
                    break;
                case 26:
                    result = global::TorneVik.Common.AchievementStatus.Unavailable;
                    break;
                // Numbers missing from the table, such as 3 through 14 or anything above 26, throw
                // instead of producing a status.
                default:
                    reader.ThrowEnumException(typeof(global::TorneVik.Common.AchievementStatus), raw);
                    break;
            }
            return result;
        }
        /// <summary>
        /// AchievementTrackingMethod is written as its underlying integer without a validity check.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementTrackingMethod value, global::ProtoBuf.ProtoWriter writer) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int) value, writer);
        }
        /// <summary>
        /// The integer is cast straight back to AchievementTrackingMethod, so unknown numbers pass
        /// through without an exception.
        /// </summary>
        private static global::TorneVik.Common.AchievementTrackingMethod Read(global::TorneVik.Common.AchievementTrackingMethod value, global::ProtoBuf.ProtoReader reader) {
            return (global::TorneVik.Common.AchievementTrackingMethod) reader.ReadInt32();
        }
        /// <summary>
        /// AchievementType is written as its underlying integer, so any value round-trips
        /// unchanged.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementType value, global::ProtoBuf.ProtoWriter writer) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int) value, writer);
        }
        /// <summary>
        /// The integer is cast directly to AchievementType with no range check.
        /// </summary>
        private static global::TorneVik.Common.AchievementType Read(global::TorneVik.Common.AchievementType value, global::ProtoBuf.ProtoReader reader) {
            return (global::TorneVik.Common.AchievementType) reader.ReadInt32();
        }
        /// <summary>
        /// Writes an AchievementUpdateRequest whose Progress dictionary becomes one field-1 map
        /// entry for each key/value pair.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementUpdateRequest obj, global::ProtoBuf.ProtoWriter writer) {
            if (((object) ((object) obj).GetType()) != typeof(global::TorneVik.Common.AchievementUpdateRequest)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementUpdateRequest), ((object) obj).GetType());
            }
            global::System.Collections.Generic.Dictionary<int, int> progress = obj.Progress;
            // A null dictionary writes nothing. An empty one also writes nothing, so on reading a
            // fresh object both cases leave Progress as whatever the constructor set.
            if (progress != null) {
                global::System.Collections.Generic.Dictionary<int, int> entries = progress;
                // Entries are written in the dictionary's enumeration order. The reader adds them
                // in the order it meets them.
                foreach (global::System.Collections.Generic.KeyValuePair<int, int> entry in entries) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    // StartSubItem receives null rather than the pair as its instance argument,
                    // because the boxed pair would be a different object each time. The
                    // KeyValuePair<int, int> overload of Write then writes the key and value
                    // inside the frame.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Reads an AchievementUpdateRequest, adding field-1 map entries to Progress. It uses the
        /// same reuse-or-create handling as the AchievementProgressResponse reader.
        /// </summary>
        private static global::TorneVik.Common.AchievementUpdateRequest Read(global::TorneVik.Common.AchievementUpdateRequest obj, global::ProtoBuf.ProtoReader reader) {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0) {
                switch (field) {
                    case 1:
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementUpdateRequest createdForProgress = new global::TorneVik.Common.AchievementUpdateRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForProgress, reader);
                            obj = createdForProgress;
                        }
                        // The existing dictionary is reused so entries accumulate. Keeping the
                        // original reference lets the code detect whether a new dictionary had to
                        // be assigned.
                        global::System.Collections.Generic.Dictionary<int, int> progress = obj.Progress;
                        global::System.Collections.Generic.Dictionary<int, int> previous = progress;
                        if (progress == null) {
                            progress = new global::System.Collections.Generic.Dictionary<int, int>();
                        }
                        // Capturing the field number lets the inner loop take a run of consecutive
                        // field-1 entries without returning to the outer switch.
                        int fieldNumber = reader.FieldNumber;
                        do {
                            global::System.Collections.Generic.Dictionary<int, int> target = progress;
                            global::System.Collections.Generic.KeyValuePair<int, int> pair;
                            pair = default(global::System.Collections.Generic.KeyValuePair<int, int>);
                            global::System.Collections.Generic.KeyValuePair<int, int> seed = pair;
                            // Each entry is framed as a sub-item, read into a pair seeded from its
                            // default, and added through ICollection.Add. A key that already
                            // exists in the dictionary makes that Add throw.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<int, int> item = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, int>>) target).Add(item);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // The setter runs only when a new dictionary was created, that is when
                        // Progress was null on entry.
                        previous = ((((object) previous) == ((object) progress)) ? null : progress);
                        if (previous != null) {
                            obj.Progress = previous;
                        }
                        continue;
                    default:
                        // Other fields are skipped after ensuring an instance exists.
                        if (((object) obj) == null) {
                            global::TorneVik.Common.AchievementUpdateRequest createdForSkip = new global::TorneVik.Common.AchievementUpdateRequest();
                            global::ProtoBuf.ProtoReader.NoteObject(createdForSkip, reader);
                            obj = createdForSkip;
                        }
                        reader.SkipField();
                        continue;
                }
            }
            // An empty message still yields a new, registered request.
            if (((object) obj) == null) {
                global::TorneVik.Common.AchievementUpdateRequest createdEmpty = new global::TorneVik.Common.AchievementUpdateRequest();
                global::ProtoBuf.ProtoReader.NoteObject(createdEmpty, reader);
                obj = createdEmpty;
            }
            return obj;
        }
        /// <summary>
        /// Writes an AchievementWithProgress with fields 1 to 18 followed by 101 to 103. Value-type
        /// members are always written, and strings, nullables and the rewards list are left out
        /// when null.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementWithProgress obj, global::ProtoBuf.ProtoWriter writer) {
            // The writer accepts only the exact AchievementWithProgress type and throws for any
            // subclass.
            if (((object) ((object) obj).GetType()) != typeof(global::TorneVik.Common.AchievementWithProgress)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementWithProgress), ((object) obj).GetType());
            }
            int id = obj.Id;
            // Id is always written, even when 0.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            string title = obj.Title;
            // Title and Description are optional string fields 2 and 3, left out when null.
            if (title != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(title, writer);
            }
            string description = obj.Description;
            if (description != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(description, writer);
            }
            global::TorneVik.Common.AchievementType type = obj.Type;
            // Type, Scope and TrackingMethod are written as raw integers in fields 4 to 6. This
            // matches their standalone writers and accepts values with no named member.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int) type, writer);
            global::TorneVik.Common.AchievementScope scope = obj.Scope;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int) scope, writer);
            global::TorneVik.Common.AchievementTrackingMethod trackingMethod = obj.TrackingMethod;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32((int) trackingMethod, writer);
            global::TorneVik.Common.AchievementIncrementMode incrementMode = obj.IncrementMode;
            // IncrementMode uses a fixed table: Increment becomes 0 and Set becomes 1. Any other
            // value throws after the field-7 header has been written.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            switch (incrementMode) {
                case global::TorneVik.Common.AchievementIncrementMode.Increment:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::TorneVik.Common.AchievementIncrementMode.Set:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, incrementMode);
                    break;
            }
            string metric = obj.Metric;
            if (metric != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(metric, writer);
            }
            int metricQuantity = obj.MetricQuantity;
            // MetricQuantity, ShowProgress and Order are value types, so fields 9, 10 and 11
            // appear in every output.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(metricQuantity, writer);
            bool showProgress = obj.ShowProgress;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(showProgress, writer);
            int order = obj.Order;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(order, writer);
            // The nullable DateTime local is reused for DailyAchievementDate, StartDate and
            // EndDate. Each value is written length-delimited through BclHelpers.WriteDateTime,
            // and only when it has a value.
            System.DateTime? dateTime = obj.DailyAchievementDate;
            if (dateTime != null) {
                System.DateTime dailyDate = dateTime.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteDateTime(dailyDate, writer);
            }
            int? dailyAchievementSequence = obj.DailyAchievementSequence;
            // DailyAchievementSequence goes into field 13 only when it has a value, so a null
            // sequence and 0 remain distinct.
            if (dailyAchievementSequence != null) {
                int sequence = dailyAchievementSequence.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(sequence, writer);
            }
            // Each reward is written as its own field-14 sub-message in list order, through the
            // AchievementReward overload of Write. A null list writes no field 14 at all.
            global::System.Collections.Generic.List<global::TorneVik.Common.AchievementReward> rewards = obj.AchievementRewards;
            if (rewards != null) {
                global::System.Collections.Generic.List<global::TorneVik.Common.AchievementReward> rewardList = rewards;
                foreach (global::TorneVik.Common.AchievementReward reward in rewardList) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(reward, writer);
                    Write(reward, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            string metadata = obj.Metadata;
            // Metadata is an optional string field 15.
            if (metadata != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(metadata, writer);
            }
            // StartDate reuses the dateTime local and goes into field 16 when set.
            dateTime = obj.StartDate;
            if (dateTime != null) {
                System.DateTime startDate = dateTime.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteDateTime(startDate, writer);
            }
            // EndDate also reuses the local and goes into field 17 when set.
            dateTime = obj.EndDate;
            if (dateTime != null) {
                System.DateTime endDate = dateTime.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteDateTime(endDate, writer);
            }
            int timeStamp = obj.TimeStamp;
            // TimeStamp is an always-written 32-bit field 18.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(timeStamp, writer);
            long metricProgress = obj.MetricProgress;
            // MetricProgress is a long and is written with WriteInt64 as field 101, so values
            // beyond the int range survive intact.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(metricProgress, writer);
            global::TorneVik.Common.AchievementStatus status = obj.Status;
            // Status goes into field 102 through the same table as the standalone status writer.
            // For example, Complete becomes 2 and Rewarded becomes 24.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.Variant, writer);
            switch (status) {
                case global::TorneVik.Common.AchievementStatus.Incomplete:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.ReadyForCompletion:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Complete:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.ClientMarkedReadyForCompletion:
                    global::ProtoBuf.ProtoWriter.WriteInt32(15, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Available:
                    global::ProtoBuf.ProtoWriter.WriteInt32(16, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Awarded:
                    global::ProtoBuf.ProtoWriter.WriteInt32(17, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.CLAIMED:
                    global::ProtoBuf.ProtoWriter.WriteInt32(18, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Collectable:
                    global::ProtoBuf.ProtoWriter.WriteInt32(19, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.CollectableProcessing:
                    global::ProtoBuf.ProtoWriter.WriteInt32(20, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Earned:
                    global::ProtoBuf.ProtoWriter.WriteInt32(21, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.HasBeenClaimed:
                    global::ProtoBuf.ProtoWriter.WriteInt32(22, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Popped:
                    global::ProtoBuf.ProtoWriter.WriteInt32(23, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Rewarded:
                    global::ProtoBuf.ProtoWriter.WriteInt32(24, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.UNLOCKED:
                    global::ProtoBuf.ProtoWriter.WriteInt32(25, writer);
                    break;
                case global::TorneVik.Common.AchievementStatus.Unavailable:
                    global::ProtoBuf.ProtoWriter.WriteInt32(26, writer);
                    break;
                // An unmapped status throws after the field-102 header has been written.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, status);
                    break;
            }
            System.DateTime? validTo = obj.ValidTo;
            // ValidTo is the last field, 103, and is written like the other dates only when it has
            // a value.
            if (validTo != null) {
                System.DateTime validToValue = validTo.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.BclHelpers.WriteDateTime(validToValue, writer);
            }
        }
    }
}
