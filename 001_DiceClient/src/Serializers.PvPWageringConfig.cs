/*
 * Converts PvP wagering lobby data between objects and the protobuf wire format by hand, as part
 * of the Serializers type model. Each Read overload loops over field headers until the reader
 * returns zero. It creates the target object lazily on the first field and skips unknown field
 * numbers, so an empty message still yields a fresh default instance. Each Write overload rejects
 * subclasses, then emits fields in ascending number order, nesting child messages between
 * StartSubItem and EndSubItem tokens and calling the matching overload for the child type. The
 * response envelope carries the configuration response under field 101, and that response holds
 * one configuration object and a repeated list of tiers.
 */
namespace Dice.Client
{
	public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
	{

		/// <summary>
		/// Fills obj, or a new instance when obj is null, from the fields of one buddy message.
		/// When called for a nested field the reader is already limited to that sub-message, so the
		/// loop stops at its end. Fields may arrive in any order, and a repeated field number
		/// overwrites the earlier value.
		/// </summary>
		private static TorneVik.Dice.Common.PvPWageringBuddy Read(TorneVik.Dice.Common.PvPWageringBuddy obj, global::ProtoBuf.ProtoReader source)
		{
			TorneVik.Common.PlayerType pt;
			int num;
			// ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the
			// loop; any positive value is a field number to dispatch on.
			while ((num = source.ReadFieldHeader()) > 0)
			switch (num)
			{
				case 1:
					// The object is created only if none was passed in or created yet, and
					// NoteObject registers it with the reader before its fields are filled; the
					// same guard repeats in every case.
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					int i = source.ReadInt32();
					obj.Id = i;
					break;
				case 2:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					string s = source.ReadString();
					// A null string leaves any existing Name unchanged rather than clearing it.
					if (s != null) obj.Name = s;
					break;
				case 3:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					string s2 = source.ReadString();
					if (s2 != null) obj.DisplayName = s2;
					break;
				case 4:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					string s3 = source.ReadString();
					if (s3 != null) obj.PictureUrlSmall = s3;
					break;
				case 5:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					string s4 = source.ReadString();
					if (s4 != null) obj.PictureUrlMedium = s4;
					break;
				case 6:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					string s5 = source.ReadString();
					if (s5 != null) obj.PictureUrlLarge = s5;
					break;
				case 7:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					// BclHelpers.ReadDateTime decodes protobuf-net's own DateTime encoding, so the
					// writing side has to use the matching BclHelpers routine for fields 7, 8 and
					// 11.
					System.DateTime dt = global::ProtoBuf.BclHelpers.ReadDateTime(source);
					obj.LastPlayed = dt;
					break;
				case 8:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					System.DateTime dt2 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
					obj.LastPlayedTogether = dt2;
					break;
				case 9:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					int ptValue = source.ReadInt32();
					// Only 0, 1 and 2 are accepted for PlayerType; any other value, such as 3,
					// makes ThrowEnumException raise an error instead of storing an undefined enum
					// value.
					if (ptValue < 0 || ptValue > 2) { source.ThrowEnumException(typeof(TorneVik.Common.PlayerType), ptValue); }
					pt = (TorneVik.Common.PlayerType)ptValue;
					obj.PlayerType = pt;
					break;
				case 10:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					int i2 = source.ReadInt32();
					obj.PvPWageringGamesPlayed = i2;
					break;
				case 11:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					// The DateTime returned is converted implicitly to DateTime?, so when field 11
					// is present LastPvPWageringPlayed always gets a value; an absent field leaves
					// it as it was.
					System.DateTime? nullable = global::ProtoBuf.BclHelpers.ReadDateTime(source);
					obj.LastPvPWageringPlayed = nullable;
					break;
				case 12:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					bool b = source.ReadBoolean();
					obj.PvPWageringInvitesEnabled = b;
					break;
				case 13:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Passes the current EquippedVanityItems so the nested reader can fill the
					// existing object in place. The token from StartSubItem must go back to
					// EndSubItem, which restores the reader's outer limit.
					var subItem = global::Dice.Client.Serializers.Read(obj.EquippedVanityItems, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					// Assignment happens only on a non-null result, so a nested Read that returns
					// null cannot wipe the existing value.
					if (subItem != null) obj.EquippedVanityItems = subItem;
					break;
				case 14:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					int i3 = source.ReadInt32();
					obj.Level = i3;
					break;
				case 15:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					bool b2 = source.ReadBoolean();
					obj.TierUnlocked = b2;
					break;
				case 16:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					bool b3 = source.ReadBoolean();
					obj.IsFacebookFriend = b3;
					break;
				case 17:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					int i4 = source.ReadInt32();
					obj.BonusRollCount = i4;
					break;
				default:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
					// Unknown field numbers are skipped according to their wire type, so messages
					// carrying extra fields still deserialize.
					source.SkipField();
					break;
			}
			
			// An empty message never enters the loop; this guard makes callers get a default buddy
			// instead of null.
			if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringBuddy(), source); }
			return obj;
		}
		/// <summary>
		/// Writes one configuration message. obj must be non-null because GetType is called on it
		/// first.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.PvPWageringConfigDto obj, global::ProtoBuf.ProtoWriter dest)
		{
			System.Type objType = obj.GetType();
			// Only the exact PvPWageringConfigDto type is accepted; a derived type throws through
			// ThrowUnexpectedSubtype rather than being written as its base.
			if (objType != typeof(TorneVik.Dice.Common.PvPWageringConfigDto)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PvPWageringConfigDto), objType); }
			
			bool b = obj.LobbyEnabled;
			// Booleans and integers are written even when false or zero, so the reader always sees
			// fields 1, 4, 5, 6, 7 and 8.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(b, dest);
			string s = obj.LobbyTitle;
			// Null strings are omitted entirely; on reading, the absent field leaves the target
			// property at whatever value it already had.
			if (s != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(s, dest);
			}
			string s2 = obj.LobbySubtitle;
			if (s2 != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(s2, dest);
			}
			TorneVik.Dice.Common.PvPWageringUserStatus pws = obj.UserStatus;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
			// The enum goes out as its underlying int value.
			global::ProtoBuf.ProtoWriter.WriteInt32((int) pws, dest);
			bool b2 = obj.BuddyMatchingEnabled;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(b2, dest);
			bool b3 = obj.FreeEntryAvailable;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(b3, dest);
			bool b4 = obj.DailyInviteCapReached;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(b4, dest);
			int i = obj.CounterChallengeDeclinedCooldownDays;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(i, dest);
			TorneVik.Dice.Common.PvPWageringBuddy fb = obj.FreeEntryBot;
			if (fb != null)
			{
				// WireType.String marks a length-prefixed embedded message. StartSubItem opens the
				// nested message and EndSubItem completes its length prefix once the buddy's
				// fields are written.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(fb, dest);
				// This resolves to the buddy overload of Write, the counterpart of the buddy Read
				// above.
				Write(fb, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		/// <summary>
		/// Mirror of the configuration Write: field numbers 1 to 9 map to the same properties in
		/// both, so the two methods must change together.
		/// </summary>
		private static TorneVik.Dice.Common.PvPWageringConfigDto Read(TorneVik.Dice.Common.PvPWageringConfigDto obj, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			switch (num)
			{
				case 1:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					bool b = source.ReadBoolean();
					obj.LobbyEnabled = b;
					break;
				case 2:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					string s = source.ReadString();
					if (s != null) obj.LobbyTitle = s;
					break;
				case 3:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					string s2 = source.ReadString();
					if (s2 != null) obj.LobbySubtitle = s2;
					break;
				case 4:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					// Unlike PlayerType in the buddy reader, this value is cast without a range
					// check, so an integer such as 7 is stored as an undeclared status.
					TorneVik.Dice.Common.PvPWageringUserStatus pws = (TorneVik.Dice.Common.PvPWageringUserStatus) source.ReadInt32();
					obj.UserStatus = pws;
					break;
				case 5:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					bool b2 = source.ReadBoolean();
					obj.BuddyMatchingEnabled = b2;
					break;
				case 6:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					bool b3 = source.ReadBoolean();
					obj.FreeEntryAvailable = b3;
					break;
				case 7:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					bool b4 = source.ReadBoolean();
					obj.DailyInviteCapReached = b4;
					break;
				case 8:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					int i = source.ReadInt32();
					obj.CounterChallengeDeclinedCooldownDays = i;
					break;
				case 9:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Reads into the existing FreeEntryBot when one is present, using the buddy
					// Read above, which creates a new buddy when it gets null.
					var subItem = global::Dice.Client.Serializers.Read(obj.FreeEntryBot, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					if (subItem != null) obj.FreeEntryBot = subItem;
					break;
				default:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
					source.SkipField();
					break;
			}
			
			if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigDto(), source); }
			return obj;
		}
		/// <summary>
		/// Writes the configuration first as field 1, then each tier as its own field 2 entry,
		/// which is how protobuf encodes a repeated message field.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.PvPWageringConfigResponse obj, global::ProtoBuf.ProtoWriter dest)
		{
			System.Type objType = obj.GetType();
			if (objType != typeof(TorneVik.Dice.Common.PvPWageringConfigResponse)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PvPWageringConfigResponse), objType); }
			
			TorneVik.Dice.Common.PvPWageringConfigDto config = obj.Configuration;
			if (config != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(config, dest);
				Write(config, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			System.Collections.Generic.List<TorneVik.Dice.Common.PvPWageringTierDto> tiers = obj.Tiers;
			// A null Tiers list and an empty list both produce no field 2 entries, so a reader
			// cannot tell the two apart.
			if (tiers != null)
			foreach (TorneVik.Dice.Common.PvPWageringTierDto current in tiers)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(current, dest);
				// Each tier is nested under its own token, so its length prefix covers only that
				// tier.
				Write(current, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		/// <summary>
		/// Rebuilds the configuration response. Tiers may arrive as several runs of field 2 and are
		/// appended in wire order.
		/// </summary>
		private static TorneVik.Dice.Common.PvPWageringConfigResponse Read(TorneVik.Dice.Common.PvPWageringConfigResponse obj, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			switch (num)
			{
				case 1:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigResponse(), source); }
					var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					var subItem = global::Dice.Client.Serializers.Read(obj.Configuration, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					if (subItem != null) obj.Configuration = subItem;
					break;
				case 2:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigResponse(), source); }
					// The starting list is kept in original so the property is assigned only when
					// a new list had to be created.
					var list = obj.Tiers;
					var original = list;
					if (list == null) { list = new System.Collections.Generic.List<TorneVik.Dice.Common.PvPWageringTierDto>(); }
					// FieldNumber holds the number of the header just read (2 here), which is used
					// below to consume consecutive entries of the same field.
					int field = source.FieldNumber;
					// Each pass reads one tier into a brand-new object, because null is passed.
					// TryReadFieldHeader then consumes the next header only if it is also field 2.
					// For example, three adjacent tier entries are all added within this one case,
					// while a tier after some other field re-enters case 2 and appends to the same
					// list.
					do { System.Collections.Generic.List<TorneVik.Dice.Common.PvPWageringTierDto> tmp = list; var token2 = global::ProtoBuf.ProtoReader.StartSubItem(source); var subItem3 = global::Dice.Client.Serializers.Read((TorneVik.Dice.Common.PvPWageringTierDto) null, source); global::ProtoBuf.ProtoReader.EndSubItem(token2, source); tmp.Add(subItem3);
					} while (source.TryReadFieldHeader(field));
					// When the property already held a list, items were appended to it in place
					// and no assignment is needed.
					if (original != list) obj.Tiers = list;
					break;
				default:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigResponse(), source); }
					source.SkipField();
					break;
			}
			
			if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.PvPWageringConfigResponse(), source); }
			return obj;
		}
		/// <summary>
		/// Writes the generic response envelope: an optional error, the success flag, an optional
		/// trace string and the payload.
		/// </summary>
		private static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse> obj, global::ProtoBuf.ProtoWriter dest)
		{
			System.Type objType = obj.GetType();
			if (objType != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>), objType); }
			
			TorneVik.Common.Error error = obj.Error;
			if (error != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(error, dest);
				Write(error, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			bool b = obj.IsSuccess;
			// IsSuccess is always written, so a false value still appears on the wire.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(b, dest);
			string s = obj.Trace;
			if (s != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(s, dest);
			}
			TorneVik.Dice.Common.PvPWageringConfigResponse data = obj.Data;
			if (data != null)
			{
				// Field 101 carries the payload, numbered apart from the envelope's own fields 1
				// to 3.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(data, dest);
				Write(data, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
		/// <summary>
		/// Reads the envelope. Error and Data are filled in place when already present, and Trace
		/// keeps its previous value if the string read is null.
		/// </summary>
		private static TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse> Read(TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse> obj, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			switch (num)
			{
				case 1:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>(), source); }
					var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
					var subItem = global::Dice.Client.Serializers.Read(obj.Error, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					if (subItem != null) obj.Error = subItem;
					break;
				case 2:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>(), source); }
					bool b = source.ReadBoolean();
					obj.IsSuccess = b;
					break;
				case 3:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>(), source); }
					string s = source.ReadString();
					if (s != null) obj.Trace = s;
					break;
				case 101:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>(), source); }
					var token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					// Dispatches to the configuration response Read above, which in turn reads the
					// configuration and the tiers.
					var subItem2 = global::Dice.Client.Serializers.Read(obj.Data, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
					if (subItem2 != null) obj.Data = subItem2;
					break;
				default:
					if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>(), source); }
					source.SkipField();
					break;
			}
			
			if (obj == null) { global::ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.PvPWageringConfigResponse>(), source); }
			return obj;
		}
		/// <summary>
		/// Writes one tier. The two strings and the four reward objects are optional, while
		/// MinBonusRoll and RequiredXpLevel are always written.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.PvPWageringTierDto obj, global::ProtoBuf.ProtoWriter dest)
		{
			System.Type objType = obj.GetType();
			if (objType != typeof(TorneVik.Dice.Common.PvPWageringTierDto)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PvPWageringTierDto), objType); }
			
			string s = obj.TierKey;
			if (s != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(s, dest);
			}
			string s2 = obj.TierName;
			if (s2 != null) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(s2, dest);
			}
			int i = obj.MinBonusRoll;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(i, dest);
			// Wager and the three reward sets share the InventoryAdjustmentDto type and are told
			// apart only by field numbers 5 to 8.
			TorneVik.Common.InventoryAdjustmentDto wager = obj.Wager;
			if (wager != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(wager, dest);
				// Resolves to the InventoryAdjustmentDto overload of Write.
				Write(wager, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			TorneVik.Common.InventoryAdjustmentDto winnerRewards = obj.WinnerRewards;
			if (winnerRewards != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(winnerRewards, dest);
				Write(winnerRewards, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			TorneVik.Common.InventoryAdjustmentDto loserRewards = obj.LoserRewards;
			if (loserRewards != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(loserRewards, dest);
				Write(loserRewards, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			TorneVik.Common.InventoryAdjustmentDto tieRewards = obj.TieRewards;
			if (tieRewards != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(tieRewards, dest);
				Write(tieRewards, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			bool? tierUnlocked = obj.TierUnlocked;
			// TierUnlocked has three states: null writes no field 9, while true or false writes
			// it, so a reader can distinguish unset from false.
			if (tierUnlocked != null)
			{
				// GetValueOrDefault returns the stored value here, since the check above has
				// already excluded null.
				bool b = tierUnlocked.GetValueOrDefault();
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteBoolean(b, dest);
			}
			int num = obj.RequiredXpLevel;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
	}
}
