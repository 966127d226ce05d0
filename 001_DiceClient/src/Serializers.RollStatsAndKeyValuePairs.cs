/*
 * Reads and writes protobuf-net messages for a roll-statistics document, its per-category stats, a
 * vanity-item equip request, an HTTP status code and a set of key/value pairs used as dictionary
 * entries. Each Write puts field headers and values on a ProtoWriter in field-number order. Each
 * Read loops over field headers from a ProtoReader until it gets zero, switches on the field
 * number and skips numbers it does not know. Dictionaries are sent as repeated length-delimited
 * entries, each nested between StartSubItem and EndSubItem and decoded by the matching pair Read
 * in this class, with the key as field 1 and the value as field 2. Message readers create their
 * target object on first use and register it with NoteObject, while pair readers build a new
 * KeyValuePair from locals at the end.
 */
using System;

namespace Dice.Client
{
  public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Fills a RollCategoriesDocument from the reader, or a new one when obj is null. Field 1 is
    /// TotalPlayed, field 2 is CreationDate and field 3 is the Statistics map, and any other field
    /// is skipped. A message with no fields still returns a new default instance through the check
    /// after the loop.
    /// </summary>
    private static global::TorneVik.Dice.Common.RollCategoriesDocument Read(global::TorneVik.Dice.Common.RollCategoriesDocument obj, global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      // ReadFieldHeader returns 0 at the end of the current message, which ends the loop. Fields
      // may arrive in any order, and a scalar field that appears twice keeps the last value read.
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            // Each branch creates and registers the object before using it, so whichever field
            // comes first builds it and later branches reuse it. NoteObject hands the new instance
            // to the reader as the object now being read.
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoriesDocument()), reader);
            // TotalPlayed is a plain varint. A negative value still decodes, but it takes ten
            // bytes on the wire.
            long totalPlayed = reader.ReadInt64();
            obj.TotalPlayed = totalPlayed;
            break;
          case 2:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoriesDocument()), reader);
            // CreationDate uses the BclHelpers DateTime layout, so the sending side must use
            // BclHelpers.WriteDateTime for the value to round-trip.
            DateTime dateTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
            obj.CreationDate = dateTime;
            break;
          case 3:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoriesDocument()), reader);
            // New entries go into the document's existing dictionary when it has one, so reading
            // into a populated document merges into it rather than replacing it. A null Statistics
            // gets a fresh dictionary.
            System.Collections.Generic.Dictionary<string, global::TorneVik.Dice.Common.RollCategoryStat> statistics = obj.Statistics;
            System.Collections.Generic.Dictionary<string, global::TorneVik.Dice.Common.RollCategoryStat> original = statistics;
            if (statistics == null)
              statistics = new System.Collections.Generic.Dictionary<string, global::TorneVik.Dice.Common.RollCategoryStat>();
            // prefix holds 3, the field number just read. The do-while keeps taking entries as
            // long as the next header is also field 3.
            int prefix = reader.FieldNumber;
            do
            {
              System.Collections.Generic.Dictionary<string, global::TorneVik.Dice.Common.RollCategoryStat> target = statistics;
              System.Collections.Generic.KeyValuePair<string, global::TorneVik.Dice.Common.RollCategoryStat> emptyEntry = new System.Collections.Generic.KeyValuePair<string, global::TorneVik.Dice.Common.RollCategoryStat>();
              System.Collections.Generic.KeyValuePair<string, global::TorneVik.Dice.Common.RollCategoryStat> entry = emptyEntry;
              // StartSubItem limits the reader to this entry's bytes, the pair Read fills a
              // default KeyValuePair from its fields 1 and 2, and EndSubItem moves past the entry.
              // These three calls must stay in this order or the entry's fields leak into the
              // outer message.
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
              System.Collections.Generic.KeyValuePair<string, global::TorneVik.Dice.Common.RollCategoryStat> item = global::Dice.Client.Serializers.Read(entry, reader);
              // The pair is added through ICollection.Add, which on a Dictionary throws
              // ArgumentException for a key already present. A stream that repeats a category key
              // therefore fails instead of overwriting the earlier entry.
              global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
              ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, global::TorneVik.Dice.Common.RollCategoryStat>>) target).Add(item);
            }
            while (reader.TryReadFieldHeader(prefix));
            // Assigning back is needed only when a new dictionary was created above, because an
            // existing one already received the entries in place. If field 3 shows up again after
            // other fields, this case runs again and appends to the same dictionary.
            if ((object) original != (object) statistics)
              obj.Statistics = statistics;
            break;
          default:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoriesDocument()), reader);
            // Unknown field numbers are skipped according to their wire type, so a message that
            // carries extra fields still reads.
            reader.SkipField();
            break;
        }
      // obj is still null here only when the message had no fields at all. The caller then gets a
      // default instance rather than null.
      if (obj == null)
        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoriesDocument()), reader);
      return obj;
    }

    /// <summary>
    /// Writes TimesPlayed as field 1 and TotalPoints as field 2, both as varints and both every
    /// time, even when zero. For example, TimesPlayed 300 becomes header byte 8, which is (1
    /// &lt;&lt; 3) | 0, followed by the varint bytes 0xAC 0x02.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.RollCategoryStat obj, global::ProtoBuf.ProtoWriter writer)
    {
      // Only the exact type is accepted. A subclass instance raises ThrowUnexpectedSubtype, since
      // this writer handles just these two fields.
      if (obj.GetType() != typeof (global::TorneVik.Dice.Common.RollCategoryStat))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::TorneVik.Dice.Common.RollCategoryStat), obj.GetType());
      long timesPlayed = obj.TimesPlayed;
      // The header carries the field number and wire type, and the value follows right after it.
      // The order of these pairs sets the byte layout but not how the data reads back.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt64(timesPlayed, writer);
      long totalPoints = obj.TotalPoints;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt64(totalPoints, writer);
    }

    /// <summary>
    /// Mirrors the writer above: fields 1 and 2 set TimesPlayed and TotalPoints, and other fields
    /// are skipped. A message with no fields still yields a new RollCategoryStat, and a missing
    /// field leaves whatever the object already held.
    /// </summary>
    private static global::TorneVik.Dice.Common.RollCategoryStat Read(global::TorneVik.Dice.Common.RollCategoryStat obj, global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoryStat()), reader);
            // ReadInt64 accepts the varint written by WriteInt64. A field sent twice keeps the
            // later number.
            long timesPlayed = reader.ReadInt64();
            obj.TimesPlayed = timesPlayed;
            break;
          case 2:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoryStat()), reader);
            long totalPoints = reader.ReadInt64();
            obj.TotalPoints = totalPoints;
            break;
          default:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoryStat()), reader);
            reader.SkipField();
            break;
        }
      if (obj == null)
        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.RollCategoryStat()), reader);
      return obj;
    }

    /// <summary>
    /// Writes only CommodityKey, as field 101 with the length-delimited wire type. A null key
    /// writes nothing, which leaves an empty message.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.DiceEquipVanityItemRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
      if (obj.GetType() != typeof (global::TorneVik.Dice.Common.DiceEquipVanityItemRequest))
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::TorneVik.Dice.Common.DiceEquipVanityItemRequest), obj.GetType());
      string commodityKey = obj.CommodityKey;
      if (commodityKey == null)
        return;
      // The header is the varint of (101 << 3) | 2 = 810, which takes the two bytes 0xAA 0x06
      // because the field number is above 15.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.ProtoWriter.WriteString(commodityKey, writer);
    }

    /// <summary>
    /// Reads field 101 into CommodityKey. Because the writer leaves out a null key, an empty
    /// message returns a new request with its key as constructed.
    /// </summary>
    private static global::TorneVik.Dice.Common.DiceEquipVanityItemRequest Read(global::TorneVik.Dice.Common.DiceEquipVanityItemRequest obj, global::ProtoBuf.ProtoReader reader)
    {
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 101:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.DiceEquipVanityItemRequest()), reader);
            string str = reader.ReadString();
            // A null from ReadString leaves the current value as it is rather than overwriting it.
            if (str != null)
              obj.CommodityKey = str;
            break;
          default:
            if (obj == null)
              global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.DiceEquipVanityItemRequest()), reader);
            reader.SkipField();
            break;
        }
      if (obj == null)
        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new global::TorneVik.Dice.Common.DiceEquipVanityItemRequest()), reader);
      return obj;
    }

    /// <summary>
    /// Writes the status code's integer value as varint field 1. For example, 404 becomes header 8
    /// followed by the bytes 0x94 0x03.
    /// </summary>
    private static void Write(System.Net.HttpStatusCode obj, global::ProtoBuf.ProtoWriter writer)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) obj, writer);
    }

    /// <summary>
    /// Reads a single int32 at the current position and casts it without checking that the number
    /// is a defined HttpStatusCode member. The incoming obj is not used.
    /// </summary>
    private static System.Net.HttpStatusCode Read(System.Net.HttpStatusCode obj, global::ProtoBuf.ProtoReader reader)
    {
      return (System.Net.HttpStatusCode) reader.ReadInt32();
    }

    /// <summary>
    /// Writes one entry of a scope-to-type-to-list map: the scope enum as varint field 1, then each
    /// inner dictionary entry as its own length-delimited field 2. A null inner dictionary writes
    /// only the key, and so does an empty one, so both read back with a null value when the reader
    /// starts from a default pair.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementScope, System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>> obj, global::ProtoBuf.ProtoWriter writer)
    {
      global::TorneVik.Common.AchievementScope key = obj.Key;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) key, writer);
      System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> dictionary = obj.Value;
      if (dictionary == null)
        return;
      foreach (System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> objectValue in dictionary)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        // The inner pair is a struct, so null is passed here, whereas the class-valued writers
        // below pass their value object. The nested pair Write for AchievementType keys fills the
        // sub-item.
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) null, writer);
        global::Dice.Client.Serializers.Write(objectValue, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
      }
    }

    /// <summary>
    /// Starts from the incoming pair's key and value, so a field missing from the stream keeps that
    /// value. With a default pair, that means key 0 cast to AchievementScope and a null dictionary.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementScope, System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>> Read(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementScope, System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      global::TorneVik.Common.AchievementScope key = keyValuePair.Key;
      System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> obj = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            // The integer is cast with no range check, so an unlisted number still becomes an
            // AchievementScope value.
            key = (global::TorneVik.Common.AchievementScope) reader.ReadInt32();
            break;
          case 2:
            System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> original = obj;
            if (obj == null)
              obj = new System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>();
            // As in the document reader, prefix is 2, and TryReadFieldHeader keeps taking
            // consecutive field-2 entries. Each one is decoded by the matching pair Read and added
            // with Dictionary rules, which throw on a repeated AchievementType.
            int prefix = reader.FieldNumber;
            do
            {
              System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> target = obj;
              System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> emptyEntry = new System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>();
              System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> entry = emptyEntry;
              global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
              System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>> item = global::Dice.Client.Serializers.Read(entry, reader);
              global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
              ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>>) target).Add(item);
            }
            while (reader.TryReadFieldHeader(prefix));
            // Either branch leaves obj holding the dictionary that received the entries, and that
            // dictionary becomes the pair's value below.
            if (((object) original != (object) obj ? 0 : (original != null ? 1 : 0)) == 0)
              break;
            obj = original;
            break;
          default:
            reader.SkipField();
            break;
        }
      // KeyValuePair is immutable, so the result is a new pair built from the locals instead of a
      // change to the parameter.
      keyValuePair = new System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementScope, System.Collections.Generic.Dictionary<global::TorneVik.Common.AchievementType, System.Collections.Generic.List<global::TorneVik.Common.AchievementWithProgress>>>(key, obj);
      return keyValuePair;
    }

    /// <summary>
    /// Writes the int key as field 1 and, when it is not null, the AchievementProgressDto value as
    /// nested field 2, encoded by its own Write in this class. A null value writes only the key.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto> obj, global::ProtoBuf.ProtoWriter writer)
    {
      int key = obj.Key;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
      global::TorneVik.Common.AchievementProgressDto objectValue = obj.Value;
      if (objectValue == null)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) objectValue, writer);
      global::Dice.Client.Serializers.Write(objectValue, writer);
      global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
    }

    /// <summary>
    /// Field 2 is read into the pair's existing value object if there is one. The result replaces
    /// it only when it is not null, so a null from the nested Read keeps the earlier value.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto> Read(System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      int key = keyValuePair.Key;
      global::TorneVik.Common.AchievementProgressDto obj = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            key = reader.ReadInt32();
            break;
          case 2:
            global::TorneVik.Common.AchievementProgressDto objectValue = obj;
            // StartSubItem and EndSubItem bracket the nested message, so the inner Read stops at
            // its end instead of consuming the outer pair's later fields.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::TorneVik.Common.AchievementProgressDto result;
            result = global::Dice.Client.Serializers.Read(objectValue, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            if (result == null)
              break;
            obj = result;
            break;
          default:
            reader.SkipField();
            break;
        }
      keyValuePair = new System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.AchievementProgressDto>(key, obj);
      return keyValuePair;
    }

    /// <summary>
    /// Both halves of an int-to-int entry are always written as varint fields 1 and 2, zeros
    /// included. For example, the pair (7, -1) writes header 8, byte 7, header 16, and then ten
    /// bytes for -1, because WriteInt32 sign-extends negative numbers.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<int, int> obj, global::ProtoBuf.ProtoWriter writer)
    {
      int key = obj.Key;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
      int num = obj.Value;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
    }

    /// <summary>
    /// A field missing from the stream falls back to the incoming pair's key or value, which is 0
    /// for a default pair. A repeated field keeps the last value read.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<int, int> Read(System.Collections.Generic.KeyValuePair<int, int> obj, global::ProtoBuf.ProtoReader reader)
    {
      int key = obj.Key;
      int num = obj.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            key = reader.ReadInt32();
            break;
          case 2:
            num = reader.ReadInt32();
            break;
          default:
            reader.SkipField();
            break;
        }
      obj = new System.Collections.Generic.KeyValuePair<int, int>(key, num);
      return obj;
    }

    /// <summary>
    /// Same layout as the int pair, with the AchievementType key sent as its underlying integer.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, int> obj, global::ProtoBuf.ProtoWriter writer)
    {
      global::TorneVik.Common.AchievementType key = obj.Key;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32((int) key, writer);
      int num = obj.Value;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
    }

    private static System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, int> Read(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, int> obj, global::ProtoBuf.ProtoReader reader)
    {
      global::TorneVik.Common.AchievementType key = obj.Key;
      int num = obj.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            // The integer is cast back without checking that it names a defined AchievementType
            // member.
            key = (global::TorneVik.Common.AchievementType) reader.ReadInt32();
            break;
          case 2:
            num = reader.ReadInt32();
            break;
          default:
            reader.SkipField();
            break;
        }
      obj = new System.Collections.Generic.KeyValuePair<global::TorneVik.Common.AchievementType, int>(key, num);
      return obj;
    }

    /// <summary>
    /// The DateTime is sent as length-delimited field 2 in BclHelpers layout. BclHelpers writes the
    /// nested message itself, so no StartSubItem pair is needed here.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<int, DateTime> obj, global::ProtoBuf.ProtoWriter writer)
    {
      int key = obj.Key;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
      DateTime dateTime = obj.Value;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.BclHelpers.WriteDateTime(dateTime, writer);
    }

    /// <summary>
    /// When field 2 is absent and the incoming pair is default, the value stays default(DateTime).
    /// The key likewise stays 0.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<int, DateTime> Read(System.Collections.Generic.KeyValuePair<int, DateTime> obj, global::ProtoBuf.ProtoReader reader)
    {
      int key = obj.Key;
      DateTime dateTime = obj.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            key = reader.ReadInt32();
            break;
          case 2:
            dateTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
            break;
          default:
            reader.SkipField();
            break;
        }
      obj = new System.Collections.Generic.KeyValuePair<int, DateTime>(key, dateTime);
      return obj;
    }

    /// <summary>
    /// The SsoType key is mapped member by member to wire numbers 1 through 6 instead of being
    /// cast, so the numbers on the wire do not depend on the enum's underlying values. A key
    /// outside those six members goes to ThrowEnumException.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, DateTime> obj, global::ProtoBuf.ProtoWriter writer)
    {
      // The header is written before the key is checked, so when a key has no mapping the header
      // for field 1 is already in the output when ThrowEnumException is called.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::TorneVik.Common.SsoType key = obj.Key;
      if (key != global::TorneVik.Common.SsoType.Facebook)
      {
        if (key != global::TorneVik.Common.SsoType.Google)
        {
          if (key != global::TorneVik.Common.SsoType.Amazon)
          {
            if (key != global::TorneVik.Common.SsoType.GoogleNew)
            {
              if (key != global::TorneVik.Common.SsoType.GooglePlayGame)
              {
                if (key != global::TorneVik.Common.SsoType.GameCenter)
                  global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) key);
                else
                  global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
              }
              else
                global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            }
            else
              global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
          }
          else
            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
        }
        else
          global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
      }
      else
        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
      // Field 2 always follows, since a DateTime cannot be null.
      DateTime dateTime = obj.Value;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.BclHelpers.WriteDateTime(dateTime, writer);
    }

    /// <summary>
    /// Reverses the key mapping: wire numbers 1 through 7 each select one SsoType member, and any
    /// other number goes to ThrowEnumException. For example, 4 yields the same member that the
    /// writer encodes as 4.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, DateTime> Read(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, DateTime> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      global::TorneVik.Common.SsoType key = keyValuePair.Key;
      DateTime dateTime = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            int ssoValue = reader.ReadInt32();
            switch (ssoValue)
            {
              case 1:
                key = global::TorneVik.Common.SsoType.Facebook;
                break;
              case 2:
                key = global::TorneVik.Common.SsoType.Google;
                break;
              case 3:
                key = global::TorneVik.Common.SsoType.Amazon;
                break;
              case 4:
                key = global::TorneVik.Common.SsoType.GoogleNew;
                break;
              case 5:
                key = global::TorneVik.Common.SsoType.GooglePlayGame;
                break;
              case 6:
                key = global::TorneVik.Common.SsoType.GameCenter;
                break;
              case 7:
                key = global::TorneVik.Common.SsoType.GooglePlaySilent;
                break;
              default:
                reader.ThrowEnumException(typeof (global::TorneVik.Common.SsoType), ssoValue);
                break;
            }
            break;
          case 2:
            // The date is read with BclHelpers to match the writer's layout. A field 2 that
            // appears twice keeps the later date.
            dateTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
            break;
          default:
            reader.SkipField();
            break;
        }
      keyValuePair = new System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, DateTime>(key, dateTime);
      return keyValuePair;
    }

    /// <summary>
    /// Uses the same six-member key mapping as the DateTime variant above. The string value is
    /// field 2 and is left out when null.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string> obj, global::ProtoBuf.ProtoWriter writer)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::TorneVik.Common.SsoType key = obj.Key;
      if (key != global::TorneVik.Common.SsoType.Facebook)
      {
        if (key != global::TorneVik.Common.SsoType.Google)
        {
          if (key != global::TorneVik.Common.SsoType.Amazon)
          {
            if (key != global::TorneVik.Common.SsoType.GoogleNew)
            {
              if (key != global::TorneVik.Common.SsoType.GooglePlayGame)
              {
                if (key != global::TorneVik.Common.SsoType.GameCenter)
                  global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object) key);
                else
                  global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
              }
              else
                global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
            }
            else
              global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
          }
          else
            global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
        }
        else
          global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
      }
      else
        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
      string str = obj.Value;
      if (str == null)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.ProtoWriter.WriteString(str, writer);
    }

    /// <summary>
    /// Combines the seven-way key decoding with a string value. A value left out by the writer
    /// reads back as whatever the pair started with, null for a default pair.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string> Read(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      global::TorneVik.Common.SsoType key = keyValuePair.Key;
      string str1 = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            int ssoValue = reader.ReadInt32();
            switch (ssoValue)
            {
              case 1:
                key = global::TorneVik.Common.SsoType.Facebook;
                break;
              case 2:
                key = global::TorneVik.Common.SsoType.Google;
                break;
              case 3:
                key = global::TorneVik.Common.SsoType.Amazon;
                break;
              case 4:
                key = global::TorneVik.Common.SsoType.GoogleNew;
                break;
              case 5:
                key = global::TorneVik.Common.SsoType.GooglePlayGame;
                break;
              case 6:
                key = global::TorneVik.Common.SsoType.GameCenter;
                break;
              case 7:
                key = global::TorneVik.Common.SsoType.GooglePlaySilent;
                break;
              default:
                reader.ThrowEnumException(typeof (global::TorneVik.Common.SsoType), ssoValue);
                break;
            }
            break;
          case 2:
            // Only a non-null string replaces the starting value.
            string str2 = reader.ReadString();
            if (str2 == null)
              break;
            str1 = str2;
            break;
          default:
            reader.SkipField();
            break;
        }
      keyValuePair = new System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string>(key, str1);
      return keyValuePair;
    }

    /// <summary>
    /// Each string half is written only when it is not null. A pair with a null key writes only
    /// field 2, and a pair with both halves null writes an empty entry.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<string, string> obj, global::ProtoBuf.ProtoWriter writer)
    {
      string key = obj.Key;
      if (key != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(key, writer);
      }
      string str = obj.Value;
      if (str == null)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.ProtoWriter.WriteString(str, writer);
    }

    /// <summary>
    /// Reads string field 1 as the key and string field 2 as the value. A half that is absent keeps
    /// the incoming pair's value.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<string, string> Read(System.Collections.Generic.KeyValuePair<string, string> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      string key = keyValuePair.Key;
      string str1 = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          // continue jumps straight to the while loop's next header read, which has the same
          // effect as break in the other readers.
          case 1:
            string str2 = reader.ReadString();
            if (str2 == null)
              continue;
            key = str2;
            continue;
          case 2:
            string str3 = reader.ReadString();
            if (str3 == null)
              continue;
            str1 = str3;
            continue;
          default:
            reader.SkipField();
            continue;
        }
      keyValuePair = new System.Collections.Generic.KeyValuePair<string, string>(key, str1);
      return keyValuePair;
    }

    /// <summary>
    /// Writes the string key as field 1 when it is not null, then the BuffDto as nested field 2
    /// when it is not null, encoded by BuffDto's Write in this class.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<string, global::TorneVik.Common.Modules.Buffs.BuffDto> obj, global::ProtoBuf.ProtoWriter writer)
    {
      string key = obj.Key;
      if (key != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(key, writer);
      }
      global::TorneVik.Common.Modules.Buffs.BuffDto objectValue = obj.Value;
      if (objectValue == null)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) objectValue, writer);
      global::Dice.Client.Serializers.Write(objectValue, writer);
      global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
    }

    /// <summary>
    /// Rebuilds a string-to-BuffDto entry. The key and the nested value each replace the starting
    /// values only when the reader returns non-null.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<string, global::TorneVik.Common.Modules.Buffs.BuffDto> Read(System.Collections.Generic.KeyValuePair<string, global::TorneVik.Common.Modules.Buffs.BuffDto> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      string key = keyValuePair.Key;
      global::TorneVik.Common.Modules.Buffs.BuffDto obj = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            string str = reader.ReadString();
            if (str == null)
              continue;
            key = str;
            continue;
          case 2:
            global::TorneVik.Common.Modules.Buffs.BuffDto objectValue = obj;
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::TorneVik.Common.Modules.Buffs.BuffDto result;
            result = global::Dice.Client.Serializers.Read(objectValue, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            // A null result keeps the value the pair started with. Here break leaves the switch,
            // and the while loop then reads the next header.
            if (result == null)
              break;
            obj = result;
            break;
          default:
            reader.SkipField();
            break;
        }
      keyValuePair = new System.Collections.Generic.KeyValuePair<string, global::TorneVik.Common.Modules.Buffs.BuffDto>(key, obj);
      return keyValuePair;
    }

    /// <summary>
    /// Writes the int key as varint field 1 and, when it is not null, the ClubLevelDto as nested
    /// field 2 through its own Write in this class. A null value writes only the key.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.Modules.Clubs.ClubLevelDto> obj, global::ProtoBuf.ProtoWriter writer)
    {
      int key = obj.Key;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(key, writer);
      global::TorneVik.Common.Modules.Clubs.ClubLevelDto objectValue = obj.Value;
      if (objectValue == null)
        return;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object) objectValue, writer);
      global::Dice.Client.Serializers.Write(objectValue, writer);
      global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
    }

    /// <summary>
    /// Rebuilds an int-to-ClubLevelDto entry. The nested value is read into the pair's existing
    /// object, if there is one, and replaces it only when the result is not null.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.Modules.Clubs.ClubLevelDto> Read(System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.Modules.Clubs.ClubLevelDto> keyValuePair, global::ProtoBuf.ProtoReader reader)
    {
      int key = keyValuePair.Key;
      global::TorneVik.Common.Modules.Clubs.ClubLevelDto obj = keyValuePair.Value;
      int fieldNumber;
      while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        switch (fieldNumber)
        {
          case 1:
            key = reader.ReadInt32();
            break;
          case 2:
            global::TorneVik.Common.Modules.Clubs.ClubLevelDto objectValue = obj;
            // The sub-item bracket keeps the ClubLevelDto reader inside its own length-delimited
            // bytes, so any later key field is still seen by this loop.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::TorneVik.Common.Modules.Clubs.ClubLevelDto result;
            result = global::Dice.Client.Serializers.Read(objectValue, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
            if (result == null)
              break;
            obj = result;
            break;
          default:
            reader.SkipField();
            break;
        }
      keyValuePair = new System.Collections.Generic.KeyValuePair<int, global::TorneVik.Common.Modules.Clubs.ClubLevelDto>(key, obj);
      return keyValuePair;
    }
  }
}
