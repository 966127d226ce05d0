/*
 * Converts the dice game's reward, game-state and create-game request objects to and from the
 * protobuf wire format, using protobuf-net's low-level ProtoWriter and ProtoReader. Each type has
 * a Write overload and a Read overload. Write emits field headers and values in ascending
 * field-number order. Read loops over incoming headers, dispatches on the field number and skips
 * numbers it does not know. Nested items such as reward entries and roll-map entries go through
 * sibling Write/Read overloads wrapped in sub-item tokens, so every start call must be paired with
 * its end call. Reads merge into the instance passed in, create one only when it is null, and
 * append to existing collections rather than replace them.
 */
namespace Dice.Client
{
	using global::System;
	
	public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Serializes a BaseEndGameRewardDto: each reward entry becomes field 1 as a
		/// length-delimited sub-message, then the inbox id string follows as field 2 when it is
		/// set.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.BaseEndGameRewardDto value, global::ProtoBuf.ProtoWriter writer)
		{
			// Only the exact type is accepted; an object whose runtime type differs, such as any
			// subclass, makes the writer throw instead of being written with this field layout.
			if (value.GetType() != typeof(global::TorneVik.Dice.Common.BaseEndGameRewardDto)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.BaseEndGameRewardDto), value.GetType());
			
			// A null Rewards list writes nothing for field 1, and so does an empty list, so after
			// a round trip both show up as no entries at all.
			if (value.Rewards != null)
			{
				global::System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> tail = value.Rewards;
				if (tail != null)
				{
				
					foreach (global::TorneVik.Common.GrantedLineItemAdjustmentDto tmp in tail)
					{
						// Each element gets its own header with field number 1, so the list goes
						// out unpacked as repeated entries, which is the form Read collects with
						// TryReadFieldHeader.
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						// StartSubItem opens a length-prefixed block and EndSubItem must close it
						// after the nested Write; skipping either call breaks the framing of
						// everything written after it.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
						Write(tmp, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
					}
					
				}
			}
			
			// Omitted when null, so reading a message without field 2 leaves RewardInboxId at
			// whatever the target instance already held.
			if (value.RewardInboxId != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(value.RewardInboxId, writer);
			}
		}
		
