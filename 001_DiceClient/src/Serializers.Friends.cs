/*
 * Reads a Response wrapper around BuddyListItemsResponse, and both writes and reads DeviceUserDto,
 * FriendDto and FriendListRequest, in protocol-buffer form through protobuf-net's ProtoWriter and
 * ProtoReader. Each Write first rejects any runtime subtype. It then emits fields in ascending
 * field-number order, leaving out null references and empty nullables but always writing plain
 * value-type fields. Each Read loops over field headers until the reader returns zero, creates its
 * target lazily, merges nested messages and dictionaries into what the target already holds, and
 * skips unknown field numbers. Nested messages, dictionary entries and dates go to other overloads
 * or to BclHelpers, each between StartSubItem and EndSubItem calls that must stay paired on the
 * same reader or writer.
 */
using System;
using ProtoBuf.Meta;
using TorneVik.Common;
using System.ComponentModel;
namespace Dice.Client {
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes one Response&lt;BuddyListItemsResponse&gt; from the current message or sub-item
        /// and returns it. When value is non-null, fields are merged into that instance; when it is
        /// null, a new one is created. Fields 1, 2 and 3 hold Error, IsSuccess and Trace, and Data
        /// sits at field 101.
        /// </summary>
        private static global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse> value, global::ProtoBuf.ProtoReader source)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop. Field numbers may arrive in any order and more than once; a later
            // occurrence overwrites or merges into what an earlier one set.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber) {
                    case 1:
                    {
                        // The target is only created once a field is actually seen, and NoteObject
                        // registers the new instance with the reader at that moment, before any
                        // nested read can run.
                        if (value == null) { value = new global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // The existing Error, possibly null, is handed to the nested Read, so an
                        // Error that is already present is merged into rather than replaced.
                        global::TorneVik.Common.Error tmp = value.Error;
                        
            // StartSubItem limits the reader to the length-prefixed nested message, so the nested
            // Read stops at the end of the Error bytes instead of consuming the outer fields.
            global::ProtoBuf.SubItemToken tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            
            global::TorneVik.Common.Error newValue = Read(tmp, source);
            global::ProtoBuf.ProtoReader.EndSubItem(tmp2, source);
            global::TorneVik.Common.Error tmp3 = newValue;
            // A null result leaves the current Error in place, so an existing value is never
            // cleared by this field.
            if (tmp3 != null) value.Error = tmp3;
            break;
                    }
case 2:
                    {
                        if (value == null) { value = new global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Booleans are read as varints and assigned directly; when field 2 is
                        // absent, IsSuccess keeps whatever the instance already held.
                        bool newValue = source.ReadBoolean();
                        value.IsSuccess = newValue;
            break;
                    }
case 3:
                    {
                        if (value == null) { value = new global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        // The null check keeps an existing Trace when the reader yields no string.
                        if (newValue != null) value.Trace = newValue;
            break;
                    }
case 101:
                    {
                        if (value == null) { value = new global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Data is merged in the same way as Error: the current payload is passed
                        // in, and the nested BuddyListItemsResponse Read adds any fields it finds
                        // to it.
                        global::TorneVik.Common.BuddyListItemsResponse tmp = value.Data;
                        
            global::ProtoBuf.SubItemToken tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            
            global::TorneVik.Common.BuddyListItemsResponse newValue = Read(tmp, source);
            global::ProtoBuf.ProtoReader.EndSubItem(tmp2, source);
            global::TorneVik.Common.BuddyListItemsResponse tmp3 = newValue;
            if (tmp3 != null) value.Data = tmp3;
            break;
                    }
                    default:
                        // Unknown field numbers still force the target to exist and are then
                        // skipped by SkipField, so data written by a sender that knows more fields
                        // can still be read.
                        if (value == null) { value = new global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            }
            // A message with no fields at all, for example a zero-length sub-item, still produces
            // a fresh instance, so the method never returns null.
            if (value == null) { value = new global::TorneVik.Common.Response<global::TorneVik.Common.BuddyListItemsResponse>(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Encodes a DeviceUserDto. Fields 1 to 5 carry the UserDto members (Id, Name, DisplayName,
        /// UserPicture, PlayerType). Fields 101 to 106 and 108 to 110 carry the device-user
        /// members, with no 107.
        /// </summary>
        private static void Write(global::TorneVik.Common.DeviceUserDto obj, global::ProtoBuf.ProtoWriter dest)
        {
            
            // Only the exact DeviceUserDto type is accepted; a derived instance makes
            // ThrowUnexpectedSubtype raise an exception before anything is written.
            if (obj.GetType() != typeof(global::TorneVik.Common.DeviceUserDto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.DeviceUserDto), obj.GetType());
            
        {
            // Id is a non-nullable int and is always written, even when it is 0, so a reader
            // always sees field 1.
            int value0 = (int)obj.Id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(value0, dest);
        }
        
                            {
                                string value1 = (string)obj.Name;
                                // A null Name writes no field at all. On the read side that leaves
                                // the target's existing Name untouched rather than setting it to
                                // null.
                                if (value1 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value1, dest);
                                }
                            }
                        
                            {
                                string value2 = (string)obj.DisplayName;
                                if (value2 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value2, dest);
                                }
                            }
                        
                            {
                                // UserPicture is written as a length-delimited sub-message:
                                // StartSubItem reserves the length prefix, the UserPicture Write
                                // overload emits its fields, and EndSubItem fills in the length.
                                global::TorneVik.Common.UserPicture value3 = (global::TorneVik.Common.UserPicture)obj.UserPicture;
                                if (value3 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value3, dest);
                                    Write(value3, dest);
                                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                                }
                            }
                        
                            {
                                // PlayerType is never omitted. Each known member is mapped to a
                                // fixed wire number (Human 0, Bot 1, Supernatural 2), so the
                                // encoding does not depend on the enum's own numeric values.
                                global::TorneVik.Common.PlayerType value4 = (global::TorneVik.Common.PlayerType)obj.PlayerType;
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
                                    switch(value4) {
                                        case global::TorneVik.Common.PlayerType.Human:
                                        global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                                        break;
case global::TorneVik.Common.PlayerType.Bot:
                                        global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                                        break;
case global::TorneVik.Common.PlayerType.Supernatural:
                                        global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                                        break;
                                        // An enum value outside the three mapped members cannot be
                                        // encoded and raises an enum exception through the writer.
                                        default:
                                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value4);
                                        break;
                                    }
                            }
                        
                            {
                                string value5 = (string)obj.Email;
                                if (value5 != null)
                                {
                                    // The device-user fields start at 101, leaving room below for
                                    // the base-type fields 1 to 5.
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value5, dest);
                                }
                            }
                        
        {
            // ShowAds, IsGuest and IsNameAutoGenerated are plain bools, so each is always written
            // as a varint, false included.
            bool value6 = (bool)obj.ShowAds;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(value6, dest);
        }
        
        {
            bool value7 = (bool)obj.IsGuest;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(value7, dest);
        }
        
        {
            bool value8 = (bool)obj.IsNameAutoGenerated;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(104, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(value8, dest);
        }
        
                            {
                                string value9 = (string)obj.GameCenterUserId;
                                if (value9 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(105, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value9, dest);
                                }
                            }
                        
                            {
                                string value10 = (string)obj.SecretKey;
                                if (value10 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(106, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value10, dest);
                                }
                            }
                        
                            {
                                // FirstLoginDate is written only when it has a value; when it is
                                // empty, no field 108 appears, and the reader then leaves its own
                                // FirstLoginDate unchanged.
                                System.Nullable<System.DateTime> value11 = (System.Nullable<System.DateTime>)obj.FirstLoginDate;
                                if (value11 != null)
                                {
                                    // BclHelpers encodes a DateTime as a nested message, which is
                                    // why the header uses the String (length-delimited) wire type
                                    // instead of Variant.
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(108, global::ProtoBuf.WireType.String, dest);
                                    System.DateTime tmpValue11 = value11.GetValueOrDefault();
                                    global::ProtoBuf.BclHelpers.WriteDateTime(tmpValue11, dest);
                                }
                            }
                        
                            {
                                // SsoConnectionDate is sent as a repeated field 109: one
                                // length-delimited entry per key/value pair, and nothing at all
                                // for a null or empty dictionary.
                                System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, System.DateTime> value12 = (System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, System.DateTime>)obj.SsoConnectionDate;
                                if (value12 != null)
                                {
                                    {
                                        System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, System.DateTime> members = value12;
                                        if (members != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, System.DateTime> item in members)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(109, global::ProtoBuf.WireType.String, dest);
                    
                    // Each pair becomes its own sub-item. No instance is passed to StartSubItem
                    // because the pair is a struct, not an object the writer can track.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    // The KeyValuePair<SsoType, DateTime> overload of Write emits the key and
                    // value of this one entry inside the sub-item.
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
                                    }
                                }
                            }
                        
                            {
                                // SsoId follows the same scheme as SsoConnectionDate, with
                                // repeated field 110 and string values.
                                System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, string> value13 = (System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, string>)obj.SsoId;
                                if (value13 != null)
                                {
                                    {
                                        System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, string> members = value13;
                                        if (members != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string> item in members)
                {
                    // Entries are written in the dictionary's enumeration order; the reader
                    // rebuilds a dictionary from them, so that order carries no meaning.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(110, global::ProtoBuf.WireType.String, dest);
                    
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
                                    }
                                }
                            }
                        }

        /// <summary>
        /// Decodes a DeviceUserDto, merging into value when it is non-null. Base-type members are
        /// set through a UserDto cast, and device-user members directly.
        /// </summary>
        private static global::TorneVik.Common.DeviceUserDto Read(global::TorneVik.Common.DeviceUserDto value, global::ProtoBuf.ProtoReader source)
        {
            
            // The decoded enum is held outside the switch so that each case 5 can assign its
            // result after mapping the wire number.
            global::TorneVik.Common.PlayerType tmpValue20 = default(global::TorneVik.Common.PlayerType);
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber) {
                    case 1:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Id and the other fields 1 to 5 are assigned through the UserDto view of
                        // the object, the base type that owns those members.
                        int newValue = (int)source.ReadInt32();
                        ((global::TorneVik.Common.UserDto)value).Id = newValue;
            break;
                    }
case 2:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) ((global::TorneVik.Common.UserDto)value).Name = newValue;
            break;
                    }
case 3:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) ((global::TorneVik.Common.UserDto)value).DisplayName = newValue;
            break;
                    }
