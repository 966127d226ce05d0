/*
 * Converts several dice leaderboard and aid-acceptance message types to and from the protobuf wire
 * format, using protobuf-net's ProtoWriter and ProtoReader as members of the Serializers type
 * model. Each type has a Write that emits its members as numbered fields and a Read that loops
 * over incoming field headers, dispatching on the field number. Nested objects are written between
 * StartSubItem and EndSubItem and read through the matching Read overload, so Write and Read calls
 * recurse down the object graph. The two Response wrappers take fields 1–3 (error, success flag,
 * trace) from their non-generic base and carry their payload in field 101. Read methods merge into
 * an instance they are given, create one lazily otherwise, and skip unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;

namespace Dice.Client 
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Serializes a wrapper whose payload is a buddies leaderboard response. obj must be
        /// non-null, because its GetType is called first.
        /// </summary>
        private static void Write(Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse> obj, ProtoWriter dest)
        {
            // Only the exact closed generic type is accepted; this Write knows only the members
            // listed below, so any subclass instance is rejected by the throw that follows.
            if(obj.GetType() != typeof(Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>),obj.GetType());
            }
            {
                // Error, IsSuccess and Trace are declared on the non-generic Response base, hence
                // the cast. A null error writes nothing, so a reader leaves its own Error
                // untouched.
                TorneVik.Common.Error subValue = ((TorneVik.Common.Response)obj).Error;
                if(subValue != null)
                {
                    // Nested messages use the length-delimited String wire type. StartSubItem
                    // opens the sub-item, and EndSubItem closes it with the length once the nested
                    // Write has emitted the Error's own fields, so the token must be passed back
                    // to the same writer.
                    ProtoWriter.WriteFieldHeader(1,WireType.String,dest);
                    SubItemToken subToken_Error = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Error, dest);
                }
            }
            {
                // The success flag is written unconditionally, so false still goes on the wire as
                // field 2 with a varint 0.
                bool subValue = ((TorneVik.Common.Response)obj).IsSuccess;
                ProtoWriter.WriteFieldHeader(2,WireType.Variant,dest);
                ProtoWriter.WriteBoolean(subValue,dest);
            }
            {
                // A null trace is omitted entirely, while an empty string is still written as a
                // zero-length field 3.
                string subValue = ((TorneVik.Common.Response)obj).Trace;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(3,WireType.String,dest);
                    ProtoWriter.WriteString(subValue,dest);
                }
            }
            {
                // The payload sits at field 101, well away from the base fields 1–3, so base and
                // payload numbers cannot collide.
                TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse subValue = ((Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>)obj).Data;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(101,WireType.String,dest);
                    SubItemToken subToken_Data = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Data, dest);
                }
            }
        }
        /// <summary>
        /// Reads a wrapper from the current message or sub-item. When obj is non-null, incoming
        /// fields are merged into it; otherwise an instance is created on the first field seen.
        /// </summary>
        private static Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse> Read(Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse> obj, ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends
            // the loop. Fields are accepted in any order.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        // Every branch creates the object lazily and registers it with the reader
                        // through NoteObject before filling it, so the instance exists however the
                        // fields are ordered.
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The existing Error is handed to the nested Read, so a repeated field 1
                        // merges into it rather than replacing it. A null result leaves the
                        // property as it was.
                        object tmp1 = ((TorneVik.Common.Response)obj).Error;
                        SubItemToken subToken_Error = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Error tmp2 = Read((TorneVik.Common.Error)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Error, source);
                        TorneVik.Common.Error newValue = tmp2;
                        if(newValue != null)
                        {
                            ((TorneVik.Common.Response)obj).Error = newValue;
                        }
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // A later occurrence of field 2 overwrites an earlier one, so the last
                        // value read wins.
                        bool tmp1 = source.ReadBoolean();
                        ((TorneVik.Common.Response)obj).IsSuccess = tmp1;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Trace is assigned only when the reader returns a non-null string.
                        string tmp1 = source.ReadString();
                        if(tmp1 != null)
                        {
                            ((TorneVik.Common.Response)obj).Trace = tmp1;
                        }
                        continue;
                    }
                    case 101:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Existing Data is passed down the same way as Error, so the nested Read
                        // fills the current payload or creates one when it is null.
                        object tmp1 = ((Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>)obj).Data;
                        SubItemToken subToken_Data = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse tmp2 = Read((TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Data, source);
                        TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse newValue = tmp2;
                        if(newValue != null)
                        {
                            ((Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>)obj).Data = newValue;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Unrecognised field numbers are skipped whole, so a sender that adds
                        // fields does not break this reader.
                        source.SkipField();
                        continue;
                    }
                }
            }
            // An empty message still yields a default-constructed instance rather than null. For
            // example, a zero-length sub-item returns a Response with IsSuccess false and no
            // Error, Trace or Data.
            if (obj == null)
            {
                obj = new Response<TorneVik.Dice.Common.BuddiesLeaderboardDiceUserInfoResponse>();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Serializes one leaderboard row: user id, rank, optional display rank, score and the
        /// nested player.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry obj, ProtoWriter dest)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry),obj.GetType());
            }
            {
                // UserId, Rank and Score are always written, even when zero. A zero UserId costs
                // two bytes: the one-byte header for field 1 and a single 0 byte.
                int subValue = ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).UserId;
                ProtoWriter.WriteFieldHeader(1,WireType.Variant,dest);
                ProtoWriter.WriteInt32(subValue,dest);
            }
            {
                long subValue = ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Rank;
                ProtoWriter.WriteFieldHeader(2,WireType.Variant,dest);
                ProtoWriter.WriteInt64(subValue,dest);
            }
            {
                // DisplayRank is nullable. When it is null, no field 3 is emitted, which is how a
                // reader tells "no display rank" apart from 0.
                System.Nullable<long> subValue = ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).DisplayRank;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(3,WireType.Variant,dest);
                    // GetValueOrDefault returns the held value here, because the null case was
                    // excluded just above.
                    ProtoWriter.WriteInt64(subValue.GetValueOrDefault(),dest);
                }
            }
            {
                long subValue = ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Score;
                ProtoWriter.WriteFieldHeader(4,WireType.Variant,dest);
                ProtoWriter.WriteInt64(subValue,dest);
            }
            {
                // Player is nested as a length-delimited sub-message and omitted when null.
                TorneVik.Dice.Common.DiceUserInfo subValue = ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Player;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(5,WireType.String,dest);
                    SubItemToken subToken_Player = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Player, dest);
                }
            }
        }
        /// <summary>
        /// Reads a leaderboard row, merging into obj when one is provided and creating it on the
        /// first field otherwise.
        /// </summary>
        private static TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry Read(TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // A repeated field 1 overwrites UserId; the last value wins, as with Rank
                        // and Score below.
                        int tmp1 = source.ReadInt32();
                        ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).UserId = tmp1;
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                            ProtoReader.NoteObject(obj, source);
                        }
                        long tmp1 = source.ReadInt64();
                        ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Rank = tmp1;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Any occurrence of field 3, including an encoded 0, gives DisplayRank a
                        // value. Only an absent field leaves it null, or at whatever a supplied
                        // obj already held.
                        System.Nullable<long> tmp1 = new System.Nullable<long>(source.ReadInt64());
                        ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).DisplayRank = tmp1;
                        continue;
                    }
                    case 4:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                            ProtoReader.NoteObject(obj, source);
                        }
                        long tmp1 = source.ReadInt64();
                        ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Score = tmp1;
                        continue;
                    }
                    case 5:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The current Player is passed down so the nested Read merges into it. A
                        // null result keeps the existing Player.
                        object tmp1 = ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Player;
                        SubItemToken subToken_Player = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.DiceUserInfo tmp2 = Read((TorneVik.Dice.Common.DiceUserInfo)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Player, source);
                        TorneVik.Dice.Common.DiceUserInfo newValue = tmp2;
                        if(newValue != null)
                        {
                            ((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)obj).Player = newValue;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Unknown fields in a row are skipped, so the row still reads when extra
                        // data is present.
                        source.SkipField();
                        continue;
                    }
                }
            }
            // A row with no fields comes back as a default instance with zero ids and scores and a
            // null DisplayRank.
            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Serializes the leaderboard as repeated field 1, one sub-message per entry, in list
        /// order.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse obj, ProtoWriter dest)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse),obj.GetType());
            }
            {
                System.Collections.Generic.List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> list = ((TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse)obj).Leaderboard;
                // A null list writes nothing, and so does an empty list, so a reader cannot tell
                // the two apart.
                if(list != null)
                {
                    // Elements are not null-checked: a null entry reaches the nested Write, whose
                    // first step calls GetType on it.
                    foreach(TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry subValue in list)
                    {
                        ProtoWriter.WriteFieldHeader(1,WireType.String,dest);
                        SubItemToken subToken_Leaderboard = ProtoWriter.StartSubItem(subValue, dest);
                        Write(subValue,dest);
                        ProtoWriter.EndSubItem(subToken_Leaderboard, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the leaderboard response. Entries for field 1 are accumulated into the list.
        /// </summary>
        private static TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse Read(TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The list found on obj is kept in origOldList so the code can tell
                        // afterwards whether a fresh list had to be created.
                        List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry> newList = ((TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse)obj).Leaderboard, origOldList = newList;
                        newList = newList ?? new List<TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry>();
                        // arrayField records the current field number so the loop keeps consuming
                        // consecutive field-1 entries.
                        int arrayField = source.FieldNumber;
                        do
                        {
                            SubItemToken subToken_Leaderboard = ProtoReader.StartSubItem(source);
                            // Each entry is read with null, so every entry is a new object and is
                            // never merged into an existing one.
                            TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry tmp2 = Read((TorneVik.Dice.Common.LeaderboardDiceUserInfoEntry)null,source);
                            ProtoReader.EndSubItem(subToken_Leaderboard, source);
                            newList.Add(tmp2);
                        } while (source.TryReadFieldHeader(arrayField));
                        // The property is assigned only when a new list was created. For example,
                        // with an existing list of 3 entries and 2 incoming entries, the same list
                        // ends up holding 5; a null list is replaced by a new list holding the 2.
                        // Field-1 runs separated by other fields re-enter this case and append
                        // again.
                        origOldList = (((object)origOldList) == ((object)newList)) ? null : newList;
                        if (origOldList != null)
                        {
                            ((TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse)obj).Leaderboard = origOldList;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        continue;
                    }
                }
            }
            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Same layout as the buddies wrapper above; only the payload type at field 101 differs.
        /// </summary>
        private static void Write(Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> obj, ProtoWriter dest)
        {
            if(obj.GetType() != typeof(Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>),obj.GetType());
            }
            {
                // A null Error is skipped; otherwise it is nested as field 1.
                TorneVik.Common.Error subValue = ((TorneVik.Common.Response)obj).Error;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(1,WireType.String,dest);
                    SubItemToken subToken_Error = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Error, dest);
                }
            }
            {
                // IsSuccess is always emitted, including false.
                bool subValue = ((TorneVik.Common.Response)obj).IsSuccess;
                ProtoWriter.WriteFieldHeader(2,WireType.Variant,dest);
                ProtoWriter.WriteBoolean(subValue,dest);
            }
            {
                string subValue = ((TorneVik.Common.Response)obj).Trace;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(3,WireType.String,dest);
                    ProtoWriter.WriteString(subValue,dest);
                }
            }
            {
                // The simple leaderboard payload goes to field 101 only when present.
                TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse subValue = ((Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>)obj).Data;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(101,WireType.String,dest);
                    SubItemToken subToken_Data = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Data, dest);
                }
            }
        }
        /// <summary>
        /// Reads the simple-leaderboard wrapper with the same merge-or-create rules as the buddies
        /// wrapper.
        /// </summary>
        private static Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> Read(Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse> obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Existing Error is merged into rather than replaced.
                        object tmp1 = ((TorneVik.Common.Response)obj).Error;
                        SubItemToken subToken_Error = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Error tmp2 = Read((TorneVik.Common.Error)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Error, source);
                        TorneVik.Common.Error newValue = tmp2;
                        if(newValue != null)
                        {
                            ((TorneVik.Common.Response)obj).Error = newValue;
                        }
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        bool tmp1 = source.ReadBoolean();
                        ((TorneVik.Common.Response)obj).IsSuccess = tmp1;
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string tmp1 = source.ReadString();
                        if(tmp1 != null)
                        {
                            ((TorneVik.Common.Response)obj).Trace = tmp1;
                        }
                        continue;
                    }
                    case 101:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The current Data is passed to the nested Read, so leaderboard entries
                        // from several field-101 occurrences accumulate in one list.
                        object tmp1 = ((Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>)obj).Data;
                        SubItemToken subToken_Data = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse tmp2 = Read((TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Data, source);
                        TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse newValue = tmp2;
                        if(newValue != null)
                        {
                            ((Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>)obj).Data = newValue;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            obj = new Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        continue;
                    }
                }
            }
            // A message with no fields returns a new, empty wrapper.
            if (obj == null)
            {
                obj = new Response<TorneVik.Dice.Common.SimpleDiceUserInfoLeaderboardResponse>();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Serializes the request ids as repeated string field 1, in array order.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.AcceptAidRequest obj, ProtoWriter dest)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.AcceptAidRequest))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.AcceptAidRequest),obj.GetType());
            }
            {
                string[] list = ((TorneVik.Dice.Common.AcceptAidRequest)obj).RequestIds;
                if(list != null)
                {
                    for (int i = 0 ; i < list.Length; ++i)
                    {
                        string subValue = list[i];
                        // Null elements are skipped, so an array of 3 with a null middle element
                        // arrives as 2 ids and the later positions shift down.
                        if(subValue != null)
                        {
                            ProtoWriter.WriteFieldHeader(1,WireType.String,dest);
                            ProtoWriter.WriteString(subValue,dest);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads request ids, appending them to any array obj already holds.
        /// </summary>
        private static TorneVik.Dice.Common.AcceptAidRequest Read(TorneVik.Dice.Common.AcceptAidRequest obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.AcceptAidRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string[] newArr1 = ((TorneVik.Dice.Common.AcceptAidRequest)obj).RequestIds;
                        string[] newArr2;
                        // Strings are gathered in a temporary list first, because the array size
                        // is not known until the run of field-1 headers ends.
                        List<string> toAdd2 = new List<string>();
                        int arrayField = source.FieldNumber;
                        do
                        {
                            toAdd2.Add(source.ReadString());
                        } while (source.TryReadFieldHeader(arrayField));
                        string[] oldArr2 = newArr1;
                        int oldLen2 = oldArr2 == null ? 0 : oldArr2.Length;
                        // arrayField is reused to hold the old length, which then serves as the
                        // offset where the new ids are copied.
                        arrayField = oldLen2;
                        // For example, an existing array of 2 and 3 incoming ids produce a
                        // 5-element array with the old ids at 0–1 and the new ones at 2–4. A null
                        // existing array counts as length 0.
                        newArr2 = new string[oldLen2 + toAdd2.Count];
                        if (arrayField != 0) { oldArr2.CopyTo(newArr2, 0); }
                        toAdd2.CopyTo(newArr2, arrayField);
                        newArr1 = newArr2;
                        // newArr1 is always a fresh array at this point, so the property is always
                        // replaced by the combined array.
                        if(newArr1 != null)
                        {
                            ((TorneVik.Dice.Common.AcceptAidRequest)obj).RequestIds = newArr1;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.AcceptAidRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        continue;
                    }
                }
            }
            // A request with no fields returns an instance whose RequestIds is whatever the
            // default constructor sets.
            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.AcceptAidRequest();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Serializes one aid acceptance outcome: an optional error, an optional nested request and
        /// a list of reward credits.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.AcceptAidResult obj, ProtoWriter dest)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.AcceptAidResult))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.AcceptAidResult),obj.GetType());
            }
            {
                TorneVik.Common.Error subValue = ((TorneVik.Dice.Common.AcceptAidResult)obj).Error;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(1,WireType.String,dest);
                    SubItemToken subToken_Error = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Error, dest);
                }
            }
            {
                // The nested request is written as field 2 only when present.
                TorneVik.Dice.Common.FacebookClientRequest subValue = ((TorneVik.Dice.Common.AcceptAidResult)obj).Request;
                if(subValue != null)
                {
                    ProtoWriter.WriteFieldHeader(2,WireType.String,dest);
                    SubItemToken subToken_Request = ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue,dest);
                    ProtoWriter.EndSubItem(subToken_Request, dest);
                }
            }
            {
                // Rewards are written as repeated field 3, one sub-message each. A null list and
                // an empty list both write nothing.
                System.Collections.Generic.List<TorneVik.Common.CommodityCredit> list = ((TorneVik.Dice.Common.AcceptAidResult)obj).Rewards;
                if(list != null)
                {
                    foreach(TorneVik.Common.CommodityCredit subValue in list)
                    {
                        ProtoWriter.WriteFieldHeader(3,WireType.String,dest);
                        SubItemToken subToken_Rewards = ProtoWriter.StartSubItem(subValue, dest);
                        Write(subValue,dest);
                        ProtoWriter.EndSubItem(subToken_Rewards, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reads an aid acceptance outcome, merging into obj when it is given.
        /// </summary>
        private static TorneVik.Dice.Common.AcceptAidResult Read(TorneVik.Dice.Common.AcceptAidResult obj, ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.AcceptAidResult();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Existing Error is passed down and merged into.
                        object tmp1 = ((TorneVik.Dice.Common.AcceptAidResult)obj).Error;
                        SubItemToken subToken_Error = ProtoReader.StartSubItem(source);
                        TorneVik.Common.Error tmp2 = Read((TorneVik.Common.Error)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Error, source);
                        TorneVik.Common.Error newValue = tmp2;
                        if(newValue != null)
                        {
                            ((TorneVik.Dice.Common.AcceptAidResult)obj).Error = newValue;
                        }
                        continue;
                    }
                    case 2:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.AcceptAidResult();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Existing Request is passed down, so repeated field-2 data merges into
                        // one request object.
                        object tmp1 = ((TorneVik.Dice.Common.AcceptAidResult)obj).Request;
                        SubItemToken subToken_Request = ProtoReader.StartSubItem(source);
                        TorneVik.Dice.Common.FacebookClientRequest tmp2 = Read((TorneVik.Dice.Common.FacebookClientRequest)tmp1,source);
                        ProtoReader.EndSubItem(subToken_Request, source);
                        TorneVik.Dice.Common.FacebookClientRequest newValue = tmp2;
                        if(newValue != null)
                        {
                            ((TorneVik.Dice.Common.AcceptAidResult)obj).Request = newValue;
                        }
                        continue;
                    }
                    case 3:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.AcceptAidResult();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // Rewards use the same list merge as the leaderboard entries: append to an
                        // existing list, or create one and assign it.
                        List<TorneVik.Common.CommodityCredit> newList = ((TorneVik.Dice.Common.AcceptAidResult)obj).Rewards, origOldList = newList;
                        newList = newList ?? new List<TorneVik.Common.CommodityCredit>();
                        int arrayField = source.FieldNumber;
                        do
                        {
                            SubItemToken subToken_Rewards = ProtoReader.StartSubItem(source);
                            // Each reward is read as a new object rather than merged.
                            TorneVik.Common.CommodityCredit tmp2 = Read((TorneVik.Common.CommodityCredit)null,source);
                            ProtoReader.EndSubItem(subToken_Rewards, source);
                            newList.Add(tmp2);
                        } while (source.TryReadFieldHeader(arrayField));
                        // Only a newly created list needs to be assigned back; an existing list
                        // has already been extended in place.
                        origOldList = (((object)origOldList) == ((object)newList)) ? null : newList;
                        if (origOldList != null)
                        {
                            ((TorneVik.Dice.Common.AcceptAidResult)obj).Rewards = origOldList;
                        }
                        continue;
                    }
                    default:
                    {
                        if (obj == null)
                        {
                            obj = new TorneVik.Dice.Common.AcceptAidResult();
                            ProtoReader.NoteObject(obj, source);
                        }
                        source.SkipField();
                        continue;
                    }
                }
            }
            // An empty message yields a new result with no error, request or added rewards.
            if (obj == null)
            {
                obj = new TorneVik.Dice.Common.AcceptAidResult();
                ProtoReader.NoteObject(obj, source);
            }
            return obj;
        }
        /// <summary>
        /// Serializes the results dictionary as repeated field 1. Each entry becomes its own
        /// sub-message, written by the KeyValuePair overload of Write.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.AcceptAidResults obj, ProtoWriter dest)
        {
            if(obj.GetType() != typeof(TorneVik.Dice.Common.AcceptAidResults))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.AcceptAidResults),obj.GetType());
            }
            {
                System.Collections.Generic.Dictionary<string, TorneVik.Dice.Common.AcceptAidResult> list = ((TorneVik.Dice.Common.AcceptAidResults)obj).Results;
                // A null dictionary writes nothing, the same as an empty one.
                if(list != null)
                {
                    // Dictionary enumeration order is not specified by contract, so the order of
                    // entries on the wire should not be relied on.
                    foreach(System.Collections.Generic.KeyValuePair<string, TorneVik.Dice.Common.AcceptAidResult> subValue in list)
                    {
                        ProtoWriter.WriteFieldHeader(1,WireType.String,dest);
                        // No instance is passed to StartSubItem for the pair; the key and value
                        // are written by the overload called next, inside this sub-item.
                        SubItemToken entitySubToken = ProtoWriter.StartSubItem(null,dest);
                        Write(subValue,dest);
                        ProtoWriter.EndSubItem(entitySubToken, dest);
                    }
                }
            }
        }
    }
}
