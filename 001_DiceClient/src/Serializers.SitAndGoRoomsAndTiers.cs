/*
 * Converts several sit-and-go and subscription types to and from the protocol buffer wire format,
 * using pairs of static Write and Read overloads on the Serializers type model. Each Write emits
 * fields in ascending field-number order. It leaves out null strings, null nested objects and null
 * lists, but always writes numbers, booleans and dates, and it nests child objects by calling the
 * matching overload between StartSubItem and EndSubItem. Each message Read loops over field
 * headers, creates its target when the first field arrives, registers it with NoteObject, skips
 * unknown field numbers, and still returns a new object when the message has no fields. Reads pass
 * the existing child value down, so nested messages and lists merge into what the object already
 * holds; the SitAndGoStatus pair handles a bare enum number instead of a message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        #region  Code for type TorneVik.Common.SitAndGoReward
        /// <summary>
        /// Fills a SitAndGoReward from the current message, or builds one when __instance is null.
        /// A non-null __instance is updated in place and returned, so any field missing from the
        /// stream keeps its earlier value.
        /// </summary>
        static global::TorneVik.Common.SitAndGoReward Read(global::TorneVik.Common.SitAndGoReward __instance, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns the next field number, and zero ends the loop at the end of
            // this message. A field that appears twice is applied twice, so the later value wins:
            // Quantity 3 followed by Quantity 5 leaves 5.
            while (((num = source.ReadFieldHeader()) > 0))
            {
                if ((num == 1))
                {
                    // Each branch creates the object lazily, so whichever field comes first
                    // triggers construction. NoteObject registers the new object with the reader
                    // as soon as it exists, before any of its fields are set.
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoReward();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    // A null string leaves the existing CommodityKey as it was instead of clearing
                    // it.
                    if (((val != null))) __instance.CommodityKey = val;
                }
                else
                if ((num == 2))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoReward();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    // No range check is made, so zero or negative quantities are stored exactly as
                    // read.
                    __instance.Quantity = val;
                }
                else
                if ((num == 3))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoReward();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    // CategoryKey and CommodityCategoryKey in field 4 follow the same rule: only a
                    // non-null string replaces the current value.
                    if (((val != null))) __instance.CategoryKey = val;
                }
                else
                if ((num == 4))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoReward();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.CommodityCategoryKey = val;
                }
                else
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoReward();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // An unknown field number still creates the instance, then its payload is
                    // consumed and dropped, so a message with extra fields parses without error.
                    source.SkipField();
                }
            }
            // Reached when the message had no fields at all. The caller still gets a new
            // registered instance, so this Read never returns null.
            if (((object)__instance == null))
            {
                __instance = new TorneVik.Common.SitAndGoReward();
                ProtoBuf.ProtoReader.NoteObject(__instance, source);
            }
            return __instance;

        }

        #endregion
        #region  Code for type TorneVik.Common.SitAndGoRoom
        /// <summary>
        /// Writes a SitAndGoRoom as fields 1 to 4. If the runtime type is not exactly SitAndGoRoom,
        /// the object goes to ThrowUnexpectedSubtype before any field is written.
        /// </summary>
        static void Write(global::TorneVik.Common.SitAndGoRoom instance, ProtoBuf.ProtoWriter dest)
        {
            if (((object)instance.GetType() != typeof(global::TorneVik.Common.SitAndGoRoom))) ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.SitAndGoRoom), instance.GetType());
            string val;

            val = instance.RoomId;
            // A null RoomId writes no field 1. A reader then sees the field as absent and leaves
            // its own RoomId unchanged.
            if (((val != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val, dest);
            }
            System.DateTime val2;

            val2 = instance.CreatedDate;
            // CreatedDate is always written, even when it equals default(DateTime). It uses the
            // String wire type because BclHelpers encodes a DateTime as a length-delimited nested
            // value rather than a plain number.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.BclHelpers.WriteDateTime(val2, dest);
            string val3;

            val3 = instance.Qualifier;
            // Qualifier is optional in the same way as RoomId: null means field 3 is not written.
            if (((val3 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val3, dest);
            }
            int val4;

            val4 = instance.NumEntries;
            // NumEntries is always written, including zero. As an Int32 varint, a negative count
            // such as -1 takes ten bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        }
        /// <summary>
        /// Mirrors Write for SitAndGoRoom: fields 1 to 4 set RoomId, CreatedDate, Qualifier and
        /// NumEntries, and any other field number is skipped.
        /// </summary>
        static global::TorneVik.Common.SitAndGoRoom Read(global::TorneVik.Common.SitAndGoRoom __instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = source.ReadFieldHeader()) > 0))
            {
                if ((num == 1))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoRoom();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.RoomId = val;
                }
                else
                if ((num == 2))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoRoom();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // ReadDateTime decodes the nested value produced by BclHelpers.WriteDateTime,
                    // so both sides must use that helper for field 2.
                    System.DateTime val = ProtoBuf.BclHelpers.ReadDateTime(source);
                    __instance.CreatedDate = val;
                }
                else
                if ((num == 3))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoRoom();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.Qualifier = val;
                }
                else
                if ((num == 4))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoRoom();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    // As with the other integer fields, a repeated field 4 simply overwrites
                    // NumEntries.
                    __instance.NumEntries = val;
                }
                else
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoRoom();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    source.SkipField();
                }
            }
            // Covers an empty room message, so callers always get a non-null room.
            if (((object)__instance == null))
            {
                __instance = new TorneVik.Common.SitAndGoRoom();
                ProtoBuf.ProtoReader.NoteObject(__instance, source);
            }
            return __instance;

        }

        #endregion
        #region  Code for type TorneVik.Common.SitAndGoStatus
        /// <summary>
        /// Writes a SitAndGoStatus value as field 1 with the Variant wire type: the header first,
        /// then the number.
        /// </summary>
        static void Write(global::TorneVik.Common.SitAndGoStatus instance, ProtoBuf.ProtoWriter dest)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            // Values 0 to 3 are listed; any other SitAndGoStatus value goes out as its number.
            if ((instance == (global::TorneVik.Common.SitAndGoStatus)0)) { ProtoBuf.ProtoWriter.WriteInt32(0, dest); } else if ((instance == (global::TorneVik.Common.SitAndGoStatus)1)) { ProtoBuf.ProtoWriter.WriteInt32(1, dest); } else if ((instance == (global::TorneVik.Common.SitAndGoStatus)2)) { ProtoBuf.ProtoWriter.WriteInt32(2, dest); } else if ((instance == (global::TorneVik.Common.SitAndGoStatus)3)) { ProtoBuf.ProtoWriter.WriteInt32(3, dest); } else { ProtoBuf.ProtoWriter.WriteInt32((int)instance, dest); }
        }
        /// <summary>
        /// Reads a status number from the reader's current field, relying on the caller to have
        /// read that field's header already. It has no field loop of its own.
        /// </summary>
        static global::TorneVik.Common.SitAndGoStatus Read(global::TorneVik.Common.SitAndGoStatus __instance, ProtoBuf.ProtoReader source)
        {
            // result starts at the enum's zero value, but every branch below overwrites it.
            global::TorneVik.Common.SitAndGoStatus result = default(global::TorneVik.Common.SitAndGoStatus);
            int num = source.ReadInt32();
            // A status number outside 0 to 3 is kept as its number.
            if ((num == 0)) { result = (global::TorneVik.Common.SitAndGoStatus)0; } else if ((num == 1)) { result = (global::TorneVik.Common.SitAndGoStatus)1; } else if ((num == 2)) { result = (global::TorneVik.Common.SitAndGoStatus)2; } else if ((num == 3)) { result = (global::TorneVik.Common.SitAndGoStatus)3; } else { result = (global::TorneVik.Common.SitAndGoStatus)num; }
            return result;

        }

        #endregion
        #region  Code for type TorneVik.Common.SitAndGoTierMetadataModel
        /// <summary>
        /// Writes tier metadata as fields 1 to 10 in order. Scalars follow the same rules as in
        /// SitAndGoRoom, and RankRewards becomes repeated field 10.
        /// </summary>
        static void Write(global::TorneVik.Common.SitAndGoTierMetadataModel instance, ProtoBuf.ProtoWriter dest)
        {
            if (((object)instance.GetType() != typeof(global::TorneVik.Common.SitAndGoTierMetadataModel))) ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.SitAndGoTierMetadataModel), instance.GetType());
            int val;

            val = instance.TierId;
            // TierId, EntryCommodityQuantity, NumFreeEntries, MaxPlayers and MaxDurationMinutes
            // are always emitted, even when zero, so each appears in every written message.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val, dest);
            string val2;

            val2 = instance.TierName;
            if (((val2 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val2, dest);
            }
            string val3;

            val3 = instance.TierDescription;
            if (((val3 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val3, dest);
            }
            string val4;

            val4 = instance.EntryCommodityKey;
            if (((val4 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val4, dest);
            }
            int val5;

            val5 = instance.EntryCommodityQuantity;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
            int val6;

            val6 = instance.NumFreeEntries;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val6, dest);
            int val7;

            val7 = instance.MaxPlayers;
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val7, dest);
            int val8;

            val8 = instance.MaxDurationMinutes;
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val8, dest);
            string val9;

            val9 = instance.TierIconUrl;
            // TierIconUrl, like TierName, TierDescription and EntryCommodityKey, is left out of
            // the stream when null.
            if (((val9 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val9, dest);
            }
            System.Collections.Generic.List<global::TorneVik.Common.SitAndGoRankReward> val10;

            val10 = instance.RankRewards;
            // A null RankRewards list writes nothing, and an empty list also writes nothing, so
            // the stream does not distinguish null from empty.
            if (((val10 != null)))
            {
                global::TorneVik.Common.SitAndGoRankReward loopval_RankRewards;

                global::System.Collections.Generic.List<global::TorneVik.Common.SitAndGoRankReward> reflectionval_RankRewards = val10;
                // Each reward becomes its own field 10 entry rather than one packed block. Three
                // rewards produce three headers, each followed by a length-prefixed sub-message.
                foreach (global::TorneVik.Common.SitAndGoRankReward loopval_RankRewards_tmp in reflectionval_RankRewards)
                {
                    loopval_RankRewards = loopval_RankRewards_tmp;

                    ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, dest);
                    // StartSubItem reserves the length prefix for this reward, and EndSubItem
                    // fills it in after the SitAndGoRankReward overload of Write finishes. The
                    // three calls must stay paired and in this order.
                    ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(loopval_RankRewards, dest);
                    Write(loopval_RankRewards, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(value, dest);
                }
            }
        }
        /// <summary>
        /// Fills a SitAndGoTierMetadataModel. Scalar fields overwrite their current values, while
        /// field 10 appends to whatever RankRewards list the instance already holds.
        /// </summary>
        static global::TorneVik.Common.SitAndGoTierMetadataModel Read(global::TorneVik.Common.SitAndGoTierMetadataModel __instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = source.ReadFieldHeader()) > 0))
            {
                if ((num == 1))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    // TierId and the other integer fields accept any Int32 without validation;
                    // MaxPlayers or MaxDurationMinutes of zero are stored as is.
                    __instance.TierId = val;
                }
                else
                if ((num == 2))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.TierName = val;
                }
                else
                if ((num == 3))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.TierDescription = val;
                }
                else
                if ((num == 4))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.EntryCommodityKey = val;
                }
                else
                if ((num == 5))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    __instance.EntryCommodityQuantity = val;
                }
                else
                if ((num == 6))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    __instance.NumFreeEntries = val;
                }
                else
                if ((num == 7))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    __instance.MaxPlayers = val;
                }
                else
                if ((num == 8))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    __instance.MaxDurationMinutes = val;
                }
                else
                if ((num == 9))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.TierIconUrl = val;
                }
                else
                if ((num == 10))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // Starts from the current list so repeated field 10 entries accumulate; a new
                    // list is created only when the property is null.
                    System.Collections.Generic.List<global::TorneVik.Common.SitAndGoRankReward> val = __instance.RankRewards;
                    // Remembers the original list reference so the code can later tell whether the
                    // property needs setting.
                    System.Collections.Generic.List<global::TorneVik.Common.SitAndGoRankReward> newref_RankRewards = val;
                    if (((object)val == null)) { val = new System.Collections.Generic.List<global::TorneVik.Common.SitAndGoRankReward>(); }
                    // Stores the field number, 10 here, so the loop below keeps reading while the
                    // next header repeats that same field.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        global::TorneVik.Common.SitAndGoRankReward loopval_RankRewards;

                        global::System.Collections.Generic.List<global::TorneVik.Common.SitAndGoRankReward> reflectionval_RankRewards = val;

                        // Each reward is read as a bounded sub-message. Passing null makes every
                        // element a new object rather than reusing an earlier one.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        loopval_RankRewards = Read((global::TorneVik.Common.SitAndGoRankReward)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // The do-while handles the header already read, then every immediately
                        // following field 10 header that TryReadFieldHeader accepts. Headers 10,
                        // 10, 10, 7 add three rewards and leave field 7 for the outer loop.
                        reflectionval_RankRewards.Add(loopval_RankRewards);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    // If the list came from the property, the additions are already visible, so
                    // newref becomes null and no set happens; only a newly created list is
                    // assigned back. Field 10 entries separated by other fields re-enter this
                    // branch and append to the same list, so an existing list of 2 plus 3 streamed
                    // rewards ends with 5.
                    newref_RankRewards = ((object)newref_RankRewards == (object)val) ? null : val;
                    if (((newref_RankRewards != null))) __instance.RankRewards = newref_RankRewards;
                }
                else
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // Unknown fields between tier fields are dropped, so they do not interrupt
                    // reading the fields around them.
                    source.SkipField();
                }
            }
            if (((object)__instance == null))
            {
                __instance = new TorneVik.Common.SitAndGoTierMetadataModel();
                ProtoBuf.ProtoReader.NoteObject(__instance, source);
            }
            return __instance;

        }

        #endregion
        #region  Code for type TorneVik.Common.SitAndGoTierModel
        /// <summary>
        /// Writes a tier model: its metadata as nested field 1, then AverageScore, today's entry
        /// count, and the commodity key and quantity of the next entry.
        /// </summary>
        static void Write(global::TorneVik.Common.SitAndGoTierModel instance, ProtoBuf.ProtoWriter dest)
        {
            if (((object)instance.GetType() != typeof(global::TorneVik.Common.SitAndGoTierModel))) ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.SitAndGoTierModel), instance.GetType());
            global::TorneVik.Common.SitAndGoTierMetadataModel val;

            val = instance.TierMetadata;
            if (((val != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                // The metadata is written inside a length-prefixed block by the
                // SitAndGoTierMetadataModel overload of Write, which the argument's static type
                // selects.
                ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(value, dest);
            }
            long val2;

            val2 = instance.AverageScore;
            // AverageScore is a 64-bit value written with WriteInt64, so the reader has to use
            // ReadInt64 for field 2 to keep values above Int32 range.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
            int val3;

            val3 = instance.NumUserEntriesToday;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            // NumUserEntriesToday and NextEntryCommodityQuantity are always written, so a zero
            // count is sent explicitly.
            ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
            string val4;

            val4 = instance.NextEntryCommodityKey;
            if (((val4 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val4, dest);
            }
            int val5;

            val5 = instance.NextEntryCommodityQuantity;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
        }
        /// <summary>
        /// Fills a SitAndGoTierModel, merging the nested metadata into any object already present
        /// and overwriting the scalar fields.
        /// </summary>
        static global::TorneVik.Common.SitAndGoTierModel Read(global::TorneVik.Common.SitAndGoTierModel __instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = source.ReadFieldHeader()) > 0))
            {
                if ((num == 1))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // Passes the existing TierMetadata into its Read so fields in the stream merge
                    // into that object. When it is null, that Read builds a new one, as shown
                    // above.
                    global::TorneVik.Common.SitAndGoTierMetadataModel val = __instance.TierMetadata;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::TorneVik.Common.SitAndGoTierMetadataModel val_tmp = Read(val, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::TorneVik.Common.SitAndGoTierMetadataModel val2 = val_tmp;
                    // The metadata Read returns either the object it was given or a new one, so
                    // reassigning the property is harmless in both cases.
                    if (((val2 != null))) __instance.TierMetadata = val2;
                }
                else
                if ((num == 2))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    long val = source.ReadInt64();
                    __instance.AverageScore = val;
                }
                else
                if ((num == 3))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    __instance.NumUserEntriesToday = val;
                }
                else
                if ((num == 4))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.NextEntryCommodityKey = val;
                }
                else
                if ((num == 5))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    int val = source.ReadInt32();
                    // NextEntryCommodityQuantity pairs with NextEntryCommodityKey from field 4,
                    // but each is read on its own; one can arrive without the other.
                    __instance.NextEntryCommodityQuantity = val;
                }
                else
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.SitAndGoTierModel();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    source.SkipField();
                }
            }
            if (((object)__instance == null))
            {
                __instance = new TorneVik.Common.SitAndGoTierModel();
                ProtoBuf.ProtoReader.NoteObject(__instance, source);
            }
            return __instance;

        }

        #endregion
        #region  Code for type TorneVik.Common.Subscriptions.GrantSubscriptionResultDto
        /// <summary>
        /// Writes a subscription grant result as two optional nested messages: field 1 for the
        /// subscription and field 2 for the inventory adjustment. When both are null, nothing is
        /// written after the subtype check.
        /// </summary>
        static void Write(global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto instance, ProtoBuf.ProtoWriter dest)
        {
            if (((object)instance.GetType() != typeof(global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto))) ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto), instance.GetType());
            global::TorneVik.Common.Subscriptions.UserSubscriptionDto val;

            val = instance.Subscription;
            if (((val != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                // Calls the UserSubscriptionDto overload of Write inside its own length-prefixed
                // block, so the nested bytes stay separate from field 2.
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(value, dest);
            }
            global::TorneVik.Common.InventoryAdjustmentDto val2;

            val2 = instance.InventoryAdjustment;
            if (((val2 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken value2 = ProtoBuf.ProtoWriter.StartSubItem(val2, dest);
                Write(val2, dest);
                ProtoBuf.ProtoWriter.EndSubItem(value2, dest);
            }
        }
        /// <summary>
        /// Reads a grant result, merging each nested message into the object the instance already
        /// holds for that field.
        /// </summary>
        static global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto Read(global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto __instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = source.ReadFieldHeader()) > 0))
            {
                if ((num == 1))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Subscriptions.GrantSubscriptionResultDto();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // The current Subscription, possibly null, goes to the UserSubscriptionDto
                    // Read, which receives only the bytes inside this sub-item.
                    global::TorneVik.Common.Subscriptions.UserSubscriptionDto val = __instance.Subscription;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::TorneVik.Common.Subscriptions.UserSubscriptionDto val_tmp = Read(val, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::TorneVik.Common.Subscriptions.UserSubscriptionDto val2 = val_tmp;
                    // Subscription changes only when the nested Read returns a non-null object.
                    if (((val2 != null))) __instance.Subscription = val2;
                }
                else
                if ((num == 2))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Subscriptions.GrantSubscriptionResultDto();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // InventoryAdjustment follows the same merge pattern: the existing value is
                    // passed in and replaced only by a non-null result.
                    global::TorneVik.Common.InventoryAdjustmentDto val = __instance.InventoryAdjustment;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::TorneVik.Common.InventoryAdjustmentDto val_tmp = Read(val, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::TorneVik.Common.InventoryAdjustmentDto val2 = val_tmp;
                    if (((val2 != null))) __instance.InventoryAdjustment = val2;
                }
                else
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Subscriptions.GrantSubscriptionResultDto();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // Unknown fields are skipped, so a grant result with extra entries still
                    // yields its subscription and adjustment.
                    source.SkipField();
                }
            }
            if (((object)__instance == null))
            {
                __instance = new TorneVik.Common.Subscriptions.GrantSubscriptionResultDto();
                ProtoBuf.ProtoReader.NoteObject(__instance, source);
            }
            return __instance;

        }

        #endregion
        #region  Code for type TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>
        /// <summary>
        /// Writes the response envelope: Error as field 1, IsSuccess as field 2, Trace as field 3
        /// and the payload as field 101, so field numbers 4 to 100 never appear here.
        /// </summary>
        static void Write(global::TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto> instance, ProtoBuf.ProtoWriter dest)
        {
            if (((object)instance.GetType() != typeof(global::TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>))) ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>), instance.GetType());
            global::TorneVik.Common.Error val;

            val = instance.Error;
            if (((val != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken value = ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                Write(val, dest);
                ProtoBuf.ProtoWriter.EndSubItem(value, dest);
            }
            bool val2;

            val2 = instance.IsSuccess;
            // IsSuccess is always written, so false goes out as an explicit zero instead of being
            // left out.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(val2, dest);
            string val3;

            val3 = instance.Trace;
            // Trace is optional like the other strings; a null Trace sends no field 3.
            if (((val3 != null)))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(val3, dest);
            }
            global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto val4;

            val4 = instance.Data;
            if (((val4 != null)))
            {
                // Field 101 takes a two-byte header, because (101 << 3) | 2 = 810 is larger than
                // one varint byte can hold; fields 1 to 15 fit in one byte.
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken value2 = ProtoBuf.ProtoWriter.StartSubItem(val4, dest);
                Write(val4, dest);
                ProtoBuf.ProtoWriter.EndSubItem(value2, dest);
            }
        }
        /// <summary>
        /// Reads a response envelope. Error and Data merge into the objects already held, while
        /// IsSuccess and Trace overwrite their values.
        /// </summary>
        static global::TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto> Read(global::TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto> __instance, ProtoBuf.ProtoReader source)
        {
            int num;
            while (((num = source.ReadFieldHeader()) > 0))
            {
                if ((num == 1))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    global::TorneVik.Common.Error val = __instance.Error;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::TorneVik.Common.Error val_tmp = Read(val, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::TorneVik.Common.Error val2 = val_tmp;
                    // Error is replaced only when its Read returns a non-null object; otherwise
                    // the existing Error stays.
                    if (((val2 != null))) __instance.Error = val2;
                }
                else
                if ((num == 2))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    bool val = source.ReadBoolean();
                    __instance.IsSuccess = val;
                }
                else
                if ((num == 3))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    string val = source.ReadString();
                    if (((val != null))) __instance.Trace = val;
                }
                else
                if ((num == 101))
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto val = __instance.Data;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Uses the GrantSubscriptionResultDto Read shown above, which never returns
                    // null, so Data is set whenever field 101 appears.
                    global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto val_tmp = Read(val, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    global::TorneVik.Common.Subscriptions.GrantSubscriptionResultDto val2 = val_tmp;
                    if (((val2 != null))) __instance.Data = val2;
                }
                else
                {
                    if (((object)__instance == null))
                    {
                        __instance = new TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>();
                        ProtoBuf.ProtoReader.NoteObject(__instance, source);
                    }
                    // Field numbers other than 1, 2, 3 and 101 are skipped, which lets the
                    // envelope carry extra fields without breaking this reader.
                    source.SkipField();
                }
            }
            // Covers an empty envelope, so the caller always gets a Response object, with
            // IsSuccess left at its initial value.
            if (((object)__instance == null))
            {
                __instance = new TorneVik.Common.Response<TorneVik.Common.Subscriptions.GrantSubscriptionResultDto>();
                ProtoBuf.ProtoReader.NoteObject(__instance, source);
            }
            return __instance;

        }

        #endregion
    }
}