case 4:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // The current UserPicture is passed in so that a nested message merges
                        // into it; a null nested result does not clear it.
                        global::TorneVik.Common.UserPicture tmp = ((global::TorneVik.Common.UserDto)value).UserPicture;
                        
            global::ProtoBuf.SubItemToken tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            
            global::TorneVik.Common.UserPicture newValue = Read(tmp, source);
            global::ProtoBuf.ProtoReader.EndSubItem(tmp2, source);
            global::TorneVik.Common.UserPicture tmp3 = newValue;
            if (tmp3 != null) ((global::TorneVik.Common.UserDto)value).UserPicture = tmp3;
            break;
                    }
case 5:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // The raw wire number is mapped back to a member: 0 to Human, 1 to Bot, 2
                        // to Supernatural. Any other number goes to the enum exception instead of
                        // being stored as an unnamed value.
                        int rawEnum = (int)source.ReadInt32();
                         switch(rawEnum) {
                             case 0:
                                 tmpValue20 = global::TorneVik.Common.PlayerType.Human;
                                 break;
case 1:
                                 tmpValue20 = global::TorneVik.Common.PlayerType.Bot;
                                 break;
case 2:
                                 tmpValue20 = global::TorneVik.Common.PlayerType.Supernatural;
                                 break;
                             default:
                                 source.ThrowEnumException(typeof(global::TorneVik.Common.PlayerType), rawEnum);
                                 break;
                         }

                        ((global::TorneVik.Common.UserDto)value).PlayerType = tmpValue20;
            break;
                    }
