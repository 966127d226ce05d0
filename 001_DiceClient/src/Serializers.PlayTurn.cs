/*
 * Converts game-turn requests and responses to and from the protobuf wire format, using
 * protobuf-net's low-level ProtoReader and ProtoWriter. Each type has a matching pair: Write emits
 * fields by number and Read rebuilds the object from those numbers, so both halves must use the
 * same numbers and wire types. Nested messages and repeated elements are written as
 * length-delimited sub-items, each bracketed by StartSubItem and EndSubItem, and read back by
 * recursing into the matching Read overload. Read always merges into the object it is given rather
 * than replacing it.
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
        /// Fills a MutateGameResponse from the reader, merging into obj when one is passed, and
        /// returns the populated instance.
        /// </summary>
        private static TorneVik.Dice.Common.MutateGameResponse Read(TorneVik.Dice.Common.MutateGameResponse obj, ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends
            // the loop; each pass handles one field header.
            while((num = reader.ReadFieldHeader()) > 0)
            {
                // The object is created only once the first field arrives, so a caller-supplied
                // instance is reused and never replaced.
                if (obj == null)
                {
                    obj = new TorneVik.Dice.Common.MutateGameResponse();
                    // Registers the new instance with the reader straight after construction,
                    // before any nested reads, as the reader's object-tracking hooks expect.
                    ProtoReader.NoteObject(obj, reader);
                }

                switch (num) {
                case 1: {
                        // The current Game is passed into the nested Read so that repeated
                        // occurrences of field 1 merge into one GameModel instead of discarding
                        // earlier data.
                        TorneVik.Dice.Common.GameModel currentGame = obj.Game;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        TorneVik.Dice.Common.GameModel pgame = Read(currentGame, reader);
                        // EndSubItem closes the length-limited region opened by StartSubItem; the
                        // two calls must stay paired around the nested Read.
                        ProtoReader.EndSubItem(token, reader);
                        TorneVik.Dice.Common.GameModel @object = pgame;
                        // Game is assigned only when the nested Read returns an instance, so an
                        // existing value is never overwritten with null.
                        if (@object != null)
                        {
                            obj.Game = @object;
                        }
                        break;
                    }
                case 2: {
                        TorneVik.Dice.Common.TowerStatusModel currentTowerStatus = obj.TowerStatus;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        TorneVik.Dice.Common.TowerStatusModel ptowerStatus = Read(currentTowerStatus, reader);
                        ProtoReader.EndSubItem(token, reader);
                        TorneVik.Dice.Common.TowerStatusModel @object = ptowerStatus;
                        if (@object != null)
                        {
                            obj.TowerStatus = @object;
                        }
                        break;
                    }
                case 3: {
                        // Field 3 is a plain varint and overwrites any earlier value; the last
                        // occurrence wins.
                        obj.GlobalBonusRollCount = reader.ReadInt32();
                        break;
                    }
                case 401: {
                        // Field 401 is a repeated message field sent unpacked: each achievement is
                        // its own length-delimited item carrying the same field number.
                        TorneVik.Common.AchievementWithProgress[] field = obj.CompletedAchievements;
                        var fieldPList = new List<TorneVik.Common.AchievementWithProgress>();
                        // Keeps the field number so the loop below keeps consuming items only
                        // while consecutive headers repeat it.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            // Each element is read from default, so every array entry is a fresh
                            // object rather than a merge into an existing element.
                            TorneVik.Common.AchievementWithProgress pitem = Read(default(TorneVik.Common.AchievementWithProgress), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList.Add(pitem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                        // New elements are appended after any existing ones. For example, 2
                        // achievements already present plus 3 just read give an array of 5, with
                        // the old ones at indexes 0 to 1 and the new ones at 2 to 4.
                        int existingCount = field == null ? 0 : field.Length;
                        var merged = new TorneVik.Common.AchievementWithProgress[existingCount + fieldPList.Count];
                        if(existingCount != 0)
                        {
                            field.CopyTo(merged, 0);
                        }

                        // This append also covers a repeated field that shows up in separate runs
                        // split by other fields, since each run adds to what earlier runs stored.
                        fieldPList.CopyTo(merged, existingCount);
                        obj.CompletedAchievements = merged;
                        break;
                    }
                default: {
                        // Unknown field numbers are skipped instead of rejected, so messages
                        // carrying extra fields still load.
                        reader.SkipField();
                        break;
                    }
                } 
            }

            // An empty message gives no field headers, so this still returns a default instance
            // rather than null.
            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.MutateGameResponse();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes the generic response envelope: an optional error, a success flag, an optional
        /// trace string and an optional payload.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse> obj, ProtoWriter writer)
        {
            // Only the exact closed generic type is accepted; a derived instance throws rather
            // than being written with a subset of its fields.
            if(obj.GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse>), obj.GetType());
            }

            TorneVik.Common.Error optionaError = obj.Error;
            // Reference fields are omitted when null, so Read leaves the matching property
            // untouched for them.
            if(optionaError != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(optionaError, writer);
                // This calls the Error overload of Write, chosen by the static type of
                // optionaError; the sub-item token lets the writer fill in the length prefix once
                // the nested fields are done.
                Write(optionaError, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            // IsSuccess is always written, even when false, so the flag is present on the wire in
            // every envelope.
            bool field = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(field, writer);
            string field0 = obj.Trace;
            if(field0 != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(field0, writer);
            }

            TorneVik.Dice.Common.MutateGameResponse optionoalData = obj.Data;
            if(optionoalData != null)
            {
                // The payload uses field number 101, leaving the low numbers to the envelope's own
                // fields; Read must match this number.
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(optionoalData, writer);
                Write(optionoalData, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Reads the response envelope, merging into obj when one is given, with the same field
        /// numbers that Write uses.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse> obj, ProtoReader reader)
        {
            int num;
            while((num = reader.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    obj = new TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse>();
                    ProtoReader.NoteObject(obj, reader);
                }

                switch (num) {
                case 1: {
                        TorneVik.Common.Error currentError = obj.Error;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // The existing Error is handed to the nested Read so that a repeated field
                        // 1 merges into it.
                        TorneVik.Common.Error perror = Read(currentError, reader);
                        ProtoReader.EndSubItem(token, reader);
                        TorneVik.Common.Error @object = perror;
                        if (@object != null)
                        {
                            obj.Error = @object;
                        }
                        break;
                    }
                case 2: {
                        // The boolean overwrites the current value each time field 2 appears.
                        obj.IsSuccess = reader.ReadBoolean();
                        break;
                    }
                case 3: {
                        string @string = reader.ReadString();
                        // Trace is assigned only for a non-null string, so a prior value stays in
                        // place otherwise.
                        if (@string != null)
                        {
                            obj.Trace = @string;
                        }
                        break;
                    }
                case 101: {
                        TorneVik.Dice.Common.MutateGameResponse currentData = obj.Data;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Payload field 101 recurses into the MutateGameResponse Read above,
                        // merging into any Data already set.
                        TorneVik.Dice.Common.MutateGameResponse pdata = Read(currentData, reader);
                        ProtoReader.EndSubItem(token, reader);
                        TorneVik.Dice.Common.MutateGameResponse @object = pdata;
                        if (@object != null)
                        {
                            obj.Data = @object;
                        }
                        break;
                    }
                default: {
                        reader.SkipField();
                        break;
                    }
                } 
            }

            if (obj == null)
            {
                obj = new TorneVik.Common.Response<TorneVik.Dice.Common.MutateGameResponse>();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a PayAheadRequest: the game id at field 1 only when non-null, then the override
        /// flag at 101 every time.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.PayAheadRequest obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.PayAheadRequest))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PayAheadRequest), obj.GetType());
            }

            string optionGameId = obj.GameId;
            if(optionGameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(optionGameId, writer);
            }

            // The flag is written even when false, so the receiver always gets an explicit value.
            bool field = obj.IncentivizedVideoOverride;
            ProtoWriter.WriteFieldHeader(101, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(field, writer);
        }
        /// <summary>
        /// Reads a PayAheadRequest into obj or a new instance; unknown fields are skipped.
        /// </summary>
        private static TorneVik.Dice.Common.PayAheadRequest Read(TorneVik.Dice.Common.PayAheadRequest obj, ProtoReader reader)
        {
            int num;
            while((num = reader.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    obj = new TorneVik.Dice.Common.PayAheadRequest();
                    ProtoReader.NoteObject(obj, reader);
                }

                switch (num) {
                case 1: {
                        string @string = reader.ReadString();
                        if (@string != null)
                        {
                            obj.GameId = @string;
                        }
                        break;
                    }
                case 101: {
                        // Field 101 reads as a varint boolean, matching the Variant wire type
                        // Write uses.
                        obj.IncentivizedVideoOverride = reader.ReadBoolean();
                        break;
                    }
                default: {
                        reader.SkipField();
                        break;
                    }
                } 
            }

            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.PayAheadRequest();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a PlayTurnRequest: optional game id, turn number, the flattened rolls, category,
        /// validation flag and optional start context.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.PlayTurnRequest obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.PlayTurnRequest))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PlayTurnRequest), obj.GetType());
            }

            string optionGameId = obj.GameId;
            if(optionGameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(optionGameId, writer);
            }

            // TurnNumber is always emitted as a varint at 101, zero included.
            int field = obj.TurnNumber;
            ProtoWriter.WriteFieldHeader(101, WireType.Variant, writer);
            ProtoWriter.WriteInt32(field, writer);
            // Each roll becomes its own field-102 item; a null array writes nothing, and so does
            // an empty one.
            TorneVik.Dice.Common.Roll[] field0 = obj.RollsFlattened;
            if(field0 != null)
            {
                foreach (var prop in field0)
                {
                    // Null entries are skipped, so an array with nulls reads back shorter, without
                    // those gaps. For example, three rolls with a null in the middle read back as
                    // two.
                    if(prop != null)
                    {
                        SubItemToken itemToken;
                        ProtoWriter.WriteFieldHeader(102, WireType.String, writer);
                        itemToken = ProtoWriter.StartSubItem(prop, writer);
                        Write(prop, writer);
                        ProtoWriter.EndSubItem(itemToken, writer);
                    }
                }
            }

            // CategoryId and DisableRollValidation are always written, even when they are 0 or
            // false.
            int field1 = obj.CategoryId;
            ProtoWriter.WriteFieldHeader(103, WireType.Variant, writer);
            ProtoWriter.WriteInt32(field1, writer);
            bool field2 = obj.DisableRollValidation;
            ProtoWriter.WriteFieldHeader(104, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(field2, writer);
            // StartContext is optional and is left out when null.
            string field3 = obj.StartContext;
            if(field3 != null)
            {
                ProtoWriter.WriteFieldHeader(105, WireType.String, writer);
                ProtoWriter.WriteString(field3, writer);
            }
        }
        /// <summary>
        /// Reads a PlayTurnRequest; field numbers match its Write method, and rolls gather into an
        /// array that grows with each run of field 102.
        /// </summary>
        private static TorneVik.Dice.Common.PlayTurnRequest Read(TorneVik.Dice.Common.PlayTurnRequest obj, ProtoReader reader)
        {
            int num;
            while((num = reader.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    obj = new TorneVik.Dice.Common.PlayTurnRequest();
                    ProtoReader.NoteObject(obj, reader);
                }

                switch (num) {
                case 1: {
                        string @string = reader.ReadString();
                        if (@string != null)
                        {
                            obj.GameId = @string;
                        }
                        break;
                    }
                case 101: {
                        obj.TurnNumber = reader.ReadInt32();
                        break;
                    }
                case 102: {
                        TorneVik.Dice.Common.Roll[] field = obj.RollsFlattened;
                        var fieldPList = new List<TorneVik.Dice.Common.Roll>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            // Each Roll is read from default, so it arrives as a new object and
                            // not a merge.
                            TorneVik.Dice.Common.Roll pitem = Read(default(TorneVik.Dice.Common.Roll), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList.Add(pitem);

                        } while (reader.TryReadFieldHeader(fieldNumber));

                        // Existing rolls on obj are kept in front of the new ones, so reading into
                        // an object that already has 4 rolls, then reading 2 more, leaves 6.
                        int existingCount = field == null ? 0 : field.Length;
                        var merged = new TorneVik.Dice.Common.Roll[existingCount + fieldPList.Count];
                        if(existingCount != 0)
                        {
                            field.CopyTo(merged, 0);
                        }

                        fieldPList.CopyTo(merged, existingCount);
                        obj.RollsFlattened = merged;
                        break;
                    }
                case 103: {
                        // CategoryId is a varint and the last occurrence wins.
                        obj.CategoryId = reader.ReadInt32();
                        break;
                    }
                case 104: {
                        obj.DisableRollValidation = reader.ReadBoolean();
                        break;
                    }
                // StartContext follows the same rule as GameId: assigned only when the read string
                // is non-null.
                case 105: {
                        string @string = reader.ReadString();
                        if (@string != null)
                        {
                            obj.StartContext = @string;
                        }
                        break;
                    }
                default: {
                        reader.SkipField();
                        break;
                    }
                } 
            }

            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.PlayTurnRequest();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
        /// <summary>
        /// Writes a PlayTurnResponse as five repeated message fields numbered 1 to 5, each element
        /// in its own sub-item and null arrays or entries left out.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.PlayTurnResponse obj, ProtoWriter writer)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.PlayTurnResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PlayTurnResponse), obj.GetType());
            }

            // Game states go out under field 1, one item per non-null state, in array order.
            TorneVik.Dice.Common.GameStateModel[] field = obj.States;
            if(field != null)
            {
                foreach (var prop in field)
                {
                    // Skipping null elements here means the index of a state on the reader's side
                    // can differ from its index in this array.
                    if(prop != null)
                    {
                        SubItemToken itemToken;
                        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                        itemToken = ProtoWriter.StartSubItem(prop, writer);
                        Write(prop, writer);
                        ProtoWriter.EndSubItem(itemToken, writer);
                    }
                }
            }

            // Fields 2, 3 and 5 all hold GrantedRewardDto, so only the field number tells the
            // reader which reward array an item belongs to; changing a number moves items into
            // another array.
            TorneVik.Common.GrantedRewardDto[] field0 = obj.RewardsGranted;
            if(field0 != null)
            {
                foreach (var prop in field0)
                {
                    if(prop != null)
                    {
                        SubItemToken itemToken;
                        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                        itemToken = ProtoWriter.StartSubItem(prop, writer);
                        Write(prop, writer);
                        ProtoWriter.EndSubItem(itemToken, writer);
                    }
                }
            }

            // Tier rewards use field 3 and go through the same GrantedRewardDto Write as field 2.
            TorneVik.Common.GrantedRewardDto[] field1 = obj.TierRewardsGranted;
            if(field1 != null)
            {
                foreach (var prop in field1)
                {
                    if(prop != null)
                    {
                        SubItemToken itemToken;
                        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                        itemToken = ProtoWriter.StartSubItem(prop, writer);
                        Write(prop, writer);
                        ProtoWriter.EndSubItem(itemToken, writer);
                    }
                }
            }

            // Completed achievements use field 4 here, while MutateGameResponse reads the same
            // element type from field 401.
            TorneVik.Common.AchievementWithProgress[] field2 = obj.CompletedAchievements;
            if(field2 != null)
            {
                foreach (var prop in field2)
                {
                    if(prop != null)
                    {
                        SubItemToken itemToken;
                        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                        itemToken = ProtoWriter.StartSubItem(prop, writer);
                        Write(prop, writer);
                        ProtoWriter.EndSubItem(itemToken, writer);
                    }
                }
            }

            // Tower rewards use field 5, the last field written for this type.
            TorneVik.Common.GrantedRewardDto[] field3 = obj.TowerRewardsGranted;
            if(field3 != null)
            {
                foreach (var prop in field3)
                {
                    if(prop != null)
                    {
                        SubItemToken itemToken;
                        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                        itemToken = ProtoWriter.StartSubItem(prop, writer);
                        Write(prop, writer);
                        ProtoWriter.EndSubItem(itemToken, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a PlayTurnResponse, rebuilding each of its five arrays by appending newly read
        /// items to whatever the array already holds.
        /// </summary>
        private static TorneVik.Dice.Common.PlayTurnResponse Read(TorneVik.Dice.Common.PlayTurnResponse obj, ProtoReader reader)
        {
            int num;
            while((num = reader.ReadFieldHeader()) > 0)
            {
                if (obj == null)
                {
                    obj = new TorneVik.Dice.Common.PlayTurnResponse();
                    ProtoReader.NoteObject(obj, reader);
                }

                switch (num) {
                case 1: {
                        // States are built in a temporary list and then copied after any existing
                        // entries, so the property is replaced by a new, larger array and never
                        // changed in place.
                        TorneVik.Dice.Common.GameStateModel[] existing = obj.States;
                        var fieldPList = new List<TorneVik.Dice.Common.GameStateModel>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.GameStateModel pitem = Read(default(TorneVik.Dice.Common.GameStateModel), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList.Add(pitem);

                        } while (reader.TryReadFieldHeader(fieldNumber));

                        int existingCount = existing == null ? 0 : existing.Length;
                        var merged = new TorneVik.Dice.Common.GameStateModel[existingCount + fieldPList.Count];
                        if(existingCount != 0)
                        {
                            existing.CopyTo(merged, 0);
                        }

                        fieldPList.CopyTo(merged, existingCount);
                        obj.States = merged;
                        break;
                    }
                case 2: {
                        // Field 2 fills RewardsGranted; each case has its own list, so items read
                        // for one field never leak into another's array.
                        TorneVik.Common.GrantedRewardDto[] existing = obj.RewardsGranted;
                        var fieldPList1 = new List<TorneVik.Common.GrantedRewardDto>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            TorneVik.Common.GrantedRewardDto pitem = Read(default(TorneVik.Common.GrantedRewardDto), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList1.Add(pitem);

                        } while (reader.TryReadFieldHeader(fieldNumber));

                        int existingCount = existing == null ? 0 : existing.Length;
                        var merged = new TorneVik.Common.GrantedRewardDto[existingCount + fieldPList1.Count];
                        if(existingCount != 0)
                        {
                            existing.CopyTo(merged, 0);
                        }

                        fieldPList1.CopyTo(merged, existingCount);
                        obj.RewardsGranted = merged;
                        break;
                    }
                case 3: {
                        // Field 3 fills TierRewardsGranted with the same append-and-replace steps,
                        // keeping earlier entries first.
                        TorneVik.Common.GrantedRewardDto[] existing = obj.TierRewardsGranted;
                        var fieldPList2 = new List<TorneVik.Common.GrantedRewardDto>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            TorneVik.Common.GrantedRewardDto pitem = Read(default(TorneVik.Common.GrantedRewardDto), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList2.Add(pitem);

                        } while (reader.TryReadFieldHeader(fieldNumber));

                        int existingCount = existing == null ? 0 : existing.Length;
                        var merged = new TorneVik.Common.GrantedRewardDto[existingCount + fieldPList2.Count];
                        if(existingCount != 0)
                        {
                            existing.CopyTo(merged, 0);
                        }

                        fieldPList2.CopyTo(merged, existingCount);
                        obj.TierRewardsGranted = merged;
                        break;
                    }
                case 4: {
                        // Field 4 fills CompletedAchievements; items read with a default seed are
                        // new objects, in the order they appear on the wire.
                        TorneVik.Common.AchievementWithProgress[] existing = obj.CompletedAchievements;
                        var fieldPList3 = new List<TorneVik.Common.AchievementWithProgress>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            TorneVik.Common.AchievementWithProgress pitem = Read(default(TorneVik.Common.AchievementWithProgress), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList3.Add(pitem);

                        } while (reader.TryReadFieldHeader(fieldNumber));

                        int existingCount = existing == null ? 0 : existing.Length;
                        var merged = new TorneVik.Common.AchievementWithProgress[existingCount + fieldPList3.Count];
                        if(existingCount != 0)
                        {
                            existing.CopyTo(merged, 0);
                        }

                        fieldPList3.CopyTo(merged, existingCount);
                        obj.CompletedAchievements = merged;
                        break;
                    }
                case 5: {
                        // Field 5 fills TowerRewardsGranted; if the field shows up twice with
                        // another field in between, both runs end up in one array.
                        TorneVik.Common.GrantedRewardDto[] existing = obj.TowerRewardsGranted;
                        var fieldPList4 = new List<TorneVik.Common.GrantedRewardDto>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken itemToken = ProtoReader.StartSubItem(reader);
                            TorneVik.Common.GrantedRewardDto pitem = Read(default(TorneVik.Common.GrantedRewardDto), reader);
                            ProtoReader.EndSubItem(itemToken, reader);
                            fieldPList4.Add(pitem);

                        } while (reader.TryReadFieldHeader(fieldNumber));

                        int existingCount = existing == null ? 0 : existing.Length;
                        var merged = new TorneVik.Common.GrantedRewardDto[existingCount + fieldPList4.Count];
                        if(existingCount != 0)
                        {
                            existing.CopyTo(merged, 0);
                        }

                        fieldPList4.CopyTo(merged, existingCount);
                        obj.TowerRewardsGranted = merged;
                        break;
                    }
                default: {
                        reader.SkipField();
                        break;
                    }
                } 
            }

            // A response with no fields still yields an empty instance whose array properties the
            // reader has not set.
            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.PlayTurnResponse();
                ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
    }
}
