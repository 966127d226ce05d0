/*
 * Encodes and decodes tower status and tower list messages, plus the generic response wrapper and
 * the turn model, in the protobuf wire format through protobuf-net's ProtoWriter and ProtoReader.
 * Each Write emits fields in ascending field-number order and hands nested objects to the matching
 * Write overload inside a StartSubItem/EndSubItem pair. Each Read loops over field headers until
 * the message ends and creates its target object only when it has to. When a caller passes an
 * existing object, Read merges the incoming fields into it. Read never returns null, even for an
 * empty message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Serializes a TowerStatusModel. Reference-typed and nullable members are written only
		/// when present. Plain ints, the bool and GameCreatedDate are written on every call, even
		/// when they hold their default values.
		/// </summary>
		private static void Write (TorneVik.Dice.Common.TowerStatusModel value, ProtoWriter writer)
		{
			// An instance of a derived type throws here, so members that exist only on a subclass
			// are never silently dropped.
			if (value.GetType() != typeof(TorneVik.Dice.Common.TowerStatusModel))
				TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.TowerStatusModel), value.GetType());
			// Fields 1 and 2 carry the position members (Read assigns them through a
			// TowerPositionModel cast); the status-specific members start at field 101.
			int tierIndex = value.TierIndex;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(tierIndex, writer);
			int masterChallengeIndex = value.MasterChallengeIndex;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(masterChallengeIndex, writer);
			TorneVik.Dice.Common.MasterChallengeStatus masterChallengeStatus = value.MasterChallengeStatus;
			// The header is written before the switch. Each known member is mapped to an explicit
			// wire number, so the numbers on the wire stay fixed even if the enum's own underlying
			// values change; Read holds the inverse of this table.
			ProtoWriter.WriteFieldHeader(101, WireType.Variant, writer);
			switch (masterChallengeStatus)
			{
				case TorneVik.Dice.Common.MasterChallengeStatus.NotStarted:
					ProtoWriter.WriteInt32(0, writer);
					break;
				case TorneVik.Dice.Common.MasterChallengeStatus.InProgress:
					ProtoWriter.WriteInt32(1, writer);
					break;
				case TorneVik.Dice.Common.MasterChallengeStatus.Defeated:
					ProtoWriter.WriteInt32(2, writer);
					break;
				case TorneVik.Dice.Common.MasterChallengeStatus.Failed:
					ProtoWriter.WriteInt32(3, writer);
					break;
				case TorneVik.Dice.Common.MasterChallengeStatus.Expired:
					ProtoWriter.WriteInt32(4, writer);
					break;
				case TorneVik.Dice.Common.MasterChallengeStatus.Locked:
					ProtoWriter.WriteInt32(5, writer);
					break;
				default:
					// Any status outside the known members is rejected, so nothing is ever
					// sent that Read would reject.
					ProtoWriter.ThrowEnumException (writer, (object) masterChallengeStatus);
					break;
			}
			// Written even when zero, so the reader receives a concrete 0 rather than relying on
			// its own default.
			int expirationCost = value.ExpirationCost;
			ProtoWriter.WriteFieldHeader(102, WireType.Variant, writer);
			ProtoWriter.WriteInt32(expirationCost, writer);
			// A null key writes nothing at all. Read then leaves the property untouched, so null
			// stays null after a round trip, while an empty string is written and read back as
			// empty.
			string expirationCostKey = value.ExpirationCostKey;
			if (expirationCostKey != null)
			{
				ProtoWriter.WriteFieldHeader (103, WireType.String, writer);
				ProtoWriter.WriteString (expirationCostKey, writer);
			}
			bool neverPlayed = value.NeverPlayed;
			ProtoWriter.WriteFieldHeader(104, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(neverPlayed, writer);
			// Fields 105 through 109 are written only when HasValue is true. On the reading side,
			// a field's presence alone sets HasValue, so a value that is null in the object stays
			// null after the round trip.
			DateTime? time = value.EntryStartTime;
			if (time.HasValue) {
				DateTime entryStartTime = time.GetValueOrDefault ();
				ProtoWriter.WriteFieldHeader (105, WireType.String, writer);
				BclHelpers.WriteDateTime (entryStartTime, writer);
			}
			time = value.EntryEndTime;
			if (time.HasValue) {
				DateTime entryEndTime = time.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader (106, WireType.String, writer);
				BclHelpers.WriteDateTime (entryEndTime, writer);
			}
			time = value.GameEndTime;
			if (time.HasValue)
			{
				DateTime gameEndTime = time.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(107, WireType.String, writer);
				BclHelpers.WriteDateTime(gameEndTime, writer);
			}
			time = value.CurrentTime;
			if (time.HasValue)
			{
				DateTime currentTime = time.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(108, WireType.String, writer);
				BclHelpers.WriteDateTime(currentTime, writer);
			}
			time = value.LastMoveDate;
			if (time.HasValue)
			{
				DateTime lastMoveDate = time.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(109, WireType.String, writer);
				BclHelpers.WriteDateTime(lastMoveDate, writer);
			}
			// Unlike the five nullable dates, this DateTime is always emitted, so field 110
			// appears even when it holds DateTime's default value.
			DateTime gameCreatedDate = value.GameCreatedDate;
			ProtoWriter.WriteFieldHeader(110, WireType.String, writer);
			BclHelpers.WriteDateTime(gameCreatedDate, writer);
			string gameId = value.GameId;
			if (gameId != null)
			{
				ProtoWriter.WriteFieldHeader (111, WireType.String, writer);
				ProtoWriter.WriteString (gameId, writer);
			}
			int streakCount = value.StreakCount;
			ProtoWriter.WriteFieldHeader(112, WireType.Variant, writer);
			ProtoWriter.WriteInt32(streakCount, writer);
			// Nested models are length-delimited: the token from StartSubItem must be passed to
			// EndSubItem after the inner Write so the writer can close the sub-message. A null
			// reference omits field 113 entirely.
			TorneVik.Dice.Common.TowerPositionModel highestDefeatedChallenge = value.HighestDefeatedChallenge;
			if (highestDefeatedChallenge != null)
			{
				ProtoWriter.WriteFieldHeader(113, WireType.String, writer);
				SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) highestDefeatedChallenge, writer);
				Serializers.Write (highestDefeatedChallenge, writer);
				ProtoWriter.EndSubItem (subItemToken, writer);
			}
			TorneVik.Dice.Common.TowerPositionModel currentHighestDefeatedChallenge = value.CurrentHighestDefeatedChallenge;
			if (currentHighestDefeatedChallenge != null)
			{
				ProtoWriter.WriteFieldHeader(114, WireType.String, writer);
				SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) currentHighestDefeatedChallenge, writer);
				Serializers.Write (currentHighestDefeatedChallenge, writer);
				ProtoWriter.EndSubItem (subItemToken, writer);
			}
			TorneVik.Dice.Common.ResurrectionOptionModel resurrectionOption = value.ResurrectionOption;
			if (resurrectionOption != null)
			{
				ProtoWriter.WriteFieldHeader(115, WireType.String, writer);
				SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) resurrectionOption, writer);
				Serializers.Write (resurrectionOption, writer);
				ProtoWriter.EndSubItem (subItemToken, writer);
			}
			// A nullable int is written only when it has a value, so 0 and "no cost" remain
			// distinct: 0 produces field 116 with value 0, while null produces no field.
			int? payAheadCost = value.PayAheadCost;
			if (payAheadCost.HasValue)
			{
				int payAheadCostValue = payAheadCost.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(116, WireType.Variant, writer);
				ProtoWriter.WriteInt32(payAheadCostValue, writer);
			}
			string payAheadCostKey = value.PayAheadCostKey;
			if (payAheadCostKey != null)
			{
				ProtoWriter.WriteFieldHeader (117, WireType.String, writer);
				ProtoWriter.WriteString (payAheadCostKey, writer);
			}
			// Always written last. The reader does not depend on this order, because it dispatches
			// on each field number as that number arrives.
			int towerCompletionCount = value.TowerCompletionCount;
			ProtoWriter.WriteFieldHeader (118, WireType.Variant, writer);
			ProtoWriter.WriteInt32 (towerCompletionCount, writer);
		}

		/// <summary>
		/// Deserializes a TowerStatusModel, either into the passed instance (merging) or into a new
		/// one. Each case first makes sure value exists and then assigns only the field it read, so
		/// members that are absent on the wire keep their prior or default values.
		/// </summary>
		private static TorneVik.Dice.Common.TowerStatusModel Read (
	TorneVik.Dice.Common.TowerStatusModel value,
	ProtoReader reader)
		{
			// The zero value of the enum, which every valid field 101 overwrites before it is
			// assigned below.
			TorneVik.Dice.Common.MasterChallengeStatus challengeStatus = new TorneVik.Dice.Common.MasterChallengeStatus();
			int fieldNumber;
			// ReadFieldHeader returns 0 at the end of the current message or sub-message, which
			// ends the loop.
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
						// The object is created lazily on the first field and registered with
						// NoteObject, so the reader can link references to it. This same step is
						// repeated in every case below.
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel messageTowerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)messageTowerStatusModel, reader);
							value = messageTowerStatusModel;
						}
						int tierIndex = reader.ReadInt32();
						((TorneVik.Dice.Common.TowerPositionModel)value).TierIndex = tierIndex;
						continue;
					case 2:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						int masterChallengeIndex = reader.ReadInt32();
						((TorneVik.Dice.Common.TowerPositionModel)value).MasterChallengeIndex = masterChallengeIndex;
						continue;
					case 101:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						// Inverse of the table in Write: wire 0 through 5 map back to the six
						// members.
						int statusValue = reader.ReadInt32();
						switch (statusValue)
						{
							case 0:
								challengeStatus = TorneVik.Dice.Common.MasterChallengeStatus.NotStarted;
								break;
							case 1:
								challengeStatus = TorneVik.Dice.Common.MasterChallengeStatus.InProgress;
								break;
							case 2:
								challengeStatus = TorneVik.Dice.Common.MasterChallengeStatus.Defeated;
								break;
							case 3:
								challengeStatus = TorneVik.Dice.Common.MasterChallengeStatus.Failed;
								break;
							case 4:
								challengeStatus = TorneVik.Dice.Common.MasterChallengeStatus.Expired;
								break;
							case 5:
								challengeStatus = TorneVik.Dice.Common.MasterChallengeStatus.Locked;
								break;
							default:
								// Any other wire number (for example 6 or -1) is rejected through
								// ThrowEnumException rather than being stored as an undefined enum
								// value.
								reader.ThrowEnumException(typeof(TorneVik.Dice.Common.MasterChallengeStatus), statusValue);
								break;
						}
						value.MasterChallengeStatus = challengeStatus;
						continue;
					case 102:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						int expirationCost = reader.ReadInt32();
						value.ExpirationCost = expirationCost;
						continue;
					case 103:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						// A null result keeps whatever key value already held; only a string that
						// was actually read replaces it.
						string expirationCostKey = reader.ReadString();
						if (expirationCostKey != null)
						{
							value.ExpirationCostKey = expirationCostKey;
							continue;
						}
						continue;
					case 104:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						bool neverPlayed = reader.ReadBoolean();
						value.NeverPlayed = neverPlayed;
						continue;
					case 105:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						// Wrapping the decoded date in a nullable means that field presence alone
						// makes EntryStartTime non-null. Fields 106 to 109 below follow the same
						// pattern.
						DateTime? entryStartTime = new System.DateTime?(BclHelpers.ReadDateTime(reader));
						value.EntryStartTime = entryStartTime;
						continue;
					case 106:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						DateTime? entryEndTime = new System.DateTime?(BclHelpers.ReadDateTime(reader));
						value.EntryEndTime = entryEndTime;
						continue;
					case 107:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						DateTime? gameEndTime = new System.DateTime?(BclHelpers.ReadDateTime(reader));
						value.GameEndTime = gameEndTime;
						continue;
					case 108:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						DateTime? currentTime = new System.DateTime?(BclHelpers.ReadDateTime(reader));
						value.CurrentTime = currentTime;
						continue;
					case 109:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						DateTime? lastMoveDate = new System.DateTime?(BclHelpers.ReadDateTime(reader));
						value.LastMoveDate = lastMoveDate;
						continue;
					case 110:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						// GameCreatedDate is non-nullable, so the decoded value is assigned
						// directly.
						DateTime gameCreatedDate = BclHelpers.ReadDateTime(reader);
						value.GameCreatedDate = gameCreatedDate;
						continue;
					case 111:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						string gameId = reader.ReadString();
						if (gameId != null)
						{
							value.GameId = gameId;
							continue;
						}
						continue;
					case 112:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						int streakCount = reader.ReadInt32();
						value.StreakCount = streakCount;
						continue;
					case 113:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						// The existing nested object is passed into Read so that repeated
						// occurrences of field 113 merge into one instance instead of replacing
						// it.
						TorneVik.Dice.Common.TowerPositionModel existingHighest = value.HighestDefeatedChallenge;
						SubItemToken highestToken = ProtoReader.StartSubItem(reader);
						TorneVik.Dice.Common.TowerPositionModel readHighest = Serializers.Read(existingHighest, reader);
						ProtoReader.EndSubItem(highestToken, reader);
						TorneVik.Dice.Common.TowerPositionModel highestDefeatedChallenge = readHighest;
						// Read returns a non-null object here, so in practice the assignment
						// always runs. When Read merged into the existing instance, the assignment
						// stores that same reference again.
						if (highestDefeatedChallenge != null)
						{
							value.HighestDefeatedChallenge = highestDefeatedChallenge;
							continue;
						}
						continue;
					case 114:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						TorneVik.Dice.Common.TowerPositionModel existingCurrentHighest = value.CurrentHighestDefeatedChallenge;
						SubItemToken currentHighestToken = ProtoReader.StartSubItem(reader);
						TorneVik.Dice.Common.TowerPositionModel readCurrentHighest = Serializers.Read(existingCurrentHighest, reader);
						ProtoReader.EndSubItem(currentHighestToken, reader);
						TorneVik.Dice.Common.TowerPositionModel currentHighestDefeatedChallenge = readCurrentHighest;
						if (currentHighestDefeatedChallenge != null)
						{
							value.CurrentHighestDefeatedChallenge = currentHighestDefeatedChallenge;
							continue;
						}
						continue;
					case 115:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						TorneVik.Dice.Common.ResurrectionOptionModel existingResurrectionOption = value.ResurrectionOption;
						SubItemToken resurrectionToken = ProtoReader.StartSubItem(reader);
						TorneVik.Dice.Common.ResurrectionOptionModel readResurrectionOption = Serializers.Read(existingResurrectionOption, reader);
						ProtoReader.EndSubItem(resurrectionToken, reader);
						TorneVik.Dice.Common.ResurrectionOptionModel resurrectionOption = readResurrectionOption;
						if (resurrectionOption != null)
						{
							value.ResurrectionOption = resurrectionOption;
							continue;
						}
						continue;
					case 116:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						// Presence of field 116 produces a non-null PayAheadCost, even when the
						// value read is 0.
						int? payAheadCost = new int?(reader.ReadInt32());
						value.PayAheadCost = payAheadCost;
						continue;
					case 117:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						string payAheadCostKey = reader.ReadString();
						if (payAheadCostKey != null)
						{
							value.PayAheadCostKey = payAheadCostKey;
							continue;
						}
						continue;
					case 118:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						int towerCompletionCount = reader.ReadInt32();
						value.TowerCompletionCount = towerCompletionCount;
						continue;
					// Field numbers this method does not handle are skipped, so messages that
					// carry extra fields still decode; the skipped data is not kept.
					default:
						if (value == null)
						{
							TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
							ProtoReader.NoteObject((object)towerStatusModel, reader);
							value = towerStatusModel;
						}
						reader.SkipField();
						continue;
				}
			}
			// An empty message reaches this point with value still null, so a default instance is
			// created and registered. The caller therefore always gets an object back.
			if (value == null)
			{
				TorneVik.Dice.Common.TowerStatusModel towerStatusModel = new TorneVik.Dice.Common.TowerStatusModel();
				ProtoReader.NoteObject((object)towerStatusModel, reader);
				value = towerStatusModel;
			}
			return value;
		}

        /// <summary>
        /// Serializes a TowerStatusResponse, which has a single field: Status, written as a
        /// sub-message under field 1.
        /// </summary>
        private static void Write (TorneVik.Dice.Common.TowerStatusResponse value, ProtoWriter writer)
		{
			if (value.GetType () != typeof(TorneVik.Dice.Common.TowerStatusResponse))
				TypeModel.ThrowUnexpectedSubtype (typeof(TorneVik.Dice.Common.TowerStatusResponse), value.GetType ());
			TorneVik.Dice.Common.TowerStatusModel towerStatusModel = value.Status;
			// With no status, nothing is written and the response encodes as an empty message.
			// Reading that message back yields a new response whose Status is unset.
			if (towerStatusModel == null)
				return;
			ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
			SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) towerStatusModel, writer);
			Serializers.Write (towerStatusModel, writer);
			ProtoWriter.EndSubItem (subItemToken, writer);
		}

		/// <summary>
		/// Deserializes a TowerStatusResponse. Field 1 is merged into any Status already present;
		/// every other field number is skipped.
		/// </summary>
		private static TorneVik.Dice.Common.TowerStatusResponse Read (
	TorneVik.Dice.Common.TowerStatusResponse value,
	ProtoReader reader)
		{
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				if (fieldNumber != 1)
				{
					if (value == null)
					{
						TorneVik.Dice.Common.TowerStatusResponse messageTowerStatusResponse = new TorneVik.Dice.Common.TowerStatusResponse();
						ProtoReader.NoteObject((object) messageTowerStatusResponse, reader);
						value = messageTowerStatusResponse;
					}
					reader.SkipField();
				}
				else
				{
					if (value == null)
					{
						TorneVik.Dice.Common.TowerStatusResponse towerStatusResponse = new TorneVik.Dice.Common.TowerStatusResponse();
						ProtoReader.NoteObject((object) towerStatusResponse, reader);
						value = towerStatusResponse;
					}
					// Handing the current Status to the nested Read makes a repeated field 1
					// update the same object instead of replacing it.
					TorneVik.Dice.Common.TowerStatusModel existingStatus = value.Status;
					SubItemToken subItemToken = ProtoReader.StartSubItem (reader);
					TorneVik.Dice.Common.TowerStatusModel readStatus = Serializers.Read (existingStatus, reader);
					ProtoReader.EndSubItem (subItemToken, reader);
					TorneVik.Dice.Common.TowerStatusModel status = readStatus;
					if (status != null)
						value.Status = status;
				}
			}
			if (value == null)
			{
				TorneVik.Dice.Common.TowerStatusResponse messageTowerStatusResponse = new TorneVik.Dice.Common.TowerStatusResponse();
				ProtoReader.NoteObject((object) messageTowerStatusResponse, reader);
				value = messageTowerStatusResponse;
			}
			return value;
		}

		/// <summary>
		/// Serializes the Towers array as repeated field 1, with each element as its own
		/// sub-message. A null array writes nothing.
		/// </summary>
		private static void Write (TorneVik.Dice.Common.TowersResponse value, ProtoWriter writer)
		{
			if (value.GetType () != typeof(TorneVik.Dice.Common.TowersResponse))
				TypeModel.ThrowUnexpectedSubtype (typeof(TorneVik.Dice.Common.TowersResponse), value.GetType ());
			TorneVik.Dice.Common.TowerInfoModel[] towers = value.Towers;
			if (towers == null)
				return;
			foreach (TorneVik.Dice.Common.TowerInfoModel towerInfoModel in towers)
			{
				// Null entries are skipped, so the array shrinks on a round trip: writing [a,
				// null, b] and reading it back gives [a, b].
				if (towerInfoModel != null)
				{
					ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
					SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) towerInfoModel, writer);
					Serializers.Write (towerInfoModel, writer);
					ProtoWriter.EndSubItem (subItemToken, writer);
				}
			}
		}

		/// <summary>
		/// Deserializes a TowersResponse. A run of consecutive field-1 entries is gathered into a
		/// list and then appended to any Towers array the response already holds.
		/// </summary>
		private static TorneVik.Dice.Common.TowersResponse Read (
	TorneVik.Dice.Common.TowersResponse value,
	ProtoReader reader)
		{
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				if (fieldNumber != 1)
				{
					if (value == null)
					{
						TorneVik.Dice.Common.TowersResponse messageTowersResponse = new TorneVik.Dice.Common.TowersResponse();
						ProtoReader.NoteObject((object) messageTowersResponse, reader);
						value = messageTowersResponse;
					}
					reader.SkipField();
				}
				else
				{
					if (value == null)
					{
						TorneVik.Dice.Common.TowersResponse towersResponse = new TorneVik.Dice.Common.TowersResponse();
						ProtoReader.NoteObject((object) towersResponse, reader);
						value = towersResponse;
					}
					// The current array is captured before decoding, so new elements go after the
					// old ones instead of replacing them.
					TorneVik.Dice.Common.TowerInfoModel[] sourceArray = value.Towers;
					TorneVik.Dice.Common.TowerInfoModel[] destinationArray;
					List<TorneVik.Dice.Common.TowerInfoModel> towerInfoModelList = new List<TorneVik.Dice.Common.TowerInfoModel>();
					// Holds the field number of the run (1) so that TryReadFieldHeader only
					// continues the loop while that same field repeats.
					int repeatedField = reader.FieldNumber;
					do
					{
						List<TorneVik.Dice.Common.TowerInfoModel> targetList = towerInfoModelList;
						SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
						// Null is passed, so each element is decoded into a new TowerInfoModel
						// rather than merged into an existing one.
						TorneVik.Dice.Common.TowerInfoModel towerInfoModel = Serializers.Read((TorneVik.Dice.Common.TowerInfoModel) null, reader);
						ProtoReader.EndSubItem(subItemToken, reader);
						targetList.Add(towerInfoModel);
					}
					while (reader.TryReadFieldHeader(repeatedField));
					TorneVik.Dice.Common.TowerInfoModel[] existingTowers = sourceArray;
					int existingLength;
					if (sourceArray != null)
						existingLength = existingTowers.Length;
					else
						existingLength = 0;
					// The variable is reused to hold the existing length. Example: 2 existing
					// towers plus 3 decoded ones give a new array of length 5, with the old towers
					// copied to indices 0 and 1 and the new towers starting at index 2.
					repeatedField = existingLength;
					destinationArray = new TorneVik.Dice.Common.TowerInfoModel[existingLength + towerInfoModelList.Count];
					if (repeatedField != 0)
						sourceArray.CopyTo((Array) destinationArray, 0);
					// If field 1 appears in several separate runs, each run passes through here
					// again and appends to the array built by the previous run.
					towerInfoModelList.CopyTo(destinationArray, repeatedField);
					TorneVik.Dice.Common.TowerInfoModel[] mergedTowers = destinationArray;
					if (mergedTowers != null)
						value.Towers = mergedTowers;
				}
			}
			if (value == null)
			{
				TorneVik.Dice.Common.TowersResponse messageTowersResponse = new TorneVik.Dice.Common.TowersResponse();
				ProtoReader.NoteObject((object) messageTowersResponse, reader);
				value = messageTowersResponse;
			}
			return value;
		}

		/// <summary>
		/// Serializes the generic response wrapper: Error (1), IsSuccess (2) and Trace (3) come
		/// from the base Response type, and the TowersResponse payload goes in field 101.
		/// </summary>
		private static void Write (
	TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> value,
	ProtoWriter writer)
		{
			if (value.GetType () != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>))
				TypeModel.ThrowUnexpectedSubtype (typeof(TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>), value.GetType ());
			// The cast reaches the members declared on the non-generic Response. Each one is read
			// and written through that view.
			TorneVik.Common.Error error = ((TorneVik.Common.Response) value).Error;
			if (error != null)
			{
				ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
				SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) error, writer);
				Serializers.Write (error, writer);
				ProtoWriter.EndSubItem (subItemToken, writer);
			}
			// IsSuccess is written every time, so an explicit false reaches the reader as field 2.
			bool isSuccess = ((TorneVik.Common.Response) value).IsSuccess;
			ProtoWriter.WriteFieldHeader (2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean (isSuccess, writer);
			string trace = ((TorneVik.Common.Response) value).Trace;
			if (trace != null)
			{
				ProtoWriter.WriteFieldHeader (3, WireType.String, writer);
				ProtoWriter.WriteString (trace, writer);
			}
			// Data is the last field, so the early return skips nothing else; a null payload
			// simply leaves out field 101.
			TorneVik.Dice.Common.TowersResponse data = value.Data;
			if (data == null)
				return;
			ProtoWriter.WriteFieldHeader (101, WireType.String, writer);
			SubItemToken dataToken = ProtoWriter.StartSubItem ((object) data, writer);
			Serializers.Write (data, writer);
			ProtoWriter.EndSubItem (dataToken, writer);
		}

        /// <summary>
        /// Deserializes Response&lt;TowersResponse&gt;. Here each case ends with break rather than
        /// continue, which has the same effect because nothing follows the switch inside the loop.
        /// </summary>
        private static TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> value, ProtoReader reader) 
		{
			int fieldNumber;
			while ((fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
					case 1:
						if (value == null)
						{
							TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> messageTowersResponse = new TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>();
							ProtoReader.NoteObject((object) messageTowersResponse, reader);
							value = messageTowersResponse;
						}
						// Passing the current Error lets repeated field 1 occurrences merge into
						// one Error object.
						TorneVik.Common.Error existingError = ((TorneVik.Common.Response) value).Error;
						SubItemToken errorToken = ProtoReader.StartSubItem(reader);
						TorneVik.Common.Error readError = Serializers.Read(existingError, reader);
						ProtoReader.EndSubItem(errorToken, reader);
						TorneVik.Common.Error error = readError;
						if (error != null)
						{
							((TorneVik.Common.Response) value).Error = error;
							break;
						}
						break;
					case 2:
						if (value == null)
						{
							TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> messageTowersResponse = new TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>();
							ProtoReader.NoteObject((object) messageTowersResponse, reader);
							value = messageTowersResponse;
						}
						bool isSuccess = reader.ReadBoolean();
						((TorneVik.Common.Response) value).IsSuccess = isSuccess;
						break;
					case 3:
						if (value == null)
						{
							TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> messageTowersResponse = new TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>();
							ProtoReader.NoteObject((object) messageTowersResponse, reader);
							value = messageTowersResponse;
						}
						// A null string leaves any earlier Trace in place.
						string trace = reader.ReadString();
						if (trace != null)
							((TorneVik.Common.Response) value).Trace = trace;
						break;
					case 101:
						if (value == null)
						{
							TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> messageTowersResponse = new TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>();
							ProtoReader.NoteObject((object) messageTowersResponse, reader);
							value = messageTowersResponse;
						}
						// The payload is merged, so towers from several field 101 occurrences
						// accumulate through the TowersResponse Read, which appends to the
						// existing Towers array.
						TorneVik.Dice.Common.TowersResponse existingData = value.Data;
						SubItemToken dataToken = ProtoReader.StartSubItem(reader);
						TorneVik.Dice.Common.TowersResponse readData = Serializers.Read(existingData, reader);
						ProtoReader.EndSubItem(dataToken, reader);
						TorneVik.Dice.Common.TowersResponse data = readData;
						if (data != null)
						{
							value.Data = data;
							break;
						}
						break;
					// Unrecognized fields are skipped, but value is still created first, so even a
					// message made only of unknown fields yields a non-null wrapper.
					default:
						if (value == null)
						{
							TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> messageTowersResponse = new TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>();
							ProtoReader.NoteObject((object) messageTowersResponse, reader);
							value = messageTowersResponse;
						}
						reader.SkipField();
						break;
				}
			}
			if (value == null)
			{
				TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse> messageTowersResponse = new TorneVik.Common.Response<TorneVik.Dice.Common.TowersResponse>();
				ProtoReader.NoteObject((object) messageTowersResponse, reader);
				value = messageTowersResponse;
			}
			return value;
		}

		/// <summary>
		/// Serializes a TurnModel as Category (1), Points (2) and the Dice values as repeated field
		/// 3.
		/// </summary>
		private static void Write (TorneVik.Dice.Common.TurnModel value, ProtoWriter writer)
		{
			if (value.GetType () != typeof(TorneVik.Dice.Common.TurnModel))
				TypeModel.ThrowUnexpectedSubtype (typeof(TorneVik.Dice.Common.TurnModel), value.GetType ());
			TorneVik.Dice.Common.RollCategory category = value.Category;
			ProtoWriter.WriteFieldHeader (1, WireType.Variant, writer);
			// The category is written as its raw int value, without the explicit member table and
			// enum check used for MasterChallengeStatus.
			ProtoWriter.WriteInt32 ((int) category, writer);
			int points = value.Points;
			ProtoWriter.WriteFieldHeader (2, WireType.Variant, writer);
			ProtoWriter.WriteInt32 (points, writer);
			// Dice is written last, so returning here on null skips nothing. An empty array also
			// writes no field 3, so on the wire an empty array and a null array look the same.
			int[] dice = value.Dice;
			if (dice == null)
				return;
			foreach (int die in dice)
			{
				// Each die gets its own header and value (for example [3, 5] becomes two field 3
				// entries) rather than one packed block.
				ProtoWriter.WriteFieldHeader (3, WireType.Variant, writer);
				ProtoWriter.WriteInt32 (die, writer);
			}
		}
	}
}
