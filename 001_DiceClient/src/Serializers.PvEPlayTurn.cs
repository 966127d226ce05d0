/*
 * Converts dice-game turn messages to and from the protobuf wire format using protobuf-net's
 * ProtoReader and ProtoWriter, as part of the Serializers TypeModel. Each Write method emits
 * fields in ascending tag order and recurses into overloaded Write methods for nested messages.
 * Each Read method loops over field headers, dispatches on the tag and merges values into the
 * object it was given, or into one it creates. Nesting is bracketed by StartSubItem/EndSubItem
 * pairs that must match, so every nested call sits between its own token pair. Outermost is
 * Response<PvEPlayTurnResponse>, which carries an Error, a success flag, a trace string and the
 * PvEPlayTurnResponse payload under tag 101.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Merges fields 1 to 11 into obj, building a new PvEOpponentModel only when obj is null.
        /// Fields not present in the stream keep their current values, so passing an existing
        /// instance updates it rather than replacing it.
        /// </summary>
        private static PvEOpponentModel Read(PvEOpponentModel obj, ProtoReader source)
        {
            int tag;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop; tags are handled in whatever order they arrive.
            while ((tag = source.ReadFieldHeader()) > 0)
            {
                if (tag == 1)
                {
                    // The instance is created lazily in every branch so the first field read has a
                    // target; NoteObject registers it with the reader so protobuf-net's object
                    // tracking can resolve references to it.
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // Scalar fields overwrite unconditionally, so when a tag repeats the last
                    // occurrence wins, following protobuf merge rules.
                    int newValue = source.ReadInt32();
                    obj.UserId = (int)newValue;
                }
                else if (tag == 2)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    string newValue = source.ReadString();
                    // A null result leaves the existing Name untouched instead of clearing it.
                    if (newValue != null)
                        obj.Name = (string)newValue;
                }
                else if (tag == 3)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    string newValue = source.ReadString();
                    if (newValue != null)
                        obj.DisplayName = (string)newValue;
                }
                else if (tag == 4)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    int newValue = source.ReadInt32();
                    obj.ProjectedScore = (int)newValue;
                }
                else if (tag == 5)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // The current nested value is passed into Read, so an existing
                    // EquippedVanityItemsModel is merged into rather than replaced; a fresh one is
                    // built only when the property is null.
                    EquippedVanityItemsModel newValue = obj.EquippedVanityItems;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    newValue = Read(newValue, source);
                    ProtoReader.EndSubItem(token, source);
                    if (newValue != null)
                        obj.EquippedVanityItems = (EquippedVanityItemsModel)newValue;
                }
                else if (tag == 6)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    int newValue = source.ReadInt32();
                    obj.Score = (int)newValue;
                }
                else if (tag == 7)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // Same merge pattern as tag 5: the existing State receives the nested fields
                    // and is only reassigned when Read returns non-null.
                    ClientGameStateModel newValue = obj.State;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    newValue = Read(newValue, source);
                    ProtoReader.EndSubItem(token, source);
                    if (newValue != null)
                        obj.State = (ClientGameStateModel)newValue;
                }
                else if (tag == 8)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // LastRoll is merged the same way; the nested Read for TurnModel consumes
                    // bytes only up to the EndSubItem boundary.
                    TurnModel newValue = obj.LastRoll;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    newValue = Read(newValue, source);
                    ProtoReader.EndSubItem(token, source);
                    if (newValue != null)
                        obj.LastRoll = (TurnModel)newValue;
                }
                else if (tag == 9)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    int newValue = source.ReadInt32();
                    obj.StateVersion = (int)newValue;
                }
                else if (tag == 10)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    DoOverStatusModel newValue = obj.DoOverStatus;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    newValue = Read(newValue, source);
                    ProtoReader.EndSubItem(token, source);
                    if (newValue != null)
                        obj.DoOverStatus = (DoOverStatusModel)newValue;
                }
                else if (tag == 11)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    string newValue = source.ReadString();
                    if (newValue != null)
                        obj.Picture = (string)newValue;
                }
                else
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEOpponentModel typed = new PvEOpponentModel();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    source.SkipField();
                }
            }
            // An empty message produces no headers, yet a non-null instance is still returned, so
            // callers never receive null from this method.
            if (object.ReferenceEquals(obj, null))
            {
                PvEOpponentModel typed = new PvEOpponentModel();
                ProtoReader.NoteObject(typed, source);
                obj = typed;
            }
            return obj;
        }
        /// <summary>
        /// Writes a PvEPlayerModel with tags 1 to 11 laid out the same as the opponent reader, plus
        /// tags 201 and 202.
        /// </summary>
        private static void Write(PvEPlayerModel obj, ProtoWriter dest)
        {
            // Only the exact type is accepted; a subclass instance throws rather than being
            // written as its base with fields silently lost.
            if (obj.GetType() != typeof(PvEPlayerModel))
                TypeModel.ThrowUnexpectedSubtype(typeof(PvEPlayerModel), obj.GetType());
            // Int fields are always written, even when zero, so the reader sees them every time;
            // negative values take the full ten-byte varint encoding of a sign-extended int32.
            int num0 = obj.UserId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num0, dest);
            string s1 = obj.Name;
            // Null strings are omitted entirely, so after a round trip they stay at whatever the
            // reading object already held.
            if (s1 != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(s1, dest);
            }
            string s2 = obj.DisplayName;
            if (s2 != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(s2, dest);
            }
            int num1 = obj.ProjectedScore;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num1, dest);
            // StartSubItem writes a length prefix for the nested message that EndSubItem
            // completes, which is why the nested Write must sit between the two calls.
            EquippedVanityItemsModel s3 = obj.EquippedVanityItems;
            if (s3 != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token0 = ProtoWriter.StartSubItem(s3, dest);
                Serializers.Write(s3, dest);
                ProtoWriter.EndSubItem(token0, dest);
            }
            int num2 = obj.Score;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num2, dest);
            ClientGameStateModel s4 = obj.State;
            if (s4 != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                SubItemToken token1 = ProtoWriter.StartSubItem(s4, dest);
                Serializers.Write(s4, dest);
                ProtoWriter.EndSubItem(token1, dest);
            }
            TurnModel s5 = obj.LastRoll;
            if (s5 != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                SubItemToken token2 = ProtoWriter.StartSubItem(s5, dest);
                Serializers.Write(s5, dest);
                ProtoWriter.EndSubItem(token2, dest);
            }
            int num3 = obj.StateVersion;
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num3, dest);
            DoOverStatusModel s6 = obj.DoOverStatus;
            if (s6 != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                SubItemToken token3 = ProtoWriter.StartSubItem(s6, dest);
                Serializers.Write(s6, dest);
                ProtoWriter.EndSubItem(token3, dest);
            }
            string s7 = obj.Picture;
            if (s7 != null)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                ProtoWriter.WriteString(s7, dest);
            }
            // RolledDice is written unpacked: one field-201 header per element. For dice {3, 5, 6}
            // that is three separate 201 entries; a null or empty array writes nothing.
            int[] arr = obj.RolledDice;
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    ProtoWriter.WriteFieldHeader(201, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(arr[i], dest);
                }
            }

            // GameBonusRollCount always goes out under tag 202, after all earlier tags.
            int item = obj.GameBonusRollCount;
            ProtoWriter.WriteFieldHeader(202, WireType.Variant, dest);
            ProtoWriter.WriteInt32(item, dest);
        }


        /// <summary>
        /// Writes the turn response as two repeated message fields: game states under tag 1 and
        /// completed achievements under tag 2.
        /// </summary>
        private static void Write(PvEPlayTurnResponse obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(PvEPlayTurnResponse))
                TypeModel.ThrowUnexpectedSubtype(typeof(PvEPlayTurnResponse), obj.GetType());
            PvEGameStateModel[] states = obj.States;
            if (states != null)
            {
                for (int i = 0; i < states.Length; i++)
                {
                    // Null elements are skipped, so a States array of length 3 with one null comes
                    // back from Read with length 2 and the positions of the remaining items shift.
                    if (states[i] != null)
                    {
                        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                        var sub = ProtoWriter.StartSubItem(states[i], dest);
                        Write(states[i], dest);
                        ProtoWriter.EndSubItem(sub, dest);
                    }
                }
            }
            AchievementWithProgress[] CompletedAchievements = obj.CompletedAchievements;
            if (CompletedAchievements != null)
            {
                for (int j = 0; j < CompletedAchievements.Length; j++)
                {
                    if (CompletedAchievements[j] != null)
                    {
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        var sub = ProtoWriter.StartSubItem(CompletedAchievements[j], dest);
                        // Each achievement is framed as its own sub-item; the overload for
                        // AchievementWithProgress writes its body.
                        Write(CompletedAchievements[j], dest);
                        ProtoWriter.EndSubItem(sub, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Reads the repeated States and CompletedAchievements fields, appending to any arrays
        /// already on obj rather than replacing them.
        /// </summary>
        private static PvEPlayTurnResponse Read(PvEPlayTurnResponse obj, ProtoReader source)
        {
            int tag;
            while ((tag = source.ReadFieldHeader()) > 0)
            {
                if (tag == 1)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEPlayTurnResponse typed = new PvEPlayTurnResponse();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    PvEGameStateModel[] oldValue = obj.States;
                    List<PvEGameStateModel> arrayItems = new List<PvEGameStateModel>();
                    // Remembering the field number lets TryReadFieldHeader keep consuming
                    // consecutive entries with the same tag and stop at the first different one,
                    // leaving that header for the outer loop.
                    int field = source.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Each element is read into a fresh instance (null passed in), so elements
                        // are never merged into one another.
                        arrayItems.Add(Read((PvEGameStateModel)null, source));
                        ProtoReader.EndSubItem(token, source);
                    } while (source.TryReadFieldHeader(field));
                    // The result is old items followed by new ones: with 2 existing states and 3
                    // read, a 5-element array holds the old ones at 0 to 1 and the new ones at 2
                    // to 4. If entries with tag 1 arrive in two separate runs, this branch runs
                    // twice and the second run appends to the first.
                    int oldLen = oldValue == null ? 0 : oldValue.Length;
                    PvEGameStateModel[] newValue = new PvEGameStateModel[oldLen + arrayItems.Count];
                    if (oldLen != 0) Array.Copy(oldValue, 0, newValue, 0, oldLen);
                    arrayItems.CopyTo(newValue, oldLen);
                    // newValue is always non-null here, so States is always replaced by the
                    // combined array once tag 1 appears.
                    if (newValue != null)
                        obj.States = (PvEGameStateModel[])newValue;
                }
                else if (tag == 2)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEPlayTurnResponse typed = new PvEPlayTurnResponse();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    AchievementWithProgress[] oldValue = obj.CompletedAchievements;
                    List<AchievementWithProgress> arrayItems = new List<AchievementWithProgress>();
                    int field = source.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        arrayItems.Add(Read((AchievementWithProgress)null, source));
                        ProtoReader.EndSubItem(token, source);
                    } while (source.TryReadFieldHeader(field));
                    // Same append rule as States: the existing achievements come first, then those
                    // just read.
                    int oldLen = oldValue == null ? 0 : oldValue.Length;
                    AchievementWithProgress[] newValue = new AchievementWithProgress[oldLen + arrayItems.Count];
                    if (oldLen != 0) Array.Copy(oldValue, 0, newValue, 0, oldLen);
                    arrayItems.CopyTo(newValue, oldLen);
                    if (newValue != null)
                        obj.CompletedAchievements = (AchievementWithProgress[])newValue;
                }
                else
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        PvEPlayTurnResponse typed = new PvEPlayTurnResponse();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // Unknown tags are skipped after the instance exists, so even a message with
                    // only unknown fields yields a non-null response.
                    source.SkipField();
                }
            }
            if (object.ReferenceEquals(obj, null))
            {
                PvEPlayTurnResponse typed = new PvEPlayTurnResponse();
                ProtoReader.NoteObject(typed, source);
                obj = typed;
            }
            return obj;
        }

        /// <summary>
        /// Writes the response envelope: Error (1), IsSuccess (2), Trace (3), and the payload under
        /// 101, in that order.
        /// </summary>
        private static void Write(Response<PvEPlayTurnResponse> obj, ProtoWriter dest)
        {
            // Exact-type check, as with the other writers, so a derived response cannot be written
            // through this overload.
            if (obj.GetType() != typeof(Response<PvEPlayTurnResponse>))
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<PvEPlayTurnResponse>), obj.GetType());
            var a0 = obj.Error;
            if (a0 != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                var sub = ProtoWriter.StartSubItem(a0, dest);
                // Delegates to the Write overload for the Error type, between the framing calls
                // that bound its length.
                Write(a0, dest);
                ProtoWriter.EndSubItem(sub, dest);

            }

            // IsSuccess is always written, so a false value is still present on the wire rather
            // than implied by absence.
            var a1 = obj.IsSuccess;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(a1, dest);
            var a2 = obj.Trace;
            if (a2 != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(a2, dest);
            }

            // The payload is omitted when Data is null, so an error response can carry only the
            // envelope fields.
            var a3 = obj.Data;
            if (a3 != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                var sub = ProtoWriter.StartSubItem(a3, dest);
                Write(a3, dest);
                ProtoWriter.EndSubItem(sub, dest);
            }
        }
        /// <summary>
        /// Rebuilds a Response&lt;PvEPlayTurnResponse&gt;, merging nested Error and Data into any
        /// existing values and creating the envelope lazily.
        /// </summary>
        private static Response<PvEPlayTurnResponse> Read(Response<PvEPlayTurnResponse> obj, ProtoReader source)
        {
            int tag;
            while ((tag = source.ReadFieldHeader()) > 0)
            {
                if (tag == 1)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        Response<PvEPlayTurnResponse> typed = new Response<PvEPlayTurnResponse>();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // The existing Error is handed to its reader for merging; a fresh Error is
                    // built only when this property is null.
                    TorneVik.Common.Error newValue = obj.Error;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    newValue = Read(newValue, source);
                    ProtoReader.EndSubItem(token, source);
                    if (newValue != null)
                        obj.Error = (TorneVik.Common.Error)newValue;
                }
                else if (tag == 2)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        Response<PvEPlayTurnResponse> typed = new Response<PvEPlayTurnResponse>();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // The bool is assigned directly, so the last tag-2 entry in the stream decides
                    // IsSuccess.
                    bool newValue = source.ReadBoolean();
                    obj.IsSuccess = (bool)newValue;
                }
                else if (tag == 3)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        Response<PvEPlayTurnResponse> typed = new Response<PvEPlayTurnResponse>();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    string newValue = source.ReadString();
                    if (newValue != null)
                        obj.Trace = (string)newValue;
                }
                else if (tag == 101)
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        Response<PvEPlayTurnResponse> typed = new Response<PvEPlayTurnResponse>();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // Data is read through the PvEPlayTurnResponse reader, so its arrays are
                    // appended to any already on an existing Data object.
                    PvEPlayTurnResponse newValue = obj.Data;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    newValue = Read(newValue, source);
                    ProtoReader.EndSubItem(token, source);
                    if (newValue != null)
                        obj.Data = (PvEPlayTurnResponse)newValue;
                }
                else
                {
                    if (object.ReferenceEquals(obj, null))
                    {
                        Response<PvEPlayTurnResponse> typed = new Response<PvEPlayTurnResponse>();
                        ProtoReader.NoteObject(typed, source);
                        obj = typed;
                    }
                    // Unrecognised envelope tags are skipped, leaving the reader positioned at the
                    // next field header.
                    source.SkipField();
                }
            }

            // With no fields at all, an empty envelope is still created, registered with the
            // reader and returned.
            if (object.ReferenceEquals(obj, null))
            {
                Response<PvEPlayTurnResponse> typed = new Response<PvEPlayTurnResponse>();
                ProtoReader.NoteObject(typed, source);
                obj = typed;
            }

            return obj;
        }
    }
}