case 101:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Fields 101 to 106 are set on DeviceUserDto directly. Strings are guarded
                        // against null, and bools are assigned unconditionally.
                        string newValue = source.ReadString();
                        if (newValue != null) value.Email = newValue;
            break;
                    }
case 102:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        bool newValue = source.ReadBoolean();
                        value.ShowAds = newValue;
            break;
                    }
case 103:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        bool newValue = source.ReadBoolean();
                        value.IsGuest = newValue;
            break;
                    }
case 104:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        bool newValue = source.ReadBoolean();
                        value.IsNameAutoGenerated = newValue;
            break;
                    }
case 105:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) value.GameCenterUserId = newValue;
            break;
                    }
case 106:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) value.SecretKey = newValue;
            break;
                    }
case 108:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // BclHelpers decodes the nested date message. Once field 108 is present,
                        // FirstLoginDate ends up with a value.
                        System.Nullable<System.DateTime> newValue = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        value.FirstLoginDate = newValue;
            break;
                    }
case 109:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Entries are added to the dictionary the object already holds. A new
                        // dictionary is created only when that property is null, so repeated
                        // fields accumulate across several occurrences of field 109.
                        System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, System.DateTime> originalValue = value.SsoConnectionDate;
                        System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, System.DateTime> finalValue = originalValue;
                        if (finalValue == null) finalValue = new System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, System.DateTime>();
                        // The field number that led here (109) is remembered so that the loop
                        // below can keep taking entries only while the next header carries that
                        // same number.
                        int newField = source.FieldNumber;
            
            // A run of consecutive field-109 entries is consumed in one pass. TryReadFieldHeader
            // advances only when the next header matches, so a different field falls back to the
            // outer loop. If 109 shows up again later, this case runs again and keeps adding to
            // the same dictionary.
            do
            {
                // Each entry starts from a default pair, and the KeyValuePair Read overload fills
                // in its key and value from the sub-item.
                System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, System.DateTime> item = default(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, System.DateTime>);
                
            global::ProtoBuf.SubItemToken tmpToken = global::ProtoBuf.ProtoReader.StartSubItem(source);

                item = Read(item, source);
                        
            // The entry is added through ICollection<KeyValuePair>.Add, which on a Dictionary
            // throws ArgumentException when the key already exists. So two entries with the same
            // SsoType in one message make the read fail.
            global::ProtoBuf.ProtoReader.EndSubItem(tmpToken, source);

                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, System.DateTime>>)finalValue).Add(item);
                
            } while (source.TryReadFieldHeader(newField));
                        // The property is only assigned when a new dictionary had to be created;
                        // otherwise the entries were already added to the existing one in place.
                        if (originalValue != finalValue) value.SsoConnectionDate = finalValue;
                    
            break;
                    }