		/// <summary>
		/// Reads fields until ReadFieldHeader returns 0 at the end of the message or sub-message.
		/// value may be an existing instance to merge into. It is constructed only when first
		/// needed, or at the end if no fields arrived, so the result is never null.
		/// </summary>
		private static global::TorneVik.Dice.Common.BaseEndGameRewardDto Read(global::TorneVik.Dice.Common.BaseEndGameRewardDto value, global::ProtoBuf.ProtoReader reader)
		{
		    int fieldNumber;
		    while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber) {
		        case 1:
		            // NoteObject registers the freshly created instance with the reader right
		            // after construction, before any nested item is read into it.
		            if(value == null) { value = new global::TorneVik.Dice.Common.BaseEndGameRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            {
		                // An existing Rewards list is reused and new entries are appended to it; a
		                // newly made list is attached to value only after the loop, as tracked by
		                // found.
		                global::System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> tmp = value.Rewards;
		                bool found = tmp != null;
		                if (!found) tmp = new global::System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto>();
		                int field = reader.FieldNumber;
		                // Consumes a run of consecutive entries with the same field number in one
		                // pass. TryReadFieldHeader advances only when the next header matches, and
		                // otherwise the outer loop handles that header. For example, three field-1
		                // headers in a row add three items here.
		                do {
		                    global::System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto> tail = tmp;
		                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
		                    // Passing null makes the nested Read build a fresh item for every
		                    // element instead of merging into an earlier one.
		                    global::TorneVik.Common.GrantedLineItemAdjustmentDto newItem = Read((global::TorneVik.Common.GrantedLineItemAdjustmentDto)null, reader);
		                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
		                    tail.Add(newItem);
		                } while (reader.TryReadFieldHeader(field));
		                if (!found) value.Rewards = tmp;
		            }
		            break;
		        case 2:
		            if(value == null) { value = new global::TorneVik.Dice.Common.BaseEndGameRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            string rewards__reward_inbox_id = reader.ReadString();
		            if(rewards__reward_inbox_id != null) value.RewardInboxId = rewards__reward_inbox_id;
		            break;
		        default:
		            if(value == null) { value = new global::TorneVik.Dice.Common.BaseEndGameRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            // Unknown field numbers are skipped, so messages that carry extra fields still
		            // deserialize into the known members.
		            reader.SkipField();
		            break;
		    }
				// Empty input still yields a new, empty instance rather than null.
				if(value == null) { value = new global::TorneVik.Dice.Common.BaseEndGameRewardDto(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
				return value;
		}
		/// <summary>
		/// Serializes ClientGameState in field order 1 to 11. Scalar fields (turn count, the flags,
		/// move) are always written, even when zero or false. Arrays, bytes, strings and the
		/// dictionary are written only when non-null.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.ClientGameState value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::TorneVik.Dice.Common.ClientGameState)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.ClientGameState), value.GetType());
			
			int tail = value.TurnCount;
			// Written as an Int32 varint; under protobuf varint rules a negative number takes ten
			// bytes.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(tail, writer);
			
			if (value.RollDice != null)
			{
				global::System.Boolean[] tail0 = value.RollDice;
				if (tail0 != null)
				{
				
					// Booleans are emitted unpacked, one header per element; Read accepts this
					// form as well as the packed form.
					foreach (bool tmp in tail0)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
						global::ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
					}
					
				}
			}
			
			if (value.Timestamp != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				// WriteBytes emits the raw bytes with a length prefix; their content is not
				// interpreted here.
				global::ProtoBuf.ProtoWriter.WriteBytes(value.Timestamp, writer);
			}
			
			bool tail1 = value.TurnOver;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tail1, writer);
			
			if (value.LastPlayed != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(value.LastPlayed, writer);
			}
			
			if (value.CurrentTurn != null)
			{
				global::System.Int32[] arr = value.CurrentTurn;
				if (arr != null)
				{
				
					// CurrentTurn entries go out as field 6, one header each, keeping the array's
					// order.
					foreach (int tmp in arr)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
						global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
					}
				}
			}
			
			int tail2 = value.Move;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(tail2, writer);
			
			bool tail3 = value.GameOver;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tail3, writer);
			
