/*
 * Converts login messages to and from the protobuf wire format. The types covered are a login
 * request, a login response, a generic response wrapper around that login response, and a buff
 * record. Each Write method checks that the object's runtime type is exactly the expected one. It
 * then emits fields in ascending field-number order and skips null references and empty nullables.
 * Each Read method loops over field headers and creates its target object only when the first
 * field arrives. Nested messages, maps and dates are handed to overloads that the reader or writer
 * brackets with paired StartSubItem and EndSubItem calls.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Reads a login request field by field, merging into the passed instance or creating one
        /// when it is null. Unknown field numbers are skipped, so messages carrying extra fields
        /// still parse. The result is never null, even for an empty message.
        /// </summary>
        private static UserLoginRequest Read(UserLoginRequest request, ProtoBuf.ProtoReader reader)
        {
            // Declared outside the loop and assigned only by field 4. Each field 4 seen overwrites
            // request.SsoType, so the last occurrence in the stream wins.
            SsoType ssoType = default(SsoType);
            int field;
            // ReadFieldHeader returns 0 or less at the end of the message or the current sub-item,
            // which ends the loop.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                string text;
                if (field == 1)
                {
                    // The instance is created lazily on the first recognised field. NoteObject
                    // registers the new instance with the reader before any of its fields are
                    // filled in.
                    if(request == null)
                    {
                        UserLoginRequest created = new UserLoginRequest();
                        ProtoReader.NoteObject(created, reader);
                        request = created;
                    }
                    text = reader.ReadString();
                    // A null string leaves the property as it was, so reading into an existing
                    // request keeps its earlier Email.
                    if(text != null)
                    {
                        request.Email = text;
                    }
                    continue;
                }
                if (field == 2)
                {
                    if(request == null)
                    {
                        UserLoginRequest created = new UserLoginRequest();
                        ProtoReader.NoteObject(created, reader);
                        request = created;
                    }
                    text = reader.ReadString();
                    if(text != null)
                    {
                        request.Password = text;
                    }
                    continue;
                }
                if (field == 3)
                {
                    if(request == null)
                    {
                        UserLoginRequest created = new UserLoginRequest();
                        ProtoReader.NoteObject(created, reader);
                        request = created;
                    }
                    text = reader.ReadString();
                    if(text != null)
                    {
                        request.SsoToken = text;
                    }
                    continue;
                }
                if (field == 4)
                {
                    if(request == null)
                    {
                        UserLoginRequest created = new UserLoginRequest();
                        ProtoReader.NoteObject(created, reader);
                        request = created;
                    }
                    // The wire value is a plain int32 that the switch maps to SsoType members. For
                    // example, a wire value of 3 becomes SsoType.Amazon.
                    int rawSsoType = reader.ReadInt32();
                    switch (rawSsoType)
                    {
                        case 1: ssoType = SsoType.Facebook; break;
                        case 2: ssoType = SsoType.Google; break;
                        case 3: ssoType = SsoType.Amazon; break;
                        case 4: ssoType = SsoType.GoogleNew; break;
                        case 5: ssoType = SsoType.GooglePlayGame; break;
                        case 6: ssoType = SsoType.GameCenter; break;
                        case 7: ssoType = SsoType.GooglePlaySilent; break;
                        // Any value outside 1 to 7, including 0, falls through to
                        // ThrowEnumException, so request.SsoType is not assigned from it.
                        default: reader.ThrowEnumException(typeof (SsoType), rawSsoType); break;
                    }
                    // The mapped value is wrapped in a Nullable, so reading field 4 always leaves
                    // SsoType with a value.
                    Nullable<SsoType> nullableSsoType = ssoType;
                    request.SsoType = nullableSsoType;
                    continue;
                }
                if (field == 5)
                {
                    if(request == null)
                    {
                        UserLoginRequest created = new UserLoginRequest();
                        ProtoReader.NoteObject(created, reader);
                        request = created;
                    }
                    // The existing nested object is passed to the nested Read, so repeated or
                    // split occurrences of field 5 merge into one object instead of replacing it.
                    GameCenterAuthRequest existingAuth = request.GameCenterAuthRequest;
                    // StartSubItem limits the nested read to this field's length-prefixed payload.
                    // The EndSubItem call must follow with the same token, or the outer loop would
                    // resume at the wrong position.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    GameCenterAuthRequest auth = Serializers.Read(existingAuth, reader);
                    ProtoReader.EndSubItem(token, reader);
                    // A null result keeps whatever GameCenterAuthRequest was already set.
                    if(auth != null)
                    {
                        request.GameCenterAuthRequest = auth;
                    }
                    continue;
                }
                // For an unrecognised field number, the instance is still created so that it
                // exists before the field is discarded by SkipField.
                if(request == null)
                {
                    UserLoginRequest created = new UserLoginRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                reader.SkipField();
            }
            // Reached when the message had no fields at all. A fresh instance is still registered
            // and returned, so callers never receive null.
            if(request == null)
            {
                UserLoginRequest created = new UserLoginRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            return request;
        }

        /// <summary>
        /// Writes a login response. Scalar fields (Id, PlayerType and the three plain bools) are
        /// always emitted. References and nullables are emitted only when present. Field number 107
        /// is neither written nor read in this partial class.
        /// </summary>
        private static void Write(UserLoginResponse response, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact UserLoginResponse type is accepted. A derived instance is passed to
            // ThrowUnexpectedSubtype and never serialized as its base type.
            if(response.GetType() != typeof(UserLoginResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof (UserLoginResponse), response.GetType());
            }
            const int idField = 1;
            // Id
            int id = response.Id;
            // Id is written even when it is 0, so a reader always sees field 1 from this writer.
            ProtoWriter.WriteFieldHeader(idField, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(id, writer);
            const int nameField = 2;
            string name = response.Name;
            // Only null suppresses the field. An empty string is still written as a zero-length
            // field 2.
            if(name == null) {
            } else {
                ProtoWriter.WriteFieldHeader(nameField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            const int displayNameField = 3;
            string displayName = response.DisplayName;
            if(displayName == null) {
            } else {
                ProtoWriter.WriteFieldHeader(displayNameField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(displayName, writer);
            }
            const int userPictureField = 4;
            UserPicture picture = response.UserPicture;
            SubItemToken token;
            if(picture == null) {
            } else {
                // Nested messages use the length-delimited String wire type. The StartSubItem and
                // EndSubItem pair surrounds the nested Write so the payload length can be
                // prefixed.
                ProtoWriter.WriteFieldHeader(userPictureField, ProtoBuf.WireType.String, writer);
                token = ProtoWriter.StartSubItem(picture, writer);
                Write(picture, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            const int playerTypeField = 5;
            PlayerType playerType = response.PlayerType;
            // The header is emitted first, then the switch chooses the number that follows it. The
            // numbers are the same ones the PlayerType branch of the response Read maps back.
            ProtoWriter.WriteFieldHeader(playerTypeField, ProtoBuf.WireType.Variant, writer);
            switch (playerType)
            {
                // Human is 0, Bot is 1 and Supernatural is 2. These numbers must stay aligned with
                // the switch in the response Read.
                case PlayerType.Human: ProtoWriter.WriteInt32(0, writer); break;
                case PlayerType.Bot: ProtoWriter.WriteInt32(1, writer); break;
                case PlayerType.Supernatural: ProtoWriter.WriteInt32(2, writer); break;
                default: ProtoWriter.ThrowEnumException(writer, playerType); break;
            }
            // Email
            const int emailField = 101;
            // Field numbers jump from 5 to 101 here. Only the number matters on the wire, so the
            // gap has no effect on encoding.
            string email = response.Email;
            if(email == null) {
            } else {
                ProtoWriter.WriteFieldHeader(emailField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(email, writer);
            }
            // ShowAds
            const int showAdsField = 102;
            // Booleans are written whether true or false, so the reader always receives an
            // explicit value for fields 102 to 104.
            bool showAds = response.ShowAds;
            ProtoWriter.WriteFieldHeader(showAdsField, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(showAds, writer);
            // IsGuest
            const int isGuestField = 103;
            bool isGuest = response.IsGuest;
            ProtoWriter.WriteFieldHeader(isGuestField, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isGuest, writer);
            // IsNameAutoGenerated
            const int isNameAutoGeneratedField = 104;
            bool isNameAutoGenerated = response.IsNameAutoGenerated;
            ProtoWriter.WriteFieldHeader(isNameAutoGeneratedField, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isNameAutoGenerated, writer);
            // GameCenterUserId
            const int gameCenterUserIdField = 105;
            string gameCenterUserId = response.GameCenterUserId;
            if(gameCenterUserId == null) {
            } else {
                ProtoWriter.WriteFieldHeader(gameCenterUserIdField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(gameCenterUserId, writer);
            }
            // SecretKey
            const int secretKeyField = 106;
            // Handled like the other strings: it is written only when not null.
            string secretKey = response.SecretKey;
            if(secretKey == null) {
            } else {
                ProtoWriter.WriteFieldHeader(secretKeyField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(secretKey, writer);
            }
            // FirstLoginDate
            const int firstLoginDateField = 108;
            // When HasValue is false nothing is written, so the reader leaves FirstLoginDate
            // untouched. Otherwise BclHelpers encodes the DateTime as a length-delimited value.
            Nullable<DateTime> firstLoginDate = response.FirstLoginDate;
            if (firstLoginDate.HasValue)
            {
                DateTime firstLoginDateValue = firstLoginDate.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(firstLoginDateField, ProtoBuf.WireType.String, writer);
                ProtoBuf.BclHelpers.WriteDateTime(firstLoginDateValue, writer);
            }
            // SsoConnectionDate
            const int ssoConnectionDateField = 109;
            // A map is written as one repeated field 109 record per entry, in the dictionary's
            // enumeration order. For example, a dictionary with two entries produces two field 109
            // records, each with its own sub-item.
            Dictionary<SsoType, DateTime> connectionDates = response.SsoConnectionDate;
            if(connectionDates == null) {
            } else {
                foreach (KeyValuePair<SsoType, DateTime> dateEntry in connectionDates)
                {
                    ProtoWriter.WriteFieldHeader(ssoConnectionDateField, ProtoBuf.WireType.String, writer);
                    // No owning object is passed to StartSubItem because each entry is a
                    // KeyValuePair value rather than a reference-typed message.
                    token = ProtoWriter.StartSubItem(null, writer);
                    Write(dateEntry, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            // SsoId
            const int ssoIdField = 110;
            // Same per-entry encoding as the connection dates, under field 110 with string values.
            Dictionary<SsoType, string> ssoIds = response.SsoId;
            if(ssoIds == null) {
            } else {
                foreach (KeyValuePair<SsoType, string> idEntry in ssoIds)
                {
                    ProtoWriter.WriteFieldHeader(ssoIdField, ProtoBuf.WireType.String, writer);
                    token = ProtoWriter.StartSubItem(null, writer);
                    Write(idEntry, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            // FirstLoginForGame
            const int firstLoginForGameField = 201;
            Nullable<bool> firstLoginForGame = response.FirstLoginForGame;
            // Written only when it holds a value. A false value is still written, so false and
            // "unset" stay distinguishable on the wire.
            if (firstLoginForGame.HasValue)
            {
                bool firstLoginForGameValue = firstLoginForGame.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(firstLoginForGameField, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(firstLoginForGameValue, writer);
            }
            // FacebookConnectIncentives
            const int facebookConnectIncentivesField = 202;
            InventoryAdjustmentDto incentives;
            incentives = response.FacebookConnectIncentives;
            // The incentives object is nested the same way as the user picture, under field 202.
            if(incentives == null) {
            } else {
                ProtoWriter.WriteFieldHeader(facebookConnectIncentivesField, ProtoBuf.WireType.String, writer);
                token = ProtoWriter.StartSubItem(incentives, writer);
                Write(incentives, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        /// <summary>
        /// Reads a login response, mirroring the field numbers used by the response Write. Scalars
        /// overwrite any earlier value. Nested messages and maps merge into what the passed-in
        /// instance already holds. Unknown fields are skipped, and a new instance is returned if
        /// the input was null.
        /// </summary>
        private static UserLoginResponse Read(UserLoginResponse response, ProtoBuf.ProtoReader reader)
        {
            // Only the PlayerType branch assigns this, so the last field 5 in the stream decides
            // the value.
            PlayerType playerType = default(PlayerType);
            // These numbers must match the constants in the response Write, or fields would be
            // misread or silently skipped.
            const int idField = 1;
            const int nameField = 2;
            const int displayNameField = 3;
            const int userPictureField = 4;
            const int playerTypeField = 5;
            const int emailField = 101;
            const int showAdsField = 102;
            const int isGuestField = 103;
            const int isNameAutoGeneratedField = 104;
            const int gameCenterUserIdField = 105;
            const int secretKeyField = 106;
            const int firstLoginDateField = 108;
            const int ssoConnectionDateField = 109;
            const int ssoIdField = 110;
            const int firstLoginForGameField = 201;
            const int facebookConnectIncentivesField = 202;
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                int number;
                if (field == idField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // Id
                    number = reader.ReadInt32();
                    // Each field 1 overwrites the Id, so the last occurrence wins.
                    response.Id = number;
                    continue;
                }
                if (field == nameField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // Name
                    string text = reader.ReadString();
                    if(text != null)
                    {
                        response.Name = text;
                    }
                    continue;
                }
                if (field == displayNameField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // DisplayName
                    string text = reader.ReadString();
                    if(text != null)
                    {
                        response.DisplayName = text;
                    }
                    continue;
                }
                if (field == userPictureField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // UserPicture
                    UserPicture existingPicture = response.UserPicture;
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // The current picture is handed to the nested Read so that fields arriving in
                    // several field 4 occurrences combine into one object.
                    UserPicture picture = Serializers.Read(existingPicture, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(picture != null)
                    {
                        response.UserPicture = picture;
                    }
                    continue;
                }
                if (field == playerTypeField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // PlayerType
                    number = reader.ReadInt32();
                    // The inverse of the mapping in the response Write: 0, 1 and 2 become Human,
                    // Bot and Supernatural.
                    switch (number)
                    {
                        case 0: playerType = PlayerType.Human; break;
                        case 1: playerType = PlayerType.Bot; break;
                        case 2: playerType = PlayerType.Supernatural; break;
                        // Any other number goes to ThrowEnumException, so response.PlayerType is
                        // not assigned from it.
                        default: reader.ThrowEnumException(typeof (PlayerType), number); break;
                    }
                    response.PlayerType = playerType;
                    continue;
                }
                if (field == emailField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // Email
                    string text = reader.ReadString();
                    if(text != null)
                    {
                        response.Email = text;
                    }
                    continue;
                }
                if (field == showAdsField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // ShowAds
                    bool flag = reader.ReadBoolean();
                    // The flag is assigned directly, so an explicit false from the writer
                    // overwrites an earlier true.
                    response.ShowAds = flag;
                    continue;
                }
                if (field == isGuestField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // IsGuest
                    bool flag = reader.ReadBoolean();
                    response.IsGuest = flag;
                    continue;
                }
                if (field == isNameAutoGeneratedField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // IsNameAutoGenerated
                    bool flag = reader.ReadBoolean();
                    response.IsNameAutoGenerated = flag;
                    continue;
                }
                if (field == gameCenterUserIdField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // GameCenterUserId
                    string text = reader.ReadString();
                    if(text != null)
                    {
                        response.GameCenterUserId = text;
                    }
                    continue;
                }
                if (field == secretKeyField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // SecretKey
                    string text = reader.ReadString();
                    if(text != null)
                    {
                        response.SecretKey = text;
                    }
                    continue;
                }
                if (field == firstLoginDateField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // FirstLoginDate
                    Nullable<DateTime> firstLoginDate = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    // ReadDateTime yields a plain DateTime that converts implicitly to the
                    // nullable property. Once field 108 is read, FirstLoginDate always has a
                    // value.
                    response.FirstLoginDate = firstLoginDate;
                    continue;
                }
                if (field == ssoConnectionDateField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // SsoConnectionDate
                    Dictionary<SsoType, DateTime> connectionDates = response.SsoConnectionDate;
                    // The original reference is kept to detect later whether a new dictionary had
                    // to be allocated.
                    Dictionary<SsoType, DateTime> existingConnectionDates = connectionDates;
                    // An existing dictionary is reused, so entries are added to it in place.
                    if(connectionDates == null)
                    {
                        connectionDates = new Dictionary<SsoType, DateTime>();
                    }
                    // The field number is remembered so the loop can keep consuming back-to-back
                    // records of the same map field.
                    number = reader.FieldNumber;
                    // The do-while reads at least the entry whose header was already consumed.
                    // TryReadFieldHeader then continues only while the next header has the same
                    // number.
                    do
                    {
                        // A default pair is passed because KeyValuePair is a value type. The entry
                        // Read returns a new pair rather than filling this one.
                        KeyValuePair<SsoType, DateTime> emptyEntry = default(KeyValuePair<SsoType, DateTime>);
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Each entry goes through the ICollection Add of Dictionary, which throws
                        // on a duplicate key. A stream carrying the same SsoType twice therefore
                        // fails instead of overwriting.
                        KeyValuePair<SsoType, DateTime> entry = Serializers.Read(emptyEntry, reader);
                        ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<SsoType, DateTime>>)connectionDates).Add(entry);
                    }
                    while (reader.TryReadFieldHeader(number));
                    // The property is assigned only when a new dictionary was created. For
                    // example, if SsoConnectionDate was null and two consecutive 109 records
                    // arrive, a new dictionary of 2 entries is stored. If a dictionary already
                    // existed, it was filled in place and left assigned.
                    existingConnectionDates = connectionDates == existingConnectionDates ? null : connectionDates;
                    if(existingConnectionDates != null)
                    {
                        response.SsoConnectionDate = existingConnectionDates;
                    }
                    // A later, non-adjacent field 109 re-enters this branch, finds the dictionary
                    // now stored on the response, and appends to it.
                    continue;
                }
                if (field == ssoIdField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // SsoId
                    Dictionary<SsoType, string> ssoIds = response.SsoId;
                    // Same merge pattern as the connection dates, applied to the field 110 map of
                    // SsoType to string.
                    Dictionary<SsoType, string> existingSsoIds = ssoIds;
                    if(ssoIds == null)
                    {
                        ssoIds = new Dictionary<SsoType, string>();
                    }
                    // Captured so that consecutive field 110 records are read as one batch of map
                    // entries.
                    number = reader.FieldNumber;
                    do
                    {
                        KeyValuePair<SsoType, string> emptyEntry = default(KeyValuePair<SsoType, string>);
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        KeyValuePair<SsoType, string> entry = Serializers.Read(emptyEntry, reader);
                        ProtoReader.EndSubItem(token, reader);
                        ((ICollection<KeyValuePair<SsoType, string>>)ssoIds).Add(entry);
                    }
                    while (reader.TryReadFieldHeader(number));
                    // A newly built dictionary is stored, while an existing one was already
                    // updated in place and needs no reassignment.
                    existingSsoIds = ssoIds == existingSsoIds ? null : ssoIds;
                    if(existingSsoIds != null)
                    {
                        response.SsoId = existingSsoIds;
                    }
                    continue;
                }
                if (field == firstLoginForGameField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // FirstLoginForGame
                    Nullable<bool> firstLoginForGame = reader.ReadBoolean();
                    // The bool read here is wrapped into the nullable property, so reading field
                    // 201 always gives it a value, including false.
                    response.FirstLoginForGame = firstLoginForGame;
                    continue;
                }
                if (field == facebookConnectIncentivesField)
                {
                    if(response == null)
                    {
                        UserLoginResponse created = new UserLoginResponse();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // FacebookConnectIncentives
                    InventoryAdjustmentDto existingIncentives = response.FacebookConnectIncentives;
                    // The existing incentives object is passed to the nested Read so that repeated
                    // field 202 occurrences merge into it.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    InventoryAdjustmentDto incentives = Serializers.Read(existingIncentives, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(incentives != null)
                    {
                        response.FacebookConnectIncentives = incentives;
                    }
                    continue;
                }
                // For an unrecognised field, the instance is still created so it exists before
                // SkipField discards the unknown data.
                if(response == null)
                {
                    UserLoginResponse created = new UserLoginResponse();
                    ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                reader.SkipField();
            }
            // Reached when the payload had no fields at all, so the result is never null.
            if(response == null)
            {
                UserLoginResponse created = new UserLoginResponse();
                ProtoReader.NoteObject(created, reader);
                response = created;
            }
            return response;
        }

        /// <summary>
        /// Writes the generic response wrapper: an optional Error, the always-present IsSuccess
        /// flag, an optional Trace string, and the login response payload under field 101.
        /// </summary>
        private static void Write(Response<UserLoginResponse> response, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact closed generic type is accepted, so a subclass of the wrapper is
            // passed to ThrowUnexpectedSubtype.
            if(response.GetType() != typeof(Response<UserLoginResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof (Response<UserLoginResponse>), response.GetType());
            }
            const int errorField = 1;
            // Error
            Error error;
            error = response.Error;
            SubItemToken token;
            // A null Error omits field 1 entirely rather than writing an empty sub-message.
            if(error == null) {
            } else {
                ProtoWriter.WriteFieldHeader(errorField, ProtoBuf.WireType.String, writer);
                token = ProtoWriter.StartSubItem(error, writer);
                Write(error, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            const int isSuccessField = 2;
            // IsSuccess is written even when false, so readers always see field 2.
            bool isSuccess = response.IsSuccess;
            ProtoWriter.WriteFieldHeader(isSuccessField, ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isSuccess, writer);
            const int traceField = 3;
            string trace = response.Trace;
            if(trace == null) {
            } else {
                ProtoWriter.WriteFieldHeader(traceField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(trace, writer);
            }
            // The payload sits at 101, apart from the wrapper's own fields 1 to 3.
            const int dataField = 101;
            UserLoginResponse data = response.Data;
            if(data == null) {
            } else {
                ProtoWriter.WriteFieldHeader(dataField, ProtoBuf.WireType.String, writer);
                token = ProtoWriter.StartSubItem(data, writer);
                // The nested Write for UserLoginResponse runs between StartSubItem and EndSubItem,
                // so its bytes become one length-prefixed field 101 value.
                Write(data, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        /// <summary>
        /// Reads the generic response wrapper, merging into the passed instance or creating a new
        /// one. Error and Data merge into existing objects, while IsSuccess and Trace overwrite.
        /// Unknown fields are skipped, and the result is never null.
        /// </summary>
        private static Response<UserLoginResponse> Read(Response<UserLoginResponse> response, ProtoBuf.ProtoReader reader)
        {
            const int errorField = 1;
            const int isSuccessField = 2;
            const int traceField = 3;
            const int dataField = 101;
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (field == errorField)
                {
                    if(response == null)
                    {
                        Response<UserLoginResponse> created = new Response<UserLoginResponse>();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // Error
                    Error existingError = response.Error;
                    // The existing Error is passed to the nested Read so that a split error
                    // message combines into one object.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    Error error = Serializers.Read(existingError, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(error != null)
                    {
                        response.Error = error;
                    }
                    continue;
                }
                if (field == isSuccessField)
                {
                    if(response == null)
                    {
                        Response<UserLoginResponse> created = new Response<UserLoginResponse>();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // IsSuccess
                    bool isSuccess = reader.ReadBoolean();
                    // Assigned unconditionally, so the last field 2 in the stream determines
                    // success.
                    response.IsSuccess = isSuccess;
                    continue;
                }
                if (field == traceField)
                {
                    if(response == null)
                    {
                        Response<UserLoginResponse> created = new Response<UserLoginResponse>();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // Trace
                    string trace = reader.ReadString();
                    // A null string leaves any earlier Trace in place.
                    if(trace != null)
                    {
                        response.Trace = trace;
                    }
                    continue;
                }
                if (field == dataField)
                {
                    if(response == null)
                    {
                        Response<UserLoginResponse> created = new Response<UserLoginResponse>();
                        ProtoReader.NoteObject(created, reader);
                        response = created;
                    }
                    // Data
                    UserLoginResponse existingData = response.Data;
                    // The existing Data object is passed to the login response Read, which merges
                    // the new fields into it.
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    UserLoginResponse data = Serializers.Read(existingData, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if(data != null)
                    {
                        response.Data = data;
                    }
                    continue;
                }
                // For an unrecognised field, the wrapper is still created so it exists before
                // SkipField discards the unknown data.
                if(response == null)
                {
                    Response<UserLoginResponse> created = new Response<UserLoginResponse>();
                    ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                reader.SkipField();
            }
            // An empty payload still yields a registered, empty wrapper instead of null.
            if(response == null)
            {
                Response<UserLoginResponse> created = new Response<UserLoginResponse>();
                ProtoReader.NoteObject(created, reader);
                response = created;
            }
            return response;
        }

        /// <summary>
        /// Writes a buff record with fields 1 to 9. Each string field is omitted when null, the
        /// duration is written only when present, and each metadata pair becomes its own field 9
        /// record.
        /// </summary>
        private static void Write(TorneVik.Common.Modules.Buffs.BuffDto buff, ProtoBuf.ProtoWriter writer)
        {
            // Only the exact BuffDto type is accepted. A derived type goes to
            // ThrowUnexpectedSubtype instead of being written as a BuffDto.
            if(buff.GetType() != typeof(TorneVik.Common.Modules.Buffs.BuffDto))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.Modules.Buffs.BuffDto), buff.GetType());
            }
            const int idField = 1;
            // Id
            string id;
            id = buff.Id;
            // Only null suppresses a string field here. Empty strings are still written.
            if(id == null) {
            } else {
                ProtoWriter.WriteFieldHeader(idField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(id, writer);
            }
            const int commodityKeyField = 2;
            string commodityKey = buff.CommodityKey;
            if(commodityKey == null) {
            } else {
                ProtoWriter.WriteFieldHeader(commodityKeyField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(commodityKey, writer);
            }
            const int categoryField = 3;
            string category = buff.Category;
            if(category == null) {
            } else {
                ProtoWriter.WriteFieldHeader(categoryField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(category, writer);
            }
            const int typeField = 4;
            string type = buff.Type;
            if(type == null) {
            } else {
                ProtoWriter.WriteFieldHeader(typeField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(type, writer);
            }
            const int nameField = 5;
            string name = buff.Name;
            if(name == null) {
            } else {
                ProtoWriter.WriteFieldHeader(nameField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
            const int descriptionField = 6;
            string description = buff.Description;
            if(description == null) {
            } else {
                ProtoWriter.WriteFieldHeader(descriptionField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(description, writer);
            }
            const int durationField = 7;
            Nullable<TimeSpan> duration = buff.Duration;
            // Without a value, field 7 is omitted. With a value, BclHelpers encodes the TimeSpan
            // as a length-delimited value.
            if (duration.HasValue)
            {
                TimeSpan durationValue = duration.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(durationField, ProtoBuf.WireType.String, writer);
                ProtoBuf.BclHelpers.WriteTimeSpan(durationValue, writer);
            }
            const int iconNameField = 8;
            string iconName = buff.IconName;
            if(iconName == null) {
            } else {
                ProtoWriter.WriteFieldHeader(iconNameField, ProtoBuf.WireType.String, writer);
                ProtoWriter.WriteString(iconName, writer);
            }
            const int metaDataField = 9;
            Dictionary<string, string> metaData = buff.MetaData;
            // A null metadata map writes nothing, while an empty map also writes nothing because
            // the loop has no entries.
            if(metaData == null) {
            } else {
                // Each pair is written as a separate field 9 sub-item in enumeration order. For
                // example, three entries produce three field 9 records.
                foreach (KeyValuePair<string, string> entry in metaData)
                {
                    ProtoWriter.WriteFieldHeader(metaDataField, ProtoBuf.WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
