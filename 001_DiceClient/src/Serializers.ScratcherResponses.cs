/*
 * Converts two scratcher responses, the generic Response envelope around each of them, and the
 * suggested-user record to and from protobuf wire format by calling protobuf-net's ProtoWriter and
 * ProtoReader directly. Each type has a Write that emits its members as numbered fields in a fixed
 * order and a Read that loops over incoming field headers and merges them into a given or newly
 * created instance. Nested messages are framed by StartSubItem/EndSubItem pairs and passed to the
 * Write or Read overload for that item type, so the envelope's field 101 payload flows into the
 * inner response's methods, which then call the per-item serializers. The Write and Read of a type
 * must agree on field numbers and wire types, and each Read shown skips field numbers it does not
 * handle.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Dice.Client {
  public sealed partial class Serializers : TypeModel {
    /// <summary>
    /// Writes each entry of ScratcherTypes as a repeated field 1, one length-prefixed sub-message
    /// per item, in list order. A null list and an empty list both write no bytes at all, so on
    /// reading both leave ScratcherTypes as the type's constructor set it.
    /// </summary>
    private static void Write(TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse value, ProtoWriter writer) {
      // Exact type check: a subclass instance goes to ThrowUnexpectedSubtype instead of being
      // written with only the base type's fields. A null value fails earlier with
      // NullReferenceException from GetType, so callers must pass an instance.
      if (((object) value).GetType() != typeof(TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse), ((object) value).GetType());
      List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> types;
      if ((types = value.ScratcherTypes) != null) {
        List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> list;
        if ((list = types) != null) {
          foreach (TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto item in list) {
            // Field 1 with wire type String, which means length-delimited, gives the tag byte (1
            // << 3) | 2 = 10, or 0x0A. It is repeated before every item rather than written once
            // for the list.
            ProtoWriter.WriteFieldHeader  ((Int32) 1, WireType.String, writer);
            // StartSubItem opens a length-prefixed frame and returns the token that EndSubItem
            // needs to close it and fix its length. Each StartSubItem must be closed by its own
            // EndSubItem before the next field is written, or the framing of everything after it
            // is wrong.
            SubItemToken token = ProtoWriter.StartSubItem  ((Object) item, writer);
                                         Serializers.Write                 (item, writer);
            ProtoWriter.EndSubItem        (token, writer);
          }
        }
      }
    }
    /// <summary>
    /// Merges into value when one is passed in, otherwise creates the instance when the first field
    /// arrives. The loop stops when ReadFieldHeader returns 0, which happens at the end of the
    /// stream or at the end of the enclosing sub-item.
    /// </summary>
    private static TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse Read(TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse value, ProtoReader reader) {
      Int32 field;
      while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          // Registers the new instance with NoteObject before any member is filled, so the
          // reader's object tracking knows it. Every case repeats this block, so whichever field
          // comes first creates the object.
          if (value == null) {
            TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // An existing list is appended to rather than replaced, so reading into an object that
          // already holds items keeps them. original keeps the starting reference so the code can
          // decide afterward whether the property needs setting.
          List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> list = value.ScratcherTypes;
          List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> original = list;
          if (list == null)                                               list = new List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>();
          // The current field number is captured so TryReadFieldHeader can take further records of
          // the same field without going back through the outer switch.
          Int32 fieldNumber = reader.FieldNumber;
          // Example: three field-1 records in a row. The outer loop has already read the first
          // header, and TryReadFieldHeader(1) then succeeds twice. On the next different field, or
          // at the end, it returns false and leaves that header for ReadFieldHeader.
          do {
                      List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto> target = list;
            SubItemToken token =                ProtoReader.StartSubItem  (reader);
            // Passing null makes the item overload construct a fresh ScratcherTypeDto for each
            // record instead of merging into an earlier one.
            TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto item =                Serializers.Read                ((TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto) null, reader);
                                            ProtoReader.EndSubItem    (token, reader);
                                                                        target.Add    (item);
          } while (reader.TryReadFieldHeader(fieldNumber));
          // If list is still the object's own list, it was filled in place and needs no
          // assignment, so original becomes null. Example: ScratcherTypes starts null, a new list
          // is built, original (null) differs from list, and the new list is stored.
          original = (Object) original == list ? (List<TorneVik.Dice.Common.ScratchersV2.ScratcherTypeDto>) null : list;
          if (original != null) {
                                       value.ScratcherTypes = original;
          }
          break;
        // A field number this reader does not handle is skipped with SkipField, so additional
        // fields in the input do not stop reading.
        default:
          if (value == null) {
            TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          reader.SkipField();
          break;
        }
      }
      // A message with zero fields never enters the switch. This block still returns a
      // default-constructed, NoteObject-registered instance instead of null, for example for a
      // zero-length sub-item.
      if (value == null) {
            TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
      }
      return value;
    }
    /// <summary>
    /// Envelope layout: field 1 Error, 2 IsSuccess, 3 Trace and 101 Data. IsSuccess is written
    /// every time, false included. Error, Trace and Data are omitted when null.
    /// </summary>
    private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> value, ProtoWriter writer) {
      if (((object) value).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>), ((object) value).GetType());
            TorneVik.Common.Error error = value.Error;
      SubItemToken token;
      if (error != null) {
        TorneVik.Common.Error errorItem = error;
            // Error is framed as a nested message and written by the Error overload between its
            // own Start/EndSubItem pair.
            ProtoWriter.WriteFieldHeader  ((Int32) 1, WireType.String, writer);
            token = ProtoWriter.StartSubItem  ((Object) errorItem, writer);
                               Serializers.Write                 (errorItem, writer);
            ProtoWriter.EndSubItem        (token, writer);
      }
      Boolean isSuccess = value.IsSuccess;
              // The tag for field 2 as a varint is (2 << 3) | 0 = 16, or 0x10, followed by a
              // single byte of 1 or 0 for the boolean.
              ProtoWriter.WriteFieldHeader ((Int32) 2, WireType.Variant, writer);
              ProtoWriter.WriteBoolean     (isSuccess, writer);
      String trace = value.Trace;
      if (trace != null) {
              // Trace is written as a length-delimited string. An empty string is still written,
              // because only null is skipped.
              ProtoWriter.WriteFieldHeader ((Int32) 3, WireType.String, writer);
              ProtoWriter.WriteString      (trace, writer);
      }
      TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse data = value.Data;
      if (data != null) {
         TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse dataItem = data;
            // Field 101 with wire type 2 gives the tag (101 << 3) | 2 = 810. That encodes as the
            // two varint bytes 0xAA 0x06, while fields 1 to 15 fit in one tag byte.
            ProtoWriter.WriteFieldHeader  ((Int32) 101, WireType.String, writer);
            token = ProtoWriter.StartSubItem  ((Object) dataItem, writer);
                               // Dispatches to the ScratcherTypesResponse overload of Write, which
                               // then writes each ScratcherTypeDto as its own sub-message.
                               Serializers.Write                 (dataItem, writer);
            ProtoWriter.EndSubItem        (token, writer);
      }
    }
    /// <summary>
    /// Reads the envelope fields in any order. A field seen twice is applied twice: scalars end up
    /// with the last value, and nested messages merge.
    /// </summary>
    private static TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> value, ProtoReader reader) {
      Int32 field;
      while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          if (value == null) {
             TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // The existing Error is handed to Read, so incoming error fields merge into it instead
          // of replacing it. The result is assigned back only when it is non-null.
          TorneVik.Common.Error existingError =                                          value.Error;
            SubItemToken            errorToken =                ProtoReader.StartSubItem  (reader);
            TorneVik.Common.Error readError =                                        Serializers.Read                 (existingError, reader);
                                                                                ProtoReader.EndSubItem    (errorToken, reader);
          TorneVik.Common.Error error = readError;
          if (error != null)                                               value.Error = error;
          break;
        case 2:
          if (value == null) {
             TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // IsSuccess takes the last value read, so a repeated field 2 overwrites the earlier one.
          Boolean isSuccess = reader.ReadBoolean();
                                       value.IsSuccess = isSuccess;
          break;
        case 3:
          if (value == null) {
             TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Trace is assigned only when ReadString yields a non-null string, so an existing Trace
          // is never cleared to null here.
          String trace = reader.ReadString();
          if (trace != null)                                               value.Trace = trace;
          break;
        case 101:
          if (value == null) {
             TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Existing Data is passed into Read, so items in an incoming payload are appended to the
          // ScratcherTypes list it already holds, as the list branch of that overload does.
          TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse existingData =                     value.Data;
            SubItemToken                                              dataToken =                ProtoReader.StartSubItem  (reader);
            TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse readData =                                       Serializers.Read                 (existingData, reader);
                                                                                ProtoReader.EndSubItem    (dataToken, reader);
          TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse data = readData;
          if (data != null)                                              value.Data = data;
          break;
        default:
          if (value == null) {
             TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Unknown envelope fields, including any number other than 1, 2, 3 or 101, are skipped
          // without touching value.
          reader.SkipField();
          break;
        }
      }
      if (value == null) {
             TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratcherTypesResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
      }
      return value;
    }
    /// <summary>
    /// Same list layout as ScratcherTypesResponse, with ScratcherDto items under field 1. It adds
    /// HasMore as field 2, written after the last list item.
    /// </summary>
    private static void Write(TorneVik.Dice.Common.ScratchersV2.ScratchersResponse value, ProtoWriter writer) {
      if (((object) value).GetType() != typeof(TorneVik.Dice.Common.ScratchersV2.ScratchersResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.ScratchersV2.ScratchersResponse), ((object) value).GetType());
      List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> scratchers;
      if ((scratchers = value.Scratchers) != null) {
        List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> list;
        if ((list = scratchers) != null) {
          foreach (TorneVik.Dice.Common.ScratchersV2.ScratcherDto item in list) {
            ProtoWriter.WriteFieldHeader  ((Int32) 1, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem  ((Object) item, writer);
                                         Serializers.Write                 (item, writer);
            ProtoWriter.EndSubItem        (token, writer);
          }
        }
      }
      // HasMore is written every time, false included, as tag 0x10 followed by 0 or 1.
      Boolean hasMore = value.HasMore;
      ProtoWriter.WriteFieldHeader ((Int32) 2, WireType.Variant, writer);
      ProtoWriter.WriteBoolean     (hasMore, writer);
    }
    /// <summary>
    /// Mirrors the ScratcherTypesResponse Read: list items under field 1 are appended to any
    /// existing Scratchers list, and field 2 sets HasMore.
    /// </summary>
    private static TorneVik.Dice.Common.ScratchersV2.ScratchersResponse Read(TorneVik.Dice.Common.ScratchersV2.ScratchersResponse value, ProtoReader reader) {
      Int32 field;
      while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          if (value == null) {
             TorneVik.Dice.Common.ScratchersV2.ScratchersResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratchersResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Appends to the current Scratchers list when there is one, so reading into a populated
          // object adds to it rather than replacing its contents.
          List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> list = value.Scratchers;
          List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> original = list;
          if (list == null)                                               list = new List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>();
          Int32 fieldNumber = reader.FieldNumber;
          do {
                       List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto> target = list;
             SubItemToken token =                ProtoReader.StartSubItem  (reader);
             // A fresh ScratcherDto is read for each field-1 record, because null is passed as the
             // starting value.
             TorneVik.Dice.Common.ScratchersV2.ScratcherDto item =                Serializers.Read                ((TorneVik.Dice.Common.ScratchersV2.ScratcherDto) null, reader);
                                             ProtoReader.EndSubItem    (token, reader);
                                                                         target.Add    (item);
          } while (reader.TryReadFieldHeader(fieldNumber));
          // Only a list created here is assigned to Scratchers. A list that already existed was
          // filled in place and keeps its reference.
          original = (Object) original == list ? (List<TorneVik.Dice.Common.ScratchersV2.ScratcherDto>) null : list;
          if (original != null) {
                                       value.Scratchers = original;
          }
          break;
        case 2:
          if (value == null) {
             TorneVik.Dice.Common.ScratchersV2.ScratchersResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratchersResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // HasMore takes the last value read for field 2.
          Boolean hasMore = reader.ReadBoolean();
                                       value.HasMore = hasMore;
          break;
        default:
          if (value == null) {
             TorneVik.Dice.Common.ScratchersV2.ScratchersResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratchersResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          reader.SkipField();
          break;
        }
      }
      // An empty message still yields a non-null ScratchersResponse, with HasMore left at its
      // constructed value.
      if (value == null) {
             TorneVik.Dice.Common.ScratchersV2.ScratchersResponse created =  new TorneVik.Dice.Common.ScratchersV2.ScratchersResponse();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
      }
      return value;
    }
    /// <summary>
    /// Same envelope layout as the ScratcherTypesResponse envelope, with only the Data type
    /// differing. Field numbers 1, 2, 3 and 101 have to stay in step between the two.
    /// </summary>
    private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> value, ProtoWriter writer) {
      if (((object) value).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>), ((object) value).GetType());
            TorneVik.Common.Error error = value.Error;
      // A single token variable serves both sub-items, which works because each StartSubItem is
      // closed by EndSubItem before the next one opens.
      SubItemToken token;
      if (error != null) {
        TorneVik.Common.Error errorItem = error;
            ProtoWriter.WriteFieldHeader  ((Int32) 1, WireType.String, writer);
            token = ProtoWriter.StartSubItem  ((Object) errorItem, writer);
                               Serializers.Write                 (errorItem, writer);
            ProtoWriter.EndSubItem        (token, writer);
      }
      Boolean isSuccess = value.IsSuccess;
              ProtoWriter.WriteFieldHeader ((Int32) 2, WireType.Variant, writer);
              ProtoWriter.WriteBoolean     (isSuccess, writer);
      String trace = value.Trace;
      if (trace != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 3, WireType.String, writer);
              ProtoWriter.WriteString      (trace, writer);
      }
      TorneVik.Dice.Common.ScratchersV2.ScratchersResponse data = value.Data;
      if (data != null) {
         TorneVik.Dice.Common.ScratchersV2.ScratchersResponse dataItem = data;
            // Data again uses field 101, encoded as the two tag bytes 0xAA 0x06.
            ProtoWriter.WriteFieldHeader  ((Int32) 101, WireType.String, writer);
            token = ProtoWriter.StartSubItem  ((Object) dataItem, writer);
                               Serializers.Write                 (dataItem, writer);
            ProtoWriter.EndSubItem        (token, writer);
      }
    }
    /// <summary>
    /// Reads the ScratchersResponse envelope with the same merge rules as the
    /// ScratcherTypesResponse envelope Read.
    /// </summary>
    private static TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> value, ProtoReader reader) {
      Int32 field;
      while ((field = reader.ReadFieldHeader()) > 0) {
      switch (field) {
        case 1:
          if (value == null) {
              TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Merges into the existing Error when present. A null result leaves value.Error
          // unchanged.
          TorneVik.Common.Error existingError =                                          value.Error;
            SubItemToken            errorToken =                ProtoReader.StartSubItem  (reader);
            TorneVik.Common.Error readError =                                        Serializers.Read                 (existingError, reader);
                                                                                ProtoReader.EndSubItem    (errorToken, reader);
          TorneVik.Common.Error error = readError;
          if (error != null)                                               value.Error = error;
          break;
        case 2:
          if (value == null) {
              TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          Boolean isSuccess = reader.ReadBoolean();
                                       value.IsSuccess = isSuccess;
          break;
        case 3:
          if (value == null) {
              TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          String trace = reader.ReadString();
          if (trace != null)                                               value.Trace = trace;
          break;
        case 101:
          if (value == null) {
              TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Existing Data is merged into, so incoming scratchers are appended to its Scratchers
          // list and HasMore is overwritten if field 2 is present.
          TorneVik.Dice.Common.ScratchersV2.ScratchersResponse existingData =                     value.Data;
            SubItemToken                                           dataToken =                ProtoReader.StartSubItem  (reader);
            TorneVik.Dice.Common.ScratchersV2.ScratchersResponse readData =                                       Serializers.Read                 (existingData, reader);
                                                                                ProtoReader.EndSubItem    (dataToken, reader);
          TorneVik.Dice.Common.ScratchersV2.ScratchersResponse data = readData;
          if (data != null)                                              value.Data = data;
          break;
        default:
          if (value == null) {
              TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
          }
          // Skips any field number outside 1, 2, 3 and 101.
          reader.SkipField();
          break;
        }
      }
      // Ensures a non-null envelope even when the input holds no fields.
      if (value == null) {
              TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse> created =  new TorneVik.Common.Response<TorneVik.Dice.Common.ScratchersV2.ScratchersResponse>();
                                                                        ProtoReader.NoteObject     (created, reader);
                                                                                                   value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes all 21 fields in ascending order, 1 to 21. Id, Type, Nearby and StarLevel are written
    /// every time. Strings, nullable dates and times, nested objects and collections are omitted
    /// when null.
    /// </summary>
    private static void Write(TorneVik.Dice.Common.SuggestedUser value, ProtoWriter writer) {
      if (((object) value).GetType() != typeof(TorneVik.Dice.Common.SuggestedUser)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.SuggestedUser), ((object) value).GetType());
      // Id is a plain varint int32. Under protobuf varint rules a negative Id takes ten bytes on
      // the wire.
      Int32 id = value.Id;
      ProtoWriter.WriteFieldHeader ((Int32) 1, WireType.Variant, writer);
      ProtoWriter.WriteInt32       (id, writer);
      String name = value.Name;
      if (name != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 2, WireType.String, writer);
              ProtoWriter.WriteString      (name, writer);
      }
      String pictureSmall = value.PictureSmall;
      if (pictureSmall != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 3, WireType.String, writer);
              ProtoWriter.WriteString      (pictureSmall, writer);
      }
      String pictureMedium = value.PictureMedium;
      if (pictureMedium != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 4, WireType.String, writer);
              ProtoWriter.WriteString      (pictureMedium, writer);
      }
      String pictureLarge = value.PictureLarge;
      if (pictureLarge != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 5, WireType.String, writer);
              ProtoWriter.WriteString      (pictureLarge, writer);
      }
      String pictureExtraLarge = value.PictureExtraLarge;
      if (pictureExtraLarge != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 6, WireType.String, writer);
              ProtoWriter.WriteString      (pictureExtraLarge, writer);
      }
      // A null LastLoginDate writes nothing. Otherwise BclHelpers.WriteDateTime encodes the date
      // as a nested message, which is why the header uses wire type String.
      DateTime? lastLoginDate = value.LastLoginDate;
      if (lastLoginDate != null) {
        DateTime lastLogin = lastLoginDate.Value;
              ProtoWriter.WriteFieldHeader ((Int32) 7, WireType.String, writer);
              BclHelpers.WriteDateTime     (lastLogin, writer);
      }
      String displayName = value.DisplayName;
      if (displayName != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 8, WireType.String, writer);
              ProtoWriter.WriteString      (displayName, writer);
      }
      // Members are mapped by explicit case rather than by casting, so the wire number does not
      // depend on the enum's underlying values.
      TorneVik.Dice.Common.SuggestedUserType type = value.Type;
              // The header is written before the switch, so on the default path the exception is
              // thrown after field 9's header has already gone to the writer.
              ProtoWriter.WriteFieldHeader ((Int32) 9, WireType.Variant, writer);
      // The wire numbers are fixed per member and run 0 to 10: InviteFriend maps to 3 and PromotedUser
      // to 7. Changing any of them breaks compatibility with data already on the wire.
      switch (type) {
        case TorneVik.Dice.Common.SuggestedUserType.Friend:
              ProtoWriter.WriteInt32       ((Int32) 0, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.InGameBuddies:
              ProtoWriter.WriteInt32       ((Int32) 1, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.ImplicitAppInvite:
              ProtoWriter.WriteInt32       ((Int32) 2, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.InviteFriend:
              ProtoWriter.WriteInt32       ((Int32) 3, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.MatchOfTheDay:
              ProtoWriter.WriteInt32       ((Int32) 4, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.SmartMatch:
              ProtoWriter.WriteInt32       ((Int32) 5, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.Phantom:
              ProtoWriter.WriteInt32       ((Int32) 6, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.PromotedUser:
              ProtoWriter.WriteInt32       ((Int32) 7, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.AdvertisedPlayer:
              ProtoWriter.WriteInt32       ((Int32) 8, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.Bot:
              ProtoWriter.WriteInt32       ((Int32) 9, writer);
          break;
        case TorneVik.Dice.Common.SuggestedUserType.SuggestedUser:
              ProtoWriter.WriteInt32       ((Int32) 10, writer);
          break;
        default:
              // Any value without a case, such as an integer cast to SuggestedUserType that names
              // no member, ends here with ThrowEnumException and no number is written.
              ProtoWriter.ThrowEnumException(writer, type);
          break;
        }
      String facebookUserId = value.FacebookUserId;
      if (facebookUserId != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 10, WireType.String, writer);
              ProtoWriter.WriteString      (facebookUserId, writer);
      }
      String fbSource = value.FbSource;
      if (fbSource != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 11, WireType.String, writer);
              ProtoWriter.WriteString      (fbSource, writer);
      }
      String inviteToken = value.InviteToken;
      if (inviteToken != null) {
              ProtoWriter.WriteFieldHeader ((Int32) 12, WireType.String, writer);
              ProtoWriter.WriteString      (inviteToken, writer);
      }
      // Nearby is written every time, false included, under field 13 as a one-byte varint.
      Boolean nearby = value.Nearby;
              ProtoWriter.WriteFieldHeader ((Int32) 13, WireType.Variant, writer);
              ProtoWriter.WriteBoolean     (nearby, writer);
      // A null UtcOffset writes nothing. Otherwise BclHelpers.WriteTimeSpan writes the offset as a
      // nested message under field 14.
      TimeSpan? utcOffset = value.UtcOffset;
      if (utcOffset != null) {
        TimeSpan offset = utcOffset.Value;
              ProtoWriter.WriteFieldHeader ((Int32) 14, WireType.String, writer);
              BclHelpers.WriteTimeSpan     (offset, writer);
      }
      // StarLevel is written every time, 0 included, as a varint under field 15.
      Int32 starLevel = value.StarLevel;
              ProtoWriter.WriteFieldHeader ((Int32) 15, WireType.Variant, writer);
              ProtoWriter.WriteInt32       (starLevel, writer);
      TorneVik.Common.EquippedVanityItems vanityItems = value.EquippedVanityItems;
      // One token is reused for every sub-item that follows. This is sound only because each
      // StartSubItem is paired with its EndSubItem before the next one.
      SubItemToken token;
      if (vanityItems != null) {
        TorneVik.Common.EquippedVanityItems vanityItem = vanityItems;
              ProtoWriter.WriteFieldHeader ((Int32) 16, WireType.String, writer);
              token = ProtoWriter.StartSubItem ((Object) vanityItem, writer);
                               Serializers.Write                 (vanityItem, writer);
              ProtoWriter.EndSubItem       (token, writer);
      }
      // Each behavior is its own field-17 record, in list order. The tag (17 << 3) | 2 = 138 needs
      // two bytes, 0x8A 0x01.
      List<TorneVik.Common.UserBehaviorDto> behaviors = value.Behaviors;
      if (behaviors != null) {
        List<TorneVik.Common.UserBehaviorDto> behaviorList = behaviors;
        if (behaviorList != null) {
          foreach (TorneVik.Common.UserBehaviorDto behavior in behaviorList) {
              ProtoWriter.WriteFieldHeader ((Int32) 17, WireType.String, writer);
              token = ProtoWriter.StartSubItem ((Object) behavior, writer);
                               Serializers.Write                 (behavior, writer);
              ProtoWriter.EndSubItem       (token, writer);
          }
        }
      }
      // Incentives is an array, not a list. Null elements are skipped, so [a, null, b] writes only
      // two field-18 records and a reader sees two entries.
      TorneVik.Common.IncentiveModel[] incentives = value.Incentives;
      if (incentives != null) {
        TorneVik.Common.IncentiveModel[] incentiveArray = incentives;
        if (incentiveArray != null) {
          // An index loop over the array. Each non-null element gets its own header and sub-item
          // frame.
          for (Int32 index = 0; index < ((Array) incentiveArray).Length; index++) {
            TorneVik.Common.IncentiveModel element = incentiveArray[index];
            if (element != null) {
              TorneVik.Common.IncentiveModel incentive = element;
              ProtoWriter.WriteFieldHeader ((Int32) 18, WireType.String, writer);
              token = ProtoWriter.StartSubItem ((Object) incentive, writer);
                               Serializers.Write                 (incentive, writer);
              ProtoWriter.EndSubItem       (token, writer);
            }
          }
        }
      }
      // Presence is a single nested message under field 19, omitted when null.
      TorneVik.Common.Presence.PresenceDto presence = value.Presence;
      if (presence != null) {
        TorneVik.Common.Presence.PresenceDto presenceItem = presence;
              ProtoWriter.WriteFieldHeader ((Int32) 19, WireType.String, writer);
              token = ProtoWriter.StartSubItem ((Object) presenceItem, writer);
                               Serializers.Write                 (presenceItem, writer);
              ProtoWriter.EndSubItem       (token, writer);
      }
      // Stats is a nested message under field 20, written by its own overload and omitted when
      // null.
      TorneVik.Dice.Common.SuggestedUserStatsDto stats = value.Stats;
      if (stats != null) {
        TorneVik.Dice.Common.SuggestedUserStatsDto statsItem = stats;
              ProtoWriter.WriteFieldHeader ((Int32) 20, WireType.String, writer);
              token = ProtoWriter.StartSubItem ((Object) statsItem, writer);
                               Serializers.Write                 (statsItem, writer);
              ProtoWriter.EndSubItem       (token, writer);
      }
      // Rivalry is the last field, 21, framed like the other nested members and omitted when null.
      TorneVik.Dice.Common.Rivalry.RivalryDto rivalry = value.Rivalry;
      if (rivalry != null) {
        TorneVik.Dice.Common.Rivalry.RivalryDto rivalryItem = rivalry;
              ProtoWriter.WriteFieldHeader ((Int32) 21, WireType.String, writer);
              token = ProtoWriter.StartSubItem ((Object) rivalryItem, writer);
                               Serializers.Write                 (rivalryItem, writer);
              ProtoWriter.EndSubItem       (token, writer);
      }
    }
  }
}
