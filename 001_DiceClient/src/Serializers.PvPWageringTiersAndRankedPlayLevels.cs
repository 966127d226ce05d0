/*
 * Reads and writes ranked-play and PvP wagering records in the Protocol Buffers wire format, as
 * members of a protobuf-net TypeModel: wagering tiers, commodity quantities, rank thresholds,
 * season lists, ante rewards, levels and a response envelope around the season list. Each Write
 * emits an object's members as numbered fields. Each Read loops over field headers, dispatches by
 * field number and skips numbers it has no case for. Nested objects are framed by a
 * StartSubItem/EndSubItem token pair and handled by calling the overload for the member's type, so
 * reading a Response descends into its Data and then into each season. Each Read merges into the
 * instance passed in, or into one it creates on the first header, and repeated fields are appended
 * to any array the target already holds.
 */
#pragma warning disable 1591, 0612, 3021
namespace Dice.Client {
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Fills obj from fields 1–3 and 5–10, or fills a new instance created on the first header when
    /// obj is null. The loop runs until ReadFieldHeader returns 0 at the end of the current message
    /// or sub-item. Field number 4 has no case, so it falls to default and is skipped like any
    /// unknown field.
    /// </summary>
    private static global::TorneVik.Dice.Common.PvPWageringTierDto Read(global::TorneVik.Dice.Common.PvPWageringTierDto obj, global::ProtoBuf.ProtoReader source) {
        int num;
        // A header value of 0 or less ends the loop, and the reader is then positioned at the end
        // of this message's bytes.
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                // The instance is created only when the first field arrives, so a caller that
                // passes an existing object has its untouched members kept. NoteObject registers
                // the new instance with the reader before any member is assigned.
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // A null result leaves TierKey as it was, so an earlier value survives instead of
                // being overwritten with null.
                string nullable = source.ReadString();
                if (nullable != null) {
                    obj.TierKey = nullable;
                }
                continue;
                }
                case 2: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                string nullable = source.ReadString();
                if (nullable != null) {
                    obj.TierName = nullable;
                }
                continue;
                }
                case 3: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Integer fields are assigned without a null check, so if field 3 appears twice,
                // the later value wins.
                int nullable = source.ReadInt32();
                obj.MinBonusRoll = nullable;
                continue;
                }
                case 5: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // The current Wager is passed into the nested Read, so sub-fields present in the
                // stream are merged into that existing instance instead of replacing it wholesale.
                global::TorneVik.Common.InventoryAdjustmentDto wager = obj.Wager;
                // StartSubItem reads the nested message's length prefix and returns a token.
                // EndSubItem must get that same token after the nested Read so the reader returns
                // to the outer message exactly at the sub-item's end.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Common.InventoryAdjustmentDto nullable = Read(wager, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                // The property is replaced only when the nested Read returns an object; otherwise
                // the previous Wager reference stays.
                if ((nullable != null)) {
                    obj.Wager = nullable;
                }
                continue;
                }
                case 6: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Same merge-into-existing pattern as Wager, applied to WinnerRewards on field 6.
                global::TorneVik.Common.InventoryAdjustmentDto winnerRewards = obj.WinnerRewards;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Common.InventoryAdjustmentDto nullable = Read(winnerRewards, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                if ((nullable != null)) {
                    obj.WinnerRewards = nullable;
                }
                continue;
                }
                case 7: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Field 7 merges into LoserRewards the same way.
                global::TorneVik.Common.InventoryAdjustmentDto loserRewards = obj.LoserRewards;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Common.InventoryAdjustmentDto nullable = Read(loserRewards, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                if ((nullable != null)) {
                    obj.LoserRewards = nullable;
                }
                continue;
                }
                case 8: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Field 8 merges into TieRewards the same way.
                global::TorneVik.Common.InventoryAdjustmentDto tieRewards = obj.TieRewards;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Common.InventoryAdjustmentDto nullable = Read(tieRewards, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                if ((nullable != null)) {
                    obj.TieRewards = nullable;
                }
                continue;
                }
                case 9: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // ReadBoolean yields a plain bool that is stored in a nullable property, so once
                // field 9 has been seen, TierUnlocked holds true or false and is no longer null.
                bool? nullable = source.ReadBoolean();
                obj.TierUnlocked = nullable;
                continue;
                }
                case 10: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // RequiredXpLevel takes the last field-10 value read, with no range check here.
                int nullable = source.ReadInt32();
                obj.RequiredXpLevel = nullable;
                continue;
                }
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // SkipField consumes the unrecognised field's payload according to its wire type,
                // so the next ReadFieldHeader starts on a real header.
                source.SkipField();
                continue;
            }
        }
        // An empty message (no headers at all) still produces a new instance, so this Read returns
        // a non-null object even when obj was null.
        if ((obj == null)) {
            obj = new global::TorneVik.Dice.Common.PvPWageringTierDto();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes the enum as field 1 with Variant wire type, carrying its value cast to int, so a
    /// member whose value is 3 becomes header 1 followed by the varint 3.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.PvPWageringUserStatus obj, global::ProtoBuf.ProtoWriter dest) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(obj)), dest);
    }
    /// <summary>
    /// Ignores obj and reads one Int32 at the current position, casting it to the enum. No header
    /// is read here, so the caller must already have consumed the field header.
    /// </summary>
    private static global::TorneVik.Dice.Common.PvPWageringUserStatus Read(global::TorneVik.Dice.Common.PvPWageringUserStatus obj, global::ProtoBuf.ProtoReader source) {
        return ((global::TorneVik.Dice.Common.PvPWageringUserStatus)(source.ReadInt32()));
    }
    private static void Write(global::TorneVik.Dice.Common.CommodityAndQuantityModel obj, global::ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted; an instance of a subclass makes ThrowUnexpectedSubtype
        // throw before anything is written.
        if ((((object)(obj)).GetType() != typeof(global::TorneVik.Dice.Common.CommodityAndQuantityModel))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.CommodityAndQuantityModel), ((object)(obj)).GetType());
        }
        string commodityKey = obj.CommodityKey;
        // A null CommodityKey produces no field 1 at all. When read back, the property keeps
        // whatever value a freshly constructed instance has.
        if ((commodityKey != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(commodityKey, dest);
        }
        string categoryKey = obj.CategoryKey;
        if ((categoryKey != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(categoryKey, dest);
        }
        // Quantity is written unconditionally, so a quantity of 0 still costs a header 3 plus the
        // varint 0 on the wire.
        int quantity = obj.Quantity;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(quantity, dest);
    }
    /// <summary>
    /// Mirrors the Write above: field 1 CommodityKey, field 2 CategoryKey, field 3 Quantity. Any
    /// other field is skipped. The result is never null.
    /// </summary>
    private static global::TorneVik.Dice.Common.CommodityAndQuantityModel Read(global::TorneVik.Dice.Common.CommodityAndQuantityModel obj, global::ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.CommodityAndQuantityModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                string nullable = source.ReadString();
                if (nullable != null) {
                    obj.CommodityKey = nullable;
                }
                continue;
                }
                case 2: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.CommodityAndQuantityModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                string nullable = source.ReadString();
                if (nullable != null) {
                    obj.CategoryKey = nullable;
                }
                continue;
                }
                case 3: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.CommodityAndQuantityModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Last occurrence of field 3 wins if it is repeated.
                int nullable = source.ReadInt32();
                obj.Quantity = nullable;
                continue;
                }
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.CommodityAndQuantityModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                source.SkipField();
                continue;
            }
        }
        // With no fields present, the result is a new instance, not null.
        if ((obj == null)) {
            obj = new global::TorneVik.Dice.Common.CommodityAndQuantityModel();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Both counters are written every time, including zeros, as fields 1 (Wins) and 2 (WinStreak)
    /// with Variant wire type; there is no exact-type bypass, since a subclass throws first.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.RankThresholdModel obj, global::ProtoBuf.ProtoWriter dest) {
        if ((((object)(obj)).GetType() != typeof(global::TorneVik.Dice.Common.RankThresholdModel))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RankThresholdModel), ((object)(obj)).GetType());
        }
        int wins = obj.Wins;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(wins, dest);
        int winStreak = obj.WinStreak;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(winStreak, dest);
    }
    /// <summary>
    /// Reads Wins from field 1 and WinStreak from field 2, with the later value winning on repeats.
    /// Other fields are skipped and an empty message yields a fresh instance.
    /// </summary>
    private static global::TorneVik.Dice.Common.RankThresholdModel Read(global::TorneVik.Dice.Common.RankThresholdModel obj, global::ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankThresholdModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                int nullable = source.ReadInt32();
                obj.Wins = nullable;
                continue;
                }
                case 2: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankThresholdModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                int nullable = source.ReadInt32();
                obj.WinStreak = nullable;
                continue;
                }
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankThresholdModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                source.SkipField();
                continue;
            }
        }
        if ((obj == null)) {
            obj = new global::TorneVik.Dice.Common.RankThresholdModel();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes each season as its own field-1 entry, which is the repeated-field form the matching
    /// Read collects.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel obj, global::ProtoBuf.ProtoWriter dest) {
        if ((((object)(obj)).GetType() != typeof(global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel), ((object)(obj)).GetType());
        }
        // A null ActiveSeasons array writes nothing, and an empty array writes nothing either;
        // both read back as the array the target already had.
        if ((obj.ActiveSeasons != null)) {
            for (int i = 0; (i < obj.ActiveSeasons.Length); i = (i + 1)) {
                // Null entries are dropped, so [a, null, b] is written as two entries and reads
                // back as [a, b], shifting later indices down by one.
                if ((obj.ActiveSeasons[i] != null)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.ActiveSeasons[i], dest);
                    Write(obj.ActiveSeasons[i], dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Field 1 carries repeated seasons and appends them to any array obj already holds; all other
    /// fields are skipped. The result is never null.
    /// </summary>
    private static global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel Read(global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel obj, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // The existing array is kept so new elements are appended after it rather than
                // replacing it.
                global::TorneVik.Dice.Common.RankedPlaySeasonModel[] oldRaw = obj.ActiveSeasons;
                global::TorneVik.Dice.Common.RankedPlaySeasonModel[] nullable;
                global::System.Collections.Generic.List<global::TorneVik.Dice.Common.RankedPlaySeasonModel> tmp = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.RankedPlaySeasonModel>();
                int oldLen = ((oldRaw == null) ? 0 : oldRaw.Length);
                // fieldNumber is refreshed from the reader so the do/while below tests for more
                // headers with this same number.
                fieldNumber = source.FieldNumber;
                do {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Every element is read into a new instance (null is passed), so elements
                    // never merge into existing array entries.
                    tmp.Add(Read(((global::TorneVik.Dice.Common.RankedPlaySeasonModel)(null)), source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                } while (source.TryReadFieldHeader(fieldNumber));
                // The combined array has room for both parts; e.g. 2 existing seasons plus 3 read
                // now gives length 5, with old entries at 0–1 and new ones at 2–4.
                global::TorneVik.Dice.Common.RankedPlaySeasonModel[] newRaw = new global::TorneVik.Dice.Common.RankedPlaySeasonModel[oldLen + tmp.Count];
                if ((oldLen != 0)) {
                    oldRaw.CopyTo(newRaw, 0);
                }
                tmp.CopyTo(newRaw, oldLen);
                nullable = newRaw;
                // newRaw was just allocated, so this check always passes and ActiveSeasons is
                // always reassigned here.
                if ((nullable != null)) {
                    obj.ActiveSeasons = nullable;
                }
                // If field-1 entries reappear after some other field, the outer loop reaches this
                // case again and appends a second batch after the first.
                continue;
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                source.SkipField();
                continue;
            }
        }
        if ((obj == null)) {
            obj = new global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes the envelope as field 1 Error, field 2 IsSuccess, field 3 Trace and field 101 Data,
    /// in that order. Each nested object goes inside its own sub-item.
    /// </summary>
    private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel> obj, global::ProtoBuf.ProtoWriter dest) {
        if ((((object)(obj)).GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>), ((object)(obj)).GetType());
        }
        global::TorneVik.Common.Error error = obj.Error;
        // A null Error is omitted entirely rather than written as an empty sub-item.
        if ((error != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(error, dest);
            Write(error, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // IsSuccess is always written, so a failed response still carries field 2 with false.
        bool isSuccess = obj.IsSuccess;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, dest);
        string trace = obj.Trace;
        // A null Trace string produces no field 3.
        if ((trace != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(trace, dest);
        }
        global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel data = obj.Data;
        // Data uses field number 101, apart from the envelope's own numbers 1–3. A null Data
        // writes no field.
        if ((data != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(data, dest);
            Write(data, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads the envelope fields 1, 2, 3 and 101, merging nested Error and Data into any instances
    /// already present; other numbers are skipped. An empty message yields a new envelope.
    /// </summary>
    private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel> obj, global::ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // The current Error is handed to the nested Read so sub-fields merge into it.
                global::TorneVik.Common.Error error = obj.Error;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Common.Error nullable = Read(error, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                if ((nullable != null)) {
                    obj.Error = nullable;
                }
                continue;
                }
                case 2: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // IsSuccess takes the last field-2 value; if field 2 never appears, it keeps the
                // value a new instance has.
                bool nullable = source.ReadBoolean();
                obj.IsSuccess = nullable;
                continue;
                }
                case 3: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // A null string leaves Trace unchanged.
                string nullable = source.ReadString();
                if ((nullable != null)) {
                    obj.Trace = nullable;
                }
                continue;
                }
                case 101: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Existing Data is passed down, so its ActiveSeasons array gets appended to rather
                // than replaced.
                global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel data = obj.Data;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel nullable = Read(data, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                // The Read for this Data type shown above never returns null, so this check always
                // assigns.
                if ((nullable != null)) {
                    obj.Data = nullable;
                }
                continue;
                }
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                source.SkipField();
                continue;
            }
        }
        if ((obj == null)) {
            obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RankedPlayActiveSeasonsResponseModel>();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes AnteCost as a single sub-item on field 1, then each WinRewards entry on field 2 and
    /// each CompleteGameIncentive entry on field 3. Null objects and null array entries are left
    /// out.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.RankedPlayAnteRewardData obj, global::ProtoBuf.ProtoWriter dest) {
        if ((((object)(obj)).GetType() != typeof(global::TorneVik.Dice.Common.RankedPlayAnteRewardData))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RankedPlayAnteRewardData), ((object)(obj)).GetType());
        }
        global::TorneVik.Dice.Common.CommodityAndQuantityModel anteCost = obj.AnteCost;
        // A null AnteCost writes no field 1.
        if ((anteCost != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(anteCost, dest);
            Write(anteCost, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        if ((obj.WinRewards != null)) {
            for (int i0 = 0; (i0 < obj.WinRewards.Length); i0 = (i0 + 1)) {
                // Null reward entries are dropped, so the read-back array can be shorter than the
                // written one.
                if ((obj.WinRewards[i0] != null)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.WinRewards[i0], dest);
                    Write(obj.WinRewards[i0], dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        if ((obj.CompleteGameIncentive != null)) {
            for (int i1 = 0; (i1 < obj.CompleteGameIncentive.Length); i1 = (i1 + 1)) {
                // Same null-skipping rule for the field-3 incentive list.
                if ((obj.CompleteGameIncentive[i1] != null)) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.CompleteGameIncentive[i1], dest);
                    Write(obj.CompleteGameIncentive[i1], dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
    }
    /// <summary>
    /// Reads field 1 into AnteCost by merging, and appends fields 2 and 3 to WinRewards and
    /// CompleteGameIncentive respectively. Other fields are skipped and the result is never null.
    /// </summary>
    private static global::TorneVik.Dice.Common.RankedPlayAnteRewardData Read(global::TorneVik.Dice.Common.RankedPlayAnteRewardData obj, global::ProtoBuf.ProtoReader source) {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 1: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayAnteRewardData();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Existing AnteCost is passed so incoming sub-fields overwrite only the members
                // present in the stream.
                global::TorneVik.Dice.Common.CommodityAndQuantityModel anteCost = obj.AnteCost;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Dice.Common.CommodityAndQuantityModel nullable = Read(anteCost, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                // CommodityAndQuantityModel's Read above never returns null, so AnteCost is always
                // assigned here.
                if ((nullable != null)) {
                    obj.AnteCost = nullable;
                }
                continue;
                }
                case 2: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayAnteRewardData();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Existing WinRewards are kept and new entries are appended after them.
                global::TorneVik.Dice.Common.CommodityAndQuantityModel[] oldRaw = obj.WinRewards;
                global::TorneVik.Dice.Common.CommodityAndQuantityModel[] nullable;
                global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> tmp = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel>();
                int oldLen = ((oldRaw == null) ? 0 : oldRaw.Length);
                // Refreshing fieldNumber to 2 lets TryReadFieldHeader keep consuming consecutive
                // field-2 headers only.
                fieldNumber = source.FieldNumber;
                do {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each reward is read into a new CommodityAndQuantityModel, not merged into an
                    // existing entry.
                    tmp.Add(Read(((global::TorneVik.Dice.Common.CommodityAndQuantityModel)(null)), source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                } while (source.TryReadFieldHeader(fieldNumber));
                // For example, 1 existing reward plus 2 read now yields a 3-element array: the old
                // reward at index 0, the new ones at 1 and 2.
                global::TorneVik.Dice.Common.CommodityAndQuantityModel[] newRaw = new global::TorneVik.Dice.Common.CommodityAndQuantityModel[oldLen + tmp.Count];
                if ((oldLen != 0)) {
                    oldRaw.CopyTo(newRaw, 0);
                }
                tmp.CopyTo(newRaw, oldLen);
                nullable = newRaw;
                if ((nullable != null)) {
                    obj.WinRewards = nullable;
                }
                continue;
                }
                case 3: {
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayAnteRewardData();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // Same append logic as field 2, applied to CompleteGameIncentive.
                global::TorneVik.Dice.Common.CommodityAndQuantityModel[] oldRaw = obj.CompleteGameIncentive;
                global::TorneVik.Dice.Common.CommodityAndQuantityModel[] nullable;
                global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> tmp = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel>();
                int oldLen = ((oldRaw == null) ? 0 : oldRaw.Length);
                // Consecutive field-3 headers are consumed here; a header with another number ends
                // this batch.
                fieldNumber = source.FieldNumber;
                do {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    tmp.Add(Read(((global::TorneVik.Dice.Common.CommodityAndQuantityModel)(null)), source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                } while (source.TryReadFieldHeader(fieldNumber));
                // Old entries fill the front of the new array and entries read now follow, in
                // stream order.
                global::TorneVik.Dice.Common.CommodityAndQuantityModel[] newRaw = new global::TorneVik.Dice.Common.CommodityAndQuantityModel[oldLen + tmp.Count];
                if ((oldLen != 0)) {
                    oldRaw.CopyTo(newRaw, 0);
                }
                tmp.CopyTo(newRaw, oldLen);
                nullable = newRaw;
                if ((nullable != null)) {
                    obj.CompleteGameIncentive = nullable;
                }
                continue;
                }
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayAnteRewardData();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                source.SkipField();
                continue;
            }
        }
        if ((obj == null)) {
            obj = new global::TorneVik.Dice.Common.RankedPlayAnteRewardData();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes only ThresholdRewards, as a field-1 sub-item, and writes nothing when it is null, so
    /// an empty level encodes as zero bytes.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.RankedPlayLevelModel obj, global::ProtoBuf.ProtoWriter dest) {
        if ((((object)(obj)).GetType() != typeof(global::TorneVik.Dice.Common.RankedPlayLevelModel))) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RankedPlayLevelModel), ((object)(obj)).GetType());
        }
        global::TorneVik.Dice.Common.RankedPlayThresholdReward thresholdRewards = obj.ThresholdRewards;
        if ((thresholdRewards != null)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(thresholdRewards, dest);
            Write(thresholdRewards, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Reads field 1 into ThresholdRewards by merging with the existing value; any other field is
    /// skipped and an empty message yields a new instance.
    /// </summary>
    private static global::TorneVik.Dice.Common.RankedPlayLevelModel Read(global::TorneVik.Dice.Common.RankedPlayLevelModel obj, global::ProtoBuf.ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayLevelModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                // The current ThresholdRewards is passed so the nested Read can merge into it.
                global::TorneVik.Dice.Common.RankedPlayThresholdReward thresholdRewards = obj.ThresholdRewards;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::TorneVik.Dice.Common.RankedPlayThresholdReward nullable = Read(thresholdRewards, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                // The property is reassigned only when the nested Read returns an object;
                // otherwise the earlier reference stays.
                if ((nullable != null)) {
                    obj.ThresholdRewards = nullable;
                }
                continue;
                default:
                if ((obj == null)) {
                    obj = new global::TorneVik.Dice.Common.RankedPlayLevelModel();
                    global::ProtoBuf.ProtoReader.NoteObject(obj, source);
                }
                source.SkipField();
                continue;
            }
        }
        if ((obj == null)) {
            obj = new global::TorneVik.Dice.Common.RankedPlayLevelModel();
            global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    }
}
#pragma warning restore 1591, 0612, 3021
