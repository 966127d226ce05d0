/*
 * Converts inventory, ledger-entry-type, product, rank-reward and reference models to and from
 * protobuf wire format by driving protobuf-net's ProtoReader and ProtoWriter field by field. Each
 * class Write rejects subclass instances, then emits fields by number; null strings and valueless
 * nullable ints are left out, but non-nullable values are always written. Each class Read loops
 * over field headers to the end of the current message, creates and registers the target the first
 * time it needs one, skips unknown fields, and never returns null. Enum overloads range-check the
 * numeric value on both sides. A Write and its Read must agree on field numbers and wire types for
 * values to round-trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;

namespace Dice.Client {
    public sealed partial class Serializers : TypeModel {
        /// <summary>
        /// Fills obj from the current message, or builds a new InventoryInfo when obj is null;
        /// passing an existing instance merges incoming fields into it and leaves fields absent
        /// from the stream untouched.
        /// </summary>
        private static InventoryInfo Read(InventoryInfo obj, ProtoReader reader) {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop; any positive value is the field number used to pick the case below.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                case 1:
                    // The instance is created only when the first field arrives, and NoteObject
                    // registers it with the reader before any field is read into it, so the
                    // reader's object tracking sees the same instance that is returned.
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Non-nullable ints always get assigned here, so a field that is present
                    // overwrites any value already in obj, including with 0.
                    int commodityId = reader.ReadInt32();
                    obj.CommodityId = commodityId;
                    break;
                case 2:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string commodityName = reader.ReadString();
                    // A string is assigned only when ReadString gives a non-null value; otherwise
                    // the property keeps whatever obj already held.
                    if (commodityName != null)
                    {
                        obj.CommodityName = commodityName;
                    }
                    break;
                case 3:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string commodityMappedType = reader.ReadString();
                    if (commodityMappedType != null)
                    {
                        obj.CommodityMappedType = commodityMappedType;
                    }
                    break;
                case 4:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Assigning the read int to a nullable property means presence on the wire
                    // becomes HasValue: if field 4 never appears, the property is never assigned,
                    // while a transmitted 0 becomes a non-null 0.
                    int? commodityMappedValue = reader.ReadInt32();
                    obj.CommodityMappedValue = commodityMappedValue;
                    break;
                case 5:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string commodityKey = reader.ReadString();
                    if (commodityKey != null)
                    {
                        obj.CommodityKey = commodityKey;
                    }
                    break;
                case 6:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string categoryKey = reader.ReadString();
                    if (categoryKey != null)
                    {
                        obj.CategoryKey = categoryKey;
                    }
                    break;
                case 7:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Booleans travel as varints, so a stored 0 reads as false and any other value
                    // as true.
                    bool isConsumable = reader.ReadBoolean();
                    obj.IsConsumable = isConsumable;
                    break;
                case 8:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Like field 4, Cap is set only when field 8 is present; a missing field
                    // leaves the existing value in place instead of clearing it.
                    int? cap = reader.ReadInt32();
                    obj.Cap = cap;
                    break;
                case 9:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int? rechargeAmount = reader.ReadInt32();
                    obj.RechargeAmount = rechargeAmount;
                    break;
                case 10:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // TimeSpan and DateTime values go through BclHelpers, which read
                    // protobuf-net's own encoding of these types, so the writing side must use the
                    // matching BclHelpers methods.
                    TimeSpan? rechargeTime = BclHelpers.ReadTimeSpan(reader);
                    obj.RechargeTime = rechargeTime;
                    break;
                // Field numbers jump from 10 to 101; a payload written with other numbers for
                // these three values would not land here and would fall through to SkipField in
                // the default case.
                case 101:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int quantity = reader.ReadInt32();
                    obj.Quantity = quantity;
                    break;
                case 102:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Both this field and the next are nullable DateTime properties, so an absent
                    // field leaves the property unassigned rather than setting a default date.
                    DateTime? rechargeStartTime = BclHelpers.ReadDateTime(reader);
                    obj.RechargeStartTime = rechargeStartTime;
                    break;
                case 103:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    DateTime? modifiedDate = BclHelpers.ReadDateTime(reader);
                    obj.ModifiedDate = modifiedDate;
                    break;
                // Unknown field numbers still cause the instance to be created, and SkipField then
                // consumes the value according to its wire type, so newer payloads with extra
                // fields stay readable.
                default:
                    if (obj == null) {
                        InventoryInfo created = new InventoryInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Without this skip the reader would try to treat the unread value bytes as
                    // the next field header.
                    reader.SkipField();
                    break;
                }
            }
            // Reached when the message has no fields at all, as with an empty sub-item, so the
            // caller always gets a registered, non-null instance.
            if (obj == null) {
                InventoryInfo created = new InventoryInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes the enum as field 1 holding its integer value; only 0 and 1 are accepted, so a
        /// value cast from an int of 2 or more, or a negative one, throws instead of being written.
        /// </summary>
        private static void Write(InventoryItemType obj, ProtoWriter writer) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            int value = (int)obj;
            // The range check matches the two defined values; for example (InventoryItemType)1
            // writes the varint 1, while (InventoryItemType)2 goes to ThrowEnumException.
            if (value >= 0 && value <= 1) {
                ProtoWriter.WriteInt32(value, writer);
            }
            else {
                ProtoWriter.ThrowEnumException(writer, obj);
            }
        }

        /// <summary>
        /// Reads only the integer value and does not read a field header, so the caller must
        /// already have read the header for the field that holds this enum; the obj argument is
        /// ignored.
        /// </summary>
        private static InventoryItemType Read(InventoryItemType obj, ProtoReader reader) {
            InventoryItemType result = default(InventoryItemType);
            int value = reader.ReadInt32();
            // Values outside 0..1 from the stream throw rather than producing an undefined enum
            // member, so the default result is never returned for bad input.
            if (value >= 0 && value <= 1) {
                result = (InventoryItemType)value;
            }
            else {
                reader.ThrowEnumException(typeof(InventoryItemType), value);
            }
            return result;
        }

        /// <summary>
        /// The exact type check makes a subclass instance throw instead of being written as its
        /// base type, which would silently lose the subclass's data.
        /// </summary>
        private static void Write(LedgerEntryType obj, ProtoWriter writer) {
            if (obj.GetType() != typeof(LedgerEntryType))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(LedgerEntryType), obj.GetType());
            }
            // All three fields are optional on the wire: for example, an instance with only
            // InternalValue set and LegacyValue null produces just field 1.
            string internalValue = obj.InternalValue;
            if (internalValue != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(internalValue, writer);
            }
            string titanTransactionType = obj.TitanTransactionType;
            if (titanTransactionType != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(titanTransactionType, writer);
            }
            // Only a LegacyValue that has a value is written; as a varint, a negative int32 takes
            // ten bytes on the wire, while small non-negative values take one.
            int? legacyValue = obj.LegacyValue;
            if (legacyValue.HasValue)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(legacyValue.GetValueOrDefault(), writer);
            }
        }

        /// <summary>
        /// Mirrors the Write above: strings on fields 1 and 2, the nullable int on field 3, with
        /// the same lazy creation, skipping of unknown fields and empty-message fallback as the
        /// other class readers.
        /// </summary>
        private static LedgerEntryType Read(LedgerEntryType obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                case 1:
                    if (obj == null) {
                        LedgerEntryType created = new LedgerEntryType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string internalValue = reader.ReadString();
                    if (internalValue != null)
                    {
                        obj.InternalValue = internalValue;
                    }
                    break;
                case 2:
                    if (obj == null) {
                        LedgerEntryType created = new LedgerEntryType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string titanTransactionType = reader.ReadString();
                    if (titanTransactionType != null)
                    {
                        obj.TitanTransactionType = titanTransactionType;
                    }
                    break;
                case 3:
                    if (obj == null) {
                        LedgerEntryType created = new LedgerEntryType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // A present field 3 always gives LegacyValue a value, so the null state
                    // written out by Write comes back only as an untouched property.
                    int? legacyValue = reader.ReadInt32();
                    obj.LegacyValue = legacyValue;
                    break;
                default:
                    if (obj == null) {
                        LedgerEntryType created = new LedgerEntryType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Skipping keeps the reader aligned on the next header when the payload
                    // carries a field number other than 1 to 3.
                    reader.SkipField();
                    break;
                }
            }
            // An empty message still produces a new LedgerEntryType, so callers never receive null
            // from this overload.
            if (obj == null) {
                LedgerEntryType created = new LedgerEntryType();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Uses the same field numbers and wire types as the LedgerEntryType writer, so bytes
        /// written from either type can be read as the other.
        /// </summary>
        private static void Write(LedgerEntryTypeDto obj, ProtoWriter writer) {
            if (obj.GetType() != typeof(LedgerEntryTypeDto))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(LedgerEntryTypeDto), obj.GetType());
            }
            string internalValue = obj.InternalValue;
            if (internalValue != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(internalValue, writer);
            }
            string titanTransactionType = obj.TitanTransactionType;
            if (titanTransactionType != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(titanTransactionType, writer);
            }
            int? legacyValue = obj.LegacyValue;
            if (legacyValue.HasValue)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(legacyValue.GetValueOrDefault(), writer);
            }
        }

        /// <summary>
        /// Field layout matches LedgerEntryTypeDto's Write; null strings and an unset LegacyValue
        /// are left as they were because their fields never appear.
        /// </summary>
        private static LedgerEntryTypeDto Read(LedgerEntryTypeDto obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                case 1:
                    if (obj == null) {
                        LedgerEntryTypeDto created = new LedgerEntryTypeDto();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string internalValue = reader.ReadString();
                    if (internalValue != null)
                    {
                        obj.InternalValue = internalValue;
                    }
                    break;
                case 2:
                    if (obj == null) {
                        LedgerEntryTypeDto created = new LedgerEntryTypeDto();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string titanTransactionType = reader.ReadString();
                    if (titanTransactionType != null)
                    {
                        obj.TitanTransactionType = titanTransactionType;
                    }
                    break;
                case 3:
                    if (obj == null) {
                        LedgerEntryTypeDto created = new LedgerEntryTypeDto();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int? legacyValue = reader.ReadInt32();
                    obj.LegacyValue = legacyValue;
                    break;
                default:
                    if (obj == null) {
                        LedgerEntryTypeDto created = new LedgerEntryTypeDto();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
            if (obj == null) {
                LedgerEntryTypeDto created = new LedgerEntryTypeDto();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Id, Price, Quantity and IsOnSale are non-nullable and always written, even as 0 or
        /// false; the strings and BannerType are written only when set.
        /// </summary>
        private static void Write(ProductInfo obj, ProtoWriter writer) {
            if (obj.GetType() != typeof(ProductInfo))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ProductInfo), obj.GetType());
            }
            // Id is written unconditionally, so a product with Id 0 still emits field 1 with the
            // value 0.
            int id = obj.Id;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(id, writer);
            string sku = obj.Sku;
            if (sku != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(sku, writer);
            }
            string title = obj.Title;
            if (title != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(title, writer);
            }
            string subTitle = obj.SubTitle;
            if (subTitle != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(subTitle, writer);
            }
            // Decimal has no native protobuf type; BclHelpers writes it as a nested message, which
            // is why field 5 uses the length-delimited String wire type.
            decimal price = obj.Price;
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            BclHelpers.WriteDecimal(price, writer);
            int quantity = obj.Quantity;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(quantity, writer);
            // BannerType is optional: null emits nothing, while 0 emits field 7 with value 0, and
            // Read keeps this distinction by setting the nullable only when the field is present.
            int? bannerType = obj.BannerType;
            if (bannerType.HasValue)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteInt32(bannerType.GetValueOrDefault(), writer);
            }
            string bannerText = obj.BannerText;
            if (bannerText != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                ProtoWriter.WriteString(bannerText, writer);
            }
            // IsOnSale is written even when false, so readers always receive an explicit field 9.
            bool isOnSale = obj.IsOnSale;
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isOnSale, writer);
        }

        /// <summary>
        /// Reads the nine product fields written above; properties whose fields are absent keep
        /// their prior values on a passed-in instance, or the constructor defaults on a newly
        /// created one.
        /// </summary>
        private static ProductInfo Read(ProductInfo obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                case 1:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int id = reader.ReadInt32();
                    obj.Id = id;
                    break;
                case 2:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string sku = reader.ReadString();
                    if (sku != null)
                    {
                        obj.Sku = sku;
                    }
                    break;
                case 3:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string title = reader.ReadString();
                    if (title != null)
                    {
                        obj.Title = title;
                    }
                    break;
                case 4:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string subTitle = reader.ReadString();
                    if (subTitle != null)
                    {
                        obj.SubTitle = subTitle;
                    }
                    break;
                case 5:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Reads the nested decimal that BclHelpers.WriteDecimal produced; pairing it
                    // with any other decimal encoding would misread the value.
                    decimal price = BclHelpers.ReadDecimal(reader);
                    obj.Price = price;
                    break;
                case 6:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int quantity = reader.ReadInt32();
                    obj.Quantity = quantity;
                    break;
                case 7:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Field 7 present means BannerType gets a value, including 0; without the
                    // field the property is never assigned.
                    int? bannerType = reader.ReadInt32();
                    obj.BannerType = bannerType;
                    break;
                case 8:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string bannerText = reader.ReadString();
                    if (bannerText != null)
                    {
                        obj.BannerText = bannerText;
                    }
                    break;
                case 9:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    bool isOnSale = reader.ReadBoolean();
                    obj.IsOnSale = isOnSale;
                    break;
                default:
                    if (obj == null) {
                        ProductInfo created = new ProductInfo();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
            if (obj == null) {
                ProductInfo created = new ProductInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes each reward as its own field-1 entry, then the threshold and the rank method,
        /// which must be 0 or 1 or the write throws.
        /// </summary>
        private static void Write(RankRewardModel obj, ProtoWriter writer) {
            if (obj.GetType() != typeof(RankRewardModel))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(RankRewardModel), obj.GetType());
            }
            // A null list writes nothing, and an empty list also writes nothing, so a reader
            // cannot tell the two apart.
            List<RewardModel> rewards = obj.Rewards;
            if (rewards != null) {
                foreach (RewardModel reward in rewards) {
                    // Repeated fields are not packed here: three rewards produce three separate
                    // field-1 headers, each followed by its own length-delimited body.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // StartSubItem and EndSubItem bracket the nested reward so its length prefix
                    // can be filled in; every StartSubItem must be matched by the EndSubItem with
                    // its token.
                    SubItemToken token = ProtoWriter.StartSubItem(reward, writer);
                    Write(reward, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            // RankThreshold is always written, so a threshold of 0 still appears as field 2.
            int rankThreshold = obj.RankThreshold;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rankThreshold, writer);
            LeaderboardRankMethod rankMethod = obj.RankMethod;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            int rankMethodValue = (int)rankMethod;
            // The method value is range-checked before anything is written after the header; for
            // example 1 is written as-is, while 5 reaches ThrowEnumException.
            if (rankMethodValue >= 0 && rankMethodValue <= 1) {
                ProtoWriter.WriteInt32(rankMethodValue, writer);
            }
            else {
                ProtoWriter.ThrowEnumException(writer, rankMethod);
            }
        }

        /// <summary>
        /// Rebuilds a rank reward; field 1 may appear any number of times and each occurrence adds
        /// one reward to the list.
        /// </summary>
        private static RankRewardModel Read(RankRewardModel obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                case 1:
                    if (obj == null) {
                        RankRewardModel created = new RankRewardModel();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The existing list is remembered so that incoming rewards are appended to it
                    // rather than replacing it; with a passed-in object already holding two
                    // rewards and a payload of three, the result has five.
                    List<RewardModel> rewards = obj.Rewards;
                    List<RewardModel> originalRewards = rewards;
                    // A new list is created only when the object has none yet.
                    if (rewards == null) {
                        rewards = new List<RewardModel>();
                    }
                    // The current field number is kept so the loop below can consume every
                    // consecutive entry of the same repeated field in one pass.
                    int rewardsField = reader.FieldNumber;
                    // A do-while is needed because the first header has already been read by the
                    // outer loop; TryReadFieldHeader then consumes the next header only when it is
                    // field 1 again, otherwise it leaves the reader for the outer loop.
                    do {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Passing null makes the reward reader build a fresh RewardModel for each
                        // entry instead of merging into a shared instance.
                        RewardModel reward = Read((RewardModel)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        rewards.Add(reward);
                    } while (reader.TryReadFieldHeader(rewardsField));
                    // The list is assigned back only when it was newly created; an existing list
                    // was filled in place and needs no reassignment.
                    if (originalRewards != rewards)
                    {
                        obj.Rewards = rewards;
                    }
                    break;
                case 2:
                    if (obj == null) {
                        RankRewardModel created = new RankRewardModel();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    int rankThreshold = reader.ReadInt32();
                    obj.RankThreshold = rankThreshold;
                    break;
                case 3:
                    if (obj == null) {
                        RankRewardModel created = new RankRewardModel();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // The read value is validated before it is stored, so RankMethod never
                    // receives a number outside 0..1.
                    LeaderboardRankMethod rankMethod = default(LeaderboardRankMethod);
                    int rankMethodValue = reader.ReadInt32();
                    // For example, a stored 1 becomes the second defined method, while 2 throws
                    // and leaves the property unchanged.
                    if (rankMethodValue >= 0 && rankMethodValue <= 1) {
                        rankMethod = (LeaderboardRankMethod)rankMethodValue;
                    }
                    else {
                        reader.ThrowEnumException(typeof(LeaderboardRankMethod), rankMethodValue);
                    }
                    obj.RankMethod = rankMethod;
                    break;
                default:
                    if (obj == null) {
                        RankRewardModel created = new RankRewardModel();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
            if (obj == null) {
                RankRewardModel created = new RankRewardModel();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes the action as field 1 holding its integer value; the seven values 0 through 6 are
        /// accepted and anything else, such as 7 or -1, throws.
        /// </summary>
        private static void Write(ReferenceAction obj, ProtoWriter writer) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            int value = (int)obj;
            if (value >= 0 && value <= 6) {
                ProtoWriter.WriteInt32(value, writer);
            }
            else {
                ProtoWriter.ThrowEnumException(writer, obj);
            }
        }

        /// <summary>
        /// Like the other enum reader, this reads just the value, so the header must already be
        /// consumed; 0..6 maps directly to the enum and other values throw.
        /// </summary>
        private static ReferenceAction Read(ReferenceAction obj, ProtoReader reader) {
            ReferenceAction result = default(ReferenceAction);
            int value = reader.ReadInt32();
            if (value >= 0 && value <= 6) {
                result = (ReferenceAction)value;
            }
            else {
                reader.ThrowEnumException(typeof(ReferenceAction), value);
            }
            return result;
        }

        /// <summary>
        /// Same layout as the ledger entry writers: two optional strings on fields 1 and 2 and an
        /// optional int on field 3, with subclass instances rejected.
        /// </summary>
        private static void Write(ReferenceType obj, ProtoWriter writer) {
            if (obj.GetType() != typeof(ReferenceType))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(ReferenceType), obj.GetType());
            }
            string internalValue = obj.InternalValue;
            if (internalValue != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(internalValue, writer);
            }
            // Field 2 carries TitanGameType here rather than a transaction type; only the field
            // number and wire type matter on the wire, so a reader expecting a string on field 2
            // would accept either.
            string titanGameType = obj.TitanGameType;
            if (titanGameType != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(titanGameType, writer);
            }
            int? legacyValue = obj.LegacyValue;
            if (legacyValue.HasValue)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(legacyValue.GetValueOrDefault(), writer);
            }
        }

        /// <summary>
        /// Reads the three optional fields written above into a given or newly created
        /// ReferenceType, leaving fields that are absent from the stream untouched.
        /// </summary>
        private static ReferenceType Read(ReferenceType obj, ProtoReader reader) {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
                switch (fieldNumber) {
                case 1:
                    if (obj == null) {
                        ReferenceType created = new ReferenceType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string internalValue = reader.ReadString();
                    if (internalValue != null)
                    {
                        obj.InternalValue = internalValue;
                    }
                    break;
                case 2:
                    if (obj == null) {
                        ReferenceType created = new ReferenceType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    string titanGameType = reader.ReadString();
                    if (titanGameType != null)
                    {
                        obj.TitanGameType = titanGameType;
                    }
                    break;
                case 3:
                    if (obj == null) {
                        ReferenceType created = new ReferenceType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Presence of field 3 gives LegacyValue a value; an instance written with a
                    // null LegacyValue reads back without this field ever being assigned.
                    int? legacyValue = reader.ReadInt32();
                    obj.LegacyValue = legacyValue;
                    break;
                default:
                    if (obj == null) {
                        ReferenceType created = new ReferenceType();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
            // Guarantees a non-null, registered ReferenceType even for a message with no fields.
            if (obj == null) {
                ReferenceType created = new ReferenceType();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }
    }
}