			if (value.GameBoard != null)
			{
				global::System.Int32[] arr = value.GameBoard;
				if (arr != null)
				{
				
					// GameBoard follows the same scheme under field 9; the cells keep their array
					// order.
					foreach (int tmp in arr)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
						global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
					}
				}
			}
			
			bool tail4 = value.NeedsToPlay;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tail4, writer);
			
			if (value.RollsContainer != null)
			{
				global::System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>> dict = value.RollsContainer;
				if (dict != null)
				{
				
					// Each dictionary pair becomes its own field-11 sub-message, written by the
					// key-value overload. The Dictionary's enumeration order decides the order of
					// entries on the wire.
					foreach (global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>> tmp in dict)
					{
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
						Write(tmp, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
					}
					
				}
			}
		}
		
		/// <summary>
		/// Merging reader for ClientGameState. Scalar fields overwrite the current values, repeated
		/// fields 2, 6 and 9 append to the arrays already on value, and field 11 adds into the
		/// existing dictionary.
		/// </summary>
		private static global::TorneVik.Dice.Common.ClientGameState Read(global::TorneVik.Dice.Common.ClientGameState value, global::ProtoBuf.ProtoReader reader)
		{
			int num;
		    while ((num = reader.ReadFieldHeader()) > 0) switch (num) {
		        case 1:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            value.TurnCount = reader.ReadInt32();
		            break;
		        case 2:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            global::System.Boolean[] tmp0 = value.RollDice;
		            global::System.Collections.Generic.List<bool> lst0 = new global::System.Collections.Generic.List<bool>();
		            // WireType String marks the packed form: one length-delimited block of
		            // varints, read until the block is used up. Otherwise each value arrived with
		            // its own header (unpacked), and consecutive ones are gathered by
		            // TryReadFieldHeader.
		            if(reader.WireType == ProtoBuf.WireType.String)
		            {
		                var tok = ProtoBuf.ProtoReader.StartSubItem(reader);
		                while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
		                    lst0.Add(reader.ReadBoolean());
		                ProtoBuf.ProtoReader.EndSubItem(tok, reader);
		            }
		            else
		            {
		                int field = reader.FieldNumber;
		                do {
		                    lst0.Add(reader.ReadBoolean());
		                } while (reader.TryReadFieldHeader(field));
		            }
		            // Arrays cannot grow, so a new array is built with the old length plus the new
		            // count. For example, existing [true,false] plus three incoming values gives
		            // length 5, with the old values copied to 0–1 and the new ones to 2–4.
		            global::System.Boolean[] oldArr0 = tmp0;
		            int oldLen0 = oldArr0 == null ? 0 :oldArr0.Length;
		            tmp0 =  new global::System.Boolean[oldLen0 + lst0.Count];
		            if (oldLen0 != 0) oldArr0.CopyTo(tmp0, 0);
		            lst0.CopyTo(tmp0, oldLen0);
		            if(tmp0 != null) value.RollDice = tmp0;
		            break;
		        case 3:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            // AppendBytes extends any bytes already in Timestamp instead of replacing
		            // them, so repeated field-3 occurrences are concatenated.
		            byte[] timestamp = ProtoBuf.ProtoReader.AppendBytes(value.Timestamp, reader);
		            if(timestamp != null) value.Timestamp = timestamp;
		            break;
		        case 4:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            value.TurnOver = reader.ReadBoolean();
		            break;
		        case 5:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            string last_played = reader.ReadString();
		            if(last_played != null) value.LastPlayed = last_played;
		            break;
		        case 6:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            global::System.Int32[] tmp1 = value.CurrentTurn;
		            global::System.Collections.Generic.List<int> lst1 = new global::System.Collections.Generic.List<int>();
		            // Same packed/unpacked handling as field 2, here for Int32 values.
		            if(reader.WireType == ProtoBuf.WireType.String)
		            {
		                var tok = ProtoBuf.ProtoReader.StartSubItem(reader);
		                while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
		                    lst1.Add(reader.ReadInt32());
		                ProtoBuf.ProtoReader.EndSubItem(tok, reader);
		            }
		            else
		            {
		                int field = reader.FieldNumber;
		                do {
		                    lst1.Add(reader.ReadInt32());
		                } while (reader.TryReadFieldHeader(field));
		            }
		            // Extends CurrentTurn the same way RollDice is extended: an existing length of
		            // 2 plus 4 values read gives a 6-element array.
		            global::System.Int32[] oldArr1 = tmp1;
		            int oldLen1 = oldArr1 == null ? 0 :oldArr1.Length;
		            tmp1 =  new global::System.Int32[oldLen1 + lst1.Count];
		            if (oldLen1 != 0) oldArr1.CopyTo(tmp1, 0);
		            lst1.CopyTo(tmp1, oldLen1);
		            if(tmp1 != null) value.CurrentTurn = tmp1;
		            break;
		        case 7:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            value.Move = reader.ReadInt32();
		            break;
		        case 8:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            value.GameOver = reader.ReadBoolean();
		            break;
		        case 9:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            // GameBoard uses the identical append scheme under field 9; a board sent in
		            // several chunks is joined in arrival order.
		            global::System.Int32[] tmp2 = value.GameBoard;
		            global::System.Collections.Generic.List<int> lst2 = new global::System.Collections.Generic.List<int>();
		            if(reader.WireType == ProtoBuf.WireType.String)
		            {
		                var tok = ProtoBuf.ProtoReader.StartSubItem(reader);
		                while (ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
		                    lst2.Add(reader.ReadInt32());
		                ProtoBuf.ProtoReader.EndSubItem(tok, reader);
		            }
		            else
		            {
		                int field = reader.FieldNumber;
		                do {
		                    lst2.Add(reader.ReadInt32());
		                } while (reader.TryReadFieldHeader(field));
		            }
		            global::System.Int32[] oldArr2 = tmp2;
		            int oldLen2 = oldArr2 == null ? 0 :oldArr2.Length;
		            tmp2 =  new global::System.Int32[oldLen2 + lst2.Count];
		            if (oldLen2 != 0) oldArr2.CopyTo(tmp2, 0);
		            lst2.CopyTo(tmp2, oldLen2);
		            if(tmp2 != null) value.GameBoard = tmp2;
		            break;
		        case 10:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            value.NeedsToPlay = reader.ReadBoolean();
		            break;
		        case 11:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            global::System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>> tmp3 = value.RollsContainer;
		            global::System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>> newItem3 = tmp3;
		            
		            // Reuses the existing dictionary when there is one, so entries merge into it;
		            // a new one is attached only if none existed.
		            if (newItem3 == null) newItem3 = new global::System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>>();
		            int field3 = reader.FieldNumber;
		            do {
		                global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>>> dict3 = newItem3; 
		                global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>> kv3 = default(global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>>);
		                global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
		                // Each entry is read from a default pair by the key-value overload,
		                // bounded by its own sub-item token.
		                global::System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>> tmp3_0 = Read(kv3, reader);
		                ProtoBuf.ProtoReader.EndSubItem(token3, reader);
		                // Adding through ICollection throws ArgumentException when the key is
		                // already present. A key that repeats in the input, or that already exists
		                // in a reused dictionary, therefore aborts the read.
		                dict3.Add(tmp3_0);
		            } while (reader.TryReadFieldHeader(field3));
		            // Assignment happens only when a new dictionary was created; an existing one
		            // was filled in place.
		            if (newItem3 != tmp3) value.RollsContainer = newItem3;
		            break;
		        default:
		            if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            reader.SkipField();
		            break;
			}
			if(value == null) { value = new TorneVik.Dice.Common.ClientGameState(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
			return value;
		}
		/// <summary>
		/// Serializes the base create-game request: StartContext as field 1 only when it has a
		/// value, then DoNotLoadMessages as field 2 every time.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.DiceCreateGameRequestBase value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::TorneVik.Dice.Common.DiceCreateGameRequestBase)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceCreateGameRequestBase), value.GetType());
			
			if (value.StartContext != null)
			{
				// .Value is reached only after the null check above, so an unset StartContext
				// leaves field 1 off the wire entirely.
				int tmp = value.StartContext.Value;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
			}
			
			bool tail = value.DoNotLoadMessages;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tail, writer);
		}
		
		/// <summary>
		/// Reads the base request. An absent field 1 leaves StartContext unchanged (null on a fresh
		/// instance), and any field-1 value, including 0, makes it non-null.
		/// </summary>
		private static global::TorneVik.Dice.Common.DiceCreateGameRequestBase Read(global::TorneVik.Dice.Common.DiceCreateGameRequestBase value, global::ProtoBuf.ProtoReader reader)
		{
			int num;
		    while ((num = reader.ReadFieldHeader()) > 0)
		        switch (num) {
		            case 1:
		                if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreateGameRequestBase(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		                int? tmp = reader.ReadInt32();
		                value.StartContext = tmp;
		                break;
		            case 2:
		                if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreateGameRequestBase(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		                bool tail = reader.ReadBoolean();
		                value.DoNotLoadMessages = tail;
		                break;
		            default:
		                if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreateGameRequestBase(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		                reader.SkipField(); break;
		        }
		    
			if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreateGameRequestBase(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
			return value;
		}
		/// <summary>
		/// Writes the phantom-game request with the same fields 1 and 2 as the base request, plus
		/// its own fields from 201 up: the user type enum, the phantom user id string and the
		/// ranked context string.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest), value.GetType());
			
			if (value.StartContext != null)
			{
				int tmp = value.StartContext.Value;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
			}
			
			bool tail = value.DoNotLoadMessages;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tail, writer);
			
			// The enum is written as its underlying int and is always emitted, so even a default
			// value appears as field 201.
			global::TorneVik.Common.PhantomUserType tail0 = value.PhantomUserType;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(201, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32((int)tail0, writer);
			
			if (value.PhantomUserId != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(202, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(value.PhantomUserId, writer);
			}
			
			if (value.RankedContext != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(203, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(value.RankedContext, writer);
			}
		}
		
		/// <summary>
		/// Fields 1 and 2 decode exactly as in the base request read; fields 201 to 203 fill the
		/// phantom-specific members.
		/// </summary>
		private static global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest Read(global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest value, global::ProtoBuf.ProtoReader reader)
		{
			int num;
		    while ((num = reader.ReadFieldHeader()) > 0) switch (num) {
		        case 1:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            int? tmp = reader.ReadInt32();
		            value.StartContext = tmp;
		            break;
		        case 2:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            bool tail = reader.ReadBoolean();
		            value.DoNotLoadMessages = tail;
		            break;
		        case 201:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            // The int is cast straight to the enum, so a number with no named member is
		            // stored as it is rather than rejected.
		            TorneVik.Common.PhantomUserType tail0 = (global::TorneVik.Common.PhantomUserType)reader.ReadInt32();
		            value.PhantomUserType = tail0;
		            break;
		        case 202:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            string phantom_user_id = reader.ReadString();
		            if(phantom_user_id != null) value.PhantomUserId = phantom_user_id;
		            break;
		        case 203:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            string ranked_context = reader.ReadString();
		            if(ranked_context != null) value.RankedContext = ranked_context;
		            break;
		        default:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            reader.SkipField();
		            break;
		    }
				if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePhantomGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
				return value;
		}
		/// <summary>
		/// PvP variant: fields 1 and 2 as in the base request, the opponent name string at 201, the
		/// nullable opponent user id at 202 (a varint, written only when set) and the ranked
		/// context at 203.
		/// </summary>
		private static void Write(global::TorneVik.Dice.Common.DiceCreatePvPGameRequest value, global::ProtoBuf.ProtoWriter writer)
		{
			if (value.GetType() != typeof(global::TorneVik.Dice.Common.DiceCreatePvPGameRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceCreatePvPGameRequest), value.GetType());
			
			if (value.StartContext != null)
			{
				int tmp = value.StartContext.Value;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
			}
			
			bool tail = value.DoNotLoadMessages;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(tail, writer);
			
			if (value.OpponentName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(201, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(value.OpponentName, writer);
			}
			
			if (value.OpponentUserId != null)
			{
				// Field 202 is a varint here while the phantom request uses 202 for a string, so
				// the two payloads cannot be read with each other's layout despite sharing field
				// numbers.
				int tmp = value.OpponentUserId.Value;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(202, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
			}
			
			if (value.RankedContext != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(203, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(value.RankedContext, writer);
			}
		}
		
		/// <summary>
		/// Reads the PvP request with the same merge-and-skip pattern; fields 201 and 203 keep the
		/// current strings when absent.
		/// </summary>
		private static global::TorneVik.Dice.Common.DiceCreatePvPGameRequest Read(global::TorneVik.Dice.Common.DiceCreatePvPGameRequest value, global::ProtoBuf.ProtoReader reader)
		{
			int fieldNumber;
		    while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber) {
		        case 1:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            int? tmp = reader.ReadInt32();
		            value.StartContext = tmp;
		            break;
		        case 2:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            bool tail = reader.ReadBoolean();
		            value.DoNotLoadMessages = tail;
		            break;
		        case 201:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            string opponent_name = reader.ReadString();
		            if(opponent_name != null) value.OpponentName = opponent_name;
		            break;
		        case 202:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            // Any received field 202 makes OpponentUserId non-null, even when the value is
		            // 0.
		            int? tmp0 = reader.ReadInt32();
		            value.OpponentUserId = tmp0;
		            break;
		        case 203:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            string ranked_context = reader.ReadString();
		            if(ranked_context != null) value.RankedContext = ranked_context;
		            break;
		        default:
		            if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
		            reader.SkipField();
		            break;
		    }
				// A message with no fields still returns a fresh PvP request, with the opponent
				// members left unset.
				if(value == null) { value = new global::TorneVik.Dice.Common.DiceCreatePvPGameRequest(); ProtoBuf.ProtoReader.NoteObject(value, reader); }
				return value;
		}
		
	}
	
}
