/*
 * Hand-written protobuf-net serializers encode and decode the club response envelopes and the club
 * set and perks payloads as protocol-buffer messages, within the partial Serializers type model.
 * Each Write method checks that the object is exactly its declared type. It then emits fields in
 * ascending number order, wraps each nested message in StartSubItem and EndSubItem, and hands it
 * to the Write overload for that type. Each Read method loops over field headers until
 * ReadFieldHeader returns zero, switches on the field number and calls the matching Read overload
 * inside the same framing. Every Response envelope here uses field 1 for Error, 2 for IsSuccess, 3
 * for Trace and 101 for Data, so the Write and Read of a pair must keep these numbers in step.
 * Read creates its target lazily, registers it with NoteObject before filling it, and returns an
 * empty object rather than null when no fields arrive.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Common.Modules.Clubs;

namespace Dice.Client {
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Encodes a Response whose Data is a list of club requests. A null Error, Trace or Data
        /// list is left out entirely, but IsSuccess is always written, so even a false value costs
        /// two bytes on the wire: header 0x10, which is (2 &lt;&lt; 3) | 0 for a varint, followed
        /// by 0x00.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>> obj, global::ProtoBuf.ProtoWriter writer) {
            // The field layout below is fixed to this exact type, so any runtime subtype is
            // refused by ThrowUnexpectedSubtype before anything is written. A null obj already
            // fails here on GetType, so callers must pass a non-null envelope.
            if(((object)obj).GetType() != typeof(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>), ((object)obj).GetType());
            {
                global::TorneVik.Common.Error tmp = obj.Error;
                if(tmp != null) {
                    // Field 1 is written as a length-delimited message with header byte 0x0A,
                    // which is (1 << 3) | 2. StartSubItem opens a length-prefixed frame that
                    // EndSubItem closes once the nested Error writer has finished, so the two
                    // calls must stay paired around the nested Write.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
            {
                bool tmp = obj.IsSuccess;
                // No null check is possible for a bool, so this field appears in every encoded
                // envelope, and a reader always sees an explicit success flag.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
            {
                string tmp = obj.Trace;
                // An absent Trace is not written at all. On reading, the Trace property keeps
                // whatever value the envelope was constructed with.
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
                }
            }
            {
                global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto> tmp = obj.Data;
                if(tmp != null) {
                    // Each element becomes its own field-101 entry, a repeated unpacked field. For
                    // two items the writer emits the header bytes 0xAA 0x06 twice, each followed
                    // by that item's framed body, because (101 << 3) | 2 is 810, which is encoded
                    // as the varint 0xAA 0x06. An empty list writes nothing, so on the wire it
                    // cannot be told apart from a null list.
                    foreach(global::TorneVik.Common.Modules.Clubs.ClubRequestDto subObj in tmp) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(subObj, writer);
                        // The element writer begins by calling GetType on its instance, so every
                        // list element must be non-null for this loop to complete.
                        Write(subObj, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a Response with a list payload. It merges into obj when one is passed, or
        /// creates obj on the first field. Fields may arrive in any order, and unknown numbers are
        /// skipped, so extra fields from a sender do not stop decoding.
        /// </summary>
        private static global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>> Read(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>> obj, global::ProtoBuf.ProtoReader reader) {
	        int num;
	        // ReadFieldHeader returns the next field number, or zero at the end of the current
	        // message or sub-item, and zero ends the loop.
	        while((num = reader.ReadFieldHeader()) > 0)
	            switch(num) {
	                case 1:
		            // Every case creates the envelope on demand and passes it to NoteObject
		            // straight away, so the reader's object tracking knows the instance before any
		            // nested read runs.
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::ProtoBuf.SubItemToken try0_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                // The current Error is passed in, so a repeated field 1 is merged into the
		                // same Error instance instead of replacing it. The result is assigned back
		                // only when it is non-null.
		                global::TorneVik.Common.Error try0_t1 = Read(((global::TorneVik.Common.Response)obj).Error, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(try0_token, reader);
		                global::TorneVik.Common.Error try0_val = try0_t1;
                		if(try0_val != null)
                    		((global::TorneVik.Common.Response)obj).Error = try0_val;
		            }
		            break;
	                case 2:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // IsSuccess is overwritten on each occurrence, so if field 2 appears twice the
                    // last value wins.
                    bool isSuccess = reader.ReadBoolean();
                    ((global::TorneVik.Common.Response)obj).IsSuccess = isSuccess;
                    break;
                case 3:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string trace = reader.ReadString();
                    if (trace != null)
                        ((global::TorneVik.Common.Response)obj).Trace = trace;
                    break;
	                case 101:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
                        // The list path keeps an existing Data list and appends to it. A new list
                        // is created only when Data was null, and forwardResults0 keeps the
                        // original reference so the code can tell afterwards which of the two
                        // cases happened.
                        global::System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubRequestDto> val = obj.Data;
                        global::System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubRequestDto> forwardResults0 = val;
                        if (val == null)
                            val = new System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubRequestDto>();
                        // This saves the current field number (101), so the loop below can keep
                        // consuming consecutive entries of the same field without going back
                        // through the outer switch.
                        int nextField0 = reader.FieldNumber;
                        do {
                            System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubRequestDto> lastvalue1 = val;
                            global::ProtoBuf.SubItemToken try1_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                    // Every element is read starting from null, so each entry produces a
		                    // new ClubRequestDto rather than merging into the previous one.
		                    global::TorneVik.Common.Modules.Clubs.ClubRequestDto try1_t1 = Read((global::TorneVik.Common.Modules.Clubs.ClubRequestDto)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(try1_token, reader);
                            lastvalue1.Add(try1_t1);
                        } while (reader.TryReadFieldHeader(nextField0));
                        // forwardResults0 ends up as the new list only if one was created. When
                        // Data already existed, the items were appended in place and the setter is
                        // not called. When Data was null, the freshly built list is assigned to
                        // it.
                        forwardResults0 = ((object)forwardResults0 == (object)val ? null : val);
                        if (forwardResults0 != null)
                            obj.Data = forwardResults0;
                    }
		            break;
					default:
					if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unknown field numbers are skipped according to their wire type, which keeps
                    // the reader aligned with the next header.
                    reader.SkipField();
                    break;
	            }
	    // An empty message never enters the switch, so the envelope is created here instead, and
	    // the method never returns null.
	    if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
	    return obj;
	}

        /// <summary>
        /// Uses the same envelope layout as the list variant, except that Data is a single
        /// ClubRequestDto, written once as field 101 and only when it is non-null.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto> obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)obj).GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>), ((object)obj).GetType());
            {
                global::TorneVik.Common.Error tmp = obj.Error;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
            {
                bool tmp = obj.IsSuccess;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
            {
                string tmp = obj.Trace;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
                }
            }
            {
                global::TorneVik.Common.Modules.Clubs.ClubRequestDto tmp = obj.Data;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
        }

        /// <summary>
        /// Decodes the single-request envelope. Unlike the list variant, a repeated field 101
        /// merges into the existing Data object, because the current Data is passed to the nested
        /// Read instead of null.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto> Read(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto> obj, global::ProtoBuf.ProtoReader reader) {
	        int num;
	        while((num = reader.ReadFieldHeader()) > 0)
	            switch(num) {
	                case 1:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::ProtoBuf.SubItemToken try0_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                global::TorneVik.Common.Error try0_t1 = Read(((global::TorneVik.Common.Response)obj).Error, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(try0_token, reader);
		                global::TorneVik.Common.Error try0_val = try0_t1;
                		if(try0_val != null)
                    		((global::TorneVik.Common.Response)obj).Error = try0_val;
		            }
		            break;
	                case 2:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    bool isSuccess = reader.ReadBoolean();
                    ((global::TorneVik.Common.Response)obj).IsSuccess = isSuccess;
                    break;
                case 3:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string trace = reader.ReadString();
                    if (trace != null)
                        ((global::TorneVik.Common.Response)obj).Trace = trace;
                    break;
	                case 101:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::ProtoBuf.SubItemToken try1_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                // The nested Read receives obj.Data, which is null the first time. It
		                // fills and returns either that instance or a new one, and the result is
		                // assigned only when non-null.
		                global::TorneVik.Common.Modules.Clubs.ClubRequestDto try1_t1 = Read(((global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>)obj).Data, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(try1_token, reader);
		                global::TorneVik.Common.Modules.Clubs.ClubRequestDto try1_val = try1_t1;
                		if(try1_val != null)
                    		((global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>)obj).Data = try1_val;
		            }
		            break;
					default:
					if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
	            }
	    if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubRequestDto>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
	    return obj;
	}

        /// <summary>
        /// Clubs is written as field 1, repeated once per club, and Token as field 2. Both are left
        /// out when null, so an instance with neither produces an empty message body.
        /// </summary>
        private static void Write(global::TorneVik.Common.Modules.Clubs.ClubSetResponse obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)obj).GetType() != typeof(global::TorneVik.Common.Modules.Clubs.ClubSetResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Modules.Clubs.ClubSetResponse), ((object)obj).GetType());
            {
                global::System.Collections.Generic.List<global::TorneVik.Common.Modules.Clubs.ClubDto> tmp = obj.Clubs;
                if(tmp != null) {
                    foreach(global::TorneVik.Common.Modules.Clubs.ClubDto subObj in tmp) {
                        // The header is 0x0A, which is (1 << 3) | 2, and it is written once per
                        // club, so three clubs produce three separate framed entries under field
                        // 1.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(subObj, writer);
                        Write(subObj, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                    }
                }
            }
            {
                string tmp = obj.Token;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
                }
            }
        }

        /// <summary>
        /// Decodes clubs and token into obj or a new instance. Clubs uses the same append-in-place
        /// list logic as the club request list, but with field 1 as the repeated number.
        /// </summary>
        private static global::TorneVik.Common.Modules.Clubs.ClubSetResponse Read(global::TorneVik.Common.Modules.Clubs.ClubSetResponse obj, global::ProtoBuf.ProtoReader reader) {
	        int num;
	        while((num = reader.ReadFieldHeader()) > 0)
	            switch(num) {
	                case 1:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubSetResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubDto> val = obj.Clubs;
		                global::System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubDto> forwardResults0 = val;
		                if (val == null)
		                    val = new System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubDto>();
		                // Here the saved number is 1, so consecutive club entries are gathered in
		                // one pass of the do-while loop.
		                int nextField0 = reader.FieldNumber;
		                do {
		                    System.Collections.Generic.List<TorneVik.Common.Modules.Clubs.ClubDto> lastvalue1 = val;
		                    global::TorneVik.Common.Modules.Clubs.ClubDto try1_t1;
		                    global::ProtoBuf.SubItemToken try1_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                    // Each club is decoded from null into a new ClubDto and then appended,
		                    // so an existing Clubs list only grows and never has its items
		                    // replaced.
		                    try1_t1 = Read((global::TorneVik.Common.Modules.Clubs.ClubDto)null, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(try1_token, reader);
		                    lastvalue1.Add(try1_t1);
		                } while (reader.TryReadFieldHeader(nextField0));
		                // The new list is assigned only when Clubs was null on entry. Otherwise
		                // the existing list has already received the appended clubs in place.
		                forwardResults0 = ((object)forwardResults0 == (object)val ? null : val);
                		if(forwardResults0 != null)
                    		obj.Clubs = forwardResults0;
                	}
		            break;
	                case 2:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubSetResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Token is assigned only when the read returns non-null, and a later field 2
                    // overwrites an earlier one.
                    string token = reader.ReadString();
                    if (token != null)
                        obj.Token = token;
                    break;
					default:
					if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubSetResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
	            }
	    if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubSetResponse(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
	    return obj;
	}

        /// <summary>
        /// Writes the envelope for a ClubSetResponse payload. Data is nested through its own Write,
        /// so the clubs and token are encoded inside the field-101 frame rather than at the top
        /// level.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse> obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)obj).GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>), ((object)obj).GetType());
            {
                global::TorneVik.Common.Error tmp = obj.Error;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
            {
                bool tmp = obj.IsSuccess;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
            {
                string tmp = obj.Trace;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
                }
            }
            {
                global::TorneVik.Common.Modules.Clubs.ClubSetResponse tmp = obj.Data;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
        }

        /// <summary>
        /// Decodes a ClubSetResponse envelope in the same way as the other envelopes. The payload
        /// is merged into any existing Data through the ClubSetResponse reader.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse> obj, global::ProtoBuf.ProtoReader reader) {
	        int num;
	        while((num = reader.ReadFieldHeader()) > 0)
	            switch(num) {
	                case 1:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::ProtoBuf.SubItemToken try0_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                global::TorneVik.Common.Error try0_t1 = Read(((global::TorneVik.Common.Response)obj).Error, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(try0_token, reader);
		                global::TorneVik.Common.Error try0_val = try0_t1;
                		if(try0_val != null)
                    		((global::TorneVik.Common.Response)obj).Error = try0_val;
		            }
		            break;
	                case 2:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    bool isSuccess = reader.ReadBoolean();
                    ((global::TorneVik.Common.Response)obj).IsSuccess = isSuccess;
                    break;
                case 3:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    string trace = reader.ReadString();
                    if (trace != null)
                        ((global::TorneVik.Common.Response)obj).Trace = trace;
                    break;
	                case 101:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::ProtoBuf.SubItemToken try1_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                // Passing the current Data means that a second field-101 frame appends its
		                // clubs to the same ClubSetResponse, and its token replaces the earlier
		                // one.
		                global::TorneVik.Common.Modules.Clubs.ClubSetResponse try1_t1 = Read(((global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>)obj).Data, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(try1_token, reader);
		                global::TorneVik.Common.Modules.Clubs.ClubSetResponse try1_val = try1_t1;
                		if(try1_val != null)
                    		((global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>)obj).Data = try1_val;
		            }
		            break;
					default:
					if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
	            }
	    if((object)obj == null) { obj = new global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubSetResponse>(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
	    return obj;
	}

        /// <summary>
        /// Writes the Levels dictionary as a repeated field 1, with one framed entry per key/value
        /// pair in the dictionary's enumeration order. A null or empty dictionary writes nothing.
        /// </summary>
        private static void Write(global::TorneVik.Common.Modules.Clubs.ClubsPerksDto obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)obj).GetType() != typeof(global::TorneVik.Common.Modules.Clubs.ClubsPerksDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Modules.Clubs.ClubsPerksDto), ((object)obj).GetType());
            {
                global::System.Collections.Generic.Dictionary<int, TorneVik.Common.Modules.Clubs.ClubLevelDto> tmp = obj.Levels;
                if(tmp != null) {
                    foreach(global::System.Collections.Generic.KeyValuePair<int, TorneVik.Common.Modules.Clubs.ClubLevelDto> subObj in tmp) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                        // StartSubItem receives null rather than the pair, because a KeyValuePair
                        // is a value type with no object identity to register. The KeyValuePair
                        // overload of Write then writes the pair inside the frame.
                        global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(subObj, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the perks payload. Level entries are added to an existing Levels dictionary, or
        /// to a new one when Levels is null.
        /// </summary>
        private static global::TorneVik.Common.Modules.Clubs.ClubsPerksDto Read(global::TorneVik.Common.Modules.Clubs.ClubsPerksDto obj, global::ProtoBuf.ProtoReader reader) {
	        int num;
	        while((num = reader.ReadFieldHeader()) > 0)
	            switch(num) {
	                case 1:
		            if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubsPerksDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
		            {
		                global::System.Collections.Generic.Dictionary<int, TorneVik.Common.Modules.Clubs.ClubLevelDto> val = obj.Levels;
		                global::System.Collections.Generic.Dictionary<int, TorneVik.Common.Modules.Clubs.ClubLevelDto> forwardResults0 = val;
		                if (val == null)
		                    val = new System.Collections.Generic.Dictionary<int, TorneVik.Common.Modules.Clubs.ClubLevelDto>();
		                // The saved number is 1, so a run of consecutive level entries is read in
		                // one pass before control returns to the outer switch.
		                int nextField0 = reader.FieldNumber;
		                do {
		                    System.Collections.Generic.Dictionary<int, TorneVik.Common.Modules.Clubs.ClubLevelDto> lastvalue1 = val;
		                    global::System.Collections.Generic.KeyValuePair<int, TorneVik.Common.Modules.Clubs.ClubLevelDto> try1_t1;
		                    global::ProtoBuf.SubItemToken try1_token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                    // Each pair is read by passing default, which is key 0 with a null
		                    // value.
		                    try1_t1 = Read(default(global::System.Collections.Generic.KeyValuePair<int, TorneVik.Common.Modules.Clubs.ClubLevelDto>), reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(try1_token, reader);
		                    ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, TorneVik.Common.Modules.Clubs.ClubLevelDto>>)lastvalue1).Add(try1_t1);
		                } while (reader.TryReadFieldHeader(nextField0));
		                // Levels is reassigned only when a new dictionary was created. Entries
		                // merged into an existing dictionary are already visible through the
		                // property.
		                forwardResults0 = ((object)forwardResults0 == (object)val ? null : val);
                		if(forwardResults0 != null)
                    		obj.Levels = forwardResults0;
                	}
		            break;
					default:
					if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubsPerksDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
	            }
	    if((object)obj == null) { obj = new global::TorneVik.Common.Modules.Clubs.ClubsPerksDto(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
	    return obj;
	}

        /// <summary>
        /// Writes the envelope for a perks payload with the same four fields as the other
        /// envelopes. The Levels dictionary travels inside the field-101 frame, written there by
        /// the ClubsPerksDto writer.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubsPerksDto> obj, global::ProtoBuf.ProtoWriter writer) {
            if(((object)obj).GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubsPerksDto>)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.Modules.Clubs.ClubsPerksDto>), ((object)obj).GetType());
            {
                global::TorneVik.Common.Error tmp = obj.Error;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
            {
                bool tmp = obj.IsSuccess;
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
            {
                string tmp = obj.Trace;
                if(tmp != null) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(tmp, writer);
                }
            }
            {
                global::TorneVik.Common.Modules.Clubs.ClubsPerksDto tmp = obj.Data;
                if(tmp != null) {
                    // This uses the same field-101 header bytes, 0xAA 0x06, as every other
                    // envelope's Data, so the payload type is not visible on the wire and must be
                    // implied by the reader that is chosen.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token_ = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token_, writer);
                }
            }
        }
    }

}
