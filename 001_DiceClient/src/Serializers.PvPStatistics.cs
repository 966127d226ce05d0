/*
 * Converts several game data types to and from the protobuf wire format, as part of the partial
 * Serializers type model. Each Read overload loops over field headers until the reader reports the
 * end of the current message. It creates the target object when the first field arrives and fills
 * properties by field number, skipping unknown fields. Each Write overload first insists on the
 * exact runtime type, then writes a header followed by a value for each field. Nested objects go
 * through matching Write and Read overloads inside StartSubItem/EndSubItem pairs, so a response
 * wrapper passes through the statistics document down to the roll-category entries.
 */
namespace Dice.Client
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using TorneVik.Client.Services;
    
    
    public sealed partial class Serializers : TypeModel {
        
        /// <summary>
        /// Merges the incoming message into the given reward, or into a new one when null is
        /// passed, and never returns null. Fields absent from the stream keep their current value
        /// on an existing instance.
        /// </summary>
        private static TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto Read(TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto reward, global::ProtoBuf.ProtoReader reader) {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while (((fieldNumber = reader.ReadFieldHeader()) > 0)) {
                // The object is only built once a field arrives, so an instance passed in by the
                // caller is filled in place rather than replaced.
                if ((null == reward)) {
                    TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto created = new TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    reward = created;
                }
                switch (fieldNumber) {
                    case 1: {
                        string key = reader.ReadString();
                        // A null string leaves any existing Key as it was instead of clearing it.
                        if ((null != key)) {
                            reward.Key = key;
                        }
                        break;
                    }
                    case 2: {
                        int score = reader.ReadInt32();
                        reward.Score = score;
                        break;
                    }
                    case 3: {
                        // The existing list is reused and appended to, so merging into a populated
                        // reward adds items after the ones already present.
                        List<global::TorneVik.Common.LineItemAdjustmentDto> rewards = reward.Rewards;
                        List<global::TorneVik.Common.LineItemAdjustmentDto> original = rewards;
                        if ((null == rewards)) {
                            rewards = new List<global::TorneVik.Common.LineItemAdjustmentDto>();
                        }
                        // The field number is saved so that the do-while can keep consuming the
                        // same repeated field. For example, three consecutive field-3 entries are
                        // all read in one pass through this case.
                        int listField = reader.FieldNumber;
                        // If other fields come between field-3 entries, the case runs again and
                        // appends to the same list.
                        do  {
                            SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing null makes each list element a fresh object rather than a
                            // merge into an earlier one.
                            global::TorneVik.Common.LineItemAdjustmentDto item = Read((global::TorneVik.Common.LineItemAdjustmentDto)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            rewards.Add(item);
                        }
                        while (reader.TryReadFieldHeader(listField));
                        // The setter runs only when a new list was created here; an existing list
                        // was already changed in place.
                        if ((object.ReferenceEquals(original, rewards) == false)) {
                            reward.Rewards = rewards;
                        }
                        break;
                    }
                    case 4: {
                        bool claimed = reader.ReadBoolean();
                        reward.Claimed = claimed;
                        break;
                    }
                    case 5: {
                        // Once field 5 is present, Expiration always has a value; when the field
                        // is missing, the current Expiration is left untouched.
                        System.DateTime? expiration = new Nullable<System.DateTime>(global::ProtoBuf.BclHelpers.ReadDateTime(reader));
                        reward.Expiration = expiration;
                        break;
                    }
                    default:
                        // Unknown field numbers are consumed and dropped, so payloads that carry
                        // extra fields still parse.
                        reader.SkipField();
                        break;
                }
            }
            // An empty message never enters the loop, so a default instance is created here to
            // keep the non-null return.
            if ((null == reward)) {
                TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto created = new TorneVik.Dice.Common.TreeClimb.TreeClimbTimedRewardDto();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                reward = created;
            }
            return reward;
        }
        
        /// <summary>
        /// The statistics argument must not be null, because GetType is called on it first. A
        /// subclass instance is rejected by ThrowUnexpectedSubtype instead of being written as the
        /// base type.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.DicePvPStatisticsDocument statistics, global::ProtoBuf.ProtoWriter writer) {
            if ((statistics.GetType() != typeof(global::TorneVik.Dice.Common.DicePvPStatisticsDocument))) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DicePvPStatisticsDocument), statistics.GetType());
            }
            // BclHelpers writes the DateTime as a length-delimited value, which is why this header
            // uses the String wire type rather than Variant.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(statistics.RivalsSince, writer);
            // Fields 2 to 15 are written even when they are zero, so the output always contains
            // every counter.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.Wins, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.Losses, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.Forfeits, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.Ties, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.TotalPlayed, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.HighScore, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.LowScore, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.TotalScore, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.WinLossStreak, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.OpponentHighScore, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.OpponentLowScore, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.OpponentTotalScore, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.OpponentForfeits, writer);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(statistics.HighCombinedScore, writer);
            // One token variable is shared by all the nested fields below. Each nested field is
            // closed before the next one opens, so they never overlap.
            SubItemToken token;
            global::TorneVik.Common.CloseGamesStatDto closeGames = statistics.CloseGames;
            // A null nested object is left out entirely. On reading, the property is then left at
            // whatever the target already holds.
            if ((null != closeGames)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(closeGames, writer);
                Write(closeGames, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            global::TorneVik.Common.ClosestGameStatDto closestGame = statistics.ClosestGame;
            if ((null != closestGame)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(closestGame, writer);
                Write(closestGame, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            global::TorneVik.Common.BiggestBlowoutStatDto biggestBlowout = statistics.BiggestBlowout;
            if ((null != biggestBlowout)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(biggestBlowout, writer);
                Write(biggestBlowout, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Fields 19 and 20 have the same type and are told apart only by field number. The
            // numbers here must stay paired with cases 19 and 20 in the matching Read.
            global::TorneVik.Dice.Common.RollCategoriesDocument rollCategories = statistics.RollCategories;
            if ((null != rollCategories)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(rollCategories, writer);
                Write(rollCategories, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            global::TorneVik.Dice.Common.RollCategoriesDocument opponentRollCategories = statistics.OpponentRollCategories;
            if ((null != opponentRollCategories)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(opponentRollCategories, writer);
                Write(opponentRollCategories, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        
        /// <summary>
        /// Fills the given document, or a new one when null is passed. Scalars are overwritten
        /// field by field, while each nested object is merged through its own Read overload and
        /// then assigned back.
        /// </summary>
        private static global::TorneVik.Dice.Common.DicePvPStatisticsDocument Read(global::TorneVik.Dice.Common.DicePvPStatisticsDocument statistics, global::ProtoBuf.ProtoReader reader) {
            int fieldNumber;
            while (((fieldNumber = reader.ReadFieldHeader()) > 0)) {
                if ((null == statistics)) {
                    global::TorneVik.Dice.Common.DicePvPStatisticsDocument created = new global::TorneVik.Dice.Common.DicePvPStatisticsDocument();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    statistics = created;
                }
                SubItemToken token;
                switch (fieldNumber) {
                    case 1:
                        // The field number to property mapping here mirrors the Write overload
                        // above. Renumbering either side without the other would put values into
                        // the wrong properties.
                        statistics.RivalsSince = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                        break;
                    case 2:
                        statistics.Wins = reader.ReadInt32();
                        break;
                    case 3:
                        statistics.Losses = reader.ReadInt32();
                        break;
                    case 4:
                        statistics.Forfeits = reader.ReadInt32();
                        break;
                    case 5:
                        statistics.Ties = reader.ReadInt32();
                        break;
                    case 6:
                        statistics.TotalPlayed = reader.ReadInt32();
                        break;
                    case 7:
                        statistics.HighScore = reader.ReadInt32();
                        break;
                    case 8:
                        statistics.LowScore = reader.ReadInt32();
                        break;
                    case 9:
                        statistics.TotalScore = reader.ReadInt32();
                        break;
                    case 10:
                        statistics.WinLossStreak = reader.ReadInt32();
                        break;
                    case 11:
                        statistics.OpponentHighScore = reader.ReadInt32();
                        break;
                    case 12:
                        statistics.OpponentLowScore = reader.ReadInt32();
                        break;
                    case 13:
                        statistics.OpponentTotalScore = reader.ReadInt32();
                        break;
                    case 14:
                        statistics.OpponentForfeits = reader.ReadInt32();
                        break;
                    case 15:
                        statistics.HighCombinedScore = reader.ReadInt32();
                        break;
                    case 16: {
                        // StartSubItem limits the nested Read to this field's bytes, and
                        // EndSubItem moves the reader past them before the next header.
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The current CloseGames value is passed in, so a nested message merges
                        // into the existing object instead of replacing it.
                        global::TorneVik.Common.CloseGamesStatDto closeGames = Read(statistics.CloseGames, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // The null check keeps an existing value whenever the nested Read yields
                        // nothing.
                        if ((null != closeGames)) {
                            statistics.CloseGames = closeGames;
                        }
                        break;
                    }
                    case 17: {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.ClosestGameStatDto closestGame = Read(statistics.ClosestGame, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if ((null != closestGame)) {
                            statistics.ClosestGame = closestGame;
                        }
                        break;
                    }
                    case 18: {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.BiggestBlowoutStatDto biggestBlowout = Read(statistics.BiggestBlowout, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if ((null != biggestBlowout)) {
                            statistics.BiggestBlowout = biggestBlowout;
                        }
                        break;
                    }
                    case 19: {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Dice.Common.RollCategoriesDocument rollCategories = Read(statistics.RollCategories, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if ((null != rollCategories)) {
                            statistics.RollCategories = rollCategories;
                        }
                        break;
                    }
                    case 20: {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Only the field number decides whether the roll categories belong to the
                        // player (19) or the opponent (20).
                        global::TorneVik.Dice.Common.RollCategoriesDocument opponentRollCategories = Read(statistics.OpponentRollCategories, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if ((null != opponentRollCategories)) {
                            statistics.OpponentRollCategories = opponentRollCategories;
                        }
                        break;
                    }
                    default:
                        reader.SkipField();
                        break;
                }
            }
            // A document with no fields at all still returns a new default instance rather than
            // null.
            if ((null == statistics)) {
                global::TorneVik.Dice.Common.DicePvPStatisticsDocument created = new global::TorneVik.Dice.Common.DicePvPStatisticsDocument();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                statistics = created;
            }
            return statistics;
        }
        
        /// <summary>
        /// Writes the generic response wrapper. Error (1), Trace (3) and Data (101) are written
        /// only when they are non-null, and IsSuccess (2) is always written.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument> response, global::ProtoBuf.ProtoWriter writer) {
            if ((response.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument>))) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument>), response.GetType());
            }
            SubItemToken token;
            global::TorneVik.Common.Error error = response.Error;
            if ((null != error)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(error, writer);
                Write(error, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // IsSuccess is written even when it is false, so the flag is always present in the
            // output.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(response.IsSuccess, writer);
            string trace = response.Trace;
            if ((null != trace)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(trace, writer);
            }
            global::TorneVik.Dice.Common.DicePvPStatisticsDocument data = response.Data;
            if ((null != data)) {
                // The payload sits at field 101, apart from the wrapper's own fields 1 to 3. This
                // number must match case 101 in the Read below.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(data, writer);
                // The nested Write applies the same exact-type check, so a subclass of the
                // statistics document throws here too.
                Write(data, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        
        /// <summary>
        /// Reads the response wrapper and merges into the given instance or a new one. With fields
        /// 1, 2 and 101 present, Error, IsSuccess and Data are all set in a single pass.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument> response, global::ProtoBuf.ProtoReader reader) {
            int fieldNumber;
            while (((fieldNumber = reader.ReadFieldHeader()) > 0)) {
                if ((null == response)) {
                    global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument>();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                SubItemToken token;
                switch (fieldNumber) {
                    case 1: {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Common.Error error = Read(response.Error, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if ((null != error)) {
                            response.Error = error;
                        }
                        break;
                    }
                    case 2:
                        // When field 2 is missing, IsSuccess keeps its current value, which is the
                        // type's default on a new instance.
                        response.IsSuccess = reader.ReadBoolean();
                        break;
                    case 3: {
                        string trace = reader.ReadString();
                        // A null trace does not clear an existing Trace value.
                        if ((null != trace)) {
                            response.Trace = trace;
                        }
                        break;
                    }
                    case 101: {
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // The statistics payload merges into any Data already present, so reading
                        // into a populated response updates that document in place.
                        global::TorneVik.Dice.Common.DicePvPStatisticsDocument data = Read(response.Data, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if ((null != data)) {
                            response.Data = data;
                        }
                        break;
                    }
                    default:
                        // Unknown wrapper fields are skipped, so extra fields in a response do not
                        // stop it from being read.
                        reader.SkipField();
                        break;
                }
            }
            // An empty message still produces a response object, so callers receive a non-null
            // wrapper with default values.
            if ((null == response)) {
                global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument> created = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.DicePvPStatisticsDocument>();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                response = created;
            }
            return response;
        }
        
        /// <summary>
        /// Writes TotalPlayed as a 64-bit varint and CreationDate as a length-delimited date. Each
        /// dictionary entry is then written as its own field-3 sub-message.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.RollCategoriesDocument document, global::ProtoBuf.ProtoWriter writer) {
            if ((document.GetType() != typeof(global::TorneVik.Dice.Common.RollCategoriesDocument))) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RollCategoriesDocument), document.GetType());
            }
            long totalPlayed;
            // TotalPlayed is written with WriteInt64, unlike the 32-bit counters in the statistics
            // document.
            totalPlayed = document.TotalPlayed;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(totalPlayed, writer);
            System.DateTime creationDate;
            creationDate = document.CreationDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.BclHelpers.WriteDateTime(creationDate, writer);
            Dictionary<string, global::TorneVik.Dice.Common.RollCategoryStat> statistics = document.Statistics;
            // A null dictionary and an empty one give the same output, with no field-3 entries at
            // all.
            if ((null != statistics)) {
                // Each key/value pair becomes a separate field-3 entry, so two entries produce two
                // field-3 headers. Their order follows the dictionary's enumeration order.
                foreach (KeyValuePair<string, global::TorneVik.Dice.Common.RollCategoryStat> entry in statistics) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    SubItemToken token;
                    // Null is passed to StartSubItem instead of the entry itself. The overload
                    // that takes the KeyValuePair then writes the key and value inside this
                    // sub-item.
                    token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
