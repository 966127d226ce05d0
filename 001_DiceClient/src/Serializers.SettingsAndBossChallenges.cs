/*
 * Encodes and decodes a set of client and server data objects in protocol buffer format, as
 * methods of the Serializers type model. Each Read loops over field headers until the current
 * message ends and dispatches on the field number. It creates the target object on the first field
 * it meets and skips field numbers it does not know. Each Write emits fields in number order and
 * frames nested objects and map entries between StartSubItem and EndSubItem. Map fields are
 * rebuilt one key/value pair at a time through the pair Read and Write overloads, and enum fields
 * go through explicit value-to-number switches that both directions must keep in step.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        #region Read/Write methods
        #region Dice.Client.LocalDtos.UserAttributes
        /// <summary>
        /// Decodes UserAttributes, where fields 1, 2 and 3 each carry one map entry per record,
        /// filling the int, float and string attribute dictionaries. For example, two records for
        /// field 1 holding ("a",1) and ("b",2) leave IntAttributes with both keys, and the other
        /// two dictionaries are left as they were.
        /// </summary>
        private static global::Dice.Client.LocalDtos.UserAttributes Read(global::Dice.Client.LocalDtos.UserAttributes instance, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop; any positive value selects the case below.
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
				{
					case 1: {
						// The object is created only when the first field arrives, and NoteObject
						// registers it with the reader; every case repeats this because any field
						// may come first.
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.UserAttributes(), source);
						// The original reference is kept so the code can tell afterwards whether a
						// new dictionary had to be created.
						var mapd = instance.IntAttributes;  var oldmapd = mapd;
						if (mapd == null) mapd = new global::System.Collections.Generic.Dictionary<string, int>();
						// The field number is saved so that the do-while loop keeps consuming only
						// directly following records with this same number.
						int field = source.FieldNumber;
						do
						{
							// Entries are added through the dictionary's Add, so a key that
							// appears twice in the input throws and fails the whole read instead
							// of overwriting.
							var pair = new KeyValuePair<global::System.String, global::System.Int32>();
							// Each map entry is its own length-delimited record; StartSubItem
							// limits reading to that record and EndSubItem moves the reader past
							// it.
							SubItemToken token = ProtoReader.StartSubItem(source);
                            pair = Read(pair, source);
                            ProtoReader.EndSubItem(token, source);
							((ICollection<KeyValuePair<global::System.String, global::System.Int32>>)mapd).Add(pair);
						} while (source.TryReadFieldHeader(field));
						// If the existing dictionary was filled in place the references match and
						// nothing is assigned; only a newly created dictionary is stored. For
						// example, a null IntAttributes gets a new dictionary here, while one that
						// already exists simply gains the decoded entries.
						mapd = (oldmapd == mapd ? null : mapd); if (mapd != null) instance.IntAttributes = mapd;
					} break;
					// Same map pattern as field 1, for string-to-float entries.
					case 2: {
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.UserAttributes(), source);
						var mapd = instance.FloatAttributes;  var oldmapd = mapd;
						if (mapd == null) mapd = new global::System.Collections.Generic.Dictionary<string, float>();
						int field = source.FieldNumber;
						do
						{
							var pair = new KeyValuePair<global::System.String, global::System.Single>();
							SubItemToken token = ProtoReader.StartSubItem(source);
                            pair = Read(pair, source);
                            ProtoReader.EndSubItem(token, source);
							((ICollection<KeyValuePair<global::System.String, global::System.Single>>)mapd).Add(pair);
						} while (source.TryReadFieldHeader(field));
						mapd = (oldmapd == mapd ? null : mapd); if (mapd != null) instance.FloatAttributes = mapd;
					} break;
					// Same map pattern again, for string-to-string entries.
					case 3: {
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.UserAttributes(), source);
						var mapd = instance.StringAttributes;  var oldmapd = mapd;
						if (mapd == null) mapd = new global::System.Collections.Generic.Dictionary<string, string>();
						int field = source.FieldNumber;
						do
						{
							var pair = new KeyValuePair<global::System.String, global::System.String>();
							SubItemToken token = ProtoReader.StartSubItem(source);
                            pair = Read(pair, source);
                            ProtoReader.EndSubItem(token, source);
							((ICollection<KeyValuePair<global::System.String, global::System.String>>)mapd).Add(pair);
						} while (source.TryReadFieldHeader(field));
						mapd = (oldmapd == mapd ? null : mapd); if (mapd != null) instance.StringAttributes = mapd;
					} break;
					// Unknown field numbers are skipped rather than rejected, so input with extra
					// fields still decodes.
					default:
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.UserAttributes(), source);
						source.SkipField();
						break;
				}
			}
			// A message with no fields at all still yields a new, empty object, so this method
			// does not return null.
			if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.UserAttributes(), source);
			return instance;
		}

		/// <summary>
		/// Encodes XP; both fields are always written, so an XpCount of 0 still produces a field 1
		/// record.
		/// </summary>
		private static void Write(global::Dice.Client.LocalDtos.XP instance, global::ProtoBuf.ProtoWriter dest)
		{global::Dice.Client.LocalDtos.XP actual = ((global::Dice.Client.LocalDtos.XP)instance);if(actual.GetType()!=typeof(global::Dice.Client.LocalDtos.XP)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Dice.Client.LocalDtos.XP), actual.GetType());
			{
				int val = instance.XpCount;
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(val, dest);
			}
			{
				global::System.DateTime val = instance.LastFetched;
				{
                    // The DateTime is written by BclHelpers as a nested value, which is why this
                    // field uses the length-delimited String wire type.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    BclHelpers.WriteDateTime(val, dest);
                }
			}
		}

		#endregion
		#region Dice.Client.LocalDtos.XP
		/// <summary>
		/// Decodes XP; if a field is repeated, each occurrence overwrites the previous value, so
		/// the last one wins.
		/// </summary>
		private static global::Dice.Client.LocalDtos.XP Read(global::Dice.Client.LocalDtos.XP instance, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
            while ((fieldNumber = source.ReadFieldHeader()) > 0)
            {
                switch (fieldNumber)
				{
					case 1: {
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.XP(), source);
						int val = source.ReadInt32();
						instance.XpCount = val;
					} break;
					case 2: {
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.XP(), source);
						// Reads the nested DateTime that the XP Write produced under field 2.
						global::System.DateTime val = BclHelpers.ReadDateTime(source);
						instance.LastFetched = val;
					} break;
					default:
						if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.XP(), source);
						source.SkipField();
						break;
				}
			}
			if(instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Dice.Client.LocalDtos.XP(), source);
			return instance;
		}

        /// <summary>
        /// Encodes PurchaseState as one field 1 record per entry of the purchase count map.
        /// </summary>
        private static void Write(PurchaseState instance, ProtoWriter dest) 
        { 
            var actual = ((PurchaseState)instance); 
            if (actual.GetType() != typeof(PurchaseState)) 
                TypeModel.ThrowUnexpectedSubtype(typeof(PurchaseState), actual.GetType()); 
            { 
                var namewcount = instance.StoreListingsPurchasedCounts;
                // A null map writes nothing; returning early is enough because this is the only
                // field.
                if (namewcount == null) return;

                var purchsd = (Dictionary<string,int>)namewcount;
                // An empty dictionary also writes no bytes, so on reading the property stays
                // whatever the new object starts with. Two entries produce two field 1 records in
                // the dictionary's enumeration order.
                foreach(var item in purchsd) {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    var token = ProtoWriter.StartSubItem(null, dest);
                    // The key/value pair overload writes the entry's key and value inside the
                    // sub-item framed around it.
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            } 
        }

        /// <summary>
        /// Decodes PurchaseState with the same map pattern as UserAttributes: entries are added to
        /// the existing dictionary, or to a new one that is then assigned.
        /// </summary>
        private static PurchaseState Read(PurchaseState instance, ProtoReader source) 
        { 
            int fieldNumber; 
            while ((fieldNumber = source.ReadFieldHeader()) > 0) 
            { 
                switch (fieldNumber) 
                { 
                    case 1: 
                        { 
                            if (instance == null) 
                                ProtoReader.NoteObject(instance = new PurchaseState(), source); 
                            var mapd = instance.StoreListingsPurchasedCounts; 
                            var oldmapd = mapd; 
                            if (mapd == null) mapd = new global::System.Collections.Generic.Dictionary<string, int>(); 
                            int field = source.FieldNumber; 
                            do 
                            { 
                                var pair = new KeyValuePair<global::System.String, global::System.Int32>(); 
                                SubItemToken token = ProtoReader.StartSubItem(source); 
                                // The pair overload fills the key and value; a key that appears
                                // twice throws when it is added to the dictionary.
                                pair = Read(pair, source); 
                                ProtoReader.EndSubItem(token, source); 
                                ((ICollection<KeyValuePair<global::System.String, global::System.Int32>>)mapd).Add(pair); 
                            } while (source.TryReadFieldHeader(field)); 
                            // Equal references mean the existing dictionary was filled in place,
                            // so no assignment is needed.
                            mapd = (oldmapd == mapd ? null : mapd); 
                            if (mapd != null) 
                                instance.StoreListingsPurchasedCounts = mapd; 
                        } 
                        break; 
                    default:
                        {
                            if (instance == null)
                                ProtoReader.NoteObject(instance = new PurchaseState(), source);
                            // Unknown fields are skipped so that extra fields in the input do not
                            // break decoding.
                            source.SkipField(); 
                        }
                        break; 
                } 
            } 
            // An empty message still returns a new object instead of null.
            if (instance == null) 
                ProtoReader.NoteObject(instance = new PurchaseState(), source); 
            return instance; 
        }

        #endregion
        #region TorneVik.Dice.Common.GetSettingsResponse
        /// <summary>
        /// Encodes GetSettingsResponse: three optional strings in fields 1 to 3 and an int in field
        /// 4.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GetSettingsResponse instance, ProtoBuf.ProtoWriter dest) 
        { 
            var actual = ((global::TorneVik.Dice.Common.GetSettingsResponse)instance); 
            if (actual.GetType() != typeof(global::TorneVik.Dice.Common.GetSettingsResponse)) 
                TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GetSettingsResponse), actual.GetType()); 
            { 
                string val = instance.TextYourTurn; 
                // A null string is left out, so after a round trip that property keeps the default
                // of a freshly created object.
                if (val != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.ProtoWriter.WriteString(val, dest); 
                } 
            } 
            { 
                string val = instance.EmailProvider; 
                if (val != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.ProtoWriter.WriteString(val, dest); 
                } 
            } 
            { 
                string val = instance.TextLogin; 
                if (val != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.ProtoWriter.WriteString(val, dest); 
                } 
            } 
            { 
                int val = instance.ABBrollinboxSessionThreshold; 
                    // The threshold is written even when it is 0, unlike the null-checked strings
                    // above.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest); 
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest); 
            } 
        }

        /// <summary>
        /// Decodes GetSettingsResponse; each case overwrites its property, so a repeated field
        /// keeps its last value.
        /// </summary>
        private static global::TorneVik.Dice.Common.GetSettingsResponse Read(global::TorneVik.Dice.Common.GetSettingsResponse instance, ProtoBuf.ProtoReader source) 
        { 
            int fieldNumber; 
            while ((fieldNumber = source.ReadFieldHeader()) > 0) 
            { 
                switch (fieldNumber) 
                { 
                    case 1: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.GetSettingsResponse(), source); 
                            string val = source.ReadString(); 
                            if (val != null) instance.TextYourTurn = val; 
                        } 
                        break; 
                    case 2: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.GetSettingsResponse(), source); 
                            string val = source.ReadString(); 
                            if (val != null) instance.EmailProvider = val; 
                        } 
                        break; 
                    case 3: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.GetSettingsResponse(), source); 
                            string val = source.ReadString(); 
                            if (val != null) instance.TextLogin = val; 
                        } 
                        break; 
                    case 4: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.GetSettingsResponse(), source); 
                            int val = source.ReadInt32(); 
                            // An absent field 4 leaves the threshold at the default of a new
                            // object.
                            instance.ABBrollinboxSessionThreshold = val; 
                        } 
                        break; 
                    default: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.GetSettingsResponse(), source); 
                            source.SkipField(); 
                        } 
                        break; 
                } 
            } 
            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.GetSettingsResponse(), source); 
            return instance; 
        }

        #endregion
        #region TorneVik.Common.Response`1
        /// <summary>
        /// Encodes the settings response envelope: Error, IsSuccess and Trace as fields 1 to 3,
        /// then the payload as field 101.
        /// </summary>
        private static void Write(global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse> instance, ProtoBuf.ProtoWriter dest) 
        { 
            var actual = ((global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>)instance); 
            if (actual.GetType() != typeof(global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>)) 
                TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>), actual.GetType()); 
            { 
                // The instance is cast to the non-generic Response type to reach the Error,
                // IsSuccess and Trace members.
                TorneVik.Common.Error subitem = ((global::TorneVik.Common.Response)instance).Error;
                if (subitem != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); 
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subitem, dest); 
                    // The matching Error overload writes the error's own fields inside this
                    // sub-item.
                    Write(subitem, dest); 
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest); 
                } 
            } 
            { 
                bool val = ((global::TorneVik.Common.Response)instance).IsSuccess; 
                    // IsSuccess is always written, so false appears on the wire as an explicit
                    // value.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); 
                    ProtoBuf.ProtoWriter.WriteBoolean(val, dest); 
            } 
            { 
                string val = ((global::TorneVik.Common.Response)instance).Trace; 
                if (val != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.ProtoWriter.WriteString(val, dest); 
                } 
            } 
            { 
                TorneVik.Dice.Common.GetSettingsResponse subitem = instance.Data; 
                if (subitem != null) 
                { 
                    // The payload uses field 101, a separate number from the envelope's fields 1
                    // to 3; the Read below must use the same number.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.String, dest); 
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subitem, dest); 
                    Write(subitem, dest); 
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest); 
                } 
            } 
        }

        /// <summary>
        /// Decodes the settings response envelope; nested Error and Data records are merged into
        /// any existing objects.
        /// </summary>
        private static global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse> Read(global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse> instance, ProtoBuf.ProtoReader source) 
        { 
            int fieldNumber; 
            while ((fieldNumber = source.ReadFieldHeader()) > 0) 
            {
                switch (fieldNumber) 
                { 
                    case 1: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>(), source);
                            // The current Error, possibly null, is passed to its Read so that an
                            // existing object is filled in place; a new one is created only when
                            // none exists.
                            TorneVik.Common.Error subitem = ((global::TorneVik.Common.Response)instance).Error;
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source); 
                            var val = Read(subitem, source); 
                            ProtoBuf.ProtoReader.EndSubItem(token, source); 
                            // The result is assigned only when the nested Read returned an object.
                            if (val != null) ((global::TorneVik.Common.Response)instance).Error = val; 
                        } 
                        break; 
                    case 2: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>(), source); 
                            ((global::TorneVik.Common.Response)instance).IsSuccess = source.ReadBoolean();
                        } 
                        break; 
                    case 3: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>(), source); 
                            string val = source.ReadString(); 
                            if (val != null) ((global::TorneVik.Common.Response)instance).Trace = val;
                        } 
                        break; 
                    case 101: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>(), source); 
                            // Same merge rule for the payload: an existing Data object is filled
                            // in place, otherwise the object returned from the nested Read is
                            // stored.
                            var subitem = instance.Data; 
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source); 
                            var val = Read(subitem, source); 
                            ProtoBuf.ProtoReader.EndSubItem(token, source); 
                            if (val != null) instance.Data  = val; 
                        } 
                        break; 
                    default: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>(), source); 
                            // Unknown fields in the envelope are skipped.
                            source.SkipField();
                        } 
                        break; 
                } 
            } 
            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Common.Response<TorneVik.Dice.Common.GetSettingsResponse>(), source); 
            return instance;
        }

        #endregion
        #region TorneVik.Dice.Common.BossChallengeDto
        /// <summary>
        /// Encodes BossChallengeDto fields 1 to 6; strings, nested objects and the nullable date
        /// are omitted when absent, while BossScore and Status are always written.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.BossChallengeDto instance, ProtoBuf.ProtoWriter dest) 
        { 
            var actual = ((global::TorneVik.Dice.Common.BossChallengeDto)instance); 
            if (actual.GetType() != typeof(global::TorneVik.Dice.Common.BossChallengeDto)) 
                TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.BossChallengeDto), actual.GetType()); 
            { 
                string val = instance.BossKey; 
                if (val != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.ProtoWriter.WriteString(val, dest); 
                } 
            } 
            { 
                // The entry fee is written as a length-delimited nested record through its own
                // Write overload.
                TorneVik.Common.LineItemAdjustmentDto subitem = instance.EntryFee; 
                if (subitem != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); 
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subitem, dest); 
                    Write(subitem, dest); 
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest); 
                } 
            } 
            { 
                int val = instance.BossScore; 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); 
                    ProtoBuf.ProtoWriter.WriteInt32(val, dest); 
            } 
            { 
                // Rewards follow the same nested-record pattern under field 4.
                TorneVik.Common.InventoryAdjustmentDto subitem = instance.Rewards; 
                if (subitem != null) 
                { 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(subitem, dest); 
                    Write(subitem, dest); 
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest); 
                } 
            } 
            { 
                global::System.Nullable<global::System.DateTime> nullval = instance.NextChallengeAvailable; 
                // The date is written only when it has a value; when the field is absent on
                // reading, NextChallengeAvailable keeps the value of a new object.
                if (nullval != null)
                { 
                    global::System.DateTime val = (global::System.DateTime) nullval; 
					{ 
                        ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest); 
                        ProtoBuf.BclHelpers.WriteDateTime(val, dest); 
                    } 
                } 
            } 
            { 
                global::TorneVik.Dice.Common.PvEGameStatus val = instance.Status; 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest); 
                    // Status values map to fixed wire numbers 0 to 8, not to enum
                    // ordinals. The read switch must use the same numbers, or saved statuses will
                    // decode as different values.
                    switch(val) 
                    { 
                        case global::TorneVik.Dice.Common.PvEGameStatus.Unknown:
                            ProtoBuf.ProtoWriter.WriteInt32(0, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.Available:
                            ProtoBuf.ProtoWriter.WriteInt32(1, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.InProgress:
                            ProtoBuf.ProtoWriter.WriteInt32(2, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.PlayerWon:
                            ProtoBuf.ProtoWriter.WriteInt32(3, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.PlayerLost:
                            ProtoBuf.ProtoWriter.WriteInt32(4, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.Win:
                            ProtoBuf.ProtoWriter.WriteInt32(5, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.Loss:
                            ProtoBuf.ProtoWriter.WriteInt32(6, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.Tie:
                            ProtoBuf.ProtoWriter.WriteInt32(7, dest); 
                            break; 
                        case global::TorneVik.Dice.Common.PvEGameStatus.TowerExpired:
                            ProtoBuf.ProtoWriter.WriteInt32(8, dest); 
                            break; 
                        default: 
                            // An enum value outside the mapped members throws instead of
                            // writing an unmapped number.
                            ProtoBuf.ProtoWriter.ThrowEnumException(dest, val); 
                            break; 
                    } 
            } 
        }

        /// <summary>
        /// Decodes BossChallengeDto; nested EntryFee and Rewards records are merged into existing
        /// objects, and the status goes through the fixed number mapping.
        /// </summary>
        private static global::TorneVik.Dice.Common.BossChallengeDto Read(global::TorneVik.Dice.Common.BossChallengeDto instance, ProtoBuf.ProtoReader source) 
        { 
            int fieldNumber; 
            while ((fieldNumber = source.ReadFieldHeader()) > 0) 
            { 
                switch (fieldNumber) 
                { 
                    case 1: 
                        { 
                            if (instance == null) 
                                global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            string val = source.ReadString(); 
                            if (val != null) instance.BossKey = val; 
                        } 
                        break; 
                    case 2: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            // The existing entry fee is passed in so its Read can fill it in place
                            // rather than replacing it.
                            TorneVik.Common.LineItemAdjustmentDto subitem = instance.EntryFee; 
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source); 
                            var val = Read(subitem, source); 
                            ProtoBuf.ProtoReader.EndSubItem(token, source); 
                            if (val != null) instance.EntryFee = val; 
                        } 
                        break; 
                    case 3: 
                        { 
                            if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            int val = source.ReadInt32(); 
                            instance.BossScore = val; 
                        } 
                        break; 
                    case 4: 
                        { 
                            if (instance == null) 
                                global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            // Same in-place merge for Rewards as for the entry fee.
                            TorneVik.Common.InventoryAdjustmentDto subitem = instance.Rewards; 
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source); 
                            var val = Read(subitem, source); 
                            ProtoBuf.ProtoReader.EndSubItem(token, source); 
                            if (val != null) instance.Rewards = val; 
                        } 
                        break; 
                    case 5: 
                        { 
                            if (instance == null) 
                                global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            { 
                                global::System.DateTime val; 
                                val = ProtoBuf.BclHelpers.ReadDateTime(source);
                                // Assigning the read DateTime gives the nullable property a value,
                                // so the presence of field 5 alone decides whether it has one.
                                instance.NextChallengeAvailable = val;
                            } 
                        } 
                        break; 
                    case 6: 
                        { 
                            if (instance == null) 
                                global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            // The raw wire number is read first and only then mapped to a status
                            // by the switch below.
                            int val = source.ReadInt32(); 
                            switch (val) 
                            { 
                                case 0:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.Unknown;
                                    break; 
                                case 1:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.Available;
                                    break; 
                                case 2:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.InProgress;
                                    break; 
                                case 3:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.PlayerWon;
                                    break; 
                                case 4:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.PlayerLost;
                                    break; 
                                case 5:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.Win;
                                    break; 
                                case 6:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.Loss;
                                    break; 
                                case 7:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.Tie;
                                    break; 
                                case 8:
                                    instance.Status = global::TorneVik.Dice.Common.PvEGameStatus.TowerExpired;
                                    break; 
                                default: 
                                    // A wire number other than 0 to 8 throws, so an
                                    // unexpected status from the server fails the whole read.
                                    source.ThrowEnumException(typeof(global::TorneVik.Dice.Common.PvEGameStatus), val); 
                                    break; 
                            } 
                        } 
                        break; 
                    default: 
                        { 
                            if (instance == null) 
                                global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
                            source.SkipField(); 
                        } 
                        break; 
                } 
            } 
            if (instance == null) 
                global::ProtoBuf.ProtoReader.NoteObject(instance = new global::TorneVik.Dice.Common.BossChallengeDto(), source); 
            return instance; 
        }

        #endregion
        #region TorneVik.Dice.Common.BossChallengeGameStatus
        /// <summary>
        /// Encodes BossChallengeGameStatus as field 1 holding a fixed wire number. The numbers skip
        /// values: NotFound is 0, WbLost 3, WbWon 4, Tie 5 and LimitReached 9, and the Read below
        /// must use the same table.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.BossChallengeGameStatus instance, ProtoBuf.ProtoWriter dest) 
        { 
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); 
            switch (instance) 
            { 
                case global::TorneVik.Dice.Common.BossChallengeGameStatus.NotFound:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest); 
                    break; 
                case global::TorneVik.Dice.Common.BossChallengeGameStatus.WbLost:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest); 
                    break; 
                case global::TorneVik.Dice.Common.BossChallengeGameStatus.WbWon:
                    ProtoBuf.ProtoWriter.WriteInt32(4, dest); 
                    break; 
                case global::TorneVik.Dice.Common.BossChallengeGameStatus.Tie:
                    ProtoBuf.ProtoWriter.WriteInt32(5, dest); 
                    break; 
                case global::TorneVik.Dice.Common.BossChallengeGameStatus.LimitReached:
                    ProtoBuf.ProtoWriter.WriteInt32(9, dest); 
                    break; 
                default: 
                    // A status outside these five members throws rather than writing an unmapped
                    // number.
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, instance); 
                    break; 
            } 
        }

        /// <summary>
        /// Decodes a single int32 into BossChallengeGameStatus by the same table as Write. Numbers
        /// without a member, such as 1, 2, 6, 7, 8 or anything above 9, throw; for example 4 gives
        /// WbWon.
        /// </summary>
        private static global::TorneVik.Dice.Common.BossChallengeGameStatus Read(global::TorneVik.Dice.Common.BossChallengeGameStatus instance, ProtoBuf.ProtoReader source) 
        { 
            int val = source.ReadInt32(); 
            switch (val) 
            { 
                case 0:
                    return global::TorneVik.Dice.Common.BossChallengeGameStatus.NotFound;
                case 3:
                    return global::TorneVik.Dice.Common.BossChallengeGameStatus.WbLost;
                case 4:
                    return global::TorneVik.Dice.Common.BossChallengeGameStatus.WbWon;
                case 5:
                    return global::TorneVik.Dice.Common.BossChallengeGameStatus.Tie;
                case 9:
                    return global::TorneVik.Dice.Common.BossChallengeGameStatus.LimitReached;
                default: 
                    source.ThrowEnumException(typeof(global::TorneVik.Dice.Common.BossChallengeGameStatus), val); 
                    // ThrowEnumException throws, so this return is only there to satisfy the
                    // method's return type.
                    return default(global::TorneVik.Dice.Common.BossChallengeGameStatus); 
            } 
        }

        #endregion
        #region TorneVik.Dice.Common.BossChallengeResponse
        /// <summary>
        /// Encodes BossChallengeResponse as one field 1 record per challenge, followed by the
        /// server time in field 2.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.BossChallengeResponse instance, ProtoBuf.ProtoWriter dest) 
        { 
            var actual = ((global::TorneVik.Dice.Common.BossChallengeResponse)instance); 
            if (actual.GetType() != typeof(global::TorneVik.Dice.Common.BossChallengeResponse)) 
                TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.BossChallengeResponse), actual.GetType()); 
            { 
                List<TorneVik.Dice.Common.BossChallengeDto> subitems = instance.BossChallenges; 
                if (subitems != null) 
                { 
                    // Challenges are written in list order, one record each; a null or empty list
                    // writes nothing for field 1.
                    foreach (var subitem in subitems) 
                    { 
                        ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest); 
                        var token = ProtoBuf.ProtoWriter.StartSubItem(subitem, dest); 
                        Write(subitem, dest); 
                        ProtoBuf.ProtoWriter.EndSubItem(token, dest); 
                    } 
                } 
            } 
            { 
                // The server time is always written, as a nested DateTime under the
                // length-delimited field 2.
                var val = instance.CurrentServerTime;
				{ 
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest); 
                    ProtoBuf.BclHelpers.WriteDateTime(val, dest); 
                } 
            } 
        }
        #endregion
        #endregion
    }
}

#pragma warning restore 1591, 0612

#endregion
