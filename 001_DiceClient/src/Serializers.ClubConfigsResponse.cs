/*
 * Converts Response<ClubConfigsDto> to and from protobuf wire format. Fields 1 to 3 carry the base
 * Response members Error, IsSuccess and Trace. Field 101 carries the Data payload. Error and Data
 * are nested messages, written and read by their own Write and Read overloads between StartSubItem
 * and EndSubItem calls.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Common.Modules.Clubs;
using System;

namespace Dice.Client
{
	public sealed partial class Serializers
	{
		private static void Write(Response<ClubConfigsDto> instance, ProtoWriter dest)
		{
			if(instance.GetType() != typeof(Response<ClubConfigsDto>)) TypeModel.ThrowUnexpectedSubtype(typeof(Response<ClubConfigsDto>), instance.GetType());
			// The cast reaches the base Response members, which are encoded in the low field
			// numbers, apart from the generic Data.
			Error error = ((Response)instance).Error;
			if(error != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				// The token from StartSubItem must be passed back to EndSubItem so the writer can
				// close the nested Error message.
				SubItemToken token = ProtoWriter.StartSubItem(error, dest);
				Write(error, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			bool isSuccess = ((Response)instance).IsSuccess;
			// IsSuccess is written even when false, unlike the nullable fields around it.
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isSuccess, dest);
			string trace = ((Response)instance).Trace;
			if(trace != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(trace, dest);
			}
			ClubConfigsDto data = instance.Data;
			if(data != null)
			{
				ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
				SubItemToken token2 = ProtoWriter.StartSubItem(data, dest);
				Write(data, dest);
				ProtoWriter.EndSubItem(token2, dest);
			}
		}
		
		private static Response<ClubConfigsDto> Read(Response<ClubConfigsDto> instance, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
				if(num == 1)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new Response<ClubConfigsDto>(), source);
					// The current Error is passed in so Read can fill that object rather than
					// always creating a new one.
					Error error = ((Response)instance).Error;
					SubItemToken token = ProtoReader.StartSubItem(source);
					Error error2 = Read(error, source);
					ProtoReader.EndSubItem(token, source);
					Error error3 = error2;
					// The result replaces Error only when it is non-null.
					if(error3 != null) ((Response)instance).Error = error3;
				}
				else if(num == 2)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new Response<ClubConfigsDto>(), source);
					bool isSuccess = source.ReadBoolean();
					((Response)instance).IsSuccess = isSuccess;
				}
				else if(num == 3)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new Response<ClubConfigsDto>(), source);
					string text = source.ReadString();
					if(text != null) ((Response)instance).Trace = text;
				}
				else if(num == 101)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new Response<ClubConfigsDto>(), source);
					// Same pattern as Error: an existing Data object is passed to the nested Read
					// and is replaced only by a non-null result.
					ClubConfigsDto data = instance.Data;
					SubItemToken token2 = ProtoReader.StartSubItem(source);
					ClubConfigsDto clubConfigsDto = Read(data, source);
					ProtoReader.EndSubItem(token2, source);
					ClubConfigsDto clubConfigsDto2 = clubConfigsDto;
					if(clubConfigsDto2 != null) instance.Data = clubConfigsDto2;
				}
				else
				{
					if(instance == null) ProtoReader.NoteObject(instance = new Response<ClubConfigsDto>(), source);
					source.SkipField();
				}
			if(instance == null) ProtoReader.NoteObject(instance = new Response<ClubConfigsDto>(), source);
			return instance;
		}
	}
}
