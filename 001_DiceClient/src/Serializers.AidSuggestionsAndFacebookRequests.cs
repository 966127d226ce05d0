#pragma warning disable 1591, 0169

namespace Dice.Client
{

    using ProtoBuf;

    using System.Collections.Generic;

    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Each list element is written as its own field-1 or field-2 entry rather than as one
        /// combined block. Two suggestions therefore produce two 0x0A tags ((1 &lt;&lt; 3) | 2 for
        /// a length-delimited field 1), each followed by a length-prefixed nested message. A null
        /// list and an empty list both write nothing, so the reader cannot tell them apart.
        /// </summary>
        static void Write(TorneVik.Dice.Common.AidSuggestionsResponse a, ProtoBuf.ProtoWriter b)
        {

            // Exact-type check: an instance of a subclass is rejected with an exception instead of
            // being written as the base type, since only the members listed here would be encoded.
            if (a.GetType() != typeof(global::TorneVik.Dice.Common.AidSuggestionsResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.AidSuggestionsResponse), a.GetType());
            }

            if (a.Suggestions != null)
            {

                var c = a.Suggestions;

                foreach (var i in c)
                {

                    // WireType.String marks a length-delimited entry. The token from StartSubItem
                    // must be handed to EndSubItem after the element's own fields are written,
                    // which closes the nested message and completes its length prefix, so the two
                    // calls must always pair around Write.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    var e = ProtoWriter.StartSubItem(i, b);
                    Write(i, b);
                    ProtoWriter.EndSubItem(e, b);
                }

            }

