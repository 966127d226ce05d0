/*
 * Serializes a GameInfoDto into protobuf wire format through protobuf-net's ProtoWriter, emitting
 * fields 1 to 45 in ascending order, with 37 and 38 never written. Each field is a header (field
 * number plus wire type) followed by its value. Strings, nested objects, nullable members and the
 * dictionary are written only when present, while plain value-type members are always emitted,
 * even at their default. Nested objects are framed as length-delimited sub-items by placing the
 * matching Write overload of this partial class between StartSubItem and EndSubItem. The writer is
 * shared, ordered state: every header must be followed by exactly one value, and each sub-item
 * token must be closed before the next header at this level.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;
using TorneVik.Dice.Common.Rivalry;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {

        /// <summary>
        /// Writes only the body of obj into writer; any header or sub-item framing around the
        /// message itself belongs to the caller. obj must not be null, because GetType is called on
        /// it straight away and would throw a NullReferenceException.
        /// </summary>
        private static void Write(GameInfoDto obj, ProtoWriter writer)
        {
            // The check is an exact type match, so an instance of a derived class is rejected
            // through ThrowUnexpectedSubtype rather than written with only the base fields.
            if (obj.GetType() != typeof(GameInfoDto)) TypeModel.ThrowUnexpectedSubtype(typeof(GameInfoDto), obj.GetType());
            // A null string is skipped, so the field is absent on the wire. An empty string still
            // produces a header and a zero length, which lets a reader tell null apart from "".
            if (obj.GameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(obj.GameId, writer);
            }
            // DateTime is a struct, so CreatedDate is always written, even when it holds
            // default(DateTime).
            DateTime val = obj.CreatedDate;
            
            // The header declares a length-delimited wire type, and BclHelpers.WriteDateTime then
            // encodes the date in protobuf-net's nested date format rather than as a bare number.
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            BclHelpers.WriteDateTime(val, writer);
            // OpponentUserId is always written as an int32 varint. Under protobuf encoding a
            // negative value such as -1 is sign-extended and takes ten bytes, while 5 takes one.
            int num = obj.OpponentUserId;
            
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num, writer);
            if (obj.OpponentName != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(obj.OpponentName, writer);
            }
            if (obj.OpponentDisplayName != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(obj.OpponentDisplayName, writer);
            }
            // The bool is always written as a varint, 1 for true and 0 for false.
            bool flag = obj.IsYourTurn;
            
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(flag, writer);
            // The local player is reused for Player1 and then Player2; each one gets its own field
            // number (7 or 8) and its own sub-item.
            PlayerInfoDto player = obj.Player1;
            if (player != null)
            {
                // StartSubItem reserves room for the length prefix, the nested fields are written
                // after it, and EndSubItem fills in the length using the same token. Leaving out
                // EndSubItem, or writing another header at this level first, corrupts every field
                // that follows.
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(player, writer);
                Write(player, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // Player2 is checked for null on its own, so a game can serialize with either player
            // missing.
            player = obj.Player2;
            if (player != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(player, writer);
                Write(player, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            if (obj.OpponentPictureUrlSmall != null)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                ProtoWriter.WriteString(obj.OpponentPictureUrlSmall, writer);
            }
            if (obj.OpponentPictureUrlMedium != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                ProtoWriter.WriteString(obj.OpponentPictureUrlMedium, writer);
            }
            // StartContext is cast straight to int with no check, unlike TournamentType below, so
            // any value, including one no enum member names, is written as its underlying integer.
            StartContext startContext = obj.StartContext;
            
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)startContext, writer);
            // The HasValue test runs first, so GetValueOrDefault here always returns the real
            // value. The same local is later reused for GameOverDate, Expiration and
            // TimeLimitLastTurnDate.
            DateTime? lastMoveDate = obj.LastMoveDate;
            if (lastMoveDate != null)
            {
                DateTime date = lastMoveDate.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                BclHelpers.WriteDateTime(date, writer);
            }

            // LastMove is written as a plain string and only when it is non-null.
            if (obj.LastMove != null)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                ProtoWriter.WriteString(obj.LastMove, writer);
            }

            // LastRoll becomes a length-delimited sub-item under field 14 when it is present.
            LastRollDto lastRoll = obj.LastRoll;
            if (lastRoll != null)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(lastRoll, writer);
                Write(lastRoll, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            // UsersTurn and UnreadMessageCount are always written, so a zero count still shows up
            // on the wire as field 16 with the value 0.
            int num2 = obj.UsersTurn;
            
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
            ProtoWriter.WriteInt32(num2, writer);
            int unreadMessageCount = obj.UnreadMessageCount;
            
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoWriter.WriteInt32(unreadMessageCount, writer);
            // Version is written as an unsigned varint, so values with the top bit set stay
            // positive; a full 64-bit value takes up to ten bytes.
            ulong num3 = obj.Version;
            
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoWriter.WriteUInt64(num3, writer);
            // Status is cast to int without validation, in the same way as StartContext.
            GameStatus status = obj.Status;
            
            ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)status, writer);
            // The nullable-int local is reused for WinningPlayerId, ResigningPlayerId,
            // SitAndGoTierId and TurnTimeLimitMinutes; its name only reflects the first use.
            int? seasonProgress = obj.SeasonProgress;
            if (seasonProgress != null)
            {
                int seasonProgress2 = seasonProgress.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
                ProtoWriter.WriteInt32(seasonProgress2, writer);
            }

            // A winner id of null leaves field 20 absent, while a winner id of 0 is written as 0,
            // so readers can tell no winner apart from id zero.
            seasonProgress = obj.WinningPlayerId;
            if (seasonProgress != null)
            {
                int num4 = seasonProgress.GetValueOrDefault();
                
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num4, writer);
            }

            // Field 21 follows the same rule: it is written only when ResigningPlayerId has a
            // value.
            seasonProgress = obj.ResigningPlayerId;
            if (seasonProgress != null)
            {
                int resigningPlayerId = seasonProgress.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
                ProtoWriter.WriteInt32(resigningPlayerId, writer);
            }

            // GameOverDate is written as field 22, in the same nested date format as CreatedDate,
            // and only when it has a value.
            lastMoveDate = obj.GameOverDate;
            if (lastMoveDate != null)
            {
                DateTime date2 = lastMoveDate.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
                BclHelpers.WriteDateTime(date2, writer);
            }

            // TournamentId is written as field 23 only when it is non-null.
            if (obj.TournamentId != null)
            {
                ProtoWriter.WriteFieldHeader(23,
                    WireType.String, writer);
                ProtoWriter.WriteString(obj.TournamentId, writer);
            }

            // TournamentType is not cast the way the other enums are; each member is mapped to a
            // fixed wire number in the switch below.
            TournamentType? tournamentType = obj.TournamentType;
            if (tournamentType != null)
            {
                TournamentType tournamentType2 =
                    tournamentType.GetValueOrDefault();
                
                ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
                // The wire numbers are fixed per member: Unknown through Monthly map to 0 to 3,
                // and Premium through Pro map to 5 to 12. Because of this, the encoded value does
                // not depend on how the enum's own values are assigned, and no member ever
                // produces 4.
                switch (tournamentType2)
                {
                    case TournamentType.Unknown:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case TournamentType.Daily:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case TournamentType.Weekly:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case TournamentType.Monthly:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    case TournamentType.Premium:
                        ProtoWriter.WriteInt32(5, writer);
                        break;
                    case TournamentType.BigTop:
                        ProtoWriter.WriteInt32(6, writer);
                        break;
                    case TournamentType.Deluxe:
                        ProtoWriter.WriteInt32(7, writer);
                        break;
                    case TournamentType.FreeDaily:
                        ProtoWriter.WriteInt32(8, writer);
                        break;
                    case TournamentType.FreemiumDaily:
                        ProtoWriter.WriteInt32(9, writer);
                        break;
                    case TournamentType.HSPremiumTier:
                        ProtoWriter.WriteInt32(10, writer);
                        break;
                    case TournamentType.PremiumSitAndGo:
                        ProtoWriter.WriteInt32(11, writer);
                        break;
                    case TournamentType.Pro:
                        ProtoWriter.WriteInt32(12, writer);
                        break;
                    // Any value outside the listed members throws through ThrowEnumException. The
                    // field 24 header has already been emitted by then, so output written before
                    // the exception cannot be used as a complete message.
                    default:
                        ProtoWriter.ThrowEnumException(writer, tournamentType2);
                        break;
                }
            }

            // Expiration reuses the nullable DateTime local and is written as field 25 only when
            // it has a value.
            lastMoveDate = obj.Expiration;
            if (lastMoveDate != null)
            {
                DateTime date3 =
                    lastMoveDate.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(25,
                    WireType.String, writer);
                BclHelpers.WriteDateTime(date3, writer);
            }

            // SitAndGoTierId is written as field 26 only when it has a value; 0 is written like
            // any other value.
            seasonProgress = obj.SitAndGoTierId;
            if (seasonProgress != null)
            {
                int sitAndGoTierId =
                    seasonProgress.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(26,
                    WireType.Variant, writer);
                ProtoWriter.WriteInt32(
                    sitAndGoTierId, writer);
            }

            // SitAndGoRoomId is written as field 27 only when it is non-null.
            if (obj.SitAndGoRoomId != null)
            {
                ProtoWriter.WriteFieldHeader(27,
                    WireType.String, writer);
                ProtoWriter.WriteString(
                    obj.SitAndGoRoomId, writer);
            }

            // PhantomUserType is a nullable enum. When it has a value, that value is cast to int
            // without the member mapping used for TournamentType.
            PhantomUserType? phantomUserType =
                obj.PhantomUserType;
            if (phantomUserType != null)
            {
                PhantomUserType
                    phantomUserType2 =
                        phantomUserType
                            .GetValueOrDefault();
                
                ProtoWriter.WriteFieldHeader(28,
                    WireType.Variant, writer);
                ProtoWriter.WriteInt32(
                    (int)phantomUserType2,
                    writer);
            }

            // PhantomUserId is written as field 29 only when it is non-null.
            if (obj.PhantomUserId != null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        29,
                        WireType
                            .String,
                        writer);
                ProtoWriter
                    .WriteString(
                        obj.PhantomUserId,
                        writer);
            }

            // IsRanked is always written, so false appears explicitly as field 30 with the value
            // 0.
            bool isRanked =
                obj.IsRanked;
            
            ProtoWriter.WriteFieldHeader(30,
                WireType.Variant, writer);
            ProtoWriter.WriteBoolean(
                isRanked, writer);
            // One local holds both ranked ante reward objects: the player-created one goes to
            // field 31 and Player2's to field 32, each framed as its own sub-item.
            RankedPlayAnteRewardData
                playerCreatedRankedPlayAnteRewards =
                    obj.PlayerCreatedRankedPlayAnteRewards;
            if (playerCreatedRankedPlayAnteRewards !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        31,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                playerCreatedRankedPlayAnteRewards,
                                writer);
                Write(
                    playerCreatedRankedPlayAnteRewards,
                    writer);
                ProtoWriter.EndSubItem(
                    token, writer);
            }

            // The local is reassigned only after the field 31 sub-item has been closed, so the two
            // sub-items never nest inside each other.
            playerCreatedRankedPlayAnteRewards =
                obj.Player2RankedPlayAnteRewards;
            if (playerCreatedRankedPlayAnteRewards !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        32,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                playerCreatedRankedPlayAnteRewards,
                                writer);
                Write(
                    playerCreatedRankedPlayAnteRewards,
                    writer);
                ProtoWriter.EndSubItem(
                    token, writer);
            }

            // TurnTimeLimitMinutes is written as field 33 only when it has a value.
            seasonProgress =
                obj
                    .TurnTimeLimitMinutes;
            if (seasonProgress !=
                null)
            {
                int
                    turnTimeLimitMinutes =
                        seasonProgress
                            .GetValueOrDefault();
                ProtoWriter
                    .WriteFieldHeader(
                        33,
                        WireType
                            .Variant,
                        writer);
                ProtoWriter
                    .WriteInt32(
                        turnTimeLimitMinutes,
                        writer);
            }

            // TimeLimitLastTurnDate is written as field 34 in the nested date format, and only
            // when it has a value.
            lastMoveDate =
                obj
                    .TimeLimitLastTurnDate;
            if (lastMoveDate !=
                null)
            {
                DateTime
                    date4 =
                        lastMoveDate
                            .GetValueOrDefault();
                ProtoWriter
                    .WriteFieldHeader(
                        34,
                        WireType
                            .String,
                        writer);
                BclHelpers
                    .WriteDateTime(
                        date4,
                        writer);
            }

            // EndGameRewardContext becomes the field 35 sub-item when it is non-null.
            EndGameRewardContext
                endGameRewardContext
                    =
                    obj
                        .EndGameRewardContext;
            if (endGameRewardContext !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        35,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                endGameRewardContext,
                                writer);
                Write(
                    endGameRewardContext,
                    writer);
                ProtoWriter
                    .EndSubItem(
                        token,
                        writer);
            }

            // Each dictionary entry maps a string key to a list of reward models and is written as
            // one element of the repeated field 36.
            Dictionary
                <
                    string,
                    List
                        <TorneVik.Common
                            .RewardModel>>
                communityEventsPvPRewards
                    =
                    obj
                        .CommunityEventsPvPRewards;
            // A null dictionary and an empty dictionary both write nothing for field 36. The using
            // block disposes the enumerator even if a nested Write throws.
            if (communityEventsPvPRewards !=
                null)
                using (var
                    enumerator =
                        communityEventsPvPRewards
                            .GetEnumerator())
                {
                    // Each entry gets its own header and sub-item, in the dictionary's enumeration
                    // order. Keys are unique within a Dictionary, so no key is written twice.
                    while (enumerator
                        .MoveNext())
                    {
                        KeyValuePair
                            <
                                string,
                                List
                                    <TorneVik
                                        .Common
                                        .RewardModel>>
                            item =
                                enumerator
                                    .Current;
                        
                        ProtoWriter
                            .WriteFieldHeader(
                                36,
                                WireType
                                    .String,
                                writer);
                        // Unlike the other sub-items, this one is started with null instead of an
                        // object instance.
                        var
                            token =
                                ProtoWriter
                                    .StartSubItem(
                                        null,
                                        writer);
                        // The KeyValuePair overload of Write writes the entry's contents inside
                        // this sub-item's length-delimited frame.
                        Write(
                            item,
                            writer);
                        ProtoWriter
                            .EndSubItem(
                                token,
                                writer);
                    }
                }

            // Field 39 comes directly after the field 36 entries; this method writes nothing for
            // fields 37 and 38.
            PvPWageringTierDto
                pvPWageringTier
                    =
                    obj
                        .PvPWageringTier;
            if (pvPWageringTier !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        39,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                pvPWageringTier,
                                writer);
                Write(
                    pvPWageringTier,
                    writer);
                ProtoWriter
                    .EndSubItem(
                        token,
                        writer);
            }

            // One local holds both gifts: Player1Gift goes to field 40 and Player2Gift to field
            // 41.
            GiftRewardDto
                player1Gift
                    =
                    obj
                        .Player1Gift;
            if (player1Gift !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        40,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                player1Gift,
                                writer);
                Write(
                    player1Gift,
                    writer);
                ProtoWriter
                    .EndSubItem(
                        token,
                        writer);
            }

            // Player2Gift is checked for null on its own, so either gift can be missing.
            player1Gift =
                obj
                    .Player2Gift;
            if (player1Gift !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        41,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                player1Gift,
                                writer);
                Write(
                    player1Gift,
                    writer);
                ProtoWriter
                    .EndSubItem(
                        token,
                        writer);
            }

            // TreeClimbKey is written as field 42 only when it is non-null.
            if (obj
                    .TreeClimbKey !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        42,
                        WireType
                            .String,
                        writer);
                ProtoWriter
                    .WriteString(
                        obj
                            .TreeClimbKey,
                        writer);
            }

            // Outcome is always written as field 43, cast straight to int with no validation.
            GameOutcome
                outcome
                    =
                    obj
                        .Outcome;
            
            ProtoWriter.WriteFieldHeader(43,
                WireType.Variant, writer);
            ProtoWriter.WriteInt32(
                (int)outcome,
                writer);
            // IsRandom is always written as field 44 with the value 0 or 1.
            bool isRandom =
                obj.IsRandom;
            
            ProtoWriter.WriteFieldHeader(44,
                WireType.Variant, writer);
            ProtoWriter.WriteBoolean(
                isRandom,
                writer);
            // Rivalry is the last field. After its sub-item is closed the method returns, and any
            // framing around obj itself is closed by the caller.
            RivalryDto
                rivalry
                    =
                    obj
                        .Rivalry;
            if (rivalry !=
                null)
            {
                ProtoWriter
                    .WriteFieldHeader(
                        45,
                        WireType
                            .String,
                        writer);
                SubItemToken
                    token =
                        ProtoWriter
                            .StartSubItem(
                                rivalry,
                                writer);
                Write(
                    rivalry,
                    writer);
                ProtoWriter
                    .EndSubItem(
                        token,
                        writer);
            }
        }

    }
}
