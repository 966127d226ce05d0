/*
 * Hand-written protobuf-net encoders and decoders for a group of game message types: a response
 * wrapper around a play-turn payload, a recurring schedule setting, reset-expiration and rewind
 * requests, resurrection options, streak chest rewards and tiers. Each type has a Write that emits
 * fields under fixed field numbers and wire types, and a Read that loops over field headers,
 * switches on the field number and fills in either the passed instance or one it creates on
 * demand. Nested messages are framed by StartSubItem/EndSubItem tokens and handed to the matching
 * Write/Read overload, so each pair of overloads must use the same field numbers. Fields inherited
 * from a base type (Response, MutateGameRequest, TowerPositionModel) keep low numbers, while
 * fields of the derived type start at 101 or 201.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
using System;
using System.Collections.Generic;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
		/// <summary>
		/// Writes the base Response fields as 1 to 3 and the payload as field 101. The exact-type
		/// check sends any subclass instance to ThrowUnexpectedSubtype instead of encoding it as
		/// this type.
		/// </summary>
		private static void Write(Response<PlayTurnResponse> @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(Response<PlayTurnResponse>)) ThrowUnexpectedSubtype(typeof(Response<PlayTurnResponse>), @object.GetType());
			// Error is emitted only when set. On read, a missing field 1 leaves the target's Error
			// unchanged.
			Error proto_Error = ((Response)@object).Error;
			if(proto_Error != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken subToken_Error =
					ProtoWriter.StartSubItem(proto_Error, writer);
				Write(proto_Error, writer);
				ProtoWriter.EndSubItem(subToken_Error, writer);
			}
			// IsSuccess is written on every call, even when false, so field 2 is always present in
			// the output.
			bool field_IsSuccess = ((Response)@object).IsSuccess;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(field_IsSuccess, writer);
			string field_Trace = ((Response)@object).Trace;
			if(field_Trace != null) {
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(field_Trace, writer);
			}
			// The payload uses field 101, which keeps it apart from the base fields 1 to 3.
			PlayTurnResponse proto_Data = @object.Data;
			if(proto_Data != null) {
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken subToken_Data =
					ProtoWriter.StartSubItem(proto_Data, writer);
				Write(proto_Data, writer);
				ProtoWriter.EndSubItem(subToken_Data, writer);
			}
		}
		private static Response<PlayTurnResponse> Read(Response<PlayTurnResponse> @object, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) switch (num) {
				case 1:
					if(@object == null) { @object = new Response<PlayTurnResponse>(); ProtoReader.NoteObject(@object, reader); }
					SubItemToken subToken_Error = 
						ProtoReader.StartSubItem(reader);
					// The current Error is passed in, so the nested Read can merge into it. The
					// result is stored only when it is non-null.
					Error var_Error = Read(((Response)@object).Error, reader);
					ProtoReader.EndSubItem(subToken_Error, reader);
					if(var_Error != null) ((Response)@object).Error = var_Error;
					break;
				case 2:
					if(@object == null) { @object = new Response<PlayTurnResponse>(); ProtoReader.NoteObject(@object, reader); }
					((Response)@object).IsSuccess = reader.ReadBoolean();
					break;
				case 3:
					if(@object == null) { @object = new Response<PlayTurnResponse>(); ProtoReader.NoteObject(@object, reader); }
					string var_Trace = reader.ReadString();
					// A null string leaves the existing Trace as it was.
					if(var_Trace != null) ((Response)@object).Trace = var_Trace;
					break;
				case 101:
					if(@object == null) { @object = new Response<PlayTurnResponse>(); ProtoReader.NoteObject(@object, reader); }
					SubItemToken subToken_Data = 
						ProtoReader.StartSubItem(reader);
					PlayTurnResponse var_Data = Read(@object.Data, reader);
					ProtoReader.EndSubItem(subToken_Data, reader);
					if(var_Data != null) @object.Data = var_Data;
					break;
				default:
					// Unknown field numbers are skipped, but the instance is still created, so a
					// message that has only unknown fields still yields an object.
					if(@object == null) { @object = new Response<PlayTurnResponse>(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			// With empty input the loop never runs, and this line gives a fresh default instance.
			// Read therefore never returns null, even when called with null.
			if(@object == null) { @object = new Response<PlayTurnResponse>(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
		/// <summary>
		/// StartTime goes out as field 2 only when non-null. ScheduledMinutes is always written as
		/// field 3, including 0. Field 1 is not used, and Read sends any field 1 it meets to
		/// SkipField.
		/// </summary>
		private static void Write(RecurringSettingModel @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(RecurringSettingModel)) ThrowUnexpectedSubtype(typeof(RecurringSettingModel), @object.GetType());
			string field_StartTime = @object.StartTime;
			if(field_StartTime != null) {
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(field_StartTime, writer);
			}
			int field_ScheduledMinutes = @object.ScheduledMinutes;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field_ScheduledMinutes, writer);
		}
		private static RecurringSettingModel Read(RecurringSettingModel @object, ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0) switch(num) {
				case 2:
					if(@object == null) { @object = new RecurringSettingModel(); ProtoReader.NoteObject(@object, reader); }
					string var_StartTime = reader.ReadString();
					if(var_StartTime != null) @object.StartTime = var_StartTime;
					break;
				case 3:
					if(@object == null) { @object = new RecurringSettingModel(); ProtoReader.NoteObject(@object, reader); }
					int var_ScheduledMinutes = reader.ReadInt32();
					// Integer fields are assigned unconditionally, so if field 3 appears twice the
					// last value wins.
					@object.ScheduledMinutes = var_ScheduledMinutes;
					break;
				default:
					if(@object == null) { @object = new RecurringSettingModel(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			if(@object == null) { @object = new RecurringSettingModel(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
		/// <summary>
		/// GameId is read from the MutateGameRequest base as field 1. MaintainPosition is written
		/// as field 201 on every call, even when false.
		/// </summary>
		private static void Write(ResetExpirationRequest @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(ResetExpirationRequest)) ThrowUnexpectedSubtype(typeof(ResetExpirationRequest), @object.GetType());
			string field_GameId = ((MutateGameRequest)@object).GameId;
			if(field_GameId != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(field_GameId, writer);
			}
			bool field_MaintainPosition = @object.MaintainPosition;
			ProtoWriter.WriteFieldHeader(201, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(field_MaintainPosition, writer);
		}
		private static ResetExpirationRequest Read(ResetExpirationRequest @object, ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0) switch(num) {
				case 1:
					if(@object == null) { @object = new ResetExpirationRequest(); ProtoReader.NoteObject(@object, reader); }
					string var_GameId = reader.ReadString();
					if(var_GameId != null) ((MutateGameRequest)@object).GameId = var_GameId;
					break;
				case 201:
					if(@object == null) { @object = new ResetExpirationRequest(); ProtoReader.NoteObject(@object, reader); }
					bool var_MaintainPosition = reader.ReadBoolean();
					@object.MaintainPosition = var_MaintainPosition;
					break;
				default:
					if(@object == null) { @object = new ResetExpirationRequest(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			if(@object == null) { @object = new ResetExpirationRequest(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
		/// <summary>
		/// TierIndex and MasterChallengeIndex come from the TowerPositionModel base as fields 1 and
		/// 2, both always written. The fields of this type use 101 to 104.
		/// </summary>
		private static void Write(ResurrectionOptionModel @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(ResurrectionOptionModel)) ThrowUnexpectedSubtype(typeof(ResurrectionOptionModel), @object.GetType());
			int field_TierIndex = ((TowerPositionModel)@object).TierIndex;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field_TierIndex, writer);
			int field_MasterChallengeIndex = ((TowerPositionModel)@object).MasterChallengeIndex;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field_MasterChallengeIndex, writer);
			int field_Cost = @object.Cost;
			ProtoWriter.WriteFieldHeader(101, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field_Cost, writer);
			string field_CostKey = @object.CostKey;
			if(field_CostKey != null) {
				ProtoWriter.WriteFieldHeader(102, WireType.String, writer);
				ProtoWriter.WriteString(field_CostKey, writer);
			}
			// A nullable DateTime is written only when it has a value. BclHelpers encodes it as a
			// nested record, which is why the header uses WireType.String.
			DateTime? field_EntryEndTime = @object.EntryEndTime;
			if(field_EntryEndTime != null) {
				DateTime value_EntryEndTime = field_EntryEndTime.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(103, WireType.String, writer);
				BclHelpers.WriteDateTime(value_EntryEndTime, writer);
			}
			// The EntryEndTime local is reused to hold GameEndTime. Its value is replaced before
			// the check, so the EntryEndTime result does not carry over.
			field_EntryEndTime = @object.GameEndTime;
			if(field_EntryEndTime != null) {
				DateTime value_GameEndTime = field_EntryEndTime.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(104, WireType.String, writer);
				BclHelpers.WriteDateTime(value_GameEndTime, writer);
			}
		}
		private static ResurrectionOptionModel Read(ResurrectionOptionModel @object, ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0) switch(num) {
				case 1:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					int var_TierIndex = reader.ReadInt32();
					((TowerPositionModel)@object).TierIndex = var_TierIndex;
					break;
				case 2:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					int var_MasterChallengeIndex = reader.ReadInt32();
					((TowerPositionModel)@object).MasterChallengeIndex = var_MasterChallengeIndex;
					break;
				case 101:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					int var_Cost = reader.ReadInt32();
					@object.Cost = var_Cost;
					break;
				case 102:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					string var_CostKey = reader.ReadString();
					if(var_CostKey != null) @object.CostKey = var_CostKey;
					break;
				case 103:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					// The DateTime that is read becomes a nullable with a value. If field 103 is
					// absent, the existing EntryEndTime is left as it is, for example a null from
					// a freshly created instance.
					DateTime? var_EntryEndTime = BclHelpers.ReadDateTime(reader);
					@object.EntryEndTime = var_EntryEndTime;
					break;
				case 104:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					DateTime? var_GameEndTime = BclHelpers.ReadDateTime(reader);
					@object.GameEndTime = var_GameEndTime;
					break;
				default:
					if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			if(@object == null) { @object = new ResurrectionOptionModel(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
		/// <summary>
		/// Only the inherited GameId is encoded. A null GameId produces an empty message, which
		/// Read turns into a default RewindGameRequest.
		/// </summary>
		private static void Write(RewindGameRequest @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(RewindGameRequest)) ThrowUnexpectedSubtype(typeof(RewindGameRequest), @object.GetType());
			string field_GameId = ((MutateGameRequest)@object).GameId;
			if(field_GameId != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(field_GameId, writer);
			}
		}
		private static RewindGameRequest Read(RewindGameRequest @object, ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0) switch(num) {
				case 1:
					if(@object == null) { @object = new RewindGameRequest(); ProtoReader.NoteObject(@object, reader); }
					string var_GameId = reader.ReadString();
					if(var_GameId != null) ((MutateGameRequest)@object).GameId = var_GameId;
					break;
				default:
					if(@object == null) { @object = new RewindGameRequest(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			if(@object == null) { @object = new RewindGameRequest(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
		/// <summary>
		/// StreakCount and ChestRank are always written. Each Rewards element becomes its own
		/// field-3 entry, so a null or empty list writes no field 3 at all.
		/// </summary>
		private static void Write(StreakChestRewardModel @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(StreakChestRewardModel)) ThrowUnexpectedSubtype(typeof(StreakChestRewardModel), @object.GetType());
			int field_StreakCount = @object.StreakCount;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field_StreakCount, writer);
			int field_ChestRank = @object.ChestRank;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(field_ChestRank, writer);
			List<RewardModel> list_Rewards = @object.Rewards;
			if(list_Rewards != null) {
				// Elements are written in list order, and the reader appends them in the same
				// order.
				IEnumerator<RewardModel> nestedIter_Rewards = list_Rewards.GetEnumerator();
				while (nestedIter_Rewards.MoveNext()) {
					RewardModel proto_Rewards = nestedIter_Rewards.Current;
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					SubItemToken subToken_Rewards =
						ProtoWriter.StartSubItem(proto_Rewards, writer);
					Write(proto_Rewards, writer);
					ProtoWriter.EndSubItem(subToken_Rewards, writer);
				}
			}
		}
		/// <summary>
		/// Integers overwrite the target's values. Rewards entries are appended to whatever list
		/// the target already holds.
		/// </summary>
		private static StreakChestRewardModel Read(StreakChestRewardModel @object, ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0) switch (num) {
				case 1:
					if(@object == null) { @object = new StreakChestRewardModel(); ProtoReader.NoteObject(@object, reader); }
					int var_StreakCount = reader.ReadInt32();
					@object.StreakCount = var_StreakCount;
					break;
				case 2:
					if(@object == null) { @object = new StreakChestRewardModel(); ProtoReader.NoteObject(@object, reader); }
					int var_ChestRank = reader.ReadInt32();
					@object.ChestRank = var_ChestRank;
					break;
				case 3:
					if(@object == null) { @object = new StreakChestRewardModel(); ProtoReader.NoteObject(@object, reader); }
					// The existing list is kept as the target and a new one is created only when
					// Rewards is null. For example, an instance that already holds 2 rewards and
					// reads 3 field-3 entries ends with 5 in the same list object.
					List<RewardModel> list_Rewards = @object.Rewards;
					List<RewardModel> list_Rewards_lastValue = 
						list_Rewards;
					if(list_Rewards == null) list_Rewards = new List<RewardModel>();
					// Back-to-back entries with the same field number are consumed by this
					// do-while through TryReadFieldHeader. A later, separate run of field 3 enters
					// the case again and appends to the same list.
					int fieldNumber = reader.FieldNumber;
					do {
						List<RewardModel> typed_list_Rewards = 
							list_Rewards;
						SubItemToken subToken_Rewards = 
							ProtoReader.StartSubItem(reader);
						RewardModel var_Rewards = 
							Read((RewardModel)null, reader);
						ProtoReader.EndSubItem(subToken_Rewards, reader);
						typed_list_Rewards.Add(var_Rewards);
					} while (reader.TryReadFieldHeader(fieldNumber));
					// If the list came from the object, it was changed in place and is not
					// assigned again. Only a newly created list is stored into Rewards.
					list_Rewards_lastValue =
						(object)list_Rewards_lastValue == (object)list_Rewards
						? null : list_Rewards;
					if (list_Rewards_lastValue != null) @object.Rewards = list_Rewards_lastValue;
					break;
				default:
					if(@object == null) { @object = new StreakChestRewardModel(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			if (@object == null) { @object = new StreakChestRewardModel(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
		/// <summary>
		/// The four strings use fields 1 to 4 and are skipped when null. Skin is nested as field 5.
		/// MasterChallenges and TierRewards go out as repeated fields 6 and 7.
		/// </summary>
		private static void Write(TierModel @object, ProtoWriter writer)
		{
			if(@object.GetType() != typeof(TierModel)) ThrowUnexpectedSubtype(typeof(TierModel), @object.GetType());
			string field_Name = @object.Name;
			if(field_Name != null) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(field_Name, writer);
			}
			string field_Theme = @object.Theme;
			if(field_Theme != null) {
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(field_Theme, writer);
			}
			string field_HeaderPath = @object.HeaderPath;
			if(field_HeaderPath != null) {
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(field_HeaderPath, writer);
			}
			string field_HeaderPathLarge = @object.HeaderPathLarge;
			if(field_HeaderPathLarge != null) {
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				ProtoWriter.WriteString(field_HeaderPathLarge, writer);
			}
			PropertyGroupApiModel proto_Skin = @object.Skin;
			if(proto_Skin != null) {
				ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				SubItemToken subToken_Skin =
					ProtoWriter.StartSubItem(proto_Skin, writer);
				Write(proto_Skin, writer);
				ProtoWriter.EndSubItem(subToken_Skin, writer);
			}
			MasterChallengeModel[] array_MasterChallenges = @object.MasterChallenges;
			if(array_MasterChallenges != null) {
				for(int i = 0; i < array_MasterChallenges.Length; i++) {
					MasterChallengeModel proto_MasterChallenges = array_MasterChallenges[i];
					// Null array elements are skipped. For example, [a, null, b] writes two
					// entries and reads back as an array of length 2.
					if(proto_MasterChallenges != null) {
						ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
						SubItemToken subToken_MasterChallenges =
							ProtoWriter.StartSubItem(proto_MasterChallenges, writer);
						Write(proto_MasterChallenges, writer);
						ProtoWriter.EndSubItem(subToken_MasterChallenges, writer);
					}
				}
			}
			RewardModel[] array_TierRewards = @object.TierRewards;
			if(array_TierRewards != null) {
				for(int i = 0; i < array_TierRewards.Length; i++) {
					RewardModel proto_TierRewards = array_TierRewards[i];
					if(proto_TierRewards != null) {
						ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
						SubItemToken subToken_TierRewards =
							ProtoWriter.StartSubItem(proto_TierRewards, writer);
						Write(proto_TierRewards, writer);
						ProtoWriter.EndSubItem(subToken_TierRewards, writer);
					}
				}
			}
		}
		private static TierModel Read(TierModel @object, ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0) switch(num) {
				case 1:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					string var_Name = reader.ReadString();
					if(var_Name != null) @object.Name = var_Name;
					break;
				case 2:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					string var_Theme = reader.ReadString();
					if(var_Theme != null) @object.Theme = var_Theme;
					break;
				case 3:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					string var_HeaderPath = reader.ReadString();
					if(var_HeaderPath != null) @object.HeaderPath = var_HeaderPath;
					break;
				case 4:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					string var_HeaderPathLarge = reader.ReadString();
					if(var_HeaderPathLarge != null) @object.HeaderPathLarge = var_HeaderPathLarge;
					break;
				case 5:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					SubItemToken subToken_Skin = 
						ProtoReader.StartSubItem(reader);
					// The current Skin is passed to the nested Read so that it can merge into it.
					// The result is stored only when it is non-null.
					PropertyGroupApiModel var_Skin = Read(@object.Skin, reader);
					ProtoReader.EndSubItem(subToken_Skin, reader);
					if(var_Skin != null) @object.Skin = var_Skin;
					break;
				case 6:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					// An array cannot grow, so this run's entries are first gathered into a list.
					// A new array is then built with the old elements first and the new ones after
					// them.
					MasterChallengeModel[] oldArr_MasterChallenges = @object.MasterChallenges;
					List<MasterChallengeModel> list_MasterChallenges = new List<MasterChallengeModel>();
					int fieldNumber = reader.FieldNumber;
					do {
						List<MasterChallengeModel> typed_list_MasterChallenges = 
							list_MasterChallenges;
						SubItemToken subToken_MasterChallenges = 
							ProtoReader.StartSubItem(reader);
						MasterChallengeModel var_MasterChallenges = 
							Read((MasterChallengeModel)null, reader);
						ProtoReader.EndSubItem(subToken_MasterChallenges, reader);
						typed_list_MasterChallenges.Add(var_MasterChallenges);
					} while (reader.TryReadFieldHeader(fieldNumber));
					MasterChallengeModel[] newArr_MasterChallenges =
					oldArr_MasterChallenges;
					int oldLen_MasterChallenges =
						oldArr_MasterChallenges == null ? 0 : oldArr_MasterChallenges.Length;
					// fieldNumber is reused here as the copy offset: it holds the length of the
					// old array. For example, an old array of length 3 plus 2 entries read gives a
					// new array of length 5, with old items at indexes 0 to 2 and new items at 3
					// and 4.
					fieldNumber = oldLen_MasterChallenges;
					newArr_MasterChallenges =
						new MasterChallengeModel[oldLen_MasterChallenges + list_MasterChallenges.Count];
					// When there was no old array the offset is 0, and the copy is skipped because
					// oldArr_MasterChallenges may be null.
					if (fieldNumber != 0) oldArr_MasterChallenges.CopyTo(newArr_MasterChallenges, 0);
					list_MasterChallenges.CopyTo(
						newArr_MasterChallenges, fieldNumber);
					if (newArr_MasterChallenges != null) @object.MasterChallenges = newArr_MasterChallenges;
					break;
				case 7:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					// This follows the same gather-then-concatenate steps as field 6, so repeated
					// runs of field 7 keep adding to the end of TierRewards.
					RewardModel[] oldArr_TierRewards = @object.TierRewards;
					List<RewardModel> list_TierRewards = new List<RewardModel>();
					// fieldNumber was declared in the case 6 section but is in scope across the
					// whole switch block. This case assigns it before use rather than declaring it
					// again.
					fieldNumber = reader.FieldNumber;
					do {
						List<RewardModel> typed_list_TierRewards = 
							list_TierRewards;
						SubItemToken subToken_TierRewards = 
							ProtoReader.StartSubItem(reader);
						RewardModel var_TierRewards = 
							Read((RewardModel)null, reader);
						ProtoReader.EndSubItem(subToken_TierRewards, reader);
						typed_list_TierRewards.Add(var_TierRewards);
					} while (reader.TryReadFieldHeader(fieldNumber));
					RewardModel[] newArr_TierRewards =
					oldArr_TierRewards;
					int oldLen_TierRewards =
						oldArr_TierRewards == null ? 0 : oldArr_TierRewards.Length;
					// The old array's length becomes the offset at which the newly read rewards
					// are copied. An old array of length 0 or null puts them at index 0.
					fieldNumber = oldLen_TierRewards;
					newArr_TierRewards =
						new RewardModel[oldLen_TierRewards + list_TierRewards.Count];
					if (fieldNumber != 0) oldArr_TierRewards.CopyTo(newArr_TierRewards, 0);
					list_TierRewards.CopyTo(
						newArr_TierRewards, fieldNumber);
					if (newArr_TierRewards != null) @object.TierRewards = newArr_TierRewards;
					break;
				default:
					if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
					reader.SkipField();
					break;
			}
			// As in the other readers, an empty input still produces a default TierModel rather
			// than null.
			if(@object == null) { @object = new TierModel(); ProtoReader.NoteObject(@object, reader); }
			return @object;
		}
    }
}
