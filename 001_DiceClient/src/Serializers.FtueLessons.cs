/*
 * Converts lesson data between objects and the protobuf wire format through protobuf-net's reader
 * and writer. A response envelope is read field by field, and its Error and Data parts are handed
 * to nested reads inside length-bounded sub-items. Lessons are written and read as nine fields,
 * and each slide in a lesson travels as its own nested sub-message through the slide Write and
 * Read pair. The ScreenTrigger enum is converted by an explicit member-to-number table that
 * appears in the lesson Write, the lesson Read and the bare enum Write, and the three must agree.
 * Every Read creates its object lazily, registers it with NoteObject, and returns a non-null
 * object.
 */
using System;
using ProtoBuf.Meta;
using ProtoBuf;
using TorneVik.Common;

namespace Dice.Client
{ 
    public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
    {
        // These are the codegen methods
        static global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse> instance, ProtoBuf.ProtoReader source)
        {
            // num receives the field number parsed from each header. ReadFieldHeader yields 0 once
            // the current message or sub-item has no bytes left, and that ends the loop. A
            // positive number means one field value is waiting, and exactly one case must consume
            // it before the next header is read.
            int num;
            while((num = source.ReadFieldHeader()) > 0)
            {
                // Declared once outside the switch because both sub-message cases, 1 and 101, open
                // a sub-item and must hand the same token back to EndSubItem. The token records
                // the outer bounds that EndSubItem restores.
                ProtoBuf.SubItemToken token;
                // Fields are handled by number, not by position, so they may arrive in any order.
                // A field sent twice is processed twice. Scalars keep the last value, while Error
                // and Data merge because their current value is passed into the nested read.
                switch (num) {
                    case 1:
                        // The instance is created lazily, on the first field, so that a
                        // caller-supplied instance is filled in place (merge) rather than
                        // replaced. NoteObject registers the new object with the reader before any
                        // nested reads, which reference tracking needs.
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>(), source);
                        // StartSubItem reads the length prefix of the Error message and limits the
                        // nested Read to those bytes, so that read cannot run on into the
                        // envelope's later fields.
                        token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // The current Error is handed to the nested read, which merges into it
                        // when it is present. Read(Error) is not shown, so its behaviour on an
                        // empty sub-message is not stated here.
                        global::TorneVik.Common.Error __field1 = Read(instance.Error, source);
                        // EndSubItem must follow the nested read and come before the next header
                        // is read. It moves the reader's bounds back to the envelope, so a field
                        // 2, 3 or 101 after the Error is still seen by the loop.
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        // A null result leaves the existing Error untouched instead of clearing
                        // it.
                        if((object)__field1 != null) instance.Error = __field1;
                        continue;
                    case 2:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>(), source);
                        // IsSuccess is assigned whenever field 2 is present. When the field is
                        // absent, the value from construction or from the instance passed in is
                        // kept.
                        bool __field2 = source.ReadBoolean();
                        // IsSuccess is field 2 with header (2 << 3 | 0) = 0x10. If the field
                        // repeats, the last value read is the one kept.
                        instance.IsSuccess = __field2;
                        continue;
                    case 3:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>(), source);
                        // Trace is field 3, a length-delimited string with header (3 << 3 | 2) =
                        // 0x1A. ReadString consumes the length prefix and the UTF-8 bytes in one
                        // call.
                        string __field3 = source.ReadString();
                        // Only a non-null result is stored, the same rule used for Error and Data.
                        // A Trace already set on a supplied instance is therefore never replaced
                        // by null.
                        if((object)__field3 != null) instance.Trace = __field3;
                        continue;
                    // Data sits at field 101, apart from the envelope fields 1 to 3. Its header
                    // (101 << 3 | 2) = 810 takes two varint bytes, 0xAA 0x06.
                    case 101:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>(), source);
                        // The current Data is passed in, so a message that carries field 101 more
                        // than once merges into one object. Data is only replaced when the nested
                        // read returns an object.
                        global::TorneVik.Common.FtueLessonsResponse __field101 = instance.Data;
                        // StartSubItem reads the length prefix of field 101 and bounds the
                        // lesson-response read to it, in the same way as for Error. EndSubItem two
                        // lines down restores the envelope's bounds.
                        token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // This call resolves to the Read overload for the lesson-response type.
                        // That overload receives the current Data, possibly null, and returns the
                        // object it filled or created. The returned reference is stored, not
                        // __field101, and this is what lets a newly created object reach the
                        // envelope.
                        global::TorneVik.Common.FtueLessonsResponse __field101_0 = Read(__field101, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        if((object)__field101_0 != null) instance.Data = __field101_0;
                        continue;
                    // Unknown field numbers are skipped, so newer senders can add fields. The
                    // skipped data is not kept, though, and a later write of this object omits it.
                    default:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>(), source);
                        // SkipField uses the wire type from the header just read to discard the
                        // right number of bytes: a varint, a fixed four or eight bytes, or a
                        // length prefix and its payload. The instance is still created first, so a
                        // message made only of unknown fields returns an empty response rather
                        // than null.
                        source.SkipField();
                        continue;
                }
            }
            // An empty message (no fields at all) still yields a non-null, default-constructed
            // response, so callers never receive null from this method.
            if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>(), source);
            // When a caller passes an instance, that same reference comes back filled in.
            // Otherwise the object created on the first field, or on the line above, is returned.
            return instance;
        }

        /// <summary>
        /// Writes one lesson as fields 1 to 9 in ascending number order. The instance must not be
        /// null, because its GetType is called first and a null would throw before anything is
        /// written. Strings and the slide list are optional on the wire, while ScreenTrigger and
        /// the three int fields are always present.
        /// </summary>
        static void Write(global::TorneVik.Common.FtueLessonModel instance, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. A derived instance is rejected, because no subtype
            // fields are registered and writing it as the base type would drop them without
            // notice.
            if((object)instance.GetType() != (object)typeof(global::TorneVik.Common.FtueLessonModel)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.FtueLessonModel), instance.GetType());
            // The field 1 header is (1 << 3 | 2) = 0x0A, and WriteString then emits a length
            // prefix and the UTF-8 bytes. An empty string is not null, so it is written as 0x0A
            // 0x00 rather than left out.
            string __fieldId = instance.Id;
            // Null strings are left off the wire entirely. On read, an absent field leaves the
            // property as constructed, so null round-trips only if the constructor leaves it null.
            if((__fieldId != null))
            {
                // The header must come before the value. Its wire type String tells the reader
                // that a length prefix follows, and protobuf-net's WriteString refuses to write
                // unless the pending header carries that wire type.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldId, dest);
            }
            // Name is field 2 with header (2 << 3 | 2) = 0x12. It follows the same rule as Id:
            // skipped when null, written even when empty.
            string __fieldName = instance.Name;
            if((__fieldName != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldName, dest);
            }
            global::TorneVik.Common.ScreenTrigger __fieldScreenTrigger = instance.ScreenTrigger;
            // ScreenTrigger is a value type and has no null case, so field 3 is written for every
            // lesson. Its header byte is (3 << 3 | 0) = 0x18, and the switch below picks the
            // number that follows it.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            // Each member is written under a fixed wire number. A member added to ScreenTrigger
            // without a case here falls into the default and makes the write throw. Example:
            // GameBaord is written as header (3 << 3 | 0) = 0x18, then value 28 = 0x1C.
            switch (__fieldScreenTrigger) {
                    // Wire numbers run from 0 to 44 in case order, and all are below 128, so each
                    // value is a single varint byte. MainMenu is still written as 0x18 0x00 rather
                    // than omitted, so a reader always sees the field.
                    case global::TorneVik.Common.ScreenTrigger.MainMenu:
                        ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.EventsHub:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.Achievements:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.DMSHub:
                        ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.Store:
                        ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.PvPGameboard:
                        ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.TournamentGameboard:
                        ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.SitNGoGameboard:
                        ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.RankedPlayGameboard:
                        ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.DMSGameboard:
                        ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.CommunityEvent:
                        ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.Scratchers:
                        ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.VanityFrames:
                        ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.VanityDice:
                        ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.NewGameScreen:
                        ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.RankedPlayHub:
                        ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                        break;
                    // DoOver is written as 16, which gives the bytes 0x18 0x10 for the whole
                    // field.
                    case global::TorneVik.Common.ScreenTrigger.DoOver:
                        ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.Stats:
                        ProtoBuf.ProtoWriter.WriteInt32(17, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.TournamentLobby:
                        ProtoBuf.ProtoWriter.WriteInt32(18, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.DMSLobby:
                        ProtoBuf.ProtoWriter.WriteInt32(19, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.WeeklyChallengeLobby:
                        ProtoBuf.ProtoWriter.WriteInt32(20, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.WeeklyChallengeMenuButton:
                        ProtoBuf.ProtoWriter.WriteInt32(21, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.TreeClimbLobby:
                        ProtoBuf.ProtoWriter.WriteInt32(22, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.PvpWagering:
                        ProtoBuf.ProtoWriter.WriteInt32(23, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.TreeClimbLobbyV2:
                        ProtoBuf.ProtoWriter.WriteInt32(24, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.Maze:
                        ProtoBuf.ProtoWriter.WriteInt32(25, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.ScratchersV2MainMenu:
                        ProtoBuf.ProtoWriter.WriteInt32(26, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.ScratchersV2:
                        ProtoBuf.ProtoWriter.WriteInt32(27, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.MazeShards:
                        ProtoBuf.ProtoWriter.WriteInt32(28, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.DMSMenu:
                        ProtoBuf.ProtoWriter.WriteInt32(29, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.DMSTower:
                        ProtoBuf.ProtoWriter.WriteInt32(30, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.DiceDuelsDisplayed:
                        ProtoBuf.ProtoWriter.WriteInt32(31, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.EnteredFastPlayGameBoard:
                        ProtoBuf.ProtoWriter.WriteInt32(32, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.EnteredTournamentGameBoard:
                        ProtoBuf.ProtoWriter.WriteInt32(33, dest);
                        break;
                    // GameBoard is written as 34, so the field goes out as 0x18 0x22. The lesson
                    // Read maps 34 back to GameBoard.
                    case global::TorneVik.Common.ScreenTrigger.GameBoard:
                        ProtoBuf.ProtoWriter.WriteInt32(34, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.OpenAwardsMenu:
                        ProtoBuf.ProtoWriter.WriteInt32(35, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.OpenDiceCollection:
                        ProtoBuf.ProtoWriter.WriteInt32(36, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.OpenFramesCollection:
                        ProtoBuf.ProtoWriter.WriteInt32(37, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.RevampMainMenu:
                        ProtoBuf.ProtoWriter.WriteInt32(38, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.ShowMainMenu:
                        ProtoBuf.ProtoWriter.WriteInt32(39, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.ShowingArenas:
                        ProtoBuf.ProtoWriter.WriteInt32(40, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.Tournament:
                        ProtoBuf.ProtoWriter.WriteInt32(41, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.ViewWeeklyChallenge:
                        ProtoBuf.ProtoWriter.WriteInt32(42, dest);
                        break;
                    case global::TorneVik.Common.ScreenTrigger.WeeklyChallenge:
                        ProtoBuf.ProtoWriter.WriteInt32(43, dest);
                        break;
                    // WeeklyChallengeVisited holds the highest wire number, 44. A new member needs
                    // a new number here, the matching case in the lesson Read, and the same case
                    // in Write(ScreenTrigger).
                    case global::TorneVik.Common.ScreenTrigger.WeeklyChallengeVisited:
                        ProtoBuf.ProtoWriter.WriteInt32(44, dest);
                        break;
                    default:
                        // Reached for any value that has no case, such as an int cast to
                        // ScreenTrigger. ThrowEnumException ends the write, and by then dest
                        // already holds fields 1 and 2 and the field 3 header.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, __fieldScreenTrigger);
                        break;
                }
            // Int fields are always written, even when zero, so the reader sees an explicit value.
            // A negative value goes out as a ten-byte varint. For example, Priority -1 costs ten
            // bytes after its header.
            int __fieldPriority = instance.Priority;
            // Priority is field 4 with header (4 << 3 | 0) = 0x20. For example, Priority 3 writes
            // 0x20 0x03, and Priority 0 still writes 0x20 0x00.
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__fieldPriority, dest);
            // MinPlayerLevel is field 5 with header 0x28, so MinPlayerLevel 10 writes 0x28 0x0A.
            // Values up to 127 take one byte, while 128 takes two (0x80 0x01).
            int __fieldMinPlayerLevel = instance.MinPlayerLevel;
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__fieldMinPlayerLevel, dest);
            // MaxDaysSinceInstall is field 6 with header (6 << 3 | 0) = 0x30. It is written
            // unconditionally, like the other ints.
            int __fieldMaxDaysSinceInstall = instance.MaxDaysSinceInstall;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__fieldMaxDaysSinceInstall, dest);
            // IntroImageUrl is field 7 with header (7 << 3 | 2) = 0x3A. It is copied to the wire
            // as text and is never fetched or checked here.
            string __fieldIntroImageUrl = instance.IntroImageUrl;
            if((__fieldIntroImageUrl != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldIntroImageUrl, dest);
            }
            // MinClientVersion is field 8 with header 0x42. It is written as an opaque string, and
            // no version parsing or comparison happens in this code.
            string __fieldMinClientVersion = instance.MinClientVersion;
            if((__fieldMinClientVersion != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldMinClientVersion, dest);
            }
            // A null list and an empty list both write nothing, so the reader cannot tell them
            // apart. Each slide is written as its own length-delimited field 9 entry with header
            // (9 << 3 | 2) = 0x4A, not as a packed block.
            System.Collections.Generic.List<global::TorneVik.Common.FtueLessonSlideModel> __fieldSlides = instance.Slides;
            // An empty list enters this branch, but the loop runs zero times, so it writes
            // nothing, just as for null.
            if(__fieldSlides != null)
            {
                System.Collections.Generic.List<global::TorneVik.Common.FtueLessonSlideModel> l9 = __fieldSlides;
                // Slides are written in list order, and the lesson Read appends them in wire
                // order, so their order survives a round trip. The list must not change while this
                // loop runs, because List<T> enumeration throws on modification.
                foreach(global::TorneVik.Common.FtueLessonSlideModel x9 in l9)
                {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest);
                    // The slide is written inside its own length-prefixed sub-item. The nested
                    // Write must finish before EndSubItem so the length prefix covers exactly that
                    // slide.
                    ProtoBuf.SubItemToken token9 = ProtoBuf.ProtoWriter.StartSubItem(x9, dest);
                    // Overload resolution on FtueLessonSlideModel sends this to the slide Write
                    // below. That method writes the slide's fields between the sub-item markers
                    // placed here.
                    Write(x9, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token9, dest);
                }
            }
        }
        /// <summary>
        /// Reads one lesson into instance, or into a new object when instance is null, and returns
        /// it. Fields 1 to 9 mirror Write(FtueLessonModel). An unrecognised ScreenTrigger number
        /// throws, while unrecognised field numbers are skipped.
        /// </summary>
        static global::TorneVik.Common.FtueLessonModel Read(global::TorneVik.Common.FtueLessonModel instance, ProtoBuf.ProtoReader source)
        {
            int num;
            // The loop runs until the reader reports no further field inside this lesson's bounds.
            // The fields may arrive in any order, and later values overwrite earlier ones.
            while((num = source.ReadFieldHeader()) > 0)
            {
                switch (num) {
                    case 1:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // ReadString decodes the length-prefixed UTF-8 text that follows header
                        // 0x0A.
                        string __fieldId = source.ReadString();
                        // A non-null string overwrites the current value. A repeated field 1
                        // therefore leaves the last one read.
                        if((__fieldId != null)) instance.Id = __fieldId;
                        continue;
                    case 2:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // Name follows the same rule as Id: the last non-null occurrence of field
                        // 2 wins.
                        string __fieldName = source.ReadString();
                        if((__fieldName != null)) instance.Name = __fieldName;
                        continue;
                    case 3:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // Read as a plain Int32 and then range-checked below. No numeric cast to
                        // the enum takes place.
                        int __fieldScreenTrigger = source.ReadInt32();
                        // The wire number is mapped to a member by explicit case, not by casting.
                        // The enum's own numeric values do not have to match the wire numbers, but
                        // this table, the one in Write(FtueLessonModel) and the one in
                        // Write(ScreenTrigger) must stay identical.
                        switch (__fieldScreenTrigger) {
                            // Case 0 is the inverse of the Write case for MainMenu. Every case in
                            // this switch must mirror a Write case, so that a written lesson reads
                            // back with the same member.
                            case 0:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.MainMenu;
                                break;
                            case 1:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.EventsHub;
                                break;
                            case 2:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.Achievements;
                                break;
                            case 3:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DMSHub;
                                break;
                            case 4:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.Store;
                                break;
                            case 5:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.PvPGameboard;
                                break;
                            case 6:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.TournamentGameboard;
                                break;
                            case 7:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.SitNGoGameboard;
                                break;
                            case 8:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.RankedPlayGameboard;
                                break;
                            case 9:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DMSGameboard;
                                break;
                            case 10:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.CommunityEvent;
                                break;
                            case 11:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.Scratchers;
                                break;
                            case 12:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.VanityFrames;
                                break;
                            case 13:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.VanityDice;
                                break;
                            case 14:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.NewGameScreen;
                                break;
                            case 15:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.RankedPlayHub;
                                break;
                            case 16:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DoOver;
                                break;
                            case 17:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.Stats;
                                break;
                            case 18:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.TournamentLobby;
                                break;
                            case 19:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DMSLobby;
                                break;
                            case 20:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.WeeklyChallengeLobby;
                                break;
                            case 21:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.WeeklyChallengeMenuButton;
                                break;
                            case 22:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.TreeClimbLobby;
                                break;
                            case 23:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.PvpWagering;
                                break;
                            case 24:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.TreeClimbLobbyV2;
                                break;
                            case 25:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.Maze;
                                break;
                            case 26:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.ScratchersV2MainMenu;
                                break;
                            case 27:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.ScratchersV2;
                                break;
                            case 28:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.MazeShards;
                                break;
                            case 29:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DMSMenu;
                                break;
                            case 30:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DMSTower;
                                break;
                            case 31:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.DiceDuelsDisplayed;
                                break;
                            case 32:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.EnteredFastPlayGameBoard;
                                break;
                            case 33:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.EnteredTournamentGameBoard;
                                break;
                            case 34:
                                // 34 becomes GameBoard, the inverse of its Write case. A lesson
                                // written with GameBoard reads back with GameBoard even if the
                                // enum's own numeric value for that member is not 34.
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.GameBoard;
                                break;
                            case 35:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.OpenAwardsMenu;
                                break;
                            case 36:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.OpenDiceCollection;
                                break;
                            case 37:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.OpenFramesCollection;
                                break;
                            case 38:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.RevampMainMenu;
                                break;
                            case 39:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.ShowMainMenu;
                                break;
                            case 40:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.ShowingArenas;
                                break;
                            case 41:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.Tournament;
                                break;
                            case 42:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.ViewWeeklyChallenge;
                                break;
                            case 43:
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.WeeklyChallenge;
                                break;
                            case 44:
                                // 44 is the highest number accepted. A value of 45 or above, or
                                // any negative number, goes to the default branch.
                                instance.ScreenTrigger = global::TorneVik.Common.ScreenTrigger.WeeklyChallengeVisited;
                                break;
                            default:
                                // Any wire value outside 0 to 28 is rejected here rather than cast
                                // through. A client that lacks a newer trigger value fails the
                                // whole read instead of silently getting an unrecognised member.
                                source.ThrowEnumException(typeof(global::TorneVik.Common.ScreenTrigger), __fieldScreenTrigger);
                                instance.ScreenTrigger = default(global::TorneVik.Common.ScreenTrigger);
                                break;
                        }
                        continue;
                    case 4:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // Last occurrence wins if field 4 repeats. No range check is applied to
                        // Priority here.
                        int __fieldPriority = source.ReadInt32();
                        instance.Priority = __fieldPriority;
                        continue;
                    case 5:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // MinPlayerLevel is stored as read, including zero or negative values. No
                        // comparison with any player level happens here.
                        int __fieldMinPlayerLevel = source.ReadInt32();
                        instance.MinPlayerLevel = __fieldMinPlayerLevel;
                        continue;
                    case 6:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // MaxDaysSinceInstall is likewise stored without any check, and a repeated
                        // field 6 keeps the last value.
                        int __fieldMaxDaysSinceInstall = source.ReadInt32();
                        instance.MaxDaysSinceInstall = __fieldMaxDaysSinceInstall;
                        continue;
                    case 7:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        string __fieldIntroImageUrl = source.ReadString();
                        if((__fieldIntroImageUrl != null)) instance.IntroImageUrl = __fieldIntroImageUrl;
                        continue;
                    case 8:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // MinClientVersion is kept as the raw string. Nothing here parses it or
                        // compares it with a client version.
                        string __fieldMinClientVersion = source.ReadString();
                        if((__fieldMinClientVersion != null)) instance.MinClientVersion = __fieldMinClientVersion;
                        continue;
                    case 9:
                    {
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // The existing list is reused when present, so a merge read adds to it. A
                        // null list is replaced by a fresh one that is assigned at the end.
                        System.Collections.Generic.List<global::TorneVik.Common.FtueLessonSlideModel> __fieldSlides = instance.Slides;
                        System.Collections.Generic.List<global::TorneVik.Common.FtueLessonSlideModel> a9 = __fieldSlides;
                        if (__fieldSlides == null)
                        {
                            __fieldSlides = new System.Collections.Generic.List<global::TorneVik.Common.FtueLessonSlideModel>();
                        }
                        // tag9 holds field number 9. TryReadFieldHeader(tag9) consumes the next
                        // header only when it is also field 9, and otherwise leaves it for the
                        // outer loop. For example, three back-to-back slides with header 0x4A are
                        // read in three turns of this do loop. Slides split by another field come
                        // through case 9 twice and land in the same list, because Slides was
                        // assigned the first time.
                        int tag9 = source.FieldNumber;
                        do {
                            // Each slide starts from null, so Read builds a new slide object
                            // rather than merging into an existing element. When reading into an
                            // instance that already has slides, incoming slides are appended after
                            // them, never overwritten.
                            global::TorneVik.Common.FtueLessonSlideModel x9 = default(global::TorneVik.Common.FtueLessonSlideModel);
                            System.Collections.Generic.List<global::TorneVik.Common.FtueLessonSlideModel> s9 = __fieldSlides;
                            // StartSubItem and EndSubItem bound the nested read to this slide's
                            // length prefix. A slide that reads too little or too much fails here
                            // rather than spilling into the next field.
                            ProtoBuf.SubItemToken token9 = ProtoBuf.ProtoReader.StartSubItem(source);
                            global::TorneVik.Common.FtueLessonSlideModel m9 = Read(x9, source);
                            ProtoBuf.ProtoReader.EndSubItem(token9, source);
                            // m9 is never null, because the slide Read always returns an object,
                            // so every slide entry adds exactly one element.
                            s9.Add(m9);
                        } while (source.TryReadFieldHeader(tag9));
                        // Writes back only a list this call created. When the instance already had
                        // a Slides list, the elements were appended to it in place and the
                        // property is left alone. Assigning it again would be redundant, and would
                        // be wrong for a setter that copies.
                        a9 = ((object)a9 == (object)__fieldSlides) ? null : __fieldSlides;
                        if(a9 != null) instance.Slides = a9;
                        continue;
                    }
                    default:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
                        // Unknown lesson fields are discarded only after the lesson object exists,
                        // so a lesson that holds nothing but unknown fields still reads as a
                        // default lesson.
                        source.SkipField();
                        continue;
                }
            }
            // An empty lesson message still yields a new default lesson, never null. Every field
            // keeps its constructor value.
            if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonModel(), source);
            return instance;
        }

        /// <summary>
        /// Writes one slide as fields 1 to 6. Only Sequence is always present, and the five strings
        /// are skipped when null. The lesson Write calls this between StartSubItem and EndSubItem,
        /// which supply the length prefix, so this method writes no length of its own.
        /// </summary>
        static void Write(global::TorneVik.Common.FtueLessonSlideModel instance, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact slide type is accepted. A derived slide is rejected rather than
            // written with its extra data lost.
            if((object)instance.GetType() != (object)typeof(global::TorneVik.Common.FtueLessonSlideModel)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.FtueLessonSlideModel), instance.GetType());
            // Id uses header 0x0A, the same field number as the lesson's Id. It lives inside the
            // slide's own sub-message, so the two never clash.
            string __fieldId = instance.Id;
            if((__fieldId != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldId, dest);
            }
            // Sequence is always written, even when zero, unlike the string fields around it,
            // which are skipped when null.
            int __fieldSequence = instance.Sequence;
            // The header is (2 << 3 | 0) = 0x10. For example, Sequence 1 writes 0x10 0x01, and
            // Sequence 0 writes 0x10 0x00.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(__fieldSequence, dest);
            // Title is field 3 with header (3 << 3 | 2) = 0x1A and is skipped when null.
            string __fieldTitle = instance.Title;
            if((__fieldTitle != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldTitle, dest);
            }
            // Body is field 4 with header 0x22. Its length prefix gains a varint byte for every 7
            // bits of byte length, so a body of 200 UTF-8 bytes takes the two-byte prefix 0xC8
            // 0x01.
            string __fieldBody = instance.Body;
            if((__fieldBody != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldBody, dest);
            }
            // ImageUrl is field 5 with header 0x2A and is written as plain text.
            string __fieldImageUrl = instance.ImageUrl;
            if((__fieldImageUrl != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldImageUrl, dest);
            }
            // ActionUrl is field 6 with header 0x32. It is stored as text only, and no link check
            // happens here.
            string __fieldActionUrl = instance.ActionUrl;
            if((__fieldActionUrl != null))
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(__fieldActionUrl, dest);
            }
        }
        /// <summary>
        /// Reads one slide. The lesson Read always passes null, so from there each slide object is
        /// created on its first field, or at the end for an empty slide. A caller that passes an
        /// existing slide gets that slide filled in place.
        /// </summary>
        static global::TorneVik.Common.FtueLessonSlideModel Read(global::TorneVik.Common.FtueLessonSlideModel instance, ProtoBuf.ProtoReader source)
        {
            int num;
            // A field number of 0 or less ends the loop. That happens at the end of this sub-item,
            // or at the end of the stream for a top-level read.
            while((num = source.ReadFieldHeader()) > 0)
            {
                switch (num) {
                    case 1:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        // A non-null string replaces the current Id, so a repeated field 1 keeps
                        // the last value.
                        string __fieldId = source.ReadString();
                        if((__fieldId != null)) instance.Id = __fieldId;
                        continue;
                    case 2:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        // Sequence is stored as received. Slides are kept in wire order and are
                        // not sorted by this value here.
                        int __fieldSequence = source.ReadInt32();
                        instance.Sequence = __fieldSequence;
                        continue;
                    case 3:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        // Title follows the same rule: the last non-null field 3 wins.
                        string __fieldTitle = source.ReadString();
                        if((__fieldTitle != null)) instance.Title = __fieldTitle;
                        continue;
                    case 4:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        // Body is read whole as one string, however long its length prefix says it
                        // is.
                        string __fieldBody = source.ReadString();
                        if((__fieldBody != null)) instance.Body = __fieldBody;
                        continue;
                    case 5:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        string __fieldImageUrl = source.ReadString();
                        if((__fieldImageUrl != null)) instance.ImageUrl = __fieldImageUrl;
                        continue;
                    case 6:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        // ActionUrl is stored as received, and no link check happens here.
                        string __fieldActionUrl = source.ReadString();
                        if((__fieldActionUrl != null)) instance.ActionUrl = __fieldActionUrl;
                        continue;
                    // Unknown slide fields are skipped and are not written back out.
                    default:
                        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
                        source.SkipField();
                        continue;
                }
            }
            // An empty slide message still yields a new default slide, never null.
            if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.FtueLessonSlideModel(), source);
            return instance;
        }

        /// <summary>
        /// Writes a bare ScreenTrigger as field 1 of its own message, using the same
        /// member-to-number table as the lesson's field 3. Values outside that table are rejected
        /// the same way.
        /// </summary>
        static void Write(global::TorneVik.Common.ScreenTrigger instance, ProtoBuf.ProtoWriter dest)
        {
            // The header is (1 << 3 | 0) = 0x08, and the switch below supplies the value. For
            // example, Store writes 0x08 0x04.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            // Each case repeats the lesson's field 3 mapping number for number. Changing only one
            // table would make the two writes disagree for the same member.
            switch (instance) {
                case global::TorneVik.Common.ScreenTrigger.MainMenu:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.EventsHub:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.Achievements:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DMSHub:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.Store:
                    ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.PvPGameboard:
                    ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.TournamentGameboard:
                    ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.SitNGoGameboard:
                    ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.RankedPlayGameboard:
                    ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DMSGameboard:
                    ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.CommunityEvent:
                    ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.Scratchers:
                    ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.VanityFrames:
                    ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.VanityDice:
                    ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.NewGameScreen:
                    ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.RankedPlayHub:
                    ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DoOver:
                    ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.Stats:
                    ProtoBuf.ProtoWriter.WriteInt32(17, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.TournamentLobby:
                    ProtoBuf.ProtoWriter.WriteInt32(18, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DMSLobby:
                    ProtoBuf.ProtoWriter.WriteInt32(19, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.WeeklyChallengeLobby:
                    ProtoBuf.ProtoWriter.WriteInt32(20, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.WeeklyChallengeMenuButton:
                    ProtoBuf.ProtoWriter.WriteInt32(21, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.TreeClimbLobby:
                    ProtoBuf.ProtoWriter.WriteInt32(22, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.PvpWagering:
                    ProtoBuf.ProtoWriter.WriteInt32(23, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.TreeClimbLobbyV2:
                    ProtoBuf.ProtoWriter.WriteInt32(24, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.Maze:
                    ProtoBuf.ProtoWriter.WriteInt32(25, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.ScratchersV2MainMenu:
                    ProtoBuf.ProtoWriter.WriteInt32(26, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.ScratchersV2:
                    ProtoBuf.ProtoWriter.WriteInt32(27, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.MazeShards:
                    ProtoBuf.ProtoWriter.WriteInt32(28, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DMSMenu:
                    ProtoBuf.ProtoWriter.WriteInt32(29, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DMSTower:
                    ProtoBuf.ProtoWriter.WriteInt32(30, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.DiceDuelsDisplayed:
                    ProtoBuf.ProtoWriter.WriteInt32(31, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.EnteredFastPlayGameBoard:
                    ProtoBuf.ProtoWriter.WriteInt32(32, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.EnteredTournamentGameBoard:
                    ProtoBuf.ProtoWriter.WriteInt32(33, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.GameBoard:
                    ProtoBuf.ProtoWriter.WriteInt32(34, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.OpenAwardsMenu:
                    ProtoBuf.ProtoWriter.WriteInt32(35, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.OpenDiceCollection:
                    ProtoBuf.ProtoWriter.WriteInt32(36, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.OpenFramesCollection:
                    ProtoBuf.ProtoWriter.WriteInt32(37, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.RevampMainMenu:
                    ProtoBuf.ProtoWriter.WriteInt32(38, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.ShowMainMenu:
                    ProtoBuf.ProtoWriter.WriteInt32(39, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.ShowingArenas:
                    ProtoBuf.ProtoWriter.WriteInt32(40, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.Tournament:
                    ProtoBuf.ProtoWriter.WriteInt32(41, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.ViewWeeklyChallenge:
                    ProtoBuf.ProtoWriter.WriteInt32(42, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.WeeklyChallenge:
                    ProtoBuf.ProtoWriter.WriteInt32(43, dest);
                    break;
                case global::TorneVik.Common.ScreenTrigger.WeeklyChallengeVisited:
                    ProtoBuf.ProtoWriter.WriteInt32(44, dest);
                    break;
                default:
                    // Unlisted values throw here after the field 1 header is already in dest, the
                    // same as in the lesson Write.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, instance);
                    break;
            }
        }
    }
}