            if (a.InvitableSuggestions != null)
            {

                var c = a.InvitableSuggestions;

                foreach (var i in c)
                {

                    // Same scheme as field 1, but each element goes through the InvitableFriendDto
                    // overload.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    var e = ProtoWriter.StartSubItem(i, b);
                    Write(i, b);
                    ProtoWriter.EndSubItem(e, b);
                }

            }

        }
        /// <summary>
        /// Reads into the instance passed in, or into one created when the first field arrives if a
        /// is null. A caller can therefore merge wire data into an existing object. An empty
        /// message still returns a new instance, with both lists left as construction sets them.
        /// </summary>
        static TorneVik.Dice.Common.AidSuggestionsResponse Read(TorneVik.Dice.Common.AidSuggestionsResponse a, ProtoBuf.ProtoReader b)
        {

            int num;
            // ReadFieldHeader returns 0 at the end of the current message, or at the end of the
            // sub-message bounded by the caller's StartSubItem, and that ends the loop.
            while ((num = b.ReadFieldHeader()) > 0)
            {

                switch (num)
                {

                    case 1:
                        {

                            // The target is created inside each case on first need. NoteObject
                            // registers it with the reader immediately after construction, so the
                            // reader's reference tracking sees the same instance that gets filled.
                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AidSuggestionsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // v keeps the list the object already had. Items are appended to that
                            // list, so reading into a populated object extends its suggestions
                            // rather than replacing them.
                            var d = a.Suggestions;
                            var v = d;

                            if (d == null)
                                d = new List<TorneVik.Dice.Common.SuggestedUser>();

                            {
                                // Adjacent entries with the same field number are drained by this
                                // inner loop. TryReadFieldHeader consumes the next header only if
                                // it is still this field; otherwise it leaves the header for the
                                // outer switch. Field-1 entries that are not adjacent reach this
                                // case again and append to the same list, because by then the list
                                // is attached to a.
                                int fieldNumber = ((ProtoReader)b).FieldNumber;

                                do
                                {

                                    var z = ProtoReader.StartSubItem(b);
                                    // Each element is read into a fresh object (null target), and
                                    // the sub-item token bounds that inner read so it stops at the
                                    // element's own end.
                                    var y = Read((TorneVik.Dice.Common.SuggestedUser)null, b);
                                    ProtoReader.EndSubItem(z, b);
                                    d.Add(y);

                                } while (((ProtoReader)b).TryReadFieldHeader(fieldNumber));
                            }

                            // Only a list created in this case needs assigning back; a list that
                            // already existed was filled in place.
                            if (v != d)
                                a.Suggestions = d;

                            break;

                        }

                    case 2:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AidSuggestionsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // Mirrors case 1 for the invitable list, with the same append-in-place
                            // and adjacent-entry rules.
                            var d = a.InvitableSuggestions;
                            var v = d;

                            if (d == null)
                                d = new List<TorneVik.Common.InvitableFriendDto>();

                            {
                                int fieldNumber = ((ProtoReader)b).FieldNumber;

                                do
                                {

                                    var z = ProtoReader.StartSubItem(b);
                                    var y = Read((TorneVik.Common.InvitableFriendDto)null, b);
                                    ProtoReader.EndSubItem(z, b);
                                    d.Add(y);

                                } while (((ProtoReader)b).TryReadFieldHeader(fieldNumber));
                            }

                            if (v != d)
                                a.InvitableSuggestions = d;

                            break;

                        }

                    // Unknown field numbers are skipped, not rejected, so a message carrying
                    // fields this code does not know still reads. a is created here too, so such a
                    // message yields an object.
                    default:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AidSuggestionsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }


                            b.SkipField();
                            break;

                        }

                }

            }

            // Reached only when the stream held no fields at all: an empty message still produces
            // an instance, never null.
            if (a == null)
            {
                a = new global::TorneVik.Dice.Common.AidSuggestionsResponse();
                global::ProtoBuf.ProtoReader.NoteObject(a, b);
            }

            return a;
        }
        /// <summary>
        /// Fields 1 to 3 carry the envelope and field 101 carries the payload. IsSuccess is the
        /// only member written without a condition, so even a response with nothing set encodes to
        /// at least two bytes.
        /// </summary>
        static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse> a, ProtoBuf.ProtoWriter b)
        {

            if (a.GetType() != typeof(global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>), a.GetType());
            }

            if (a.Error != null)
            {

                {

                    var f = a.Error;

                    // Error is nested the same way as list elements, through the Write overload
                    // matching its type.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    var t = ProtoWriter.StartSubItem(f, b);
                    Write(f, b);
                    ProtoWriter.EndSubItem(t, b);

                }

            }

            {

                // Written even when false: a false value encodes as 0x10 0x00 (tag (2 << 3) | 0,
                // then varint 0) and true as 0x10 0x01.
                var e = a.IsSuccess;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean(e, b);

            }

            if (a.Trace != null)
            {

                {

                    var f = a.Trace;

                    ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                    // Trace is written as a length-prefixed UTF-8 string.
                    ProtoWriter.WriteString(f, b);

                }

            }

            if (a.Data != null)
            {

                {

                    var f = a.Data;

                    // Field number 101 needs a two-byte tag: (101 << 3) | 2 = 810, which as a
                    // varint is 0xAA 0x06.
                    ProtoWriter.WriteFieldHeader(101, WireType.String, b);
                    var t = ProtoWriter.StartSubItem(f, b);
                    Write(f, b);
                    ProtoWriter.EndSubItem(t, b);

                }

            }

        }
        /// <summary>
        /// Fields are matched by number, so their order on the wire does not matter. Scalar fields
        /// that appear twice take the last value, while the nested fields merge, as noted below.
        /// </summary>
        static TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse> a, ProtoBuf.ProtoReader b)
        {

            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {

                switch (num)
                {

                    case 1:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // The current Error is passed in as the read target, so a second
                            // field-1 entry merges into the object built by the first rather than
                            // starting over.
                            var f = a.Error;

                            var z = ProtoReader.StartSubItem(b);
                            var y = Read(f, b);
                            ProtoReader.EndSubItem(z, b);

                            var g = y;

                            // A null result leaves the previous Error in place.
                            if (g != null)
                                a.Error = g;

                            break;

                        }

                    case 2:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // Plain assignment, so if field 2 appears twice the last value wins.
                            var h = ((ProtoReader)b).ReadBoolean();
                            a.IsSuccess = h;

                            break;

                        }

                    case 3:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var i = b.ReadString();

                            if (i != null)
                                a.Trace = i;

                            break;

                        }

                    case 101:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // Data is passed in as the target, so the AidSuggestionsResponse
                            // reader above appends to its existing lists. For example, two
                            // field-101 entries holding three suggestions each leave Data with
                            // six.
                            var f = a.Data;

                            var z = ProtoReader.StartSubItem(b);
                            var y = Read(f, b);
                            ProtoReader.EndSubItem(z, b);

                            var g = y;

                            if (g != null)
                                a.Data = g;

                            break;

                        }

                    default:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }


                            b.SkipField();
                            break;

                        }

                }

            }

            // With no fields at all, the result is a fresh Response whose IsSuccess keeps its
            // initial value.
            if (a == null)
            {
                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.AidSuggestionsResponse>();
                global::ProtoBuf.ProtoReader.NoteObject(a, b);
            }

            return a;
        }
        /// <summary>
        /// The three string members and ActiveTimestamp are optional, omitted when null or without
        /// a value. SenderUserId and Timestamp are written every time, so the reader receives them
        /// even when they are zero.
        /// </summary>
        static void Write(TorneVik.Dice.Common.FacebookClientRequest a, ProtoBuf.ProtoWriter b)
        {

            if (a.GetType() != typeof(global::TorneVik.Dice.Common.FacebookClientRequest))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.FacebookClientRequest), a.GetType());
            }

            if (a.FacebookRequestId != null)
            {

                {

                    var f = a.FacebookRequestId;

                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    ProtoWriter.WriteString(f, b);

                }

            }

            if (a.RecipientFacebookUserId != null)
            {

                {

                    var f = a.RecipientFacebookUserId;

                    ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                    ProtoWriter.WriteString(f, b);

                }

            }

            {

                var e = a.SenderUserId;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                // Int32 goes out as a plain varint: 5 takes one byte, but a negative id takes ten,
                // because int32 varints sign-extend to 64 bits.
                ProtoWriter.WriteInt32(e, b);

            }

            if (a.SenderFacebookUserId != null)
            {

                {

                    var f = a.SenderFacebookUserId;

                    ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                    ProtoWriter.WriteString(f, b);

                }

            }

            // HasValue decides presence, so an unset timestamp writes nothing rather than a zero.
            if (a.ActiveTimestamp.HasValue)
            {

                {

                    var f = a.ActiveTimestamp.GetValueOrDefault();

                    ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
                    ProtoWriter.WriteInt64(f, b);

                }

            }

            {

                var e = a.Timestamp;
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
                // Int64 varint, written even when 0. A value such as 1000 takes two bytes (0xE8
                // 0x07).
                ProtoWriter.WriteInt64(e, b);

            }

        }
        /// <summary>
        /// Each case sets one member. Fields absent from the wire keep whatever the target already
        /// holds, so reading into an existing request updates only the fields that are present.
        /// </summary>
        static TorneVik.Dice.Common.FacebookClientRequest Read(TorneVik.Dice.Common.FacebookClientRequest a, ProtoBuf.ProtoReader b)
        {

            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {

                switch (num)
                {

                    case 1:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var g = b.ReadString();

                            if (g != null)
                                a.FacebookRequestId = g;

                            break;

                        }

                    case 2:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var h = b.ReadString();

                            if (h != null)
                                a.RecipientFacebookUserId = h;

                            break;

                        }

                    case 3:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var i = ((ProtoReader)b).ReadInt32();
                            a.SenderUserId = i;

                            break;

                        }

                    case 4:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var j = b.ReadString();

                            if (j != null)
                                a.SenderFacebookUserId = j;

                            break;

                        }

                    case 5:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // Any field-5 value, including 0, gives ActiveTimestamp a value; when
                            // field 5 is absent, it stays as it was.
                            var k = ((ProtoReader)b).ReadInt64();
                            a.ActiveTimestamp = k;

                            break;

                        }

                    case 6:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // Timestamp is overwritten on each field-6 entry, so the last one read
                            // wins.
                            var l = ((ProtoReader)b).ReadInt64();
                            a.Timestamp = l;

                            break;

                        }

                    default:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }


                            b.SkipField();
                            break;

                        }

                }

            }

            if (a == null)
            {
                a = new global::TorneVik.Dice.Common.FacebookClientRequest();
                global::ProtoBuf.ProtoReader.NoteObject(a, b);
            }

            return a;
        }
        /// <summary>
        /// Same per-element layout as the suggestion lists: one length-prefixed field-1 entry per
        /// request, each written through the FacebookClientRequest overload above.
        /// </summary>
        static void Write(TorneVik.Dice.Common.FacebookClientRequestsResponse a, ProtoBuf.ProtoWriter b)
        {

            if (a.GetType() != typeof(global::TorneVik.Dice.Common.FacebookClientRequestsResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.FacebookClientRequestsResponse), a.GetType());
            }

            if (a.Requests != null)
            {

                var c = a.Requests;

                foreach (var i in c)
                {

                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    var e = ProtoWriter.StartSubItem(i, b);
                    Write(i, b);
                    ProtoWriter.EndSubItem(e, b);
                }

            }

        }
        /// <summary>
        /// Appends to an existing Requests list or creates one. Adjacent field-1 entries are read
        /// in the inner loop, and later ones append through the same case.
        /// </summary>
        static TorneVik.Dice.Common.FacebookClientRequestsResponse Read(TorneVik.Dice.Common.FacebookClientRequestsResponse a, ProtoBuf.ProtoReader b)
        {

            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {

                switch (num)
                {

                    case 1:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequestsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var d = a.Requests;
                            var v = d;

                            if (d == null)
                                d = new List<TorneVik.Dice.Common.FacebookClientRequest>();

                            {
                                int fieldNumber = ((ProtoReader)b).FieldNumber;

                                do
                                {

                                    var z = ProtoReader.StartSubItem(b);
                                    // Each request is read into a new object, so requests already
                                    // in the list are never modified, only added to.
                                    var y = Read((TorneVik.Dice.Common.FacebookClientRequest)null, b);
                                    ProtoReader.EndSubItem(z, b);
                                    d.Add(y);

                                } while (((ProtoReader)b).TryReadFieldHeader(fieldNumber));
                            }

                            // Assigned back only when the list was created in this case.
                            if (v != d)
                                a.Requests = d;

                            break;

                        }

                    default:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.FacebookClientRequestsResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }


                            b.SkipField();
                            break;

                        }

                }

            }

            if (a == null)
            {
                a = new global::TorneVik.Dice.Common.FacebookClientRequestsResponse();
                global::ProtoBuf.ProtoReader.NoteObject(a, b);
            }

            return a;
        }
        /// <summary>
        /// Same envelope layout as the AidSuggestions wrapper: Error in field 1, IsSuccess always
        /// in field 2, Trace in field 3, and the FacebookClientRequestsResponse payload in field
        /// 101.
        /// </summary>
        static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse> a, ProtoBuf.ProtoWriter b)
        {

            if (a.GetType() != typeof(global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>), a.GetType());
            }

            if (a.Error != null)
            {

                {

                    var f = a.Error;

                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    var t = ProtoWriter.StartSubItem(f, b);
                    Write(f, b);
                    ProtoWriter.EndSubItem(t, b);

                }

            }

            {

                var e = a.IsSuccess;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean(e, b);

            }

            if (a.Trace != null)
            {

                {

                    var f = a.Trace;

                    ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                    ProtoWriter.WriteString(f, b);

                }

            }

            if (a.Data != null)
            {

                {

                    var f = a.Data;

                    ProtoWriter.WriteFieldHeader(101, WireType.String, b);
                    var t = ProtoWriter.StartSubItem(f, b);
                    Write(f, b);
                    ProtoWriter.EndSubItem(t, b);

                }

            }

        }
        /// <summary>
        /// Same lazy-create, merge and skip-unknown behaviour as the AidSuggestions wrapper reader.
        /// </summary>
        static TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse> a, ProtoBuf.ProtoReader b)
        {

            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {

                switch (num)
                {

                    case 1:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var f = a.Error;

                            var z = ProtoReader.StartSubItem(b);
                            var y = Read(f, b);
                            ProtoReader.EndSubItem(z, b);

                            var g = y;

                            if (g != null)
                                a.Error = g;

                            break;

                        }

                    case 2:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var h = ((ProtoReader)b).ReadBoolean();
                            a.IsSuccess = h;

                            break;

                        }

                    case 3:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var i = b.ReadString();

                            if (i != null)
                                a.Trace = i;

                            break;

                        }

                    case 101:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            // The existing Data is the read target, so field-101 entries append
                            // their requests to the Requests list Data already has.
                            var f = a.Data;

                            var z = ProtoReader.StartSubItem(b);
                            var y = Read(f, b);
                            ProtoReader.EndSubItem(z, b);

                            var g = y;

                            if (g != null)
                                a.Data = g;

                            break;

                        }

                    default:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }


                            b.SkipField();
                            break;

                        }

                }

            }

            if (a == null)
            {
                a = new global::TorneVik.Common.Response<TorneVik.Dice.Common.FacebookClientRequestsResponse>();
                global::ProtoBuf.ProtoReader.NoteObject(a, b);
            }

            return a;
        }
        /// <summary>
        /// Maps the enum to the explicit wire numbers Gift = 1 and Invite = 2, not to the enum's
        /// underlying values. Any value other than these two named members reaches
        /// ThrowEnumException.
        /// </summary>
        static void Write(TorneVik.Dice.Common.FacebookRequestType a, ProtoBuf.ProtoWriter b)
        {

            {

                // This overload writes its own field-1 header before the value.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);

                switch (a)
                {

                    case global::TorneVik.Dice.Common.FacebookRequestType.Gift:
                        ProtoWriter.WriteInt32(1, b);
                        break;

                    case global::TorneVik.Dice.Common.FacebookRequestType.Invite:
                        ProtoWriter.WriteInt32(2, b);
                        break;

                    default:
                        ProtoWriter.ThrowEnumException(b, a);
                        break;

                }

            }

        }
        /// <summary>
        /// Inverse of the writer: wire 1 becomes Gift and wire 2 becomes Invite. Any other number,
        /// such as 0 or 3, goes to ThrowEnumException.
        /// </summary>
        static TorneVik.Dice.Common.FacebookRequestType Read(TorneVik.Dice.Common.FacebookRequestType a, ProtoBuf.ProtoReader b)
        {

            // c starts at the enum's default and is replaced only by a matching case.
            var c = default(global::TorneVik.Dice.Common.FacebookRequestType);

            var d = ((ProtoReader)b).ReadInt32();

            switch (d)
            {

                case 1:
                    c = global::TorneVik.Dice.Common.FacebookRequestType.Gift;
                    break;

                case 2:
                    c = global::TorneVik.Dice.Common.FacebookRequestType.Invite;
                    break;

                default:
                    b.ThrowEnumException(typeof(global::TorneVik.Dice.Common.FacebookRequestType), d);
                    break;

            }

            return c;
        }
        /// <summary>
        /// Every member is optional: GameId is written when non-null and each score bound only when
        /// it has a value. A request with nothing set therefore encodes to zero bytes.
        /// </summary>
        static void Write(TorneVik.Dice.Common.AutoplayRequest a, ProtoBuf.ProtoWriter b)
        {

            if (a.GetType() != typeof(global::TorneVik.Dice.Common.AutoplayRequest))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.AutoplayRequest), a.GetType());
            }

            if (a.GameId != null)
            {

                {

                    var f = a.GameId;

                    ProtoWriter.WriteFieldHeader(1, WireType.String, b);
                    ProtoWriter.WriteString(f, b);

                }

            }

            // The score bounds are written independently. For example, MinScore 100 with no
            // MaxScore writes only field 2: tag 0x10, then 0x64.
            if (a.MinScore.HasValue)
            {

                {

                    var f = a.MinScore.GetValueOrDefault();

                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                    ProtoWriter.WriteInt32(f, b);

                }

            }

            if (a.MaxScore.HasValue)
            {

                {

                    var f = a.MaxScore.GetValueOrDefault();

                    ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
                    ProtoWriter.WriteInt32(f, b);

                }

            }

            if (a.OpponentMinScore.HasValue)
            {

                {

                    var f = a.OpponentMinScore.GetValueOrDefault();

                    ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
                    ProtoWriter.WriteInt32(f, b);

                }

            }

            if (a.OpponentMaxScore.HasValue)
            {

                {

                    var f = a.OpponentMaxScore.GetValueOrDefault();

                    ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
                    ProtoWriter.WriteInt32(f, b);

                }

            }

        }
        /// <summary>
        /// Bounds absent from the wire stay as they were on the target. Each bound that is present
        /// is assigned even when it is 0, so a received 0 differs from no bound.
        /// </summary>
        static TorneVik.Dice.Common.AutoplayRequest Read(TorneVik.Dice.Common.AutoplayRequest a, ProtoBuf.ProtoReader b)
        {

            int num;
            while ((num = b.ReadFieldHeader()) > 0)
            {

                switch (num)
                {

                    case 1:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var f = b.ReadString();

                            if (f != null)
                                a.GameId = f;

                            break;

                        }

                    case 2:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var g = ((ProtoReader)b).ReadInt32();
                            a.MinScore = g;

                            break;

                        }

                    case 3:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var h = ((ProtoReader)b).ReadInt32();
                            a.MaxScore = h;

                            break;

                        }

                    case 4:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var i = ((ProtoReader)b).ReadInt32();
                            a.OpponentMinScore = i;

                            break;

                        }

                    case 5:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }

                            var j = ((ProtoReader)b).ReadInt32();
                            a.OpponentMaxScore = j;

                            break;

                        }

                    default:
                        {

                            if (a == null)
                            {
                                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                                global::ProtoBuf.ProtoReader.NoteObject(a, b);
                            }


                            // Unknown fields are skipped here as well, so an extra field from
                            // another sender does not stop the read.
                            b.SkipField();
                            break;

                        }

                }

            }

            // An empty message, such as the zero-byte encoding of a request with nothing set,
            // still comes back as a new AutoplayRequest.
            if (a == null)
            {
                a = new global::TorneVik.Dice.Common.AutoplayRequest();
                global::ProtoBuf.ProtoReader.NoteObject(a, b);
            }

            return a;
        }
    }

}
