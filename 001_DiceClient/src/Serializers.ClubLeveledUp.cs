/*
 * Converts ClubLeveledUp to and from protobuf wire format. It has a single varint field 1 holding
 * Level, and Read skips any other field.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common.Clubs.PusherEvents;

namespace Dice.Client
{
	public sealed partial class Serializers
	{
		private static void Write(ClubLeveledUp instance, ProtoWriter dest)
		{
			if(instance.GetType() != typeof(ClubLeveledUp)) TypeModel.ThrowUnexpectedSubtype(typeof(ClubLeveledUp), instance.GetType());
			int level = instance.Level;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(level, dest);
		}
		
		private static ClubLeveledUp Read(ClubLeveledUp instance, ProtoReader source)
		{
			int num;
			while((num = source.ReadFieldHeader()) > 0)
				if(num == 1)
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubLeveledUp(), source);
					int num2 = source.ReadInt32();
					// If field 1 appears more than once, the last value read wins.
					instance.Level = num2;
				}
				else
				{
					if(instance == null) ProtoReader.NoteObject(instance = new ClubLeveledUp(), source);
					source.SkipField();
				}
			// A message with no fields yields an instance with Level at its default.
			if(instance == null) ProtoReader.NoteObject(instance = new ClubLeveledUp(), source);
			return instance;
		}
	}
}
