using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    // Assembly Dice.Client.Serializers
    public sealed partial class Serializers : TypeModel
    {
        // Type TorneVik.Dice.Common.DiceCommodityDto
        private static TorneVik.Dice.Common.DiceCommodityDto Read(TorneVik.Dice.Common.DiceCommodityDto obj, ProtoReader source)
        {
            // Fields 1 to 8 belong to the CommodityDto base and are set through a cast to it,
            // while 101 to 118 are DiceCommodityDto's own. Passing a non-null obj merges the
            // stream into it, so fields absent from the stream keep their prior values.
            int num;
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
            // which ends the loop; each pass handles exactly one field.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // Every case creates the object lazily and registers it with
                            // NoteObject before touching it, so the instance exists for the
                            // reader's reference tracking as soon as any field, even an unknown
                            // one, is seen.
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            // String fields are assigned only when the reader returns non-null, so
                            // a null from ReadString leaves the property's current value in place.
                            if (val != null) ((TorneVik.Common.CommodityDto)obj).Key = val;
                            break;
                        }
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) ((TorneVik.Common.CommodityDto)obj).CategoryKey = val;
                            break;
                        }
                    case 3:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) ((TorneVik.Common.CommodityDto)obj).Name = val;
                            break;
                        }
                    case 4:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            // Nullable numbers are assigned unconditionally. A field present on
                            // the wire always yields a value, so a Cap read as 0 sets Cap to 0,
                            // not null. Cap stays null, or at its merged value, only when field 4
                            // is absent.
                            int? val = source.ReadInt32();
                            ((TorneVik.Common.CommodityDto)obj).Cap = val;
                            break;
                        }
                    case 5:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            ((TorneVik.Common.CommodityDto)obj).RechargeAmount = val;
                            break;
                        }
                    case 6:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            // RechargeTime uses protobuf-net's BclHelpers TimeSpan encoding, which
                            // is a nested message rather than a scalar, so the writing side must
                            // use the same helper for field 6.
                            TimeSpan? val = BclHelpers.ReadTimeSpan(source);
                            ((TorneVik.Common.CommodityDto)obj).RechargeTime = val;
                            break;
                        }
                    case 7:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) ((TorneVik.Common.CommodityDto)obj).CapIncreaseCommodityKey = val;
                            break;
                        }
                    case 8:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            // IsExternal is a plain bool on the base type. A false on the wire
                            // still overwrites a true already held by a merged instance.
                            bool val = source.ReadBoolean();
                            ((TorneVik.Common.CommodityDto)obj).IsExternal = val;
                            break;
                        }
                    case 101:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            // The nullable flags from 101 onward take whatever the wire holds.
                            // Only a missing field leaves them null, or at their merged value.
                            bool? val = source.ReadBoolean();
                            obj.UnknownScratcher = val;
                            break;
                        }
                    case 102:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.FeaturePriority = val;
                            break;
                        }
                    case 103:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.Rarity = val;
                            break;
                        }
                    case 104:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.FrameName = val;
                            break;
                        }
                    case 105:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.FrameLevel = val;
                            break;
                        }
                    case 106:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.StoreRarity = val;
                            break;
                        }
                    case 107:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.PluralName = val;
                            break;
                        }
                    case 108:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            bool? val = source.ReadBoolean();
                            obj.HasVFX = val;
                            break;
                        }
                    case 109:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.VFXColor = val;
                            break;
                        }
                    case 110:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.VFXEmissionRate = val;
                            break;
                        }
                    case 111:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            bool? val = source.ReadBoolean();
                            obj.HasOutlineColor = val;
                            break;
                        }
                    case 112:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            bool? val = source.ReadBoolean();
                            obj.HasOutlineImage = val;
                            break;
                        }
                    case 113:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.TopOutlineColor = val;
                            break;
                        }
                    case 114:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.BottomOutlineColor = val;
                            break;
                        }
                    case 115:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.VfxBundleName = val;
                            break;
                        }
                    case 116:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            int? val = source.ReadInt32();
                            obj.Value = val;
                            break;
                        }
                    case 117:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.CheckmarkColor = val;
                            break;
                        }
                    case 118:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            string val = source.ReadString();
                            if (val != null) obj.OutlineImageBundleName = val;
                            break;
                        }
                    default:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
                            // Unrecognised field numbers, such as 9 or 119, are discarded by
                            // SkipField using the wire type from the header, so extra fields from
                            // the sender do not break this reader.
                            source.SkipField();
                            break;
                        }
                }
            }
            // This is reached for an empty message, or when the caller passed null and no field
            // arrived. The result is then a default-constructed DiceCommodityDto, never null.
            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.DiceCommodityDto(), source);
            return obj;
        }
        // Type TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>
        private static void Write(TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto> obj, ProtoWriter dest)
        {
            // Write handles only the exact CommodityManifestResponse<DiceCommodityDto> type; any
            // subclass throws here rather than being written without its extra members.
            if (obj.GetType() != typeof(TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>)) ThrowUnexpectedSubtype(typeof(TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>), obj.GetType());
            {
                Dictionary<string, TorneVik.Dice.Common.DiceCommodityDto> tmpVal;
                if ((tmpVal = obj.AllCommodities) != null)
                {
                    // Each dictionary entry becomes its own length-delimited field 1, in the
                    // dictionary's enumeration order, and the KeyValuePair overload of Write lays
                    // out the key and value inside. A null dictionary and an empty one both write
                    // nothing, so they read back alike.
                    foreach (KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto> tmpGroupEach in tmpVal)
                    {
                        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                        // StartSubItem reserves the length prefix, and EndSubItem fills it in
                        // after the pair's bytes are written; the two calls must always be paired.
                        SubItemToken token = ProtoWriter.StartSubItem(null, dest);
                        Write(tmpGroupEach, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            {
                string tmpVal;
                // Version is field 2 and is omitted when null.
                if ((tmpVal = obj.Version) != null)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    ProtoWriter.WriteString(tmpVal, dest);
                }
            }
        }
        /// <summary>
        /// Reads the manifest body: runs of field 1 build the dictionary and field 2 is Version.
        /// Fields can arrive in any order, and a later run of field 1 appends to the dictionary
        /// filled by an earlier run.
        /// </summary>
        private static TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto> Read(TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto> obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>(), source);
                            Dictionary<string, TorneVik.Dice.Common.DiceCommodityDto> tmpVal;
                            // The existing dictionary is kept as origTmpVal so the code can tell
                            // afterwards whether it filled the object's own dictionary or a new
                            // one.
                            Dictionary<string, TorneVik.Dice.Common.DiceCommodityDto> origTmpVal = tmpVal = obj.AllCommodities;
                            // With no dictionary yet, entries go into a fresh one that is assigned
                            // at the end. Otherwise they are added in place, merging with entries
                            // the object already holds.
                            if (tmpVal == null) tmpVal = new Dictionary<string, TorneVik.Dice.Common.DiceCommodityDto>();
                            // The current field number is captured so the do/while keeps reading
                            // only while the next header repeats it. TryReadFieldHeader leaves any
                            // other header for the outer loop to read.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                Dictionary<string, TorneVik.Dice.Common.DiceCommodityDto> __item = tmpVal;
                                KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto> __origItem;
                                __origItem = default(KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto>);
                                KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto> __tmpItem = __origItem;
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Each entry starts from a default pair, so nothing from the
                                // previous entry carries over. Adding through ICollection calls
                                // Dictionary's Add, which throws on a key already present, whether
                                // it came from this stream or from the merged dictionary.
                                KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto> tmpItem = Read(__tmpItem, source);
                                ProtoReader.EndSubItem(token, source);
                                ((ICollection<KeyValuePair<string, TorneVik.Dice.Common.DiceCommodityDto>>)__item).Add(tmpItem);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            // If entries went into the object's own dictionary, tmpVal becomes
                            // null and the setter is skipped; only a newly created dictionary is
                            // assigned. For example, with AllCommodities null and three field-1
                            // entries read, a new dictionary of three entries is assigned.
                            tmpVal = ((object)origTmpVal) == ((object)tmpVal) ? null : tmpVal;
                            if (tmpVal != null) obj.AllCommodities = tmpVal;
                            break;
                        }
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>(), source);
                            string val = source.ReadString();
                            // A non-null Version replaces any earlier value, so if field 2
                            // repeats, the last one wins.
                            if (val != null) obj.Version = val;
                            break;
                        }
                    default:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>(), source);
                            source.SkipField();
                            break;
                        }
                }
            }
            // An empty body still yields a new manifest, with AllCommodities and Version as the
            // constructor left them.
            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>(), source);
            return obj;
        }
        // Type TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>> obj, ProtoWriter dest)
        {
            // Writes the wrapper as Error in field 1, IsSuccess in field 2, Trace in field 3 and
            // Data in field 101. Error and Data are length-delimited sub-items handled by their
            // own Write overloads.
            if (obj.GetType() != typeof(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>)) ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>), obj.GetType());
            {
                TorneVik.Common.Error tmpVal;
                if ((tmpVal = obj.Error) != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(tmpVal, dest);
                    Write(tmpVal, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            {
                // IsSuccess is written even when false, so every encoded response carries field 2,
                // while the reference-typed fields are written only when non-null.
                bool tmpVal = obj.IsSuccess;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(tmpVal, dest);
            }
            {
                string tmpVal;
                if ((tmpVal = obj.Trace) != null)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    ProtoWriter.WriteString(tmpVal, dest);
                }
            }
            {
                TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto> tmpVal;
                if ((tmpVal = obj.Data) != null)
                {
                    // Data sits at field number 101, and Read matches on the same number. Changing
                    // either side alone would make the reader skip the payload as an unknown
                    // field.
                    ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(tmpVal, dest);
                    Write(tmpVal, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }
        /// <summary>
        /// Reads the wrapper. A Response with no fields on the wire still comes back as a new,
        /// non-null instance.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>> Read(TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>> obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>(), source);
                            TorneVik.Common.Error tmpVal;
                            TorneVik.Common.Error origTmpVal = tmpVal = obj.Error;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The existing Error, if any, is passed in so the nested Read can
                            // merge into it; when it was null, that Read receives null.
                            tmpVal = Read(tmpVal, source);
                            ProtoReader.EndSubItem(token, source);
                            // The result is assigned back only when non-null, so a null result
                            // leaves the current Error untouched.
                            if (tmpVal != null) obj.Error = tmpVal;
                            break;
                        }
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>(), source);
                            bool val = source.ReadBoolean();
                            // Each field 2 overwrites IsSuccess, so the last occurrence wins.
                            obj.IsSuccess = val;
                            break;
                        }
                    case 3:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>(), source);
                            string val = source.ReadString();
                            if (val != null) obj.Trace = val;
                            break;
                        }
                    case 101:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>(), source);
                            TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto> tmpVal;
                            TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto> origTmpVal = tmpVal = obj.Data;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Data merges the same way through the manifest Read above. That Read
                            // always returns an instance, so Data becomes non-null whenever field
                            // 101 appears, even with an empty sub-item.
                            tmpVal = Read(tmpVal, source);
                            ProtoReader.EndSubItem(token, source);
                            if (tmpVal != null) obj.Data = tmpVal;
                            break;
                        }
                    default:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>(), source);
                            source.SkipField();
                            break;
                        }
                }
            }
            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.CommodityManifestResponse<TorneVik.Dice.Common.DiceCommodityDto>>(), source);
            return obj;
        }
        // Type TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse
        private static void Write(TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse obj, ProtoWriter dest)
        {
            // Writes three repeated fields for the buddies leaderboard response: entries, invites
            // and messages. Each element gets its own header rather than a packed block, since the
            // elements are messages and strings.
            if (obj.GetType() != typeof(TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse)) ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse), obj.GetType());
            {
                List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> tmpVal;
                if ((tmpVal = obj.Leaderboard) != null)
                {
                    foreach (TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry tmpVals in tmpVal)
                    {
                        // A null list writes nothing, and so does an empty list, so the reader
                        // cannot tell them apart.
                        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                        SubItemToken token = ProtoWriter.StartSubItem(tmpVals, dest);
                        Write(tmpVals, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            {
                List<TorneVik.Common.PlayerEntry> tmpVal;
                if ((tmpVal = obj.InviteList) != null)
                {
                    foreach (TorneVik.Common.PlayerEntry tmpVals in tmpVal)
                    {
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        // Invite entries go out as field 2 through the PlayerEntry overload of
                        // Write, bracketed as sub-items like the leaderboard entries.
                        SubItemToken token = ProtoWriter.StartSubItem(tmpVals, dest);
                        Write(tmpVals, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            {
                List<string> tmpVal;
                if ((tmpVal = obj.Messages) != null)
                {
                    foreach (string tmpVals in tmpVal)
                    {
                        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                        // Each message string is a separate field 3, length-prefixed by
                        // WriteString itself, so no sub-item token is needed.
                        ProtoWriter.WriteString(tmpVals, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the three repeated fields. Each run of one field number appends to the matching
        /// list, creating the list if the object had none.
        /// </summary>
        private static TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse Read(TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse(), source);
                            List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> tmpVal;
                            List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> origTmpVal = tmpVal = obj.Leaderboard;
                            if (tmpVal == null) tmpVal = new List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry>();
                            // A run of one field number is consumed in this do/while. If field 1
                            // appears again after a field 2, the switch comes back here and
                            // appends to the list created earlier, because origTmpVal is now that
                            // list.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> __item = tmpVal;
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Each element is read with null as its instance, so every entry
                                // is a new object rather than a merge into an existing one.
                                TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry tmpItem = Read(null as TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry, source);
                                ProtoReader.EndSubItem(token, source);
                                __item.Add(tmpItem);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            // Only a list created in this case is assigned; a list the object
                            // already held was filled in place.
                            tmpVal = ((object)origTmpVal) == ((object)tmpVal) ? null : tmpVal;
                            if (tmpVal != null) obj.Leaderboard = tmpVal;
                            break;
                        }
                    case 2:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse(), source);
                            List<TorneVik.Common.PlayerEntry> tmpVal;
                            List<TorneVik.Common.PlayerEntry> origTmpVal = tmpVal = obj.InviteList;
                            if (tmpVal == null) tmpVal = new List<TorneVik.Common.PlayerEntry>();
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                List<TorneVik.Common.PlayerEntry> __item = tmpVal;
                                SubItemToken token = ProtoReader.StartSubItem(source);
                                // Invite entries follow the same pattern, each a fresh PlayerEntry
                                // from the PlayerEntry overload of Read.
                                TorneVik.Common.PlayerEntry tmpItem = Read(null as TorneVik.Common.PlayerEntry, source);
                                ProtoReader.EndSubItem(token, source);
                                __item.Add(tmpItem);
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            tmpVal = ((object)origTmpVal) == ((object)tmpVal) ? null : tmpVal;
                            if (tmpVal != null) obj.InviteList = tmpVal;
                            break;
                        }
                    case 3:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse(), source);
                            List<string> tmpVal;
                            List<string> origTmpVal = tmpVal = obj.Messages;
                            if (tmpVal == null) tmpVal = new List<string>();
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                // Strings need no sub-item bracket: each field 3 value is read
                                // directly and added in stream order, so three field-3 headers
                                // give three messages in the order sent.
                                tmpVal.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                            tmpVal = ((object)origTmpVal) == ((object)tmpVal) ? null : tmpVal;
                            if (tmpVal != null) obj.Messages = tmpVal;
                            break;
                        }
                    default:
                        {
                            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse(), source);
                            source.SkipField();
                            break;
                        }
                }
            }
            // As in the other readers, an empty message returns a new instance whose lists are as
            // the constructor left them.
            if (obj == null) ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse(), source);
            return obj;
        }
    }
}
