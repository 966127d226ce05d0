/*
 * Converts ClubNewsfeedItemDto to and from protobuf wire format. Id and ItemType are optional
 * strings. Timestamp is always written as a nested BclHelpers DateTime. Params is a string map
 * sent as repeated field 4, with each key and value pair as its own sub-message, encoded by the
 * KeyValuePair Write and Read overloads. Read merges incoming pairs into any dictionary the
 * instance already holds.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common.Modules.ClubNewsfeed;
using System;
using System.Collections.Generic;

namespace Dice.Client
{
	public sealed partial class Serializers
	{
		private static void Write(ClubNewsfeedItemDto instance, ProtoWriter dest)
		{
			if(instance.GetType() != typeof(ClubNewsfeedItemDto)) TypeModel.ThrowUnexpectedSubtype(typeof(ClubNewsfeedItemDto), instance.GetType());
			string id = instance.Id;
			if(id != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(id, dest);
			}
			DateTime timestamp = instance.Timestamp;
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			// Timestamp is written even at its default value, because DateTime cannot be null.
			BclHelpers.WriteDateTime(timestamp, dest);
			string text = instance.ItemType;
			if(text != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(text, dest);
			}
			Dictionary<string, string> params2 = instance.Params;
			if(params2 != null)
			{
				// Each dictionary entry produces one field-4 sub-message, and the entries come out
				// in the dictionary's enumeration order. A null or empty Params writes nothing.
				Dictionary<string, string>.Enumerator enumerator = params2.GetEnumerator();
				while(enumerator.MoveNext())
				{
					KeyValuePair<string, string> keyValuePair = enumerator.Current;
					ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
					// KeyValuePair is a struct, so null is passed as the object for StartSubItem.
					SubItemToken token = ProtoWriter.StartSubItem(null, dest);
					Write(keyValuePair, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
		
		private static ClubNewsfeedItemDto Read(ClubNewsfeedItemDto instance, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
				if(num == 1)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubNewsfeedItemDto(), source);
					string text = source.ReadString();
					if(text != null) instance.Id = text;
				}
				else if(num == 2)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubNewsfeedItemDto(), source);
					DateTime timestamp = BclHelpers.ReadDateTime(source);
					instance.Timestamp = timestamp;
				}
				else if(num == 3)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubNewsfeedItemDto(), source);
					string text2 = source.ReadString();
					if(text2 != null) instance.ItemType = text2;
				}
				else if(num == 4)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubNewsfeedItemDto(), source);
					Dictionary<string, string> dictionary = instance.Params;
					// dictionary2 remembers the original dictionary to decide whether a new one
					// must be assigned afterwards.
					Dictionary<string, string> dictionary2 = dictionary;
					if(dictionary == null) dictionary = new Dictionary<string, string>();
					int field = source.FieldNumber;
					// One pair is read per pass. TryReadFieldHeader keeps the loop going only
					// while the next field is 4 again.
					do
					{
						Dictionary<string, string> dictionary3 = dictionary;
						KeyValuePair<string, string> keyValuePair = default(KeyValuePair<string, string>);
						KeyValuePair<string, string> keyValuePair2 = keyValuePair;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// A default pair is passed in, and the nested Read returns the decoded
						// pair.
						KeyValuePair<string, string> keyValuePair3 = Read(keyValuePair2, source);
						ProtoReader.EndSubItem(token, source);
						((ICollection<KeyValuePair<string, string>>)dictionary3).Add(keyValuePair3);
					} while(source.TryReadFieldHeader(field));
					// When pairs were added to the dictionary already on the instance, no
					// assignment is needed. A newly created dictionary is assigned to Params.
					dictionary2 = (object)dictionary2 == (object)dictionary ? null : dictionary;
					if(dictionary2 != null) instance.Params = dictionary2;
				}
				else
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubNewsfeedItemDto(), source);
					source.SkipField();
				}
			// An empty message still returns a non-null item with default values.
			if(instance == null) ProtoReader.NoteObject(instance = new ClubNewsfeedItemDto(), source);
			return instance;
		}
	}
}
