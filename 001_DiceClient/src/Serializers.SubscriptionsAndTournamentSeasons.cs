/*
 * Converts subscription records, lists of them wrapped in a response, and tournament-season data
 * to and from the protobuf wire format by hand, with one Write and one Read overload per type.
 * Each Write emits the fields in field-number order and nests child objects by calling the
 * matching Write overload between StartSubItem and EndSubItem. Each Read loops over field headers,
 * creates the target object on the first field it sees, and fills properties as fields arrive. The
 * same tag numbers and wire types must be used on both sides, and nested Read calls recurse
 * through these overloads.
 */
namespace Dice.Client
{
  public sealed partial class Serializers: ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Writes one subscription's fields in tag order 1 to 8. UserId, Active, StartTime, ExpiresOn
    /// and AutoRenewal are written on every call. SubscriptionId, LastRenewed and ReceiptInfo are
    /// written only when they are not null, so a null value has no bytes on the wire at all.
    /// </summary>
    private static void Write(global::TorneVik.Common.Subscriptions.UserSubscriptionDto value, global::ProtoBuf.ProtoWriter writer)
    {
      // Only the exact declared type is accepted. An instance of a derived class makes
      // ThrowUnexpectedSubtype raise an exception, because the layout below has no room for a
      // subtype's extra fields.
      if (((object) value).GetType() != typeof(global::TorneVik.Common.Subscriptions.UserSubscriptionDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Subscriptions.UserSubscriptionDto), ((object) value).GetType());
      global::System.Int32 userId = value.UserId;
      // A field header is the varint (fieldNumber << 3) | wireType. Field 1 with Variant (0) is
      // the single byte 0x08. WriteInt32 then writes the value as a varint, so 300 becomes the
      // bytes 0xAC 0x02.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(userId, writer);
      global::System.String subscriptionId = value.SubscriptionId;
      // A null string is left out entirely, while an empty string is still written as a
      // zero-length field. After a round trip these two cases stay different.
      if (subscriptionId != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(subscriptionId, writer);
      }

      global::System.Boolean active = value.Active;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
      // A bool is written even when it is false, as a Variant of 0 or 1, so the reader always
      // receives tags 3 and 7.
      global::ProtoBuf.ProtoWriter.WriteBoolean(active, writer);
      global::System.DateTime startTime = value.StartTime;
      // BclHelpers encodes a DateTime as a nested length-delimited message, which is why this
      // header uses WireType.String and not a fixed-width type.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.BclHelpers.WriteDateTime(startTime, writer);
      global::System.Nullable<global::System.DateTime> lastRenewed = value.LastRenewed;
      // The nullable is unwrapped only when it has a value. With no value, tag 5 is absent, and
      // the reader keeps whatever LastRenewed already held.
      if (lastRenewed != null)
      {
        global::System.DateTime lastRenewedValue = lastRenewed.GetValueOrDefault();
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.BclHelpers.WriteDateTime(lastRenewedValue, writer);
      }

      global::System.DateTime expiresOn = value.ExpiresOn;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.BclHelpers.WriteDateTime(expiresOn, writer);
      global::System.Boolean autoRenewal = value.AutoRenewal;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteBoolean(autoRenewal, writer);
      global::TorneVik.Common.Subscriptions.SubscriptionReceiptInfoDto receiptInfo = value.ReceiptInfo;
      if (receiptInfo != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
        // StartSubItem and EndSubItem bracket the nested write so the child gets its length
        // prefix. Each token must be closed by its own EndSubItem, in nested order, before the
        // next field header is written.
        global::ProtoBuf.SubItemToken receiptToken = global::ProtoBuf.ProtoWriter.StartSubItem(receiptInfo, writer);
        global::Dice.Client.Serializers.Write(receiptInfo, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(receiptToken, writer);
      }
    }

    /// <summary>
    /// Reads a subscription, merging into value when one is passed and creating a new one
    /// otherwise. Tags can arrive in any order. Later occurrences of a scalar tag overwrite earlier
    /// ones, so the last value wins.
    /// </summary>
    private static global::TorneVik.Common.Subscriptions.UserSubscriptionDto Read(global::TorneVik.Common.Subscriptions.UserSubscriptionDto value, global::ProtoBuf.ProtoReader reader)
    {
      // ReadFieldHeader returns 0 at the end of the current sub-message or stream, and that ends
      // the loop. Inside a nested read, the enclosing StartSubItem limits how far this loop can
      // go.
      while (reader.ReadFieldHeader() > 0)
      switch (reader.FieldNumber)
      {
        case 1:
        {
          // The object is created only when the first field arrives. NoteObject registers the new
          // instance with the reader right away, before any of its fields are filled.
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          global::System.Int32 userId = reader.ReadInt32();
          value.UserId = userId;
          break;
        }

        case 2:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          global::System.String subscriptionId = reader.ReadString();
          // A null string leaves the existing SubscriptionId untouched, so a value passed in by
          // the caller is not cleared.
          if (subscriptionId != null)
          {
            value.SubscriptionId = subscriptionId;
          }

          break;
        }

        case 3:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          global::System.Boolean active = reader.ReadBoolean();
          value.Active = active;
          break;
        }

        case 4:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          global::System.DateTime startTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
          value.StartTime = startTime;
          break;
        }

