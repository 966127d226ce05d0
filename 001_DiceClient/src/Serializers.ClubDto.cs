/*
 * Converts ClubDto to and from protobuf wire format. It covers strings, an enum, integers, a
 * repeated member list, a nested inventory and a creation timestamp. The enum is mapped by hand in
 * both directions: Public is 0 and Private is 1. Members are written as one field-6 sub-message
 * each. Read appends consecutive field-6 entries into a list. Nested ClubMemberDto and
 * ClubInventoryDto values go through their own Write and Read overloads.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common.Enums;
using TorneVik.Common.Modules.Clubs;
using System;
using System.Collections.Generic;

namespace Dice.Client
{
	public sealed partial class Serializers
	{
		private static void Write(ClubDto instance, ProtoWriter dest)
		{
			if(instance.GetType() != typeof(ClubDto)) TypeModel.ThrowUnexpectedSubtype(typeof(ClubDto), instance.GetType());
			string text = instance.Id;
			if(text != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(text, dest);
			}
			string text2 = instance.Name;
			if(text2 != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(text2, dest);
			}
			ClubTypes type = instance.Type;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ClubTypes type2 = type;
			// Only Public (0) and Private (1) are encodable. Any other ClubTypes value makes
			// ThrowEnumException fail the write after the field header has been emitted.
			if(type2 != ClubTypes.Public)
			{
				if(type2 != ClubTypes.Private)
				{
					ProtoWriter.ThrowEnumException(dest, type);
				}
				else
				{
					ProtoWriter.WriteInt32(1, dest);
				}
			}
			else
			{
				ProtoWriter.WriteInt32(0, dest);
			}
			int timeZoneDiffInMins = instance.TimeZoneDiffInMins;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(timeZoneDiffInMins, dest);
			string text3 = instance.Image;
			if(text3 != null)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				ProtoWriter.WriteString(text3, dest);
			}
			List<ClubMemberDto> members = instance.Members;
			// A null or empty Members list writes nothing. Each member becomes its own
			// length-delimited field 6.
			if(members != null)
			{
				List<ClubMemberDto>.Enumerator enumerator = members.GetEnumerator();
				while(enumerator.MoveNext())
				{
					ClubMemberDto clubMemberDto = enumerator.Current;
					ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(clubMemberDto, dest);
					Write(clubMemberDto, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			int clubPoints = instance.ClubPoints;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(clubPoints, dest);
			int level = instance.Level;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(level, dest);
			int averageMemberLevel = instance.AverageMemberLevel;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(averageMemberLevel, dest);
			ClubInventoryDto inventory = instance.Inventory;
			if(inventory != null)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
				SubItemToken token2 = ProtoWriter.StartSubItem(inventory, dest);
				Write(inventory, dest);
				ProtoWriter.EndSubItem(token2, dest);
			}
			DateTime createdOn = instance.CreatedOn;
			// CreatedOn is always written, as a nested message in BclHelpers' DateTime format,
			// even when it holds the default value.
			ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
			BclHelpers.WriteDateTime(createdOn, dest);
			int membersCapacity = instance.MembersCapacity;
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
			ProtoWriter.WriteInt32(membersCapacity, dest);
		}
		
		private static ClubDto Read(ClubDto instance, ProtoReader source)
		{
			// Declared outside the loop, so each field 3 overwrites it before it is assigned to
			// Type.
			ClubTypes clubTypes = default(ClubTypes);
			int num;
			while((num = source.ReadFieldHeader()) > 0)
				if(num == 1)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					string text = source.ReadString();
					if(text != null) instance.Id = text;
				}
				else if(num == 2)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					string text2 = source.ReadString();
					if(text2 != null) instance.Name = text2;
				}
				else if(num == 3)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					int num2 = source.ReadInt32();
					// Wire 0 maps to Public and 1 to Private. Any other number throws through
					// ThrowEnumException rather than storing an unnamed enum value.
					if(num2 != 0)
					{
						if(num2 != 1)
						{
							source.ThrowEnumException(typeof(ClubTypes), num2);
						}
						else
						{
							clubTypes = ClubTypes.Private;
						}
					}
					else
					{
						clubTypes = ClubTypes.Public;
					}
					instance.Type = clubTypes;
				}
				else if(num == 4)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					int num3 = source.ReadInt32();
					instance.TimeZoneDiffInMins = num3;
				}
				else if(num == 5)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					string text3 = source.ReadString();
					if(text3 != null) instance.Image = text3;
				}
				else if(num == 6)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					// list2 remembers the list the instance already had, so the code can tell
					// whether a new list must be assigned.
					List<ClubMemberDto> list = instance.Members;
					List<ClubMemberDto> list2 = list;
					if(list == null) list = new List<ClubMemberDto>();
					int field = source.FieldNumber;
					// Each pass reads one member sub-message. TryReadFieldHeader consumes the next
					// header only when it is field 6 again, so a run of members is read in one go.
					// Any other field is left for the outer loop.
					do
					{
						List<ClubMemberDto> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Passing null makes the nested Read create a fresh ClubMemberDto for
						// every entry.
						ClubMemberDto item = Read((ClubMemberDto)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					} while(source.TryReadFieldHeader(field));
					// When the items were appended to the list already on the instance, no setter
					// call is needed. For example, with 2 existing members and 3 on the wire, the
					// same list ends with 5. If Members was null, a new list is built and
					// assigned.
					list2 = (object)list2 == (object)list ? null : list;
					if(list2 != null) instance.Members = list2;
				}
				else if(num == 7)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					int num4 = source.ReadInt32();
					instance.ClubPoints = num4;
				}
				else if(num == 8)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					int num5 = source.ReadInt32();
					instance.Level = num5;
				}
				else if(num == 9)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					int num6 = source.ReadInt32();
					instance.AverageMemberLevel = num6;
				}
				else if(num == 10)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					// The existing Inventory is handed to the nested Read so its fields are
					// merged. It is replaced only by a non-null result.
					ClubInventoryDto inventory = instance.Inventory;
					SubItemToken token2 = ProtoReader.StartSubItem(source);
					ClubInventoryDto clubInventoryDto = Read(inventory, source);
					ProtoReader.EndSubItem(token2, source);
					ClubInventoryDto clubInventoryDto2 = clubInventoryDto;
					if(clubInventoryDto2 != null) instance.Inventory = clubInventoryDto2;
				}
				else if(num == 11)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					// Reads the nested DateTime written by BclHelpers.WriteDateTime in Write.
					DateTime createdOn = BclHelpers.ReadDateTime(source);
					instance.CreatedOn = createdOn;
				}
				else if(num == 12)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					int num7 = source.ReadInt32();
					instance.MembersCapacity = num7;
				}
				else
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
					source.SkipField();
				}
			if(instance == null) ProtoReader.NoteObject(instance = new ClubDto(), source);
			return instance;
		}
	}
}
