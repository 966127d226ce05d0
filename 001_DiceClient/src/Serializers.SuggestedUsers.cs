#pragma warning disable 618, 612
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
namespace Dice.Client {
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Reads a SuggestedUser from the reader. If instance is non-null, fields are merged into
        /// it: scalars and strings overwrite, the incentives array grows, and the behaviors list
        /// gets items appended. If instance is null, an object is created lazily the first time any
        /// field (even an unknown one) or the end of input is reached. The return value is
        /// therefore never null, and an empty message yields a default-constructed SuggestedUser.
        /// </summary>
        private static TorneVik.Dice.Common.SuggestedUser Read(TorneVik.Dice.Common.SuggestedUser instance, ProtoBuf.ProtoReader reader)
        {
            // Holds the decoded enum for field 9. If the raw number matches no member,
            // ThrowEnumException throws, so the default value is never stored.
            TorneVik.Dice.Common.SuggestedUserType userType = default(TorneVik.Dice.Common.SuggestedUserType);
            // Holds the number from the most recent header read in the loop. The repeated-field
            // cases below do not use it for their inner loop; they read reader.FieldNumber
            // instead.
            int field;
            // Standard protobuf read loop: ReadFieldHeader returns 0 at the end of this message or
            // sub-item, so the loop stops there. Each known field number jumps to its case. Any
            // other number falls through to the skip below.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                // Every case ends with continue, which jumps back to the loop head and reads the
                // next header. Only numbers with no case fall out of the switch and reach the
                // create-then-skip code after it.
                switch (field)
                {
                    case 1:
                        {
                            // Every case opens with this same null check, so whichever field
                            // arrives first creates the object. The order of fields on the wire
                            // therefore has no effect on whether an object exists.
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                // NoteObject registers the new object with the reader before any
                                // field is set. Reference tracking needs this to resolve
                                // back-references to it. Every lazy creation in this file follows
                                // the same step.
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // Field 1 is read as a varint Int32 and assigned with no guard. A
                            // merged message that carries field 1 replaces the earlier Id, even
                            // with 0, and a message without field 1 leaves Id as it was.
                            int value = reader.ReadInt32();
                            instance.Id = value;
                            continue;
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            // A null string leaves any existing value in place, so merging never
                            // blanks a field that is already set. The same check guards every
                            // string field below.
                            if (text != null)
                            {
                                instance.Name = text;
                            }
                            continue;
                        }
                    // Fields 3 to 6 are four separate picture strings handled exactly like Name.
                    // Each case only touches its own property, so a message that carries just
                    // field 5 changes PictureLarge and leaves the other three as they are.
                    case 3:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.PictureSmall = text;
                            }
                            continue;
                        }
                    case 4:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.PictureMedium = text;
                            }
                            continue;
                        }
                    case 5:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.PictureLarge = text;
                            }
                            continue;
                        }
                    case 6:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.PictureExtraLarge = text;
                            }
                            continue;
                        }
                    case 7:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // BclHelpers encodes DateTime in protobuf-net's own sub-message
                            // layout, not as a plain scalar. Here the result is assigned straight
                            // away, so decoding can replace an existing date.
                            DateTime? lastLoginDate = ProtoBuf.BclHelpers.ReadDateTime(reader);
                            instance.LastLoginDate = lastLoginDate;
                            continue;
                        }
                    // Field 8 follows the string pattern: a present non-null value replaces
                    // DisplayName, and nothing else on the instance changes.
                    case 8:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.DisplayName = text;
                            }
                            continue;
                        }
                    // Field 9 is decoded inline into the local userType declared at the top of the
                    // method. It does not call the Read(SuggestedUserType) overload further down,
                    // even though that overload uses the same mapping.
                    case 9:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // The wire numbers run 0..11, 11 being no member. An unlisted number such as 12
                            // throws instead of being skipped. Write(SuggestedUserType) uses the
                            // same table, so the two must be changed together.
                            int rawType = reader.ReadInt32();
                            // Worked example: raw 5 fails the first five tests and yields
                            // SmartMatch, and raw 11 is turned into the enum by a direct cast. A
                            // negative raw value such as -1 matches no test and reaches the
                            // throwing else branch.
                            if (rawType == 0)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.Friend;
                            }
                            else if (rawType == 1)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.InGameBuddies;
                            }
                            else if (rawType == 2)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.ImplicitAppInvite;
                            }
                            else if (rawType == 3)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.InviteFriend;
                            }
                            else if (rawType == 4)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay;
                            }
                            else if (rawType == 5)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.SmartMatch;
                            }
                            else if (rawType == 6)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.Phantom;
                            }
                            else if (rawType == 7)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.PromotedUser;
                            }
                            else if (rawType == 8)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.AdvertisedPlayer;
                            }
                            else if (rawType == 9)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.Bot;
                            }
                            else if (rawType == 10)
                            {
                                userType = TorneVik.Dice.Common.SuggestedUserType.SuggestedUser;
                            }
                            else if (rawType == 11)
                            {
                                userType = ((TorneVik.Dice.Common.SuggestedUserType)11);
                            }
                            else
                            {
                                reader.ThrowEnumException(typeof(TorneVik.Dice.Common.SuggestedUserType), rawType);
                            }
                            // Type is overwritten each time field 9 appears, so if the field
                            // occurs twice in one message the later value is the one kept.
                            instance.Type = userType;
                            continue;
                        }
                    // Fields 10, 11 and 12 are plain strings with the same null guard as the other
                    // string fields, each one writing only its own property.
                    case 10:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.FacebookUserId = text;
                            }
                            continue;
                        }
                    case 11:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.FbSource = text;
                            }
                            continue;
                        }
                    case 12:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                instance.InviteToken = text;
                            }
                            continue;
                        }
                    // Field 13 is assigned without a guard, so a false on the wire clears a Nearby
                    // that an earlier message set to true.
                    case 13:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            bool nearby = reader.ReadBoolean();
                            instance.Nearby = nearby;
                            continue;
                        }
                    case 14:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // The same BclHelpers scheme applies to TimeSpan. The nullable result
                            // is assigned directly.
                            TimeSpan? utcOffset = ProtoBuf.BclHelpers.ReadTimeSpan(reader);
                            instance.UtcOffset = utcOffset;
                            continue;
                        }
                    // StarLevel uses the same unguarded Int32 assignment as Id in field 1. A value
                    // of 0 read here replaces any earlier level.
                    case 15:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            int starLevel = reader.ReadInt32();
                            instance.StarLevel = starLevel;
                            continue;
                        }
                    case 16:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // The current value is passed in so the nested Read can merge into it.
                            // A non-null result replaces the property. For a sub-item, the pair
                            // StartSubItem/EndSubItem bounds the reader to the length prefix, and
                            // it must always be balanced.
                            TorneVik.Common.EquippedVanityItems equippedVanityItems = instance.EquippedVanityItems;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Common.EquippedVanityItems readItems = Read(equippedVanityItems, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (readItems != null)
                            {
                                instance.EquippedVanityItems = readItems;
                            }
                            continue;
                        }
                    case 17:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // The property's list is captured before anything is added. The
                            // identity comparison after the loop uses this reference to decide
                            // whether the setter needs to run.
                            List<TorneVik.Common.UserBehaviorDto> existingBehaviors = instance.Behaviors;
                            List<TorneVik.Common.UserBehaviorDto> behaviors = existingBehaviors;
                            if (behaviors == null)
                            {
                                // A new list is made only when Behaviors is null. Worked example:
                                // an existing list of 1 item plus two field-17 entries leaves that
                                // same list with 3 items and no setter call, while a null property
                                // ends up holding a new 2-item list.
                                behaviors = new List<TorneVik.Common.UserBehaviorDto>();
                            }
                            // A repeated field arrives as consecutive entries with the same
                            // number. TryReadFieldHeader consumes the next header only when it
                            // matches, so one case handles the whole run. The do-while relies on
                            // the current header already having been read.
                            int fieldNumber = reader.FieldNumber;
                            do {
                                ProtoBuf.SubItemToken itemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Each element is read into a fresh object (default passed), so
                                // list items are never merged with existing ones.
                                TorneVik.Common.UserBehaviorDto behavior = Read(default(TorneVik.Common.UserBehaviorDto), reader);
                                ProtoBuf.ProtoReader.EndSubItem(itemToken, reader);
                                // Entries are appended in wire order after whatever the list
                                // already held. Nothing is removed or deduplicated, so merging the
                                // same message twice doubles the entries.
                                behaviors.Add(behavior);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            // If the existing list was reused, items were added in place and no
                            // reassignment is needed, so behaviors becomes null to skip the
                            // setter. Only a newly created list is assigned.
                            behaviors = (((object)existingBehaviors == (object)behaviors) ? null : behaviors);
                            if (behaviors != null)
                            {
                                instance.Behaviors = behaviors;
                            }
                            continue;
                        }
                    case 18:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // Arrays cannot grow, so the new elements are collected in a list
                            // first. Then a new array is built from the old elements followed by
                            // the new ones. Example: 2 existing and 3 read gives a 5-element array
                            // with the old items at 0..1 and the new ones at 2..4.
                            TorneVik.Common.IncentiveModel[] incentives = instance.Incentives;
                            List<TorneVik.Common.IncentiveModel> readIncentives = new List<TorneVik.Common.IncentiveModel>();
                            // As in field 17, the number of the header already consumed is kept so
                            // that TryReadFieldHeader only swallows further headers with this same
                            // number.
                            int fieldNumber = reader.FieldNumber;
                            do {
                                ProtoBuf.SubItemToken itemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                TorneVik.Common.IncentiveModel incentive = Read(default(TorneVik.Common.IncentiveModel), reader);
                                ProtoBuf.ProtoReader.EndSubItem(itemToken, reader);
                                // New incentives are buffered here because the final array size is
                                // known only after the run of field-18 entries ends.
                                readIncentives.Add(incentive);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            int existingCount;
                            if (incentives == null)
                            {
                                existingCount = 0;
                            }
                            else
                            {
                                existingCount = incentives.Length;
                            }
                            TorneVik.Common.IncentiveModel[] merged = new TorneVik.Common.IncentiveModel[existingCount + readIncentives.Count];
                            // A null existing array is treated as length 0, and CopyTo is skipped
                            // because incentives is null in that case.
                            if (existingCount != 0)
                            {
                                incentives.CopyTo(merged, 0);
                            }
                            // The do-while body always runs at least once, so readIncentives holds
                            // at least one element here. The merged array is therefore always
                            // longer than the old one by the number of entries read.
                            readIncentives.CopyTo(merged, existingCount);
                            // The setter always receives a new array object. The old array is only
                            // read by CopyTo, so any other holder of that array still sees its old
                            // contents.
                            instance.Incentives = merged;
                            continue;
                        }
                    // Fields 19, 20 and 21 use the same merge-into-current pattern as field 16.
                    // Each one calls the Read overload picked by the type of its property.
                    case 19:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            TorneVik.Common.Presence.PresenceDto presence = instance.Presence;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Common.Presence.PresenceDto presenceDto = Read(presence, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (presenceDto != null)
                            {
                                instance.Presence = presenceDto;
                            }
                            continue;
                        }
                    case 20:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            TorneVik.Dice.Common.SuggestedUserStatsDto stats = instance.Stats;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // This resolves to the SuggestedUserStatsDto reader in this file. That
                            // reader never returns null, so for field 20 the null check below
                            // always passes, and Stats is set either to the object it merged into
                            // or to a newly created one.
                            TorneVik.Dice.Common.SuggestedUserStatsDto suggestedUserStatsDto = Read(stats, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (suggestedUserStatsDto != null)
                            {
                                instance.Stats = suggestedUserStatsDto;
                            }
                            continue;
                        }
                    case 21:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // Rivalry is passed in so that its nested reader can merge into it. A
                            // non-null result replaces the property, exactly as for Presence and
                            // Stats.
                            TorneVik.Dice.Common.Rivalry.RivalryDto rivalry = instance.Rivalry;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.Rivalry.RivalryDto rivalryDto = Read(rivalry, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (rivalryDto != null)
                            {
                                instance.Rivalry = rivalryDto;
                            }
                            continue;
                        }
                }
                // An unknown field still forces the instance to exist before it is skipped. This
                // keeps the method from returning null for a message that only holds unrecognized
                // fields.
                if (instance == null)
                {
                    TorneVik.Dice.Common.SuggestedUser created = new TorneVik.Dice.Common.SuggestedUser();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    instance = created;
                }
                // Skipping unknown fields lets newer senders add field numbers without breaking
                // this reader.
                reader.SkipField();
            }
            // This branch is reached with null only when the message had no fields at all.
            if (instance == null)
            {
                TorneVik.Dice.Common.SuggestedUser suggestedUser = new TorneVik.Dice.Common.SuggestedUser();
                ProtoBuf.ProtoReader.NoteObject(suggestedUser, reader);
                instance = suggestedUser;
            }
            // A caller that passed an existing object gets that same reference back, filled with
            // the merged fields. A caller that passed default gets the object created during the
            // read.
            return instance;
        }
        /// <summary>
        /// Emits the stats message, whose only member is AverageScore as varint field 1. An
        /// instance whose AverageScore is null produces an empty message, and the stats reader
        /// turns that back into a default object.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.SuggestedUserStatsDto instance, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is written. A subclass would carry members that this serializer
            // does not know about, so it throws instead of writing a partial message.
            if (((object)instance).GetType() != typeof(TorneVik.Dice.Common.SuggestedUserStatsDto))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.SuggestedUserStatsDto), ((object)instance).GetType());
            }
            // A null AverageScore writes nothing, so it stays null on read. A value of 0 is still
            // written, which keeps 0 distinct from absent.
            int? averageScore = instance.AverageScore;
            if (averageScore.HasValue)
            {
                int value = averageScore.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                // Field 1 is written as a standard protobuf Int32 varint. A non-negative value
                // takes one to five bytes, while a negative value takes ten bytes because it is
                // sign-extended to 64 bits.
                ProtoBuf.ProtoWriter.WriteInt32(value, writer);
            }
        }
        /// <summary>
        /// Reads SuggestedUserStatsDto with the same lazy-create and merge rules. Field 1 is the
        /// only known field, and everything else is skipped.
        /// </summary>
        private static TorneVik.Dice.Common.SuggestedUserStatsDto Read(TorneVik.Dice.Common.SuggestedUserStatsDto instance, ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                // An if/else stands in for a switch because only field 1 is known. Every other
                // number goes to the else branch and is skipped.
                if (field == 1)
                {
                    if (instance == null)
                    {
                        TorneVik.Dice.Common.SuggestedUserStatsDto created = new TorneVik.Dice.Common.SuggestedUserStatsDto();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        instance = created;
                    }
                    // ReadInt32 returns a plain int, which is converted implicitly to int?. A
                    // present field 1 therefore always produces a non-null AverageScore, including
                    // 0, matching the writer's HasValue rule.
                    int? averageScore = reader.ReadInt32();
                    instance.AverageScore = averageScore;
                }
                else
                {
                    if (instance == null)
                    {
                        TorneVik.Dice.Common.SuggestedUserStatsDto created = new TorneVik.Dice.Common.SuggestedUserStatsDto();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        instance = created;
                    }
                    reader.SkipField();
                }
            }
            // The result is still null at this point only when the stats message had no fields at
            // all.
            if (instance == null)
            {
                TorneVik.Dice.Common.SuggestedUserStatsDto suggestedUserStatsDto = new TorneVik.Dice.Common.SuggestedUserStatsDto();
                ProtoBuf.ProtoReader.NoteObject(suggestedUserStatsDto, reader);
                instance = suggestedUserStatsDto;
            }
            return instance;
        }
        /// <summary>
        /// Writes the enum as field 1 using the fixed wire numbers, 0..11. A value
        /// outside the listed members throws. This table must match both Read(SuggestedUserType)
        /// and the field 9 decoding in Read(SuggestedUser).
        /// </summary>
        private static void Write(TorneVik.Dice.Common.SuggestedUserType value, ProtoBuf.ProtoWriter writer)
        {
            // The header is written before the value is checked. When the value is unmapped,
            // ThrowEnumException runs after field 1's header has already been written.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            if (value == TorneVik.Dice.Common.SuggestedUserType.Friend)
            {
                ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.InGameBuddies)
            {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.ImplicitAppInvite)
            {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.InviteFriend)
            {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay)
            {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.SmartMatch)
            {
                // Worked example: SmartMatch fails the first five comparisons and writes 5. The
                // Read(SuggestedUserType) overload maps 5 back to SmartMatch, so the value
                // survives a round trip.
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.Phantom)
            {
                ProtoBuf.ProtoWriter.WriteInt32(6, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.PromotedUser)
            {
                ProtoBuf.ProtoWriter.WriteInt32(7, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.AdvertisedPlayer)
            {
                ProtoBuf.ProtoWriter.WriteInt32(8, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.Bot)
            {
                ProtoBuf.ProtoWriter.WriteInt32(9, writer);
            }
            else if (value == TorneVik.Dice.Common.SuggestedUserType.SuggestedUser)
            {
                ProtoBuf.ProtoWriter.WriteInt32(10, writer);
            }
            else if (value == ((TorneVik.Dice.Common.SuggestedUserType)11))
            {
                ProtoBuf.ProtoWriter.WriteInt32(11, writer);
            }
            else
            {
                // Any other number cast to the enum, such as 12 or -1, ends here and throws.
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)value);
            }
        }
        /// <summary>
        /// The value argument is not used. The result comes only from the wire number, and unknown
        /// numbers throw.
        /// </summary>
        private static TorneVik.Dice.Common.SuggestedUserType Read(TorneVik.Dice.Common.SuggestedUserType value, ProtoBuf.ProtoReader reader)
        {
            // Each mapped branch overwrites result. The default value is never returned for any of
            // the twelve mapped numbers.
            TorneVik.Dice.Common.SuggestedUserType result = default(TorneVik.Dice.Common.SuggestedUserType);
            // The single Int32 read here is mapped through the same table as the field 9 decoding
            // in the SuggestedUser reader. For example, raw 9 yields Bot.
            int raw = reader.ReadInt32();
            if (raw == 0)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.Friend;
            }
            else if (raw == 1)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.InGameBuddies;
            }
            else if (raw == 2)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.ImplicitAppInvite;
            }
            else if (raw == 3)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.InviteFriend;
            }
            else if (raw == 4)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay;
            }
            else if (raw == 5)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.SmartMatch;
            }
            else if (raw == 6)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.Phantom;
            }
            else if (raw == 7)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.PromotedUser;
            }
            else if (raw == 8)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.AdvertisedPlayer;
            }
            else if (raw == 9)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.Bot;
            }
            else if (raw == 10)
            {
                result = TorneVik.Dice.Common.SuggestedUserType.SuggestedUser;
            }
            else if (raw == 11)
            {
                result = ((TorneVik.Dice.Common.SuggestedUserType)11);
            }
            else
            {
                reader.ThrowEnumException(typeof(TorneVik.Dice.Common.SuggestedUserType), raw);
            }
            return result;
        }
        /// <summary>
        /// Each list entry is written as its own field 1 sub-item, which is the repeated layout the
        /// reader loops over. A null list writes nothing, while an empty list also writes nothing,
        /// so both read back as null when reading into a fresh instance.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.SuggestedUsersResponse instance, ProtoBuf.ProtoWriter writer)
        {
            // This is the same exact-type check as the stats writer, so a derived response type
            // throws before any field is written.
            if (((object)instance).GetType() != typeof(TorneVik.Dice.Common.SuggestedUsersResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.SuggestedUsersResponse), ((object)instance).GetType());
            }
            List<TorneVik.Dice.Common.SuggestedUser> suggestedUsers = instance.SuggestedUsers;
            if (suggestedUsers != null)
            {
                // The List struct enumerator is used directly. Adding or removing entries during
                // this loop makes MoveNext throw InvalidOperationException.
                List<TorneVik.Dice.Common.SuggestedUser>.Enumerator enumerator = suggestedUsers.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    TorneVik.Dice.Common.SuggestedUser current = enumerator.Current;
                    // WireType.String marks each user as a length-delimited entry, which is the
                    // framing the reader's StartSubItem expects for field 1.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    // StartSubItem takes the object so the writer can track it as a reference, and
                    // EndSubItem writes the length prefix. The two calls must pair up.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, writer);
                    // Users are written in list order, and the reader appends them in that same
                    // order, so list positions survive a round trip.
                    Write(current, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            // NextRefresh is written only when it has a value, so on read it stays null when
            // absent.
            DateTime? nextRefresh = instance.NextRefresh;
            if (nextRefresh.HasValue)
            {
                DateTime value = nextRefresh.GetValueOrDefault();
                // Field 2 is declared length-delimited because WriteDateTime emits a nested
                // message. The reader's case 2 pairs it with ReadDateTime.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.BclHelpers.WriteDateTime(value, writer);
            }
        }
        /// <summary>
        /// Reads SuggestedUsersResponse. Field 1 appends users to any existing list, and field 2
        /// sets NextRefresh. Otherwise it follows the same lazy-create rules, and the result is
        /// never null.
        /// </summary>
        private static TorneVik.Dice.Common.SuggestedUsersResponse Read(TorneVik.Dice.Common.SuggestedUsersResponse instance, ProtoBuf.ProtoReader reader)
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
                                TorneVik.Dice.Common.SuggestedUsersResponse created = new TorneVik.Dice.Common.SuggestedUsersResponse();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            List<TorneVik.Dice.Common.SuggestedUser> existingUsers = instance.SuggestedUsers;
                            // The list is captured the same way as field 17 of SuggestedUser.
                            // Entries are appended to an existing list, and only a newly created
                            // list is passed to the setter.
                            List<TorneVik.Dice.Common.SuggestedUser> suggestedUsers = existingUsers;
                            if (suggestedUsers == null)
                            {
                                suggestedUsers = new List<TorneVik.Dice.Common.SuggestedUser>();
                            }
                            int fieldNumber = reader.FieldNumber;
                            do {
                                ProtoBuf.SubItemToken itemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Each user is read from default, so every entry becomes a fresh
                                // object. Because the SuggestedUser reader never returns null,
                                // even an empty entry adds a default SuggestedUser rather than a
                                // null item.
                                TorneVik.Dice.Common.SuggestedUser user = Read(default(TorneVik.Dice.Common.SuggestedUser), reader);
                                ProtoBuf.ProtoReader.EndSubItem(itemToken, reader);
                                suggestedUsers.Add(user);
                            } while (reader.TryReadFieldHeader(fieldNumber));
                            // Reassignment only happens if a new list was created. A reused list
                            // already holds the appended users.
                            suggestedUsers = (((object)existingUsers == (object)suggestedUsers) ? null : suggestedUsers);
                            if (suggestedUsers != null)
                            {
                                instance.SuggestedUsers = suggestedUsers;
                            }
                            continue;
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                TorneVik.Dice.Common.SuggestedUsersResponse created = new TorneVik.Dice.Common.SuggestedUsersResponse();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // NextRefresh is replaced each time field 2 appears, so with two
                            // occurrences the later value is kept.
                            DateTime? nextRefresh = ProtoBuf.BclHelpers.ReadDateTime(reader);
                            instance.NextRefresh = nextRefresh;
                            continue;
                        }
                }
                if (instance == null)
                {
                    TorneVik.Dice.Common.SuggestedUsersResponse created = new TorneVik.Dice.Common.SuggestedUsersResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    instance = created;
                }
                reader.SkipField();
            }
            if (instance == null)
            {
                TorneVik.Dice.Common.SuggestedUsersResponse suggestedUsersResponse = new TorneVik.Dice.Common.SuggestedUsersResponse();
                ProtoBuf.ProtoReader.NoteObject(suggestedUsersResponse, reader);
                instance = suggestedUsersResponse;
            }
            return instance;
        }
        /// <summary>
        /// Error, IsSuccess and Trace live on the non-generic Response base and use fields 1 to 3.
        /// The typed Data payload uses field 101, which is kept apart from the base numbers.
        /// IsSuccess is always written, even when false, while the other fields are written only
        /// when non-null.
        /// </summary>
        private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> instance, ProtoBuf.ProtoWriter writer)
        {
            // This is the exact-type check again. A subclass of this Response type throws before
            // the Error field is reached.
            if (((object)instance).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>), ((object)instance).GetType());
            }
            // The cast reads Error through the base Response type. The same cast is used for
            // IsSuccess and Trace below, while Data is read from the generic type itself.
            TorneVik.Common.Error error = ((TorneVik.Common.Response)instance).Error;
            if (error != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(error, writer);
                // The Error overload is chosen by the argument type, and its output is framed by
                // the token opened just above, which EndSubItem closes with a length prefix.
                Write(error, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            bool isSuccess = ((TorneVik.Common.Response)instance).IsSuccess;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            // Since IsSuccess is written unconditionally, a reader into a fresh instance always
            // gets an explicit value for it, false included.
            ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
            string trace = ((TorneVik.Common.Response)instance).Trace;
            if (trace != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(trace, writer);
            }
            TorneVik.Dice.Common.SuggestedUsersResponse data = instance.Data;
            if (data != null)
            {
                // Worked example: field 101 with wire type 2 gives tag 101 times 8 plus 2, which
                // is 810 and takes two varint bytes. Fields 1 to 3 fit their tags in one byte
                // each.
                ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
                Write(data, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token2, writer);
            }
        }
        /// <summary>
        /// Reads the wrapped response, merging into instance when one is given. The Error and Data
        /// sub-items merge into their current values, and null results keep the previous ones. The
        /// result is never null.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> instance, ProtoBuf.ProtoReader reader)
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
                                TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> created = new TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // The current Error is passed in, so a second field 1 in the same
                            // message merges into the Error set by the first one instead of
                            // replacing it outright.
                            TorneVik.Common.Error error = ((TorneVik.Common.Response)instance).Error;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Common.Error readError = Read(error, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            if (readError != null)
                            {
                                ((TorneVik.Common.Response)instance).Error = readError;
                            }
                            continue;
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> created = new TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // Bool fields overwrite the current value, even with false.
                            bool isSuccess = reader.ReadBoolean();
                            ((TorneVik.Common.Response)instance).IsSuccess = isSuccess;
                            continue;
                        }
                    case 3:
                        {
                            if (instance == null)
                            {
                                TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> created = new TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // Trace follows the same null-guard rule as the SuggestedUser string
                            // fields, so a null read keeps the earlier Trace.
                            string text = reader.ReadString();
                            if (text != null)
                            {
                                ((TorneVik.Common.Response)instance).Trace = text;
                            }
                            continue;
                        }
                    case 101:
                        {
                            if (instance == null)
                            {
                                TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> created = new TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>();
                                ProtoBuf.ProtoReader.NoteObject(created, reader);
                                instance = created;
                            }
                            // Data merges the way Error does. Because the SuggestedUsersResponse
                            // reader never returns null, the setter runs on every occurrence of
                            // field 101.
                            TorneVik.Dice.Common.SuggestedUsersResponse data = instance.Data;
                            ProtoBuf.SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.SuggestedUsersResponse suggestedUsersResponse = Read(data, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token2, reader);
                            if (suggestedUsersResponse != null)
                            {
                                instance.Data = suggestedUsersResponse;
                            }
                            continue;
                        }
                }
                // Numbers 4 to 100 and any number above 101 have no case. They still create the
                // wrapper before being skipped, so the result stays non-null.
                if (instance == null)
                {
                    TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> created = new TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    instance = created;
                }
                reader.SkipField();
            }
            if (instance == null)
            {
                TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse> response = new TorneVik.Common.Response<TorneVik.Dice.Common.SuggestedUsersResponse>();
                ProtoBuf.ProtoReader.NoteObject(response, reader);
                instance = response;
            }
            return instance;
        }
        /// <summary>
        /// Writes the acknowledgement. Tree is field 1 and is written only when non-null.
        /// LastAcknowledgedScore is always written as field 2, even when it is zero.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.TreeClimb.TreeClimbAcknowledgeResponse instance, ProtoBuf.ProtoWriter writer)
        {
            // A subclass of TreeClimbAcknowledgeResponse throws here, before Tree or
            // LastAcknowledgedScore is written.
            if (((object)instance).GetType() != typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbAcknowledgeResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.TreeClimb.TreeClimbAcknowledgeResponse), ((object)instance).GetType());
            }
            // Tree is nested as a length-delimited sub-item through its own Write overload. A null
            // Tree leaves field 1 out entirely.
            TorneVik.Dice.Common.TreeClimb.TreeClimbDto tree = instance.Tree;
            if (tree != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tree, writer);
                Write(tree, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int lastAcknowledgedScore = instance.LastAcknowledgedScore;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            // Worked example: a score of 0 costs two bytes, one tag byte for field 2 as a varint
            // and one value byte. No value of this non-nullable int is ever left out.
            ProtoBuf.ProtoWriter.WriteInt32(lastAcknowledgedScore, writer);
        }
    }
}
#pragma warning restore 618, 612
