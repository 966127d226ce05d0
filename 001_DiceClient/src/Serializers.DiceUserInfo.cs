/*
 * Serializes and deserializes dice game messages in the protocol buffers wire format through
 * protobuf-net's ProtoWriter and ProtoReader. Each Write method first rejects any runtime type
 * other than the exact declared one. It then emits a field header and value per property in
 * ascending field-number order, leaving out null strings, empty nullables and null nested objects.
 * Nested messages are bracketed by StartSubItem and EndSubItem and handed to other Write and Read
 * overloads. Each Read method loops over field headers until the message ends, creates its target
 * on first need, registers it with NoteObject, and skips unrecognised fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Common.Presence;
using TorneVik.Dice.Common;

namespace Dice.Client
{
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Writes a game-creation request as fields 1 to 18. IsRandom, UserId, AllowDuplicate,
		/// DoNotLoadMessages and PhantomUserType are written even when false or zero, so they
		/// always appear on the wire. Every other field is written only when its string is non-null
		/// or its nullable has a value.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.DiceGameCreateRequest obj, ProtoWriter dest)
		{
			// Only the exact type is accepted; an instance of a derived type throws here instead
			// of silently losing its extra members.
			if (obj.GetType() != typeof(global::TorneVik.Dice.Common.DiceGameCreateRequest))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceGameCreateRequest), obj.GetType());
			}
			bool isRandom = obj.IsRandom;
			// A bool travels as a varint, so true is the single byte 1 and false the single byte
			// 0.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isRandom, dest);
			int userId = obj.UserId;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(userId, dest);
			bool allowDuplicate = obj.AllowDuplicate;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(allowDuplicate, dest);
			string opponentName = obj.OpponentName;
			if (opponentName != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(opponentName, dest);
			}
			// A null OpponentUserId writes no field 5 at all, so the reader leaves that property
			// at whatever the new or passed-in object already holds.
			int? opponentUserId = obj.OpponentUserId;
			if (opponentUserId.HasValue)
			{
				int num = opponentUserId.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
				ProtoWriter.WriteInt32(num, dest);
			}
			bool? femboLust = obj.FembotLust;
			if (femboLust.HasValue)
			{
				bool flag = femboLust.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(flag, dest);
			}
			// The bool? local from the FembotLust step is reassigned here before it is tested, so
			// the two fields never influence each other.
			femboLust = obj.IsTutorialGame;
			if (femboLust.HasValue)
			{
				bool flag = femboLust.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(flag, dest);
			}
			// The same int? local is reused for StartContext, ExpectedEntryCost and
			// SitAndGoTierId; each assignment replaces the previous value before its HasValue
			// test.
			opponentUserId = obj.StartContext;
			if (opponentUserId.HasValue)
			{
				int num = opponentUserId.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				ProtoWriter.WriteInt32(num, dest);
			}
			string tournamentId = obj.TournamentId;
			if (tournamentId != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
				ProtoWriter.WriteString(tournamentId, dest);
			}
			string expectedEntryCommodityKey = obj.ExpectedEntryCommodityKey;
			if (expectedEntryCommodityKey != null)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
				ProtoWriter.WriteString(expectedEntryCommodityKey, dest);
			}
			opponentUserId = obj.ExpectedEntryCost;
			if (opponentUserId.HasValue)
			{
				int num = opponentUserId.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
				ProtoWriter.WriteInt32(num, dest);
			}
			opponentUserId = obj.SitAndGoTierId;
			if (opponentUserId.HasValue)
			{
				int num = opponentUserId.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
				ProtoWriter.WriteInt32(num, dest);
			}
			bool doNotLoadMessages = obj.DoNotLoadMessages;
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(doNotLoadMessages, dest);
			string rankedContext = obj.RankedContext;
			if (rankedContext != null)
			{
				ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
				ProtoWriter.WriteString(rankedContext, dest);
			}
			// The enum is cast straight to its integer with no range check, so any underlying
			// value, named or not, is written.
			PhantomUserType phantomUserType = obj.PhantomUserType;
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
			ProtoWriter.WriteInt32((int)phantomUserType, dest);
			string phantomUserId = obj.PhantomUserId;
			if (phantomUserId != null)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
				ProtoWriter.WriteString(phantomUserId, dest);
			}
			string giftCommodityKey = obj.GiftCommodityKey;
			if (giftCommodityKey != null)
			{
				ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
				ProtoWriter.WriteString(giftCommodityKey, dest);
			}
			string treeClimbKey = obj.TreeClimbKey;
			if (treeClimbKey != null)
			{
				ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
				ProtoWriter.WriteString(treeClimbKey, dest);
			}
		}

		/// <summary>
		/// Fills the given request, or a new one when obj is null, from the current message and
		/// returns it. Fields may arrive in any order, and a field number seen twice overwrites the
		/// earlier value.
		/// </summary>
		private static global::TorneVik.Dice.Common.DiceGameCreateRequest Read(global::TorneVik.Dice.Common.DiceGameCreateRequest obj, ProtoReader source)
		{
			int fieldNumber;
			// ReadFieldHeader yields a number greater than zero for each field and zero or less
			// once the message or enclosing sub-item is exhausted, which ends the loop.
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
				case 1:
					// The object is created lazily on the first field and registered with the
					// reader via NoteObject before any property is set. Every case repeats this
					// guard because any field may come first.
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest, source);
						obj = diceGameCreateRequest;
					}
					obj.IsRandom = source.ReadBoolean();
					break;
				case 2:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest2 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest2, source);
						obj = diceGameCreateRequest2;
					}
					obj.UserId = source.ReadInt32();
					break;
				case 3:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest3 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest3, source);
						obj = diceGameCreateRequest3;
					}
					obj.AllowDuplicate = source.ReadBoolean();
					break;
				case 4:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest4 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest4, source);
						obj = diceGameCreateRequest4;
					}
					// A null string leaves the existing OpponentName as it was instead of clearing
					// it.
					string text = source.ReadString();
					if (text != null)
					{
						obj.OpponentName = text;
					}
					break;
				}
				case 5:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest5 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest5, source);
						obj = diceGameCreateRequest5;
					}
					obj.OpponentUserId = source.ReadInt32();
					// From here on the cases use continue rather than break; both return to the
					// loop head, since nothing follows the switch inside the loop.
					continue;
				case 6:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest6 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest6, source);
						obj = diceGameCreateRequest6;
					}
					obj.FembotLust = source.ReadBoolean();
					continue;
				case 7:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest7 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest7, source);
						obj = diceGameCreateRequest7;
					}
					obj.IsTutorialGame = source.ReadBoolean();
					continue;
				case 8:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest8 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest8, source);
						obj = diceGameCreateRequest8;
					}
					obj.StartContext = source.ReadInt32();
					continue;
				case 9:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest9 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest9, source);
						obj = diceGameCreateRequest9;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.TournamentId = text;
					}
					continue;
				}
				case 10:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest10 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest10, source);
						obj = diceGameCreateRequest10;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.ExpectedEntryCommodityKey = text;
					}
					continue;
				}
				case 11:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest11 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest11, source);
						obj = diceGameCreateRequest11;
					}
					obj.ExpectedEntryCost = source.ReadInt32();
					continue;
				case 12:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest12 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest12, source);
						obj = diceGameCreateRequest12;
					}
					obj.SitAndGoTierId = source.ReadInt32();
					continue;
				case 13:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest13 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest13, source);
						obj = diceGameCreateRequest13;
					}
					obj.DoNotLoadMessages = source.ReadBoolean();
					continue;
				case 14:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest14 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest14, source);
						obj = diceGameCreateRequest14;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.RankedContext = text;
					}
					continue;
				}
				case 15:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest15 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest15, source);
						obj = diceGameCreateRequest15;
					}
					// The integer is cast to PhantomUserType without validation, so an unnamed
					// value read from the wire is stored as is.
					obj.PhantomUserType = (PhantomUserType)source.ReadInt32();
					continue;
				case 16:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest16 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest16, source);
						obj = diceGameCreateRequest16;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.PhantomUserId = text;
					}
					continue;
				}
				case 17:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest17 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest17, source);
						obj = diceGameCreateRequest17;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.GiftCommodityKey = text;
					}
					continue;
				}
				case 18:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest18 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest18, source);
						obj = diceGameCreateRequest18;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.TreeClimbKey = text;
					}
					continue;
				}
				// An unknown field number still forces creation of the object and is then skipped,
				// so extra fields from a newer sender are tolerated.
				default:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest19 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
						ProtoReader.NoteObject(diceGameCreateRequest19, source);
						obj = diceGameCreateRequest19;
					}
					source.SkipField();
					break;
				}
			}
			// For an empty message the loop never runs. A fresh default request is then built
			// here, so this method never returns null.
			if (obj == null)
			{
				global::TorneVik.Dice.Common.DiceGameCreateRequest diceGameCreateRequest20 = new global::TorneVik.Dice.Common.DiceGameCreateRequest();
				ProtoReader.NoteObject(diceGameCreateRequest20, source);
				obj = diceGameCreateRequest20;
			}
			return obj;
		}

		/// <summary>
		/// Writes a user profile as fields 1 to 11 plus field 201. UserId, TotalStarsEarned, Level,
		/// PlayerType and StarLevel are always written. Strings, the picture, vanity items,
		/// behaviors, presence and rank are written only when non-null.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.DiceUserInfo obj, ProtoWriter dest)
		{
			if (obj.GetType() != typeof(global::TorneVik.Dice.Common.DiceUserInfo))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceUserInfo), obj.GetType());
			}
			int userId = obj.UserId;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(userId, dest);
			string name = obj.Name;
			if (name != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(name, dest);
			}
			string displayName = obj.DisplayName;
			if (displayName != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(displayName, dest);
			}
			UserPicture userPicture = obj.UserPicture;
			if (userPicture != null)
			{
				// Nested objects use the length-delimited String wire type. StartSubItem returns a
				// token that must reach the matching EndSubItem, which lets the writer put the
				// nested message's length in front of it.
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(userPicture, dest);
				Write(userPicture, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			int totalStarsEarned = obj.TotalStarsEarned;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(totalStarsEarned, dest);
			int level = obj.Level;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(level, dest);
			PlayerType playerType = obj.PlayerType;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			PlayerType playerType2 = playerType;
			// PlayerType is mapped explicitly: Human to 0, Bot to 1, Supernatural to 2. Any other
			// value goes to ThrowEnumException, after the field-7 header has already been written.
			switch (playerType2)
			{
			case PlayerType.Human:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case PlayerType.Bot:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case PlayerType.Supernatural:
				ProtoWriter.WriteInt32(2, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, playerType2);
				break;
			}
			int starLevel = obj.StarLevel;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(starLevel, dest);
			EquippedVanityItems equippedVanityItems = obj.EquippedVanityItems;
			if (equippedVanityItems != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
				SubItemToken token2 = ProtoWriter.StartSubItem(equippedVanityItems, dest);
				Write(equippedVanityItems, dest);
				ProtoWriter.EndSubItem(token2, dest);
			}
			// A repeated field is written unpacked, with a separate field-10 header and sub-item
			// per element. A null or empty list puts nothing on the wire.
			List<UserBehaviorDto> behaviors = obj.Behaviors;
			if (behaviors != null)
			{
				List<UserBehaviorDto> list = behaviors;
				foreach (UserBehaviorDto item in list)
				{
					ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
					SubItemToken token3 = ProtoWriter.StartSubItem(item, dest);
					Write(item, dest);
					ProtoWriter.EndSubItem(token3, dest);
				}
			}
			PresenceDto presence = obj.Presence;
			if (presence != null)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
				SubItemToken token4 = ProtoWriter.StartSubItem(presence, dest);
				Write(presence, dest);
				ProtoWriter.EndSubItem(token4, dest);
			}
			RankedPlayRankModel rankedPlayRank = obj.RankedPlayRank;
			if (rankedPlayRank != null)
			{
				// Field 201 leaves a gap after 11. Its header varint is 201 × 8 + 2 = 1610, which
				// is larger than 127 and so takes two bytes instead of one.
				ProtoWriter.WriteFieldHeader(201, WireType.String, dest);
				SubItemToken token5 = ProtoWriter.StartSubItem(rankedPlayRank, dest);
				Write(rankedPlayRank, dest);
				ProtoWriter.EndSubItem(token5, dest);
			}
		}

		/// <summary>
		/// Reads a user profile into obj, or into a new instance when obj is null, and returns it.
		/// The new instance is noted with the reader under its UserInfo type.
		/// </summary>
		private static global::TorneVik.Dice.Common.DiceUserInfo Read(global::TorneVik.Dice.Common.DiceUserInfo obj, ProtoReader source)
		{
			// The mapped player type lives outside the loop, and only a field-7 entry assigns it
			// to the object.
			PlayerType playerType = default(PlayerType);
			int fieldNumber;
			while ((fieldNumber = source.ReadFieldHeader()) > 0)
			{
				switch (fieldNumber)
				{
				case 1:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo, source);
						obj = diceUserInfo;
					}
					obj.UserId = source.ReadInt32();
					break;
				case 2:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo2 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo2, source);
						obj = diceUserInfo2;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.Name = text;
					}
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo3 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo3, source);
						obj = diceUserInfo3;
					}
					string text = source.ReadString();
					if (text != null)
					{
						obj.DisplayName = text;
					}
					break;
				}
				case 4:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo4 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo4, source);
						obj = diceUserInfo4;
					}
					// The current UserPicture is passed in so the nested Read can merge into it.
					// The result replaces the property only when it is non-null.
					UserPicture userPicture = obj.UserPicture;
					SubItemToken token = ProtoReader.StartSubItem(source);
					UserPicture userPicture2 = Read(userPicture, source);
					ProtoReader.EndSubItem(token, source);
					UserPicture userPicture3 = userPicture2;
					if (userPicture3 != null)
					{
						obj.UserPicture = userPicture3;
					}
					break;
				}
				case 5:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo5 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo5, source);
						obj = diceUserInfo5;
					}
					obj.TotalStarsEarned = source.ReadInt32();
					break;
				case 6:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo6 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo6, source);
						obj = diceUserInfo6;
					}
					obj.Level = source.ReadInt32();
					break;
				case 7:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo7 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo7, source);
						obj = diceUserInfo7;
					}
					// The raw integer is mapped back through the same three cases used by Write;
					// any other number is passed to ThrowEnumException.
					int rawPlayerType = source.ReadInt32();
					switch (rawPlayerType)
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
						source.ThrowEnumException(typeof(PlayerType), rawPlayerType);
						break;
					}
					obj.PlayerType = playerType;
					break;
				}
				case 8:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo8 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo8, source);
						obj = diceUserInfo8;
					}
					obj.StarLevel = source.ReadInt32();
					break;
				case 9:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo9 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo9, source);
						obj = diceUserInfo9;
					}
					EquippedVanityItems equippedVanityItems = obj.EquippedVanityItems;
					SubItemToken token2 = ProtoReader.StartSubItem(source);
					EquippedVanityItems equippedVanityItems2 = Read(equippedVanityItems, source);
					ProtoReader.EndSubItem(token2, source);
					EquippedVanityItems equippedVanityItems3 = equippedVanityItems2;
					if (equippedVanityItems3 != null)
					{
						obj.EquippedVanityItems = equippedVanityItems3;
					}
					break;
				}
				case 10:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo10 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo10, source);
						obj = diceUserInfo10;
					}
					// Behavior entries are appended to the existing list when there is one.
					// Otherwise they go into a new list, and list2 remembers which case applies.
					List<UserBehaviorDto> list = obj.Behaviors;
					List<UserBehaviorDto> list2 = list;
					if (list == null)
					{
						list = new List<UserBehaviorDto>();
					}
					// FieldNumber is the field just read, 10, and TryReadFieldHeader below
					// consumes only consecutive headers with that same number.
					int num2 = source.FieldNumber;
					do
					{
						List<UserBehaviorDto> list3 = list;
						SubItemToken token3 = ProtoReader.StartSubItem(source);
						// Each element is read from null, so every entry becomes a new
						// UserBehaviorDto rather than merging into an earlier one.
						UserBehaviorDto item = Read((UserBehaviorDto)null, source);
						ProtoReader.EndSubItem(token3, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(num2));
					// The property is assigned only when a new list was created. For example, a
					// null Behaviors plus two consecutive field-10 entries yields a new two-item
					// list that is stored. An existing list already holds its appended items, so
					// list2 becomes null and the assignment is skipped. A later non-consecutive
					// field 10 re-enters this case and appends to the same list.
					list2 = ((list2 != list) ? list : null);
					if (list2 != null)
					{
						obj.Behaviors = list2;
					}
					break;
				}
				case 11:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo11 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo11, source);
						obj = diceUserInfo11;
					}
					// Presence follows the same merge pattern as the picture: the existing
					// instance is read into and is replaced only by a non-null result.
					PresenceDto presence = obj.Presence;
					SubItemToken token4 = ProtoReader.StartSubItem(source);
					PresenceDto presenceDto = Read(presence, source);
					ProtoReader.EndSubItem(token4, source);
					PresenceDto presenceDto2 = presenceDto;
					if (presenceDto2 != null)
					{
						obj.Presence = presenceDto2;
					}
					break;
				}
				case 201:
				{
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo12 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo12, source);
						obj = diceUserInfo12;
					}
					// The rank under field 201 is merged the same way, into any RankedPlayRank the
					// object already has.
					RankedPlayRankModel rankedPlayRank = obj.RankedPlayRank;
					SubItemToken token5 = ProtoReader.StartSubItem(source);
					RankedPlayRankModel rankedPlayRankModel = Read(rankedPlayRank, source);
					ProtoReader.EndSubItem(token5, source);
					RankedPlayRankModel rankedPlayRankModel2 = rankedPlayRankModel;
					if (rankedPlayRankModel2 != null)
					{
						obj.RankedPlayRank = rankedPlayRankModel2;
					}
					break;
				}
				// Unknown fields are skipped after making sure an object exists, so a message
				// holding only unknown fields still yields a new profile.
				default:
					if (obj == null)
					{
						global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo13 = new global::TorneVik.Dice.Common.DiceUserInfo();
						ProtoReader.NoteObject((UserInfo)diceUserInfo13, source);
						obj = diceUserInfo13;
					}
					source.SkipField();
					break;
				}
			}
			// An empty message still produces a default profile, so callers never receive null
			// from this method.
			if (obj == null)
			{
				global::TorneVik.Dice.Common.DiceUserInfo diceUserInfo14 = new global::TorneVik.Dice.Common.DiceUserInfo();
				ProtoReader.NoteObject((UserInfo)diceUserInfo14, source);
				obj = diceUserInfo14;
			}
			return obj;
		}

		/// <summary>
		/// Writes a leaderboard page in two parts. Each entry goes out as its own field-1
		/// sub-message, in list order. TotalCount follows as a field-2 varint, so the total is
		/// present even when the list is null or empty.
		/// </summary>
		private static void Write(SimpleLeaderboardResponse<global::TorneVik.Dice.Common.DiceUserInfo> obj, ProtoWriter dest)
		{
			if (obj.GetType() != typeof(SimpleLeaderboardResponse<global::TorneVik.Dice.Common.DiceUserInfo>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(SimpleLeaderboardResponse<global::TorneVik.Dice.Common.DiceUserInfo>), obj.GetType());
			}
			List<LeaderboardEntry<global::TorneVik.Dice.Common.DiceUserInfo>> leaderboard = obj.Leaderboard;
			if (leaderboard != null)
			{
				List<LeaderboardEntry<global::TorneVik.Dice.Common.DiceUserInfo>> list = leaderboard;
				foreach (LeaderboardEntry<global::TorneVik.Dice.Common.DiceUserInfo> item in list)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(item, dest);
					Write(item, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			// TotalCount is a long written with WriteInt64, so counts beyond the Int32 range
			// survive the trip. Zero is still written explicitly, because no default check guards
			// this field.
			long totalCount = obj.TotalCount;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(totalCount, dest);
		}
	}
}
