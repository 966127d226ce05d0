/*
 * Decodes protobuf wire data into a GameGetResponse and into the Response<GameGetResponse> wrapper
 * that carries one, and encodes that wrapper back out, as one slice of a partial TypeModel whose
 * other Read and Write overloads handle the nested types. Each Read loops over field headers,
 * switches on the field number, merges into the instance it was handed or creates one on first
 * need, and always returns a non-null object. Nested messages are bracketed by StartSubItem and
 * EndSubItem so the inner Read stops at the sub-message boundary. The wrapper's Write emits Error,
 * IsSuccess, Trace and Data as fields 1, 2, 3 and 101, and the wrapper's Read takes the same
 * numbers apart, handing field 101 to the GameGetResponse Read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges fields from the current message into value, which may be null or an existing
        /// instance; fields absent from the stream keep whatever value already held, so passing an
        /// existing object performs a protobuf merge rather than a fresh decode.
        /// </summary>
        private static TorneVik.Dice.Common.GameGetResponse Read(TorneVik.Dice.Common.GameGetResponse value, ProtoReader source)
        {
            int num;
            // ReadFieldHeader yields the next field number, or zero at the end of the message or
            // sub-message, which ends the loop; a field number that repeats later in the stream
            // simply runs its case again.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                SubItemToken token;
                switch (num)
                {
                    case 1: {
                        // The target is created only when the first field arrives, and NoteObject
                        // registers the new instance with the reader before any nested data is
                        // read into it; every case repeats this guard because any field can be the
                        // first one.
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // The current Game is handed to the nested Read so an incoming sub-message
                        // merges into it instead of replacing it.
                        TorneVik.Dice.Common.GameDto __tmp12 = value.Game;
                        token = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.GameDto tmp12 = Read(__tmp12, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Dice.Common.GameDto val12 = tmp12;
                        // Only a non-null result is stored, so a Game already present is never
                        // overwritten with null.
                        if (val12 != null) value.Game = val12;
                        break;
                    }
                    case 2: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Repeated MessageDto entries are appended to the existing Messages list
                        // when there is one, otherwise to a new List; originalValue32 remembers
                        // which case applied.
                        IList<TorneVik.Dice.Common.MessageDto> __tmp13 = value.Messages;
                        IList<TorneVik.Dice.Common.MessageDto> originalValue32 = __tmp13;
                        if (__tmp13 == null) __tmp13 = new List<TorneVik.Dice.Common.MessageDto>();
                        // The field number is kept so TryReadFieldHeader can keep consuming
                        // consecutive entries of this same field in one pass and stop, without
                        // consuming it, at the first header with a different number.
                        int __fieldNumber13 = source.FieldNumber;
                        do
                        {
                            IList<TorneVik.Dice.Common.MessageDto> tmp13 = __tmp13;
                            token = ProtoReader.StartSubItem(source);
                            // Each element is decoded from null, so every list entry is a new
                            // MessageDto rather than a merge into an earlier one.
                            TorneVik.Dice.Common.MessageDto tmp12 = Read((TorneVik.Dice.Common.MessageDto)null, source);
                            ProtoReader.EndSubItem(token, source);
                            tmp13.Add(tmp12);
                        } while (source.TryReadFieldHeader(__fieldNumber13));
                        // When the items went into the list the property already held, that list
                        // is already updated in place and nothing is reassigned; only a newly
                        // built list is stored. For example, with Messages null and three entries
                        // on the wire, a new list of three is assigned; with an existing list of
                        // two, it grows to five.
                        IList<TorneVik.Dice.Common.MessageDto> val13 = object.ReferenceEquals(originalValue32, __tmp13) ? null : __tmp13;
                        if (val13 != null) value.Messages = val13;
                        break;
                    }
                    case 3: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Plain int fields are overwritten by whatever value the stream carries
                        // for them, including zero.
                        int tmp32 = source.ReadInt32();
                        value.GlobalBonusRollCount = tmp32;
                        break;
                    }
                    case 4: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        int tmp34 = source.ReadInt32();
                        value.BonusRollCount = tmp34;
                        break;
                    }
                    case 5: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        int tmp36 = source.ReadInt32();
                        value.MessageCount = tmp36;
                        break;
                    }
                    case 6: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Nullable int fields become non-null as soon as the field appears on the
                        // wire, even when the value read is zero; if the field never appears, the
                        // property keeps its earlier value.
                        int? tmp39 = source.ReadInt32();
                        value.ProjectedScore = tmp39;
                        break;
                    }
                    case 7: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        string tmp40 = source.ReadString();
                        // Strings are assigned only when ReadString returns non-null, so an
                        // existing Prompt is never cleared by this path.
                        if (tmp40 != null) value.Prompt = tmp40;
                        break;
                    }
                    case 8: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // CompletedAchievements follows the same append-or-create rule as
                        // Messages: entries are added to an existing list in place, and only a new
                        // list is assigned back.
                        IList<TorneVik.Common.AchievementWithProgress> __tmp42 = value.CompletedAchievements;
                        IList<TorneVik.Common.AchievementWithProgress> originalValue41 = __tmp42;
                        if (__tmp42 == null) __tmp42 = new List<TorneVik.Common.AchievementWithProgress>();
                        int __fieldNumber42 = source.FieldNumber;
                        do
                        {
                            IList<TorneVik.Common.AchievementWithProgress> tmp42 = __tmp42;
                            token = ProtoReader.StartSubItem(source);
                            TorneVik.Common.AchievementWithProgress tmp41 = Read((TorneVik.Common.AchievementWithProgress)null, source);
                            ProtoReader.EndSubItem(token, source);
                            tmp42.Add(tmp41);
                        } while (source.TryReadFieldHeader(__fieldNumber42));
                        IList<TorneVik.Common.AchievementWithProgress> val42 = object.ReferenceEquals(originalValue41, __tmp42) ? null : __tmp42;
                        if (val42 != null) value.CompletedAchievements = val42;
                        break;
                    }
                    case 9: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        int? tmp46 = source.ReadInt32();
                        value.SeasonProgress = tmp46;
                        break;
                    }
                    case 10: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        string tmp48 = source.ReadString();
                        if (tmp48 != null) value.SitAndGoNextEntryCommodityKey = tmp48;
                        break;
                    }
                    case 11: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        int? tmp50 = source.ReadInt32();
                        value.SitAndGoNextEntryCommodityQuantity = tmp50;
                        break;
                    }
                    case 12: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Each map entry arrives as its own sub-message holding a key and a list
                        // of RewardModel values; entries go into the existing dictionary when
                        // there is one, otherwise into a new one that is then assigned.
                        Dictionary<string, List<TorneVik.Common.RewardModel>> __tmp52 = value.CommunityEventsPvPRewards;
                        Dictionary<string, List<TorneVik.Common.RewardModel>> originalValue52 = __tmp52;
                        if (__tmp52 == null) __tmp52 = new Dictionary<string, List<TorneVik.Common.RewardModel>>();
                        int __fieldNumber52 = source.FieldNumber;
                        do
                        {
                            Dictionary<string, List<TorneVik.Common.RewardModel>> tmp52 = __tmp52;
                            // A default KeyValuePair is the seed, so each entry is decoded fresh
                            // rather than merged into an earlier one.
                            KeyValuePair<string, List<TorneVik.Common.RewardModel>> tmp51 = default(KeyValuePair<string, List<TorneVik.Common.RewardModel>>);
                            token = ProtoReader.StartSubItem(source);
                            KeyValuePair<string, List<TorneVik.Common.RewardModel>> tmp52_ = Read(tmp51, source);
                            ProtoReader.EndSubItem(token, source);
                            // Dictionary.Add throws ArgumentException when a key is already
                            // present, whether the duplicate comes from the same run of entries,
                            // from a later run of field 12, or from entries the dictionary held
                            // before this read.
                            tmp52.Add(tmp52_.Key, tmp52_.Value);
                        } while (source.TryReadFieldHeader(__fieldNumber52));
                        Dictionary<string, List<TorneVik.Common.RewardModel>> val52 = object.ReferenceEquals(originalValue52, __tmp52) ? null : __tmp52;
                        if (val52 != null) value.CommunityEventsPvPRewards = val52;
                        break;
                    }
                    case 13: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Arrays cannot grow in place, so incoming IncentiveModel entries are
                        // first collected in a list and then joined onto whatever array Incentives
                        // already held.
                        TorneVik.Common.IncentiveModel[] __tmp62 = value.Incentives;
                        TorneVik.Common.IncentiveModel[] val62;
                        List<TorneVik.Common.IncentiveModel> tmp61 = new List<TorneVik.Common.IncentiveModel>();
                        int __fieldNumber62 = source.FieldNumber;
                        do
                        {
                            List<TorneVik.Common.IncentiveModel> tmp62 = tmp61;
                            token = ProtoReader.StartSubItem(source);
                            TorneVik.Common.IncentiveModel tmp61_ = Read((TorneVik.Common.IncentiveModel)null, source);
                            ProtoReader.EndSubItem(token, source);
                            tmp62.Add(tmp61_);
                        } while (source.TryReadFieldHeader(__fieldNumber62));
                        // With no existing array, the result is exactly the entries just read.
                        if (__tmp62 == null) { val62 = tmp61.ToArray(); }
                        else
                        {
                            // Existing items keep their positions and new ones follow them. For
                            // example, an old array of length 2 plus 3 new entries gives a new
                            // array of length 5, with the old items at indexes 0 and 1 and the new
                            // ones at 2 through 4.
                            int oldLen62 = __tmp62.Length;
                            int origLen62 = oldLen62;
                            val62 = new TorneVik.Common.IncentiveModel[oldLen62 + tmp61.Count];
                            if (origLen62 != 0) { __tmp62.CopyTo(val62, 0); }
                            tmp61.CopyTo(val62, origLen62);
                        }
                        // val62 is non-null on both branches, so Incentives is always replaced by
                        // the newly built array here.
                        if (val62 != null) value.Incentives = val62;
                        break;
                    }
                    case 14: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        TorneVik.Dice.Common.DicePvPStatisticsDocument __tmp70 = value.PvpStatistics;
                        token = ProtoReader.StartSubItem(source);
                        // PvpStatistics is merged like Game: the existing document is passed in
                        // and the result stored only when non-null.
                        TorneVik.Dice.Common.DicePvPStatisticsDocument tmp70 = Read(__tmp70, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Dice.Common.DicePvPStatisticsDocument val70 = tmp70;
                        if (val70 != null) value.PvpStatistics = val70;
                        break;
                    }
                    case 15: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        TorneVik.Common.EndGameRewardContext __tmp71 = value.EndGameRewardContext;
                        token = ProtoReader.StartSubItem(source);
                        // EndGameRewardContext follows the same merge-then-assign-if-non-null
                        // pattern as the other single nested messages.
                        TorneVik.Common.EndGameRewardContext tmp71 = Read(__tmp71, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Common.EndGameRewardContext val71 = tmp71;
                        if (val71 != null) value.EndGameRewardContext = val71;
                        break;
                    }
                    // No case handles field 16, so that field number falls through to the default
                    // branch and is skipped.
                    case 17: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        TorneVik.Dice.Common.EndGameRewardsDto __tmp72 = value.EndGameRewards;
                        token = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.EndGameRewardsDto tmp72 = Read(__tmp72, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Dice.Common.EndGameRewardsDto val72 = tmp72;
                        if (val72 != null) value.EndGameRewards = val72;
                        break;
                    }
                    // Unrecognised field numbers still cause the target to be created, so a
                    // message made only of unknown fields decodes to an empty GameGetResponse
                    // rather than null.
                    default: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // SkipField consumes the unknown field according to its wire type so the
                        // loop stays aligned with the next header.
                        source.SkipField();
                        break;
                    }
                }
            }
            // Reached when the message held no fields at all, such as a zero-length sub-message; a
            // fresh empty instance is returned so callers never receive null.
            if (object.ReferenceEquals(value, null))
            {
                TorneVik.Dice.Common.GameGetResponse tmp = new TorneVik.Dice.Common.GameGetResponse();
                ProtoReader.NoteObject(tmp, source);
                value = tmp;
            }
            return value;
        }

        /// <summary>
        /// Writes the wrapper's fields in ascending order: Error as field 1, IsSuccess as field 2,
        /// Trace as field 3 and Data as field 101, each nested message framed as a length-delimited
        /// sub-item.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> value, ProtoWriter dest)
        {
            // Only the exact closed generic type is accepted; a derived type makes
            // ThrowUnexpectedSubtype raise an exception before anything is written.
            if (value.GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>), value.GetType());
            TorneVik.Common.Error __tmp300 = value.Error;
            // Error is written only when present; a null Error leaves field 1 out of the output
            // entirely.
            if (__tmp300 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(__tmp300, dest);
                Write(__tmp300, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // IsSuccess is written unconditionally as a varint, so a false value still appears on
            // the wire.
            bool __tmp301 = value.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(__tmp301, dest);
            string __tmp302 = value.Trace;
            // A null Trace is left out rather than encoded as an empty string.
            if (__tmp302 != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(__tmp302, dest);
            }
            TorneVik.Dice.Common.GameGetResponse __tmp303 = value.Data;
            if (__tmp303 != null)
            {
                // Data is framed as a sub-item and encoded by the GameGetResponse Write overload;
                // the wrapper's Read decodes field 101 with the Read defined above.
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(__tmp303, dest);
                Write(__tmp303, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Mirrors the wrapper's Write: fields 1, 2, 3 and 101 fill Error, IsSuccess, Trace and
        /// Data, and any other field number is skipped.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> value, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                SubItemToken token;
                switch (num)
                {
                    case 1: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> tmp = new TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // The existing Error is passed to its Read so incoming data merges into
                        // it, and only a non-null result replaces it.
                        TorneVik.Common.Error __tmp295 = value.Error;
                        token = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Error tmp295 = Read(__tmp295, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Common.Error val295 = tmp295;
                        if (val295 != null) value.Error = val295;
                        break;
                    }
                    case 2: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> tmp = new TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // IsSuccess is overwritten whenever field 2 appears, with no null check
                        // because bool has no null state.
                        bool __tmp300 = source.ReadBoolean();
                        value.IsSuccess = __tmp300;
                        break;
                    }
                    case 3: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> tmp = new TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        string tmp302 = source.ReadString();
                        // As in GameGetResponse, a null string result leaves the existing Trace
                        // untouched.
                        if (tmp302 != null) value.Trace = tmp302;
                        break;
                    }
                    case 101: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> tmp = new TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // The existing Data is handed to the GameGetResponse Read above, so
                        // repeated occurrences of field 101 merge into one payload rather than
                        // replacing it.
                        TorneVik.Dice.Common.GameGetResponse __tmp303 = value.Data;
                        token = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.GameGetResponse tmp303 = Read(__tmp303, source);
                        ProtoReader.EndSubItem(token, source);
                        TorneVik.Dice.Common.GameGetResponse val303 = tmp303;
                        if (val303 != null) value.Data = val303;
                        break;
                    }
                    // Field numbers outside 1, 2, 3 and 101 are skipped after the wrapper has been
                    // created.
                    default: {
                        if (object.ReferenceEquals(value, null))
                        {
                            TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> tmp = new TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>();
                            ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        source.SkipField();
                        break;
                    }
                }
            }
            // An empty wrapper message still yields a new Response instance, with Data left as the
            // constructor set it.
            if (object.ReferenceEquals(value, null))
            {
                TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse> tmp = new TorneVik.Common.Response<TorneVik.Dice.Common.GameGetResponse>();
                ProtoReader.NoteObject(tmp, source);
                value = tmp;
            }
            return value;
        }
    }
}
