/*
 * Converts several recommended-card configuration objects to and from the protobuf wire format, as
 * members of a protobuf-net TypeModel. Each Write method checks for an exact runtime type and then
 * emits every populated member under a fixed field number. Each Read method loops over field
 * headers, dispatches on the field number, and skips numbers it does not know. The object being
 * read is created on the first field, and lists and dictionaries are appended to in place rather
 * than replaced. Map entries are nested sub-messages handled by the KeyValuePair overloads of Read
 * and Write in this class, always between a StartSubItem and EndSubItem pair.
 */
#pragma warning disable CS0618, CS0612, CS1591, CS1587
#pragma warning disable CS0219
#pragma warning disable CS0169, CS0414
#pragma warning disable IDE0059
#pragma warning disable IDE0079
namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges the fields of the current message or sub-item into value, creating an instance
        /// only when value is null. Fields 1 and 2 add to any lists already on the object rather
        /// than replacing them, so reading into a populated object accumulates elements.
        /// </summary>
        private static global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto Read(global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 once the message or enclosing sub-item is exhausted, which
            // ends the loop; each positive field number is dispatched to its case below.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // The target is created on the first field seen and passed to NoteObject,
                        // so the reader is told about the instance as soon as it exists and before
                        // its members are filled.
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        var priorityTowers = value.PriorityTowers;
                        // The snapshot holds the list that was on the object before reading, so
                        // the code can tell afterwards whether a fresh list had to be created.
                        var priorityTowersSnapshot = priorityTowers;
                        if (priorityTowers == null) priorityTowers = new global::System.Collections.Generic.List<int>();
                        // Both encodings of a repeated int32 are accepted. A length-delimited wire
                        // type means the packed form, where one header is followed by a byte
                        // length and then back-to-back varints.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var tail = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue stays true until the bytes claimed by the packed length
                            // are used up. For example, a packed payload holding the varints 1, 2
                            // and 3 adds three elements and then stops.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                priorityTowers.Add(source.ReadInt32());
                            }
                            // EndSubItem needs the token from the matching StartSubItem. It
                            // restores the outer message bounds, so the outer loop resumes right
                            // after the packed block.
                            global::ProtoBuf.ProtoReader.EndSubItem(tail, source);
                        }
                        else
                        {
                            // Unpacked form: the outer loop already consumed the first header, so
                            // the first value is read before any header check, and the field
                            // number is kept to match the headers that follow.
                            var subfieldNumber = source.FieldNumber;
                            // TryReadFieldHeader consumes the next header only when it carries the
                            // same field number. A different number is left in place for the outer
                            // ReadFieldHeader, so other fields between elements still reach their
                            // own case.
                            do
                            {
                                priorityTowers.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(subfieldNumber));
                        }
                        // When the existing list was reused, the items went into it in place and
                        // no setter call is needed; only a list created here is assigned back.
                        // Example: PriorityTowers already [4] and incoming 1, 2 gives [4, 1, 2]
                        // with no assignment, while a null property gets a new [1, 2] assigned.
                        priorityTowersSnapshot = (object)priorityTowers == (object)priorityTowersSnapshot ? null : priorityTowers;
                        if (priorityTowersSnapshot != null) value.PriorityTowers = priorityTowersSnapshot;
                        break;
                    case 2:
                        // Field 2 repeats the field 1 handling: both packed and unpacked input,
                        // and the same append-in-place rule, this time into HiddenTowers.
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        var hiddenTowers = value.HiddenTowers;
                        var hiddenTowersSnapshot = hiddenTowers;
                        if (hiddenTowers == null) hiddenTowers = new global::System.Collections.Generic.List<int>();
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var tail = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                hiddenTowers.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(tail, source);
                        }
                        else
                        {
                            var subfieldNumber = source.FieldNumber;
                            do
                            {
                                hiddenTowers.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(subfieldNumber));
                        }
                        // The setter for HiddenTowers runs only when the property was null on
                        // entry and a new list was built here.
                        hiddenTowersSnapshot = (object)hiddenTowers == (object)hiddenTowersSnapshot ? null : hiddenTowers;
                        if (hiddenTowersSnapshot != null) value.HiddenTowers = hiddenTowersSnapshot;
                        break;
                    default:
                        // Unknown field numbers are skipped according to their wire type, so input
                        // carrying extra fields still reads. The object is still created, so a
                        // message holding only unknown fields yields an instance.
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            // An empty message never enters the loop; this line makes sure the method never
            // returns null, even when the sub-item has no content.
            if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }
        /// <summary>
        /// Writes PriorityTiers as field 1 and HiddenTiers as field 2. A null or empty list emits
        /// nothing, so on reading the property is left as it was.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto value, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact DTO type is accepted. A derived runtime type makes
            // ThrowUnexpectedSubtype raise instead of being written with only the fields listed
            // here.
            if (value.GetType() != typeof(global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto), value.GetType());
            var priorityTiers = value.PriorityTiers;
            if (priorityTiers != null)
            {
                foreach (int item in priorityTiers)
                {
                    // One Variant header per element produces the unpacked encoding, which the
                    // matching Read handles in its else branch; a list [7, 9] becomes two separate
                    // field-1 entries.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
                }
            }
            var hiddenTiers = value.HiddenTiers;
            if (hiddenTiers != null)
            {
                foreach (int item in hiddenTiers)
                {
                    // HiddenTiers uses the same per-element layout under field number 2.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
                }
            }
        }
        /// <summary>
        /// Reads PriorityTiers from field 1 and HiddenTiers from field 2, using the same scheme as
        /// the tower reader. It accepts packed data as well as the unpacked form that the Write
        /// above produces.
        /// </summary>
        private static global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto Read(global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        // The object is created and noted on the first field, so later cases and
                        // the final check see a non-null value.
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        var priorityTiers = value.PriorityTiers;
                        var priorityTiersSnapshot = priorityTiers;
                        if (priorityTiers == null) priorityTiers = new global::System.Collections.Generic.List<int>();
                        // A length-delimited wire type on field 1 means a packed block of varints;
                        // any other wire type is taken as a single unpacked element.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var tail = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Packed elements are read until the block's declared length is
                            // reached; an empty packed block adds nothing but still leaves a list
                            // to assign if the property was null.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                priorityTiers.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(tail, source);
                        }
                        else
                        {
                            // The header for the first unpacked element was already consumed by
                            // the outer loop, so the value is read first and only later headers
                            // are matched against this number.
                            var subfieldNumber = source.FieldNumber;
                            do
                            {
                                priorityTiers.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(subfieldNumber));
                        }
                        // Only a list created because PriorityTiers was null is assigned back;
                        // otherwise the elements already went into the caller's list.
                        priorityTiersSnapshot = (object)priorityTiers == (object)priorityTiersSnapshot ? null : priorityTiers;
                        if (priorityTiersSnapshot != null) value.PriorityTiers = priorityTiersSnapshot;
                        break;
                    case 2:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        var hiddenTiers = value.HiddenTiers;
                        var hiddenTiersSnapshot = hiddenTiers;
                        if (hiddenTiers == null) hiddenTiers = new global::System.Collections.Generic.List<int>();
                        // Field 2 follows the same packed or unpacked choice, this time into
                        // HiddenTiers.
                        if (source.WireType == global::ProtoBuf.WireType.String)
                        {
                            var tail = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                            {
                                hiddenTiers.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(tail, source);
                        }
                        else
                        {
                            var subfieldNumber = source.FieldNumber;
                            do
                            {
                                hiddenTiers.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(subfieldNumber));
                        }
                        // As with field 1, HiddenTiers is set only when a new list replaced a null
                        // property.
                        hiddenTiersSnapshot = (object)hiddenTiers == (object)hiddenTiersSnapshot ? null : hiddenTiers;
                        if (hiddenTiersSnapshot != null) value.HiddenTiers = hiddenTiersSnapshot;
                        break;
                    default:
                        // Unrecognised fields are skipped without failing; the instance is still
                        // created so the result is never null.
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            // Guarantees an instance even when the sub-item held no fields at all.
            if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }
        /// <summary>
        /// Writes DeckRefreshMinutes as field 1 and five dictionaries as fields 2 to 6. Each
        /// dictionary entry becomes a length-delimited sub-message written by the KeyValuePair
        /// overload of Write.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto), value.GetType());
            var deckRefreshMinutes = value.DeckRefreshMinutes;
            // Field 1 is written unconditionally, so a value of 0 still costs a header and a
            // varint on the wire.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(deckRefreshMinutes, dest);
            var cooldownMinutes = value.CooldownMinutes;
            if (cooldownMinutes != null)
            {
                // A map is encoded as a repeated field: each entry gets its own field-2 header, so
                // a dictionary with three keys produces three sub-messages, and an empty or null
                // dictionary produces none.
                foreach (System.Collections.Generic.KeyValuePair<string,int> item in cooldownMinutes)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem returns a token that EndSubItem needs to complete the length
                    // prefix. The entry must be written between the two calls, and the pair must
                    // stay together and in this order.
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            var cooldownThresholds = value.CooldownThresholds;
            if (cooldownThresholds != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string,int> item in cooldownThresholds)
                {
                    // CooldownThresholds is written the same way under field number 3.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            var randomCards = value.RandomCards;
            if (randomCards != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string,int> item in randomCards)
                {
                    // RandomCards is written the same way under field number 4.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            var fixedCards = value.FixedCards;
            if (fixedCards != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<int,string> item in fixedCards)
                {
                    // FixedCards has int keys and string values, the reverse of the other maps, so
                    // its entries go through the KeyValuePair<int,string> overload.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
            var backfillWeights = value.BackfillWeights;
            if (backfillWeights != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string,int> item in backfillWeights)
                {
                    // BackfillWeights is written the same way under field number 6.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }
        /// <summary>
        /// Fills the general config from fields 1 to 6. Maps are merged into any dictionaries
        /// already on value, and there is no packed branch because each map entry always arrives as
        /// a length-delimited sub-message.
        /// </summary>
        private static global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto Read(global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
                switch (fieldNumber)
                {
                    case 1:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // A later field 1 overwrites an earlier one, so the last value in the
                        // stream wins.
                        var deckRefreshMinutes = source.ReadInt32();
                        value.DeckRefreshMinutes = deckRefreshMinutes;
                        break;
                    case 2:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        var cooldownMinutes = value.CooldownMinutes;
                        var cooldownMinutesSnapshot = cooldownMinutes;
                        // A Dictionary is created only when the property is null; an existing
                        // dictionary receives the new entries alongside its current ones.
                        if (cooldownMinutes == null) cooldownMinutes = new global::System.Collections.Generic.Dictionary<string, int>();
                        // subfieldNumber is scoped to the whole switch block, so it is declared
                        // here and reassigned in cases 3 to 6; each case sets it itself because
                        // only the matching case runs.
                        var subfieldNumber = source.FieldNumber;
                        do
                        {
                            // Each entry is its own sub-message. The token bounds the read so the
                            // KeyValuePair reader stops at the entry's end, starting from
                            // default(KeyValuePair), whose key is null and value 0.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var entry = Read(default(System.Collections.Generic.KeyValuePair<string, int>), source);
                            // Adding through ICollection<KeyValuePair> inserts the entry as a
                            // pair; on a Dictionary this throws ArgumentException when the key is
                            // already present, so a repeated key in the stream or one already in
                            // the existing dictionary fails instead of overwriting.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((global::System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, int>>)cooldownMinutes).Add(entry);
                        } while (source.TryReadFieldHeader(subfieldNumber));
                        // As with the lists, the property setter runs only when a new dictionary
                        // was created for a null property.
                        cooldownMinutesSnapshot = (object)cooldownMinutes == (object)cooldownMinutesSnapshot ? null : cooldownMinutes;
                        if (cooldownMinutesSnapshot != null) value.CooldownMinutes = cooldownMinutesSnapshot;
                        break;
                    case 3:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Field 3 follows the same entry-by-entry pattern into CooldownThresholds.
                        var cooldownThresholds = value.CooldownThresholds;
                        var cooldownThresholdsSnapshot = cooldownThresholds;
                        if (cooldownThresholds == null) cooldownThresholds = new global::System.Collections.Generic.Dictionary<string, int>();
                        subfieldNumber = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var entry = Read(default(System.Collections.Generic.KeyValuePair<string, int>), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((global::System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, int>>)cooldownThresholds).Add(entry);
                        } while (source.TryReadFieldHeader(subfieldNumber));
                        cooldownThresholdsSnapshot = (object)cooldownThresholds == (object)cooldownThresholdsSnapshot ? null : cooldownThresholds;
                        if (cooldownThresholdsSnapshot != null) value.CooldownThresholds = cooldownThresholdsSnapshot;
                        break;
                    case 4:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Field 4 fills RandomCards the same way.
                        var randomCards = value.RandomCards;
                        var randomCardsSnapshot = randomCards;
                        if (randomCards == null) randomCards = new global::System.Collections.Generic.Dictionary<string, int>();
                        subfieldNumber = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var entry = Read(default(System.Collections.Generic.KeyValuePair<string, int>), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((global::System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, int>>)randomCards).Add(entry);
                        } while (source.TryReadFieldHeader(subfieldNumber));
                        randomCardsSnapshot = (object)randomCards == (object)randomCardsSnapshot ? null : randomCards;
                        if (randomCardsSnapshot != null) value.RandomCards = randomCardsSnapshot;
                        break;
                    case 5:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        var fixedCards = value.FixedCards;
                        var fixedCardsSnapshot = fixedCards;
                        // FixedCards is created as Dictionary<int, string>, and its entries are
                        // read through the int-keyed KeyValuePair reader.
                        if (fixedCards == null) fixedCards = new global::System.Collections.Generic.Dictionary<int, string>();
                        subfieldNumber = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var entry = Read(default(System.Collections.Generic.KeyValuePair<int, string>), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((global::System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, string>>)fixedCards).Add(entry);
                        } while (source.TryReadFieldHeader(subfieldNumber));
                        fixedCardsSnapshot = (object)fixedCards == (object)fixedCardsSnapshot ? null : fixedCards;
                        if (fixedCardsSnapshot != null) value.FixedCards = fixedCardsSnapshot;
                        break;
                    case 6:
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Field 6 fills BackfillWeights the same way.
                        var backfillWeights = value.BackfillWeights;
                        var backfillWeightsSnapshot = backfillWeights;
                        if (backfillWeights == null) backfillWeights = new global::System.Collections.Generic.Dictionary<string, int>();
                        subfieldNumber = source.FieldNumber;
                        do
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var entry = Read(default(System.Collections.Generic.KeyValuePair<string, int>), source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            ((global::System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, int>>)backfillWeights).Add(entry);
                        } while (source.TryReadFieldHeader(subfieldNumber));
                        backfillWeightsSnapshot = (object)backfillWeights == (object)backfillWeightsSnapshot ? null : backfillWeights;
                        if (backfillWeightsSnapshot != null) value.BackfillWeights = backfillWeightsSnapshot;
                        break;
                    default:
                        // Unknown fields are skipped, and the instance is still created so a
                        // message holding only unknown fields yields a default config.
                        if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            // An empty message leaves DeckRefreshMinutes at its default and all maps as the
            // constructor set them.
            if (value == null) { value = new global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }
        /// <summary>
        /// Writes two string lists as fields 1 and 3 and two TournamentType lists as fields 2 and
        /// 4, each element under its own header; null lists are skipped entirely.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto value, global::ProtoBuf.ProtoWriter dest)
        {
            if (value.GetType() != typeof(global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto), value.GetType());
            var priorityTournamentIds = value.PriorityTournamentIds;
            if (priorityTournamentIds != null)
            {
                foreach (string item in priorityTournamentIds)
                {
                    // Strings use the length-delimited wire type, one header per id, so an empty
                    // list emits nothing.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                }
            }
            var priorityTournamentTypes = value.PriorityTournamentTypes;
            if (priorityTournamentTypes != null)
            {
                foreach (TorneVik.Common.TournamentType item in priorityTournamentTypes)
                {
                    // The header is written before the switch, which then maps the enum member to
                    // a fixed number; the wire value comes from this table, not from a cast of the
                    // enum.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    switch (item)
                    {
                        // Wire values run 0 to 3 and then 5 to 12; no member here writes 4, and
                        // any reader must use the same table for values to round-trip.
                        case global::TorneVik.Common.TournamentType.Unknown:
                            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Daily:
                            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Weekly:
                            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Monthly:
                            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                            break;
                        // Example: a list [Daily, Premium] emits two field-2 entries carrying the
                        // varints 1 and 5.
                        case global::TorneVik.Common.TournamentType.Premium:
                            global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.BigTop:
                            global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Deluxe:
                            global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.FreeDaily:
                            global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.FreemiumDaily:
                            global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.HSPremiumTier:
                            global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.PremiumSitAndGo:
                            global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Pro:
                            global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                            break;
                        default:
                            // Any TournamentType value not listed, such as a number cast to the
                            // enum, reaches ThrowEnumException; the field header has already been
                            // emitted by then, so dest holds an unfinished field when it throws.
                            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                            break;
                    }
                }
            }
            var hiddenTournamentIds = value.HiddenTournamentIds;
            if (hiddenTournamentIds != null)
            {
                foreach (string item in hiddenTournamentIds)
                {
                    // Hidden tournament ids are written as field 3, with the same per-item layout
                    // as field 1.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(item, dest);
                }
            }
            var hiddenTournamentTypes = value.HiddenTournamentTypes;
            if (hiddenTournamentTypes != null)
            {
                foreach (TorneVik.Common.TournamentType item in hiddenTournamentTypes)
                {
                    // HiddenTournamentTypes uses the same table under field number 4, so both
                    // switches must be changed together when a member is added.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                    switch (item)
                    {
                        case global::TorneVik.Common.TournamentType.Unknown:
                            global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Daily:
                            global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Weekly:
                            global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Monthly:
                            global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Premium:
                            global::ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.BigTop:
                            global::ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Deluxe:
                            global::ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.FreeDaily:
                            global::ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.FreemiumDaily:
                            global::ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.HSPremiumTier:
                            global::ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.PremiumSitAndGo:
                            global::ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                            break;
                        case global::TorneVik.Common.TournamentType.Pro:
                            global::ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                            break;
                        default:
                            // Unlisted values fail here in the same way as for field 2.
                            global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, item);
                            break;
                    }
                }
            }
        }
    }
}
#pragma warning restore CS0618, CS0612, CS1591, CS1587
#pragma warning restore CS0219
#pragma warning restore CS0169, CS0414
#pragma warning restore IDE0059
#pragma warning restore IDE0079
