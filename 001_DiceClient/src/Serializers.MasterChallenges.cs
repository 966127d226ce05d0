/*
 * Converts a group of dice game models to and from the protocol buffer wire format through
 * protobuf-net's ProtoWriter and ProtoReader. Each type has one static Write and one static Read
 * overload, chosen by the static type of the argument. Each Write emits numbered fields in
 * ascending order and leaves out null references. Nested objects go to the matching Write overload
 * inside a StartSubItem/EndSubItem pair, so they land as length-delimited blocks. Each Read loops
 * over field headers until the reader reports 0, creates its target only when first needed, merges
 * into any instance it was given and skips field numbers it does not handle. The writer or reader
 * is the one state shared along a call chain, so every sub-item token must be closed on that same
 * object, innermost first, before the caller moves to its next field.
 */
namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a GameStateModel as fields 1 to 3, with Game and TowerStatus nested through their
        /// own Write overloads.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GameStateModel value, global::ProtoBuf.ProtoWriter writer) {
            // Only the exact type is accepted. An instance of a derived type reaching this
            // overload throws through ThrowUnexpectedSubtype, so a derived type needs its own
            // overload, as MutateGameResponse has below.
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.GameStateModel)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GameStateModel), ((object)(value)).GetType());
            }
            global::TorneVik.Dice.Common.GameModel game;
            game = value.Game;
            // A null Game writes nothing for field 1. On read, a missing field leaves the target's
            // Game untouched rather than setting it to null.
            if(game != null) {
                // Wire type String marks a length-delimited block. The token from StartSubItem
                // must go back to EndSubItem on the same writer, so the nested bytes are closed
                // off before field 2 starts.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(game, writer);
                global::Dice.Client.Serializers.Write(game, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            global::TorneVik.Dice.Common.TowerStatusModel towerStatus;
            towerStatus = value.TowerStatus;
            // Same nesting pattern as field 1, with TowerStatus under field number 2.
            if(towerStatus != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(towerStatus, writer);
                global::Dice.Client.Serializers.Write(towerStatus, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Ints are written unconditionally: a count of 0 still emits a field 3 header followed
            // by a zero varint.
            int globalBonusRollCount;
            globalBonusRollCount = value.GlobalBonusRollCount;
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(globalBonusRollCount, writer);
            }
        }
        /// <summary>
        /// Reads a GameStateModel. It fills the passed instance when one is given and creates one
        /// otherwise, and it accepts fields in any order.
        /// </summary>
        private static global::TorneVik.Dice.Common.GameStateModel Read(global::TorneVik.Dice.Common.GameStateModel value, global::ProtoBuf.ProtoReader reader) {
            int field;
            // ReadFieldHeader returns 0 at the end of the message or current sub-item, which ends
            // the loop. Each handled case continues straight to the next header, so it never
            // reaches the skip code below.
            while((field = reader.ReadFieldHeader()) > 0) {
                switch(field) {
                    case 1: {
                        // The object is made only on first need, and NoteObject registers it with
                        // the reader before the nested read runs.
                        if(value == null) {
                            global::TorneVik.Dice.Common.GameStateModel created = new global::TorneVik.Dice.Common.GameStateModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // The current Game is passed in so a nested message merges into the
                        // existing object. A second field 1 later in the stream merges again
                        // instead of replacing it.
                        global::TorneVik.Dice.Common.GameModel existingGame;
                        existingGame = value.Game;
                        global::ProtoBuf.SubItemToken token;
                        // StartSubItem limits the nested Read to this field's length, and
                        // EndSubItem must follow it to return the reader to the outer message.
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Dice.Common.GameModel game;
                        game = global::Dice.Client.Serializers.Read(existingGame, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // Assigned only when the nested Read produced an object, so a non-null
                        // Game is never cleared here.
                        if(game != null) {
                            value.Game = game;
                        }
                        continue;
                    }
                    case 2: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.GameStateModel created = new global::TorneVik.Dice.Common.GameStateModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Same merge pattern as field 1, applied to TowerStatus.
                        global::TorneVik.Dice.Common.TowerStatusModel existingTowerStatus;
                        existingTowerStatus = value.TowerStatus;
                        global::ProtoBuf.SubItemToken token;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Dice.Common.TowerStatusModel towerStatus;
                        towerStatus = global::Dice.Client.Serializers.Read(existingTowerStatus, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if(towerStatus != null) {
                            value.TowerStatus = towerStatus;
                        }
                        continue;
                    }
                    case 3: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.GameStateModel created = new global::TorneVik.Dice.Common.GameStateModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Unlike nested fields, a repeated field 3 simply overwrites, so the last
                        // value in the stream wins.
                        value.GlobalBonusRollCount = reader.ReadInt32();
                        continue;
                    }
                }
                // Reached only for field numbers not handled above. The object is still created so
                // the result is non-null. SkipField consumes the payload so the next
                // ReadFieldHeader lands on a real header instead of on data bytes.
                if(value == null) {
                    global::TorneVik.Dice.Common.GameStateModel created = new global::TorneVik.Dice.Common.GameStateModel();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            // Empty input never entered the loop, so this yields a fresh default GameStateModel;
            // this Read never returns null.
            if(value == null) {
                global::TorneVik.Dice.Common.GameStateModel created = new global::TorneVik.Dice.Common.GameStateModel();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes a MasterChallengeModel: the nested Master under field 1, both score bounds as
        /// varints under 2 and 3, and each reward as its own field 4 entry.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MasterChallengeModel value, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.MasterChallengeModel)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MasterChallengeModel), ((object)(value)).GetType());
            }
            global::TorneVik.Dice.Common.MasterModel master;
            master = value.Master;
            if(master != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(master, writer);
                global::Dice.Client.Serializers.Write(master, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // MinScore and MaxScore are written even when 0. Nothing here checks MinScore against
            // MaxScore; whatever pair the model holds goes out as is.
            int minScore;
            minScore = value.MinScore;
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(minScore, writer);
            }
            int maxScore;
            maxScore = value.MaxScore;
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(maxScore, writer);
            }
            global::TorneVik.Common.RewardModel[] rewards;
            rewards = value.Rewards;
            // A null array writes nothing, and null elements are dropped. For example, an array of
            // [a, null, b] goes out as two field 4 entries and reads back with length 2.
            if(rewards != null) {
                for(int index = 0; index < rewards.Length; index++) {
                    global::TorneVik.Common.RewardModel reward;
                    reward = rewards[index];
                    if(reward != null) {
                        // Each reward gets its own header and length-delimited block, so rewards
                        // form a repeated, non-packed field.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken token;
                        token = global::ProtoBuf.ProtoWriter.StartSubItem(reward, writer);
                        global::Dice.Client.Serializers.Write(reward, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a MasterChallengeModel with the same lazy creation and skipping rules as the
        /// GameStateModel reader. Rewards are appended to any existing array, not replaced.
        /// </summary>
        private static global::TorneVik.Dice.Common.MasterChallengeModel Read(global::TorneVik.Dice.Common.MasterChallengeModel value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while((field = reader.ReadFieldHeader()) > 0) {
                switch(field) {
                    case 1: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterChallengeModel created = new global::TorneVik.Dice.Common.MasterChallengeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        global::TorneVik.Dice.Common.MasterModel existingMaster;
                        existingMaster = value.Master;
                        global::ProtoBuf.SubItemToken token;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Dice.Common.MasterModel master;
                        // Merges into any Master already on the object, as the GameStateModel
                        // reader does for Game.
                        master = global::Dice.Client.Serializers.Read(existingMaster, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if(master != null) {
                            value.Master = master;
                        }
                        continue;
                    }
                    case 2: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterChallengeModel created = new global::TorneVik.Dice.Common.MasterChallengeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Read as plain int32 values; a later occurrence of field 2 or 3
                        // overwrites an earlier one.
                        value.MinScore = reader.ReadInt32();
                        continue;
                    }
                    case 3: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterChallengeModel created = new global::TorneVik.Dice.Common.MasterChallengeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        value.MaxScore = reader.ReadInt32();
                        continue;
                    }
                    // This case handles the first reward of a run, and the do-while below reads it
                    // together with any rewards directly after it.
                    case 4: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterChallengeModel created = new global::TorneVik.Dice.Common.MasterChallengeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Rewards are gathered into a list first because the final count is
                        // unknown until the run of field 4 entries ends.
                        global::TorneVik.Common.RewardModel[] existingRewards;
                        existingRewards = value.Rewards;
                        global::TorneVik.Common.RewardModel[] rewards;
                        System.Collections.Generic.List<global::TorneVik.Common.RewardModel> readRewards = new System.Collections.Generic.List<global::TorneVik.Common.RewardModel>();
                        // field is reused to hold the current field number, so TryReadFieldHeader
                        // can consume further field 4 headers back to back. Any other header is
                        // left for the outer loop.
                        field = reader.FieldNumber;
                        do {
                            global::ProtoBuf.SubItemToken token;
                            token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::TorneVik.Common.RewardModel reward;
                            // Each reward is read into a fresh object (null target), so existing
                            // entries are never merged into.
                            reward = global::Dice.Client.Serializers.Read((global::TorneVik.Common.RewardModel)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            readRewards.Add(reward);
                        }while(reader.TryReadFieldHeader(field));
                        // The new array holds the existing entries plus the ones just read. With 2
                        // rewards already set and 3 read now, the array has length 5: old entries
                        // at 0 and 1, new ones at 2 to 4.
                        int existingCount;
                        if(existingRewards == null) {
                            existingCount = 0;
                        }
                        else {
                            existingCount = existingRewards.Length;
                        }
                        // field now doubles as the copy offset. The next ReadFieldHeader
                        // overwrites it, so the outer loop is unaffected.
                        field = existingCount;
                        rewards = new global::TorneVik.Common.RewardModel[existingCount + readRewards.Count];
                        // Skipped when nothing exists, since existingRewards may be null in that
                        // case.
                        if(field != 0) {
                            existingRewards.CopyTo(rewards, 0);
                        }
                        // If another field splits the field 4 entries, this case runs once per
                        // run, and each run appends after the last, which keeps stream order.
                        readRewards.CopyTo(rewards, field);
                        if(rewards != null) {
                            value.Rewards = rewards;
                        }
                        continue;
                    }
                }
                // Unknown field numbers are skipped after making sure the result object exists.
                if(value == null) {
                    global::TorneVik.Dice.Common.MasterChallengeModel created = new global::TorneVik.Dice.Common.MasterChallengeModel();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            // Empty input still yields a new default MasterChallengeModel.
            if(value == null) {
                global::TorneVik.Dice.Common.MasterChallengeModel created = new global::TorneVik.Dice.Common.MasterChallengeModel();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes the status as field 1 holding an int32. Each known member maps to a fixed number,
        /// from 0 for NotStarted to 5 for Locked.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MasterChallengeStatus value, global::ProtoBuf.ProtoWriter writer) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // The switch maps members explicitly, so the wire numbers stay 0 to 5 whatever numeric
            // values the enum members themselves carry.
            switch(value) {
                case global::TorneVik.Dice.Common.MasterChallengeStatus.NotStarted: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                }
                case global::TorneVik.Dice.Common.MasterChallengeStatus.InProgress: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case global::TorneVik.Dice.Common.MasterChallengeStatus.Defeated: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case global::TorneVik.Dice.Common.MasterChallengeStatus.Failed: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case global::TorneVik.Dice.Common.MasterChallengeStatus.Expired: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                case global::TorneVik.Dice.Common.MasterChallengeStatus.Locked: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                }
                // A value outside the known members cannot be written and throws, instead of
                // being sent as a raw number.
                default: {
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
                    break;
                }
            }
        }
        /// <summary>
        /// Reads one int32 and maps it back to a status. No field header is read here, so the
        /// caller must already have positioned the reader on the value.
        /// </summary>
        private static global::TorneVik.Dice.Common.MasterChallengeStatus Read(global::TorneVik.Dice.Common.MasterChallengeStatus value, global::ProtoBuf.ProtoReader reader) {
            global::TorneVik.Dice.Common.MasterChallengeStatus status;
            int number;
            number = reader.ReadInt32();
            // This is the inverse of the writer's mapping: for example, 3 becomes Failed and 5
            // becomes Locked.
            switch(number) {
                case 0: {
                    status = global::TorneVik.Dice.Common.MasterChallengeStatus.NotStarted;
                    break;
                }
                case 1: {
                    status = global::TorneVik.Dice.Common.MasterChallengeStatus.InProgress;
                    break;
                }
                case 2: {
                    status = global::TorneVik.Dice.Common.MasterChallengeStatus.Defeated;
                    break;
                }
                case 3: {
                    status = global::TorneVik.Dice.Common.MasterChallengeStatus.Failed;
                    break;
                }
                case 4: {
                    status = global::TorneVik.Dice.Common.MasterChallengeStatus.Expired;
                    break;
                }
                case 5: {
                    status = global::TorneVik.Dice.Common.MasterChallengeStatus.Locked;
                    break;
                }
                // Any other number, such as 6 or -1, goes to ThrowEnumException. The default
                // assignment after it only gives status a value on this path.
                default: {
                    reader.ThrowEnumException(typeof(global::TorneVik.Dice.Common.MasterChallengeStatus), number);
                    status = default(global::TorneVik.Dice.Common.MasterChallengeStatus);
                    break;
                }
            }
            return status;
        }
        /// <summary>
        /// Writes a MasterModel: strings and a nested theme under fields 1 to 8, then Size under
        /// field 9.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MasterModel value, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.MasterModel)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MasterModel), ((object)(value)).GetType());
            }
            string id;
            id = value.Id;
            // Strings are tested only against null, so an empty string is still written as a
            // zero-length field.
            if(id != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(id, writer);
            }
            string name;
            name = value.Name;
            if(name != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            string theme;
            theme = value.Theme;
            if(theme != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(theme, writer);
            }
            global::TorneVik.Dice.Common.MasterThemeModel themeSettings;
            themeSettings = value.ThemeSettings;
            // ThemeSettings nests under field 4 through the MasterThemeModel writer, between the
            // Theme string and the avatar paths.
            if(themeSettings != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(themeSettings, writer);
                global::Dice.Client.Serializers.Write(themeSettings, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            string avatarPath;
            avatarPath = value.AvatarPath;
            // Fields 5 to 8 follow the same null-skipping string pattern as fields 1 to 3.
            if(avatarPath != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(avatarPath, writer);
            }
            string avatarPathLarge;
            avatarPathLarge = value.AvatarPathLarge;
            if(avatarPathLarge != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(avatarPathLarge, writer);
            }
            string lockedAvatarPath;
            lockedAvatarPath = value.LockedAvatarPath;
            if(lockedAvatarPath != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(lockedAvatarPath, writer);
            }
            string lockedAvatarPathLarge;
            lockedAvatarPathLarge = value.LockedAvatarPathLarge;
            if(lockedAvatarPathLarge != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(lockedAvatarPathLarge, writer);
            }
            // Size goes out as its raw int with no member check, unlike MasterChallengeStatus, so
            // any numeric value is written, defined or not.
            global::TorneVik.Dice.Common.AvatarSize size;
            size = value.Size;
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(((int)size), writer);
            }
        }
        /// <summary>
        /// Reads a MasterModel. Each string field assigns only a non-null result, and an absent
        /// field keeps whatever the passed instance already held.
        /// </summary>
        private static global::TorneVik.Dice.Common.MasterModel Read(global::TorneVik.Dice.Common.MasterModel value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while((field = reader.ReadFieldHeader()) > 0) {
                switch(field) {
                    case 1: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // A repeated field 1 overwrites the earlier Id; as with every string field
                        // here, the last occurrence in the stream wins.
                        string text = reader.ReadString();
                        if(text != null) {
                            value.Id = text;
                        }
                        continue;
                    }
                    case 2: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.Name = text;
                        }
                        continue;
                    }
                    case 3: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.Theme = text;
                        }
                        continue;
                    }
                    case 4: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        global::TorneVik.Dice.Common.MasterThemeModel existingThemeSettings;
                        existingThemeSettings = value.ThemeSettings;
                        global::ProtoBuf.SubItemToken token;
                        token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TorneVik.Dice.Common.MasterThemeModel themeSettings;
                        // Merges into the existing ThemeSettings. Because the theme reader assigns
                        // only the colors it finds, colors that were not sent keep their earlier
                        // values.
                        themeSettings = global::Dice.Client.Serializers.Read(existingThemeSettings, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if(themeSettings != null) {
                            value.ThemeSettings = themeSettings;
                        }
                        continue;
                    }
                    case 5: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.AvatarPath = text;
                        }
                        continue;
                    }
                    case 6: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.AvatarPathLarge = text;
                        }
                        continue;
                    }
                    case 7: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.LockedAvatarPath = text;
                        }
                        continue;
                    }
                    case 8: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.LockedAvatarPathLarge = text;
                        }
                        continue;
                    }
                    case 9: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        global::TorneVik.Dice.Common.AvatarSize size;
                        // The int is cast straight to AvatarSize with no range check, mirroring
                        // the writer. An unknown number becomes an undefined enum value rather
                        // than an error.
                        size = ((global::TorneVik.Dice.Common.AvatarSize)reader.ReadInt32());
                        value.Size = size;
                        continue;
                    }
                }
                if(value == null) {
                    global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Unknown fields are skipped after making sure the object exists.
                reader.SkipField();
            }
            // Returns a default MasterModel for empty input, never null.
            if(value == null) {
                global::TorneVik.Dice.Common.MasterModel created = new global::TorneVik.Dice.Common.MasterModel();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes a PvETurnState. Category and Points go out as varints under fields 1 and 2, each
        /// die under field 3 and each active buff id under field 5.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.PvETurnState value, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.PvETurnState)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvETurnState), ((object)(value)).GetType());
            }
            global::TorneVik.Dice.Common.RollCategory category;
            category = value.Category;
            {
                // Category is written as its raw int with no member check.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(((int)category), writer);
            }
            int points;
            points = value.Points;
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(points, writer);
            }
            int[] dice;
            dice = value.Dice;
            // Dice are written unpacked, one field 3 header per element; the reader below also
            // accepts the packed form. An empty array writes nothing, just like a null one.
            if(dice != null) {
                for(int index = 0; index < dice.Length; index++) {
                    int die;
                    die = dice[index];
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                        global::ProtoBuf.ProtoWriter.WriteInt32(die, writer);
                    }
                }
            }
            System.Collections.Generic.List<string> activeBuffIds;
            activeBuffIds = value.ActiveBuffIds;
            if(activeBuffIds != null) {
                // The list is walked with its enumerator, so changing the list during the write
                // makes MoveNext throw. Field number 4 is used by neither this writer nor the
                // reader.
                for(var enumerator = activeBuffIds.GetEnumerator(); enumerator.MoveNext(); ) {
                    string buffId;
                    buffId = enumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(buffId, writer);
                }
            }
        }
        /// <summary>
        /// Reads a PvETurnState, appending dice and buff ids to what the passed instance already
        /// holds.
        /// </summary>
        private static global::TorneVik.Dice.Common.PvETurnState Read(global::TorneVik.Dice.Common.PvETurnState value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while((field = reader.ReadFieldHeader()) > 0) {
                switch(field) {
                    case 1: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.PvETurnState created = new global::TorneVik.Dice.Common.PvETurnState();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        global::TorneVik.Dice.Common.RollCategory category;
                        // Any int is accepted as a RollCategory; nothing checks that it names a
                        // member.
                        category = ((global::TorneVik.Dice.Common.RollCategory)reader.ReadInt32());
                        value.Category = category;
                        continue;
                    }
                    case 2: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.PvETurnState created = new global::TorneVik.Dice.Common.PvETurnState();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        value.Points = reader.ReadInt32();
                        continue;
                    }
                    case 3: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.PvETurnState created = new global::TorneVik.Dice.Common.PvETurnState();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        int[] existingDice;
                        existingDice = value.Dice;
                        int[] dice;
                        System.Collections.Generic.List<int> readDice = new System.Collections.Generic.List<int>();
                        // A String wire type on field 3 means the packed form: one
                        // length-delimited block holding all dice as consecutive varints. It is
                        // read until HasSubValue reports the block is exhausted.
                        if(reader.WireType == global::ProtoBuf.WireType.String) {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
                                readDice.Add(reader.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        else {
                            // Otherwise the dice are unpacked, and this value plus any directly
                            // following field 3 headers are read in one run.
                            field = reader.FieldNumber;
                            do {
                                readDice.Add(reader.ReadInt32());
                            }while(reader.TryReadFieldHeader(field));
                        }
                        // New dice are appended to existing ones. With Dice = [1] and a packed
                        // block holding 2, 5 and 6, the result is [1, 2, 5, 6].
                        int existingCount;
                        if(existingDice == null) {
                            existingCount = 0;
                        }
                        else {
                            existingCount = existingDice.Length;
                        }
                        field = existingCount;
                        dice = new int[existingCount + readDice.Count];
                        // The copy is skipped when there were no earlier dice, since existingDice
                        // may be null then; field holds the copy offset until the next header read
                        // resets it.
                        if(field != 0) {
                            existingDice.CopyTo(dice, 0);
                        }
                        readDice.CopyTo(dice, field);
                        if(dice != null) {
                            value.Dice = dice;
                        }
                        continue;
                    }
                    // Field 5 holds buff ids as repeated strings, one header each.
                    case 5: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.PvETurnState created = new global::TorneVik.Dice.Common.PvETurnState();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        System.Collections.Generic.List<string> buffIds;
                        // Buff ids are appended in place to the existing list when there is one,
                        // rather than to a copy.
                        buffIds = value.ActiveBuffIds;
                        System.Collections.Generic.List<string> originalBuffIds;
                        originalBuffIds = buffIds;
                        if(buffIds == null) {
                            buffIds = new System.Collections.Generic.List<string>();
                        }
                        // Each directly following field 5 header is consumed in the same run
                        // through TryReadFieldHeader.
                        field = reader.FieldNumber;
                        do {
                            buffIds.Add(reader.ReadString());
                        }while(reader.TryReadFieldHeader(field));
                        System.Collections.Generic.List<string> newBuffIds;
                        // The setter is called only when a new list had to be created. An existing
                        // list was already changed in place, so newBuffIds is null and
                        // ActiveBuffIds stays that same list.
                        newBuffIds = (object)originalBuffIds == (object)buffIds ? null : buffIds;
                        if(newBuffIds != null) {
                            value.ActiveBuffIds = newBuffIds;
                        }
                        continue;
                    }
                }
                // An unhandled number, including field 4, lands here, and SkipField consumes it so
                // reading stays aligned.
                if(value == null) {
                    global::TorneVik.Dice.Common.PvETurnState created = new global::TorneVik.Dice.Common.PvETurnState();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            // Empty input yields a default PvETurnState.
            if(value == null) {
                global::TorneVik.Dice.Common.PvETurnState created = new global::TorneVik.Dice.Common.PvETurnState();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes the three background color strings as fields 1 to 3, each only when non-null.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MasterThemeModel value, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.MasterThemeModel)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MasterThemeModel), ((object)(value)).GetType());
            }
            string backgroundTopColor;
            backgroundTopColor = value.BackgroundTopColor;
            if(backgroundTopColor != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(backgroundTopColor, writer);
            }
            string backgroundBottomColor;
            backgroundBottomColor = value.BackgroundBottomColor;
            if(backgroundBottomColor != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(backgroundBottomColor, writer);
            }
            string backgroundStrokeColor;
            backgroundStrokeColor = value.BackgroundStrokeColor;
            if(backgroundStrokeColor != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(backgroundStrokeColor, writer);
            }
        }
        /// <summary>
        /// Reads the three color strings. A field that is absent leaves the matching property as it
        /// was, which lets the MasterModel reader merge theme updates.
        /// </summary>
        private static global::TorneVik.Dice.Common.MasterThemeModel Read(global::TorneVik.Dice.Common.MasterThemeModel value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while((field = reader.ReadFieldHeader()) > 0) {
                switch(field) {
                    case 1: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterThemeModel created = new global::TorneVik.Dice.Common.MasterThemeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        // Only non-null reads are assigned, so an existing color is never cleared
                        // here.
                        string text = reader.ReadString();
                        if(text != null) {
                            value.BackgroundTopColor = text;
                        }
                        continue;
                    }
                    case 2: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterThemeModel created = new global::TorneVik.Dice.Common.MasterThemeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.BackgroundBottomColor = text;
                        }
                        continue;
                    }
                    case 3: {
                        if(value == null) {
                            global::TorneVik.Dice.Common.MasterThemeModel created = new global::TorneVik.Dice.Common.MasterThemeModel();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = created;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.BackgroundStrokeColor = text;
                        }
                        continue;
                    }
                }
                // Unknown fields are skipped; the object is created first so the result is never
                // null.
                if(value == null) {
                    global::TorneVik.Dice.Common.MasterThemeModel created = new global::TorneVik.Dice.Common.MasterThemeModel();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
            }
            // Empty input still returns a new MasterThemeModel.
            if(value == null) {
                global::TorneVik.Dice.Common.MasterThemeModel created = new global::TorneVik.Dice.Common.MasterThemeModel();
                global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            return value;
        }
        /// <summary>
        /// Writes only GameId, as field 1, and only when it is non-null.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MutateGameRequest value, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.MutateGameRequest)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MutateGameRequest), ((object)(value)).GetType());
            }
            string gameId;
            gameId = value.GameId;
            if(gameId != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(gameId, writer);
            }
        }
        /// <summary>
        /// Unlike the other readers, this one cannot create a MutateGameRequest. Any path that
        /// would need a new instance throws through ThrowCannotCreateInstance, so callers must pass
        /// an existing instance.
        /// </summary>
        private static global::TorneVik.Dice.Common.MutateGameRequest Read(global::TorneVik.Dice.Common.MutateGameRequest value, global::ProtoBuf.ProtoReader reader) {
            int field;
            while((field = reader.ReadFieldHeader()) > 0) {
                switch(field) {
                    case 1: {
                        if(value == null) {
                            // ThrowCannotCreateInstance throws, so the null assignment after it is
                            // never returned as a result.
                            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::TorneVik.Dice.Common.MutateGameRequest));
                            value = null;
                        }
                        string text = reader.ReadString();
                        if(text != null) {
                            value.GameId = text;
                        }
                        continue;
                    }
                }
                // Unknown fields are skipped only when an instance was supplied; otherwise this
                // throws like the other creation points.
                if(value == null) {
                    global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::TorneVik.Dice.Common.MutateGameRequest));
                    value = null;
                }
                reader.SkipField();
            }
            // Even empty input throws when no instance was passed, since there is nothing to
            // return.
            if(value == null) {
                global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::TorneVik.Dice.Common.MutateGameRequest));
                value = null;
            }
            return value;
        }
        /// <summary>
        /// Writes a MutateGameResponse: fields 1 to 3 exactly as the GameStateModel writer lays
        /// them out, then each completed achievement under field 401.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.MutateGameResponse value, global::ProtoBuf.ProtoWriter writer) {
            if(((object)(value)).GetType() != typeof(global::TorneVik.Dice.Common.MutateGameResponse)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.MutateGameResponse), ((object)(value)).GetType());
            }
            global::TorneVik.Dice.Common.GameModel game;
            // The state fields are taken through a cast to GameStateModel and written inline with
            // the same numbers and wire types as that type's writer.
            game = ((global::TorneVik.Dice.Common.GameStateModel)(value)).Game;
            if(game != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(game, writer);
                global::Dice.Client.Serializers.Write(game, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            global::TorneVik.Dice.Common.TowerStatusModel towerStatus;
            towerStatus = ((global::TorneVik.Dice.Common.GameStateModel)(value)).TowerStatus;
            if(towerStatus != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token;
                token = global::ProtoBuf.ProtoWriter.StartSubItem(towerStatus, writer);
                global::Dice.Client.Serializers.Write(towerStatus, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int globalBonusRollCount;
            globalBonusRollCount = ((global::TorneVik.Dice.Common.GameStateModel)(value)).GlobalBonusRollCount;
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(globalBonusRollCount, writer);
            }
            // Because fields 1 to 3 match the GameStateModel layout, the GameStateModel reader can
            // read this output: it keeps the state and skips field 401 as unknown.
            global::TorneVik.Common.AchievementWithProgress[] completedAchievements;
            completedAchievements = value.CompletedAchievements;
            if(completedAchievements != null) {
                for(int index = 0; index < completedAchievements.Length; index++) {
                    global::TorneVik.Common.AchievementWithProgress achievement;
                    achievement = completedAchievements[index];
                    // Null achievements are dropped, so the count read back can be smaller than
                    // the array length.
                    if(achievement != null) {
                        // Each achievement is its own length-delimited field 401 entry, not
                        // packed.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(401, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken token;
                        token = global::ProtoBuf.ProtoWriter.StartSubItem(achievement, writer);
                        global::Dice.Client.Serializers.Write(achievement, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
        }
    }
}
