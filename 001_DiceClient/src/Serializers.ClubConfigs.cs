/*
 * Converts ClubConfigsDto to and from protobuf wire format. Write emits fields 1 to 7 as varint
 * integers, except field 4, which is a length-prefixed string. Read loops over incoming field
 * headers, assigns each known field and skips any it does not know. The two methods must agree on
 * field numbers and wire types, so a change to one needs the same change in the other.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common.Modules.Clubs;
using System;

namespace Dice.Client
{
	public sealed partial class Serializers
	{
		private static void Write(ClubConfigsDto instance, ProtoWriter dest)
		{
			// Only the exact type is accepted, so a subclass instance throws instead of being
			// written without its extra members.
			if(instance.GetType() != typeof(ClubConfigsDto)) TypeModel.ThrowUnexpectedSubtype(typeof(ClubConfigsDto), instance.GetType());
			int num = instance.MaxMemberCapacity;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
			int num2 = instance.SearchSetSize;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num2, dest);
			int num3 = instance.MaxCoLeaders;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num3, dest);
			string text = instance.CostCurrency;
			// A null CostCurrency is left out entirely, so on read the property keeps whatever the
			// constructor set.
			if(text != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(text, dest);
			}
			int num4 = instance.CreationCost;
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num4, dest);
			int num5 = instance.PremiumImageCost;
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num5, dest);
			int num6 = instance.MaximumLevel;
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num6, dest);
		}
		
		private static ClubConfigsDto Read(ClubConfigsDto instance, ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
			// the loop.
			while((num = source.ReadFieldHeader()) > 0)
				if(num == 1)
				{
					// The instance is created on the first field seen and registered with the
					// reader through NoteObject.
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					int num2 = source.ReadInt32();
					instance.MaxMemberCapacity = num2;
				}
				else if(num == 2)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					int num3 = source.ReadInt32();
					instance.SearchSetSize = num3;
				}
				else if(num == 3)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					int num4 = source.ReadInt32();
					instance.MaxCoLeaders = num4;
				}
				else if(num == 4)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					string text = source.ReadString();
					if(text != null) instance.CostCurrency = text;
				}
				else if(num == 5)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					int num5 = source.ReadInt32();
					instance.CreationCost = num5;
				}
				else if(num == 6)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					int num6 = source.ReadInt32();
					instance.PremiumImageCost = num6;
				}
				else if(num == 7)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					int num7 = source.ReadInt32();
					instance.MaximumLevel = num7;
				}
				else
				{
					// Unknown field numbers are skipped rather than rejected, so a message
					// carrying extra fields still reads.
					if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
					source.SkipField();
				}
			// An empty message still yields a non-null instance holding default values.
			if(instance == null) ProtoReader.NoteObject(instance = new ClubConfigsDto(), source);
			return instance;
		}
	}
}
