/*
 * Serializes rivalry data objects and their response envelopes to and from the protobuf wire
 * format, using protobuf-net's low-level ProtoReader and ProtoWriter. Each Write emits an object's
 * properties under fixed field numbers, and the matching Read loops over field headers and
 * dispatches on the number, so the two must agree: RivalryDto uses 1 to 6, and the Response
 * envelopes use 1, 2, 3 and 101. Nested messages are framed with StartSubItem/EndSubItem and
 * handed to the Read or Write overload for the nested type. Every Read creates its target on the
 * first field it meets if none was passed in. It returns a new instance even for an empty message,
 * so callers always get a non-null object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.Rivalry;

namespace Dice.Client {
    public sealed partial class Serializers : TypeModel {
        /// <summary>
        /// Decodes a Response&lt;RivalryConfigDto&gt; envelope. Field 1 is Error, 2 is IsSuccess, 3
        /// is Trace and 101 is Data. A non-null response passed in is filled in place, so fields
        /// missing from the payload keep their current values.
        /// </summary>
        private static Response<RivalryConfigDto> Read (Response<RivalryConfigDto> response, ProtoReader protoReader) {
			int field;
			// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
			// the loop. Each case must consume its field's value completely, or the next header
			// read starts in the middle of data.
			while ((field = protoReader.ReadFieldHeader ()) > 0)
				switch (field) {
				case 1:
                    // Every case repeats this lazy creation so that an instance exists before the
                    // first assignment. Only the first field decoded actually creates it, because
                    // response is non-null from then on. NoteObject registers the new instance
                    // with the reader before any of its fields are filled.
                    if (response == null) {
                        Response<RivalryConfigDto> num = new Response<RivalryConfigDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    // StartSubItem limits the reader to the length-prefixed nested message, and
                    // EndSubItem must follow to return to the outer message. Without it, the outer
                    // loop would read the Error's bytes as its own fields.
                    SubItemToken subItemToken0 = ProtoReader.StartSubItem (protoReader);
                    // Passing the current Error rather than null lets a repeated field 1 merge
                    // into the same Error object instead of replacing it.
                    Error error0 = Read (response.Error, protoReader);
                    ProtoReader.EndSubItem (subItemToken0, protoReader);
                    Error error1 = error0;
                    if (error1 != null) {
                        response.Error = error1;
                        continue;
                    }
                    continue;
				case 2:
                    if (response == null) {
                        Response<RivalryConfigDto> num = new Response<RivalryConfigDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    // The bool is assigned unconditionally, so a payload that carries field 2 as
                    // false overwrites an existing true.
                    bool flag0 = protoReader.ReadBoolean ();
                    response.IsSuccess = flag0;
                    continue;
				case 3:
                    if (response == null) {
                        Response<RivalryConfigDto> num = new Response<RivalryConfigDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    string str = protoReader.ReadString ();
                    if (str != null) {
                        response.Trace = str;
                        continue;
                    }
                    continue;
				case 101:
                    if (response == null) {
                        Response<RivalryConfigDto> num = new Response<RivalryConfigDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    SubItemToken subItemToken1 = ProtoReader.StartSubItem (protoReader);
                    // The existing Data is handed in, so its fields are merged with the incoming
                    // ones rather than replaced wholesale.
                    RivalryConfigDto rivalryConfigDto0 = Read (response.Data, protoReader);
                    ProtoReader.EndSubItem (subItemToken1, protoReader);
                    RivalryConfigDto rivalryConfigDto1 = rivalryConfigDto0;
                    if (rivalryConfigDto1 != null) {
                        response.Data = rivalryConfigDto1;
                        continue;
                    }
                    continue;
				// Unrecognised field numbers are skipped, not treated as errors, so a payload with
				// extra fields still decodes. Even an unknown field forces the instance to be
				// created.
				default:
                    if (response == null) {
                        Response<RivalryConfigDto> num = new Response<RivalryConfigDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    protoReader.SkipField ();
                    continue;
				}
			Response<RivalryConfigDto> num1;
			// Reached when the message contained no fields at all and no instance was passed in. A
			// fresh default object is returned so the method never yields null.
			if ((object) response == null) {
                num1 = new Response<RivalryConfigDto> ();
                ProtoReader.NoteObject ((object) num1, protoReader);
			}
			else
				num1 = response;
			return num1;
		}
        
        /// <summary>
        /// Encodes a RivalryDto. The exact-type check makes any subclass throw, because only
        /// RivalryDto's own fields would be written. RivalUserId, Level and WinStreak are written
        /// every time, even when they are 0. The lists, and InitialDate when it is null, are
        /// written only when present.
        /// </summary>
        private static void Write (RivalryDto message, ProtoWriter writer) {
			if (message.GetType () != typeof (RivalryDto))
				TypeModel.ThrowUnexpectedSubtype (typeof (RivalryDto), message.GetType ());
			int num0 = message.RivalUserId;
			// Int32 values use the Variant wire type. Under standard protobuf encoding, a negative
			// number here takes ten bytes.
			ProtoWriter.WriteFieldHeader (1, WireType.Variant, writer);
			ProtoWriter.WriteInt32 (num0, writer);
			int num1 = message.Level;
			ProtoWriter.WriteFieldHeader (2, WireType.Variant, writer);
			ProtoWriter.WriteInt32 (num1, writer);
			List<RivalryTrackDto> rivalryTrackDtoList = message.Track;
			if (rivalryTrackDtoList != null) {
				List<RivalryTrackDto> rivalryTrackDtoList1 = rivalryTrackDtoList;
				// Lists are written as repeated, unpacked fields, with a separate header and
				// length-prefixed sub-message for each element. For example, a Track holding 2
				// entries produces two consecutive field-3 records. An empty list writes nothing,
				// the same as a null one.
				foreach (RivalryTrackDto rivalryTrackDto in rivalryTrackDtoList1) {
                    ProtoWriter.WriteFieldHeader (3, WireType.String, writer);
                    SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) rivalryTrackDto, writer);
                    Write (rivalryTrackDto, writer);
					ProtoWriter.EndSubItem (subItemToken, writer);
				}
			}
			List<LineItemAdjustmentDto> lineItemAdjustmentDtoList = message.Bonus;
			if (lineItemAdjustmentDtoList != null) {
				List<LineItemAdjustmentDto> lineItemAdjustmentDtoList1 = lineItemAdjustmentDtoList;
				foreach (LineItemAdjustmentDto lineItemAdjustmentDto in lineItemAdjustmentDtoList1) {
                    ProtoWriter.WriteFieldHeader (4, WireType.String, writer);
                    SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) lineItemAdjustmentDto, writer);
                    Write (lineItemAdjustmentDto, writer);
					ProtoWriter.EndSubItem (subItemToken, writer);
				}
			}
			DateTime? dateTimeNullableType = message.InitialDate;
			if (dateTimeNullableType.HasValue) {
				DateTime num2 = dateTimeNullableType.GetValueOrDefault ();
				// BclHelpers encodes a DateTime as its own small nested message, which is why the
				// header uses WireType.String rather than a fixed-width type.
				ProtoWriter.WriteFieldHeader (5, WireType.String, writer);
				BclHelpers.WriteDateTime (num2, writer);
			}
			int num3 = message.WinStreak;
			ProtoWriter.WriteFieldHeader (6, WireType.Variant, writer);
			ProtoWriter.WriteInt32 (num3, writer);
		}

        /// <summary>
        /// Decodes a RivalryDto, using the same field numbers that Write(RivalryDto) emits. Unknown
        /// fields are skipped, and an empty message yields a new default RivalryDto.
        /// </summary>
        private static RivalryDto Read (RivalryDto serializable, ProtoReader protoReader) {
            int field;
            while ((field = protoReader.ReadFieldHeader ()) > 0)
                switch (field) {
                case 1:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    int num1 = protoReader.ReadInt32 ();
                    serializable.RivalUserId = num1;
                    continue;
                case 2:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    int num2 = protoReader.ReadInt32 ();
                    serializable.Level = num2;
                    continue;
                case 3:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    // The incoming elements are appended to the existing Track list if there is
                    // one, and a new list is allocated only when Track is null. Keeping the
                    // original reference in a second variable lets the step after the loop tell
                    // which of the two happened.
                    List<RivalryTrackDto> rivalryTrackDtoList1 = serializable.Track;
                    List<RivalryTrackDto> rivalryTrackDtoList2 = rivalryTrackDtoList1;
                    if (rivalryTrackDtoList1 == null) {
                        rivalryTrackDtoList1 = new List<RivalryTrackDto> ();
                    }
                    // The field number is captured before the loop, because TryReadFieldHeader
                    // compares the next header against it. TryReadFieldHeader consumes that header
                    // only if it matches, so the loop takes a run of consecutive field-3 records.
                    int num3 = protoReader.FieldNumber;
                    do {
                        List<RivalryTrackDto> rivalryTrackDtoList3 = rivalryTrackDtoList1;
                        SubItemToken subItemToken = ProtoReader.StartSubItem (protoReader);
                        // Each element is read with null, so every record creates its own new
                        // RivalryTrackDto instead of merging into a previous one.
                        RivalryTrackDto rivalryTrackDto = Read ((RivalryTrackDto) null, protoReader);
                        ProtoReader.EndSubItem (subItemToken, protoReader);
                        rivalryTrackDtoList3.Add (rivalryTrackDto);
                    } while (protoReader.TryReadFieldHeader (num3));
                    // The list is written back only if it was newly allocated. Example: Track is
                    // null and three consecutive field-3 records arrive, so a new three-element
                    // list is assigned. If Track already held 2 items, the 3 are appended in place
                    // and no assignment is needed. If field-3 records are split by another field,
                    // the case runs again and appends to the same list.
                    List<RivalryTrackDto> rivalryTrackDtoList4 = (object) rivalryTrackDtoList2 == (object) rivalryTrackDtoList1 ? (List<RivalryTrackDto>) null : rivalryTrackDtoList1;
                    if (rivalryTrackDtoList4 != null) {
                        serializable.Track = rivalryTrackDtoList4;
                        continue;
                    }
                    continue;
                case 4:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    // Bonus follows the same append-or-allocate pattern as Track: one
                    // LineItemAdjustmentDto per consecutive field-4 record, and a write-back only
                    // when a new list was created.
                    List<LineItemAdjustmentDto> lineItemAdjustmentDtoList1 = serializable.Bonus;
                    List<LineItemAdjustmentDto> lineItemAdjustmentDtoList2 = lineItemAdjustmentDtoList1;
                    if (lineItemAdjustmentDtoList1 == null) {
                        lineItemAdjustmentDtoList1 = new List<LineItemAdjustmentDto> ();
                    }
                    int num4 = protoReader.FieldNumber;
                    do {
                        List<LineItemAdjustmentDto> lineItemAdjustmentDtoList3 = lineItemAdjustmentDtoList1;
                        SubItemToken subItemToken = ProtoReader.StartSubItem (protoReader);
                        LineItemAdjustmentDto lineItemAdjustmentDto = Read ((LineItemAdjustmentDto) null, protoReader);
                        ProtoReader.EndSubItem (subItemToken, protoReader);
                        lineItemAdjustmentDtoList3.Add (lineItemAdjustmentDto);
                    } while (protoReader.TryReadFieldHeader (num4));
                    List<LineItemAdjustmentDto> lineItemAdjustmentDtoList4 = (object) lineItemAdjustmentDtoList2 == (object) lineItemAdjustmentDtoList1 ? (List<LineItemAdjustmentDto>) null : lineItemAdjustmentDtoList1;
                    if (lineItemAdjustmentDtoList4 != null) {
                        serializable.Bonus = lineItemAdjustmentDtoList4;
                        continue;
                    }
                    continue;
                case 5:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    // Because InitialDate is nullable, the field being present is what sets it. A
                    // date that decodes to DateTime's default value is still stored as a value and
                    // not as null.
                    DateTime? nullable = new DateTime? (BclHelpers.ReadDateTime (protoReader));
                    serializable.InitialDate = nullable;
                    continue;
                case 6:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    int num5 = protoReader.ReadInt32 ();
                    serializable.WinStreak = num5;
                    continue;
                default:
                    if (serializable == null) {
                        RivalryDto rivalryDto = new RivalryDto ();
                        ProtoReader.NoteObject ((object) rivalryDto, protoReader);
                        serializable = rivalryDto;
                    }
                    protoReader.SkipField ();
                    continue;
                }
            RivalryDto rivalryDto1;
            if ((object) serializable == null) {
                rivalryDto1 = new RivalryDto ();
                ProtoReader.NoteObject ((object) rivalryDto1, protoReader);
            }
            else
                rivalryDto1 = serializable;
            return rivalryDto1;
        }

        /// <summary>
        /// Encodes a Response&lt;RivalryDto&gt; envelope with the same layout that
        /// Read(Response&lt;RivalryDto&gt;) expects. IsSuccess is always written. Error, Trace and
        /// Data are omitted when they are null, so a reader leaves those properties unchanged.
        /// </summary>
        private static void Write (Response<RivalryDto> message, ProtoWriter writer) {
			if (message.GetType () != typeof (Response<RivalryDto>))
				TypeModel.ThrowUnexpectedSubtype (typeof (Response<RivalryDto>), message.GetType ());
			Error error = message.Error;
			if (error != null) {
                ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                SubItemToken num = ProtoWriter.StartSubItem ((object) error, writer);
				Write (error, writer);
				ProtoWriter.EndSubItem (num, writer);
			}
			bool flag = message.IsSuccess;
			ProtoWriter.WriteFieldHeader (2, WireType.Variant, writer);
			ProtoWriter.WriteBoolean (flag, writer);
			string trace = message.Trace;
			if (trace != null) {
				ProtoWriter.WriteFieldHeader (3, WireType.String, writer);
				ProtoWriter.WriteString (trace, writer);
			}
			RivalryDto rivalryDto = message.Data;
			if (rivalryDto != null) {
                // Data uses field 101, not the next free number, which keeps it apart from the
                // envelope's fields 1 to 3. The same number must appear in the Read case below.
                ProtoWriter.WriteFieldHeader (101, WireType.String, writer);
                SubItemToken num = ProtoWriter.StartSubItem ((object) rivalryDto, writer);
				Write (rivalryDto, writer);
				ProtoWriter.EndSubItem (num, writer);
			}
		}
        
        /// <summary>
        /// Decodes a Response&lt;RivalryDto&gt; envelope. It follows the same steps as the
        /// RivalryConfigDto variant, but the field-101 payload goes through Read(RivalryDto).
        /// </summary>
        private static Response<RivalryDto> Read (Response<RivalryDto> response, ProtoReader protoReader) {
			int field;
			while ((field = protoReader.ReadFieldHeader ()) > 0)
				switch (field) {
				case 1:
                    if (response == null) {
                        Response<RivalryDto> num = new Response<RivalryDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    SubItemToken subItemToken0 = ProtoReader.StartSubItem (protoReader);
                    Error error0 = Read (response.Error, protoReader);
                    ProtoReader.EndSubItem (subItemToken0, protoReader);
                    Error error1 = error0;
                    if (error1 != null) {
                        response.Error = error1;
                        continue;
                    }
                    continue;
				case 2:
                    if (response == null) {
                        Response<RivalryDto> num = new Response<RivalryDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    // The bool is assigned unconditionally, so a field 2 carrying false overwrites
                    // whatever IsSuccess held before.
                    bool flag0 = protoReader.ReadBoolean ();
                    response.IsSuccess = flag0;
                    continue;
				case 3:
                    if (response == null) {
                        Response<RivalryDto> num = new Response<RivalryDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    string str = protoReader.ReadString ();
                    if (str != null) {
                        response.Trace = str;
                        continue;
                    }
                    continue;
				case 101:
                    if (response == null) {
                        Response<RivalryDto> num = new Response<RivalryDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    SubItemToken subItemToken1 = ProtoReader.StartSubItem (protoReader);
                    // The current Data, which may be null, is passed in. A null value makes
                    // Read(RivalryDto) allocate a new object, and an existing one has the incoming
                    // fields merged into it.
                    RivalryDto rivalryDto0 = Read (response.Data, protoReader);
                    ProtoReader.EndSubItem (subItemToken1, protoReader);
                    RivalryDto rivalryDto1 = rivalryDto0;
                    if (rivalryDto1 != null) {
                        response.Data = rivalryDto1;
                        continue;
                    }
                    continue;
				default:
                    if (response == null) {
                        Response<RivalryDto> num = new Response<RivalryDto> ();
                        ProtoReader.NoteObject ((object) num, protoReader);
                        response = num;
                    }
                    // Unknown fields are skipped, so the envelope can carry fields this reader
                    // does not handle without failing.
                    protoReader.SkipField ();
                    continue;
				}
			Response<RivalryDto> num1;
			if ((object) response == null) {
                num1 = new Response<RivalryDto> ();
                ProtoReader.NoteObject ((object) num1, protoReader);
			}
			else
				num1 = response;
			return num1;
		}
        
        /// <summary>
        /// Encodes a RivalryEndGameRewardDto as one flat message. The base-class properties Rewards
        /// (field 1) and RewardInboxId (field 2) are read through a cast to BaseEndGameRewardDto
        /// and written next to the subclass's own Rivalry (field 101), with no nested base-type
        /// sub-message. The exact-type check rejects any further subclass.
        /// </summary>
        private static void Write (RivalryEndGameRewardDto message, ProtoWriter writer) {
			if (message.GetType () != typeof (RivalryEndGameRewardDto))
				TypeModel.ThrowUnexpectedSubtype (typeof (RivalryEndGameRewardDto), message.GetType ());
			List<GrantedLineItemAdjustmentDto> lineItemAdjustmentDtoList = ((BaseEndGameRewardDto) message).Rewards;
			if (lineItemAdjustmentDtoList != null) {
				List<GrantedLineItemAdjustmentDto> lineItemAdjustmentDtoList1 = lineItemAdjustmentDtoList;
				// Each granted adjustment becomes its own field-1 sub-message. A null or empty
				// Rewards list writes nothing.
				foreach (GrantedLineItemAdjustmentDto lineItemAdjustmentDto in lineItemAdjustmentDtoList1) {
                    ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                    SubItemToken subItemToken = ProtoWriter.StartSubItem ((object) lineItemAdjustmentDto, writer);
                    Write (lineItemAdjustmentDto, writer);
					ProtoWriter.EndSubItem (subItemToken, writer);
				}
			}
			string str = ((BaseEndGameRewardDto) message).RewardInboxId;
			if (str != null) {
				ProtoWriter.WriteFieldHeader (2, WireType.String, writer);
				ProtoWriter.WriteString (str, writer);
			}
			RivalryDto rivalryDto = message.Rivalry;
			if (rivalryDto != null) {
                ProtoWriter.WriteFieldHeader (101, WireType.String, writer);
                SubItemToken num = ProtoWriter.StartSubItem ((object) rivalryDto, writer);
				Write (rivalryDto, writer);
				ProtoWriter.EndSubItem (num, writer);
			}
		}

        /// <summary>
        /// Decodes the flat layout that Write(RivalryEndGameRewardDto) produces. Fields 1 and 2 are
        /// assigned through the base-class cast, and 101 fills Rivalry.
        /// </summary>
        private static RivalryEndGameRewardDto Read (RivalryEndGameRewardDto serializable, ProtoReader protoReader) {
            int field;
            while ((field = protoReader.ReadFieldHeader ()) > 0)
                switch (field) {
                case 1:
                    if (serializable == null) {
                        RivalryEndGameRewardDto gameRewardDto = new RivalryEndGameRewardDto ();
                        ProtoReader.NoteObject ((object) gameRewardDto, protoReader);
                        serializable = gameRewardDto;
                    }
                    // Rewards uses the append-or-allocate pattern: consecutive field-1 records are
                    // appended to the existing list, or to a new one that is then assigned back.
                    List<GrantedLineItemAdjustmentDto> lineItemAdjustmentDtoList1 = ((BaseEndGameRewardDto) serializable).Rewards;
                    List<GrantedLineItemAdjustmentDto> lineItemAdjustmentDtoList2 = lineItemAdjustmentDtoList1;
                    if (lineItemAdjustmentDtoList1 == null) {
                        lineItemAdjustmentDtoList1 = new List<GrantedLineItemAdjustmentDto> ();
                    }
                    int num1 = protoReader.FieldNumber;
                    do {
                        List<GrantedLineItemAdjustmentDto> lineItemAdjustmentDtoList3 = lineItemAdjustmentDtoList1;
                        SubItemToken subItemToken = ProtoReader.StartSubItem (protoReader);
                        GrantedLineItemAdjustmentDto lineItemAdjustmentDto = Read ((GrantedLineItemAdjustmentDto) null, protoReader);
                        ProtoReader.EndSubItem (subItemToken, protoReader);
                        lineItemAdjustmentDtoList3.Add (lineItemAdjustmentDto);
                    } while (protoReader.TryReadFieldHeader (num1));
                    List<GrantedLineItemAdjustmentDto> lineItemAdjustmentDtoList4 = (object) lineItemAdjustmentDtoList2 == (object) lineItemAdjustmentDtoList1 ? (List<GrantedLineItemAdjustmentDto>) null : lineItemAdjustmentDtoList1;
                    if (lineItemAdjustmentDtoList4 != null) {
                        ((BaseEndGameRewardDto) serializable).Rewards = lineItemAdjustmentDtoList4;
                        continue;
                    }
                    continue;
                case 2:
                    if (serializable == null) {
                        RivalryEndGameRewardDto gameRewardDto = new RivalryEndGameRewardDto ();
                        ProtoReader.NoteObject ((object) gameRewardDto, protoReader);
                        serializable = gameRewardDto;
                    }
                    // RewardInboxId is assigned only when ReadString returns a non-null value.
                    // Otherwise the current value is kept.
                    string str = protoReader.ReadString ();
                    if (str != null) {
                        ((BaseEndGameRewardDto) serializable).RewardInboxId = str;
                        continue;
                    }
                    continue;
                case 101:
                    if (serializable == null) {
                        RivalryEndGameRewardDto gameRewardDto = new RivalryEndGameRewardDto ();
                        ProtoReader.NoteObject ((object) gameRewardDto, protoReader);
                        serializable = gameRewardDto;
                    }
                    // The existing Rivalry is passed in, so a repeated field 101 merges into one
                    // RivalryDto rather than creating a second.
                    RivalryDto rivalryDto1 = serializable.Rivalry;
                    SubItemToken subItemToken1 = ProtoReader.StartSubItem (protoReader);
                    RivalryDto rivalryDto2 = Read (rivalryDto1, protoReader);
                    ProtoReader.EndSubItem (subItemToken1, protoReader);
                    RivalryDto rivalryDto3 = rivalryDto2;
                    if (rivalryDto3 != null) {
                        serializable.Rivalry = rivalryDto3;
                        continue;
                    }
                    continue;
                default:
                    if (serializable == null) {
                        RivalryEndGameRewardDto gameRewardDto = new RivalryEndGameRewardDto ();
                        ProtoReader.NoteObject ((object) gameRewardDto, protoReader);
                        serializable = gameRewardDto;
                    }
                    protoReader.SkipField ();
                    continue;
                }
            RivalryEndGameRewardDto gameRewardDto4;
            if ((object) serializable == null) {
                gameRewardDto4 = new RivalryEndGameRewardDto ();
                ProtoReader.NoteObject ((object) gameRewardDto4, protoReader);
            }
            else
                gameRewardDto4 = serializable;
            return gameRewardDto4;
        }

        /// <summary>
        /// Encodes a RivalryTrackDto. Outcome is written as a Variant int32 only when it has a
        /// value, and Reward only when it is non-null. An empty track therefore produces a
        /// zero-length sub-message.
        /// </summary>
        private static void Write (RivalryTrackDto message, ProtoWriter writer) {
			if (message.GetType () != typeof (RivalryTrackDto))
				TypeModel.ThrowUnexpectedSubtype (typeof (RivalryTrackDto), message.GetType ());
			GameOutcome? gameOutcomeNullableType = message.Outcome;
			if (gameOutcomeNullableType.HasValue) {
				GameOutcome gameOutcome = gameOutcomeNullableType.GetValueOrDefault ();
				ProtoWriter.WriteFieldHeader (1, WireType.Variant, writer);
				// The enum goes out as its underlying integer, so the numeric values of
				// GameOutcome members form part of the wire format.
				ProtoWriter.WriteInt32 ((int) gameOutcome, writer);
			}
			LineItemAdjustmentDto lineItemAdjustmentDto = message.Reward;
			if (lineItemAdjustmentDto != null) {
				ProtoWriter.WriteFieldHeader (2, WireType.String, writer);
				SubItemToken num = ProtoWriter.StartSubItem ((object) lineItemAdjustmentDto, writer);
				Write (lineItemAdjustmentDto, writer);
				ProtoWriter.EndSubItem (num, writer);
			}
		}

        /// <summary>
        /// Decodes a RivalryTrackDto. Field 1 fills Outcome and field 2 fills Reward, and other
        /// fields are skipped.
        /// </summary>
        private static RivalryTrackDto Read (RivalryTrackDto serializable, ProtoReader protoReader) {
            int field;
            while ((field = protoReader.ReadFieldHeader ()) > 0)
                switch (field) {
                case 1:
                    if (serializable == null) {
                        RivalryTrackDto rivalryTrackDto = new RivalryTrackDto ();
                        ProtoReader.NoteObject ((object) rivalryTrackDto, protoReader);
                        serializable = rivalryTrackDto;
                    }
                    // The raw int32 is cast straight to GameOutcome, so Outcome holds whatever
                    // number was on the wire. The presence of field 1 alone makes the nullable
                    // non-null.
                    GameOutcome? nullable = new GameOutcome?((GameOutcome) protoReader.ReadInt32 ());
                    serializable.Outcome = nullable;
                    continue;
                case 2:
                    if (serializable == null) {
                        RivalryTrackDto rivalryTrackDto = new RivalryTrackDto ();
                        ProtoReader.NoteObject ((object) rivalryTrackDto, protoReader);
                        serializable = rivalryTrackDto;
                    }
                    LineItemAdjustmentDto lineItemAdjustmentDto0 = serializable.Reward;
                    SubItemToken subItemToken = ProtoReader.StartSubItem (protoReader);
                    // The current Reward is passed in, so a repeated field 2 merges into the same
                    // LineItemAdjustmentDto.
                    LineItemAdjustmentDto lineItemAdjustmentDto1 = Read (lineItemAdjustmentDto0, protoReader);
                    ProtoReader.EndSubItem (subItemToken, protoReader);
                    LineItemAdjustmentDto lineItemAdjustmentDto2 = lineItemAdjustmentDto1;
                    if (lineItemAdjustmentDto2 != null) {
                        serializable.Reward = lineItemAdjustmentDto2;
                        continue;
                    }
                    continue;
                default:
                    if (serializable == null) {
                        RivalryTrackDto rivalryTrackDto = new RivalryTrackDto ();
                        ProtoReader.NoteObject ((object) rivalryTrackDto, protoReader);
                        serializable = rivalryTrackDto;
                    }
                    protoReader.SkipField ();
                    continue;
                }
            RivalryTrackDto rivalryTrackDto1;
            if ((object) serializable == null) {
                rivalryTrackDto1 = new RivalryTrackDto ();
                ProtoReader.NoteObject ((object) rivalryTrackDto1, protoReader);
            }
            else
                rivalryTrackDto1 = serializable;
            return rivalryTrackDto1;
        }

        /// <summary>
        /// Encodes a RivalsResponse, which holds only the repeated field 1. A null list returns
        /// before anything is written, and an empty list also writes nothing. Both therefore decode
        /// to whatever Rivals a new RivalsResponse starts with.
        /// </summary>
        private static void Write (RivalsResponse message, ProtoWriter writer) {
			if (message.GetType () != typeof (RivalsResponse))
				TypeModel.ThrowUnexpectedSubtype (typeof (RivalsResponse), message.GetType ());
			List<RivalUserDto> rivalUserDtoList = message.Rivals;
			if (rivalUserDtoList == null) return;
			List<RivalUserDto> rivalUserDtoList1 = rivalUserDtoList;
			// Each rival becomes its own length-prefixed field-1 sub-message, written through
			// Write(RivalUserDto).
			foreach (RivalUserDto rivalUserDto in rivalUserDtoList1) {
                ProtoWriter.WriteFieldHeader (1, WireType.String, writer);
                SubItemToken num = ProtoWriter.StartSubItem ((object) rivalUserDto, writer);
                Write (rivalUserDto, writer);
				ProtoWriter.EndSubItem (num, writer);
			}
		}
        
        /// <summary>
        /// Decodes a RivalsResponse. Field 1 records are gathered into Rivals, and any other field
        /// is skipped.
        /// </summary>
        private static RivalsResponse Read (RivalsResponse serializable, ProtoReader protoReader) {
            int field;
            while ((field = protoReader.ReadFieldHeader ()) > 0)
                switch (field) {
                case 1:
                    if (serializable == null) {
                        RivalsResponse rivalsResponse = new RivalsResponse ();
                        ProtoReader.NoteObject ((object) rivalsResponse, protoReader);
                        serializable = rivalsResponse;
                    }
                    // Rivals uses the same append-or-allocate pattern as the other lists: existing
                    // entries are kept, and the incoming ones are added after them.
                    List<RivalUserDto> rivalUserDtoList1 = serializable.Rivals;
                    List<RivalUserDto> rivalUserDtoList2 = rivalUserDtoList1;
                    if (rivalUserDtoList1 == null) {
                        rivalUserDtoList1 = new List<RivalUserDto> ();
                    }
                    int num = protoReader.FieldNumber;
                    do {
                        List<RivalUserDto> rivalUserDtoList3 = rivalUserDtoList1;
                        SubItemToken subItemToken = ProtoReader.StartSubItem (protoReader);
                        // Each rival is read with null, so every record produces its own new
                        // RivalUserDto.
                        RivalUserDto rivalUserDto = Read ((RivalUserDto) null, protoReader);
                        ProtoReader.EndSubItem (subItemToken, protoReader);
                        rivalUserDtoList3.Add (rivalUserDto);
                    } while (protoReader.TryReadFieldHeader (num));
                    // Rivals is assigned only when a new list was allocated above. If the existing
                    // list was extended in place, it is already the object's list.
                    List<RivalUserDto> rivalUserDtoList4 = (object) rivalUserDtoList2 == (object) rivalUserDtoList1 ? (List<RivalUserDto>) null : rivalUserDtoList1;
                    if (rivalUserDtoList4 != null) {
                        serializable.Rivals = rivalUserDtoList4;
                        continue;
                    }
                    continue;
                default:
                    if (serializable == null) {
                        RivalsResponse rivalsResponse = new RivalsResponse ();
                        ProtoReader.NoteObject ((object) rivalsResponse, protoReader);
                        serializable = rivalsResponse;
                    }
                    protoReader.SkipField ();
                    continue;
                }
            RivalsResponse rivalsResponse1;
            // An empty message with no instance passed in still returns a new RivalsResponse
            // rather than null.
            if ((object) serializable == null) {
                rivalsResponse1 = new RivalsResponse ();
                ProtoReader.NoteObject ((object) rivalsResponse1, protoReader);
            }
            else
                rivalsResponse1 = serializable;
            return rivalsResponse1;
        }
    }
}
