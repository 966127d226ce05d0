/*
 * Converts statistic, score range, enum, user info, sign-in request and attachment objects to and
 * from the protobuf wire format through protobuf-net's ProtoWriter and ProtoReader. Each Write
 * overload emits fields in ascending field-number order, leaving out null strings and null
 * sub-objects but always writing integer and enum fields. Each object Read overload loops over
 * field headers, creates the target on the first field it sees if none was passed in, and skips
 * field numbers it does not know. Enums other than StartContext are mapped to fixed wire numbers
 * through explicit switches that must agree between the Write and Read sides. Nested objects are
 * framed with StartSubItem/EndSubItem pairs around a call to the matching overload in this partial
 * class.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using TorneVik.Common;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Writes Name as field 1, Value as field 2, AggregationMethod as field 3 and Condition as
		/// field 4. obj must be non-null, because GetType() is called on it first.
		/// ThrowUnexpectedSubtype is called when the runtime type is a class derived from
		/// CustomStatistic, since only the base type's fields are listed here.
		/// </summary>
		private static void Write(CustomStatistic obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(CustomStatistic))
			{
				ThrowUnexpectedSubtype(typeof(CustomStatistic), obj.GetType());
			}
			string name = obj.Name;
			// A null Name produces no field at all. Read then never assigns Name, so the property
			// keeps whatever value the new or passed-in object already had.
			if (name != null)
			{
				const int fieldNumber = 1;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(name, writer);
			}
			// Value is written even when it is zero, so a reader always receives field 2 for every
			// statistic.
			int actualValue = obj.Value;
			const int __fieldNumber = 2;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(actualValue, writer);
			AggregationMethod aggregationMethod = obj.AggregationMethod;
			const int __fieldNumber3 = 3;
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber3, ProtoBuf.WireType.Variant, writer);
			// The wire numbers are Add=0, Min=1, Max=2 and Set=3, so Max is written as 2. They
			// must stay identical to the table in Read and in Write(AggregationMethod), because
			// the wire carries only the number. Any other enum value reaches ThrowEnumException
			// after the field header has already been written.
			switch (aggregationMethod)
			{
			case TorneVik.Common.AggregationMethod.Add:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case TorneVik.Common.AggregationMethod.Min:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case TorneVik.Common.AggregationMethod.Max:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case TorneVik.Common.AggregationMethod.Set:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, aggregationMethod);
				break;
			}
			Condition condition = obj.Condition;
			const int __fieldNumber4 = 4;
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber4, ProtoBuf.WireType.Variant, writer);
			// The wire numbers are GameOver=0, GameComplete=1, Win=2 and TurnOver=3. The same
			// table appears in Read and in the standalone Condition overloads.
			switch (condition)
			{
			case TorneVik.Common.Condition.GameOver:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case TorneVik.Common.Condition.GameComplete:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case TorneVik.Common.Condition.Win:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case TorneVik.Common.Condition.TurnOver:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, condition);
				break;
			}
		}

		/// <summary>
		/// obj may be null, in which case an instance is created on the first field and passed to
		/// NoteObject so the reader can track it. The loop ends when ReadFieldHeader returns 0 at
		/// the end of the message or sub-item. Fields may arrive in any order, and a repeated field
		/// number overwrites the earlier value.
		/// </summary>
		private static CustomStatistic Read(CustomStatistic obj, ProtoBuf.ProtoReader reader)
		{
			int __fieldNumber;
			AggregationMethod aggregationMethod = default(AggregationMethod);
			Condition condition = default(Condition);
			while ((__fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (__fieldNumber)
				{
				case 1:
					// Each case repeats the lazy creation because any field may be the first one
					// in the stream.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new CustomStatistic(), reader);
					{
						string __typed_value = reader.ReadString();
						// A null string leaves any existing Name on a passed-in object untouched
						// instead of clearing it.
						if (__typed_value != null)
						{
							obj.Name = __typed_value;
						}
					}
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new CustomStatistic(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.Value = __typed_value;
					}
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new CustomStatistic(), reader);
					{
						int rawValue = reader.ReadInt32();
						// For example, a raw 2 becomes AggregationMethod.Max. A number outside 0–3
						// goes to ThrowEnumException rather than being cast to the enum.
						switch (rawValue)
						{
						case 0:
							aggregationMethod = AggregationMethod.Add;
							break;
						case 1:
							aggregationMethod = AggregationMethod.Min;
							break;
						case 2:
							aggregationMethod = AggregationMethod.Max;
							break;
						case 3:
							aggregationMethod = AggregationMethod.Set;
							break;
						default:
							reader.ThrowEnumException(typeof(AggregationMethod), rawValue);
							break;
						}
						obj.AggregationMethod = aggregationMethod;
					}
					break;
				case 4:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new CustomStatistic(), reader);
					{
						int rawValue = reader.ReadInt32();
						// A raw 3 becomes Condition.TurnOver, which mirrors the Write side's
						// table.
						switch (rawValue)
						{
						case 0:
							condition = Condition.GameOver;
							break;
						case 1:
							condition = Condition.GameComplete;
							break;
						case 2:
							condition = Condition.Win;
							break;
						case 3:
							condition = Condition.TurnOver;
							break;
						default:
							reader.ThrowEnumException(typeof(Condition), rawValue);
							break;
						}
						obj.Condition = condition;
					}
					break;
				default:
					// Unknown field numbers still cause the object to be created, and SkipField
					// then consumes their payload so that reading can continue with the next
					// header.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new CustomStatistic(), reader);
					reader.SkipField();
					break;
				}
			}
			// A message with no fields at all still returns a new, noted instance rather than
			// null.
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new CustomStatistic(), reader);
			return obj;
		}

		/// <summary>
		/// Writes the enum on its own as field 1, using the same 0–3 table as the Condition field
		/// of CustomStatistic.
		/// </summary>
		private static void Write(Condition obj, ProtoBuf.ProtoWriter writer)
		{
			const int fieldNumber = 1;
			ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.Variant, writer);
			switch (obj)
			{
			case TorneVik.Common.Condition.GameOver:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case TorneVik.Common.Condition.GameComplete:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case TorneVik.Common.Condition.Win:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case TorneVik.Common.Condition.TurnOver:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
				break;
			}
		}

		/// <summary>
		/// Reads a single Int32 without consuming a field header, so the reader must already be
		/// positioned at the value. The obj argument is ignored, and the result is built only from
		/// the wire number, with 2 giving Win.
		/// </summary>
		private static Condition Read(Condition obj, ProtoBuf.ProtoReader reader)
		{
			Condition x = default(Condition);
			int rawValue = reader.ReadInt32();
			switch (rawValue)
			{
			case 0:
				x = Condition.GameOver;
				break;
			case 1:
				x = Condition.GameComplete;
				break;
			case 2:
				x = Condition.Win;
				break;
			case 3:
				x = Condition.TurnOver;
				break;
			default:
				reader.ThrowEnumException(typeof(Condition), rawValue);
				break;
			}
			return x;
		}

		/// <summary>
		/// Writes the enum on its own as field 1, using the same Add=0 through Set=3 table as
		/// CustomStatistic's field 3.
		/// </summary>
		private static void Write(AggregationMethod obj, ProtoBuf.ProtoWriter writer)
		{
			const int fieldNumber = 1;
			ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.Variant, writer);
			switch (obj)
			{
			case TorneVik.Common.AggregationMethod.Add:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case TorneVik.Common.AggregationMethod.Min:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case TorneVik.Common.AggregationMethod.Max:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case TorneVik.Common.AggregationMethod.Set:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
				break;
			}
		}

		/// <summary>
		/// Like the Condition reader, this reads only the value and ignores obj. A raw 1 gives Min,
		/// and any number outside 0–3 goes to ThrowEnumException.
		/// </summary>
		private static AggregationMethod Read(AggregationMethod obj, ProtoBuf.ProtoReader reader)
		{
			AggregationMethod x = default(AggregationMethod);
			int rawValue = reader.ReadInt32();
			switch (rawValue)
			{
			case 0:
				x = AggregationMethod.Add;
				break;
			case 1:
				x = AggregationMethod.Min;
				break;
			case 2:
				x = AggregationMethod.Max;
				break;
			case 3:
				x = AggregationMethod.Set;
				break;
			default:
				reader.ThrowEnumException(typeof(AggregationMethod), rawValue);
				break;
			}
			return x;
		}

		/// <summary>
		/// Writes Min as field 1 and Max as field 2, both always present. No ordering between Min
		/// and Max is checked, so a range such as Min=10, Max=5 is written as given.
		/// </summary>
		private static void Write(ScoreRange obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(ScoreRange))
			{
				ThrowUnexpectedSubtype(typeof(ScoreRange), obj.GetType());
			}
			int actualValue = obj.Min;
			const int __fieldNumber = 1;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(actualValue, writer);
			int maxValue = obj.Max;
			const int __fieldNumber2 = 2;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(maxValue, writer);
		}

		/// <summary>
		/// A field that is missing from the stream leaves the corresponding property at the value
		/// the constructor or the passed-in object gave it.
		/// </summary>
		private static ScoreRange Read(ScoreRange obj, ProtoBuf.ProtoReader reader)
		{
			int __fieldNumber;
			while ((__fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (__fieldNumber)
				{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new ScoreRange(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.Min = __typed_value;
					}
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new ScoreRange(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.Max = __typed_value;
					}
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new ScoreRange(), reader);
					reader.SkipField();
					break;
				}
			}
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new ScoreRange(), reader);
			return obj;
		}

		/// <summary>
		/// Unlike the other enums, StartContext is written as its underlying integer with no
		/// switch. Any value, including one that is not a declared member, passes through
		/// unchanged.
		/// </summary>
		private static void Write(StartContext value, ProtoBuf.ProtoWriter writer)
		{
			// write the head and value
			const int __fieldNumber = 1;
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32((int)value, writer);
		}

		/// <summary>
		/// The raw integer is cast straight back to the enum without validation, so an unknown
		/// number yields an undeclared StartContext value instead of an exception.
		/// </summary>
		private static StartContext Read(StartContext value, ProtoBuf.ProtoReader reader)
		{
			return (StartContext)reader.ReadInt32();
		}

		/// <summary>
		/// The wire numbers are None=0 and Type1 through Type4 as 1–4. Any other value reaches
		/// ThrowEnumException.
		/// </summary>
		private static void Write(TutorialType obj, ProtoBuf.ProtoWriter writer)
		{
			const int fieldNumber = 1;
			ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.Variant, writer);
			switch (obj)
			{
			case TorneVik.Common.TutorialType.None:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case TorneVik.Common.TutorialType.Type1:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case TorneVik.Common.TutorialType.Type2:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			case TorneVik.Common.TutorialType.Type3:
				ProtoBuf.ProtoWriter.WriteInt32(3, writer);
				break;
			case TorneVik.Common.TutorialType.Type4:
				ProtoBuf.ProtoWriter.WriteInt32(4, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
				break;
			}
		}

		/// <summary>
		/// Reads only the value and ignores obj. For example, a raw 4 gives Type4, and 5 or a
		/// negative number goes to ThrowEnumException.
		/// </summary>
		private static TutorialType Read(TutorialType obj, ProtoBuf.ProtoReader reader)
		{
			TutorialType x = default(TutorialType);
			int rawValue = reader.ReadInt32();
			switch (rawValue)
			{
			case 0:
				x = TutorialType.None;
				break;
			case 1:
				x = TutorialType.Type1;
				break;
			case 2:
				x = TutorialType.Type2;
				break;
			case 3:
				x = TutorialType.Type3;
				break;
			case 4:
				x = TutorialType.Type4;
				break;
			default:
				reader.ThrowEnumException(typeof(TutorialType), rawValue);
				break;
			}
			return x;
		}

		/// <summary>
		/// Fields 1–11 are written in order: the integers and PlayerType always, the strings only
		/// when non-null, and the sub-objects (4, 9, 11) plus each behavior (10) as
		/// length-delimited items. obj must be non-null, and it must be exactly UserInfo or
		/// ThrowUnexpectedSubtype is called.
		/// </summary>
		private static void Write(UserInfo obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(UserInfo))
			{
				ThrowUnexpectedSubtype(typeof(UserInfo), obj.GetType());
			}
			int actualValue = obj.UserId;
			const int __fieldNumber = 1;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(actualValue, writer);
			string name = obj.Name;
			if (name != null)
			{
				const int fieldNumber2 = 2;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(name, writer);
			}
			string displayName;
			if ((displayName = obj.DisplayName) != null)
			{
				const int fieldNumber = 3;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(displayName, writer);
			}
			if (obj.UserPicture != null)
			{
				const int fieldNumber2 = 4;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber2, ProtoBuf.WireType.String, writer);
				// The token from StartSubItem has to be handed to EndSubItem after the nested
				// Write, so that the writer can close that length-delimited block; nested items
				// close in reverse order of opening.
				ProtoBuf.SubItemToken __token_UserPicture = ProtoBuf.ProtoWriter.StartSubItem(obj.UserPicture, writer);
				Write(obj.UserPicture, writer);
				ProtoBuf.ProtoWriter.EndSubItem(__token_UserPicture, writer);
			}
			int totalStarsEarned = obj.TotalStarsEarned;
			const int __fieldNumber3 = 5;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(totalStarsEarned, writer);
			int level = obj.Level;
			const int __fieldNumber4 = 6;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(level, writer);
			PlayerType playerType = obj.PlayerType;
			const int __fieldNumber5 = 7;
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber5, ProtoBuf.WireType.Variant, writer);
			// The wire numbers are Human=0, Bot=1 and Supernatural=2, and they must match the
			// switch in Read.
			switch (playerType)
			{
			case TorneVik.Common.PlayerType.Human:
				ProtoBuf.ProtoWriter.WriteInt32(0, writer);
				break;
			case TorneVik.Common.PlayerType.Bot:
				ProtoBuf.ProtoWriter.WriteInt32(1, writer);
				break;
			case TorneVik.Common.PlayerType.Supernatural:
				ProtoBuf.ProtoWriter.WriteInt32(2, writer);
				break;
			default:
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, playerType);
				break;
			}
			int starLevel = obj.StarLevel;
			const int __fieldNumber6 = 8;
			// write the head and value
			ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(starLevel, writer);
			if (obj.EquippedVanityItems != null)
			{
				const int __fieldNumber7 = 9;
				ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber7, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken __token_EquippedVanityItems = ProtoBuf.ProtoWriter.StartSubItem(obj.EquippedVanityItems, writer);
				Write(obj.EquippedVanityItems, writer);
				ProtoBuf.ProtoWriter.EndSubItem(__token_EquippedVanityItems, writer);
			}
			// Each behavior is written as its own field-10 entry rather than as one packed block.
			// An empty list writes nothing, so Read cannot tell an empty list apart from a null
			// one.
			if (obj.Behaviors != null)
			{
				var behaviors = obj.Behaviors;
				foreach (var behavior in behaviors)
				{
					const int __fieldNumber8 = 10;
					ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber8, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken __token_Behaviors = ProtoBuf.ProtoWriter.StartSubItem(behavior, writer);
					Write(behavior, writer);
					ProtoBuf.ProtoWriter.EndSubItem(__token_Behaviors, writer);
				}
			}
			if (obj.Presence != null)
			{
				const int __fieldNumber9 = 11;
				ProtoBuf.ProtoWriter.WriteFieldHeader(__fieldNumber9, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken __token_Presence = ProtoBuf.ProtoWriter.StartSubItem(obj.Presence, writer);
				Write(obj.Presence, writer);
				ProtoBuf.ProtoWriter.EndSubItem(__token_Presence, writer);
			}
		}

		/// <summary>
		/// Follows the same lazy-create and skip-unknown loop as the other readers. Sub-object
		/// fields pass the existing property value into the nested Read, so that data read from the
		/// wire is merged into an object that is already present.
		/// </summary>
		private static UserInfo Read(UserInfo obj, ProtoBuf.ProtoReader reader)
		{
			int __fieldNumber;
			PlayerType playerType = default(PlayerType);
			while ((__fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (__fieldNumber)
				{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.UserId = __typed_value;
					}
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						string __typed_value = reader.ReadString();
						if (__typed_value != null)
						{
							obj.Name = __typed_value;
						}
					}
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						string __typed_value = reader.ReadString();
						if (__typed_value != null)
						{
							obj.DisplayName = __typed_value;
						}
					}
					break;
				case 4:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						// When UserPicture is already set, that instance is handed to Read to be
						// filled in. A null result leaves the property unchanged.
						var picture = obj.UserPicture;
						ProtoBuf.SubItemToken __token_UserPicture = ProtoBuf.ProtoReader.StartSubItem(reader);
						var value = Read(picture, reader);
						ProtoBuf.ProtoReader.EndSubItem(__token_UserPicture, reader);
						var actualValue = value;
						if (actualValue != null)
						{
							obj.UserPicture = actualValue;
						}
					}
					break;
				case 5:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.TotalStarsEarned = __typed_value;
					}
					break;
				case 6:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.Level = __typed_value;
					}
					break;
				case 7:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						// A raw 1 becomes PlayerType.Bot, and numbers outside 0–2 go to
						// ThrowEnumException.
						int rawValue = reader.ReadInt32();
						switch (rawValue)
						{
						case 0:
							playerType = PlayerType.Human;
							break;
						case 1:
							playerType = PlayerType.Bot;
							break;
						case 2:
							playerType = PlayerType.Supernatural;
							break;
						default:
							reader.ThrowEnumException(typeof(PlayerType), rawValue);
							break;
						}
						obj.PlayerType = playerType;
					}
					break;
				case 8:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						int __typed_value = reader.ReadInt32();
						obj.StarLevel = __typed_value;
					}
					break;
				case 9:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						// As with field 4, an existing EquippedVanityItems instance is read into
						// rather than replaced.
						var vanityItems = obj.EquippedVanityItems;
						ProtoBuf.SubItemToken __token_EquippedVanityItems = ProtoBuf.ProtoReader.StartSubItem(reader);
						var value = Read(vanityItems, reader);
						ProtoBuf.ProtoReader.EndSubItem(__token_EquippedVanityItems, reader);
						var actualValue = value;
						if (actualValue != null)
						{
							obj.EquippedVanityItems = actualValue;
						}
					}
					break;
				case 10:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						// An existing Behaviors list is appended to, not cleared, so data read
						// into a passed-in UserInfo adds to the behaviors it already holds. A new
						// list is created only when the property is null.
						var behaviors = obj.Behaviors;
						var originalBehaviors = behaviors;
						if (behaviors == null)
						{
							behaviors = new List<UserBehaviorDto>();
						}
						int number = reader.FieldNumber;
						// The do/while keeps reading while the next header is again field 10, so
						// consecutive entries are gathered in one pass. Entries that are not
						// adjacent re-enter case 10 and append to the same list, because it has
						// been assigned by then.
						do
						{
							var target = behaviors;
							ProtoBuf.SubItemToken __token_Behaviors = ProtoBuf.ProtoReader.StartSubItem(reader);
							// Each element is read from null, so a fresh UserBehaviorDto is built
							// for every entry.
							UserBehaviorDto behavior = Read((UserBehaviorDto)null, reader);
							ProtoBuf.ProtoReader.EndSubItem(__token_Behaviors, reader);
							target.Add(behavior);
						} while (reader.TryReadFieldHeader(number));

						// Assignment is needed only when a new list was created. For example, with
						// Behaviors null and two entries on the wire, a new two-item list is
						// assigned; with an existing one-item list, that list is grown in place to
						// three items and no assignment happens.
						var actualValue = originalBehaviors == behaviors ? null : behaviors;
						if (actualValue != null)
						{
							obj.Behaviors = actualValue;
						}
					}
					break;
				case 11:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					{
						// The existing Presence instance is passed to Read so it is updated in
						// place; a null result keeps the old property value.
						var presence = obj.Presence;
						ProtoBuf.SubItemToken __token_Presence = ProtoBuf.ProtoReader.StartSubItem(reader);
						var value = Read(presence, reader);
						ProtoBuf.ProtoReader.EndSubItem(__token_Presence, reader);
						var actualValue = value;
						if (actualValue != null)
						{
							obj.Presence = actualValue;
						}
					}
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
					reader.SkipField();
					break;
				}
			}
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new UserInfo(), reader);
			return obj;
		}

		/// <summary>
		/// Writes only AuthCode, as field 1, and omits it when null, so a request with a null
		/// AuthCode serializes to an empty message.
		/// </summary>
		private static void Write(GooglePlayGamesRequest obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(GooglePlayGamesRequest))
			{
				ThrowUnexpectedSubtype(typeof(GooglePlayGamesRequest), obj.GetType());
			}
			string actualValue = obj.AuthCode;
			if (actualValue != null)
			{
				const int fieldNumber = 1;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(actualValue, writer);
			}
		}

		/// <summary>
		/// An empty message returns a new request whose AuthCode is left at its constructor value.
		/// </summary>
		private static GooglePlayGamesRequest Read(GooglePlayGamesRequest obj, ProtoBuf.ProtoReader reader)
		{
			int __fieldNumber;
			while ((__fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (__fieldNumber)
				{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new GooglePlayGamesRequest(), reader);
					{
						string __typed_value = reader.ReadString();
						if (__typed_value != null)
						{
							obj.AuthCode = __typed_value;
						}
					}
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new GooglePlayGamesRequest(), reader);
					reader.SkipField();
					break;
				}
			}
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new GooglePlayGamesRequest(), reader);
			return obj;
		}

		/// <summary>
		/// Writes Url as field 1 and MimeType as field 2, each only when non-null. obj must be
		/// non-null and exactly of the Attachment type.
		/// </summary>
		private static void Write(TorneVik.Common.Attachment obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(TorneVik.Common.Attachment))
			{
				ThrowUnexpectedSubtype(typeof(TorneVik.Common.Attachment), obj.GetType());
			}
			string actualValue = obj.Url;
			if (actualValue != null)
			{
				const int fieldNumber = 1;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(actualValue, writer);
			}
			string mimeType;
			if ((mimeType = obj.MimeType) != null)
			{
				const int fieldNumber2 = 2;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(mimeType, writer);
			}
		}

		/// <summary>
		/// Either field may be missing or arrive first. Null strings never overwrite values already
		/// on a passed-in Attachment.
		/// </summary>
		private static TorneVik.Common.Attachment Read(TorneVik.Common.Attachment obj, ProtoBuf.ProtoReader reader)
		{
			int __fieldNumber;
			while ((__fieldNumber = reader.ReadFieldHeader()) > 0)
			{
				switch (__fieldNumber)
				{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Attachment(), reader);
					{
						string __typed_value = reader.ReadString();
						if (__typed_value != null)
						{
							obj.Url = __typed_value;
						}
					}
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Attachment(), reader);
					{
						string __typed_value = reader.ReadString();
						if (__typed_value != null)
						{
							obj.MimeType = __typed_value;
						}
					}
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Attachment(), reader);
					reader.SkipField();
					break;
				}
			}
			if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Attachment(), reader);
			return obj;
		}

		/// <summary>
		/// Writes Base64Payload as field 1 and MimeType as field 2, each only when non-null. The
		/// payload is written as an ordinary string, and no Base64 decoding or length check happens
		/// here.
		/// </summary>
		private static void Write(TorneVik.Common.AttachmentCreateRequest obj, ProtoBuf.ProtoWriter writer)
		{
			if (obj.GetType() != typeof(TorneVik.Common.AttachmentCreateRequest))
			{
				ThrowUnexpectedSubtype(typeof(TorneVik.Common.AttachmentCreateRequest), obj.GetType());
			}
			string actualValue = obj.Base64Payload;
			if (actualValue != null)
			{
				const int fieldNumber = 1;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(actualValue, writer);
			}
			string mimeType;
			if ((mimeType = obj.MimeType) != null)
			{
				const int fieldNumber2 = 2;
				ProtoBuf.ProtoWriter.WriteFieldHeader(fieldNumber2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(mimeType, writer);
			}
		}
	}
}
