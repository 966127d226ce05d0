/*
 * Converts three message types to and from the protobuf wire format using protobuf-net's
 * ProtoWriter and ProtoReader: a response envelope carrying a leaderboard of dice user info, an
 * end-game reward summary, and the end-game rewards container that holds that summary. Each type
 * has a Write overload and a Read overload, and nested members go through the overload for their
 * own static type. Write emits only non-null members under fixed field numbers. Read loops over
 * field headers, merging into a passed-in instance or lazily creating one, and skips unknown
 * fields. A round trip works only while the field numbers in each Write and Read pair match.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Writes the response envelope as fields 1 (Error), 2 (IsSuccess), 3 (Trace) and 101
        /// (Data); obj must be non-null, because the type check calls GetType on it before anything
        /// is written.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>> obj, global::ProtoBuf.ProtoWriter dest) {
            // A derived instance is handed to ThrowUnexpectedSubtype instead of being written as
            // the base type, where its extra members would be lost.
            if(((object)(obj)).GetType() != typeof(TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>), ((object)(obj)).GetType());
            { // Error
                var val = obj.Error;
                if (val != null) {
                    // WireType.String marks a length-delimited entry; the token returned by
                    // StartSubItem must go to the matching EndSubItem so the writer can close the
                    // nested message at the right length.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // Error
            { // IsSuccess
                var val = obj.IsSuccess;
                // IsSuccess has no null check, so false is still written as a field-2 entry rather
                // than being omitted.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
            } // IsSuccess
            { // Trace
                var val = obj.Trace;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    // A null Trace writes nothing, and Read then leaves the property as it was;
                    // null and absent are indistinguishable on the wire.
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }} // Trace
            { // Data
                var val = obj.Data;
                if (val != null) {
                    // Data uses field 101, not 4; the number is part of the wire contract and must
                    // stay equal to the case label in Read.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // Data
        }
        /// <summary>
        /// Reads the envelope, merging into obj when one is supplied and creating one otherwise;
        /// the loop stops when ReadFieldHeader returns 0, at the end of the input or of the
        /// enclosing sub-item.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>> Read(TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>> obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0)
            switch(num) {
                case 1: // Error
                {
                    // The instance is created only when the first field arrives and is registered
                    // with the reader through NoteObject before any nested read.
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // The current Error is passed in so the nested Read merges into it; repeated
                    // field-1 entries therefore combine instead of the last one replacing the
                    // earlier ones.
                    var typedVal = Read(obj.Error, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        // A null result leaves the existing Error untouched rather than clearing
                        // it.
                        if(val != null) obj.Error = val;
                    } // MERGE
                }
                    break;
                case 2: // IsSuccess
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>(), source); }
                    var val = source.ReadBoolean();
                    { // REPLACE
                        // A bool is replaced outright, so if field 2 appears twice, the last value
                        // wins.
                        obj.IsSuccess = val;
                    } // REPLACE
                }
                    break;
                case 3: // Trace
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>(), source); }
                    var typedVal = source.ReadString();
                    { // MERGE
                        var val = typedVal;
                        // Strings are replaced, not appended: entries "a" then "b" on field 3
                        // leave Trace equal to "b".
                        if(val != null) obj.Trace = val;
                    } // MERGE
                }
                    break;
                case 101: // Data
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Like Error, Data is merged into its existing value rather than rebuilt.
                    var typedVal = Read(obj.Data, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        if(val != null) obj.Data = val;
                    } // MERGE
                }
                    break;
                default:
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>(), source); }
                    // Unknown field numbers are skipped whatever their wire type, but the object
                    // is still created, so a message holding only unknown fields yields a default
                    // instance.
                    source.SkipField();
                }
                    break;
            }
            // An empty message reaches this point with obj still null, so Read never returns null:
            // zero bytes give a new default envelope.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Common.LeaderboardResponse<TorneVik.Dice.Common.DiceUserInfo>>(), source); }
            return obj;
        }
        /// <summary>
        /// Writes the summary: Rewards as field 1, RewardInboxId as field 2 and Bonuses as field
        /// 101. A null list and an empty list both produce no bytes.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.EndGameRewardSummaryDto obj, global::ProtoBuf.ProtoWriter dest) {
            if(((object)(obj)).GetType() != typeof(TorneVik.Dice.Common.EndGameRewardSummaryDto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.EndGameRewardSummaryDto), ((object)(obj)).GetType());
            { // Rewards
                var val = obj.Rewards;
                if (val != null) {
                    {
                        // Each element gets its own header and sub-item, in list order; three
                        // rewards become three consecutive field-1 entries rather than one packed
                        // block.
                        foreach (var item in val) {
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                            Write(item, dest);
                            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                        }
                    }
            }} // Rewards
            { // RewardInboxId
                var val = obj.RewardInboxId;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
            }} // RewardInboxId
            { // Bonuses
                var val = obj.Bonuses;
                if (val != null) {
                    {
                        foreach (var item in val) {
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
                            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                            Write(item, dest);
                            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                        }
                    }
            }} // Bonuses
        }
        /// <summary>
        /// Reads the summary; the two list fields are appended to, so reading into an instance that
        /// already has items adds to them.
        /// </summary>
        private static TorneVik.Dice.Common.EndGameRewardSummaryDto Read(TorneVik.Dice.Common.EndGameRewardSummaryDto obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0)
            switch(num) {
                case 1: // Rewards
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardSummaryDto(), source); }
                    // The list is captured first so that, after reading, a reference comparison
                    // shows whether a new list had to be created.
                    var snapshot = obj.Rewards;
                    {
                        var 
oldVal = snapshot;
                        // An existing list is kept and extended, not cleared: an object already
                        // holding 2 rewards that reads 3 more ends with 5.
                        if(oldVal == null) oldVal = new List<TorneVik.Common.GrantedLineItemAdjustmentDto>();
                        // The current field number is remembered so the do-while below can take in
                        // every consecutive entry of the same field in one pass.
                        int fieldNumber = source.FieldNumber;
                        do {
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each element is read from null into a fresh object, so elements
                            // never merge with items already in the list.
                            var typedVal = Read((TorneVik.Common.GrantedLineItemAdjustmentDto)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            oldVal.Add(typedVal);
                        } while(source.TryReadFieldHeader(fieldNumber));
                        // The property is assigned only when a new list was created; an existing
                        // list was already changed in place.
                        if((object)oldVal != (object)snapshot) obj.Rewards = oldVal;
                    }}
                    break;
                case 2: // RewardInboxId
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardSummaryDto(), source); }
                    var typedVal = source.ReadString();
                    { // MERGE
                        var val = typedVal;
                        // A null string from the reader keeps the previous RewardInboxId.
                        if(val != null) obj.RewardInboxId = val;
                    } // MERGE
                }
                    break;
                case 101: // Bonuses
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardSummaryDto(), source); }
                    // Bonuses follows the same append-and-assign pattern as Rewards, only under
                    // field 101.
                    var snapshot = obj.Bonuses;
                    {
                        var 
oldVal = snapshot;
                        if(oldVal == null) oldVal = new List<TorneVik.Common.GrantedLineItemAdjustmentDto>();
                        int fieldNumber = source.FieldNumber;
                        do {
                            var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var typedVal = Read((TorneVik.Common.GrantedLineItemAdjustmentDto)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                            oldVal.Add(typedVal);
                        } while(source.TryReadFieldHeader(fieldNumber));
                        if((object)oldVal != (object)snapshot) obj.Bonuses = oldVal;
                    }}
                    break;
                default:
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardSummaryDto(), source); }
                    source.SkipField();
                }
                    break;
            }
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardSummaryDto(), source); }
            return obj;
        }
        /// <summary>
        /// Writes the rewards container: four optional nested messages on fields 1 to 4 and the
        /// Summary on field 100, each omitted when null.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.EndGameRewardsDto obj, global::ProtoBuf.ProtoWriter dest) {
            if(((object)(obj)).GetType() != typeof(TorneVik.Dice.Common.EndGameRewardsDto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.EndGameRewardsDto), ((object)(obj)).GetType());
            { // PvPRewards
                var val = obj.PvPRewards;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // PvPRewards
            { // GiftingGameRewards
                var val = obj.GiftingGameRewards;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // GiftingGameRewards
            { // RivalryRewards
                var val = obj.RivalryRewards;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // RivalryRewards
            { // MazeCurrencyRewards
                var val = obj.MazeCurrencyRewards;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // MazeCurrencyRewards
            { // Summary
                var val = obj.Summary;
                if (val != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(val, dest);
                    Write(val, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }} // Summary
        }
        /// <summary>
        /// Reads the container; each of the five nested fields is merged into whatever that
        /// property already holds, so a caller can pass an existing instance to layer new data over
        /// it.
        /// </summary>
        private static TorneVik.Dice.Common.EndGameRewardsDto Read(TorneVik.Dice.Common.EndGameRewardsDto obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while((num = source.ReadFieldHeader()) > 0)
            switch(num) {
                case 1: // PvPRewards
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // The existing PvPRewards is handed to the nested Read, which merges into it
                    // or creates one when it is null.
                    var typedVal = Read(obj.PvPRewards, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        // Only a non-null nested result replaces the property, so an earlier value
                        // is never wiped by this step.
                        if(val != null) obj.PvPRewards = val;
                    } // MERGE
                }
                    break;
                case 2: // GiftingGameRewards
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // GiftingGameRewards merges exactly as PvPRewards does, under field 2.
                    var typedVal = Read(obj.GiftingGameRewards, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        if(val != null) obj.GiftingGameRewards = val;
                    } // MERGE
                }
                    break;
                case 3: // RivalryRewards
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // RivalryRewards is merged the same way, under field 3.
                    var typedVal = Read(obj.RivalryRewards, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        if(val != null) obj.RivalryRewards = val;
                    } // MERGE
                }
                    break;
                case 4: // MazeCurrencyRewards
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // MazeCurrencyRewards is merged the same way, under field 4.
                    var typedVal = Read(obj.MazeCurrencyRewards, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        if(val != null) obj.MazeCurrencyRewards = val;
                    } // MERGE
                }
                    break;
                case 100: // Summary
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Summary is read with the summary Read above, so if field 100 appears twice,
                    // the Rewards and Bonuses lists from both entries end up in one object.
                    var typedVal = Read(obj.Summary, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    { // MERGE
                        var val = typedVal;
                        if(val != null) obj.Summary = val;
                    } // MERGE
                }
                    break;
                default:
                {
                    if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
                    // Unknown fields are skipped here too, so fields added later to this message
                    // do not break reading.
                    source.SkipField();
                }
                    break;
            }
            // As in the other Read overloads, empty input yields a new default instance instead of
            // null.
            if(obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.EndGameRewardsDto(), source); }
            return obj;
        }
    }
}
