/*
 * Converts sit-and-go player entries, rank rewards, single rewards and the response envelopes that
 * carry them to and from protocol buffer wire format, using protobuf-net's low-level ProtoWriter
 * and ProtoReader. Each Write overload emits its fields in ascending field number and wraps every
 * nested object in a sub-item, calling the matching Write overload for the child. Each Read
 * overload loops over field headers until the reader reports the end of the current message,
 * dispatches on the field number and recurses into the matching Read overload between StartSubItem
 * and EndSubItem. Reads create their target lazily and register it with NoteObject, so a caller
 * may pass an existing object to merge into or null to get a new one; either way a non-null object
 * comes back. Enum values pass through explicit switch tables in both directions, so the wire
 * numbers are fixed by these tables and not by the enum's underlying values.
 */
namespace Dice.Client
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf.Meta;
    using TorneVik.Common;
    using ProtoBuf;

    /// <summary>
    /// Protocol buffer serializer for the Dice model types.
    /// </summary>
    public sealed partial class Serializers : TypeModel
    {
        #region Methods

        /// <summary>
        /// Reads a response envelope whose payload is a sit-and-go list: field 1 is the Error, 2
        /// IsSuccess, 3 Trace and 101 the Data payload; fields may arrive in any order and a later
        /// occurrence of a field overwrites or merges into the earlier one.
        /// </summary>
        private static Response<SitAndGoListModel> Read(Response<SitAndGoListModel> instance, ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns zero once the current message or sub-item is exhausted,
            // which is the only normal way out of this loop.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken subItemToken;
                switch (field)
                {
                    case 1:
                    {
                        // Every branch builds the envelope on first use and registers it with
                        // NoteObject right away, before any nested read, so the reader's reference
                        // tracking knows the object that owns what follows.
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoListModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        Error currentError = instance.Error;
                        // StartSubItem reads the length prefix and confines the reader to the
                        // nested message; EndSubItem then checks that exactly that many bytes were
                        // consumed and returns to the outer message.
                        subItemToken = ProtoReader.StartSubItem(reader);
                        // The current Error is passed in, so a second field 1 on the wire merges
                        // into the Error read from the first instead of replacing it.
                        Error error = Read(currentError, reader);
                        ProtoReader.EndSubItem(subItemToken, reader);
                        // Only a non-null result is stored, so a null from the nested read leaves
                        // any existing Error in place.
                        if ((object) error != null)
                            instance.Error = error;
                        break;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoListModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // IsSuccess is a value type and is assigned unconditionally, so the last
                        // field 2 seen wins.
                        bool flag = reader.ReadBoolean();
                        instance.IsSuccess = flag;
                        break;
                    }
                    case 3:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoListModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        string str = reader.ReadString();
                        // A null string is ignored, leaving any Trace already on the instance.
                        if (str != null)
                            instance.Trace = str;
                        break;
                    }
                    case 101:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoListModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Like the Error branch, the existing Data object is handed to the nested
                        // read so repeated field 101 records merge into one payload.
                        SitAndGoListModel currentData = instance.Data;
                        subItemToken = ProtoReader.StartSubItem(reader);
                        SitAndGoListModel sitAndGoListModel = Read(currentData, reader);
                        ProtoReader.EndSubItem(subItemToken, reader);
                        if ((object) sitAndGoListModel != null)
                            instance.Data = sitAndGoListModel;
                        break;
                    }
                    default:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoListModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Unknown field numbers are consumed and discarded, so a message
                        // containing only unrecognised fields still produces an envelope with
                        // default members.
                        reader.SkipField();
                        break;
                    }
                }
            }
            // Reached when the message had no fields at all, for example a zero-length sub-item;
            // callers therefore never receive null.
            if (instance == null)
            {
                instance = new Response<SitAndGoListModel>();
                ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }

        /// <summary>
        /// Writes the entries model; instance must be non-null because GetType is called on it
        /// first, which throws NullReferenceException for null.
        /// </summary>
        private static void Write(SitAndGoPlayerEntriesModel instance, ProtoWriter writer)
        {
            // Only the exact type is accepted; an instance of a derived type fails here instead of
            // being written with just the base members.
            if (instance.GetType() != typeof(SitAndGoPlayerEntriesModel))
                TypeModel.ThrowUnexpectedSubtype(typeof(SitAndGoPlayerEntriesModel), instance.GetType());
            // Entries is written as one field 1 record per player rather than as a single packed
            // block, so a list of three players produces three field 1 headers in a row; a null
            // list writes nothing.
            List<SitAndGoPlayerModel> list = instance.Entries;
            if (list != null)
            {
                foreach (SitAndGoPlayerModel sitAndGoPlayerModel in list)
                {
                    // WireType.String marks a length-delimited value; StartSubItem reserves room
                    // for the length and EndSubItem fills it in after the nested Write has emitted
                    // the player's fields.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken subItemToken = ProtoWriter.StartSubItem(sitAndGoPlayerModel, writer);
                    // Null elements are not filtered out before this call.
                    Serializers.Write(sitAndGoPlayerModel, writer);
                    ProtoWriter.EndSubItem(subItemToken, writer);
                }
            }
            // Version goes to field 2 only when non-null, so a null Version leaves the reader's
            // value untouched on the other side.
            string str = instance.Version;
            if (str != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(str, writer);
            }
        }

        /// <summary>
        /// Reads the entries model, merging into the given instance when one is passed; field 1
        /// records are appended to Entries and field 2 sets Version.
        /// </summary>
        private static SitAndGoPlayerEntriesModel Read(SitAndGoPlayerEntriesModel instance, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerEntriesModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // The list already on the instance is remembered so the code can tell
                        // afterwards whether it appended in place or built a new list that still
                        // has to be stored.
                        List<SitAndGoPlayerModel> list = instance.Entries;
                        List<SitAndGoPlayerModel> existing = list;
                        if (list == null)
                            list = new List<SitAndGoPlayerModel>();
                        // The current field number is captured so TryReadFieldHeader consumes the
                        // next header only when it is another field 1; any other header is left
                        // for the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
                            // Each element is read from null, so every record becomes a new player
                            // object rather than merging into a previous one.
                            SitAndGoPlayerModel sitAndGoPlayerModel = Read((SitAndGoPlayerModel) null, reader);
                            ProtoReader.EndSubItem(subItemToken, reader);
                            list.Add(sitAndGoPlayerModel);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // If the instance already had a list, items were added to it directly and
                        // nothing needs assigning; only a newly created list is stored. With
                        // Entries null and two records, a new two-item list is set; with one
                        // existing entry, the list grows to three in place.
                        existing = (object) existing == (object) list ? null : list;
                        if (existing != null)
                        {
                            instance.Entries = existing;
                            break;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerEntriesModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // A null string is skipped so Version keeps its prior value.
                        string str = reader.ReadString();
                        if (str != null)
                            instance.Version = str;
                        break;
                    }
                    default:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerEntriesModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Unrecognised fields are skipped but still force the instance into
                        // existence.
                        reader.SkipField();
                        break;
                    }
                }
            }
            // An empty message still yields a new, registered entries model.
            if (instance == null)
            {
                instance = new SitAndGoPlayerEntriesModel();
                ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }

        /// <summary>
        /// Writes a response envelope whose payload is the entries model, using the same field
        /// layout that the Read overloads for envelopes expect: Error at 1, IsSuccess at 2, Trace
        /// at 3 and Data at 101.
        /// </summary>
        private static void Write(Response<SitAndGoPlayerEntriesModel> instance, ProtoWriter writer)
        {
            // The same exact-type rule applies; passing null throws before anything is written.
            if (instance.GetType() != typeof(Response<SitAndGoPlayerEntriesModel>))
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<SitAndGoPlayerEntriesModel>), instance.GetType());
            Error error = instance.Error;
            SubItemToken subItemToken;
            // A null Error is simply omitted, so a successful response normally carries no field
            // 1.
            if ((object) error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                subItemToken = ProtoWriter.StartSubItem(error, writer);
                Serializers.Write(error, writer);
                ProtoWriter.EndSubItem(subItemToken, writer);
            }
            // IsSuccess is always written, even when false, so every envelope from this writer
            // contains field 2.
            bool flag = instance.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(flag, writer);
            string str = instance.Trace;
            if (str != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(str, writer);
            }
            // The payload is nested under field 101 and serialized by the entries Write overload
            // above, which in turn writes each player.
            SitAndGoPlayerEntriesModel data = instance.Data;
            if ((object) data != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                subItemToken = ProtoWriter.StartSubItem(data, writer);
                Serializers.Write(data, writer);
                ProtoWriter.EndSubItem(subItemToken, writer);
            }
        }

        /// <summary>
        /// Mirrors the list-envelope Read, differing only in the payload type read for field 101;
        /// the same lazy creation, merge and skip rules apply.
        /// </summary>
        private static Response<SitAndGoPlayerEntriesModel> Read(Response<SitAndGoPlayerEntriesModel> instance, ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken subItemToken;
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoPlayerEntriesModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // The existing Error is passed to the nested read so repeated field 1
                        // records merge.
                        Error currentError = instance.Error;
                        subItemToken = ProtoReader.StartSubItem(reader);
                        Error error = Read(currentError, reader);
                        ProtoReader.EndSubItem(subItemToken, reader);
                        if ((object) error != null)
                            instance.Error = error;
                        break;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoPlayerEntriesModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        bool flag = reader.ReadBoolean();
                        instance.IsSuccess = flag;
                        break;
                    }
                    case 3:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoPlayerEntriesModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // A null string leaves Trace as it was.
                        string str = reader.ReadString();
                        if (str != null)
                            instance.Trace = str;
                        break;
                    }
                    case 101:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoPlayerEntriesModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // The existing payload is reused, so repeated field 101 records keep
                        // appending to the same Entries list through the entries Read.
                        SitAndGoPlayerEntriesModel currentData = instance.Data;
                        subItemToken = ProtoReader.StartSubItem(reader);
                        SitAndGoPlayerEntriesModel playerEntriesModel = Read(currentData, reader);
                        ProtoReader.EndSubItem(subItemToken, reader);
                        if ((object) playerEntriesModel != null)
                            instance.Data = playerEntriesModel;
                        break;
                    }
                    default:
                    {
                        if (instance == null)
                        {
                            instance = new Response<SitAndGoPlayerEntriesModel>();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Unknown fields are discarded after the envelope has been created.
                        reader.SkipField();
                        break;
                    }
                }
            }
            // Empty input produces a fresh envelope rather than null.
            if (instance == null)
            {
                instance = new Response<SitAndGoPlayerEntriesModel>();
                ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }

        /// <summary>
        /// Writes one player entry: user id, room id, entry date, status, optional rank and entry
        /// count, score, won rewards, tier metadata and the reward inbox id, as fields 1 to 10 in
        /// order.
        /// </summary>
        private static void Write(SitAndGoPlayerModel instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(SitAndGoPlayerModel))
                TypeModel.ThrowUnexpectedSubtype(typeof(SitAndGoPlayerModel), instance.GetType());
            // UserId is a plain int and always written, including zero.
            int userId = instance.UserId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(userId, writer);
            string roomId = instance.RoomId;
            if (roomId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(roomId, writer);
            }
            // The date is handed to BclHelpers, which writes it as a nested length-delimited
            // value; that is why the header uses WireType.String and not Variant.
            DateTime entryDate = instance.EntryDate;
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            BclHelpers.WriteDateTime(entryDate, writer);
            // The header is written first and the switch then supplies the number, so for example
            // Completed goes out as 2 and Results as 6.
            SitAndGoStatus status = instance.Status;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            switch (status)
            {
                case SitAndGoStatus.Playing:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case SitAndGoStatus.WaitingForPlayers:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case SitAndGoStatus.Completed:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case SitAndGoStatus.Hidden:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case SitAndGoStatus.Active:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case SitAndGoStatus.InProgress:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case SitAndGoStatus.Results:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                // Any value outside the seven named members, such as an integer cast to
                // SitAndGoStatus, makes ThrowEnumException throw, so no invalid number reaches the
                // wire.
                default:
                    ProtoWriter.ThrowEnumException(writer, status);
                    break;
            }
            // Rank is written only when it has a value: a Rank of 0 produces field 5 with 0, while
            // a null Rank produces nothing, so the reader can tell the two apart.
            int? rank = instance.Rank;
            if (rank.HasValue)
            {
                int value = rank.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            // The same nullable local is reused for NumEntries, which follows the same rule under
            // field 6.
            rank = instance.NumEntries;
            if (rank.HasValue)
            {
                int value = rank.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
            // Score is a long and is always written, including zero.
            long score = instance.Score;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt64(score, writer);
            // Each reward becomes its own field 8 record, nested through the reward Write
            // overload; a null list writes nothing.
            IList<SitAndGoReward> rewardsWon = instance.RewardsWon;
            SubItemToken subItemToken;
            if (rewardsWon != null)
            {
                foreach (SitAndGoReward sitAndGoReward in rewardsWon)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                    subItemToken = ProtoWriter.StartSubItem(sitAndGoReward, writer);
                    Serializers.Write(sitAndGoReward, writer);
                    ProtoWriter.EndSubItem(subItemToken, writer);
                }
            }
            // Tier metadata is written as a nested message under field 9 only when present.
            SitAndGoTierMetadataModel sitAndGoTier = instance.SitAndGoTier;
            if ((object) sitAndGoTier != null)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                subItemToken = ProtoWriter.StartSubItem(sitAndGoTier, writer);
                Serializers.Write(sitAndGoTier, writer);
                ProtoWriter.EndSubItem(subItemToken, writer);
            }
            // The inbox id goes to field 10 only when non-null.
            string wonRewardInboxId = instance.RewardsWonRewardInboxId;
            if (wonRewardInboxId != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                ProtoWriter.WriteString(wonRewardInboxId, writer);
            }
        }

        /// <summary>
        /// Reads one player entry, merging into the given instance or creating one when the first
        /// header arrives.
        /// </summary>
        private static SitAndGoPlayerModel Read(SitAndGoPlayerModel instance, ProtoReader reader)
        {
            // The decoded status is kept in this local across loop iterations; it only reaches the
            // instance when a field 4 header is read, so a message without field 4 leaves Status
            // as it was.
            SitAndGoStatus sitAndGoStatus = SitAndGoStatus.Playing;
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        int userId = reader.ReadInt32();
                        instance.UserId = userId;
                        break;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        string roomId = reader.ReadString();
                        if (roomId != null)
                        {
                            instance.RoomId = roomId;
                            break;
                        }
                        break;
                    }
                    case 3:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // BclHelpers reads the nested value written by WriteDateTime; the header's
                        // wire type must match what the writer used.
                        DateTime entryDate = BclHelpers.ReadDateTime(reader);
                        instance.EntryDate = entryDate;
                        break;
                    }
                    case 4:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        int statusValue = reader.ReadInt32();
                        // The switch is the inverse of the one in Write: 3 becomes Hidden, 6
                        // Results, and a number such as 9 makes ThrowEnumException throw, so the
                        // assignment below never runs with an unmapped value.
                        switch (statusValue)
                        {
                            case 0:
                                sitAndGoStatus = SitAndGoStatus.Playing;
                                break;
                            case 1:
                                sitAndGoStatus = SitAndGoStatus.WaitingForPlayers;
                                break;
                            case 2:
                                sitAndGoStatus = SitAndGoStatus.Completed;
                                break;
                            case 3:
                                sitAndGoStatus = SitAndGoStatus.Hidden;
                                break;
                            case 4:
                                sitAndGoStatus = SitAndGoStatus.Active;
                                break;
                            case 5:
                                sitAndGoStatus = SitAndGoStatus.InProgress;
                                break;
                            case 6:
                                sitAndGoStatus = SitAndGoStatus.Results;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(SitAndGoStatus), statusValue);
                                break;
                        }
                        instance.Status = sitAndGoStatus;
                        break;
                    }
                    case 5:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Any field 5 on the wire sets Rank to a value, so a wire 0 becomes Rank
                        // 0; when the field is absent Rank is not touched.
                        int? nullable = new int?(reader.ReadInt32());
                        instance.Rank = nullable;
                        break;
                    }
                    case 6:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // NumEntries follows the same rule under field 6.
                        int? nullable = new int?(reader.ReadInt32());
                        instance.NumEntries = nullable;
                        break;
                    }
                    case 7:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Score is read as a 64-bit integer, matching the WriteInt64 used for
                        // field 7.
                        long score = reader.ReadInt64();
                        instance.Score = score;
                        break;
                    }
                    case 8:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // RewardsWon is typed as IList; when the instance has none, a List is
                        // created and stored afterwards, otherwise records are appended to the
                        // existing list in place.
                        IList<SitAndGoReward> rewardsWon = instance.RewardsWon;
                        IList<SitAndGoReward> existing = rewardsWon;
                        if (rewardsWon == null)
                            rewardsWon = new List<SitAndGoReward>();
                        // Captures field 8 so consecutive reward records are read in one pass; a
                        // different header ends the batch and is handled by the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
                            SitAndGoReward sitAndGoReward = Read((SitAndGoReward) null, reader);
                            ProtoReader.EndSubItem(subItemToken, reader);
                            rewardsWon.Add(sitAndGoReward);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        // The new list is assigned only when it was created here, exactly as with
                        // Entries.
                        existing = (object) existing == (object) rewardsWon ? null : rewardsWon;
                        if (existing != null)
                        {
                            instance.RewardsWon = existing;
                            break;
                        }
                        break;
                    }
                    case 9:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // The existing tier object is passed into the nested read so repeated
                        // field 9 records merge into it.
                        SitAndGoTierMetadataModel tierMetadataModel = instance.SitAndGoTier;
                        SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
                        SitAndGoTierMetadataModel readTierMetadataModel = Read(tierMetadataModel, reader);
                        ProtoReader.EndSubItem(subItemToken, reader);
                        // Only a non-null result replaces the tier.
                        if ((object) readTierMetadataModel != null)
                        {
                            instance.SitAndGoTier = readTierMetadataModel;
                            break;
                        }
                        break;
                    }
                    case 10:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // A null string keeps the previous inbox id.
                        string wonRewardInboxId = reader.ReadString();
                        if (wonRewardInboxId != null)
                        {
                            instance.RewardsWonRewardInboxId = wonRewardInboxId;
                            break;
                        }
                        break;
                    }
                    default:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoPlayerModel();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Unknown fields are skipped after the player has been created.
                        reader.SkipField();
                        break;
                    }
                }
            }
            // An empty sub-item still yields a registered player object.
            if (instance == null)
            {
                instance = new SitAndGoPlayerModel();
                ProtoReader.NoteObject(instance, reader);
            }
            return instance;
        }

        /// <summary>
        /// Writes a rank reward: its rewards as repeated field 1 records, the rank threshold as
        /// field 2 and the rank method as field 3.
        /// </summary>
        private static void Write(SitAndGoRankReward instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(SitAndGoRankReward))
                TypeModel.ThrowUnexpectedSubtype(typeof(SitAndGoRankReward), instance.GetType());
            // Each reward is nested separately through the reward Write overload; a null list
            // writes nothing.
            List<SitAndGoReward> list = instance.Rewards;
            if (list != null)
            {
                foreach (SitAndGoReward sitAndGoReward in list)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken subItemToken = ProtoWriter.StartSubItem(sitAndGoReward, writer);
                    Serializers.Write(sitAndGoReward, writer);
                    ProtoWriter.EndSubItem(subItemToken, writer);
                }
            }
            // The threshold is always written, including zero.
            int rankThreshold = instance.RankThreshold;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rankThreshold, writer);
            LeaderboardRankMethod rankMethod = instance.RankMethod;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            // The header is already written, so the switch only chooses the number: Fixed 0,
            // Percentage 1, Count 2, Rank 3; any other value throws through ThrowEnumException.
            switch (rankMethod)
            {
                case LeaderboardRankMethod.Fixed:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case LeaderboardRankMethod.Percentage:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case LeaderboardRankMethod.Count:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case LeaderboardRankMethod.Rank:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(writer, rankMethod);
                    break;
            }
        }

        /// <summary>
        /// Reads a rank reward, merging into the given instance when one is passed.
        /// </summary>
        private static SitAndGoRankReward Read(SitAndGoRankReward instance, ProtoReader reader)
        {
            // The local method is only copied to the instance when field 3 is read, so RankMethod
            // stays as it was when field 3 is absent.
            LeaderboardRankMethod rankMethod = LeaderboardRankMethod.Fixed;
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoRankReward();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Rewards is merged like the other repeated fields: appended in place when
                        // a list exists, otherwise built here and assigned once the run of field 1
                        // records ends.
                        List<SitAndGoReward> list = instance.Rewards;
                        List<SitAndGoReward> existing = list;
                        if (list == null)
                            list = new List<SitAndGoReward>();
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
                            // Each reward is read from null, so every record becomes a separate
                            // object.
                            SitAndGoReward sitAndGoReward = Read((SitAndGoReward) null, reader);
                            ProtoReader.EndSubItem(subItemToken, reader);
                            list.Add(sitAndGoReward);
                        } while (reader.TryReadFieldHeader(fieldNumber));
                        existing = (object) existing == (object) list ? null : list;
                        if (existing != null)
                        {
                            instance.Rewards = existing;
                            break;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoRankReward();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // The threshold is overwritten by each field 2 seen, so the last one wins.
                        int rankThreshold = reader.ReadInt32();
                        instance.RankThreshold = rankThreshold;
                        break;
                    }
                    case 3:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoRankReward();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        int rankMethodValue = reader.ReadInt32();
                        // Inverse of the write table: 1 becomes Percentage and 3 Rank; any other
                        // number throws before the instance is touched.
                        switch (rankMethodValue)
                        {
                            case 0:
                                rankMethod = LeaderboardRankMethod.Fixed;
                                break;
                            case 1:
                                rankMethod = LeaderboardRankMethod.Percentage;
                                break;
                            case 2:
                                rankMethod = LeaderboardRankMethod.Count;
                                break;
                            case 3:
                                rankMethod = LeaderboardRankMethod.Rank;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(LeaderboardRankMethod), rankMethodValue);
                                break;
                        }
                        instance.RankMethod = rankMethod;
                        break;
                    }
                    default:
                    {
                        if (instance == null)
                        {
                            instance = new SitAndGoRankReward();
                            ProtoReader.NoteObject(instance, reader);
                        }
                        // Unknown fields are discarded after creating the instance.
                        reader.SkipField();
                        break;
                    }
                }
            }
            // An empty message yields a new rank reward instead of null.
            if (instance == null)
            {
                instance = new SitAndGoRankReward();
                ProtoReader.NoteObject(instance, reader);
            }

            return instance;
        }

        /// <summary>
        /// Writes a single reward: the commodity key at field 1, the quantity at field 2 and the
        /// category and commodity-category keys at fields 3 and 4.
        /// </summary>
        private static void Write(SitAndGoReward instance, ProtoWriter writer)
        {
            if (instance.GetType() != typeof(SitAndGoReward))
                TypeModel.ThrowUnexpectedSubtype(typeof(SitAndGoReward), instance.GetType());
            // Each string field is omitted when null, so a reader leaves the matching member
            // untouched.
            string commodityKey = instance.CommodityKey;
            if (commodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(commodityKey, writer);
            }
            // Quantity is a plain int and always written, so a zero quantity still appears as
            // field 2 on the wire.
            int quantity = instance.Quantity;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(quantity, writer);
            string categoryKey = instance.CategoryKey;
            if (categoryKey != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(categoryKey, writer);
            }
            string commodityCategoryKey = instance.CommodityCategoryKey;
            if (commodityCategoryKey != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(commodityCategoryKey, writer);
            }
        }

        #endregion
    }
}
