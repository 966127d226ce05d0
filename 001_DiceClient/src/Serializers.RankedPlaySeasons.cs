/*
 * Serializes ranked play season data to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, as part of the Serializers type model. Most model types here have a
 * Write that emits numbered fields and a Read that loops over field headers until the current
 * message ends, and both sides use the same field numbers and wire types. Nested models are framed
 * as length-delimited sub-items: a season model holds metadata, player and community parts, a
 * player holds a rank, metadata holds repeated tiers, and a threshold reward holds a threshold
 * plus repeated rewards. Every StartSubItem is paired with an EndSubItem on the same token. Each
 * Read creates its target lazily, registers it with NoteObject and skips unknown fields.
 */
using ProtoBuf.Meta;
using System;
using System.Runtime.CompilerServices;
using Action = System.Action;
using Collections = System.Collections;
using Diagnostics = System.Diagnostics;
using IO = System.IO;
using ProtoBuf;

namespace Dice.Client
{
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes a rank as two varint fields, 1 for Wins and 2 for MasterWinStreak, into whatever
        /// message or sub-item the writer currently has open; the caller supplies the framing. Both
        /// ints are written even when zero, so a rank with Wins 0 and MasterWinStreak 0 still
        /// produces two headers and two zero values. There is no null guard, so a null value fails
        /// at the GetType call; the player Write below checks for null before calling this.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.RankedPlayRankModel value, ProtoWriter writer)
        {
            // Only the exact declared type is accepted: a subclass could carry state that these
            // fixed field numbers cannot express, so ThrowUnexpectedSubtype stops the write
            // instead of emitting a partial object.
            if ((value.GetType() != typeof(TorneVik.Dice.Common.RankedPlayRankModel)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RankedPlayRankModel), value.GetType());
            }
            int num = value.Wins;
            // Under the Variant wire type, values from 0 to 127 take one byte after the header,
            // while a negative value is sign-extended and takes ten bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(num, writer);
            int num1 = value.MasterWinStreak;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(num1, writer);
        }
        /// <summary>
        /// Reads a rank from the current message or sub-item. It merges into value when one is
        /// passed in, and otherwise creates a new instance when the first field arrives. Fields are
        /// applied in stream order, so if field 1 appears twice, first with 4 and then with 7, Wins
        /// ends as 7. The result is never null: even an empty message yields a default instance.
        /// </summary>
        private static TorneVik.Dice.Common.RankedPlayRankModel Read(TorneVik.Dice.Common.RankedPlayRankModel value, ProtoReader reader)
        {
            int num;
            // ReadFieldHeader returns the next field number, or zero when the current message or
            // sub-item ends, and that zero is what stops this loop; the caller's EndSubItem then
            // moves the reader back to the outer message.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                int num2;
                switch (num)
                {
                    case 1:
                        {
                            // Each branch creates the instance lazily and calls NoteObject at
                            // once, so the reader learns of the object before any of its fields
                            // are set. The same block repeats in every branch because any field
                            // may be the first one seen.
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlayRankModel rankedPlayRankModel = new TorneVik.Dice.Common.RankedPlayRankModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlayRankModel, reader);
                                value = rankedPlayRankModel;
                            }
                            // A value already present in a passed-in instance is overwritten here,
                            // so Read merges field by field instead of resetting the whole object.
                            num2 = reader.ReadInt32();
                            value.Wins = num2;
                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlayRankModel rankedPlayRankModel1 = new TorneVik.Dice.Common.RankedPlayRankModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlayRankModel1, reader);
                                value = rankedPlayRankModel1;
                            }
                            num2 = reader.ReadInt32();
                            value.MasterWinStreak = num2;
                            continue;
                        }
                    // Unknown field numbers are consumed with SkipField according to their wire
                    // type, so a stream carrying extra fields still parses and the known fields
                    // keep the values read for them.
                    default:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlayRankModel rankedPlayRankMode1 = new TorneVik.Dice.Common.RankedPlayRankModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlayRankMode1, reader);
                                value = rankedPlayRankMode1;
                            }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            // Reached when the message held no fields and no value was passed in; returning a
            // fresh default instance means callers never receive null from this Read.
            if (value == null)
            {
                TorneVik.Dice.Common.RankedPlayRankModel rankedPlayRankModel2 = new TorneVik.Dice.Common.RankedPlayRankModel();
                ProtoBuf.ProtoReader.NoteObject(rankedPlayRankModel2, reader);
                value = rankedPlayRankModel2;
            }
            return value;
        }

        /// <summary>
        /// Community stats are written the same way as the rank: after the exact-type check,
        /// TotalMatchesPlayed goes out as field 1 and NumMasters as field 2, both varints written
        /// even when zero.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel value, ProtoWriter writer)
        {
            if ((value.GetType() != typeof(TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel), value.GetType());
            }
            int num = value.TotalMatchesPlayed;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(num, writer);
            int num1 = value.NumMasters;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(num1, writer);
        }
        /// <summary>
        /// Mirrors the community stats Write: field 1 sets TotalMatchesPlayed, field 2 sets
        /// NumMasters, other fields are skipped, and a passed-in instance is updated in place
        /// rather than replaced.
        /// </summary>
        private static TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel Read(TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                int num1;
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel rankedPlaySeasonCommunityStatsModel = new TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonCommunityStatsModel, reader);
                                value = rankedPlaySeasonCommunityStatsModel;
                            }
                            num1 = reader.ReadInt32();
                            value.TotalMatchesPlayed = num1;
                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel rankedPlaySeasonCommunityStatsModel1 = new TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonCommunityStatsModel1, reader);
                                value = rankedPlaySeasonCommunityStatsModel1;
                            }
                            num1 = reader.ReadInt32();
                            value.NumMasters = num1;
                            continue;
                        }
                    default:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel rankedPlaySeasonCommunityStatsMode1 = new TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonCommunityStatsMode1, reader);
                                value = rankedPlaySeasonCommunityStatsMode1;
                            }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (value == null)
            {
                TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel rankedPlaySeasonCommunityStatsModel2 = new TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel();
                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonCommunityStatsModel2, reader);
                value = rankedPlaySeasonCommunityStatsModel2;
            }
            return value;
        }

        /// <summary>
        /// Writes season metadata as fields 1 to 10. Strings, MaxOpenGames and Tiers are left out
        /// when null, while StartDate, EndDate and ForfeitTimeMinutes are written every time,
        /// default or not. The field numbers and wire types here must match the cases in the
        /// metadata Read below, or the values land in the wrong properties or get skipped.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.RankedPlaySeasonMetadataModel value, ProtoWriter writer)
        {
            if ((value.GetType() != typeof(TorneVik.Dice.Common.RankedPlaySeasonMetadataModel)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RankedPlaySeasonMetadataModel), value.GetType());
            }
            string name = value.Name;
            // A null Name writes no field 1, so on reading the property keeps whatever the target
            // instance already held, which for a fresh instance is its initial value.
            if ((name != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(name, writer);
            }
            string seasonKey = value.SeasonKey;
            if ((seasonKey != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(seasonKey, writer);
            }
            System.DateTime startDate = value.StartDate;
            // Dates go through BclHelpers.WriteDateTime under a length-delimited header, so each
            // date travels as a nested message rather than a plain varint, and the Read below must
            // decode it with ReadDateTime.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteDateTime(startDate, writer);
            System.DateTime endDate = value.EndDate;
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.BclHelpers.WriteDateTime(endDate, writer);
            int forfeitTimeMinutes = value.ForfeitTimeMinutes;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(forfeitTimeMinutes, writer);
            // MaxOpenGames is written only when it has a value. A null produces no field 6, while
            // a value of 0 produces field 6 carrying 0, which the Read below turns back into a
            // non-null 0, so the two cases stay distinct on the wire.
            int? maxOpenGames = value.MaxOpenGames;
            if ((maxOpenGames.HasValue))
            {
                int valueOrDefault = maxOpenGames.GetValueOrDefault();
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(valueOrDefault, writer);
            }
            string topRankFrameCommodityKey = value.TopRankFrameCommodityKey;
            if ((topRankFrameCommodityKey != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(topRankFrameCommodityKey, writer);
            }
            string backgroundImageUrl = value.BackgroundImageUrl;
            if ((backgroundImageUrl != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(backgroundImageUrl, writer);
            }
            string bannerSubtitle = value.BannerSubtitle;
            if ((bannerSubtitle != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(bannerSubtitle, writer);
            }
            // Each tier is written as its own field 10 entry, one length-delimited sub-message per
            // element in array order. Null elements are skipped, so an array like [A, null, B]
            // goes out as two entries and reads back as a two-element array with no gap.
            TorneVik.Dice.Common.RankedPlayTierModel[] tiers = value.Tiers;
            if ((tiers != null))
            {
                TorneVik.Dice.Common.RankedPlayTierModel[] rankedPlayTierModelArray = tiers;
                for (int i = 0; (i < rankedPlayTierModelArray.Length); i = (i + 1))
                {
                    TorneVik.Dice.Common.RankedPlayTierModel rankedPlayTierModel = rankedPlayTierModelArray[i];
                    if ((rankedPlayTierModel == null))
                    {
                        continue;
                    }
                    ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
                    // The token returned by StartSubItem must be handed to the matching
                    // EndSubItem; together they let the writer record the tier's length once the
                    // tier's own fields have been written.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(rankedPlayTierModel, writer);
                    Write(rankedPlayTierModel, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        /// <summary>
        /// Reads season metadata field by field, merging into value when one is given. String
        /// fields that read back as null leave the property untouched, while dates and ints
        /// overwrite it. Tier entries are appended to any tiers the instance already holds instead
        /// of replacing them.
        /// </summary>
        private static TorneVik.Dice.Common.RankedPlaySeasonMetadataModel Read(TorneVik.Dice.Common.RankedPlaySeasonMetadataModel value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                string str;
                System.DateTime dateTime;
                int num1;
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataModel = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataModel, reader);
                                value = rankedPlaySeasonMetadataModel;
                            }
                            // A null string skips the assignment, so a passed-in instance keeps
                            // its earlier Name in that case.
                            str = reader.ReadString();
                            if ((str == null))
                            {
                                continue;
                            }
                            value.Name = str;
                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataModel1 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataModel1, reader);
                                value = rankedPlaySeasonMetadataModel1;
                            }
                            str = reader.ReadString();
                            if ((str == null))
                            {
                                continue;
                            }
                            value.SeasonKey = str;
                            continue;
                        }
                    case 3:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataModel2 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataModel2, reader);
                                value = rankedPlaySeasonMetadataModel2;
                            }
                            // ReadDateTime decodes the nested date message written by
                            // WriteDateTime; if field 3 appears twice, the later date wins.
                            dateTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                            value.StartDate = dateTime;
                            continue;
                        }
                    case 4:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode1 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode1, reader);
                                value = rankedPlaySeasonMetadataMode1;
                            }
                            dateTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                            value.EndDate = dateTime;
                            continue;
                        }
                    case 5:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode2 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode2, reader);
                                value = rankedPlaySeasonMetadataMode2;
                            }
                            num1 = reader.ReadInt32();
                            value.ForfeitTimeMinutes = num1;
                            continue;
                        }
                    case 6:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode3 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode3, reader);
                                value = rankedPlaySeasonMetadataMode3;
                            }
                            // Any field 6 in the stream makes MaxOpenGames non-null, even when the
                            // encoded value is 0; the property stays null only if field 6 never
                            // appears and it was null beforehand.
                            int? nullable = new int?(reader.ReadInt32());
                            value.MaxOpenGames = nullable;
                            continue;
                        }
                    case 7:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode4 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode4, reader);
                                value = rankedPlaySeasonMetadataMode4;
                            }
                            str = reader.ReadString();
                            if ((str == null))
                            {
                                continue;
                            }
                            value.TopRankFrameCommodityKey = str;
                            continue;
                        }
                    case 8:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode5 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode5, reader);
                                value = rankedPlaySeasonMetadataMode5;
                            }
                            str = reader.ReadString();
                            if ((str == null))
                            {
                                continue;
                            }
                            value.BackgroundImageUrl = str;
                            continue;
                        }
                    case 9:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode6 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode6, reader);
                                value = rankedPlaySeasonMetadataMode6;
                            }
                            str = reader.ReadString();
                            if ((str == null))
                            {
                                continue;
                            }
                            value.BannerSubtitle = str;
                            continue;
                        }
                    case 10:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataMode7 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataMode7, reader);
                                value = rankedPlaySeasonMetadataMode7;
                            }
                            // The current tiers are captured before reading so that the new
                            // entries can be placed after them rather than overwrite them.
                            TorneVik.Dice.Common.RankedPlayTierModel[] tiers = value.Tiers;
                            TorneVik.Dice.Common.RankedPlayTierModel[] rankedPlayTierModelArray;
                            // Consecutive field 10 entries are gathered in one pass. The outer
                            // loop has already consumed the first header, and TryReadFieldHeader
                            // consumes the next header only when it carries the same field number;
                            // otherwise it leaves that header for the outer loop.
                            System.Collections.Generic.List<TorneVik.Dice.Common.RankedPlayTierModel> rankedPlayTierModels = new System.Collections.Generic.List<TorneVik.Dice.Common.RankedPlayTierModel>();
                            // num1 holds the field number, 10, while the do-while runs, and is
                            // then reused for the length of the existing tier array.
                            num1 = reader.FieldNumber;
                            do
                            {
                                System.Collections.Generic.List<TorneVik.Dice.Common.RankedPlayTierModel> rankedPlayTierModels1 = rankedPlayTierModels;
                                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                                // Each tier is read with a null target, so every element becomes a
                                // new instance. The StartSubItem and EndSubItem pair limits the
                                // nested Read to that tier's bytes.
                                TorneVik.Dice.Common.RankedPlayTierModel rankedPlayTierModel = Read((TorneVik.Dice.Common.RankedPlayTierModel)null, reader);
                                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                                rankedPlayTierModels1.Add(rankedPlayTierModel);
                            }
                            while (reader.TryReadFieldHeader(num1));
                            // The merged array puts existing tiers first and new ones after them.
                            // For example, an instance with 2 tiers that receives 3 entries gets a
                            // 5-element array, with the old tiers at indexes 0 and 1 and the new
                            // ones at 2 to 4. If field 10 shows up again after some other field,
                            // this case runs again and appends once more.
                            TorneVik.Dice.Common.RankedPlayTierModel[] rankedPlayTierModelArray1 = tiers;
                            if ((tiers != null))
                            {
                                num1 = rankedPlayTierModelArray1.Length;
                            }
                            else
                            {
                                num1 = 0;
                            }
                            rankedPlayTierModelArray = new TorneVik.Dice.Common.RankedPlayTierModel[(num1 + rankedPlayTierModels.Count)];
                            if ((num1 != 0))
                            {
                                tiers.CopyTo(rankedPlayTierModelArray, 0);
                            }
                            rankedPlayTierModels.CopyTo(rankedPlayTierModelArray, num1);
                            if ((rankedPlayTierModelArray == null))
                            {
                                continue;
                            }
                            value.Tiers = rankedPlayTierModelArray;
                            continue;
                        }
                    default:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataModel3 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataModel3, reader);
                                value = rankedPlaySeasonMetadataModel3;
                            }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (value == null)
            {
                TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataModel4 = new TorneVik.Dice.Common.RankedPlaySeasonMetadataModel();
                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonMetadataModel4, reader);
                value = rankedPlaySeasonMetadataModel4;
            }
            return value;
        }

        /// <summary>
        /// Writes the season model as up to three nested messages: Season as field 1, Player as
        /// field 2 and Community as field 3. Each is framed by its own sub-item token and omitted
        /// when null, and each is written by the matching overload in this class, which runs its
        /// own exact-type check.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.RankedPlaySeasonModel value, ProtoWriter writer)
        {
            if ((value.GetType() != typeof(TorneVik.Dice.Common.RankedPlaySeasonModel)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RankedPlaySeasonModel), value.GetType());
            }
            TorneVik.Dice.Common.RankedPlaySeasonMetadataModel season = value.Season;
            if ((season != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(season, writer);
                Write(season, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Player is written after Season here, but the Read below accepts the three fields in
            // any order because it dispatches on the field number.
            TorneVik.Dice.Common.RankedPlaySeasonPlayerModel player = value.Player;
            if ((player != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(player, writer);
                Write(player, writer);
                ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
            }
            TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel community = value.Community;
            if ((community != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(community, writer);
                Write(community, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
            }
        }
        /// <summary>
        /// Reads the season model by handing each nested field to the matching Read, passing the
        /// property's current value so that an existing nested object is updated in place. For
        /// example, if value.Player already exists and the stream's player part carries only field
        /// 2, Losses changes and the other player fields keep their values.
        /// </summary>
        private static TorneVik.Dice.Common.RankedPlaySeasonModel Read(TorneVik.Dice.Common.RankedPlaySeasonModel value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken subItemToken;
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonModel rankedPlaySeasonModel = new TorneVik.Dice.Common.RankedPlaySeasonModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonModel, reader);
                                value = rankedPlaySeasonModel;
                            }
                            TorneVik.Dice.Common.RankedPlaySeasonMetadataModel season = value.Season;
                            // StartSubItem bounds the reader to the nested item's length, which
                            // makes the metadata Read stop at the end of that item. EndSubItem
                            // must follow to return to the outer message before the next header is
                            // read.
                            subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.RankedPlaySeasonMetadataModel rankedPlaySeasonMetadataModel1 = Read(season, reader);
                            ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                            TorneVik.Dice.Common.RankedPlaySeasonMetadataModel metadataModel = rankedPlaySeasonMetadataModel1;
                            if ((metadataModel == null))
                            {
                                continue;
                            }
                            value.Season = metadataModel;
                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonModel rankedPlaySeasonModel1 = new TorneVik.Dice.Common.RankedPlaySeasonModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonModel1, reader);
                                value = rankedPlaySeasonModel1;
                            }
                            TorneVik.Dice.Common.RankedPlaySeasonPlayerModel player = value.Player;
                            subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel = Read(player, reader);
                            ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                            TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel1 = rankedPlaySeasonPlayerModel;
                            if ((rankedPlaySeasonPlayerModel1 == null))
                            {
                                continue;
                            }
                            value.Player = rankedPlaySeasonPlayerModel1;
                            continue;
                        }
                    case 3:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonModel rankedPlaySeasonModel2 = new TorneVik.Dice.Common.RankedPlaySeasonModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonModel2, reader);
                                value = rankedPlaySeasonModel2;
                            }
                            TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel rankedPlaySeasonCommunityStatsModel = value.Community;
                            subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel community = Read(rankedPlaySeasonCommunityStatsModel, reader);
                            ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                            TorneVik.Dice.Common.RankedPlaySeasonCommunityStatsModel rankedPlaySeasonCommunityStatsModel1 = community;
                            if ((rankedPlaySeasonCommunityStatsModel1 == null))
                            {
                                continue;
                            }
                            value.Community = rankedPlaySeasonCommunityStatsModel1;
                            continue;
                        }
                    default:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonModel rankedPlaySeasonModel3 = new TorneVik.Dice.Common.RankedPlaySeasonModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonModel3, reader);
                                value = rankedPlaySeasonModel3;
                            }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (value == null)
            {
                TorneVik.Dice.Common.RankedPlaySeasonModel rankedPlaySeasonModel4 = new TorneVik.Dice.Common.RankedPlaySeasonModel();
                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonModel4, reader);
                value = rankedPlaySeasonModel4;
            }
            return value;
        }

        /// <summary>
        /// Writes a player's season record. Rank goes out as a nested sub-message in field 1 when
        /// it is not null. Losses, Ties, AverageScore, HasFreeAnte,
        /// RemainingSecondsBeforeNextFreeAnte and NumGamesForTotalPoints follow as fields 2 to 7,
        /// each written even when zero or false.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.RankedPlaySeasonPlayerModel value, ProtoWriter writer)
        {
            if ((value.GetType() != typeof(TorneVik.Dice.Common.RankedPlaySeasonPlayerModel)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RankedPlaySeasonPlayerModel), value.GetType());
            }
            TorneVik.Dice.Common.RankedPlayRankModel rank = value.Rank;
            if ((rank != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(rank, writer);
                Write(rank, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            int losses = value.Losses;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(losses, writer);
            int ties = value.Ties;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(ties, writer);
            int averageScore = value.AverageScore;
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(averageScore, writer);
            bool hasFreeAnte = value.HasFreeAnte;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            // The boolean is written as a varint, so false is sent as 0 rather than left out, and
            // the Read below restores it with ReadBoolean.
            ProtoBuf.ProtoWriter.WriteBoolean(hasFreeAnte, writer);
            int remainingSecondsBeforeNextFreeAnte = value.RemainingSecondsBeforeNextFreeAnte;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(remainingSecondsBeforeNextFreeAnte, writer);
            int numGamesForTotalPoints = value.NumGamesForTotalPoints;
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(numGamesForTotalPoints, writer);
        }
        /// <summary>
        /// Reads a player record into value or into a new instance. Field 1 merges into the
        /// existing Rank through the rank Read, fields 2 to 7 overwrite the matching properties,
        /// other field numbers are skipped, and an empty message yields a default instance.
        /// </summary>
        private static TorneVik.Dice.Common.RankedPlaySeasonPlayerModel Read(TorneVik.Dice.Common.RankedPlaySeasonPlayerModel value, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                SubItemToken subItemToken;
                int num1;
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerModel, reader);
                                value = rankedPlaySeasonPlayerModel;
                            }
                            // Passing the current Rank means that a stream carrying only Wins
                            // keeps the existing MasterWinStreak; when there is no Rank yet, the
                            // rank Read creates one.
                            TorneVik.Dice.Common.RankedPlayRankModel rank = value.Rank;
                            subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            TorneVik.Dice.Common.RankedPlayRankModel rankedPlayRankModel = Read(rank, reader);
                            ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                            TorneVik.Dice.Common.RankedPlayRankModel rankedPlayRankModel1 = rankedPlayRankModel;
                            if ((rankedPlayRankModel1 == null))
                            {
                                continue;
                            }
                            value.Rank = rankedPlayRankModel1;
                            continue;
                        }
                    case 2:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel1 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerModel1, reader);
                                value = rankedPlaySeasonPlayerModel1;
                            }
                            num1 = reader.ReadInt32();
                            value.Losses = num1;
                            continue;
                        }
                    case 3:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel2 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerModel2, reader);
                                value = rankedPlaySeasonPlayerModel2;
                            }
                            num1 = reader.ReadInt32();
                            value.Ties = num1;
                            continue;
                        }
                    case 4:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerMode1 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerMode1, reader);
                                value = rankedPlaySeasonPlayerMode1;
                            }
                            num1 = reader.ReadInt32();
                            value.AverageScore = num1;
                            continue;
                        }
                    case 5:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerMode2 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerMode2, reader);
                                value = rankedPlaySeasonPlayerMode2;
                            }
                            bool hasFreeAnte = reader.ReadBoolean();
                            value.HasFreeAnte = hasFreeAnte;
                            continue;
                        }
                    case 6:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerMode3 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerMode3, reader);
                                value = rankedPlaySeasonPlayerMode3;
                            }
                            num1 = reader.ReadInt32();
                            value.RemainingSecondsBeforeNextFreeAnte = num1;
                            continue;
                        }
                    case 7:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerMode4 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerMode4, reader);
                                value = rankedPlaySeasonPlayerMode4;
                            }
                            num1 = reader.ReadInt32();
                            value.NumGamesForTotalPoints = num1;
                            continue;
                        }
                    default:
                        {
                            if (value == null)
                            {
                                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel3 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerModel3, reader);
                                value = rankedPlaySeasonPlayerModel3;
                            }
                            reader.SkipField();
                            continue;
                        }
                }
            }
            if (value == null)
            {
                TorneVik.Dice.Common.RankedPlaySeasonPlayerModel rankedPlaySeasonPlayerModel4 = new TorneVik.Dice.Common.RankedPlaySeasonPlayerModel();
                ProtoBuf.ProtoReader.NoteObject(rankedPlaySeasonPlayerModel4, reader);
                value = rankedPlaySeasonPlayerModel4;
            }
            return value;
        }

        /// <summary>
        /// Writes a threshold reward. The Threshold goes out as a nested message in field 1 when it
        /// is not null. Each non-null entry of Rewards then follows as a separate field 2
        /// sub-message in array order; null entries are skipped, and a null array writes nothing.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.RankedPlayThresholdReward value, ProtoWriter writer)
        {
            if ((value.GetType() != typeof(TorneVik.Dice.Common.RankedPlayThresholdReward)))
            {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RankedPlayThresholdReward), value.GetType());
            }
            TorneVik.Dice.Common.RankThresholdModel threshold = value.Threshold;
            if ((threshold != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(threshold, writer);
                Write(threshold, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // An empty Rewards array writes no field 2 at all, so on the wire it looks the same as
            // a null array.
            TorneVik.Dice.Common.CommodityAndQuantityModel[] rewards = value.Rewards;
            if ((rewards != null))
            {
                TorneVik.Dice.Common.CommodityAndQuantityModel[] commodityAndQuantityModelArray = rewards;
                for (int i = 0; (i < commodityAndQuantityModelArray.Length); i = (i + 1))
                {
                    TorneVik.Dice.Common.CommodityAndQuantityModel commodityAndQuantityModel = commodityAndQuantityModelArray[i];
                    if ((commodityAndQuantityModel == null))
                    {
                        continue;
                    }
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(commodityAndQuantityModel, writer);
                    Write(commodityAndQuantityModel, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
                }
            }
        }
    }
}
