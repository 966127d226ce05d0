/*
 * Converts account sign-in and creation messages to and from the protocol buffers wire format
 * through protobuf-net's ProtoReader and ProtoWriter, with one static Read or Write overload per
 * message type inside the partial Serializers type model. Each Write first checks that the object
 * is exactly the declared type. It then emits each present field as a field header followed by its
 * value, and nests messages as length-delimited sub-items by calling the matching Write overload
 * between StartSubItem and EndSubItem. Each Read loops over field headers until none remain,
 * creates its target lazily and registers it with NoteObject, assigns known fields, skips unknown
 * ones and never returns null. The SsoType enum travels as the fixed wire numbers 1 to 7 in both
 * directions, and any other value throws.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using TorneVik.Common;
using ProtoBuf.Meta;
using ProtoBuf;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Decodes a PusherAuthRequest, where field 1 sets ChannelName and field 2 sets SocketId. A
        /// non-null obj is filled in place, so a caller can merge into an existing instance, and a
        /// null obj causes a new one to be made. If a field number repeats, the later string
        /// overwrites the earlier one.
        /// </summary>
        static global::TorneVik.Common.PusherAuthRequest Read(global::TorneVik.Common.PusherAuthRequest obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns a value that is not positive once the current message or
            // sub-item has no more fields, which ends the loop.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
            string tmp;
            switch(fieldNumber)
                {
    case 1:
    // The instance is created only when a field actually arrives. NoteObject registers it with the
    // reader right after construction, before any of its fields are assigned.
    if(obj == null){
    global::TorneVik.Common.PusherAuthRequest tmp1 = new global::TorneVik.Common.PusherAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp1, reader);
    obj = tmp1;
    }
    tmp = reader.ReadString();
    // A null string leaves the property's current value in place rather than clearing it.
    if (tmp != null) { obj.ChannelName = tmp; }
    continue;
    case 2:
    if(obj == null){
    global::TorneVik.Common.PusherAuthRequest tmp2 = new global::TorneVik.Common.PusherAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp2, reader);
    obj = tmp2;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.SocketId = tmp; }
    continue;
                    // Unknown field numbers still force the object to exist. SkipField then
                    // discards their payload so the reader stays aligned on the next header, which
                    // means fields this code does not know are ignored rather than rejected.
                    default:
if(obj == null){
    global::TorneVik.Common.PusherAuthRequest tmp3 = new global::TorneVik.Common.PusherAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp3, reader);
    obj = tmp3;
}
                        reader.SkipField();
                        break;
                }
            }
// A message with no fields at all, such as a zero-length sub-item, still yields a fresh registered
// instance, so this method never returns null.
if (obj == null) {
global::TorneVik.Common.PusherAuthRequest tmp4 = new global::TorneVik.Common.PusherAuthRequest();
ProtoBuf.ProtoReader.NoteObject(tmp4, reader);
obj = tmp4;
}
            return obj;
        }

        /// <summary>
        /// Encodes a PusherAuthResponse as field 1 Auth and field 2 ChannelData, both as
        /// length-delimited strings.
        /// </summary>
        static void Write(global::TorneVik.Common.PusherAuthResponse obj, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted, so an instance of a derived class throws instead of
            // being written without its extra members.
            if(obj.GetType() != typeof(global::TorneVik.Common.PusherAuthResponse)) {ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.PusherAuthResponse), obj.GetType());}
            string tmp1 = obj.Auth;
            // A null Auth is left out entirely. A non-null one starts with tag 0x0A (field 1 << 3
            // | wire type 2), followed by a varint byte length and the UTF-8 bytes.
            if (tmp1 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            string tmp2 = obj.ChannelData;
            if (tmp2 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp2, writer);
            }
        }

        /// <summary>
        /// Mirrors the writer above, with field 1 filling Auth and field 2 filling ChannelData. It
        /// uses the same lazy creation, null skipping and unknown-field skipping as the
        /// PusherAuthRequest reader.
        /// </summary>
        static global::TorneVik.Common.PusherAuthResponse Read(global::TorneVik.Common.PusherAuthResponse obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
            string tmp;
            switch(fieldNumber)
                {
    case 1:
    if(obj == null){
    global::TorneVik.Common.PusherAuthResponse tmp1 = new global::TorneVik.Common.PusherAuthResponse();
    ProtoBuf.ProtoReader.NoteObject(tmp1, reader);
    obj = tmp1;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.Auth = tmp; }
    continue;
    case 2:
    if(obj == null){
    global::TorneVik.Common.PusherAuthResponse tmp2 = new global::TorneVik.Common.PusherAuthResponse();
    ProtoBuf.ProtoReader.NoteObject(tmp2, reader);
    obj = tmp2;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.ChannelData = tmp; }
    continue;
                    default:
if(obj == null){
    global::TorneVik.Common.PusherAuthResponse tmp3 = new global::TorneVik.Common.PusherAuthResponse();
    ProtoBuf.ProtoReader.NoteObject(tmp3, reader);
    obj = tmp3;
}
                        reader.SkipField();
                        break;
                }
            }
// Guarantees a non-null result even when the payload carried no fields, which the envelope reader
// below relies on when it assigns Data.
if (obj == null) {
global::TorneVik.Common.PusherAuthResponse tmp4 = new global::TorneVik.Common.PusherAuthResponse();
ProtoBuf.ProtoReader.NoteObject(tmp4, reader);
obj = tmp4;
}
            return obj;
        }

        /// <summary>
        /// Encodes the response envelope around a PusherAuthResponse: Error at field 1, IsSuccess
        /// at 2, Trace at 3 and the payload at 101. Error and Data are nested as length-delimited
        /// sub-messages.
        /// </summary>
        static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> obj, ProtoBuf.ProtoWriter writer)
        {
            if(obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>)) {ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>), obj.GetType());}
            // Error is written only when set, through the Error overload of Write inside a
            // StartSubItem/EndSubItem pair. The token from StartSubItem must be handed back to
            // EndSubItem so the writer can close the nested message with its length.
            TorneVik.Common.Error tmp1 = obj.Error;
            if (tmp1 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(tmp1, writer);
            Write(tmp1, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
            }
            // IsSuccess is written unconditionally, so false appears on the wire as tag 0x10
            // followed by 0x00 rather than being left out.
            bool tmp2 = obj.IsSuccess;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp2, writer);
            string tmp3 = obj.Trace;
            if (tmp3 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp3, writer);
            }
            // Data uses field number 101, whose tag (101 << 3 | 2 = 810) takes two varint bytes,
            // 0xAA 0x06, before the length prefix.
            global::TorneVik.Common.PusherAuthResponse tmp4 = obj.Data;
            if (tmp4 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
            SubItemToken token2 = ProtoBuf.ProtoWriter.StartSubItem(tmp4, writer);
            Write(tmp4, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token2, writer);
            }
        }

        /// <summary>
        /// Decodes the envelope written above. Fields 1 and 101 are nested messages read between
        /// StartSubItem and EndSubItem, fields 2 and 3 are plain values, and anything else is
        /// skipped.
        /// </summary>
        static global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
            SubItemToken token;
            switch(fieldNumber)
                {
    case 1:
    if(obj == null){
    global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> tmp1 = new global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>();
    ProtoBuf.ProtoReader.NoteObject(tmp1, reader);
    obj = tmp1;
    }
    // The current Error is passed to the Error reader so that a repeated field 1 merges into the
    // same object. StartSubItem limits the nested read to the sub-item's length, and it must stay
    // paired with EndSubItem or the outer loop would read from the wrong position.
    TorneVik.Common.Error tmp2 = obj.Error;
    token = ProtoBuf.ProtoReader.StartSubItem(reader);
    TorneVik.Common.Error tmp3 = Read(tmp2, reader);
    ProtoBuf.ProtoReader.EndSubItem(token, reader);
    TorneVik.Common.Error tmp4 = tmp3;
    if (tmp4 != null) { obj.Error = tmp4; }
    continue;
    case 2:
    if(obj == null){
    global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> tmp5 = new global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>();
    ProtoBuf.ProtoReader.NoteObject(tmp5, reader);
    obj = tmp5;
    }
    // The boolean is assigned directly with no null check, so if field 2 repeats, the last value
    // read wins.
    bool tmp6 = reader.ReadBoolean();
    obj.IsSuccess = tmp6;
    continue;
    case 3:
    if(obj == null){
    global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> tmp7 = new global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>();
    ProtoBuf.ProtoReader.NoteObject(tmp7, reader);
    obj = tmp7;
    }
    string tmp8 = reader.ReadString();
    // Trace follows the same rule as the other strings: a null read leaves any existing Trace as
    // it was.
    if (tmp8 != null) { obj.Trace = tmp8; }
    continue;
    case 101:
    if(obj == null){
    global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> tmp9 = new global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>();
    ProtoBuf.ProtoReader.NoteObject(tmp9, reader);
    obj = tmp9;
    }
    // Data uses the same merge pattern as Error. The existing Data, or null on its first arrival,
    // goes into the PusherAuthResponse reader, which creates an instance when needed and always
    // returns one.
    TorneVik.Common.PusherAuthResponse tmp10 = obj.Data;
    token = ProtoBuf.ProtoReader.StartSubItem(reader);
    TorneVik.Common.PusherAuthResponse tmp11 = Read(tmp10, reader);
    ProtoBuf.ProtoReader.EndSubItem(token, reader);
    TorneVik.Common.PusherAuthResponse tmp12 = tmp11;
    if (tmp12 != null) { obj.Data = tmp12; }
    continue;
                    default:
if(obj == null){
    global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> tmp13 = new global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>();
    ProtoBuf.ProtoReader.NoteObject(tmp13, reader);
    obj = tmp13;
}
                        reader.SkipField();
                        break;
                }
            }
if (obj == null) {
global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse> tmp14 = new global::TorneVik.Common.Response<global::TorneVik.Common.PusherAuthResponse>();
ProtoBuf.ProtoReader.NoteObject(tmp14, reader);
obj = tmp14;
}
            return obj;
        }

        /// <summary>
        /// Encodes a GameCenterAuthRequest. Fields 1 to 5 carry PublicKeyUrl, PlayerId,
        /// BundleIdentifier, Signature and Salt, field 6 carries Timestamp and field 7 carries
        /// PlayerName, and each string is omitted when null.
        /// </summary>
        static void Write(global::TorneVik.Common.GameCenterAuthRequest obj, ProtoBuf.ProtoWriter writer)
        {
            if(obj.GetType() != typeof(global::TorneVik.Common.GameCenterAuthRequest)) {ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.GameCenterAuthRequest), obj.GetType());}
            string tmp1 = obj.PublicKeyUrl;
            if (tmp1 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            string tmp2 = obj.PlayerId;
            if (tmp2 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp2, writer);
            }
            string tmp3 = obj.BundleIdentifier;
            if (tmp3 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp3, writer);
            }
            string tmp4 = obj.Signature;
            if (tmp4 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp4, writer);
            }
            string tmp5 = obj.Salt;
            if (tmp5 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp5, writer);
            }
            // Timestamp is written on every call, even when it is 0, as a plain varint Int64.
            // Because no zigzag encoding is applied, a negative value takes the full ten varint
            // bytes.
            long tmp6 = obj.Timestamp;
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(tmp6, writer);
            string tmp7 = obj.PlayerName;
            if (tmp7 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp7, writer);
            }
        }

        /// <summary>
        /// Decodes a GameCenterAuthRequest with the same field numbering as the writer. Each string
        /// field keeps its old value when the read string is null, and Timestamp is overwritten by
        /// every field 6 that appears.
        /// </summary>
        static global::TorneVik.Common.GameCenterAuthRequest Read(global::TorneVik.Common.GameCenterAuthRequest obj, ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
            string tmp;
            switch(fieldNumber)
                {
    case 1:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp1 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp1, reader);
    obj = tmp1;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.PublicKeyUrl = tmp; }
    continue;
    case 2:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp2 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp2, reader);
    obj = tmp2;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.PlayerId = tmp; }
    continue;
    case 3:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp3 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp3, reader);
    obj = tmp3;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.BundleIdentifier = tmp; }
    continue;
    case 4:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp4 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp4, reader);
    obj = tmp4;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.Signature = tmp; }
    continue;
    case 5:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp5 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp5, reader);
    obj = tmp5;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.Salt = tmp; }
    continue;
    case 6:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp6 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp6, reader);
    obj = tmp6;
    }
    // ReadInt64 pairs with the writer's WriteInt64 on the Variant wire type, so the value
    // round-trips unchanged, negatives included.
    long tmp7 = reader.ReadInt64();
    obj.Timestamp = tmp7;
    continue;
    case 7:
    if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp8 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp8, reader);
    obj = tmp8;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.PlayerName = tmp; }
    continue;
                    default:
if(obj == null){
    global::TorneVik.Common.GameCenterAuthRequest tmp9 = new global::TorneVik.Common.GameCenterAuthRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp9, reader);
    obj = tmp9;
}
                        reader.SkipField();
                        break;
                }
            }
if (obj == null) {
global::TorneVik.Common.GameCenterAuthRequest tmp10 = new global::TorneVik.Common.GameCenterAuthRequest();
ProtoBuf.ProtoReader.NoteObject(tmp10, reader);
obj = tmp10;
}
            return obj;
        }

        /// <summary>
        /// Writes an SsoType under field 1 with an explicit wire number per member, so the numbers
        /// on the wire do not depend on the enum's underlying values. For example, GameCenter goes
        /// out as 6.
        /// </summary>
        static void Write(global::TorneVik.Common.SsoType obj, ProtoBuf.ProtoWriter writer)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            switch(obj)
            {
            case global::TorneVik.Common.SsoType.Facebook: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
            case global::TorneVik.Common.SsoType.Google: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
            case global::TorneVik.Common.SsoType.Amazon: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
            case global::TorneVik.Common.SsoType.GoogleNew: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
            case global::TorneVik.Common.SsoType.GooglePlayGame: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
            case global::TorneVik.Common.SsoType.GameCenter: ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
            case global::TorneVik.Common.SsoType.GooglePlaySilent: ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
            // A value outside the seven named members, such as one made by casting an arbitrary
            // integer, throws through ThrowEnumException instead of writing a number the reader
            // would reject.
            default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj); break;
            }
        }

        /// <summary>
        /// Reads one Int32 and maps it back to an SsoType member through the same table the writer
        /// uses, so the result depends only on the wire number.
        /// </summary>
        static global::TorneVik.Common.SsoType Read(global::TorneVik.Common.SsoType obj, ProtoBuf.ProtoReader reader)
        {
            global::TorneVik.Common.SsoType tmp = default(global::TorneVik.Common.SsoType);
            int num = reader.ReadInt32();
            switch(num)
            {
            case 1: tmp = global::TorneVik.Common.SsoType.Facebook; break;
            case 2: tmp = global::TorneVik.Common.SsoType.Google; break;
            case 3: tmp = global::TorneVik.Common.SsoType.Amazon; break;
            case 4: tmp = global::TorneVik.Common.SsoType.GoogleNew; break;
            case 5: tmp = global::TorneVik.Common.SsoType.GooglePlayGame; break;
            case 6: tmp = global::TorneVik.Common.SsoType.GameCenter; break;
            case 7: tmp = global::TorneVik.Common.SsoType.GooglePlaySilent; break;
            // Wire numbers outside 1 to 7, including 0, throw, so the default assigned above is
            // never returned for them.
            default: reader.ThrowEnumException(typeof(global::TorneVik.Common.SsoType), num); break;
            }
            return tmp;
        }

        /// <summary>
        /// Encodes a UserCreateRequest. Credentials go at fields 1 to 3, the sign-in kind at 4, a
        /// nested GameCenterAuthRequest at 5, and the naming options at 101 to 103.
        /// </summary>
        static void Write(global::TorneVik.Common.UserCreateRequest obj, ProtoBuf.ProtoWriter writer)
        {
            if(obj.GetType() != typeof(global::TorneVik.Common.UserCreateRequest)) {ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.UserCreateRequest), obj.GetType());}
            string tmp1 = obj.Email;
            if (tmp1 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            string tmp2 = obj.Password;
            if (tmp2 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp2, writer);
            }
            string tmp3 = obj.SsoToken;
            if (tmp3 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp3, writer);
            }
            // SsoType is nullable, and null leaves field 4 out; once the null check has passed,
            // GetValueOrDefault returns the stored value. The mapping repeats the standalone
            // SsoType writer under field number 4, so Amazon, for example, is written as tag 0x20
            // then 0x03.
            global::System.Nullable<global::TorneVik.Common.SsoType> tmp4 = obj.SsoType;
            if (tmp4 != null)
            {
            global::TorneVik.Common.SsoType tmp5 = tmp4.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            switch(tmp5)
                {
            case global::TorneVik.Common.SsoType.Facebook: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
            case global::TorneVik.Common.SsoType.Google: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
            case global::TorneVik.Common.SsoType.Amazon: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
            case global::TorneVik.Common.SsoType.GoogleNew: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
            case global::TorneVik.Common.SsoType.GooglePlayGame: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
            case global::TorneVik.Common.SsoType.GameCenter: ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
            case global::TorneVik.Common.SsoType.GooglePlaySilent: ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
            default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp5); break;
                }
            }
            // The nested GameCenter request is written through its own Write overload inside a
            // sub-item. Its field numbers 1 to 7 therefore live in their own scope and do not
            // collide with this message's fields.
            global::TorneVik.Common.GameCenterAuthRequest tmp6 = obj.GameCenterAuthRequest;
            if (tmp6 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(tmp6, writer);
            Write(tmp6, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
            }
            // Name, DisplayName and AutoGenerateName sit at 101 to 103. Their tags need two varint
            // bytes each, where fields up to 15 need only one.
            string tmp7 = obj.Name;
            if (tmp7 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp7, writer);
            }
            string tmp8 = obj.DisplayName;
            if (tmp8 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(102, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp8, writer);
            }
            // AutoGenerateName is always written, even when false, using tag 103 << 3 | 0 = 824,
            // which is encoded as 0xB8 0x06.
            bool tmp9 = obj.AutoGenerateName;
            ProtoBuf.ProtoWriter.WriteFieldHeader(103, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp9, writer);
        }

        /// <summary>
        /// Decodes a UserCreateRequest with the lazy creation and unknown-field skipping used
        /// throughout. In addition, it turns a field 4 number into a nullable SsoType and merges a
        /// nested GameCenterAuthRequest into any instance already present.
        /// </summary>
        static global::TorneVik.Common.UserCreateRequest Read(global::TorneVik.Common.UserCreateRequest obj, ProtoBuf.ProtoReader reader)
        {
            // Holds the decoded enum between the switch and the Nullable wrapper. It is declared
            // once outside the loop and overwritten by each field 4.
            global::TorneVik.Common.SsoType tmp10 = default(global::TorneVik.Common.SsoType);
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            {
            string tmp;
            SubItemToken token;
            switch(fieldNumber)
                {
    case 1:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp1 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp1, reader);
    obj = tmp1;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.Email = tmp; }
    continue;
    case 2:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp2 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp2, reader);
    obj = tmp2;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.Password = tmp; }
    continue;
    case 3:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp3 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp3, reader);
    obj = tmp3;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.SsoToken = tmp; }
    continue;
    case 4:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp4 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp4, reader);
    obj = tmp4;
    }
    // For example, a wire value of 5 sets GooglePlayGame, which is then wrapped so that
    // obj.SsoType.HasValue becomes true. A value of 0 or 8 throws before anything is assigned.
    int tmp5 = reader.ReadInt32();
    switch (tmp5)
                        {
    case 1: tmp10 = global::TorneVik.Common.SsoType.Facebook; break;
    case 2: tmp10 = global::TorneVik.Common.SsoType.Google; break;
    case 3: tmp10 = global::TorneVik.Common.SsoType.Amazon; break;
    case 4: tmp10 = global::TorneVik.Common.SsoType.GoogleNew; break;
    case 5: tmp10 = global::TorneVik.Common.SsoType.GooglePlayGame; break;
    case 6: tmp10 = global::TorneVik.Common.SsoType.GameCenter; break;
    case 7: tmp10 = global::TorneVik.Common.SsoType.GooglePlaySilent; break;
    default: reader.ThrowEnumException(typeof(global::TorneVik.Common.SsoType), tmp5); break;
                    }
                    // Field presence alone makes SsoType non-null. When field 4 is absent, the
                    // property keeps whatever the object already held.
                    global::System.Nullable<global::TorneVik.Common.SsoType> tmp6 = new global::System.Nullable<global::TorneVik.Common.SsoType>(tmp10);
                    obj.SsoType = tmp6;
                    continue;
    case 5:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp7 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp7, reader);
    obj = tmp7;
    }
    // Passing the existing GameCenterAuthRequest lets its reader fill that instance in place. A
    // repeated field 5 therefore merges rather than replaces, with later scalar fields overwriting
    // earlier ones.
    TorneVik.Common.GameCenterAuthRequest tmp8 = obj.GameCenterAuthRequest;
    token = ProtoBuf.ProtoReader.StartSubItem(reader);
    TorneVik.Common.GameCenterAuthRequest tmp9 = Read(tmp8, reader);
    ProtoBuf.ProtoReader.EndSubItem(token, reader);
    TorneVik.Common.GameCenterAuthRequest tmp17 = tmp9;
    if (tmp17 != null) { obj.GameCenterAuthRequest = tmp17; }
    continue;
    case 101:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp11 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp11, reader);
    obj = tmp11;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.Name = tmp; }
    continue;
    case 102:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp12 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp12, reader);
    obj = tmp12;
    }
    tmp = reader.ReadString();
    if (tmp != null) { obj.DisplayName = tmp; }
    continue;
    case 103:
    if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp13 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp13, reader);
    obj = tmp13;
    }
    // When field 103 is missing, AutoGenerateName keeps the object's current value. The writer
    // above always sends the flag, so messages it produced carry it explicitly.
    bool tmp14 = reader.ReadBoolean();
    obj.AutoGenerateName = tmp14;
    continue;
                    default:
if(obj == null){
    global::TorneVik.Common.UserCreateRequest tmp15 = new global::TorneVik.Common.UserCreateRequest();
    ProtoBuf.ProtoReader.NoteObject(tmp15, reader);
    obj = tmp15;
}
                        // Skipping consumes the unknown field's whole payload, whatever its wire
                        // type, so the next ReadFieldHeader starts on a real header.
                        reader.SkipField();
                        break;
                }
            }
if (obj == null) {
global::TorneVik.Common.UserCreateRequest tmp16 = new global::TorneVik.Common.UserCreateRequest();
ProtoBuf.ProtoReader.NoteObject(tmp16, reader);
obj = tmp16;
}
            return obj;
        }

        /// <summary>
        /// Encodes a UserLoginRequest with the same layout as the first five fields of
        /// UserCreateRequest: Email, Password, SsoToken, a nullable SsoType mapped to 1 to 7, and a
        /// nested GameCenterAuthRequest. It writes no fields numbered 101 or higher.
        /// </summary>
        static void Write(global::TorneVik.Common.UserLoginRequest obj, ProtoBuf.ProtoWriter writer)
        {
            if(obj.GetType() != typeof(global::TorneVik.Common.UserLoginRequest)) {ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.UserLoginRequest), obj.GetType());}
            string tmp1 = obj.Email;
            if (tmp1 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp1, writer);
            }
            string tmp2 = obj.Password;
            if (tmp2 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp2, writer);
            }
            string tmp3 = obj.SsoToken;
            if (tmp3 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(tmp3, writer);
            }
            // SsoType is handled as in the create request: field 4 is left out when it is null,
            // and an unnamed enum value throws.
            global::System.Nullable<global::TorneVik.Common.SsoType> tmp4 = obj.SsoType;
            if (tmp4 != null)
            {
            global::TorneVik.Common.SsoType tmp5 = tmp4.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            switch(tmp5)
                {
            case global::TorneVik.Common.SsoType.Facebook: ProtoBuf.ProtoWriter.WriteInt32(1, writer); break;
            case global::TorneVik.Common.SsoType.Google: ProtoBuf.ProtoWriter.WriteInt32(2, writer); break;
            case global::TorneVik.Common.SsoType.Amazon: ProtoBuf.ProtoWriter.WriteInt32(3, writer); break;
            case global::TorneVik.Common.SsoType.GoogleNew: ProtoBuf.ProtoWriter.WriteInt32(4, writer); break;
            case global::TorneVik.Common.SsoType.GooglePlayGame: ProtoBuf.ProtoWriter.WriteInt32(5, writer); break;
            case global::TorneVik.Common.SsoType.GameCenter: ProtoBuf.ProtoWriter.WriteInt32(6, writer); break;
            case global::TorneVik.Common.SsoType.GooglePlaySilent: ProtoBuf.ProtoWriter.WriteInt32(7, writer); break;
            default: ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp5); break;
                }
            }
            // The sub-item token must go back to EndSubItem so the writer closes the nested
            // GameCenter message before this method returns to its caller.
            global::TorneVik.Common.GameCenterAuthRequest tmp6 = obj.GameCenterAuthRequest;
            if (tmp6 != null)
            {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            SubItemToken token1 = ProtoBuf.ProtoWriter.StartSubItem(tmp6, writer);
            Write(tmp6, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token1, writer);
            }
        }
    }
}