        case 5:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          // ReadDateTime yields a plain DateTime that is wrapped into the nullable. Once tag 5 is
          // present, LastRenewed always has a value, and a null on the wire can only show up as a
          // missing tag.
          global::System.Nullable<global::System.DateTime> lastRenewed = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
          value.LastRenewed = lastRenewed;
          break;
        }

        case 6:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          global::System.DateTime expiresOn = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
          value.ExpiresOn = expiresOn;
          break;
        }

        case 7:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          global::System.Boolean autoRenewal = reader.ReadBoolean();
          value.AutoRenewal = autoRenewal;
          break;
        }

        case 8:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          // The current ReceiptInfo is passed to the nested Read, so repeated or split occurrences
          // of tag 8 merge into one receipt instead of replacing it.
          global::TorneVik.Common.Subscriptions.SubscriptionReceiptInfoDto currentReceipt = value.ReceiptInfo;
          global::ProtoBuf.SubItemToken receiptToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          global::TorneVik.Common.Subscriptions.SubscriptionReceiptInfoDto readReceipt = global::Dice.Client.Serializers.Read(currentReceipt, reader);
          global::ProtoBuf.ProtoReader.EndSubItem(receiptToken, reader);
          global::TorneVik.Common.Subscriptions.SubscriptionReceiptInfoDto receiptInfo = readReceipt;
          // The property is assigned only when the nested Read returns a non-null receipt. An
          // existing receipt is never swapped for null here.
          if (receiptInfo != null)
          {
            value.ReceiptInfo = receiptInfo;
          }

          break;
        }

        default:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
          }

          // Tags this overload does not know are skipped using their wire type, so a payload with
          // extra fields still loads. The object is still created first, so even an unknown-only
          // payload yields an instance.
          reader.SkipField();
          break;
        }
      }

      // This covers an empty message with zero fields, so the method never returns null. A caller
      // passing null gets a fresh, default-valued subscription.
      if (value == null)
      {
        global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Subscriptions.UserSubscriptionDto(), reader);
      }

      return value;
    }

    /// <summary>
    /// Writes a response holding a list of subscriptions. The shared response fields use tags 1 to
    /// 3, and each list element is its own tag-101 sub-message.
    /// </summary>
    private static void Write(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>> value, global::ProtoBuf.ProtoWriter writer)
    {
      if (((object) value).GetType() != typeof(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>), ((object) value).GetType());
      // Error, IsSuccess and Trace are read through the non-generic Response type, while Data
      // comes from the generic type itself.
      global::TorneVik.Common.Error error = ((global::TorneVik.Common.Response) value).Error;
      if (error != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken errorToken = global::ProtoBuf.ProtoWriter.StartSubItem(error, writer);
        global::Dice.Client.Serializers.Write(error, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(errorToken, writer);
      }

      global::System.Boolean isSuccess = ((global::TorneVik.Common.Response) value).IsSuccess;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      // IsSuccess is always written, so a false result still appears on the wire as tag 2 with
      // value 0.
      global::ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
      global::System.String trace = ((global::TorneVik.Common.Response) value).Trace;
      if (trace != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(trace, writer);
      }

      // A null list and an empty list both produce no tag-101 bytes. On reading, either case
      // leaves Data as it was, which is null for a freshly created response.
      global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto> data = value.Data;
      if (data != null)
      {
        // The list's struct enumerator is used directly and disposed in the finally block, so
        // disposal runs even when a nested Write throws.
        global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>.Enumerator enumerator = data.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            global::TorneVik.Common.Subscriptions.UserSubscriptionDto item = enumerator.Current;
            // Tag 101 with wire type String (2) encodes as (101 << 3) | 2 = 810. As a varint that
            // is the two bytes 0xAA 0x06, repeated before every element.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken itemToken = global::ProtoBuf.ProtoWriter.StartSubItem(item, writer);
            global::Dice.Client.Serializers.Write(item, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(itemToken, writer);
          }
        }

        finally
        {
          ((global::System.IDisposable) enumerator).Dispose();
        }
      }
    }

    /// <summary>
    /// Reads a response of subscriptions, merging into value when one is given. Tag 1 merges into
    /// any existing Error. Tags 2 and 3 set IsSuccess and Trace. Each run of tag 101 appends
    /// elements to Data.
    /// </summary>
    private static global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>> Read(global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>> value, global::ProtoBuf.ProtoReader reader)
    {
      while (reader.ReadFieldHeader() > 0)
      switch (reader.FieldNumber)
      {
        case 1:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>(), reader);
          }

          global::TorneVik.Common.Error currentError = ((global::TorneVik.Common.Response) value).Error;
          global::ProtoBuf.SubItemToken errorToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          // The existing Error is handed in so nested fields merge. A null result keeps the
          // previous Error.
          global::TorneVik.Common.Error readError = global::Dice.Client.Serializers.Read(currentError, reader);
          global::ProtoBuf.ProtoReader.EndSubItem(errorToken, reader);
          global::TorneVik.Common.Error error = readError;
          if (error != null)
          {
            ((global::TorneVik.Common.Response) value).Error = error;
          }

          break;
        }

        case 2:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>(), reader);
          }

          global::System.Boolean isSuccess = reader.ReadBoolean();
          ((global::TorneVik.Common.Response) value).IsSuccess = isSuccess;
          break;
        }

        case 3:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>(), reader);
          }

          global::System.String trace = reader.ReadString();
          if (trace != null)
          {
            ((global::TorneVik.Common.Response) value).Trace = trace;
          }

          break;
        }

        case 101:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>(), reader);
          }

          // When Data already holds a list, new elements are appended to it instead of replacing
          // it. Two separate runs of tag 101 therefore end up in one list.
          global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto> data = value.Data;
          // The original reference is kept here so the code can later tell whether the list was
          // newly created.
          global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto> existingData = data;
          if (data == null)
          {
            data = new global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>();
          }

          // The current tag is saved so the loop below takes only consecutive headers carrying
          // that same number.
          global::System.Int32 fieldNumber = reader.FieldNumber;
          do
          {
            // Every element starts from null, so the nested Read always builds a fresh
            // subscription and never merges into another element.
            global::TorneVik.Common.Subscriptions.UserSubscriptionDto emptyItem = default;
            global::ProtoBuf.SubItemToken itemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::TorneVik.Common.Subscriptions.UserSubscriptionDto item = global::Dice.Client.Serializers.Read(emptyItem, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(itemToken, reader);
            data.Add(item);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          // If the list was the one already on value, it is set to null so nothing is reassigned.
          // Only a newly created list is stored into Data.
          existingData = (object) existingData == (object) data ? null : data;
          if (existingData != null)
          {
            value.Data = existingData;
          }

          break;
        }

        default:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>(), reader);
          }

          reader.SkipField();
          break;
        }
      }

      // An empty payload still yields a response object, so callers never receive null.
      if (value == null)
      {
        global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.Response<global::System.Collections.Generic.List<global::TorneVik.Common.Subscriptions.UserSubscriptionDto>>(), reader);
      }

      return value;
    }

    /// <summary>
    /// Writes the community block. Its single count is always emitted as tag 1, even when it is
    /// zero.
    /// </summary>
    private static void Write(global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto value, global::ProtoBuf.ProtoWriter writer)
    {
      if (((object) value).GetType() != typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto), ((object) value).GetType());
      global::System.Int32 totalMatchesPlayed = value.TotalMatchesPlayed;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      // WriteInt32 writes a negative number as a ten-byte varint, so -1 takes 10 bytes, while 0
      // takes the single byte 0x00 after the header 0x08.
      global::ProtoBuf.ProtoWriter.WriteInt32(totalMatchesPlayed, writer);
    }

    /// <summary>
    /// Reads the community count, skipping any other tags. An empty sub-message gives an instance
    /// whose TotalMatchesPlayed keeps its default.
    /// </summary>
    private static global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto Read(global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto value, global::ProtoBuf.ProtoReader reader)
    {
      while (reader.ReadFieldHeader() > 0)
      switch (reader.FieldNumber)
      {
        case 1:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto(), reader);
          }

          global::System.Int32 totalMatchesPlayed = reader.ReadInt32();
          value.TotalMatchesPlayed = totalMatchesPlayed;
          break;
        }

        default:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto(), reader);
          }

          reader.SkipField();
          break;
        }
      }

      if (value == null)
      {
        global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto(), reader);
      }

      return value;
    }

    /// <summary>
    /// Writes the three optional child blocks in tag order 1, 2 and 3. Each block is written as a
    /// length-prefixed sub-message only when it is not null, so a season with all three null is
    /// written as zero bytes.
    /// </summary>
    private static void Write(global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto value, global::ProtoBuf.ProtoWriter writer)
    {
      if (((object) value).GetType() != typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto), ((object) value).GetType());
      global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto season = value.Season;
      if (season != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken seasonToken = global::ProtoBuf.ProtoWriter.StartSubItem(season, writer);
        // The Season object is handed to its own Write overload, which runs the same exact-type
        // check before writing its fields.
        global::Dice.Client.Serializers.Write(season, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(seasonToken, writer);
      }

      global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto player = value.Player;
      if (player != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken playerToken = global::ProtoBuf.ProtoWriter.StartSubItem(player, writer);
        global::Dice.Client.Serializers.Write(player, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(playerToken, writer);
      }

      global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto community = value.Community;
      if (community != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.SubItemToken communityToken = global::ProtoBuf.ProtoWriter.StartSubItem(community, writer);
        global::Dice.Client.Serializers.Write(community, writer);
        global::ProtoBuf.ProtoWriter.EndSubItem(communityToken, writer);
      }
    }

    /// <summary>
    /// Reads the season container. Each child tag is merged into the current child of the same
    /// kind, and a non-null result replaces the stored reference.
    /// </summary>
    private static global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto Read(global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto value, global::ProtoBuf.ProtoReader reader)
    {
      while (reader.ReadFieldHeader() > 0)
      switch (reader.FieldNumber)
      {
        case 1:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto(), reader);
          }

          // The current Season is passed in, so the nested Read updates that object in place when
          // one already exists.
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto currentSeason = value.Season;
          global::ProtoBuf.SubItemToken seasonToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto readSeason = global::Dice.Client.Serializers.Read(currentSeason, reader);
          global::ProtoBuf.ProtoReader.EndSubItem(seasonToken, reader);
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto season = readSeason;
          if (season != null)
          {
            value.Season = season;
          }

          break;
        }

        case 2:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto(), reader);
          }

          global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto currentPlayer = value.Player;
          global::ProtoBuf.SubItemToken playerToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto readPlayer = global::Dice.Client.Serializers.Read(currentPlayer, reader);
          global::ProtoBuf.ProtoReader.EndSubItem(playerToken, reader);
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto player = readPlayer;
          if (player != null)
          {
            value.Player = player;
          }

          break;
        }

        case 3:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto(), reader);
          }

          global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto currentCommunity = value.Community;
          global::ProtoBuf.SubItemToken communityToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto readCommunity = global::Dice.Client.Serializers.Read(currentCommunity, reader);
          global::ProtoBuf.ProtoReader.EndSubItem(communityToken, reader);
          global::TorneVik.Common.TournamentSeasons.TournamentSeasonCommunityDto community = readCommunity;
          // As with the other children, a null result leaves the stored Community unchanged.
          if (community != null)
          {
            value.Community = community;
          }

          break;
        }

        default:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto(), reader);
          }

          reader.SkipField();
          break;
        }
      }

      if (value == null)
      {
        global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonDto(), reader);
      }

      return value;
    }

    /// <summary>
    /// Writes season metadata. Four optional strings use tags 1, 2, 3 and 6 and appear only when
    /// they are non-null. The two dates always use tags 4 and 5. Each rank reward is a separate
    /// tag-7 sub-message.
    /// </summary>
    private static void Write(global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto value, global::ProtoBuf.ProtoWriter writer)
    {
      if (((object) value).GetType() != typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto), ((object) value).GetType());
      global::System.String name = value.Name;
      if (name != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(name, writer);
      }

      global::System.String subtitle = value.Subtitle;
      if (subtitle != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(subtitle, writer);
      }

      global::System.String seasonKey = value.SeasonKey;
      if (seasonKey != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(seasonKey, writer);
      }

      // The dates are written unconditionally, so a default DateTime is still sent for StartDate
      // and EndDate when they are unset.
      global::System.DateTime startDate = value.StartDate;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.BclHelpers.WriteDateTime(startDate, writer);
      global::System.DateTime endDate = value.EndDate;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
      global::ProtoBuf.BclHelpers.WriteDateTime(endDate, writer);
      global::System.String trackedCommodityKey = value.TrackedCommodityKey;
      if (trackedCommodityKey != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.ProtoWriter.WriteString(trackedCommodityKey, writer);
      }

      global::System.Collections.Generic.List<global::TorneVik.Common.RankRewardModel> rankRewards = value.RankRewards;
      if (rankRewards != null)
      {
        // The rewards are written one per tag-7 header in list order, and the reader appends them
        // in that same order.
        global::System.Collections.Generic.List<global::TorneVik.Common.RankRewardModel>.Enumerator enumerator = rankRewards.GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            global::TorneVik.Common.RankRewardModel rankReward = enumerator.Current;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken rewardToken = global::ProtoBuf.ProtoWriter.StartSubItem(rankReward, writer);
            global::Dice.Client.Serializers.Write(rankReward, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(rewardToken, writer);
          }
        }

        finally
        {
          ((global::System.IDisposable) enumerator).Dispose();
        }
      }
    }

    /// <summary>
    /// Reads season metadata. Strings replace existing values only when they are non-null. Dates
    /// overwrite. Tag-7 runs append rewards to any existing RankRewards list.
    /// </summary>
    private static global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto Read(global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto value, global::ProtoBuf.ProtoReader reader)
    {
      while (reader.ReadFieldHeader() > 0)
      switch (reader.FieldNumber)
      {
        case 1:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          global::System.String name = reader.ReadString();
          if (name != null)
          {
            value.Name = name;
          }

          break;
        }

        case 2:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          global::System.String subtitle = reader.ReadString();
          if (subtitle != null)
          {
            value.Subtitle = subtitle;
          }

          break;
        }

        case 3:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          global::System.String seasonKey = reader.ReadString();
          if (seasonKey != null)
          {
            value.SeasonKey = seasonKey;
          }

          break;
        }

        case 4:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          global::System.DateTime startDate = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
          value.StartDate = startDate;
          break;
        }

        case 5:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          global::System.DateTime endDate = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
          value.EndDate = endDate;
          break;
        }

        case 6:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          global::System.String trackedCommodityKey = reader.ReadString();
          if (trackedCommodityKey != null)
          {
            value.TrackedCommodityKey = trackedCommodityKey;
          }

          break;
        }

        case 7:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          // If RankRewards already holds a list, the rewards read here are added to the end of it,
          // not used in place of it.
          global::System.Collections.Generic.List<global::TorneVik.Common.RankRewardModel> rankRewards = value.RankRewards;
          global::System.Collections.Generic.List<global::TorneVik.Common.RankRewardModel> existingRewards = rankRewards;
          if (rankRewards == null)
          {
            rankRewards = new global::System.Collections.Generic.List<global::TorneVik.Common.RankRewardModel>();
          }

          global::System.Int32 fieldNumber = reader.FieldNumber;
          do
          {
            // Each reward is read from default, so every list entry is a separate object built
            // only from its own sub-message.
            global::TorneVik.Common.RankRewardModel emptyReward = default;
            global::ProtoBuf.SubItemToken rewardToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
            global::TorneVik.Common.RankRewardModel rankReward = global::Dice.Client.Serializers.Read(emptyReward, reader);
            global::ProtoBuf.ProtoReader.EndSubItem(rewardToken, reader);
            rankRewards.Add(rankReward);
          }
          while (reader.TryReadFieldHeader(fieldNumber));
          // Same identity check as for Data: an unchanged reference is not reassigned, and a newly
          // created list is stored on value.
          existingRewards = (object) existingRewards == (object) rankRewards ? null : rankRewards;
          if (existingRewards != null)
          {
            value.RankRewards = existingRewards;
          }

          break;
        }

        default:
        {
          if (value == null)
          {
            global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
          }

          reader.SkipField();
          break;
        }
      }

      // The final null check means an empty season-info message still produces an object, with all
      // its strings null and its dates at default.
      if (value == null)
      {
        global::ProtoBuf.ProtoReader.NoteObject(value = new global::TorneVik.Common.TournamentSeasons.TournamentSeasonInfoDto(), reader);
      }

      return value;
    }

    /// <summary>
    /// Writes four player statistics. Every field is always emitted, including zero values.
    /// </summary>
    private static void Write(global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto value, global::ProtoBuf.ProtoWriter writer)
    {
      if (((object) value).GetType() != typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.TournamentSeasons.TournamentSeasonPlayerDto), ((object) value).GetType());
      global::System.Int32 totalEntries = value.TotalEntries;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(totalEntries, writer);
      global::System.Int32 totalRewards = value.TotalRewards;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt32(totalRewards, writer);
      // A double uses Fixed64 (wire type 1) and always takes eight bytes after the header (3 << 3)
      // | 1 = 0x19, whatever its value.
      global::System.Double averageScore = value.AverageScore;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, writer);
      global::ProtoBuf.ProtoWriter.WriteDouble(averageScore, writer);
      global::System.Int64 rank = value.Rank;
      // Rank is a signed 64-bit varint. A small positive rank such as 5 takes one byte, while any
      // negative rank takes ten.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
      global::ProtoBuf.ProtoWriter.WriteInt64(rank, writer);
    }
  }
}
