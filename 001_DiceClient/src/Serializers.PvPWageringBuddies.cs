/*
 * Reads and writes protocol-buffer messages with protobuf-net for a PvE player model, a buddies
 * list response, a generic Response wrapper around that list and a single buddy record. Every Read
 * loops over field headers until ReadFieldHeader returns 0, creates its object lazily on the first
 * header and registers it with NoteObject, dispatches by field number and skips numbers it does
 * not know. Nested messages are framed with StartSubItem/EndSubItem tokens and passed to the
 * matching Read or Write overload of this partial class, so Response data leads to the list
 * response, and the list leads to each buddy. Every Write rejects subclasses and leaves out null
 * references.
 */
namespace Dice.Client
{
  public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Merges one PvE player message into instance, or into a new object when instance is null.
    /// Scalar fields overwrite their property, while null strings and null nested results leave the
    /// property as it was. The result is never null, even for an empty message.
    /// </summary>
    private static global::TorneVik.Dice.Common.PvEPlayerModel Read(global::TorneVik.Dice.Common.PvEPlayerModel instance, ProtoBuf.ProtoReader source)
    {
      int field;
      // ReadFieldHeader returns 0 at the end of the stream or of the current sub-item, so the loop
      // stops at the boundary set by the caller's StartSubItem and never reads into sibling
      // fields.
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            int userId;
            // The object is built only when the first field arrives, so a caller that passes an
            // existing instance gets its values merged in place rather than replaced.
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              // The new object is handed to the reader before any of its fields are filled, the
              // same order used in every creation block here.
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            userId = source.ReadInt32();
            instance.UserId = userId;
            continue;
          case 2:
            string name;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            name = source.ReadString();
            // A null result from ReadString leaves the previous Name in place rather than clearing
            // it.
            if (name != null)
            {
              instance.Name = name;
            }
            continue;
          case 3:
            string displayName;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            displayName = source.ReadString();
            if (displayName != null)
            {
              instance.DisplayName = displayName;
            }
            continue;
          case 4:
            int projectedScore;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            projectedScore = source.ReadInt32();
            instance.ProjectedScore = projectedScore;
            continue;
          case 5:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            // The current value is passed in so the nested Read can merge into the existing
            // object; only a non-null result replaces the property.
            var currentVanityItems = instance.EquippedVanityItems;
            // The token marks the length-delimited sub-message, and EndSubItem must run with the
            // same token before the next header of this message is read.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            var readVanityItems = Read(currentVanityItems, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (readVanityItems != null)
            {
              instance.EquippedVanityItems = readVanityItems;
            }
            continue;
          case 6:
            int score;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            score = source.ReadInt32();
            instance.Score = score;
            continue;
          case 7:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            var currentState = instance.State;
            token = ProtoBuf.ProtoReader.StartSubItem(source);
            var readState = Read(currentState, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (readState != null)
            {
              instance.State = readState;
            }
            continue;
          case 8:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            var currentLastRoll = instance.LastRoll;
            token = ProtoBuf.ProtoReader.StartSubItem(source);
            var readLastRoll = Read(currentLastRoll, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (readLastRoll != null)
            {
              instance.LastRoll = readLastRoll;
            }
            continue;
          case 9:
            int stateVersion;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            stateVersion = source.ReadInt32();
            instance.StateVersion = stateVersion;
            continue;
          case 10:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            var currentDoOverStatus = instance.DoOverStatus;
            token = ProtoBuf.ProtoReader.StartSubItem(source);
            var readDoOverStatus = Read(currentDoOverStatus, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (readDoOverStatus != null)
            {
              instance.DoOverStatus = readDoOverStatus;
            }
            continue;
          case 11:
            string picture;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            picture = source.ReadString();
            if (picture != null)
            {
              instance.Picture = picture;
            }
            continue;
          // The dice list can arrive packed (one length-delimited block of varints) or unpacked
          // (one header per value), and both forms are accepted.
          case 201:
            int[] combinedDice;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            var rolledDice = instance.RolledDice;
            var values = new System.Collections.Generic.List<int>();
            // Wire type String marks the packed form: values are read as varints until the block
            // is used up.
            if (source.WireType == ProtoBuf.WireType.String)
            {
              ProtoBuf.SubItemToken packedToken = ProtoBuf.ProtoReader.StartSubItem(source);
              while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
              {
                values.Add(source.ReadInt32());
              }
              ProtoBuf.ProtoReader.EndSubItem(packedToken, source);
            }
            else
            {
              // In the unpacked form, TryReadFieldHeader consumes the next header only when it has
              // the same field number, so a run of consecutive 201 entries is gathered into one
              // batch.
              int fieldNumber = source.FieldNumber;
              do
              {
                values.Add(source.ReadInt32());
              }
              while (source.TryReadFieldHeader(fieldNumber));
            }
            int existingLength;
            if (rolledDice != null)
            {
              existingLength = rolledDice.Length;
            }
            else
            {
              existingLength = 0;
            }
            // New values are appended after the existing array rather than replacing it. For
            // example, existing [3, 5] plus read [2] gives a three-element array [3, 5, 2]. A
            // missing array counts as length 0.
            var array = new int[existingLength + values.Count];
            if (existingLength != 0)
            {
              rolledDice.CopyTo(array, 0);
            }
            values.CopyTo(array, existingLength);
            combinedDice = array;
            if (combinedDice != null)
            {
              instance.RolledDice = combinedDice;
            }
            continue;
          case 202:
            int gameBonusRollCount;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            gameBonusRollCount = source.ReadInt32();
            instance.GameBonusRollCount = gameBonusRollCount;
            continue;
        }
        // An unknown field number still forces the object to exist, and SkipField then discards
        // that field's payload whatever its wire type.
        if (instance == null)
        {
          var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
          ProtoBuf.ProtoReader.NoteObject(newInstance, source);
          instance = newInstance;
        }
        source.SkipField();
      }
      // Reached when the message had no fields at all; a fresh, registered object is returned so
      // callers never get null.
      if (instance == null)
      {
        var newInstance = new global::TorneVik.Dice.Common.PvEPlayerModel();
        ProtoBuf.ProtoReader.NoteObject(newInstance, source);
        instance = newInstance;
      }
      return instance;
    }
    /// <summary>
    /// Writes the buddies list response: field 1 once per buddy as a nested message, then field 2
    /// for the tier key.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse instance, ProtoBuf.ProtoWriter dest)
    {
      // Only the exact type is accepted; a derived instance throws through ThrowUnexpectedSubtype
      // instead of being written without its extra members.
      if (instance.GetType() != typeof(global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse))
      {
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse), instance.GetType());
      }
      var buddies = instance.Buddies;
      if (buddies != null)
      {
        // Each buddy is written under its own field 1 header; a list of three buddies gives three
        // field-1 entries, which the reader gathers back into one list.
        foreach (var buddy in buddies)
        {
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
          // StartSubItem and EndSubItem wrap the nested Write so the buddy is written as one
          // length-prefixed field 1 entry.
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(buddy, dest);
          Write(buddy, dest);
          ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      var tierKey = instance.TierKey;
      // A null tier key leaves field 2 out, so a reader keeps whatever TierKey it already had.
      if (tierKey != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(tierKey, dest);
      }
    }
    /// <summary>
    /// Reads a buddies list response, appending received buddies to any list the instance already
    /// holds.
    /// </summary>
    private static global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse Read(global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse instance, ProtoBuf.ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            // Buddies are appended to the existing list when there is one; otherwise a new list is
            // started.
            var buddies = instance.Buddies;
            var originalBuddies = buddies;
            if (buddies == null)
            {
              buddies = new System.Collections.Generic.List<global::TorneVik.Dice.Common.PvPWageringBuddy>();
            }
            int fieldNumber = source.FieldNumber;
            // Runs at least once for the header just read, then keeps going while the next header
            // is again field 1, so consecutive buddies are read in one pass.
            do
            {
              var list = buddies;
              ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
              // Null is passed, so every entry becomes a new buddy object instead of merging into
              // an existing element.
              var buddy = Read((global::TorneVik.Dice.Common.PvPWageringBuddy)null, source);
              ProtoBuf.ProtoReader.EndSubItem(token, source);
              list.Add(buddy);
            }
            while (source.TryReadFieldHeader(fieldNumber));
            // When the list was already on the instance it has been changed in place, so no
            // reassignment is needed. For example, with Buddies null and two field-1 entries, a
            // new list of two is built and assigned.
            if (originalBuddies == buddies)
            {
              buddies = null;
            }
            if (buddies != null)
            {
              instance.Buddies = buddies;
            }
            continue;
          case 2:
            string tierKey;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            tierKey = source.ReadString();
            if (tierKey != null)
            {
              instance.TierKey = tierKey;
            }
            continue;
        }
        if (instance == null)
        {
          var newInstance = new global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse();
          ProtoBuf.ProtoReader.NoteObject(newInstance, source);
          instance = newInstance;
        }
        source.SkipField();
      }
      if (instance == null)
      {
        var newInstance = new global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse();
        ProtoBuf.ProtoReader.NoteObject(newInstance, source);
        instance = newInstance;
      }
      return instance;
    }
    /// <summary>
    /// Writes the Response wrapper: error as field 1, success flag as field 2, trace as field 3 and
    /// the list response as field 101.
    /// </summary>
    private static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse> instance, ProtoBuf.ProtoWriter dest)
    {
      if (instance.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>))
      {
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>), instance.GetType());
      }
      var error = instance.Error;
      if (error != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
        var token = ProtoBuf.ProtoWriter.StartSubItem(error, dest);
        Write(error, dest);
        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      var isSuccess = instance.IsSuccess;
      // The success flag is written on every call, false included, unlike the reference fields,
      // which are omitted when null.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, dest);
      var trace = instance.Trace;
      if (trace != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(trace, dest);
      }
      // The payload lives at field 101, apart from the low wrapper numbers; it is written as a
      // nested list-response message.
      var data = instance.Data;
      if (data != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
        var token = ProtoBuf.ProtoWriter.StartSubItem(data, dest);
        Write(data, dest);
        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
    }
    /// <summary>
    /// Reads the Response wrapper, merging each field into instance or into a new wrapper when
    /// instance is null.
    /// </summary>
    private static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse> instance, ProtoBuf.ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            // The existing error object is passed so the nested Read merges into it; a null result
            // keeps the current Error.
            var currentError = instance.Error;
            var token = ProtoBuf.ProtoReader.StartSubItem(source);
            var readError = Read(currentError, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (readError != null)
            {
              instance.Error = readError;
            }
            continue;
          case 2:
            bool isSuccess;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            // Booleans arrive as varints and overwrite IsSuccess directly, with no null case.
            isSuccess = source.ReadBoolean();
            instance.IsSuccess = isSuccess;
            continue;
          case 3:
            string trace;
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            trace = source.ReadString();
            if (trace != null)
            {
              instance.Trace = trace;
            }
            continue;
          case 101:
            if (instance == null)
            {
              var newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>();
              ProtoBuf.ProtoReader.NoteObject(newInstance, source);
              instance = newInstance;
            }
            // The data payload is merged into the current Data through the list-response Read,
            // which appends buddies to any list already present.
            var currentData = instance.Data;
            token = ProtoBuf.ProtoReader.StartSubItem(source);
            var readData = Read(currentData, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (readData != null)
            {
              instance.Data = readData;
            }
            continue;
        }
        if (instance == null)
        {
          var newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>();
          ProtoBuf.ProtoReader.NoteObject(newInstance, source);
          instance = newInstance;
        }
        source.SkipField();
      }
      if (instance == null)
      {
        var newInstance = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.PvPWageringBuddiesListResponse>();
        ProtoBuf.ProtoReader.NoteObject(newInstance, source);
        instance = newInstance;
      }
      return instance;
    }
    /// <summary>
    /// Writes one buddy record in field order 1 to 17. Value-type fields are always written, while
    /// null strings, a null vanity-item object and a missing last-wagering date are omitted.
    /// </summary>
    private static void Write(global::TorneVik.Dice.Common.PvPWageringBuddy instance, ProtoBuf.ProtoWriter dest)
    {
      if (instance.GetType() != typeof(global::TorneVik.Dice.Common.PvPWageringBuddy))
      {
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.PvPWageringBuddy), instance.GetType());
      }
      var id = instance.Id;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(id, dest);
      var name = instance.Name;
      if (name != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(name, dest);
      }
      var displayName = instance.DisplayName;
      if (displayName != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(displayName, dest);
      }
      var pictureUrlSmall = instance.PictureUrlSmall;
      if (pictureUrlSmall != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(pictureUrlSmall, dest);
      }
      var pictureUrlMedium = instance.PictureUrlMedium;
      if (pictureUrlMedium != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(pictureUrlMedium, dest);
      }
      var pictureUrlLarge = instance.PictureUrlLarge;
      if (pictureUrlLarge != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
        ProtoBuf.ProtoWriter.WriteString(pictureUrlLarge, dest);
      }
      // Both DateTime fields are always written, using the wire type String header and BclHelpers
      // to encode the value.
      var lastPlayed = instance.LastPlayed;
      ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
      ProtoBuf.BclHelpers.WriteDateTime(lastPlayed, dest);
      var lastPlayedTogether = instance.LastPlayedTogether;
      ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
      ProtoBuf.BclHelpers.WriteDateTime(lastPlayedTogether, dest);
      var playerType = instance.PlayerType;
      ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
      // The enum is mapped by hand to wire numbers: Human 0, Bot 1, Supernatural 2. Any other
      // PlayerType value reaches the default branch and throws through ThrowEnumException, so no
      // unknown number is written.
      switch (playerType)
      {
        default:
          ProtoBuf.ProtoWriter.ThrowEnumException(dest, playerType);
          break;
        case global::TorneVik.Common.PlayerType.Human:
          ProtoBuf.ProtoWriter.WriteInt32(0, dest);
          break;
        case global::TorneVik.Common.PlayerType.Bot:
          ProtoBuf.ProtoWriter.WriteInt32(1, dest);
          break;
        case global::TorneVik.Common.PlayerType.Supernatural:
          ProtoBuf.ProtoWriter.WriteInt32(2, dest);
          break;
      }

      var pvpWageringGamesPlayed = instance.PvPWageringGamesPlayed;
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(pvpWageringGamesPlayed, dest);
      var lastPvPWageringPlayed = instance.LastPvPWageringPlayed;
      // The nullable date writes field 11 only when it has a value; a null date leaves the field
      // absent.
      if (lastPvPWageringPlayed.HasValue)
      {
        var dateTime = lastPvPWageringPlayed.GetValueOrDefault();
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, dest);
        ProtoBuf.BclHelpers.WriteDateTime(dateTime, dest);
      }
      var pvpWageringInvitesEnabled = instance.PvPWageringInvitesEnabled;
      ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteBoolean(pvpWageringInvitesEnabled, dest);
      // Vanity items are written as a nested message under field 13 through the Write overload for
      // their type.
      var equippedVanityItems = instance.EquippedVanityItems;
      if (equippedVanityItems != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, dest);
        var token = ProtoBuf.ProtoWriter.StartSubItem(equippedVanityItems, dest);
        Write(equippedVanityItems, dest);
        ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      // Level, tier flag, friend flag and bonus roll count are value types, so fields 14 to 17 are
      // written on every call, zero and false included.
      var level = instance.Level;
      ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(level, dest);
      var tierUnlocked = instance.TierUnlocked;
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteBoolean(tierUnlocked, dest);
      var isFacebookFriend = instance.IsFacebookFriend;
      ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteBoolean(isFacebookFriend, dest);
      var bonusRollCount = instance.BonusRollCount;
      ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
      ProtoBuf.ProtoWriter.WriteInt32(bonusRollCount, dest);
    }
  }
}
