/*
 * Reads and writes protobuf-net wire data for several dice-game types (player info, end-game
 * rewards, rolls, roll categories, turns and turn requests) as static Read/Write overloads on the
 * Serializers type model. Each Read walks the field headers until ReadFieldHeader returns zero,
 * creates its target lazily on the first field and registers it with NoteObject, and always
 * returns a non-null object. Nested messages and list items are handled by calling the matching
 * overload between StartSubItem and EndSubItem, so sub-message lengths stay balanced. Each Write
 * emits fields in ascending number order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Common.Presence;
using TorneVik.Dice;
using TorneVik.Dice.Common;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Merges fields into the passed instance, or into a new one when it is null. Unknown field
		/// numbers are skipped, so newer senders with extra fields still parse.
		/// </summary>
		static TorneVik.Dice.Common.PlayerInfoDto Read(TorneVik.Dice.Common.PlayerInfoDto type, ProtoReader reader) {
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) {
				if (num == 1) {
					// The same lazy-create step sits in every branch, so the instance exists
					// before its first field is stored, whichever field arrives first.
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					int v = reader.ReadInt32();
					type.UserId = v;
				} else if (num == 2) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					string s = reader.ReadString();
					// A null string read leaves the current value in place, so a merge never
					// clears a name that is already set.
					if (s != null) type.Name = s;
				} else if (num == 3) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					string s = reader.ReadString();
					if (s != null) type.DisplayName = s;
				} else if (num == 4) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					int v = reader.ReadInt32();
					type.Score = v;
				} else if (num == 5) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					string s = reader.ReadString();
					if (s != null) type.PictureUrlSmall = s;
				} else if (num == 6) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					string s = reader.ReadString();
					if (s != null) type.PictureUrlMedium = s;
				} else if (num == 7) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					string s = reader.ReadString();
					if (s != null) type.PictureUrlLarge = s;
				} else if (num == 8) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					string s = reader.ReadString();
					if (s != null) type.Skin = s;
				} else if (num == 9) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					int v = reader.ReadInt32();
					type.Level = v;
				} else if (num == 10) {
					// The existing nested object is passed down, so fields 10 to 15 merge into it
					// instead of replacing it; a null result leaves the property unchanged.
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					{ SubItemToken token = ProtoReader.StartSubItem(reader); EquippedVanityItems x = Read(type.EquippedVanityItems, reader); ProtoReader.EndSubItem(token, reader); var s = x; if (s != null) type.EquippedVanityItems = s; }
				} else if (num == 11) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					{ SubItemToken token = ProtoReader.StartSubItem(reader); RankedPlayRankModel x = Read(type.RankedPlayRank, reader); ProtoReader.EndSubItem(token, reader); var s = x; if (s != null) type.RankedPlayRank = s; }
				} else if (num == 12) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					{ SubItemToken token = ProtoReader.StartSubItem(reader); LastRollDto x = Read(type.LastRoll, reader); ProtoReader.EndSubItem(token, reader); var s = x; if (s != null) type.LastRoll = s; }
				} else if (num == 13) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					int v = reader.ReadInt32();
					type.TurnCount = v;
				} else if (num == 14) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					{ SubItemToken token = ProtoReader.StartSubItem(reader); PresenceDto x = Read(type.Presence, reader); ProtoReader.EndSubItem(token, reader); var s = x; if (s != null) type.Presence = s; }
				} else if (num == 15) {
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					{ SubItemToken token = ProtoReader.StartSubItem(reader); UserPicture x = Read(type.UserPicture, reader); ProtoReader.EndSubItem(token, reader); var s = x; if (s != null) type.UserPicture = s; }
				} else {
					// Unknown fields still force creation, so a message holding only unknown
					// fields yields an empty object rather than null.
					if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
					reader.SkipField();
				}
			}
			// Covers an empty message with no fields at all: the caller still gets a fresh
			// PlayerInfoDto.
			if (((object)type) == null) { PlayerInfoDto x = new PlayerInfoDto(); ProtoReader.NoteObject(x, reader); type = x; }
			return type;
		}
		/// <summary>
		/// Serializes only the exact PvPEndGameRewardDto type; a subclass instance throws before
		/// anything is written.
		/// </summary>
		static void Write(TorneVik.Dice.Common.PvPEndGameRewardDto obj, ProtoWriter writer) {
			if(obj.GetType() != typeof(PvPEndGameRewardDto)) TypeModel.ThrowUnexpectedSubtype(typeof(PvPEndGameRewardDto), obj.GetType());
			// Each reward becomes its own field-1 entry wrapped as a length-prefixed sub-message;
			// a null Rewards list writes nothing for field 1.
			if(obj.Rewards != null) foreach(GrantedLineItemAdjustmentDto reward in obj.Rewards) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(reward, writer); Write(reward, writer); ProtoWriter.EndSubItem(token, writer); } }
			// A null inbox id is omitted entirely rather than written as an empty string.
			if(obj.RewardInboxId != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.RewardInboxId, writer); }
		}
		/// <summary>
		/// Both fields are stored through the BaseEndGameRewardDto view of the object, the declared
		/// type of Rewards and RewardInboxId.
		/// </summary>
		static TorneVik.Dice.Common.PvPEndGameRewardDto Read(TorneVik.Dice.Common.PvPEndGameRewardDto obj, ProtoReader reader) {
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader()) > 0) { switch (fieldNumber) {
					case 1:
						if (obj == null) { var t_obj = new PvPEndGameRewardDto(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{
							// Appends to the existing list when there is one, so a merge adds
							// rewards instead of replacing them.
							var list = ((BaseEndGameRewardDto)obj).Rewards;
							var original = list;
							if (list == null) list = new List<GrantedLineItemAdjustmentDto>();
							int repeatedField = reader.FieldNumber;
							// Reads a run of consecutive field-1 entries in one loop;
							// TryReadFieldHeader consumes the next header only when it has the
							// same number. Each item is read with a null target, so each is a new
							// object.
							do { List<GrantedLineItemAdjustmentDto> target = list; SubItemToken token = ProtoReader.StartSubItem(reader); GrantedLineItemAdjustmentDto reward = Read((GrantedLineItemAdjustmentDto)null, reader); ProtoReader.EndSubItem(token, reader); target.Add(reward); } while (reader.TryReadFieldHeader(repeatedField));
							if (((object)list) != ((object)original)) ((BaseEndGameRewardDto)obj).RewardInboxId = ((BaseEndGameRewardDto)obj).RewardInboxId;
							// The property is assigned only when a new list had to be created;
							// otherwise the items were added in place.
							if (((object)list) != ((object)original)) ((BaseEndGameRewardDto)obj).Rewards = list;
							break;
						}
					case 2:
						if (obj == null) { var t_obj = new PvPEndGameRewardDto(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ string s = reader.ReadString(); if (s != null) ((BaseEndGameRewardDto)obj).RewardInboxId = s; }
						break;
					default:
						if (obj == null) { var t_obj = new PvPEndGameRewardDto(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						reader.SkipField();
						break;
				} }
			if (obj == null) { var t_obj = new PvPEndGameRewardDto(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
			return obj;
		}
		/// <summary>
		/// Die and Kept are always written, even when zero or false, since neither has a null
		/// check.
		/// </summary>
		static void Write(TorneVik.Dice.Common.Roll obj, ProtoWriter writer) {
			if(obj.GetType() != typeof(Roll)) TypeModel.ThrowUnexpectedSubtype(typeof(Roll), obj.GetType());
			int die = obj.Die;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(die, writer);
			bool kept = obj.Kept;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(kept, writer);
		}
		static TorneVik.Dice.Common.Roll Read(TorneVik.Dice.Common.Roll obj, ProtoReader reader) {
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader()) > 0) { switch (fieldNumber) {
					case 1:
						if (obj == null) { var t_obj = new Roll(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ int num = reader.ReadInt32(); obj.Die = num; }
						break;
					case 2:
						if (obj == null) { var t_obj = new Roll(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ bool val = reader.ReadBoolean(); obj.Kept = val; }
						break;
					default:
						if (obj == null) { var t_obj = new Roll(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						reader.SkipField();
						break;
				} }
			if (obj == null) { var t_obj = new Roll(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
			return obj;
		}
		/// <summary>
		/// Writes the enum as its integer value under field 1.
		/// </summary>
		static void Write(RollCategory obj, ProtoWriter writer) {
			{ int tmp = (int)obj; ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(tmp, writer); }
		}
		/// <summary>
		/// Ignores the incoming value and casts whatever integer is read, so values outside the
		/// defined RollCategory members pass through unchanged.
		/// </summary>
		static RollCategory Read(RollCategory obj, ProtoReader reader) {
			return (RollCategory)reader.ReadInt32();
		}
		static void Write(TorneVik.Dice.Common.RollCategoryWithPoints obj, ProtoWriter writer) {
			if(obj.GetType() != typeof(RollCategoryWithPoints)) TypeModel.ThrowUnexpectedSubtype(typeof(RollCategoryWithPoints), obj.GetType());
			RollCategory category = obj.Category;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			// The category is written as its underlying integer, matching the cast back on read.
			ProtoWriter.WriteInt32((int)category, writer);
			int points = obj.Points;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(points, writer);
			int deviceCount = obj.DeviceCount;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(deviceCount, writer);
			// Dice are written unpacked, one field-4 header per value; a null array writes
			// nothing.
			if(obj.Dice != null) foreach(int die in obj.Dice) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(die, writer); }
			// Each buff id gets its own field-5 entry; a null ActiveBuffIds list writes nothing.
			if(obj.ActiveBuffIds != null) foreach(string buffId in obj.ActiveBuffIds) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(buffId, writer); }
		}
		static TorneVik.Dice.Common.RollCategoryWithPoints Read(TorneVik.Dice.Common.RollCategoryWithPoints obj, ProtoReader reader) {
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader()) > 0) { switch (fieldNumber) {
					case 1:
						if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ RollCategory rollCategory = (RollCategory)reader.ReadInt32(); obj.Category = rollCategory; }
						break;
					case 2:
						if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ int num = reader.ReadInt32(); obj.Points = num; }
						break;
					case 3:
						if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ int num = reader.ReadInt32(); obj.DeviceCount = num; }
						break;
					case 4:
						if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ int[] existing = obj.Dice; int[] combined; List<int> values = new List<int>(); if(reader.WireType == WireType.String) { SubItemToken token = ProtoReader.StartSubItem(reader); while(ProtoReader.HasSubValue(WireType.Variant, reader)) { values.Add(reader.ReadInt32()); } ProtoReader.EndSubItem(token, reader); } else { int num = reader.FieldNumber; do { values.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(num)); } int size = existing == null ? 0 : existing.Length; int oldSize = size; combined = new int[size + values.Count]; if(oldSize != 0) existing.CopyTo(combined, 0); values.CopyTo(combined, size); existing = combined; if(existing != null) obj.Dice = existing; }
						break;
					case 5:
						if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{
							var list = obj.ActiveBuffIds;
							var original = list;
							if (list == null) list = new List<string>();
							int repeatedField = reader.FieldNumber;
							// Strings are appended for each consecutive field-5 header, onto the
							// current list if one exists.
							do list.Add(reader.ReadString()); while (reader.TryReadFieldHeader(repeatedField));
							// Only a newly created list needs assigning; an existing one was
							// filled in place.
							if (((object)list) != ((object)original)) obj.ActiveBuffIds = list;
							break;
						}
					default:
						if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						reader.SkipField();
						break;
				} }
			if (obj == null) { var t_obj = new RollCategoryWithPoints(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
			return obj;
		}
		/// <summary>
		/// UserId and Timestamp are always written, with no default-value skipping.
		/// </summary>
		static void Write(TorneVik.Dice.Common.Turn obj, ProtoWriter writer) {
			if(obj.GetType() != typeof(Turn)) TypeModel.ThrowUnexpectedSubtype(typeof(Turn), obj.GetType());
			int userId = obj.UserId;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(userId, writer);
			DateTime timestamp = obj.Timestamp;
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			// The DateTime goes through BclHelpers, which encodes it as a nested message; that is
			// why the header above uses WireType.String.
			BclHelpers.WriteDateTime(timestamp, writer);
		}
		static TorneVik.Dice.Common.Turn Read(TorneVik.Dice.Common.Turn obj, ProtoReader reader) {
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader()) > 0) { switch (fieldNumber) {
					case 1:
						if (obj == null) { var t_obj = new Turn(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ int num = reader.ReadInt32(); obj.UserId = num; }
						break;
					case 2:
						if (obj == null) { var t_obj = new Turn(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						{ DateTime dateTime = BclHelpers.ReadDateTime(reader); obj.Timestamp = dateTime; }
						break;
					default:
						if (obj == null) { var t_obj = new Turn(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
						reader.SkipField();
						break;
				} }
			if (obj == null) { var t_obj = new Turn(); ProtoReader.NoteObject(t_obj, reader); obj = t_obj; }
			return obj;
		}
		/// <summary>
		/// Strings and nested objects are skipped when null, while the int and bool fields are
		/// always emitted.
		/// </summary>
		static void Write(TorneVik.Dice.Common.TurnCreateRequest obj, ProtoWriter writer) {
			if(obj.GetType() != typeof(TurnCreateRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(TurnCreateRequest), obj.GetType());
			if(obj.GameId != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.GameId, writer); }
			int userId = obj.UserId;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(userId, writer);
			bool isBotMove = obj.IsBotMove;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isBotMove, writer);
			// The game state is written as a length-prefixed sub-message through the
			// ClientGameState overload.
			if(obj.State != null) { TorneVik.Dice.Common.ClientGameState state = obj.State; ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(state, writer); Write(state, writer); ProtoWriter.EndSubItem(token, writer); } }
			if(obj.StateVersion != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.StateVersion, writer); }
			// Each dictionary entry becomes one field-6 sub-message written by the KeyValuePair
			// overload; null is passed to StartSubItem because the pair is a struct, not a tracked
			// object.
			if(obj.RollsContainer != null) foreach(KeyValuePair<int, List<TorneVik.Dice.Common.Roll>> entry in obj.RollsContainer) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(null, writer); Write(entry, writer); ProtoWriter.EndSubItem(token, writer); } }
			bool accepted = obj.Accepted;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			// The booleans from here on are written even when false, so a reader always sees
			// fields 7 to 11 and 14.
			ProtoWriter.WriteBoolean(accepted, writer);
			bool declined = obj.Declined;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(declined, writer);
			bool resigned = obj.Resigned;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(resigned, writer);
			bool usedBonusRoll = obj.UsedBonusRoll;
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(usedBonusRoll, writer);
			bool allowNullVersion = obj.AllowNullVersion;
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(allowNullVersion, writer);
			if(obj.Player1Skin != null) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); ProtoWriter.WriteString(obj.Player1Skin, writer); }
			if(obj.Player2Skin != null) { ProtoWriter.WriteFieldHeader(13, WireType.String, writer); ProtoWriter.WriteString(obj.Player2Skin, writer); }
			bool disableRollValidation = obj.DisableRollValidation;
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(disableRollValidation, writer);
		}
	}
}
