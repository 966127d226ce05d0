using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Builds or fills a TournamentTicketDto from the fields of one message. When obj is null,
        /// the instance is created as soon as the first field is seen. When a caller passes an
        /// existing object, the read merges into it. Fields may arrive in any order, and a later
        /// copy of a scalar field overwrites the earlier value.
        /// </summary>
        private static TournamentTicketDto Read(TournamentTicketDto obj, ProtoReader source)
        {
            // ReadFieldHeader gives 0 once the current message or sub-item is used up, which ends
            // the loop. Inside the loop every case has to consume the payload of its field,
            // because the next pass expects the stream to sit on a header.
            while (source.ReadFieldHeader() > 0)
            {
                // The dispatch uses only the field number, and decoding the payload is left to the
                // read call in each case, so fields 1 and 2 expect length-delimited strings and
                // fields 3 to 5 expect varints.
                switch (source.FieldNumber)
                {
                    case 1:
                        // Every case repeats the lazy creation because any field number can be the
                        // first one in the stream.
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            // The new instance is registered with the reader before any of its
                            // fields are read, as at every creation point in this file.
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // A null result leaves the current Id untouched rather than clearing it.
                        var str = source.ReadString();
                        if (str != null)
                            obj.Id = str;
                        // continue returns to the while loop for the next header, so nothing after
                        // the switch runs until the stream is exhausted.
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        var str2 = source.ReadString();
                        if (str2 != null)
                            obj.TournamentId = str2;
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // Game goes through no table: whatever int32 is on the wire, negatives
                        // included, is stored unchanged, and a repeated field 3 keeps the last
                        // value.
                        obj.Game = source.ReadInt32();
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // The raw varint is translated through the table below rather than cast,
                        // so for example 10 becomes HSPremiumTier and 12 becomes Pro. Twelve
                        // numbers are accepted in all: 0 to 3 and 5 to 12.
                        var num1 = source.ReadInt32();
                        TournamentType? nullable1;
                        // Wire numbers are mapped by hand, so reordering or renumbering the
                        // TournamentType members does not change the format. Only the six numbers
                        // 0 to 5 are accepted, and they must match the mapping in both writers.
                        switch (num1)
                        {
                            case 0:
                                nullable1 = TournamentType.Unknown;
                                break;
                            case 1:
                                nullable1 = TournamentType.Daily;
                                break;
                            case 2:
                                nullable1 = TournamentType.Weekly;
                                break;
                            case 3:
                                nullable1 = TournamentType.Monthly;
                                break;
                            // There is no case for 4, so after Monthly at 3 the numbering resumes
                            // at 5 with Premium. A 4 read from the stream reaches the default
                            // branch like any unlisted number.
                            case 5:
                                nullable1 = TournamentType.Premium;
                                break;
                            case 6:
                                nullable1 = TournamentType.BigTop;
                                break;
                            case 7:
                                nullable1 = TournamentType.Deluxe;
                                break;
                            case 8:
                                nullable1 = TournamentType.FreeDaily;
                                break;
                            case 9:
                                nullable1 = TournamentType.FreemiumDaily;
                                break;
                            case 10:
                                nullable1 = TournamentType.HSPremiumTier;
                                break;
                            case 11:
                                nullable1 = TournamentType.PremiumSitAndGo;
                                break;
                            case 12:
                                nullable1 = TournamentType.Pro;
                                break;
                            default:
                                // Any other number, such as 6, is rejected rather than stored as
                                // an unnamed enum value.
                                source.ThrowEnumException(typeof (TournamentType), num1);
                                // Leaving through continue stops nullable1 from being used
                                // unassigned on this path.
                                continue;
                        }
                        // The local is nullable, so a present field 4 always leaves TournamentType
                        // holding a value. A message without field 4 leaves the property as
                        // constructed or as merged.
                        obj.TournamentType = nullable1;
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // Sub-type numbers use their own four-entry table: 0 Unknown, 1 Standard,
                        // 2 Championship and 3 Free. A 4 or any negative number is refused by the
                        // default branch.
                        var num2 = source.ReadInt32();
                        TournamentSubType? nullable2;
                        // Only 0 to 2 are valid sub-type numbers. Keep them in step with the
                        // TournamentsFilter writer and reader.
                        switch (num2)
                        {
                            case 0:
                                nullable2 = TournamentSubType.Unknown;
                                break;
                            case 1:
                                nullable2 = TournamentSubType.Standard;
                                break;
                            case 2:
                                nullable2 = TournamentSubType.Championship;
                                break;
                            // Free at 3 is the highest accepted sub-type number here, and the
                            // TournamentsFilter writer and reader use the same 0 to 3 mapping.
                            case 3:
                                nullable2 = TournamentSubType.Free;
                                break;
                            default:
                                source.ThrowEnumException(typeof (TournamentSubType), num2);
                                continue;
                        }
                        obj.TournamentSubType = nullable2;
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // Read as a nested message by BclHelpers. The same local is reused for
                        // field 7.
                        DateTime? nullable3 = BclHelpers.ReadDateTime(source);
                        // Field 6 sets Available and field 7 sets Expiration. Each assignment
                        // replaces the whole value, so a repeated field keeps the last date read.
                        obj.Available = nullable3;
                        continue;
                    case 7:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        nullable3 = BclHelpers.ReadDateTime(source);
                        obj.Expiration = nullable3;
                        continue;
                    // Unknown field numbers are skipped, so added fields do not break this reader.
                    // A message holding only unknown fields still yields an instance.
                    default:
                        if (obj == null)
                        {
                            var o = new TournamentTicketDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // SkipField consumes the payload according to the wire type of the header
                        // just read, which keeps the stream aligned for the next ReadFieldHeader.
                        source.SkipField();
                        continue;
                }
            }
            // An empty message still produces an object, so this method never returns null.
            if (obj == null)
            {
                var o = new TournamentTicketDto();
                ProtoReader.NoteObject(o, source);
                obj = o;
            }
            // The caller receives either the object it passed in, now updated, or the instance
            // created and noted above.
            return obj;
        }

        /// <summary>
        /// Writes the enum on its own as field 1, using the same fixed numbers the readers expect.
        /// </summary>
        private static void Write(TournamentType obj, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Each case writes the number the readers map back, for example Daily as 1 and Deluxe
            // as 7. No member is written as 4, matching the gap the readers leave between Monthly
            // and Premium.
            switch (obj)
            {
                case TournamentType.Unknown:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                case TournamentType.Daily:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case TournamentType.Weekly:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case TournamentType.Monthly:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                case TournamentType.Premium:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                case TournamentType.BigTop:
                    ProtoWriter.WriteInt32(6, dest);
                    break;
                case TournamentType.Deluxe:
                    ProtoWriter.WriteInt32(7, dest);
                    break;
                case TournamentType.FreeDaily:
                    ProtoWriter.WriteInt32(8, dest);
                    break;
                case TournamentType.FreemiumDaily:
                    ProtoWriter.WriteInt32(9, dest);
                    break;
                case TournamentType.HSPremiumTier:
                    ProtoWriter.WriteInt32(10, dest);
                    break;
                case TournamentType.PremiumSitAndGo:
                    ProtoWriter.WriteInt32(11, dest);
                    break;
                case TournamentType.Pro:
                    ProtoWriter.WriteInt32(12, dest);
                    break;
                default:
                    // A value outside the six named members, for example one cast from an int,
                    // fails here instead of writing a number the reader would reject.
                    ProtoWriter.ThrowEnumException(dest, obj);
                    break;
            }
        }

        /// <summary>
        /// The obj argument is ignored. The value comes only from the next varint, and no field
        /// header is read here.
        /// </summary>
        private static TournamentType Read(TournamentType obj, ProtoReader source)
        {
            // This default is returned only if the check in the default branch does not throw.
            TournamentType tournamentType = default(TournamentType);
            // The stream must already be past a field header, such as the field 1 header the
            // matching Write emits, because this call consumes only the varint payload.
            int num = source.ReadInt32();
            // This is the same table as in the other readers: 0 to 3 and 5 to 12 resolve to
            // members, so a 9 yields FreemiumDaily and a 4 goes to the default branch.
            switch (num)
            {
                case 0:
                    tournamentType = TournamentType.Unknown;
                    break;
                case 1:
                    tournamentType = TournamentType.Daily;
                    break;
                case 2:
                    tournamentType = TournamentType.Weekly;
                    break;
                case 3:
                    tournamentType = TournamentType.Monthly;
                    break;
                case 5:
                    tournamentType = TournamentType.Premium;
                    break;
                case 6:
                    tournamentType = TournamentType.BigTop;
                    break;
                case 7:
                    tournamentType = TournamentType.Deluxe;
                    break;
                case 8:
                    tournamentType = TournamentType.FreeDaily;
                    break;
                case 9:
                    tournamentType = TournamentType.FreemiumDaily;
                    break;
                case 10:
                    tournamentType = TournamentType.HSPremiumTier;
                    break;
                case 11:
                    tournamentType = TournamentType.PremiumSitAndGo;
                    break;
                case 12:
                    tournamentType = TournamentType.Pro;
                    break;
                default:
                    source.ThrowEnumException(typeof (TournamentType), num);
                    break;
            }
            return tournamentType;
        }

        /// <summary>
        /// Only the exact type is accepted. A subclass would lose its extra members because no
        /// subtype fields are written.
        /// </summary>
        private static void Write(TournamentsFilter obj, ProtoWriter dest)
        {
            // The comparison is exact, so an instance of a class derived from TournamentsFilter is
            // refused even though it converts to the declared parameter type.
            if (obj.GetType() != typeof (TournamentsFilter))
                TypeModel.ThrowUnexpectedSubtype(typeof (TournamentsFilter), obj.GetType());
            // Type is read once into a local, and that single value feeds both the switch and, for
            // an unmapped value, the exception.
            TournamentType tournamentType = obj.Type;
            // Type is not nullable and is always written, even for PlayNow, which goes out as 0.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            // Example: a filter with Type Weekly, SubType null and Count 5 produces field 1
            // holding 2, nothing for field 2, and field 3 holding 5.
            switch (tournamentType)
            {
                case TournamentType.Unknown:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                case TournamentType.Daily:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case TournamentType.Weekly:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                case TournamentType.Monthly:
                    ProtoWriter.WriteInt32(3, dest);
                    break;
                case TournamentType.Premium:
                    ProtoWriter.WriteInt32(5, dest);
                    break;
                case TournamentType.BigTop:
                    ProtoWriter.WriteInt32(6, dest);
                    break;
                case TournamentType.Deluxe:
                    ProtoWriter.WriteInt32(7, dest);
                    break;
                case TournamentType.FreeDaily:
                    ProtoWriter.WriteInt32(8, dest);
                    break;
                case TournamentType.FreemiumDaily:
                    ProtoWriter.WriteInt32(9, dest);
                    break;
                case TournamentType.HSPremiumTier:
                    ProtoWriter.WriteInt32(10, dest);
                    break;
                case TournamentType.PremiumSitAndGo:
                    ProtoWriter.WriteInt32(11, dest);
                    break;
                case TournamentType.Pro:
                    ProtoWriter.WriteInt32(12, dest);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(dest, tournamentType);
                    break;
            }
            TournamentSubType? nullable = obj.SubType;
            // SubType and Count are written only when they hold a value. When a field is absent,
            // the reader leaves whatever the constructor set.
            if (nullable.HasValue)
            {
                // HasValue was just checked, so this returns the stored member rather than the
                // enum's default.
                TournamentSubType subType = nullable.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // This is the same four-entry table as the ticket reader uses: Unknown 0, Standard
                // 1, Championship 2 and Free 3.
                switch (subType)
                {
                    case TournamentSubType.Unknown:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case TournamentSubType.Standard:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case TournamentSubType.Championship:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    case TournamentSubType.Free:
                        ProtoWriter.WriteInt32(3, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, subType);
                        break;
                }
            }
            // Count is the last field, so returning here when it is null ends the message with
            // only field 1, and possibly field 2, written.
            int? nullable2 = obj.Count;
            if (!nullable2.HasValue)
                return;
            int num = nullable2.GetValueOrDefault();
            // A Count of 0 is still written, so the reader can tell 0 apart from no value.
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            // For Count 5 the writer emits the header byte 0x18, which is field 3 shifted left by
            // three with wire type 0, followed by the single payload byte 0x05.
            ProtoWriter.WriteInt32(num, dest);
        }

        /// <summary>
        /// Same merge-into-existing behaviour as the ticket reader. Type has no nullable wrapper,
        /// so an absent field 1 leaves the constructed Type in place.
        /// </summary>
        private static TournamentsFilter Read(TournamentsFilter obj, ProtoReader source)
        {
            // The loop has the same shape as in the ticket reader: read a header, create and note
            // the object if needed, consume that field, and continue until ReadFieldHeader returns
            // 0.
            while (source.ReadFieldHeader() > 0)
            {
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            var o = new TournamentsFilter();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // Field 1 goes through the full TournamentType table, so 12 becomes Pro
                        // and 4 is refused, just as in the ticket reader.
                        var num1 = source.ReadInt32();
                        TournamentType tournamentType;
                        switch (num1)
                        {
                            case 0:
                                tournamentType = TournamentType.Unknown;
                                break;
                            case 1:
                                tournamentType = TournamentType.Daily;
                                break;
                            case 2:
                                tournamentType = TournamentType.Weekly;
                                break;
                            case 3:
                                tournamentType = TournamentType.Monthly;
                                break;
                            case 5:
                                tournamentType = TournamentType.Premium;
                                break;
                            case 6:
                                tournamentType = TournamentType.BigTop;
                                break;
                            case 7:
                                tournamentType = TournamentType.Deluxe;
                                break;
                            case 8:
                                tournamentType = TournamentType.FreeDaily;
                                break;
                            case 9:
                                tournamentType = TournamentType.FreemiumDaily;
                                break;
                            case 10:
                                tournamentType = TournamentType.HSPremiumTier;
                                break;
                            case 11:
                                tournamentType = TournamentType.PremiumSitAndGo;
                                break;
                            case 12:
                                tournamentType = TournamentType.Pro;
                                break;
                            default:
                                source.ThrowEnumException(typeof (TournamentType), num1);
                                continue;
                        }
                        // The local is a plain enum here, so Type is assigned directly, and a
                        // repeated field 1 keeps the last value read.
                        obj.Type = tournamentType;
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            var o = new TournamentsFilter();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        var num2 = source.ReadInt32();
                        TournamentSubType? nullable1;
                        switch (num2)
                        {
                            case 0:
                                nullable1 = TournamentSubType.Unknown;
                                break;
                            case 1:
                                nullable1 = TournamentSubType.Standard;
                                break;
                            case 2:
                                nullable1 = TournamentSubType.Championship;
                                break;
                            case 3:
                                nullable1 = TournamentSubType.Free;
                                break;
                            default:
                                source.ThrowEnumException(typeof (TournamentSubType), num2);
                                continue;
                        }
                        // A present field 2 always gives SubType a value, and no wire form sets it
                        // back to null.
                        obj.SubType = nullable1;
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            var o = new TournamentsFilter();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // A present field always sets Count, even when its value is 0. Only a
                        // missing field leaves Count as it was.
                        int? nullable2 = source.ReadInt32();
                        obj.Count = nullable2;
                        continue;
                    default:
                        if (obj == null)
                        {
                            var o = new TournamentsFilter();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                // Reading an empty message still returns a fresh filter whose Type, SubType and
                // Count keep the constructor's values.
                var o = new TournamentsFilter();
                ProtoReader.NoteObject(o, source);
                obj = o;
            }
            return obj;
        }

        /// <summary>
        /// A null list writes nothing, and an empty list writes nothing too, so both read back the
        /// same way.
        /// </summary>
        private static void Write(TournamentsResponse obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (TournamentsResponse))
                TypeModel.ThrowUnexpectedSubtype(typeof (TournamentsResponse), obj.GetType());
            // A null list leaves the message with no fields at all. An empty list runs the loop
            // zero times and gives the same empty output.
            if (obj.Tournaments == null)
                return;
            // The using block disposes the enumerator even if writing an element throws.
            using (var enumerator = obj.Tournaments.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var dto = enumerator.Current;
                    // Each tournament goes out as its own length-prefixed field 1 entry, not as
                    // one packed block.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // StartSubItem returns a token that EndSubItem needs to complete this
                    // element's length prefix, so each StartSubItem must be paired with exactly
                    // one EndSubItem around the element's own fields.
                    var token = ProtoWriter.StartSubItem(dto, dest);
                    // The overload is chosen by the element type, so each tournament is written by
                    // the TournamentDto Write inside its sub-item.
                    Write(dto, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
        }

        /// <summary>
        /// Reads a tournament list, creating Tournaments only when it is null and otherwise
        /// appending to it. The returned object holds any elements it already had, followed by
        /// every field 1 element in stream order.
        /// </summary>
        private static TournamentsResponse Read(TournamentsResponse obj, ProtoReader source)
        {
            while (source.ReadFieldHeader() > 0)
            {
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            // The response is created before its list is looked up, so
                            // obj.Tournaments below is never read on a null obj.
                            var o = new TournamentsResponse();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // tournaments2 keeps the original reference, so the property is set only
                        // when a new list had to be created.
                        var tournaments1 = obj.Tournaments;
                        var tournaments2 = tournaments1;
                        // An existing list is appended to, not replaced, so reading into a
                        // populated object adds entries to it.
                        if (tournaments1 == null)
                            tournaments1 = new List<TournamentDto>();
                        // Consecutive entries with the same field number are consumed in this
                        // loop. A later, non-adjacent entry re-enters case 1 and appends to the
                        // same list.
                        int field = source.FieldNumber;
                        // The outer loop has already consumed the first element's header, so the
                        // do-while reads one element before calling TryReadFieldHeader. That call
                        // consumes the next header only when it carries the same field number,
                        // which lets a different field fall back to the outer loop.
                        do
                        {
                            var list = tournaments1;
                            // StartSubItem limits the reader to this element's length prefix, so
                            // the nested Read stops at the element's end instead of running into
                            // the next entry.
                            var token = ProtoReader.StartSubItem(source);
                            // Each element starts from null, so every entry becomes a new
                            // TournamentDto.
                            var dto = Read((TournamentDto) null, source);
                            ProtoReader.EndSubItem(token, source);
                            // Elements are added in the order they appear on the wire, each one
                            // only after its sub-item has been closed.
                            list.Add(dto);
                        }
                        while (source.TryReadFieldHeader(field));
                        // Example with fields 1, 1, 5, 1: the first pass adds two elements and
                        // stores the new list on obj, and field 5 is skipped. The last element
                        // then re-enters case 1, finds that list already on obj, and appends to it
                        // without reassigning the property.
                        if (tournaments2 != tournaments1)
                            obj.Tournaments = tournaments2 = tournaments1;
                        continue;
                    default:
                        if (obj == null)
                        {
                            var o = new TournamentsResponse();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                var o = new TournamentsResponse();
                ProtoReader.NoteObject(o, source);
                obj = o;
            }
            return obj;
        }

        /// <summary>
        /// Null strings are omitted from the output. Weight is always written, 0 included, so it
        /// always comes back set.
        /// </summary>
        private static void Write(UserBehaviorDto obj, ProtoWriter dest)
        {
            // This is the exact type check used by the other writers, so only UserBehaviorDto
            // itself is accepted.
            if (obj.GetType() != typeof (UserBehaviorDto))
                TypeModel.ThrowUnexpectedSubtype(typeof (UserBehaviorDto), obj.GetType());
            string behavior = obj.Behavior;
            if (behavior != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // An empty string is not null, so it is still written, as a zero-length field,
                // while a null string leaves no trace in the output.
                ProtoWriter.WriteString(behavior, dest);
            }
            string displayName = obj.DisplayName;
            if (displayName != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(displayName, dest);
            }
            string description = obj.Description;
            if (description != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(description, dest);
            }
            string newGameImage = obj.NewGameImage;
            if (newGameImage != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(newGameImage, dest);
            }
            string mainMenuImage = obj.MainMenuImage;
            if (mainMenuImage != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(mainMenuImage, dest);
            }
            // Weight has no null state, so field 6 is written every time; for example, Weight 0
            // goes out as the header byte 0x30 followed by a payload byte 0x00.
            int weight = obj.Weight;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(weight, dest);
            string trackingMetric = obj.TrackingMetric;
            // TrackingMetric is the last field, so a null value returns early with nothing more to
            // write.
            if (trackingMetric == null)
                return;
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(trackingMetric, dest);
        }

        /// <summary>
        /// Fills a UserBehaviorDto from fields 1 to 7, matching the writer above. The string fields
        /// 1 to 5 and 7 replace a property only when a value was read, while field 6 always
        /// replaces Weight.
        /// </summary>
        private static UserBehaviorDto Read(UserBehaviorDto obj, ProtoReader source)
        {
            while (source.ReadFieldHeader() > 0)
            {
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // A null result leaves the existing Behavior in place. The other string
                        // fields below follow the same rule.
                        string str1 = source.ReadString();
                        if (str1 != null)
                        {
                            obj.Behavior = str1;
                            continue;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        string str2 = source.ReadString();
                        if (str2 != null)
                        {
                            obj.DisplayName = str2;
                            continue;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        string str3 = source.ReadString();
                        if (str3 != null)
                        {
                            obj.Description = str3;
                            continue;
                        }
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        string str4 = source.ReadString();
                        if (str4 != null)
                        {
                            obj.NewGameImage = str4;
                            continue;
                        }
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        string str5 = source.ReadString();
                        if (str5 != null)
                        {
                            obj.MainMenuImage = str5;
                            continue;
                        }
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        int num = source.ReadInt32();
                        // Weight takes any int32 as read, with no range check, and a repeated
                        // field 6 keeps the last value.
                        obj.Weight = num;
                        continue;
                    case 7:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        string str6 = source.ReadString();
                        if (str6 != null)
                        {
                            obj.TrackingMetric = str6;
                            continue;
                        }
                        continue;
                    default:
                        if (obj == null)
                        {
                            var o = new UserBehaviorDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                var o = new UserBehaviorDto();
                ProtoReader.NoteObject(o, source);
                obj = o;
            }
            // The method never returns null, because the fallback above creates an instance when
            // no field was seen.
            return obj;
        }

        /// <summary>
        /// Field numbers 1 and 2 carry the same members as in CloseGamesStatDto. Numbers from 101
        /// hold the fields specific to this stat.
        /// </summary>
        private static void Write(BiggestBlowoutStatDto obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (BiggestBlowoutStatDto))
                TypeModel.ThrowUnexpectedSubtype(typeof (BiggestBlowoutStatDto), obj.GetType());
            DateTime? creationDate = obj.CreationDate;
            if (creationDate.HasValue)
            {
                var dateTime = (DateTime) creationDate;
                // BclHelpers writes the DateTime as a nested message, so the header uses the
                // length-delimited wire type. A null CreationDate writes nothing, and the reader
                // then keeps the constructed value.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                BclHelpers.WriteDateTime(dateTime, dest);
            }
            // TotalPlayed and the three fields after it are written unconditionally, so they come
            // back set even when they are 0.
            long totalPlayed = obj.TotalPlayed;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            // Written as a plain varint: 300 takes two bytes, while any negative value takes ten.
            ProtoWriter.WriteInt64(totalPlayed, dest);
            int month = obj.Month;
            // Numbers 101 to 103 are above 15, so each header takes two bytes. Field 101 with wire
            // type 0 gives the tag 808, which is written as 0xA8 0x06.
            ProtoWriter.WriteFieldHeader(101, WireType.Variant, dest);
            ProtoWriter.WriteInt32(month, dest);
            int score = obj.Score;
            ProtoWriter.WriteFieldHeader(102, WireType.Variant, dest);
            // Scores are plain varints too, so a negative score costs ten bytes on the wire.
            ProtoWriter.WriteInt32(score, dest);
            int opponentScore = obj.OpponentScore;
            ProtoWriter.WriteFieldHeader(103, WireType.Variant, dest);
            ProtoWriter.WriteInt32(opponentScore, dest);
        }

        /// <summary>
        /// Must use the same numbers as the writer above: 1, 2 and 101 to 103. A missing field
        /// leaves its property at the constructed value.
        /// </summary>
        private static BiggestBlowoutStatDto Read(BiggestBlowoutStatDto obj, ProtoReader source)
        {
            while (source.ReadFieldHeader() > 0)
            {
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            var o = new BiggestBlowoutStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // BclHelpers reads the nested date message and the result always holds a
                        // value, so a message can set CreationDate but never clear it to null.
                        DateTime? nullable1 = BclHelpers.ReadDateTime(source);
                        obj.CreationDate = nullable1;
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            var o = new BiggestBlowoutStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // TotalPlayed is read as an Int64, matching the WriteInt64 call in both
                        // stat writers.
                        long num1 = source.ReadInt64();
                        obj.TotalPlayed = num1;
                        continue;
                    case 101:
                        if (obj == null)
                        {
                            var o = new BiggestBlowoutStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // Month is stored as read, with no check that it is a calendar month, so 0
                        // or 13 pass through.
                        int num2 = source.ReadInt32();
                        obj.Month = num2;
                        continue;
                    case 102:
                        if (obj == null)
                        {
                            var o = new BiggestBlowoutStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // Score and OpponentScore are stored independently; nothing here compares
                        // them, so any pair read back is kept unchanged.
                        int num3 = source.ReadInt32();
                        obj.Score = num3;
                        continue;
                    case 103:
                        if (obj == null)
                        {
                            var o = new BiggestBlowoutStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        int num4 = source.ReadInt32();
                        obj.OpponentScore = num4;
                        continue;
                    default:
                        if (obj == null)
                        {
                            var o = new BiggestBlowoutStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                var o = new BiggestBlowoutStatDto();
                ProtoReader.NoteObject(o, source);
                obj = o;
            }
            return obj;
        }

        /// <summary>
        /// Shares numbers 1 and 2 with BiggestBlowoutStatDto, but here 101 is Count, an Int64, not
        /// Month. The two messages cannot be read as each other.
        /// </summary>
        private static void Write(CloseGamesStatDto obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof (CloseGamesStatDto))
                TypeModel.ThrowUnexpectedSubtype(typeof (CloseGamesStatDto), obj.GetType());
            DateTime? creationDate = obj.CreationDate;
            if (creationDate.HasValue)
            {
                var dateTime = (DateTime) creationDate;
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                BclHelpers.WriteDateTime(dateTime, dest);
            }
            long totalPlayed = obj.TotalPlayed;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(totalPlayed, dest);
            // Count goes out as an Int64 varint under 101, the number BiggestBlowoutStatDto uses
            // for Month.
            long count = obj.Count;
            ProtoWriter.WriteFieldHeader(101, WireType.Variant, dest);
            ProtoWriter.WriteInt64(count, dest);
        }

        /// <summary>
        /// Reads Count from field 101 as an Int64. Unknown numbers, including 102 and 103 from the
        /// other stat, are skipped.
        /// </summary>
        private static CloseGamesStatDto Read(CloseGamesStatDto obj, ProtoReader source)
        {
            while (source.ReadFieldHeader() > 0)
            {
                switch (source.FieldNumber)
                {
                    case 1:
                        if (obj == null)
                        {
                            var o = new CloseGamesStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        DateTime? nullable1 = BclHelpers.ReadDateTime(source);
                        obj.CreationDate = nullable1;
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            var o = new CloseGamesStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        long num1 = source.ReadInt64();
                        obj.TotalPlayed = num1;
                        continue;
                    case 101:
                        if (obj == null)
                        {
                            var o = new CloseGamesStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        // When a BiggestBlowoutStatDto message is read here, its Month varint at
                        // 101 is accepted as Count, so Month 7 gives Count 7, and fields 102 and
                        // 103 fall to the default branch.
                        long num2 = source.ReadInt64();
                        obj.Count = num2;
                        continue;
                    default:
                        if (obj == null)
                        {
                            var o = new CloseGamesStatDto();
                            ProtoReader.NoteObject(o, source);
                            obj = o;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                var o = new CloseGamesStatDto();
                ProtoReader.NoteObject(o, source);
                obj = o;
            }
            // As in the other readers, the object comes back non-null even when the stream held no
            // fields.
            return obj;
        }
    }
}
