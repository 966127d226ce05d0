/*
 * Converts client-side inventory, app id, flag map, tournament, disk-cache and game-state objects
 * to and from the protobuf wire format using protobuf-net's ProtoWriter and ProtoReader. Each type
 * has a Write overload and, for most types, a matching Read overload. Write emits members under
 * fixed field numbers. Read walks field headers until the reader returns zero, routes known
 * numbers to members and skips the rest. Nested objects, dictionary entries and tournament
 * standings are framed with StartSubItem/EndSubItem pairs and handed to the overload for their
 * type, so the overloads call one another recursively. Each Read accepts an existing instance to
 * merge into, or null to have one created when the first field arrives.
 */
using System;
using System.Collections.Generic;
using Dice.Client.LocalDtos;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Rejects any runtime subtype and then emits no fields, so an Inventory always contributes
        /// zero bytes of its own to the output.
        /// </summary>
        private static void Write(TorneVik.Client.Services.Inventory value, ProtoWriter writer)
        {
            // Compares exact runtime types rather than using an is-check. A derived instance is
            // therefore reported through ThrowUnexpectedSubtype instead of being written with only
            // the base members, and every Write overload here starts with the same guard.
            if (value.GetType() != typeof(TorneVik.Client.Services.Inventory))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Client.Services.Inventory), value.GetType());
        }

        /// <summary>
        /// Consumes every field of the message and discards it. The only result is that an instance
        /// exists afterwards: either the one passed in or a newly created one.
        /// </summary>
        private static TorneVik.Client.Services.Inventory Read(TorneVik.Client.Services.Inventory value, ProtoReader reader)
        {
            for (int num; (num = reader.ReadFieldHeader()) > 0;)
            {
                // The instance is built before the field is skipped, and NoteObject hands it to
                // the reader right after construction. Every Read overload here follows this same
                // create-then-note order.
                if (value == null)
                {
                    var local = new TorneVik.Client.Services.Inventory();
                    ProtoReader.NoteObject(local, reader);
                    value = local;
                }
                reader.SkipField();
            }
            // Reached when the message held no fields and no instance was supplied, so empty input
            // still yields a non-null Inventory.
            if (value == null)
            {
                var local0 = new TorneVik.Client.Services.Inventory();
                ProtoReader.NoteObject(local0, reader);
                value = local0;
            }
            return value;
        }

        /// <summary>
        /// Quantity is written unconditionally as field 1, so a zero quantity still costs a tag
        /// byte (0x08) and a one-byte varint. CommodityKey is field 6 and is omitted when null.
        /// </summary>
        private static void Write(TorneVik.Client.Services.InventoryItem value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(TorneVik.Client.Services.InventoryItem))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Client.Services.InventoryItem), value.GetType());
            var fieldValue0 = value.Quantity;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue0, writer);
            var fieldValue1 = value.CommodityKey;
            // This early return only skips field 6, which is the last field, so no later member is
            // lost.
            if (fieldValue1 == null) return;
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue1, writer);
        }

        private static TorneVik.Client.Services.InventoryItem Read(TorneVik.Client.Services.InventoryItem value, ProtoReader reader)
        {
            // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
            // loop. Any positive value is the field number of the next field.
            for (int num; (num = reader.ReadFieldHeader()) > 0;)
            {
                switch (num)
                {
                    case 1:
                        {
                            if (value == null)
                            {
                                var local = new TorneVik.Client.Services.InventoryItem();
                                ProtoReader.NoteObject(local, reader);
                                value = local;
                            }
                            // Each occurrence overwrites the previous value, so if field 1 appears
                            // twice in the input the last Quantity wins.
                            int num2 = reader.ReadInt32();
                            value.Quantity = num2;
                            continue;
                        }
                    case 6:
                        {
                            if (value == null)
                            {
                                var local0 = new TorneVik.Client.Services.InventoryItem();
                                ProtoReader.NoteObject(local0, reader);
                                value = local0;
                            }
                            string str = reader.ReadString();
                            // A null string leaves CommodityKey as it was, so merging into an
                            // existing item never clears its key.
                            if (str != null)
                                value.CommodityKey = str;
                            continue;
                        }
                }
                // Field numbers other than 1 and 6 fall out of the switch to here. The item is
                // still created, so input containing only unknown fields returns an instance.
                // SkipField consumes the payload according to its wire type so the next header
                // lines up.
                if (value == null)
                {
                    var local1 = new TorneVik.Client.Services.InventoryItem();
                    ProtoReader.NoteObject(local1, reader);
                    value = local1;
                }
                reader.SkipField();
            }
            if (value == null)
            {
                var local2 = new TorneVik.Client.Services.InventoryItem();
                ProtoReader.NoteObject(local2, reader);
                value = local2;
            }
            return value;
        }

        /// <summary>
        /// Id is emitted as field 1 only when non-null. A null Id produces an empty message, which
        /// reads back as a fresh AppDataId.
        /// </summary>
        private static void Write(TorneVik.Client.Services.AppDataId value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(TorneVik.Client.Services.AppDataId))
                TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Client.Services.AppDataId), value.GetType());
            var fieldValue0 = value.Id;
            if (fieldValue0 == null) return;
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue0, writer);
        }

        private static TorneVik.Client.Services.AppDataId Read(TorneVik.Client.Services.AppDataId value, ProtoReader reader)
        {
            // Only field 1 is known, so an if/else replaces the switch used elsewhere; every other
            // number is skipped.
            for (int num; (num = reader.ReadFieldHeader()) > 0;)
            {
                if (num != 1)
                {
                    if (value == null)
                    {
                        var local0 = new TorneVik.Client.Services.AppDataId();
                        ProtoReader.NoteObject(local0, reader);
                        value = local0;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (value == null)
                    {
                        var local = new TorneVik.Client.Services.AppDataId();
                        ProtoReader.NoteObject(local, reader);
                        value = local;
                    }
                    string str = reader.ReadString();
                    // As with the other string members, a null read result keeps the current Id.
                    if (str != null)
                        value.Id = str;
                }
            }
            if (value == null)
            {
                var local1 = new TorneVik.Client.Services.AppDataId();
                ProtoReader.NoteObject(local1, reader);
                value = local1;
            }
            return value;
        }

        /// <summary>
        /// Each map entry becomes its own occurrence of field 1, holding a length-delimited
        /// sub-message written by the KeyValuePair overload of Write. A map with two flags emits
        /// field 1 twice, in the dictionary's enumeration order.
        /// </summary>
        private static void Write(MaskFlagsContainer value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(MaskFlagsContainer))
                TypeModel.ThrowUnexpectedSubtype(typeof(MaskFlagsContainer), value.GetType());
            var fieldValue0 = value.MaskFlags;
            // A null map writes nothing. Read then leaves MaskFlags as the constructor set it.
            if (fieldValue0 == null) return;
            var dictionary = fieldValue0;
            foreach (KeyValuePair<string, bool> item in dictionary)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // The token returned by StartSubItem must be passed to EndSubItem after the pair
                // is written, so the writer can close the length-delimited block it opened.
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        /// <summary>
        /// Accepts an existing container to merge into. Decoded flag pairs are added to its current
        /// map rather than replacing it.
        /// </summary>
        private static MaskFlagsContainer Read(MaskFlagsContainer value, ProtoReader reader)
        {
            for (int num; (num = reader.ReadFieldHeader()) > 0;)
            {
                if (num != 1)
                {
                    if (value == null)
                    {
                        var local0 = new MaskFlagsContainer();
                        ProtoReader.NoteObject(local0, reader);
                        value = local0;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (value == null)
                    {
                        var local = new MaskFlagsContainer();
                        ProtoReader.NoteObject(local, reader);
                        value = local;
                    }
                    // If the container already has a map, entries are added to it in place;
                    // otherwise a new map is built and assigned at the end. Two worked cases: with
                    // MaskFlags null, two consecutive field 1 entries produce a new map of two
                    // pairs that is then assigned. With MaskFlags already holding one pair, the
                    // same map ends with three pairs and the setter is not called.
                    var maskFlags = value.MaskFlags;
                    var currentValue = maskFlags;
                    if (maskFlags == null)
                        maskFlags = new Dictionary<string, bool>();
                    // TryReadFieldHeader(tag) consumes the next header only if it repeats this
                    // field number. A run of consecutive entries is therefore read in this single
                    // do/while, and a header with a different number ends the run and returns
                    // control to the outer loop.
                    var tag = reader.FieldNumber;
                    do
                    {
                        var collection = maskFlags;
                        KeyValuePair<string, bool> keyValuePair;
                        keyValuePair = default(KeyValuePair<string, bool>);
                        var instance = keyValuePair;
                        var token = ProtoReader.StartSubItem(reader);
                        // Each pair is decoded from a default KeyValuePair by its own Read
                        // overload. The following Add goes through Dictionary.Add, so a key that
                        // appears twice in the input, or that is already in an existing map,
                        // throws ArgumentException instead of overwriting.
                        var pair = Read(instance, reader);
                        ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<string, bool>>)collection).Add(pair);
                    }
                    while (reader.TryReadFieldHeader(tag));
                    // Only a newly created map is assigned back. When the existing map was filled
                    // in place, objA is null and the setter is skipped.
                    var objA = currentValue == maskFlags ? null : maskFlags;
                    if (objA != null)
                        value.MaskFlags = objA;
                }
            }
            if (value == null)
            {
                var local1 = new MaskFlagsContainer();
                ProtoReader.NoteObject(local1, reader);
                value = local1;
            }
            return value;
        }

        /// <summary>
        /// Base TournamentModel members use fields 1 to 5, and the DTO's own members use 101 and
        /// 102, so the two sets of numbers do not collide. Reference members are skipped when null.
        /// LastUpdated is a value type and is always written.
        /// </summary>
        private static void Write(ClientTournamentDto value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(ClientTournamentDto))
                TypeModel.ThrowUnexpectedSubtype(typeof(ClientTournamentDto), value.GetType());
            var fieldValue0 = ((TournamentModel)value).TournamentMetadata;
            if (fieldValue0 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // TournamentMetadata is nested as a length-delimited sub-message and encoded by
                // its own Write overload between the start and end tokens.
                var token = ProtoWriter.StartSubItem(fieldValue0, writer);
                Write(fieldValue0, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var fieldValue1 = ((TournamentModel)value).LeaderboardId;
            if (fieldValue1 != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(fieldValue1, writer);
            }
            var collection = ((TournamentModel)value).Standings;
            if (collection != null)
            {
                var itemCollection1 = collection;
                // Each standing is its own occurrence of field 3, so a list of three standings
                // produces three headers. An empty list writes nothing, and Read then leaves
                // Standings untouched.
                foreach (var fieldValue2 in itemCollection1)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(fieldValue2, writer);
                    Write(fieldValue2, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            var fieldValue3 = ((TournamentModel)value).PlayerData;
            if (fieldValue3 != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                // Player data is framed exactly like the metadata: one sub-message under field 4,
                // written by its own overload.
                var token = ProtoWriter.StartSubItem(fieldValue3, writer);
                Write(fieldValue3, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            var fieldValue4 = ((TournamentModel)value).BuddiesLeaderboardId;
            if (fieldValue4 != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(fieldValue4, writer);
            }
            var fieldValue5 = value.LastUpdated;
            // DateTime values go through BclHelpers as a nested encoding, which is why the header
            // uses the String (length-delimited) wire type rather than Variant.
            ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
            BclHelpers.WriteDateTime(fieldValue5, writer);
            var collection1 = value.GrandPrizeStrings;
            if (collection1 != null)
            {
                var itemCollection1 = collection1;
                // Strings are written unpacked under field 102, one header per element, in list
                // order.
                foreach (var fieldValue2 in itemCollection1)
                {
                    ProtoWriter.WriteFieldHeader(102, WireType.String, writer);
                    ProtoWriter.WriteString(fieldValue2, writer);
                }
            }
        }

        /// <summary>
        /// Uses while/break rather than a for loop but stops on the same condition: a header of 0.
        /// Data from Write decodes correctly only while these case numbers stay equal to the tags
        /// Write uses.
        /// </summary>
        private static ClientTournamentDto Read(ClientTournamentDto value, ProtoReader reader)
        {
            while (true)
            {
                int num;
                if ((num = reader.ReadFieldHeader()) > 0)
                {
                    switch (num)
                    {
                        case 1:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                // The current metadata object is passed in so its Read overload
                                // can merge into it. When the result is null, nothing is assigned;
                                // otherwise the returned object is stored back through the
                                // TournamentModel cast.
                                var tournamentMetadata = ((TournamentModel)value).TournamentMetadata;
                                var token = ProtoReader.StartSubItem(reader);
                                var read = Read(tournamentMetadata, reader);
                                ProtoReader.EndSubItem(token, reader);
                                var metadataModel = read;
                                if (metadataModel == null) continue;
                                ((TournamentModel)value).TournamentMetadata = metadataModel;
                                continue;
                            }

                        case 2:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                string str = reader.ReadString();
                                if (str != null)
                                    ((TournamentModel)value).LeaderboardId = str;
                                continue;
                            }
                        case 3:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                var collection = ((TournamentModel)value).Standings;
                                var currentValue = collection;
                                if (collection == null)
                                    collection = new List<TournamentRankStanding>();
                                // Consecutive field 3 headers are drained by TryReadFieldHeader,
                                // so a block of standings is read in one pass.
                                var tag = reader.FieldNumber;
                                do
                                {
                                    var collection1 = collection;
                                    var token = ProtoReader.StartSubItem(reader);
                                    // Every standing is read into a new instance (null is passed
                                    // in), unlike metadata and player data, which merge into
                                    // existing objects. New standings are appended after any
                                    // already in the list.
                                    var read = Read((TournamentRankStanding)null, reader);
                                    ProtoReader.EndSubItem(token, reader);
                                    var standing = read;
                                    collection1.Add(standing);
                                }
                                while (reader.TryReadFieldHeader(tag));
                                // Same assign-only-if-new rule as the maps: an existing Standings
                                // list is extended in place and not reassigned.
                                var objA = currentValue == collection ? null : collection;
                                if (objA != null)
                                    ((TournamentModel)value).Standings = objA;
                                continue;
                            }
                        case 4:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                var playerData = ((TournamentModel)value).PlayerData;
                                var token = ProtoReader.StartSubItem(reader);
                                // Passing the current PlayerData lets the nested Read merge into
                                // it; a null result leaves the property as it was.
                                var read = Read(playerData, reader);
                                ProtoReader.EndSubItem(token, reader);
                                var playerModel = read;
                                if (playerModel == null) continue;
                                ((TournamentModel)value).PlayerData = playerModel;
                                continue;
                            }
                        case 5:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                string str = reader.ReadString();
                                if (str != null)
                                    ((TournamentModel)value).BuddiesLeaderboardId = str;
                                continue;
                            }
                        case 101:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                // The reader must use the BclHelpers call that matches the nested
                                // DateTime format written at field 101.
                                var dateTime = BclHelpers.ReadDateTime(reader);
                                value.LastUpdated = dateTime;
                                continue;
                            }

                        case 102:
                            {
                                if (value == null)
                                {
                                    var local = new ClientTournamentDto();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                var list = value.GrandPrizeStrings;
                                var currentValue = list;
                                if (list == null)
                                    list = new List<string>();
                                var tag = reader.FieldNumber;
                                do
                                {
                                    // Each string read in the run is appended. With an existing
                                    // list, the new strings follow the old ones rather than
                                    // replacing them.
                                    list.Add(reader.ReadString());
                                }
                                while (reader.TryReadFieldHeader(tag));
                                var objA = currentValue == list ? null : list;
                                if (objA != null)
                                    value.GrandPrizeStrings = objA;
                                continue;
                            }
                    }
                    // Tags other than 1 to 5, 101 and 102 are skipped, so input carrying extra
                    // fields still decodes into the known members.
                    if (value == null)
                    {
                        var local = new ClientTournamentDto();
                        ProtoReader.NoteObject(local, reader);
                        value = local;
                    }
                    reader.SkipField();
                }
                else
                    break;
            }
            if (value == null)
            {
                var local = new ClientTournamentDto();
                ProtoReader.NoteObject(local, reader);
                value = local;
            }
            return value;
        }

        /// <summary>
        /// Writes the cache index as repeated field 1 sub-messages, one per string-keyed entry.
        /// Each pair, including its DiskLRUCacheEntry value, is encoded by the KeyValuePair
        /// overload. A null Entries map writes nothing.
        /// </summary>
        private static void Write(DiskLRUCacheCollection value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(DiskLRUCacheCollection))
                TypeModel.ThrowUnexpectedSubtype(typeof(DiskLRUCacheCollection), value.GetType());
            var fieldValue0 = value.Entries;
            if (fieldValue0 == null) return;
            var dictionary = fieldValue0;
            foreach (KeyValuePair<string, DiskLRUCacheEntry> item in dictionary)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        private static DiskLRUCacheCollection Read(DiskLRUCacheCollection value, ProtoReader reader)
        {
            for (int num; (num = reader.ReadFieldHeader()) > 0;)
            {
                if (num != 1)
                {
                    if (value == null)
                    {
                        var local0 = new DiskLRUCacheCollection();
                        ProtoReader.NoteObject(local0, reader);
                        value = local0;
                    }
                    reader.SkipField();
                }
                else
                {
                    if (value == null)
                    {
                        var local = new DiskLRUCacheCollection();
                        ProtoReader.NoteObject(local, reader);
                        value = local;
                    }
                    // Follows the same merge rule as the flag map. An existing Entries map
                    // receives decoded pairs in place, a missing map is created and assigned, and
                    // a duplicate key throws from Dictionary.Add.
                    var entries = value.Entries;
                    var currentValue = entries;
                    if (entries == null)
                        entries = new Dictionary<string, DiskLRUCacheEntry>();
                    var tag = reader.FieldNumber;
                    do
                    {
                        var collection = entries;
                        KeyValuePair<string, DiskLRUCacheEntry> keyValuePair;
                        keyValuePair = default(KeyValuePair<string, DiskLRUCacheEntry>);
                        var instance = keyValuePair;
                        var token = ProtoReader.StartSubItem(reader);
                        var pair = Read(instance, reader);
                        ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<string, DiskLRUCacheEntry>>)collection).Add(pair);
                    }
                    while (reader.TryReadFieldHeader(tag));
                    var objA = currentValue == entries ? null : entries;
                    if (objA != null)
                        value.Entries = objA;
                }
            }
            if (value == null)
            {
                var local1 = new DiskLRUCacheCollection();
                ProtoReader.NoteObject(local1, reader);
                value = local1;
            }
            return value;
        }

        /// <summary>
        /// Filename is optional, but LastAccessed and Size are always written. Size is an unsigned
        /// varint, so a 1,000-byte size takes two bytes after the field 3 header, because 1000
        /// needs ten bits and each varint byte carries seven.
        /// </summary>
        private static void Write(DiskLRUCacheEntry value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(DiskLRUCacheEntry))
                TypeModel.ThrowUnexpectedSubtype(typeof(DiskLRUCacheEntry), value.GetType());
            var fieldValue0 = value.Filename;
            if (fieldValue0 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(fieldValue0, writer);
            }
            var fieldValue1 = value.LastAccessed;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            BclHelpers.WriteDateTime(fieldValue1, writer);
            var fieldValue2 = value.Size;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteUInt64(fieldValue2, writer);
        }

        private static DiskLRUCacheEntry Read(DiskLRUCacheEntry value, ProtoReader reader)
        {
            while (true)
            {
                int num;
                if ((num = reader.ReadFieldHeader()) > 0)
                {
                    switch (num)
                    {
                        case 1:
                            {
                                if (value == null)
                                {
                                    var local0 = new DiskLRUCacheEntry();
                                    ProtoReader.NoteObject(local0, reader);
                                    value = local0;
                                }
                                // A null filename keeps the current Filename, matching the other
                                // string cases.
                                string str = reader.ReadString();
                                if (str != null)
                                    value.Filename = str;
                                continue;
                            }
                        case 2:
                            {
                                if (value == null)
                                {
                                    var local = new DiskLRUCacheEntry();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                // Decodes the nested DateTime that Write produced with
                                // BclHelpers.WriteDateTime under field 2.
                                var dateTime = BclHelpers.ReadDateTime(reader);
                                value.LastAccessed = dateTime;
                                continue;
                            }
                        case 3:
                            {
                                if (value == null)
                                {
                                    var local = new DiskLRUCacheEntry();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                // ReadUInt64 pairs with WriteUInt64 on the write side, so the full
                                // unsigned range of Size round-trips unchanged.
                                var uint64 = reader.ReadUInt64();
                                value.Size = uint64;
                                continue;
                            }
                    }
                    // Unknown tags fall through to here and are skipped after the entry is ensured
                    // to exist.
                    if (value == null)
                    {
                        var local = new DiskLRUCacheEntry();
                        ProtoReader.NoteObject(local, reader);
                        value = local;
                    }
                    reader.SkipField();
                }
                else
                    break;
            }
            if (value == null)
            {
                var local = new DiskLRUCacheEntry();
                ProtoReader.NoteObject(local, reader);
                value = local;
            }
            return value;
        }

        /// <summary>
        /// GameId is written at field 1 only when present. LastNudgedTime is always written at
        /// field 2, so even a default DateTime produces a header and a nested value.
        /// </summary>
        private static void Write(GameNudgeStatus value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(GameNudgeStatus))
                TypeModel.ThrowUnexpectedSubtype(typeof(GameNudgeStatus), value.GetType());
            var fieldValue0 = value.GameId;
            if (fieldValue0 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(fieldValue0, writer);
            }
            var fieldValue1 = value.LastNudgedTime;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            BclHelpers.WriteDateTime(fieldValue1, writer);
        }

        /// <summary>
        /// Same header loop as the other readers: fields 1 and 2 are assigned, others are skipped,
        /// and an empty message yields a new GameNudgeStatus.
        /// </summary>
        private static GameNudgeStatus Read(GameNudgeStatus value, ProtoReader reader)
        {
            while (true)
            {
                int num;
                if ((num = reader.ReadFieldHeader()) > 0)
                {
                    switch (num)
                    {
                        case 1:
                            {
                                if (value == null)
                                {
                                    var local0 = new GameNudgeStatus();
                                    ProtoReader.NoteObject(local0, reader);
                                    value = local0;
                                }
                                string str = reader.ReadString();
                                if (str != null)
                                    value.GameId = str;
                                continue;
                            }
                        case 2:
                            {
                                if (value == null)
                                {
                                    var local = new GameNudgeStatus();
                                    ProtoReader.NoteObject(local, reader);
                                    value = local;
                                }
                                // Each field 2 occurrence replaces LastNudgedTime, so the last one
                                // in the input wins.
                                var dateTime = BclHelpers.ReadDateTime(reader);
                                value.LastNudgedTime = dateTime;
                                continue;
                            }
                    }
                    if (value == null)
                    {
                        var local = new GameNudgeStatus();
                        ProtoReader.NoteObject(local, reader);
                        value = local;
                    }
                    reader.SkipField();
                }
                else
                    break;
            }
            if (value == null)
            {
                var local = new GameNudgeStatus();
                ProtoReader.NoteObject(local, reader);
                value = local;
            }
            return value;
        }

        /// <summary>
        /// Writes scalar roll state, a nested player and three repeated lists. The lists are
        /// unpacked, so each element gets its own header. For example, currentValues {3, 5} yields
        /// two field 6 entries, each a one-byte tag (0x30) followed by a one-byte varint.
        /// </summary>
        private static void Write(GameRollData value, ProtoWriter writer)
        {
            if (value.GetType() != typeof(GameRollData))
                TypeModel.ThrowUnexpectedSubtype(typeof(GameRollData), value.GetType());
            var fieldValue0 = value.gameId;
            if (fieldValue0 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(fieldValue0, writer);
            }
            // currentRollSequence and didUseBonusRoll are always written, even when zero or false.
            var fieldValue1 = value.currentRollSequence;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue1, writer);
            var fieldValue2 = value.didUseBonusRoll;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(fieldValue2, writer);
            var fieldValue3 = value.player;
            if (fieldValue3 != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                // The player is a nested sub-message under field 4, written by its own overload
                // and omitted when null.
                var token = ProtoWriter.StartSubItem(fieldValue3, writer);
                Write(fieldValue3, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // A null list and an empty list both write nothing, so the two cannot be told apart on
            // the wire.
            var itemCollection1 = value.heldDice;
            if (itemCollection1 != null)
            {
                foreach (var fieldValue4 in itemCollection1)
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(fieldValue4, writer);
                }
            }
            var itemCollection2 = value.currentValues;
            if (itemCollection2 != null)
            {
                foreach (int fieldValue4 in itemCollection2)
                {
                    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(fieldValue4, writer);
                }
            }
            // Boolean flags are written one per header at field 7; each false or true value
            // encodes as a single varint byte.
            var itemCollection3 = value.heldCountedDice;
            if (itemCollection3 != null)
            {
                foreach (bool fieldValue4 in itemCollection3)
                {
                    ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                    ProtoWriter.WriteBoolean(fieldValue4, writer);
                }
            }
            // numDieUsed is the last field and is always written as field 8.
            var fieldValue5 = value.numDieUsed;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(fieldValue5, writer);
        }
    }
}
