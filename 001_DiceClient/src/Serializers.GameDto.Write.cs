/*
 * Serializes a GameDto into the protobuf wire format by hand, as part of the Serializers type
 * model. Each property is written as a field header (field number plus wire type) followed by its
 * payload, in ascending field-number order. Strings, nullable values and nested objects are left
 * out when null. Bools, ints, enums, the version, the created date and the price are always
 * written. Nested DTOs go through other Write overloads in the same partial class, each wrapped in
 * a StartSubItem/EndSubItem pair. TournamentType is the only enum that goes through an explicit
 * value table instead of a plain cast.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using ProtoBuf;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
		/// <summary>
		/// Writes only the fields of the instance; any framing around the message as a whole
		/// belongs to the caller. That is the same role StartSubItem/EndSubItem play when this
		/// method writes its own nested objects. The field numbers 1 through 40 are the wire
		/// contract, and a reader decodes each value by its number, not its position.
		/// </summary>
		static void Write(global::TorneVik.Dice.Common.GameDto instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Requires the runtime type to be exactly GameDto and calls ThrowUnexpectedSubtype
			// otherwise. A derived instance would have only the GameDto fields written, silently
			// losing its own data.
			if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GameDto)) ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GameDto), instance.GetType());
			global::System.String gameId = instance.GameId;
			// A null string produces no field at all. An empty string is still written, as a
			// header followed by a zero length, so a reader can tell the two apart.
			if (gameId != null) {
				ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(gameId, dest);
			}
			// CreatedDate is not nullable, so field 2 is always present, even when it holds
			// default(DateTime). The length-delimited wire type matches BclHelpers, which encodes
			// a DateTime as a small nested message.
			global::System.DateTime createdDate = instance.CreatedDate;
			ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteDateTime(createdDate, dest);
			// Nullable dates are written only when they have a value. The local dateValue is
			// reused below for LastMoveDate, AcceptedDate, Expiration and TimeLimitLastTurnDate,
			// so each use must read its own property first.
			global::System.Nullable<global::System.DateTime> dateValue = instance.GameOverDate;
			if (dateValue != null) {
				global::System.DateTime gameOverDate = dateValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.BclHelpers.WriteDateTime(gameOverDate, dest);
			}
			// Always written, so a CurrentPlayerId of 0 still costs a header and a one-byte
			// varint.
			global::System.Int32 currentPlayerId = instance.CurrentPlayerId;
			ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32(currentPlayerId, dest);
			// The local intValue is reused for ResigningPlayerId, SitAndGoTierId and
			// TurnTimeLimitMinutes. As with the dates, each block overwrites it before testing for
			// null.
			global::System.Nullable<global::System.Int32> intValue = instance.WinningPlayerId;
			if (intValue != null) {
				global::System.Int32 winningPlayerId = intValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(winningPlayerId, dest);
			}
			intValue = instance.ResigningPlayerId;
			if (intValue != null) {
				global::System.Int32 resigningPlayerId = intValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(resigningPlayerId, dest);
			}
			// The enum goes on the wire as its underlying integer through a cast, so renumbering a
			// GameStatus member changes what readers decode. The same holds for StartContext,
			// GameMode, PhantomUserType and Outcome.
			global::TorneVik.Common.GameStatus status = instance.Status;
			ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32((global::System.Int32)status, dest);
			global::System.String lastMove = instance.LastMove;
			if (lastMove != null) {
				ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(lastMove, dest);
			}
			dateValue = instance.LastMoveDate;
			if (dateValue != null) {
				global::System.DateTime lastMoveDate = dateValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.BclHelpers.WriteDateTime(lastMoveDate, dest);
			}
			// Nested objects are written as length-delimited sub-messages. StartSubItem returns a
			// token, the matching Write overload emits the child's fields, and EndSubItem uses the
			// token to close the child. Skipping or reordering these calls would corrupt the
			// framing of the child and of everything after it.
			global::TorneVik.Dice.Common.LastRollDto lastRoll = instance.LastRoll;
			if (lastRoll != null) {
				ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(lastRoll, dest);
				Write(lastRoll, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			// Player1 and Player2 share the PlayerDto writer and differ only in field number (11
			// versus 12). Swapping the numbers would swap the players on the reading side.
			global::TorneVik.Dice.Common.PlayerDto player1 = instance.Player1;
			if (player1 != null) {
				ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(player1, dest);
				Write(player1, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			global::TorneVik.Dice.Common.PlayerDto player2 = instance.Player2;
			if (player2 != null) {
				ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(player2, dest);
				Write(player2, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			// Booleans are always emitted, with false written as a varint 0 rather than omitted.
			global::System.Boolean isGameAccepted = instance.IsGameAccepted;
			ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isGameAccepted, dest);
			dateValue = instance.AcceptedDate;
			if (dateValue != null) {
				global::System.DateTime acceptedDate = dateValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.BclHelpers.WriteDateTime(acceptedDate, dest);
			}
			global::System.Boolean isRandom = instance.IsRandom;
			ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isRandom, dest);
			// Version is written as an unsigned 64-bit varint. Large values take up to ten bytes,
			// while small ones take one.
			global::System.UInt64 version = instance.Version;
			ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteUInt64(version, dest);
			global::TorneVik.Common.StartContext startContext = instance.StartContext;
			ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32((global::System.Int32)startContext, dest);
			global::TorneVik.Common.GameMode gameMode = instance.GameMode;
			ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32((global::System.Int32)gameMode, dest);
			global::System.String tournamentId = instance.TournamentId;
			if (tournamentId != null) {
				ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(tournamentId, dest);
			}
			// The field is written only when TournamentType has a value. The header goes out
			// before the switch, so the default branch throws after the header is already in the
			// stream.
			global::System.Nullable<global::TorneVik.Common.TournamentType> nullableTournamentType = instance.TournamentType;
			if (nullableTournamentType != null) {
				global::TorneVik.Common.TournamentType tournamentType = nullableTournamentType.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, dest);

				// Wire numbers come from this table rather than from a cast. Unknown through
				// Monthly map to 0 through 3, and Premium maps to 5, so no listed member produces
				// 4. For example, TournamentType.Pro is written as varint 12 whatever its value in
				// the enum.
				switch (tournamentType)
				{
				case global::TorneVik.Common.TournamentType.Unknown:
					ProtoWriter.WriteInt32(0, dest);
					break;
				case global::TorneVik.Common.TournamentType.Daily:
					ProtoWriter.WriteInt32(1, dest);
					break;
				case global::TorneVik.Common.TournamentType.Weekly:
					ProtoWriter.WriteInt32(2, dest);
					break;
				case global::TorneVik.Common.TournamentType.Monthly:
					ProtoWriter.WriteInt32(3, dest);
					break;
				case global::TorneVik.Common.TournamentType.Premium:
					ProtoWriter.WriteInt32(5, dest);
					break;
				case global::TorneVik.Common.TournamentType.BigTop:
					ProtoWriter.WriteInt32(6, dest);
					break;
				case global::TorneVik.Common.TournamentType.Deluxe:
					ProtoWriter.WriteInt32(7, dest);
					break;
				case global::TorneVik.Common.TournamentType.FreeDaily:
					ProtoWriter.WriteInt32(8, dest);
					break;
				case global::TorneVik.Common.TournamentType.FreemiumDaily:
					ProtoWriter.WriteInt32(9, dest);
					break;
				case global::TorneVik.Common.TournamentType.HSPremiumTier:
					ProtoWriter.WriteInt32(10, dest);
					break;
				case global::TorneVik.Common.TournamentType.PremiumSitAndGo:
					ProtoWriter.WriteInt32(11, dest);
					break;
				case global::TorneVik.Common.TournamentType.Pro:
					ProtoWriter.WriteInt32(12, dest);
					break;
				// Any TournamentType value without a case here, including an out-of-range cast
				// integer, is rejected through ThrowEnumException instead of being written with an
				// arbitrary number.
				default:
					ProtoWriter.ThrowEnumException(dest, tournamentType);
					break;
				}
			}
			dateValue = instance.Expiration;
			if (dateValue != null) {
				global::System.DateTime expiration = dateValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.BclHelpers.WriteDateTime(expiration, dest);
			}
			global::System.String entryCommodityKey = instance.TournamentEntryCommodityKey;
			if (entryCommodityKey != null) {
				ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(entryCommodityKey, dest);
			}
			// TournamentPricePaid is always written, even when zero. BclHelpers encodes the
			// decimal as a nested message, which is why the header declares the length-delimited
			// wire type.
			global::System.Decimal pricePaid = instance.TournamentPricePaid;
			ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.BclHelpers.WriteDecimal(pricePaid, dest);
			intValue = instance.SitAndGoTierId;
			if (intValue != null) {
				global::System.Int32 sitAndGoTierId = intValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(sitAndGoTierId, dest);
			}
			global::System.String sitAndGoRoomId = instance.SitAndGoRoomId;
			if (sitAndGoRoomId != null) {
				ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(sitAndGoRoomId, dest);
			}
			global::System.Nullable<global::TorneVik.Common.PhantomUserType> nullablePhantomUserType = instance.PhantomUserType;
			if (nullablePhantomUserType != null) {
				global::TorneVik.Common.PhantomUserType phantomUserType = nullablePhantomUserType.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32((global::System.Int32)phantomUserType, dest);
			}
			global::System.String phantomUserId = instance.PhantomUserId;
			if (phantomUserId != null) {
				ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(phantomUserId, dest);
			}
			global::System.Boolean isRanked = instance.IsRanked;
			ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isRanked, dest);
			// Both ante reward objects use the RankedPlayAnteRewardData writer. The one read from
			// PlayerCreatedRankedPlayAnteRewards goes under 29 and Player2's under 30.
			global::TorneVik.Dice.Common.RankedPlayAnteRewardData playerCreatedAnteRewards = instance.PlayerCreatedRankedPlayAnteRewards;
			if (playerCreatedAnteRewards != null) {
				ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(playerCreatedAnteRewards, dest);
				Write(playerCreatedAnteRewards, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			global::TorneVik.Dice.Common.RankedPlayAnteRewardData player2AnteRewards = instance.Player2RankedPlayAnteRewards;
			if (player2AnteRewards != null) {
				ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(player2AnteRewards, dest);
				Write(player2AnteRewards, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			intValue = instance.TurnTimeLimitMinutes;
			if (intValue != null) {
				global::System.Int32 turnTimeLimitMinutes = intValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.Variant, dest);
				ProtoWriter.WriteInt32(turnTimeLimitMinutes, dest);
			}
			dateValue = instance.TimeLimitLastTurnDate;
			if (dateValue != null) {
				global::System.DateTime timeLimitLastTurnDate = dateValue.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.BclHelpers.WriteDateTime(timeLimitLastTurnDate, dest);
			}
			// Field numbers jump from 32 to 35 here. Readers match by number, so the two gift
			// objects must keep 35 and 36.
			global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto player1Gift = instance.Player1Gift;
			if (player1Gift != null) {
				ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(player1Gift, dest);
				Write(player1Gift, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto player2Gift = instance.Player2Gift;
			if (player2Gift != null) {
				ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(player2Gift, dest);
				Write(player2Gift, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			// The wagering tier is nested the same way as the other sub-objects. The
			// counter-challenge game id after it is a plain string field.
			global::TorneVik.Dice.Common.PvPWageringTierDto wageringTier = instance.PvPWageringTier;
			if (wageringTier != null) {
				ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.String, dest);
				var token = ProtoWriter.StartSubItem(wageringTier, dest);
				Write(wageringTier, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			global::System.String counterChallengeGameId = instance.PvPWageringCounterChallengeForGameId;
			if (counterChallengeGameId != null) {
				ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(counterChallengeGameId, dest);
			}
			global::System.String treeClimbKey = instance.TreeClimbKey;
			if (treeClimbKey != null) {
				ProtoWriter.WriteFieldHeader(39, global::ProtoBuf.WireType.String, dest);
				ProtoWriter.WriteString(treeClimbKey, dest);
			}
			// Outcome is the last field and is always written, cast to its integer value like the
			// other enums.
			global::TorneVik.Common.GameOutcome outcome = instance.Outcome;
			ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.Variant, dest);
			ProtoWriter.WriteInt32((global::System.Int32)outcome, dest);
		}
	}
}