case 110:
                    {
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // SsoId is decoded exactly like SsoConnectionDate, using field 110 and
                        // string values, and the same duplicate-key rule applies.
                        System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, string> originalValue = value.SsoId;
                        System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, string> finalValue = originalValue;
                        if (finalValue == null) finalValue = new System.Collections.Generic.Dictionary<global::TorneVik.Common.SsoType, string>();
                        int newField = source.FieldNumber;
            
            do
            {
                System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string> item = default(System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string>);
                
            global::ProtoBuf.SubItemToken tmpToken = global::ProtoBuf.ProtoReader.StartSubItem(source);

                // Each string-valued entry is read from its own sub-item by the
                // KeyValuePair<SsoType, string> Read overload.
                item = Read(item, source);
                        
            global::ProtoBuf.ProtoReader.EndSubItem(tmpToken, source);

                ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<global::TorneVik.Common.SsoType, string>>)finalValue).Add(item);
                
            } while (source.TryReadFieldHeader(newField));
                        // As with field 109, assignment happens only when SsoId was null and a new
                        // dictionary was built.
                        if (originalValue != finalValue) value.SsoId = finalValue;
                    
            break;
                    }
                    default:
                        // Field 107 has no case and lands here with any other unknown number, so
                        // SkipField discards it.
                        if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            }
            // An empty message still yields a new DeviceUserDto rather than null.
            if (value == null) { value = new global::TorneVik.Common.DeviceUserDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Encodes a FriendDto as fields 1 to 12. The required value-type members (FacebookUid,
        /// AddedDate, LastActiveDate, HasDevice) are always present, and references and nullables
        /// only when set.
        /// </summary>
        private static void Write(global::TorneVik.Common.FriendDto obj, global::ProtoBuf.ProtoWriter dest)
        {
            
            // A subtype of FriendDto is rejected here, so only the exact type reaches the field
            // writers.
            if (obj.GetType() != typeof(global::TorneVik.Common.FriendDto)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.FriendDto), obj.GetType());
            
        {
            // FacebookUid is a 64-bit value written as a varint; a value of 0 is still written.
            long value0 = (long)obj.FacebookUid;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value0, dest);
        }
        
                            {
                                string value1 = (string)obj.FacebookName;
                                if (value1 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value1, dest);
                                }
                            }
                        
                            {
                                // UserId is written only when it has a value. For example, null
                                // writes nothing, and 42 writes field 3 followed by the varint 42.
                                System.Nullable<int> value2 = (System.Nullable<int>)obj.UserId;
                                if (value2 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                                    int tmpValue2 = value2.GetValueOrDefault();
                                    global::ProtoBuf.ProtoWriter.WriteInt32(tmpValue2, dest);
                                }
                            }
                        
                            {
                                string value3 = (string)obj.Name;
                                if (value3 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value3, dest);
                                }
                            }
                        
        {
            // AddedDate and LastActiveDate are non-nullable, so both dates are always sent as
            // BclHelpers sub-messages under fields 5 and 6.
            System.DateTime value4 = (System.DateTime)obj.AddedDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(value4, dest);
        }
        
        {
            System.DateTime value5 = (System.DateTime)obj.LastActiveDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(value5, dest);
        }
        
        {
            // HasDevice is always written, false included.
            bool value6 = (bool)obj.HasDevice;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(value6, dest);
        }
        
                            {
                                string value7 = (string)obj.PictureUrlLarge;
                                if (value7 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value7, dest);
                                }
                            }
                        
                            {
                                // Level uses the same nullable rule as UserId: field 9 appears
                                // only when it has a value.
                                System.Nullable<int> value8 = (System.Nullable<int>)obj.Level;
                                if (value8 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                                    int tmpValue8 = value8.GetValueOrDefault();
                                    global::ProtoBuf.ProtoWriter.WriteInt32(tmpValue8, dest);
                                }
                            }
                        
                            {
                                // EquippedVanityItems and Presence (field 12) are nested messages
                                // written by their own Write overloads inside length-prefixed
                                // sub-items, and are left out when null.
                                global::TorneVik.Common.EquippedVanityItems value9 = (global::TorneVik.Common.EquippedVanityItems)obj.EquippedVanityItems;
                                if (value9 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value9, dest);
                                    Write(value9, dest);
                                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                                }
                            }
                        
                            {
                                string value10 = (string)obj.DisplayName;
                                if (value10 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value10, dest);
                                }
                            }
                        
                            {
                                global::TorneVik.Common.Presence.PresenceDto value11 = (global::TorneVik.Common.Presence.PresenceDto)obj.Presence;
                                if (value11 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value11, dest);
                                    Write(value11, dest);
                                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                                }
                            }
                        }

        /// <summary>
        /// Decodes a FriendDto field by field, merging into value when one is given and creating
        /// one when it is not.
        /// </summary>
        private static global::TorneVik.Common.FriendDto Read(global::TorneVik.Common.FriendDto value, global::ProtoBuf.ProtoReader source)
        {
            
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber) {
                    case 1:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // The varint is read as Int64, the same width FacebookUid is written with.
                        long newValue = (long)source.ReadInt64();
                        value.FacebookUid = newValue;
            break;
                    }
