using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
	/// <summary>
	/// Types that have no precompiled Read/Write here go through protobuf-net's runtime model, built
	/// from the same [ProtoContract]/[ProtoMember] attributes. The message's fields are copied as they
	/// stand between this model's reader or writer and a buffer of the runtime model. Enums go as the
	/// precompiled ones do: Write puts the value in field 1, Read takes the value alone.
	/// </summary>
	public sealed partial class Serializers
	{
		static readonly RuntimeTypeModel runtime = RuntimeTypeModel.Create();
		static readonly HashSet<Type> prepared = new HashSet<Type>();

		/// <summary>
		/// Readies the runtime model for a type, and on first use for every type in the key table,
		/// before any of them is serialized. The precompiled methods write a base class's members
		/// inline with the derived class's own; the runtime model sees inherited members only through
		/// [ProtoInclude]. Where the base has none, its members are added to the derived type, or,
		/// when their field numbers clash with the derived type's own, the derived type becomes a
		/// subtype of the base.
		/// </summary>
		static void Prepare(Type type)
		{
			lock (prepared)
			{
				if (prepared.Count == 0)
				{
					// As the precompiled methods do, zeros and false are written, so a failure stays one.
					runtime.UseImplicitZeroDefaults = false;
					foreach (Type known in knownTypes.Keys)
						Add(known);
				}
				Add(type);
			}
		}

		static void Add(Type type)
		{
			if (type.IsGenericType)
				foreach (Type argument in type.GetGenericArguments())
					Add(argument);
			if (type.IsArray)
				Add(type.GetElementType());
			if (type.IsEnum || !Attribute.IsDefined(type, typeof(ProtoContractAttribute), false) || !prepared.Add(type))
				return;
			MetaType meta = runtime.Add(type, true);
			Type baseType = type.BaseType;
			if (Attribute.IsDefined(baseType, typeof(ProtoContractAttribute), false) && !Attribute.IsDefined(baseType, typeof(ProtoIncludeAttribute), false))
			{
				Add(baseType);
				MetaType baseMeta = runtime[baseType];
				ValueMember[] inherited = baseMeta.GetFields();
				if (Array.Exists(inherited, member => meta[member.FieldNumber] != null))
				{
					int fieldNumber = 100;
					while (baseMeta[fieldNumber] != null || Array.Exists(baseMeta.GetSubtypes(), subtype => subtype.FieldNumber == fieldNumber))
						fieldNumber++;
					baseMeta.AddSubType(fieldNumber, type);
				}
				else
					foreach (ValueMember member in inherited)
					{
						ValueMember added = meta.AddField(member.FieldNumber, member.Member.Name);
						added.DataFormat = member.DataFormat;
						added.IsPacked = member.IsPacked;
					}
			}
			foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				if (member.IsDefined(typeof(ProtoMemberAttribute)))
					Add(member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType);
		}

		static void Write<T>(T obj, ProtoWriter writer)
		{
			if (obj is Enum)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(Convert.ToInt32(obj), writer);
				return;
			}
			Prepare(obj.GetType());
			using (MemoryStream stream = new MemoryStream())
			{
				runtime.Serialize(stream, obj);
				stream.Position = 0;
				using (ProtoReader reader = ProtoReader.Create(stream, runtime, null, -1))
					CopyFields(reader, writer);
			}
		}

		static T Read<T>(T value, ProtoReader reader)
		{
			if (typeof(T).IsEnum)
				return (T)Enum.ToObject(typeof(T), reader.ReadInt32());
			Prepare(typeof(T));
			using (MemoryStream stream = new MemoryStream())
			{
				using (ProtoWriter writer = ProtoWriter.Create(stream, runtime, null))
				{
					CopyFields(reader, writer);
					writer.Close();
				}
				stream.Position = 0;
				return (T)runtime.Deserialize(stream, value, typeof(T));
			}
		}

		static void CopyFields(ProtoReader source, ProtoWriter dest)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
			{
				WireType wireType = source.WireType;
				ProtoWriter.WriteFieldHeader(field, wireType, dest);
				switch (wireType)
				{
					case WireType.Fixed32:
						ProtoWriter.WriteInt32(source.ReadInt32(), dest);
						break;
					case WireType.String:
						ProtoWriter.WriteBytes(ProtoReader.AppendBytes(null, source), dest);
						break;
					case WireType.StartGroup:
						SubItemToken readToken = ProtoReader.StartSubItem(source);
						SubItemToken writeToken = ProtoWriter.StartSubItem(null, dest);
						CopyFields(source, dest);
						ProtoWriter.EndSubItem(writeToken, dest);
						ProtoReader.EndSubItem(readToken, source);
						break;
					default:
						ProtoWriter.WriteInt64(source.ReadInt64(), dest);
						break;
				}
			}
		}
	}
}
