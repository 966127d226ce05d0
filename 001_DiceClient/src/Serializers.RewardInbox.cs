/*
 * Converts reward inbox data to and from protocol buffer bytes with protobuf-net: property groups,
 * inbox entries with their item kind, the success-or-error envelope around an entry, the item kind
 * on its own, and section content lists. The envelope writer nests the entry writer under field
 * 101. The entry writer nests one Reward writer call per reward and a BclHelpers timestamp. The
 * readers mirror that chain, creating each object on its first field and skipping unknown numbers.
 * Item kinds are sent as fixed integer codes listed in two writers and turned back by casting in
 * two readers, so those four switches must stay in step.
 */
namespace Dice.Client
{
	public sealed partial class Serializers:ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Reads fields until the end of the current message or sub-message. The value passed in
		/// may be null or an existing instance to merge into.
		/// </summary>
		private static global::TorneVik.Common.PropertyGroupApiModel Read
		(global::TorneVik.Common.PropertyGroupApiModel value, global::ProtoBuf.ProtoReader source)
		{
			// num holds the field number of each header. ReadFieldHeader returns 0 when the
			// enclosing sub-message or stream ends, and that stops the loop.
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				global::System.String s1;
				switch (num)
				{
					case 1:
						if (value == null)
						{
							// The instance is created on the first field seen and registered with
							// NoteObject at once, so reference tracking knows it before any nested
							// read.
							value = new global::TorneVik.Common.PropertyGroupApiModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// A later field 1 overwrites an earlier one. If field 1 never arrives,
						// GroupId keeps its constructor value, even though the writer below always
						// sends it.
						value.GroupId = source.ReadInt32();
						continue;
					case 2:
						if (value == null)
						{
							value = new global::TorneVik.Common.PropertyGroupApiModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// The JSON text is stored exactly as it arrives; nothing here parses or
						// checks it.
						s1 = source.ReadString();
						// A null string leaves the property as it was instead of overwriting it.
						if (s1 != null) value.PropertiesJson = s1;
						continue;
					default:
						if (value == null)
						{
							value = new global::TorneVik.Common.PropertyGroupApiModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// Unknown field numbers are skipped, so a message carrying extra fields
						// can still be read.
						source.SkipField();
						continue;
				}
			}
			// A message with no fields at all still yields a new default instance, so this method
			// never returns null.
			if (value == null)
			{
				value = new global::TorneVik.Common.PropertyGroupApiModel();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes GroupId as field 1 and PropertiesJson as field 2, the numbers the reader above
		/// switches on. Example: GroupId 5 with a null PropertiesJson produces just the two bytes
		/// 0x08 0x05, a field 1 varint header followed by the value.
		/// </summary>
		private static void Write
		(global::TorneVik.Common.PropertyGroupApiModel value, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is accepted. A subclass throws rather than losing its extra
			// members without notice.
			if (value.GetType() != typeof(global::TorneVik.Common.PropertyGroupApiModel))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PropertyGroupApiModel), value.GetType());
			// GroupId is written even when it is zero, so field 1 is always present.
			// PropertiesJson is left out when null, and the reader then keeps its default.
			global::System.Int32 s1 = value.GroupId;
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(s1, dest);
			// An empty string is not null, so it is written as a zero-length field 2 and reads
			// back as an empty string.
			if (value.PropertiesJson != null)
			{
				global::System.String s2 = value.PropertiesJson;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(s2, dest);
			}
		}

		/// <summary>
		/// Entry layout: fields 1 to 3 are strings, 4 is the item kind, 5 holds the rewards and 6
		/// the creation time.
		/// </summary>
		private static global::TorneVik.Common.RewardInboxEntryModel Read
		(global::TorneVik.Common.RewardInboxEntryModel value, global::ProtoBuf.ProtoReader source)
		{
			// num also serves the field 5 case below, which uses it to hold the current field
			// number while collecting rewards.
			int num;
			// Declared outside the loop, so if field 4 appears more than once the last value wins.
			// If field 4 is absent, ItemType keeps whatever the constructor set.
			global::TorneVik.Common.RewardInboxItemType s1 = default(global::TorneVik.Common.RewardInboxItemType);
			while ((num = source.ReadFieldHeader()) > 0)
			{
				global::System.String s3;
				switch (num)
				{
					case 1:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// Fields 1 to 3 share s3 and follow the same rule: a null read keeps the
						// old value, and a repeated field overwrites the earlier one.
						s3 = source.ReadString();
						if (s3 != null) value.RewardId = s3;
						continue;
					case 2:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						s3 = source.ReadString();
						if (s3 != null) value.Title = s3;
						continue;
					case 3:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						s3 = source.ReadString();
						if (s3 != null) value.Metadata = s3;
						continue;
					case 4:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// Example: code 18 is cast to the member whose value is 18, which the
						// writer tables pair with PvPWageringGameEndPayout. Code 9 gives DoOver.
						// Neither writer table ever produces codes 15 to 17.
						global::System.Int32 s4 = source.ReadInt32();
						// The cast only works because the enum's numeric values match the literal
						// codes used by Write. Any integer that matches no listed member throws
						// here rather than being stored as an undefined enum value.
						switch ((global::TorneVik.Common.RewardInboxItemType)s4)
						{
							case global::TorneVik.Common.RewardInboxItemType.Unknown: s1 = global::TorneVik.Common.RewardInboxItemType.Unknown; break;
							case global::TorneVik.Common.RewardInboxItemType.RegularTournament: s1 = global::TorneVik.Common.RewardInboxItemType.RegularTournament; break;
							case global::TorneVik.Common.RewardInboxItemType.PremiumTournament: s1 = global::TorneVik.Common.RewardInboxItemType.PremiumTournament; break;
							case global::TorneVik.Common.RewardInboxItemType.StatCompetition: s1 = global::TorneVik.Common.RewardInboxItemType.StatCompetition; break;
							case global::TorneVik.Common.RewardInboxItemType.CustomerService: s1 = global::TorneVik.Common.RewardInboxItemType.CustomerService; break;
							case global::TorneVik.Common.RewardInboxItemType.SpecialEvent: s1 = global::TorneVik.Common.RewardInboxItemType.SpecialEvent; break;
							case global::TorneVik.Common.RewardInboxItemType.SitAndGo: s1 = global::TorneVik.Common.RewardInboxItemType.SitAndGo; break;
							case global::TorneVik.Common.RewardInboxItemType.CommunityEvent: s1 = global::TorneVik.Common.RewardInboxItemType.CommunityEvent; break;
							case global::TorneVik.Common.RewardInboxItemType.RankedPlay: s1 = global::TorneVik.Common.RewardInboxItemType.RankedPlay; break;
							case global::TorneVik.Common.RewardInboxItemType.DoOver: s1 = global::TorneVik.Common.RewardInboxItemType.DoOver; break;
							case global::TorneVik.Common.RewardInboxItemType.TeamPrizeLeaderboard: s1 = global::TorneVik.Common.RewardInboxItemType.TeamPrizeLeaderboard; break;
							case global::TorneVik.Common.RewardInboxItemType.TournamentSeason: s1 = global::TorneVik.Common.RewardInboxItemType.TournamentSeason; break;
							case global::TorneVik.Common.RewardInboxItemType.EndGameReward: s1 = global::TorneVik.Common.RewardInboxItemType.EndGameReward; break;
							case global::TorneVik.Common.RewardInboxItemType.Offerwall: s1 = global::TorneVik.Common.RewardInboxItemType.Offerwall; break;
							case global::TorneVik.Common.RewardInboxItemType.DmsSeason: s1 = global::TorneVik.Common.RewardInboxItemType.DmsSeason; break;
							case global::TorneVik.Common.RewardInboxItemType.PvPWageringGameEndPayout: s1 = global::TorneVik.Common.RewardInboxItemType.PvPWageringGameEndPayout; break;
							case global::TorneVik.Common.RewardInboxItemType.PvPWageringRefund: s1 = global::TorneVik.Common.RewardInboxItemType.PvPWageringRefund; break;
							case global::TorneVik.Common.RewardInboxItemType.ClubLeveledUp: s1 = global::TorneVik.Common.RewardInboxItemType.ClubLeveledUp; break;
							case global::TorneVik.Common.RewardInboxItemType.StorePurchaseTeamBonus: s1 = global::TorneVik.Common.RewardInboxItemType.StorePurchaseTeamBonus; break;
							case global::TorneVik.Common.RewardInboxItemType.ClubTierCompleted: s1 = global::TorneVik.Common.RewardInboxItemType.ClubTierCompleted; break;
							case global::TorneVik.Common.RewardInboxItemType.ClubPointsRewardedToUser: s1 = global::TorneVik.Common.RewardInboxItemType.ClubPointsRewardedToUser; break;
							case global::TorneVik.Common.RewardInboxItemType.Arena: s1 = global::TorneVik.Common.RewardInboxItemType.Arena; break;
							case global::TorneVik.Common.RewardInboxItemType.AvatarFrame: s1 = global::TorneVik.Common.RewardInboxItemType.AvatarFrame; break;
							case global::TorneVik.Common.RewardInboxItemType.Commodity: s1 = global::TorneVik.Common.RewardInboxItemType.Commodity; break;
							case global::TorneVik.Common.RewardInboxItemType.Currency: s1 = global::TorneVik.Common.RewardInboxItemType.Currency; break;
							case global::TorneVik.Common.RewardInboxItemType.Dice: s1 = global::TorneVik.Common.RewardInboxItemType.Dice; break;
							case global::TorneVik.Common.RewardInboxItemType.FastPlay: s1 = global::TorneVik.Common.RewardInboxItemType.FastPlay; break;
							case global::TorneVik.Common.RewardInboxItemType.FtueDice: s1 = global::TorneVik.Common.RewardInboxItemType.FtueDice; break;
							case global::TorneVik.Common.RewardInboxItemType.GivenCommodity: s1 = global::TorneVik.Common.RewardInboxItemType.GivenCommodity; break;
							case global::TorneVik.Common.RewardInboxItemType.SNGTierDemotion: s1 = global::TorneVik.Common.RewardInboxItemType.SNGTierDemotion; break;
							case global::TorneVik.Common.RewardInboxItemType.SNGTierPromotion: s1 = global::TorneVik.Common.RewardInboxItemType.SNGTierPromotion; break;
							case global::TorneVik.Common.RewardInboxItemType.Tournament: s1 = global::TorneVik.Common.RewardInboxItemType.Tournament; break;
							case global::TorneVik.Common.RewardInboxItemType.TournamentReward: s1 = global::TorneVik.Common.RewardInboxItemType.TournamentReward; break;
							case global::TorneVik.Common.RewardInboxItemType.TripleReplay: s1 = global::TorneVik.Common.RewardInboxItemType.TripleReplay; break;
							case global::TorneVik.Common.RewardInboxItemType.VictoryLap: s1 = global::TorneVik.Common.RewardInboxItemType.VictoryLap; break;
							default: source.ThrowEnumException(typeof(global::TorneVik.Common.RewardInboxItemType), s4); break;
						}
						// ItemType is assigned after every field 4, so it always matches the last
						// code read.
						value.ItemType = s1;
						continue;
					case 5:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// Field 5 is repeated and unpacked: each reward is its own length-prefixed
						// sub-message under the same field number. Rewards are appended to an
						// existing list in place; a new list is created only when Rewards is null.
						global::System.Collections.Generic.List<global::TorneVik.Common.RewardModel> s2 = value.Rewards;
						// s5 keeps the original reference so the code can later tell whether a new
						// list had to be created.
						global::System.Collections.Generic.List<global::TorneVik.Common.RewardModel> s5 = s2;
						if (s2 == null)
							s2 = new global::System.Collections.Generic.List<global::TorneVik.Common.RewardModel>();
						// num now holds 5, so TryReadFieldHeader consumes only further field 5
						// headers. Any other header ends the run and goes back to the outer
						// switch. A field 5 arriving after some other field starts a new run that
						// appends to the same list.
						num = source.FieldNumber;
						do
						{
							// Each reward gets its own StartSubItem and EndSubItem pair, which
							// limits the Reward reader to that reward's bytes.
							global::ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
							// Passing null makes each reward a new instance instead of merging it
							// into an earlier element.
							global::TorneVik.Common.RewardModel item = Read((global::TorneVik.Common.RewardModel)null, source);
							ProtoBuf.ProtoReader.EndSubItem(token, source);
							// Rewards are added in wire order, which is the order in which the
							// writer walked the list.
							s2.Add(item);
						} while (source.TryReadFieldHeader(num));
						// Only a freshly created list is assigned back. A list that already
						// existed was filled in place, so no assignment is needed.
						s5 = ((object) s5 == (object) s2) ? null : s2;
						if (s5 != null) value.Rewards = s5;
						continue;
					case 6:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// The DateTime is read as a nested message in protobuf-net's BCL format,
						// which matches the String wire type Write uses for field 6.
						global::System.DateTime s6 = ProtoBuf.BclHelpers.ReadDateTime(source);
						// If field 6 repeats, the last timestamp wins. If it is absent, Created
						// keeps its constructor value.
						value.Created = s6;
						continue;
					default:
						if (value == null)
						{
							value = new global::TorneVik.Common.RewardInboxEntryModel();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						source.SkipField();
						continue;
				}
			}
			if (value == null)
			{
				value = new global::TorneVik.Common.RewardInboxEntryModel();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes an entry as fields 1 to 6 in ascending order: the three strings when non-null,
		/// the item kind as a coded varint, each reward as a sub-message, and the creation time.
		/// </summary>
		private static void Write
		(global::TorneVik.Common.RewardInboxEntryModel value, global::ProtoBuf.ProtoWriter dest)
		{
			if (value.GetType() != typeof(global::TorneVik.Common.RewardInboxEntryModel))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.RewardInboxEntryModel), value.GetType());
			// Each string is tested only for null, so an empty RewardId, Title or Metadata is
			// still written as a zero-length field.
			if (value.RewardId != null)
			{
				global::System.String s1 = value.RewardId;
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(s1, dest);
			}
			if (value.Title != null)
			{
				global::System.String s2 = value.Title;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(s2, dest);
			}
			if (value.Metadata != null)
			{
				global::System.String s3 = value.Metadata;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(s3, dest);
			}
			// ItemType is always written; None goes out as code 0.
			global::TorneVik.Common.RewardInboxItemType s4 = value.ItemType;
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			switch (s4)
			{
				// These codes 0 to 23 are written as literals, while both readers turn a code back
				// into a kind by casting the integer to the enum. Each member's numeric value must
				// therefore equal its code here. A new member needs a case here, in the standalone
				// enum writer and in both readers; until then, writing it throws.
				case global::TorneVik.Common.RewardInboxItemType.Unknown: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.RegularTournament: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.PremiumTournament: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.StatCompetition: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.CustomerService: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SpecialEvent: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SitAndGo: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.CommunityEvent: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.RankedPlay: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.DoOver: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TeamPrizeLeaderboard: ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TournamentSeason: ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.EndGameReward: ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Offerwall: ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.DmsSeason: ProtoBuf.ProtoWriter.WriteInt32(14, dest); break;
				// The codes jump from 14 to 18, so 15, 16 and 17 are never written. From here on,
				// each code must equal its member's numeric value for the reading cast to hold.
				// Example: PvPWageringGameEndPayout is written as 18, and VictoryLap, the last
				// case, as 37.
				case global::TorneVik.Common.RewardInboxItemType.PvPWageringGameEndPayout: ProtoBuf.ProtoWriter.WriteInt32(18, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.PvPWageringRefund: ProtoBuf.ProtoWriter.WriteInt32(19, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.ClubLeveledUp: ProtoBuf.ProtoWriter.WriteInt32(20, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.StorePurchaseTeamBonus: ProtoBuf.ProtoWriter.WriteInt32(21, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.ClubTierCompleted: ProtoBuf.ProtoWriter.WriteInt32(22, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.ClubPointsRewardedToUser: ProtoBuf.ProtoWriter.WriteInt32(23, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Arena: ProtoBuf.ProtoWriter.WriteInt32(24, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.AvatarFrame: ProtoBuf.ProtoWriter.WriteInt32(25, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Commodity: ProtoBuf.ProtoWriter.WriteInt32(26, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Currency: ProtoBuf.ProtoWriter.WriteInt32(27, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Dice: ProtoBuf.ProtoWriter.WriteInt32(28, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.FastPlay: ProtoBuf.ProtoWriter.WriteInt32(29, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.FtueDice: ProtoBuf.ProtoWriter.WriteInt32(30, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.GivenCommodity: ProtoBuf.ProtoWriter.WriteInt32(31, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SNGTierDemotion: ProtoBuf.ProtoWriter.WriteInt32(32, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SNGTierPromotion: ProtoBuf.ProtoWriter.WriteInt32(33, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Tournament: ProtoBuf.ProtoWriter.WriteInt32(34, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TournamentReward: ProtoBuf.ProtoWriter.WriteInt32(35, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TripleReplay: ProtoBuf.ProtoWriter.WriteInt32(36, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.VictoryLap: ProtoBuf.ProtoWriter.WriteInt32(37, dest); break;
				// A value with no case throws here, after the header of field 4 has already been
				// written.
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, s4); break;
			}
			// A null list and an empty list both write nothing for field 5, so the reader cannot
			// tell them apart.
			if (value.Rewards != null)
			{
				// Elements are written in list order, each through the Reward writer, and the
				// readers rebuild the list in that same order.
				global::System.Collections.Generic.List<global::TorneVik.Common.RewardModel> s5 = value.Rewards;
				foreach (global::TorneVik.Common.RewardModel current in s5)
				{
					// Each reward gets its own header and length-prefixed sub-message, which is
					// the form the reader's field-5 loop expects.
					ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
					Write(current, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
			global::System.DateTime s6 = value.Created;
			// Created is always written, even when it holds default(DateTime). The wire type is
			// String because BclHelpers writes the time as a nested message.
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
			ProtoBuf.BclHelpers.WriteDateTime(s6, dest);
		}

		/// <summary>
		/// The envelope uses fields 1 to 3 and the payload uses field 101. Write must use the same
		/// numbers.
		/// </summary>
		private static global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel> Read
		(global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel> value, global::ProtoBuf.ProtoReader source)
		{
			// Reads the envelope: fields 1 to 3 fill Error, IsSuccess and Trace, field 101 fills
			// Data through the entry reader, and anything else is skipped.
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
					case 1:
						if (value == null)
						{
							// Any field may arrive first, so every case creates the envelope if it
							// is still null.
							value = new global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}

						// The existing Error is passed in, so a repeated field 1 merges into the
						// same object rather than replacing it.
						global::TorneVik.Common.Error s7 = value.Error;
						global::ProtoBuf.SubItemToken s3 = ProtoBuf.ProtoReader.StartSubItem(source);
						// The Error reader stops at the end of the sub-message opened by
						// StartSubItem, not at the end of the envelope.
						global::TorneVik.Common.Error s8 = Read(s7, source);
						ProtoBuf.ProtoReader.EndSubItem(s3, source);
						global::TorneVik.Common.Error s4 = s8;
						if (s4 != null) value.Error = s4;
						continue;
					case 2:
						if (value == null)
						{
							value = new global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// A repeated field 2 overwrites the earlier flag. An absent one leaves
						// IsSuccess at its constructor value.
						value.IsSuccess = source.ReadBoolean();
						continue;
					case 3:
						if (value == null)
						{
							value = new global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						global::System.String s1 = source.ReadString();
						if (s1 != null) value.Trace = s1;
						continue;
					case 101:
						if (value == null)
						{
							value = new global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}

						// As with Error, an existing Data object is merged into rather than
						// replaced.
						global::TorneVik.Common.RewardInboxEntryModel s10 = value.Data;
						global::ProtoBuf.SubItemToken s6 = ProtoBuf.ProtoReader.StartSubItem(source);
						// The entry reader receives the current Data. A second field 101 therefore
						// appends its rewards to the same entry and overwrites its non-null
						// strings, item kind and timestamp.
						global::TorneVik.Common.RewardInboxEntryModel s11 = Read(s10, source);
						ProtoBuf.ProtoReader.EndSubItem(s6, source);
						global::TorneVik.Common.RewardInboxEntryModel s9 = s11;
						if (s9 != null) value.Data = s9;
						continue;
					default:
						if (value == null)
						{
							value = new global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>();
							ProtoBuf.ProtoReader.NoteObject(value, source);
						}
						// Any number other than 1, 2, 3 or 101 is skipped, so extra envelope
						// fields do not stop the payload from being read.
						source.SkipField();
						continue;
				}
			}
			// An envelope with no fields still yields an instance, with every member at its
			// constructor value.
			if (value == null)
			{
				value = new global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>();
				ProtoBuf.ProtoReader.NoteObject(value, source);
			}
			return value;
		}

		/// <summary>
		/// Writes Error as field 1, IsSuccess as field 2, Trace as field 3 and the entry as field
		/// 101, the numbers the envelope reader above expects.
		/// </summary>
		private static void Write
		(global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel> value, global::ProtoBuf.ProtoWriter dest)
		{
			// Any runtime type other than exactly this closed generic throws before a byte is
			// written.
			if (value.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.RewardInboxEntryModel>), value.GetType());
			if (value.Error != null)
			{
				global::TorneVik.Common.Error s2 = value.Error;
				// Error becomes a length-prefixed sub-message built by the Error writer, which the
				// reader's field 1 case hands to the Error reader.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken s3 = ProtoBuf.ProtoWriter.StartSubItem(s2, dest);
				Write(s2, dest);
				ProtoBuf.ProtoWriter.EndSubItem(s3, dest);
			}
			// IsSuccess is always written, so false still appears on the wire. Error, Trace and
			// Data are left out when null.
			global::System.Boolean s4 = value.IsSuccess;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			// False is written as the bytes 0x10 0x00, the header for field 2 followed by zero.
			ProtoBuf.ProtoWriter.WriteBoolean(s4, dest);
			if (value.Trace != null)
			{
				global::System.String s1 = value.Trace;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				ProtoBuf.ProtoWriter.WriteString(s1, dest);
			}
			if (value.Data != null)
			{
				global::TorneVik.Common.RewardInboxEntryModel s5 = value.Data;
				// Field 101 needs the two-byte header 0xAA 0x06, because only field numbers 1 to
				// 15 fit in one byte. Inside it, the entry writer nests each reward and the
				// timestamp one level deeper.
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken s6 = ProtoBuf.ProtoWriter.StartSubItem(s5, dest);
				Write(s5, dest);
				ProtoBuf.ProtoWriter.EndSubItem(s6, dest);
			}
		}

		/// <summary>
		/// Writes the kind as field 1 on its own, using the same codes as the field-4 switch in the
		/// entry writer. The two lists must change together.
		/// </summary>
		private static void Write
		(global::TorneVik.Common.RewardInboxItemType value, global::ProtoBuf.ProtoWriter dest)
		{
			// The header is written before the switch, so a value with no case throws after the
			// header of field 1 is already in the stream. Example: Arena is written as 0x08 0x18,
			// the varint header for field 1 followed by code 24.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			switch (value)
			{
				case global::TorneVik.Common.RewardInboxItemType.Unknown: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.RegularTournament: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.PremiumTournament: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.StatCompetition: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.CustomerService: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SpecialEvent: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SitAndGo: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.CommunityEvent: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.RankedPlay: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.DoOver: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TeamPrizeLeaderboard: ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TournamentSeason: ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.EndGameReward: ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Offerwall: ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.DmsSeason: ProtoBuf.ProtoWriter.WriteInt32(14, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.PvPWageringGameEndPayout: ProtoBuf.ProtoWriter.WriteInt32(18, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.PvPWageringRefund: ProtoBuf.ProtoWriter.WriteInt32(19, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.ClubLeveledUp: ProtoBuf.ProtoWriter.WriteInt32(20, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.StorePurchaseTeamBonus: ProtoBuf.ProtoWriter.WriteInt32(21, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.ClubTierCompleted: ProtoBuf.ProtoWriter.WriteInt32(22, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.ClubPointsRewardedToUser: ProtoBuf.ProtoWriter.WriteInt32(23, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Arena: ProtoBuf.ProtoWriter.WriteInt32(24, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.AvatarFrame: ProtoBuf.ProtoWriter.WriteInt32(25, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Commodity: ProtoBuf.ProtoWriter.WriteInt32(26, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Currency: ProtoBuf.ProtoWriter.WriteInt32(27, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Dice: ProtoBuf.ProtoWriter.WriteInt32(28, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.FastPlay: ProtoBuf.ProtoWriter.WriteInt32(29, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.FtueDice: ProtoBuf.ProtoWriter.WriteInt32(30, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.GivenCommodity: ProtoBuf.ProtoWriter.WriteInt32(31, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SNGTierDemotion: ProtoBuf.ProtoWriter.WriteInt32(32, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.SNGTierPromotion: ProtoBuf.ProtoWriter.WriteInt32(33, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.Tournament: ProtoBuf.ProtoWriter.WriteInt32(34, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TournamentReward: ProtoBuf.ProtoWriter.WriteInt32(35, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.TripleReplay: ProtoBuf.ProtoWriter.WriteInt32(36, dest); break;
				case global::TorneVik.Common.RewardInboxItemType.VictoryLap: ProtoBuf.ProtoWriter.WriteInt32(37, dest); break;
				default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, value); break;
			}
		}

		/// <summary>
		/// Reads one varint at the current position, so the caller must already have consumed the
		/// field header. Unknown codes throw, as they do in the entry reader.
		/// </summary>
		private static global::TorneVik.Common.RewardInboxItemType Read
		(global::TorneVik.Common.RewardInboxItemType value, global::ProtoBuf.ProtoReader source)
		{
			// s1 starts at the enum's default, and the matching case then sets it.
			global::TorneVik.Common.RewardInboxItemType s1 = default(global::TorneVik.Common.RewardInboxItemType);
			// Example: 27 is cast to the member whose value is 27, which the writer tables pair
			// with Currency. An unlisted code goes to ThrowEnumException.
			global::System.Int32 s2 = source.ReadInt32();
			switch ((global::TorneVik.Common.RewardInboxItemType)s2)
			{
				case global::TorneVik.Common.RewardInboxItemType.Unknown: s1 = global::TorneVik.Common.RewardInboxItemType.Unknown; break;
				case global::TorneVik.Common.RewardInboxItemType.RegularTournament: s1 = global::TorneVik.Common.RewardInboxItemType.RegularTournament; break;
				case global::TorneVik.Common.RewardInboxItemType.PremiumTournament: s1 = global::TorneVik.Common.RewardInboxItemType.PremiumTournament; break;
				case global::TorneVik.Common.RewardInboxItemType.StatCompetition: s1 = global::TorneVik.Common.RewardInboxItemType.StatCompetition; break;
				case global::TorneVik.Common.RewardInboxItemType.CustomerService: s1 = global::TorneVik.Common.RewardInboxItemType.CustomerService; break;
				case global::TorneVik.Common.RewardInboxItemType.SpecialEvent: s1 = global::TorneVik.Common.RewardInboxItemType.SpecialEvent; break;
				case global::TorneVik.Common.RewardInboxItemType.SitAndGo: s1 = global::TorneVik.Common.RewardInboxItemType.SitAndGo; break;
				case global::TorneVik.Common.RewardInboxItemType.CommunityEvent: s1 = global::TorneVik.Common.RewardInboxItemType.CommunityEvent; break;
				case global::TorneVik.Common.RewardInboxItemType.RankedPlay: s1 = global::TorneVik.Common.RewardInboxItemType.RankedPlay; break;
				case global::TorneVik.Common.RewardInboxItemType.DoOver: s1 = global::TorneVik.Common.RewardInboxItemType.DoOver; break;
				case global::TorneVik.Common.RewardInboxItemType.TeamPrizeLeaderboard: s1 = global::TorneVik.Common.RewardInboxItemType.TeamPrizeLeaderboard; break;
				case global::TorneVik.Common.RewardInboxItemType.TournamentSeason: s1 = global::TorneVik.Common.RewardInboxItemType.TournamentSeason; break;
				case global::TorneVik.Common.RewardInboxItemType.EndGameReward: s1 = global::TorneVik.Common.RewardInboxItemType.EndGameReward; break;
				case global::TorneVik.Common.RewardInboxItemType.Offerwall: s1 = global::TorneVik.Common.RewardInboxItemType.Offerwall; break;
				case global::TorneVik.Common.RewardInboxItemType.DmsSeason: s1 = global::TorneVik.Common.RewardInboxItemType.DmsSeason; break;
				case global::TorneVik.Common.RewardInboxItemType.PvPWageringGameEndPayout: s1 = global::TorneVik.Common.RewardInboxItemType.PvPWageringGameEndPayout; break;
				case global::TorneVik.Common.RewardInboxItemType.PvPWageringRefund: s1 = global::TorneVik.Common.RewardInboxItemType.PvPWageringRefund; break;
				case global::TorneVik.Common.RewardInboxItemType.ClubLeveledUp: s1 = global::TorneVik.Common.RewardInboxItemType.ClubLeveledUp; break;
				case global::TorneVik.Common.RewardInboxItemType.StorePurchaseTeamBonus: s1 = global::TorneVik.Common.RewardInboxItemType.StorePurchaseTeamBonus; break;
				case global::TorneVik.Common.RewardInboxItemType.ClubTierCompleted: s1 = global::TorneVik.Common.RewardInboxItemType.ClubTierCompleted; break;
				case global::TorneVik.Common.RewardInboxItemType.ClubPointsRewardedToUser: s1 = global::TorneVik.Common.RewardInboxItemType.ClubPointsRewardedToUser; break;
				case global::TorneVik.Common.RewardInboxItemType.Arena: s1 = global::TorneVik.Common.RewardInboxItemType.Arena; break;
				case global::TorneVik.Common.RewardInboxItemType.AvatarFrame: s1 = global::TorneVik.Common.RewardInboxItemType.AvatarFrame; break;
				case global::TorneVik.Common.RewardInboxItemType.Commodity: s1 = global::TorneVik.Common.RewardInboxItemType.Commodity; break;
				case global::TorneVik.Common.RewardInboxItemType.Currency: s1 = global::TorneVik.Common.RewardInboxItemType.Currency; break;
				case global::TorneVik.Common.RewardInboxItemType.Dice: s1 = global::TorneVik.Common.RewardInboxItemType.Dice; break;
				case global::TorneVik.Common.RewardInboxItemType.FastPlay: s1 = global::TorneVik.Common.RewardInboxItemType.FastPlay; break;
				case global::TorneVik.Common.RewardInboxItemType.FtueDice: s1 = global::TorneVik.Common.RewardInboxItemType.FtueDice; break;
				case global::TorneVik.Common.RewardInboxItemType.GivenCommodity: s1 = global::TorneVik.Common.RewardInboxItemType.GivenCommodity; break;
				case global::TorneVik.Common.RewardInboxItemType.SNGTierDemotion: s1 = global::TorneVik.Common.RewardInboxItemType.SNGTierDemotion; break;
				case global::TorneVik.Common.RewardInboxItemType.SNGTierPromotion: s1 = global::TorneVik.Common.RewardInboxItemType.SNGTierPromotion; break;
				case global::TorneVik.Common.RewardInboxItemType.Tournament: s1 = global::TorneVik.Common.RewardInboxItemType.Tournament; break;
				case global::TorneVik.Common.RewardInboxItemType.TournamentReward: s1 = global::TorneVik.Common.RewardInboxItemType.TournamentReward; break;
				case global::TorneVik.Common.RewardInboxItemType.TripleReplay: s1 = global::TorneVik.Common.RewardInboxItemType.TripleReplay; break;
				case global::TorneVik.Common.RewardInboxItemType.VictoryLap: s1 = global::TorneVik.Common.RewardInboxItemType.VictoryLap; break;
				default: source.ThrowEnumException(typeof(global::TorneVik.Common.RewardInboxItemType), s2); break;
			}
			return s1;
		}

		/// <summary>
		/// Both lists are written unpacked, with one header per element; a null list writes
		/// nothing.
		/// </summary>
		private static void Write
		(global::TorneVik.Common.SectionContentModel value, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type passes. An instance of a derived type throws before anything is
			// written.
			if (value.GetType() != typeof(global::TorneVik.Common.SectionContentModel))
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.SectionContentModel), value.GetType());
			// Example: EventIds [3, 7] writes 0x08 0x03 0x08 0x07, one header per id, in list
			// order.
			if (value.EventIds != null)
			{
				global::System.Collections.Generic.List<global::System.Int32> s1 = value.EventIds;
				foreach (global::System.Int32 current in s1)
				{
					// Each event id carries its own field-1 header instead of going into a packed
					// block, so an empty or null list produces no field 1 at all.
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
					ProtoBuf.ProtoWriter.WriteInt32(current, dest);
				}
			}
			// A null GameElements writes nothing for field 2, and so does an empty list. Each
			// element that is present is nested through the GameElementModel writer.
			if (value.GameElements != null)
			{
				global::System.Collections.Generic.List<global::TorneVik.Common.GameElementModel> s3 = value.GameElements;
				foreach (global::TorneVik.Common.GameElementModel current in s3)
				{
					// Each game element is written as a length-prefixed sub-message under field 2.
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
					Write(current, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
}
