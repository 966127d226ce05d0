/*
 * Serializes and deserializes achievement data with protobuf-net, one static Read or Write
 * overload per type, chosen by the declared type of the first argument. Each Read loops over field
 * headers until `ReadFieldHeader` returns 0. It creates its target lazily and registers it with
 * `NoteObject`, dispatches on the field number, and skips unknown fields. Each Write first rejects
 * subclasses. It then emits its fields in ascending number order and wraps every nested message in
 * a `StartSubItem`/`EndSubItem` token pair. Outer overloads call inner ones: the response envelope
 * calls the get-response, which calls the dictionary-entry, list and DTO overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Passing an existing instance merges the incoming fields into it; passing null makes the
		/// method build a new one. A field number that appears more than once overwrites the
		/// earlier value, except field 14, which appends.
		/// </summary>
		private static AchievementDto Read(AchievementDto achievementDto, ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				// The instance is only created once a field header has actually been read, and
				// `NoteObject` registers it with the reader before any of its fields are assigned.
				if (achievementDto == null)
				{
					achievementDto = new AchievementDto();
					ProtoReader.NoteObject(achievementDto, reader);
				}
				switch (field)
				{
					case 1:
						achievementDto.Id = reader.ReadInt32();
						break;
					case 2:
					{
						// A null result from `ReadString` leaves the existing `Title` untouched
						// instead of clearing it; the same guard applies to `Description`,
						// `Metric` and `Metadata`.
						string text = reader.ReadString();
						if (text != null)
						{
							achievementDto.Title = text;
						}
						break;
					}
					case 3:
					{
						string text = reader.ReadString();
						if (text != null)
						{
							achievementDto.Description = text;
						}
						break;
					}
					case 4:
						// Any integer is cast directly, so a number with no declared
						// `AchievementType` member is kept as it is; fields 5 and 6 behave the
						// same way.
						achievementDto.Type = (AchievementType)reader.ReadInt32();
						break;
					case 5:
						achievementDto.Scope = (AchievementScope)reader.ReadInt32();
						break;
					case 6:
						achievementDto.TrackingMethod = (AchievementTrackingMethod)reader.ReadInt32();
						break;
					case 7:
					{
						// Unlike fields 4 to 6, only two wire values are accepted here: 0 becomes
						// `Increment` and 1 becomes `Set`. Any other value, for example 2, goes to
						// `ThrowEnumException` and aborts the read.
						int mode = reader.ReadInt32();
						AchievementIncrementMode incrementMode = default(AchievementIncrementMode);
						if (mode == 0)
						{
							incrementMode = AchievementIncrementMode.Increment;
						}
						else if (mode == 1)
						{
							incrementMode = AchievementIncrementMode.Set;
						}
						else
						{
							reader.ThrowEnumException(typeof(AchievementIncrementMode), mode);
						}
						achievementDto.IncrementMode = incrementMode;
						break;
					}
					case 8:
					{
						string text = reader.ReadString();
						if (text != null)
						{
							achievementDto.Metric = text;
						}
						break;
					}
					case 9:
						achievementDto.MetricQuantity = reader.ReadInt32();
						break;
					case 10:
						achievementDto.ShowProgress = reader.ReadBoolean();
						break;
					case 11:
						achievementDto.Order = reader.ReadInt32();
						break;
					case 12:
						// `BclHelpers.ReadDateTime` decodes protobuf-net's own DateTime encoding,
						// and `Write` must use the matching helper for fields 12, 16 and 17.
						achievementDto.DailyAchievementDate = BclHelpers.ReadDateTime(reader);
						break;
					case 13:
						// Whenever field 13 is present on the wire, the nullable gets a value,
						// even when that value is 0.
						achievementDto.DailyAchievementSequence = new int?(reader.ReadInt32());
						break;
					case 14:
					{
						// Elements are appended to any list already on the DTO, and a new list is
						// assigned only when none existed. `TryReadFieldHeader` consumes the next
						// header only if it repeats this field number, so a run of three
						// consecutive rewards is read in one pass. If the run is interrupted by
						// another field, this case is entered again and keeps appending to the
						// same list.
						List<AchievementReward> list = achievementDto.AchievementRewards;
						List<AchievementReward> original = list;
						if (list == null)
						{
							list = new List<AchievementReward>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							SubItemToken token = ProtoReader.StartSubItem(reader);
							// Each element is read into a fresh instance, because null is passed
							// instead of any existing reward.
							AchievementReward reward = Read((AchievementReward)null, reader);
							ProtoReader.EndSubItem(token, reader);
							list.Add(reward);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						if (original != list)
						{
							achievementDto.AchievementRewards = list;
						}
						break;
					}
					case 15:
					{
						string text = reader.ReadString();
						if (text != null)
						{
							achievementDto.Metadata = text;
						}
						break;
					}
					case 16:
						achievementDto.StartDate = BclHelpers.ReadDateTime(reader);
						break;
					case 17:
						achievementDto.EndDate = BclHelpers.ReadDateTime(reader);
						break;
					case 18:
						achievementDto.TimeStamp = reader.ReadInt32();
						break;
					case 19:
						achievementDto.IsShowable = reader.ReadBoolean();
						break;
					// Unrecognized field numbers are skipped, so extra fields on the wire do not
					// stop the rest of the message from being read.
					default:
						reader.SkipField();
						break;
				}
			}
			// A message with no fields at all still returns a non-null, default instance.
			if (achievementDto == null)
			{
				achievementDto = new AchievementDto();
				ProtoReader.NoteObject(achievementDto, reader);
			}
			return achievementDto;
		}

		/// <summary>
		/// Encodes the list as a wrapper message in which each element is its own length-prefixed
		/// field 1. The exact-type check throws for any subclass of `List&lt;AchievementDto&gt;`.
		/// </summary>
		private static void Write(List<AchievementDto> achievements, ProtoWriter writer)
		{
			if (achievements.GetType() != typeof(List<AchievementDto>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(List<AchievementDto>), achievements.GetType());
			}
			foreach (AchievementDto current in achievements)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(current, writer);
				Write(current, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}

		/// <summary>
		/// Mirrors the list writer. Field-1 elements are appended in wire order, any other field is
		/// skipped, and an empty message yields an empty list rather than null.
		/// </summary>
		private static List<AchievementDto> Read(List<AchievementDto> achievements, ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (achievements == null)
				{
					achievements = new List<AchievementDto>();
					ProtoReader.NoteObject(achievements, reader);
				}
				if (field == 1)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						AchievementDto item = Read((AchievementDto)null, reader);
						ProtoReader.EndSubItem(token, reader);
						achievements.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					reader.SkipField();
				}
			}
			if (achievements == null)
			{
				achievements = new List<AchievementDto>();
				ProtoReader.NoteObject(achievements, reader);
			}
			return achievements;
		}

		/// <summary>
		/// Null references and null collections are omitted from the output. The two booleans,
		/// fields 4 and 8, are always written, even when false, so a reader always sees them.
		/// </summary>
		private static void Write(AchievementGetResponse achievementGetResponse, ProtoWriter writer)
		{
			if (achievementGetResponse.GetType() != typeof(AchievementGetResponse))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(AchievementGetResponse), achievementGetResponse.GetType());
			}
			Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> achievements = achievementGetResponse.Achievements;
			if (achievements != null)
			{
				foreach (KeyValuePair<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> current in achievements)
				{
					// Each dictionary entry is written as a separate field-1 sub-message, so the
					// number of entries equals the number of field-1 occurrences.
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					// Null is passed instead of an object because the entry is a `KeyValuePair`
					// value, not a reference instance.
					SubItemToken token = ProtoWriter.StartSubItem(null, writer);
					Write(current, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			UserAchievementsV4Dto userAchievements = achievementGetResponse.UserAchievements;
			if (userAchievements != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(userAchievements, writer);
				Write(userAchievements, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			DailyAchievementReward dailyAchievementReward = achievementGetResponse.DailyAchievementReward;
			if (dailyAchievementReward != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(dailyAchievementReward, writer);
				Write(dailyAchievementReward, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			bool userReceivedDailyAchievementReward = achievementGetResponse.UserReceivedDailyAchievementReward;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(userReceivedDailyAchievementReward, writer);
			List<GrantedLineItemAdjustmentDto> rewardsReceived = achievementGetResponse.RewardsReceived;
			if (rewardsReceived != null)
			{
				foreach (GrantedLineItemAdjustmentDto current2 in rewardsReceived)
				{
					// Repeated fields 5, 6 and 7 each get one header per element, and an empty
					// list writes nothing, exactly like a null list.
					ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current2, writer);
					Write(current2, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			List<GrantedLineItemAdjustmentDto> dailyRewardsReceived = achievementGetResponse.DailyRewardsReceived;
			if (dailyRewardsReceived != null)
			{
				foreach (GrantedLineItemAdjustmentDto current3 in dailyRewardsReceived)
				{
					ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current3, writer);
					Write(current3, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			List<LineItemAdjustmentDto> dailyAchievementRewards = achievementGetResponse.DailyAchievementRewards;
			if (dailyAchievementRewards != null)
			{
				foreach (LineItemAdjustmentDto current4 in dailyAchievementRewards)
				{
					ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(current4, writer);
					Write(current4, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			bool completedAllDailyAchievements = achievementGetResponse.CompletedAllDailyAchievements;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(completedAllDailyAchievements, writer);
		}

		/// <summary>
		/// Reads the fields written by the matching `Write` overload, creating the instance on the
		/// first field and returning an empty instance when the message has no fields.
		/// </summary>
		private static AchievementGetResponse Read(AchievementGetResponse achievementGetResponse, ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (achievementGetResponse == null)
				{
					achievementGetResponse = new AchievementGetResponse();
					ProtoReader.NoteObject(achievementGetResponse, reader);
				}
				switch (field)
				{
					case 1:
					{
						Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> dictionary = achievementGetResponse.Achievements;
						Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> original = dictionary;
						if (dictionary == null)
						{
							dictionary = new Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							SubItemToken token = ProtoReader.StartSubItem(reader);
							// Each entry is decoded by the `KeyValuePair` overload into a default
							// pair. `Dictionary.Add` throws `ArgumentException` if two entries
							// carry the same scope, including a scope already present in an
							// existing dictionary.
							KeyValuePair<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> pair = Read(default(KeyValuePair<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>>), reader);
							ProtoReader.EndSubItem(token, reader);
							dictionary.Add(pair.Key, pair.Value);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						if (original != dictionary)
						{
							achievementGetResponse.Achievements = dictionary;
						}
						break;
					}
					case 2:
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// The current `UserAchievements` is passed in, so a repeated field 2
						// merges into the same object. A null result never replaces an existing
						// value.
						UserAchievementsV4Dto userAchievements = Read(achievementGetResponse.UserAchievements, reader);
						ProtoReader.EndSubItem(token, reader);
						if (userAchievements != null)
						{
							achievementGetResponse.UserAchievements = userAchievements;
						}
						break;
					}
					case 3:
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Same merge pattern as field 2, applied to the single
						// `DailyAchievementReward` sub-message.
						DailyAchievementReward dailyAchievementReward = Read(achievementGetResponse.DailyAchievementReward, reader);
						ProtoReader.EndSubItem(token, reader);
						if (dailyAchievementReward != null)
						{
							achievementGetResponse.DailyAchievementReward = dailyAchievementReward;
						}
						break;
					}
					case 4:
						achievementGetResponse.UserReceivedDailyAchievementReward = reader.ReadBoolean();
						break;
					case 5:
					{
						// Same append-or-create pattern as the reward list in the DTO reader;
						// fields 6 and 7 repeat it for their own lists.
						List<GrantedLineItemAdjustmentDto> list = achievementGetResponse.RewardsReceived;
						List<GrantedLineItemAdjustmentDto> original = list;
						if (list == null)
						{
							list = new List<GrantedLineItemAdjustmentDto>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							SubItemToken token = ProtoReader.StartSubItem(reader);
							GrantedLineItemAdjustmentDto item = Read((GrantedLineItemAdjustmentDto)null, reader);
							ProtoReader.EndSubItem(token, reader);
							list.Add(item);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						if (original != list)
						{
							achievementGetResponse.RewardsReceived = list;
						}
						break;
					}
					case 6:
					{
						List<GrantedLineItemAdjustmentDto> list = achievementGetResponse.DailyRewardsReceived;
						List<GrantedLineItemAdjustmentDto> original = list;
						if (list == null)
						{
							list = new List<GrantedLineItemAdjustmentDto>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							SubItemToken token = ProtoReader.StartSubItem(reader);
							GrantedLineItemAdjustmentDto item = Read((GrantedLineItemAdjustmentDto)null, reader);
							ProtoReader.EndSubItem(token, reader);
							list.Add(item);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						if (original != list)
						{
							achievementGetResponse.DailyRewardsReceived = list;
						}
						break;
					}
					case 7:
					{
						List<LineItemAdjustmentDto> list = achievementGetResponse.DailyAchievementRewards;
						List<LineItemAdjustmentDto> original = list;
						if (list == null)
						{
							list = new List<LineItemAdjustmentDto>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							SubItemToken token = ProtoReader.StartSubItem(reader);
							LineItemAdjustmentDto item = Read((LineItemAdjustmentDto)null, reader);
							ProtoReader.EndSubItem(token, reader);
							list.Add(item);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						if (original != list)
						{
							achievementGetResponse.DailyAchievementRewards = list;
						}
						break;
					}
					case 8:
						achievementGetResponse.CompletedAllDailyAchievements = reader.ReadBoolean();
						break;
					default:
						reader.SkipField();
						break;
				}
			}
			if (achievementGetResponse == null)
			{
				achievementGetResponse = new AchievementGetResponse();
				ProtoReader.NoteObject(achievementGetResponse, reader);
			}
			return achievementGetResponse;
		}

		/// <summary>
		/// Writes the generic envelope, with the error at field 1, the success flag at field 2, the
		/// trace at field 3 and the payload at field 101. The exact-type check rejects any type
		/// derived from `Response&lt;AchievementGetResponse&gt;`.
		/// </summary>
		private static void Write(Response<AchievementGetResponse> response, ProtoWriter writer)
		{
			if (response.GetType() != typeof(Response<AchievementGetResponse>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(Response<AchievementGetResponse>), response.GetType());
			}
			Error error = response.Error;
			if (error != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(error, writer);
				Write(error, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			bool isSuccess = response.IsSuccess;
			// `IsSuccess` is written unconditionally, while error, trace and data appear only when
			// non-null.
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isSuccess, writer);
			string trace = response.Trace;
			if (trace != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(trace, writer);
			}
			AchievementGetResponse data = response.Data;
			if (data != null)
			{
				// The payload sits at field 101, numbered apart from the envelope's own fields 1
				// to 3.
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(data, writer);
				Write(data, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
}
