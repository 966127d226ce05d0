/*
 * Converts achievement data and a channel authorization request to and from the protobuf wire
 * format, as members of a partial TypeModel. Each Read method loops over field headers and
 * dispatches on the field number. It creates its target lazily, registers it with NoteObject, and
 * passes unknown fields to SkipField. Each Write method first rejects subclasses, then emits its
 * fields in ascending number order, leaving out null strings and null collections. Nested rewards
 * and dictionary entries sit inside StartSubItem and EndSubItem pairs and are handled by the
 * reward and key-value pair overloads of the same names. Every token has to be ended before the
 * next outer field is read or written. Reads merge into a passed-in instance and into any
 * collections it already holds, rather than replacing them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
namespace Dice.Client
{
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Reads an AchievementWithProgress. Fields 1 to 18 belong to the Achievement base and are
        /// set through a cast to it, while fields 101 to 103 are this type's own. The same instance
        /// is filled when one is passed in, and otherwise it is created the first time a field
        /// arrives.
        /// </summary>
        private static global::TorneVik.Common.AchievementWithProgress Read(global::TorneVik.Common.AchievementWithProgress
                                                                               instance, global::ProtoBuf.ProtoReader source)
        {
            // These hold the last validated enum value. After a throw the default branch never
            // reaches the assignment, so the default value is never stored for a rejected number.
            global::TorneVik.Common.AchievementIncrementMode tmpIncrementMode = default(global::TorneVik.Common.AchievementIncrementMode);
            global::TorneVik.Common.AchievementStatus tmpStatus = default(global::TorneVik.Common.AchievementStatus);
            // field holds the number from the current header. The wire type from that header stays
            // on source, and the Read call in the matching case relies on it.
            int field;
            // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
            // loop. Fields may arrive in any order, and a repeated scalar field overwrites the
            // earlier value.
            while ((field = source.ReadFieldHeader()) > 0)
            {
                // number is a scratch integer shared by several cases. It holds plain values in
                // most of them, but in case 14 it holds the field number that the reward loop
                // repeats on.
                int number;
                // Every handled case ends with continue, which returns to the loop and skips past
                // the SkipField call after the switch. A case that fell through instead would skip
                // a field whose value it had already consumed, desynchronizing the stream.
                switch (field)
                {
                    case 1:
                        // The null check is repeated in each case because the first field to
                        // arrive, whichever it is, has to create the object. An instance passed in
                        // by the caller is never replaced, only filled.
                        if (instance == null)
                        {
                            // The object is created lazily, and NoteObject registers it with the
                            // reader right away so that reference tracking sees the same instance
                            // that is returned.
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The cast to Achievement makes the assignment target the base type's
                        // member even if the derived type declares a member of the same name. If
                        // field 1 appears twice, the second id wins.
                        number = source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).Id = number;
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The value is read only after the instance exists, so a string field that
                        // is the very first field still lands on the object that is returned.
                        string title = source.ReadString();
                        // A null string is never stored, so a property that already holds a value
                        // keeps it.
                        if (title != null)
                        {
                            ((global::TorneVik.Common.Achievement)instance).Title = title;
                        }
                        continue;
                    case 3:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Description follows the same rule as Title: a present value replaces the
                        // current one, and an absent field leaves it untouched.
                        string description = source.ReadString();
                        if (description != null)
                        {
                            ((global::TorneVik.Common.Achievement)instance).Description = description;
                        }
                        continue;
                    case 4:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Unlike fields 7 and 102, the type, scope and tracking method are cast
                        // without any check, so an unknown number is kept as an undefined enum
                        // value.
                        global::TorneVik.Common.AchievementType achievementType = (global::TorneVik.Common.AchievementType)source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).Type = achievementType;
                        continue;
                    }
                    case 5:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Scope is cast like Type in case 4, so any number on the wire, including
                        // one outside the enum's declared members, is stored unchanged.
                        global::TorneVik.Common.AchievementScope achievementScope = (global::TorneVik.Common.AchievementScope)source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).Scope = achievementScope;
                        continue;
                    }
                    case 6:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        global::TorneVik.Common.AchievementTrackingMethod achievementTrackingMethod = (global::TorneVik.Common.AchievementTrackingMethod)source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).TrackingMethod = achievementTrackingMethod;
                        continue;
                    }
                    case 7:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The raw number is validated before any assignment, so a rejected value
                        // leaves IncrementMode exactly as it was before this field.
                        number = source.ReadInt32();
                        // Only 0 and 1 are accepted as an increment mode. Any other number throws
                        // through ThrowEnumException rather than storing an undefined enum value.
                        switch (number)
                        {
                            case 0:
                                tmpIncrementMode = (global::TorneVik.Common.AchievementIncrementMode)0;
                                break;
                            case 1:
                                tmpIncrementMode = (global::TorneVik.Common.AchievementIncrementMode)1;
                                break;
                            default:
                                // ThrowEnumException throws, so the break after it is never
                                // reached and the method exits without returning an instance.
                                source.ThrowEnumException(typeof(global::TorneVik.Common.AchievementIncrementMode), number);
                                break;
                        }
                        // This copy is reached only after a successful case. For example, wire
                        // value 1 sets tmpIncrementMode to 1, and that value is stored.
                        global::TorneVik.Common.AchievementIncrementMode incrementMode = tmpIncrementMode;
                        ((global::TorneVik.Common.Achievement)instance).IncrementMode = incrementMode;
                        continue;
                    case 8:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Metric is taken as sent. A present field replaces the current value, and
                        // an absent one leaves it.
                        string metric = source.ReadString();
                        if (metric != null)
                        {
                            ((global::TorneVik.Common.Achievement)instance).Metric = metric;
                        }
                        continue;
                    case 9:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // MetricQuantity is stored as given, with no range check, so a negative or
                        // zero quantity reaches the object unchanged.
                        number = source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).MetricQuantity = number;
                        continue;
                    case 10:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ShowProgress is overwritten whenever field 10 is present. When the field
                        // is absent, a new instance keeps the bool default of false.
                        bool showProgress = source.ReadBoolean();
                        ((global::TorneVik.Common.Achievement)instance).ShowProgress = showProgress;
                        continue;
                    case 11:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Order is stored without validation. Any ordering or deduplication across
                        // achievements is left to whoever consumes these objects.
                        number = source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).Order = number;
                        continue;
                    case 12:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Both the date fields and ValidTo are decoded by the BclHelpers date
                        // format, not as plain integers. The writer must use the matching
                        // BclHelpers call.
                        DateTime? dataDateTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        ((global::TorneVik.Common.Achievement)instance).DailyAchievementDate = dataDateTime;
                        // DailyAchievementDate is replaced by whatever ReadDateTime returns, so a
                        // present field always overwrites the date held before.
                        continue;
                    }
                    case 13:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // An int is read into a nullable, so once the field is present the
                        // sequence is never null, even when the value is 0.
                        int? dailyAchievementSequence = source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).DailyAchievementSequence = dailyAchievementSequence;
                        // Each field-13 occurrence replaces the sequence, so for repeated headers
                        // carrying 2 and then 5, the value stored is 5.
                        continue;
                    }
                    case 14:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Rewards are fetched from the existing object so that new ones are
                        // appended, not substituted. For example, a list holding 2 rewards, read
                        // with 3 field-14 entries, ends with 5.
                        List<global::TorneVik.Common.AchievementReward> achievementRewards = ((global::TorneVik.Common.Achievement)instance).AchievementRewards;
                        // original records the list reference before any new list is made. The
                        // assignment after the loop compares against it.
                        List<global::TorneVik.Common.AchievementReward> original = achievementRewards;
                        if (achievementRewards == null)
                        {
                            // The new list lives only in the local variable until the loop
                            // finishes. It is then stored on the instance in a single assignment.
                            achievementRewards = new List<global::TorneVik.Common.AchievementReward>();
                        }
                        // The number of the field just read is kept so the loop below can go on
                        // consuming repeated rewards. TryReadFieldHeader only advances when the
                        // next field has this same number.
                        number = source.FieldNumber;
                        // do-while is used because ReadFieldHeader at the top of the outer loop
                        // has already consumed the first reward's header. That first element must
                        // be read without checking for another header.
                        do
                        {
                            // target is another reference to the same list, so each Add goes
                            // straight into the list that is either already on the instance or
                            // about to be assigned.
                            List<global::TorneVik.Common.AchievementReward> target = achievementRewards;
                            // Each reward is a length-prefixed sub-message. StartSubItem and
                            // EndSubItem bound the nested Read so it stops at the reward's end
                            // instead of running on into the parent's later fields.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // A null instance makes the reward reader construct a fresh object for
                            // every element. Elements are never merged into one another.
                            global::TorneVik.Common.AchievementReward reward = Read((global::TorneVik.Common.AchievementReward)null, source);
                            // EndSubItem restores the outer message's limits, so the parent loop
                            // resumes exactly after this reward's bytes.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            // Rewards are added in arrival order, so their position in the list
                            // follows their order in the message.
                            target.Add(reward);
                        }
                        while (source.TryReadFieldHeader(number));
                        // Only a list created here is assigned back. If the property already held
                        // a list, the rewards were appended to it in place, so nothing needs
                        // assigning.
                        original = ((original == achievementRewards) ? null : achievementRewards);
                        // A non-null result here means the list was created in this case, because
                        // the property started as null.
                        if (original != null)
                        {
                            ((global::TorneVik.Common.Achievement)instance).AchievementRewards = original;
                        }
                        continue;
                    }
                    case 15:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Metadata is kept as an opaque string. Nothing here parses or checks its
                        // content.
                        string metadata = source.ReadString();
                        if (metadata != null)
                        {
                            ((global::TorneVik.Common.Achievement)instance).Metadata = metadata;
                        }
                        continue;
                    case 16:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // StartDate is decoded the same way as the other date fields, so a present
                        // field replaces any earlier start date.
                        DateTime? dataDateTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        ((global::TorneVik.Common.Achievement)instance).StartDate = dataDateTime;
                        continue;
                    }
                    case 17:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // EndDate is set independently of StartDate. Nothing here checks that the
                        // end date follows the start date.
                        DateTime? dataDateTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        ((global::TorneVik.Common.Achievement)instance).EndDate = dataDateTime;
                        continue;
                    }
                    case 18:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // TimeStamp is a plain 32-bit integer, read with ReadInt32 rather than
                        // through the BclHelpers date decoding.
                        number = source.ReadInt32();
                        ((global::TorneVik.Common.Achievement)instance).TimeStamp = number;
                        continue;
                    case 101:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Progress is a 64-bit value, unlike the 32-bit metric quantity in field
                        // 9.
                        long metricProgress = source.ReadInt64();
                        // MetricProgress is assigned directly on the derived type, with no cast,
                        // because field 101 belongs to it and not to Achievement.
                        instance.MetricProgress = metricProgress;
                        continue;
                    }
                    case 102:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The status number is held here first so the switch below can validate it
                        // before it reaches the instance.
                        number = source.ReadInt32();
                        // The accepted status values are 0, 1, 2 and 15 to 26, as the writer sends
                        // them. Any other number, for example 3, throws. Adding a status therefore
                        // needs a new case here.
                        switch (number)
                        {
                            // The case labels are the wire numbers. For 16 to 26, the value kept
                            // is the named member, so the enum's own declaration decides what gets
                            // stored.
                            case 0:
                                tmpStatus = (global::TorneVik.Common.AchievementStatus)0;
                                break;
                            case 1:
                                tmpStatus = (global::TorneVik.Common.AchievementStatus)1;
                                break;
                            case 2:
                                tmpStatus = (global::TorneVik.Common.AchievementStatus)2;
                                break;
                            case 15:
                                tmpStatus = (global::TorneVik.Common.AchievementStatus)15;
                                break;
                            case 16:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Available;
                                break;
                            case 17:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Awarded;
                                break;
                            case 18:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.CLAIMED;
                                break;
                            case 19:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Collectable;
                                break;
                            case 20:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.CollectableProcessing;
                                break;
                            case 21:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Earned;
                                break;
                            case 22:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.HasBeenClaimed;
                                break;
                            case 23:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Popped;
                                break;
                            case 24:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Rewarded;
                                break;
                            case 25:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.UNLOCKED;
                                break;
                            case 26:
                                tmpStatus = global::TorneVik.Common.AchievementStatus.Unavailable;
                                break;
                            // The numbers 3 to 14, numbers above 26, and negative numbers all land
                            // here and throw before Status is touched.
                            default:
                                source.ThrowEnumException(typeof(global::TorneVik.Common.AchievementStatus), number);
                                break;
                        }
                        // tmpStatus holds the value from the matched case. For example, wire value
                        // 2 stores status 2 on the instance.
                        global::TorneVik.Common.AchievementStatus status = tmpStatus;
                        instance.Status = status;
                        continue;
                    case 103:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementWithProgress();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 103 replaces ValidTo when present. A message without it leaves
                        // ValidTo at its current value, or at null on a new instance.
                        DateTime? validTo = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        instance.ValidTo = validTo;
                        continue;
                    }
                }
                // Any field number not handled above, such as 19 or 100, is skipped with its
                // payload. Newer senders can add fields without breaking this reader.
                if (instance == null)
                {
                    // Even a message made only of unknown fields yields a new, registered
                    // instance, just as a known field would.
                    instance = new global::TorneVik.Common.AchievementWithProgress();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // SkipField uses the wire type of the header just read to tell how far to advance.
                // It must run only for a header that no case consumed.
                source.SkipField();
            }
            // An empty message still produces an instance with default values, so callers never
            // get null back.
            if (instance == null)
            {
                instance = new global::TorneVik.Common.AchievementWithProgress();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            // When the caller passed an instance, the same reference comes back, now updated with
            // every field the message held.
            return instance;
        }

        /// <summary>
        /// Writes the achievement ids as unpacked repeated field 1, one header per id. For example,
        /// ids {3, 7} become two separate field-1 entries.
        /// </summary>
        private static void Write(global::TorneVik.Common.AchievementsReadyToCompleteEvent
                                  instance, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is written. A subclass instance throws instead of being written
            // without its extra fields.
            if (instance.GetType() != typeof(global::TorneVik.Common.AchievementsReadyToCompleteEvent))
            {
                // ThrowUnexpectedSubtype throws, so nothing is written to dest for a subclass, not
                // even a partial field.
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.AchievementsReadyToCompleteEvent), instance.GetType());
            }
            // AchievementIds is the only data this message carries, so a null list produces a
            // message with no bytes.
            List<int> list = instance.AchievementIds;
            // A null list writes nothing at all, so on reading, null and empty both come back as
            // no ids.
            if (list == null)
            {
                return;
            }
            List<int> ids = list;
            // Ids are written in list order and duplicates are kept. For example, {5, 5} becomes
            // two field-1 entries carrying 5.
            foreach (int current in ids)
            {
                // Each id carries its own header. A negative int written as a protobuf varint is
                // sign-extended and takes 10 bytes.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(current, dest);
            }
        }

        /// <summary>
        /// Reads the achievement ids and appends them to any list the instance already has.
        /// </summary>
        private static global::TorneVik.Common.AchievementsReadyToCompleteEvent Read(global::TorneVik.Common.AchievementsReadyToCompleteEvent
                                                                                        instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                // Only field 1 is recognized here. Every other field number falls to SkipField
                // after the switch.
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.AchievementsReadyToCompleteEvent();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The existing list is read first so that incoming ids are appended to it
                        // and not swapped for a fresh list.
                        List<int> achievementIds = instance.AchievementIds;
                        List<int> original = achievementIds;
                        if (achievementIds == null)
                        {
                            // The new list is attached to the instance only after all the ids in
                            // this occurrence have been read.
                            achievementIds = new List<int>();
                        }
                        // Repeated ints can arrive unpacked, one header per value, or packed, as a
                        // single length-delimited block. The wire type tells the two apart, and
                        // both are accepted no matter which form the writer used.
                        if (source.WireType != global::ProtoBuf.WireType.String)
                        {
                            // The field number just read, which is always 1 here, is kept so that
                            // further unpacked id headers keep being folded into this loop.
                            int fieldNumber = source.FieldNumber;
                            do
                            {
                                // Each id is appended as it arrives. For example, reading ids {3,
                                // 7} into a list holding {1} gives {1, 3, 7}.
                                achievementIds.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            global::ProtoBuf.SubItemToken token;
                            // StartSubItem reads the length prefix of the packed block and limits
                            // reading to those bytes.
                            token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // In a packed block, values are read until the block's length is used
                            // up. A zero-length block adds nothing but still counts as the field
                            // being present.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                // Inside the block, the values follow one another with no headers,
                                // and each ReadInt32 call consumes one of them.
                                achievementIds.Add(source.ReadInt32());
                            }
                            // Closing the token moves the outer reader past the packed block so
                            // the next header can be read.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        // The same rule as for rewards applies: the property is only assigned when
                        // it started as null. An existing list keeps its identity and gains the
                        // new ids at its end.
                        original = ((original == achievementIds) ? null : achievementIds);
                        if (original != null)
                        {
                            instance.AchievementIds = original;
                        }
                        continue;
                    }
                }
                // Unknown fields still cause the instance to be created, so the result is never
                // null once any field has been seen.
                if (instance == null)
                {
                    instance = new global::TorneVik.Common.AchievementsReadyToCompleteEvent();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // The unknown field's payload is dropped. It is not kept anywhere and is not
                // written back out by the Write method above.
                source.SkipField();
            }
            // An empty message, with no headers at all, still returns an instance whose
            // AchievementIds is left at its default.
            if (instance == null)
            {
                instance = new global::TorneVik.Common.AchievementsReadyToCompleteEvent();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }

        /// <summary>
        /// Writes the commodity key only when it is not null. The quantity is always written,
        /// including 0.
        /// </summary>
        private static void Write(global::TorneVik.Common.DailyAchievementReward instance, global::ProtoBuf.ProtoWriter dest)
        {
            // An exact type comparison is used, not an is test, so derived types are rejected even
            // though they could be cast.
            if (instance.GetType() != typeof(global::TorneVik.Common.DailyAchievementReward))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.DailyAchievementReward), instance.GetType());
            }
            // A null key writes no field 1 at all. On reading, this leaves the target's
            // CommodityKey unchanged.
            string commodityKey = instance.CommodityKey;
            if (commodityKey != null)
            {
                // Field 1 uses the length-delimited wire type, as protobuf requires for strings,
                // and the text is encoded as UTF-8.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(commodityKey, dest);
            }
            int quantity = instance.Quantity;
            // The quantity is written unconditionally. A quantity of 0 costs two bytes: one header
            // byte and one zero varint byte.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(quantity, dest);
        }

        /// <summary>
        /// Reads a daily reward. A missing key leaves CommodityKey unchanged, and a missing
        /// quantity leaves it at its current value.
        /// </summary>
        private static global::TorneVik.Common.DailyAchievementReward Read(global::TorneVik.Common.DailyAchievementReward
                                                                              instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.DailyAchievementReward();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The key is stored only when non-null, matching the Write method, which
                        // leaves out a null key.
                        string commodityKey = source.ReadString();
                        if (commodityKey != null)
                        {
                            instance.CommodityKey = commodityKey;
                        }
                        continue;
                    }
                    case 2:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.DailyAchievementReward();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Quantity is replaced by each field-2 occurrence, so for repeated values
                        // 4 and then 9, the stored quantity is 9.
                        int quantity = source.ReadInt32();
                        instance.Quantity = quantity;
                        continue;
                    }
                }
                if (instance == null)
                {
                    instance = new global::TorneVik.Common.DailyAchievementReward();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                // Skipping unknown fields lets a message carry fields numbered above 2 without
                // stopping this reader.
                source.SkipField();
            }
            if (instance == null)
            {
                // With no fields at all, the reward comes back with CommodityKey and Quantity at
                // their defaults.
                instance = new global::TorneVik.Common.DailyAchievementReward();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }

        /// <summary>
        /// Writes a user's achievement summary. Each dictionary entry becomes one length-prefixed
        /// sub-message under its own field number, 3, 4 or 5. A null dictionary writes nothing,
        /// while the scalar fields are always written, even when they are zero.
        /// </summary>
        private static void Write(global::TorneVik.Common.UserAchievementsV4Dto instance, global::ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Common.UserAchievementsV4Dto))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.UserAchievementsV4Dto), instance.GetType());
            }
            // Fields 1 and 2 are always written. A user id of 0 is sent explicitly rather than
            // being left out.
            int userId = instance.UserId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(userId, dest);
            int stars = instance.Stars;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(stars, dest);
            // Progress is written only when the dictionary exists. An empty dictionary and a null
            // one both produce no field-3 entries.
            Dictionary<int, int> progress = instance.Progress;
            if (progress != null)
            {
                Dictionary<int, int> progressEntries = progress;
                // Dictionary enumeration order is not defined, so the order of the field-3 entries
                // on the wire can differ from insertion order.
                foreach (KeyValuePair<int, int> current in progressEntries)
                {
                    // The header comes before StartSubItem because, in the length-delimited
                    // format, the length prefix follows the field header.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    // A null owner is passed to StartSubItem because the pair is a value type that
                    // has no reference identity to track. The token closes the length prefix after
                    // the pair is written.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // The key-value pair overloads write the key and the value inside the
                    // sub-message that was just opened.
                    Write(current, dest);
                    // Closing the token writes the entry's length prefix, so each field-3 entry is
                    // a complete key-value sub-message.
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Pass is keyed by AchievementType, so each entry's key is encoded by the pair
            // overload for that enum key type.
            Dictionary<global::TorneVik.Common.AchievementType, int> pass = instance.Pass;
            if (pass != null)
            {
                Dictionary<global::TorneVik.Common.AchievementType, int> passEntries = pass;
                foreach (KeyValuePair<global::TorneVik.Common.AchievementType, int> current2 in passEntries)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(current2, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token2, dest);
                }
            }
            // Each Complete entry pairs an integer key with a DateTime. How the date is encoded is
            // left to the pair overload called below.
            Dictionary<int, DateTime> complete = instance.Complete;
            if (complete != null)
            {
                Dictionary<int, DateTime> completeEntries = complete;
                foreach (KeyValuePair<int, DateTime> current3 in completeEntries)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // As with the other dictionaries, one sub-message is written per entry. For
                    // example, 3 entries produce 3 separate field-5 entries.
                    Write(current3, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token3, dest);
                }
            }
            // Version is written after the dictionaries because the fields go out in ascending
            // number order, from 1 to 9.
            int version = instance.Version;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(version, dest);
            int starsInInventory = instance.StarsInInventory;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(starsInInventory, dest);
            int totalStarsPossible = instance.TotalStarsPossible;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(totalStarsPossible, dest);
            // The percentage is written as is, without clamping, so a value such as 150 reaches
            // the receiver unchanged.
            int metaAchievementProgressPercentage = instance.MetaAchievementProgressPercentage;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(metaAchievementProgressPercentage, dest);
        }

        /// <summary>
        /// Reads the achievement summary. The three dictionaries accept one entry per occurrence of
        /// fields 3 to 5 and are added to in place when they already exist.
        /// </summary>
        private static global::TorneVik.Common.UserAchievementsV4Dto Read(global::TorneVik.Common.UserAchievementsV4Dto
                                                                             instance, global::ProtoBuf.ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                // number serves both for the scalar values and, in cases 3 to 5, for the field
                // number that the entry loops repeat on.
                int number;
                switch (field)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        number = source.ReadInt32();
                        instance.UserId = number;
                        continue;
                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        number = source.ReadInt32();
                        instance.Stars = number;
                        continue;
                    case 3:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The existing Progress dictionary is reused, so entries from this message
                        // are added next to any that are already present.
                        Dictionary<int, int> progress = instance.Progress;
                        Dictionary<int, int> original = progress;
                        if (progress == null)
                        {
                            progress = new Dictionary<int, int>();
                        }
                        // The field number is kept so that the loop keeps reading entries for as
                        // long as the next header is also field 3.
                        number = source.FieldNumber;
                        do
                        {
                            Dictionary<int, int> target = progress;
                            // An empty pair is passed in. The pair reader returns a new pair
                            // instead of filling this one, because pairs are immutable.
                            KeyValuePair<int, int> entry = new KeyValuePair<int, int>();
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // The pair reader returns a new pair built from the sub-message, and
                            // that returned pair is what gets added.
                            KeyValuePair<int, int> item = Read(entry, source);
                            // The pair goes in through ICollection.Add, which for a Dictionary
                            // throws on a duplicate key. For example, an existing key 4 met again
                            // by an incoming key 4 throws.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((ICollection<KeyValuePair<int, int>>)target).Add(item);
                        }
                        while (source.TryReadFieldHeader(number));
                        // The dictionary is assigned back only when it was created here, so an
                        // existing one keeps its identity.
                        original = ((original == progress) ? null : progress);
                        // Progress is assigned only when it started as null. An existing
                        // dictionary has already been filled in place.
                        if (original != null)
                        {
                            instance.Progress = original;
                        }
                        continue;
                    }
                    case 4:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Pass is merged in place like Progress, and a duplicate AchievementType
                        // key throws on Add just as a duplicate Progress key does.
                        Dictionary<global::TorneVik.Common.AchievementType, int> pass = instance.Pass;
                        Dictionary<global::TorneVik.Common.AchievementType, int> original2 = pass;
                        if (pass == null)
                        {
                            pass = new Dictionary<global::TorneVik.Common.AchievementType, int>();
                        }
                        // Consecutive field-4 headers keep this loop reading, and any other header
                        // ends it and returns control to the outer switch.
                        number = source.FieldNumber;
                        do
                        {
                            Dictionary<global::TorneVik.Common.AchievementType, int> target = pass;
                            KeyValuePair<global::TorneVik.Common.AchievementType, int> entry = new KeyValuePair<global::TorneVik.Common.AchievementType, int>();
                            global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each entry is read inside its own sub-item, so a short or empty
                            // entry cannot consume bytes that belong to the next field.
                            KeyValuePair<global::TorneVik.Common.AchievementType, int> item = Read(entry, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
                            ((ICollection<KeyValuePair<global::TorneVik.Common.AchievementType, int>>)target).Add(item);
                        }
                        while (source.TryReadFieldHeader(number));
                        // original2 becomes non-null only when this case created the dictionary,
                        // and only then is Pass assigned.
                        original2 = ((original2 == pass) ? null : pass);
                        if (original2 != null)
                        {
                            instance.Pass = original2;
                        }
                        continue;
                    }
                    case 5:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Complete is reused when present, so the DateTime entries read here are
                        // added to whatever the instance already holds.
                        Dictionary<int, DateTime> complete = instance.Complete;
                        Dictionary<int, DateTime> original3 = complete;
                        if (complete == null)
                        {
                            complete = new Dictionary<int, DateTime>();
                        }
                        number = source.FieldNumber;
                        do
                        {
                            Dictionary<int, DateTime> target = complete;
                            KeyValuePair<int, DateTime> entry = new KeyValuePair<int, DateTime>();
                            global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each completion entry is returned as a fresh pair from the
                            // sub-message, then added under the same duplicate-key rule as the
                            // other dictionaries.
                            KeyValuePair<int, DateTime> item = Read(entry, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
                            ((ICollection<KeyValuePair<int, DateTime>>)target).Add(item);
                        }
                        while (source.TryReadFieldHeader(number));
                        // As with Progress and Pass, an existing Complete dictionary keeps its
                        // identity and is never replaced.
                        original3 = ((original3 == complete) ? null : complete);
                        if (original3 != null)
                        {
                            instance.Complete = original3;
                        }
                        continue;
                    }
                    case 6:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Version is taken as sent. Nothing here compares it with any earlier
                        // value or rejects older versions.
                        number = source.ReadInt32();
                        instance.Version = number;
                        continue;
                    case 7:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        number = source.ReadInt32();
                        instance.StarsInInventory = number;
                        continue;
                    case 8:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // TotalStarsPossible is stored independently of Stars, and nothing here
                        // checks one against the other.
                        number = source.ReadInt32();
                        instance.TotalStarsPossible = number;
                        continue;
                    case 9:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The percentage is read without range checks, so values below 0 or above
                        // 100 are kept.
                        number = source.ReadInt32();
                        instance.MetaAchievementProgressPercentage = number;
                        continue;
                }
                // An unknown field such as 10 still creates the instance before it is skipped, so
                // the result is never null once any field has been seen.
                if (instance == null)
                {
                    instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                source.SkipField();
            }
            if (instance == null)
            {
                // A summary with no fields comes back with its scalars at default values and its
                // dictionaries at their defaults.
                instance = new global::TorneVik.Common.UserAchievementsV4Dto();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }

        /// <summary>
        /// Writes the experience total as a 64-bit varint. It is always written, including 0.
        /// </summary>
        private static void Write(global::TorneVik.Common.XpChangedEvent instance, global::ProtoBuf.ProtoWriter dest)
        {
            // The exact type check runs first, so a subclass throws before any byte is written.
            if (instance.GetType() != typeof(global::TorneVik.Common.XpChangedEvent))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.XpChangedEvent), instance.GetType());
            }
            long currentXP = instance.CurrentXP;
            // CurrentXP is a long written as a 64-bit varint. Values from 0 to 127 fit in one byte
            // after the one-byte header.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(currentXP, dest);
        }

        /// <summary>
        /// Reads the experience total. A message without field 1 leaves CurrentXP at its current
        /// value, or at 0 for a new instance.
        /// </summary>
        private static global::TorneVik.Common.XpChangedEvent Read(global::TorneVik.Common.XpChangedEvent instance,
                                                                      global::ProtoBuf.ProtoReader source)
        {
            int field;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                    {
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Common.XpChangedEvent();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadInt64 matches the 64-bit write, so totals above the int range
                        // survive the round trip.
                        long currentXP = source.ReadInt64();
                        instance.CurrentXP = currentXP;
                        continue;
                    }
                }
                // Any field other than 1 is skipped, so extra fields from a sender do not disturb
                // CurrentXP.
                if (instance == null)
                {
                    instance = new global::TorneVik.Common.XpChangedEvent();
                    global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                }
                source.SkipField();
            }
            if (instance == null)
            {
                // An empty message returns a new event whose CurrentXP is 0.
                instance = new global::TorneVik.Common.XpChangedEvent();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }

        /// <summary>
        /// Writes the channel name and socket id as fields 1 and 2. Either one is left out when it
        /// is null, so the receiver sees it as absent rather than as an empty string.
        /// </summary>
        private static void Write(global::TorneVik.Common.PusherAuthRequest instance, global::ProtoBuf.ProtoWriter dest)
        {
            // The same exact-type rule as in the other writers applies here, so the request's
            // fields are never written for a subclass.
            if (instance.GetType() != typeof(global::TorneVik.Common.PusherAuthRequest))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PusherAuthRequest), instance.GetType());
            }
            // ChannelName is written first, as field 1, ahead of the socket id, following
            // ascending field order.
            string channelName = instance.ChannelName;
            if (channelName != null)
            {
                // The length-delimited wire type carries the UTF-8 bytes of the channel name,
                // preceded by their length.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(channelName, dest);
            }
            string socketId = instance.SocketId;
            // SocketId is checked on its own, so the request can carry either value, both, or
            // neither.
            if (socketId != null)
            {
                // Field 2 uses the same string encoding as field 1. An empty, non-null socket id
                // is still written, as a zero-length field.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(socketId, dest);
            }
        }
    }
}