case 2:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) value.FacebookName = newValue;
            break;
                    }
case 3:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Reading field 3 gives UserId a value. When the field is absent, UserId
                        // keeps what the instance already had, which on a new object is its
                        // default.
                        System.Nullable<int> newValue = (System.Nullable<int>)source.ReadInt32();
                        value.UserId = newValue;
            break;
                    }
case 4:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) value.Name = newValue;
            break;
                    }
case 5:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // BclHelpers decodes the date sub-message, and the result is assigned to
                        // the non-nullable AddedDate; field 6 is handled the same way.
                        System.DateTime newValue = (System.DateTime)global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        value.AddedDate = newValue;
            break;
                    }
case 6:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        System.DateTime newValue = (System.DateTime)global::ProtoBuf.BclHelpers.ReadDateTime(source);
                        value.LastActiveDate = newValue;
            break;
                    }
case 7:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // A present field 7 sets HasDevice from the varint; an absent one leaves
                        // the current value.
                        bool newValue = (bool)source.ReadBoolean();
                        value.HasDevice = newValue;
            break;
                    }
case 8:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) value.PictureUrlLarge = newValue;
            break;
                    }
case 9:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Level behaves like UserId: present means set, absent means unchanged.
                        System.Nullable<int> newValue = (System.Nullable<int>)source.ReadInt32();
                        value.Level = newValue;
            break;
                    }
