/*
 * Encodes and decodes the dice client's leaderboard response types in protobuf wire format, as
 * static Write and Read overloads on the partial Serializers type model. Each Write first checks
 * the exact runtime type and then emits the fields in number order. Nested messages are wrapped in
 * StartSubItem/EndSubItem so they are length-prefixed. Each Read loops over field headers until
 * the reader returns zero, switches on the field number, and hands nested messages to the matching
 * overload chosen by parameter type. The Response wrappers carry Error in field 1, IsSuccess in
 * field 2, Trace in field 3 and the payload in field 101, so the payload readers and writers are
 * reached through them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
namespace Dice.Client
{
    ///<summary>
    ///Protobuf serializer
    ///</summary>
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads a SimpleLeaderboardResponse body, merging into value when a non-null instance is
        /// passed. Field 1 holds the repeated leaderboard entries, field 2 holds the total count,
        /// and any other field is skipped.
        /// </summary>
        private static TorneVik.Common.SimpleLeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo> Read(TorneVik.Common.SimpleLeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo> value, ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns zero once the current sub-message or stream is exhausted,
            // which ends the loop; positive results are field numbers.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The instance is created lazily, on the first field that arrives.
                        // NoteObject records it with the reader before any nested read runs.
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new SimpleLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        List<LeaderboardEntry<DiceUserInfo>> leaderboards = value.Leaderboard;
                        // Keeps the original reference so that, after reading, the code can tell
                        // whether a new list was created and must be stored back.
                        List<LeaderboardEntry<DiceUserInfo>> list = leaderboards;
                        if (leaderboards == null)
                        {
                            leaderboards = new List<LeaderboardEntry<DiceUserInfo>>();
                        }
                        // Saves the current field number so the do/while can keep consuming
                        // consecutive repeats of this same field without returning to the outer
                        // switch.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            List<LeaderboardEntry<DiceUserInfo>> list2 = leaderboards;
                            // Each entry is its own length-delimited sub-message. The token must
                            // be closed by EndSubItem after the nested Read, or the reader would
                            // not resume at the end of the entry.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Passing null makes every entry a fresh object, so entries are always
                            // appended and never merged into existing ones.
                            LeaderboardEntry<DiceUserInfo> val = Read((LeaderboardEntry<DiceUserInfo>)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(val);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // When the property already held a list, entries were appended in place
                        // and nothing is reassigned; only a newly created list is stored. Example:
                        // with fields 1, 1, 2, 1 the loop reads two entries and the count is read
                        // next. The last entry then re-enters this case and is appended to the
                        // list that is now set, giving three entries.
                        list = ((object)list == (object)leaderboards) ? null : leaderboards;
                        if (list != null)
                        {
                            value.Leaderboard = list;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new SimpleLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        // Read as a 64-bit varint. If field 2 appears more than once, the last
                        // value wins.
                        long totalCount = source.ReadInt64();
                        value.TotalCount = totalCount;
                        break;
                    // Field numbers this reader does not map are skipped rather than rejected, but
                    // they still create the instance.
                    default:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new SimpleLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty body runs no case, so a default instance is created here and null is never
            // returned.
            if (value == null)
            {
                ProtoReader.NoteObject((object)(value = new SimpleLeaderboardResponse<DiceUserInfo>()), source);
            }
            return value;
        }

        /// <summary>
        /// Writes a Response wrapper around a SimpleLeaderboardResponse. The exact-type comparison
        /// throws for any subclass, because this writer encodes only the base members.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.SimpleLeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>> value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(Response<SimpleLeaderboardResponse<DiceUserInfo>>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<SimpleLeaderboardResponse<DiceUserInfo>>), value.GetType());
            }
            Error error = value.Error;
            SubItemToken token;
            // A null Error is left out completely, and on reading, an absent field 1 leaves the
            // property at its default.
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                token = ProtoWriter.StartSubItem(error, dest);
                Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            bool isSuccess = value.IsSuccess;
            // IsSuccess is always written, even when false, so every encoded wrapper carries field
            // 2.
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);
            // Trace is optional; a null string writes no header at all.
            string trace = value.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }
            SimpleLeaderboardResponse<DiceUserInfo> data = value.Data;
            if (data != null)
            {
                // The payload goes in field 101 as a length-prefixed sub-message. The matching
                // Read below sends field 101 to the SimpleLeaderboardResponse reader.
                ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                token = ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Decodes the wrapper written above, field for field, merging into value when one is
        /// given.
        /// </summary>
        private static Response<SimpleLeaderboardResponse<DiceUserInfo>> Read(Response<SimpleLeaderboardResponse<DiceUserInfo>> value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new Response<SimpleLeaderboardResponse<DiceUserInfo>>()), source);
                            }
                            Error error = value.Error;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The current Error is passed in, so a repeated field 1 merges into
                            // the same object. A null result leaves the property unchanged.
                            Error value2 = Read(error, source);
                            ProtoReader.EndSubItem(token, source);
                            Error val = value2;
                            if (val != null)
                            {
                                value.Error = val;
                            }
                            break;
                        }
                    case 2:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new Response<SimpleLeaderboardResponse<DiceUserInfo>>()), source);
                        }
                        // A later field 2 overwrites an earlier one.
                        value.IsSuccess = source.ReadBoolean();
                        break;
                    case 3:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new Response<SimpleLeaderboardResponse<DiceUserInfo>>()), source);
                            }
                            string text = source.ReadString();
                            // Only a non-null string is assigned, so an existing Trace survives a
                            // null read.
                            if (text != null)
                            {
                                value.Trace = text;
                            }
                            break;
                        }
                    case 101:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new Response<SimpleLeaderboardResponse<DiceUserInfo>>()), source);
                            }
                            SimpleLeaderboardResponse<DiceUserInfo> data = value.Data;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The existing Data is passed in so repeated field 101 occurrences
                            // merge into one payload rather than replacing it.
                            SimpleLeaderboardResponse<DiceUserInfo> value3 = Read(data, source);
                            ProtoReader.EndSubItem(token, source);
                            SimpleLeaderboardResponse<DiceUserInfo> val2 = value3;
                            if (val2 != null)
                            {
                                value.Data = val2;
                            }
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new Response<SimpleLeaderboardResponse<DiceUserInfo>>()), source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // Guarantees a non-null wrapper even for an empty message.
            if (value == null)
            {
                ProtoReader.NoteObject((object)(value = new Response<SimpleLeaderboardResponse<DiceUserInfo>>()), source);
            }
            return value;
        }

        /// <summary>
        /// Writes a BuddiesLeaderboardResponse as three repeated fields: entries in field 1,
        /// invites in field 2 and message strings in field 3. A null list and an empty list both
        /// emit nothing, so the reader cannot tell them apart.
        /// </summary>
        private static void Write(TorneVik.Common.BuddiesLeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo> value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(BuddiesLeaderboardResponse<DiceUserInfo>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(BuddiesLeaderboardResponse<DiceUserInfo>), value.GetType());
            }
            List<LeaderboardEntry<DiceUserInfo>> leaderboards = value.Leaderboard;
            SubItemToken token;
            if (leaderboards != null)
            {
                foreach (LeaderboardEntry<DiceUserInfo> item in leaderboards)
                {
                    // A header is written for every element rather than one packed block, which
                    // matches the do/while that reads consecutive headers in Read.
                    ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<PlayerEntry> inviteList = value.InviteList;
            if (inviteList != null)
            {
                foreach (PlayerEntry item2 in inviteList)
                {
                    // Invite entries are written through the PlayerEntry overload, each one
                    // length-prefixed on its own.
                    ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                    token = ProtoWriter.StartSubItem(item2, dest);
                    Write(item2, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<string> messages = value.Messages;
            if (messages != null)
            {
                foreach (string item3 in messages)
                {
                    // Each string is written directly as a length-delimited value under field 3,
                    // with no sub-item token, because it is a scalar rather than a message.
                    ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoWriter.WriteString(item3, dest);
                }
            }
        }

        /// <summary>
        /// Decodes a BuddiesLeaderboardResponse. The same append-or-create list rule is applied
        /// separately to each of the three repeated fields.
        /// </summary>
        private static BuddiesLeaderboardResponse<DiceUserInfo> Read(BuddiesLeaderboardResponse<DiceUserInfo> value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new BuddiesLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        List<LeaderboardEntry<DiceUserInfo>> leaderboards = value.Leaderboard;
                        List<LeaderboardEntry<DiceUserInfo>> list = leaderboards;
                        if (leaderboards == null)
                        {
                            leaderboards = new List<LeaderboardEntry<DiceUserInfo>>();
                        }
                        // Each case captures its own field number, so the do/while stops as soon
                        // as a different field appears.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            List<LeaderboardEntry<DiceUserInfo>> list2 = leaderboards;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Entries are always read fresh and appended.
                            LeaderboardEntry<DiceUserInfo> val = Read((LeaderboardEntry<DiceUserInfo>)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(val);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // A newly created list is assigned; an existing list was filled in place.
                        list = ((object)list == (object)leaderboards) ? null : leaderboards;
                        if (list != null)
                        {
                            value.Leaderboard = list;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new BuddiesLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        List<PlayerEntry> inviteList = value.InviteList;
                        // The same original-reference check as for the leaderboard list, this time
                        // for invites.
                        List<PlayerEntry> list3 = inviteList;
                        if (inviteList == null)
                        {
                            inviteList = new List<PlayerEntry>();
                        }
                        int fieldNumber2 = source.FieldNumber;
                        do
                        {
                            List<PlayerEntry> list4 = inviteList;
                            SubItemToken token2 = ProtoReader.StartSubItem(source);
                            // Each invite is a separate sub-message, read into a new PlayerEntry
                            // and appended.
                            PlayerEntry val2 = Read((PlayerEntry)null, source);
                            ProtoReader.EndSubItem(token2, source);
                            list4.Add(val2);
                        }
                        while (source.TryReadFieldHeader(fieldNumber2));
                        // For example, when InviteList was null and two invites arrive, a new
                        // two-element list is assigned here.
                        list3 = ((object)list3 == (object)inviteList) ? null : inviteList;
                        if (list3 != null)
                        {
                            value.InviteList = list3;
                        }
                        break;
                    case 3:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new BuddiesLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        List<string> messages = value.Messages;
                        List<string> list5 = messages;
                        if (messages == null)
                        {
                            messages = new List<string>();
                        }
                        int fieldNumber3 = source.FieldNumber;
                        do
                        {
                            // Strings are read without StartSubItem because a length-delimited
                            // string is consumed in a single call.
                            messages.Add(source.ReadString());
                        }
                        while (source.TryReadFieldHeader(fieldNumber3));
                        // An existing Messages list keeps its earlier items, and the new strings
                        // follow them.
                        list5 = ((object)list5 == (object)messages) ? null : messages;
                        if (list5 != null)
                        {
                            value.Messages = list5;
                        }
                        break;
                    default:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new BuddiesLeaderboardResponse<DiceUserInfo>()), source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
            {
                // An empty body still yields a default instance.
                ProtoReader.NoteObject((object)(value = new BuddiesLeaderboardResponse<DiceUserInfo>()), source);
            }
            return value;
        }

        /// <summary>
        /// Writes a Response wrapper around a BuddiesLeaderboardResponse. It uses the same field
        /// layout as the SimpleLeaderboardResponse wrapper, and the exact-type check rejects
        /// subclasses.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.BuddiesLeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>> value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(Response<BuddiesLeaderboardResponse<DiceUserInfo>>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<BuddiesLeaderboardResponse<DiceUserInfo>>), value.GetType());
            }
            Error error = value.Error;
            SubItemToken token;
            if (error != null)
            {
                ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                token = ProtoWriter.StartSubItem(error, dest);
                Write(error, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            bool isSuccess = value.IsSuccess;
            // Field 2 is unconditional, as in the other wrapper writer.
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isSuccess, dest);
            string trace = value.Trace;
            if (trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoWriter.WriteString(trace, dest);
            }
            BuddiesLeaderboardResponse<DiceUserInfo> data = value.Data;
            if (data != null)
            {
                // The payload is nested under field 101 and written by the
                // BuddiesLeaderboardResponse overload above.
                ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                token = ProtoWriter.StartSubItem(data, dest);
                Write(data, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Decodes the Buddies wrapper. Absent fields keep their defaults, and a non-null value
        /// passed in is merged into.
        /// </summary>
        private static Response<BuddiesLeaderboardResponse<DiceUserInfo>> Read(Response<BuddiesLeaderboardResponse<DiceUserInfo>> value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new Response<BuddiesLeaderboardResponse<DiceUserInfo>>()), source);
                            }
                            Error error = value.Error;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Error is merged and assigned only when the nested read returns
                            // non-null.
                            Error value2 = Read(error, source);
                            ProtoReader.EndSubItem(token, source);
                            Error val = value2;
                            if (val != null)
                            {
                                value.Error = val;
                            }
                            break;
                        }
                    case 2:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new Response<BuddiesLeaderboardResponse<DiceUserInfo>>()), source);
                        }
                        value.IsSuccess = source.ReadBoolean();
                        break;
                    case 3:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new Response<BuddiesLeaderboardResponse<DiceUserInfo>>()), source);
                            }
                            string text = source.ReadString();
                            if (text != null)
                            {
                                value.Trace = text;
                            }
                            break;
                        }
                    case 101:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new Response<BuddiesLeaderboardResponse<DiceUserInfo>>()), source);
                            }
                            BuddiesLeaderboardResponse<DiceUserInfo> data = value.Data;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The nested read receives the existing Data, so repeated payload
                            // fields accumulate list items into one object.
                            BuddiesLeaderboardResponse<DiceUserInfo> value3 = Read(data, source);
                            ProtoReader.EndSubItem(token, source);
                            BuddiesLeaderboardResponse<DiceUserInfo> val2 = value3;
                            if (val2 != null)
                            {
                                value.Data = val2;
                            }
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new Response<BuddiesLeaderboardResponse<DiceUserInfo>>()), source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
            {
                ProtoReader.NoteObject((object)(value = new Response<BuddiesLeaderboardResponse<DiceUserInfo>>()), source);
            }
            return value;
        }

        /// <summary>
        /// Writes a LeaderboardResponse: repeated entries in field 1, the entry total in field 2,
        /// and an optional nested Standings in field 3. The exact-type check throws for subclasses.
        /// </summary>
        private static void Write(TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo> value, ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(LeaderboardResponse<DiceUserInfo>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(LeaderboardResponse<DiceUserInfo>), value.GetType());
            }
            List<LeaderboardEntry<DiceUserInfo>> leaderboard = value.Leaderboard;
            SubItemToken token;
            if (leaderboard != null)
            {
                // Each entry gets its own field 1 header and length prefix.
                foreach (LeaderboardEntry<DiceUserInfo> item in leaderboard)
                {
                    ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            long totalEntries = value.TotalEntries;
            ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            // TotalEntries is always written, even when zero. As a varint, a negative value takes
            // ten bytes.
            ProtoWriter.WriteInt64(totalEntries, dest);
            StandingsResponse standings = value.Standings;
            // Standings is omitted when null, so the reader leaves that property unset.
            if (standings != null)
            {
                ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                token = ProtoWriter.StartSubItem(standings, dest);
                Write(standings, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        /// <summary>
        /// Decodes a LeaderboardResponse written by the method above, merging into value when one
        /// is passed.
        /// </summary>
        private static LeaderboardResponse<DiceUserInfo> Read(LeaderboardResponse<DiceUserInfo> value, ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new LeaderboardResponse<DiceUserInfo>()), source);
                        }
                        List<LeaderboardEntry<DiceUserInfo>> leaderboard = value.Leaderboard;
                        List<LeaderboardEntry<DiceUserInfo>> list = leaderboard;
                        if (leaderboard == null)
                        {
                            leaderboard = new List<LeaderboardEntry<DiceUserInfo>>();
                        }
                        // The field number captured here bounds the do/while to consecutive field
                        // 1 headers.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            List<LeaderboardEntry<DiceUserInfo>> list2 = leaderboard;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            LeaderboardEntry<DiceUserInfo> val = Read((LeaderboardEntry<DiceUserInfo>)null, source);
                            ProtoReader.EndSubItem(token, source);
                            list2.Add(val);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // Assigns only a newly created list. Entries added to an existing list are
                        // already in place.
                        list = ((object)list == (object)leaderboard) ? null : leaderboard;
                        if (list != null)
                        {
                            value.Leaderboard = list;
                        }
                        break;
                    case 2:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new LeaderboardResponse<DiceUserInfo>()), source);
                        }
                        // The last field 2 read wins.
                        long totalEntries = source.ReadInt64();
                        value.TotalEntries = totalEntries;
                        break;
                    case 3:
                        {
                            if (value == null)
                            {
                                ProtoReader.NoteObject((object)(value = new LeaderboardResponse<DiceUserInfo>()), source);
                            }
                            StandingsResponse standings = value.Standings;
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // The existing Standings is passed for merging, and a null result
                            // leaves the property untouched.
                            StandingsResponse value2 = Read(standings, source);
                            ProtoReader.EndSubItem(token, source);
                            StandingsResponse val2 = value2;
                            if (val2 != null)
                            {
                                value.Standings = val2;
                            }
                            break;
                        }
                    default:
                        if (value == null)
                        {
                            ProtoReader.NoteObject((object)(value = new LeaderboardResponse<DiceUserInfo>()), source);
                        }
                        // Unmapped fields are skipped after the instance has been created.
                        source.SkipField();
                        break;
                }
            }
            if (value == null)
            {
                // An empty message still produces a default LeaderboardResponse rather than null.
                ProtoReader.NoteObject((object)(value = new LeaderboardResponse<DiceUserInfo>()), source);
            }
            return value;
        }
    }
}