case 10:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // The current EquippedVanityItems is passed to the nested Read, so several
                        // field-10 messages merge into one object.
                        global::TorneVik.Common.EquippedVanityItems tmp = value.EquippedVanityItems;
                        
            global::ProtoBuf.SubItemToken tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            
            global::TorneVik.Common.EquippedVanityItems newValue = Read(tmp, source);
            global::ProtoBuf.ProtoReader.EndSubItem(tmp2, source);
            global::TorneVik.Common.EquippedVanityItems tmp3 = newValue;
            if (tmp3 != null) value.EquippedVanityItems = tmp3;
            break;
                    }
case 11:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        if (newValue != null) value.DisplayName = newValue;
            break;
                    }
case 12:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        // Presence is merged the same way; a null nested result leaves the current
                        // Presence as it is.
                        global::TorneVik.Common.Presence.PresenceDto tmp = value.Presence;
                        
            global::ProtoBuf.SubItemToken tmp2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
            
            global::TorneVik.Common.Presence.PresenceDto newValue = Read(tmp, source);
            global::ProtoBuf.ProtoReader.EndSubItem(tmp2, source);
            global::TorneVik.Common.Presence.PresenceDto tmp3 = newValue;
            if (tmp3 != null) value.Presence = tmp3;
            break;
                    }
                    default:
                        // Unknown fields are skipped after making sure the target exists.
                        if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            }
            // A message with no fields still returns a new FriendDto.
            if (value == null) { value = new global::TorneVik.Common.FriendDto(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }

        /// <summary>
        /// Encodes a FriendListRequest as two fields: a string under 1 and a bool under 2.
        /// </summary>
        private static void Write(global::TorneVik.Common.FriendListRequest obj, global::ProtoBuf.ProtoWriter dest)
        {
            
            // Derived request types are refused before any bytes are written.
            if (obj.GetType() != typeof(global::TorneVik.Common.FriendListRequest)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.FriendListRequest), obj.GetType());
            
                            {
                                // Field 1 is left out when FacebookAccessToken is null; an empty
                                // string is still written.
                                string value0 = (string)obj.FacebookAccessToken;
                                if (value0 != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                                    global::ProtoBuf.ProtoWriter.WriteString(value0, dest);
                                }
                            }
                        
        {
            // IncludeInvitableFriends is always sent, so the reader always receives an explicit
            // true or false.
            bool value1 = (bool)obj.IncludeInvitableFriends;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(value1, dest);
        }
        }

        /// <summary>
        /// Decodes a FriendListRequest, merging into value when it is non-null.
        /// </summary>
        private static global::TorneVik.Common.FriendListRequest Read(global::TorneVik.Common.FriendListRequest value, global::ProtoBuf.ProtoReader source)
        {
            
            int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch(fieldNumber) {
                    case 1:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendListRequest(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        string newValue = source.ReadString();
                        // A null string does not overwrite an existing FacebookAccessToken.
                        if (newValue != null) value.FacebookAccessToken = newValue;
            break;
                    }
case 2:
                    {
                        if (value == null) { value = new global::TorneVik.Common.FriendListRequest(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        bool newValue = source.ReadBoolean();
                        // The bool is assigned directly from the varint.
                        value.IncludeInvitableFriends = newValue;
            break;
                    }
                    default:
                        // Any field other than 1 or 2 is skipped.
                        if (value == null) { value = new global::TorneVik.Common.FriendListRequest(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
                        source.SkipField();
                        break;
                }
            }
            // An empty message yields a default FriendListRequest rather than null.
            if (value == null) { value = new global::TorneVik.Common.FriendListRequest(); global::ProtoBuf.ProtoReader.NoteObject(value, source); }
            return value;
        }
    }
}
