/*
 * Protobuf-net routines that turn do-over request, do-over state, do-over status and dice
 * commodity objects into protobuf fields and back, each routine keyed to fixed field numbers. Each
 * Write first rejects any runtime type other than the exact declared one, then emits fields in
 * ascending number order. Each Read loops over field headers, creating the target object on the
 * first field it meets and registering it with NoteObject. It assigns known fields, skips unknown
 * ones, and returns a non-null instance even for an empty message. Repeated int fields accept both
 * packed and unpacked encodings and append to any array the target already holds.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;

namespace Dice.Client
{
	public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Fills a do-over request from the reader. If the caller passes an existing instance,
		/// incoming fields overwrite its values instead of building a new object. Field 1 is the
		/// only one it recognises.
		/// </summary>
		private static TorneVik.Dice.Common.DoOverRequest Read(TorneVik.Dice.Common.DoOverRequest request, ProtoBuf.ProtoReader reader)
		{
			int field = default(int);
			// ReadFieldHeader returns 0 when the current message or sub-item has no more fields,
			// which ends the loop. Field numbers are always positive.
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
				case 1:
					// The object is created only when the first field arrives and is registered
					// with the reader before any member is assigned. A caller-supplied instance is
					// used as is.
					if ((object)request == null)
					{
						TorneVik.Dice.Common.DoOverRequest created = new TorneVik.Dice.Common.DoOverRequest();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						request = created;
					}
					{
						// If field 1 appears more than once, each read overwrites the last, so the
						// final occurrence wins.
						int bonusRollsSpent = (request.BonusRollsSpent = reader.ReadInt32());
					}
					// continue jumps straight to the next header so the unknown-field handling
					// below runs only for other field numbers.
					continue;
				}
				// Any field number other than 1 still forces creation of the object, so a message
				// carrying only unrecognised fields yields an instance rather than null.
				if ((object)request == null)
				{
					TorneVik.Dice.Common.DoOverRequest created = new TorneVik.Dice.Common.DoOverRequest();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					request = created;
				}
				// SkipField consumes the payload according to its wire type, leaving the reader at
				// the next header so unknown fields never break parsing.
				reader.SkipField();
			}
			// Reached with a null target when the message had zero fields and the caller passed
			// null. Creating the object here means the method never returns null.
			if ((object)request == null)
			{
				TorneVik.Dice.Common.DoOverRequest created = new TorneVik.Dice.Common.DoOverRequest();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				request = created;
			}
			return request;
		}

		/// <summary>
		/// Writes every member of a do-over state. Field numbers 1–3 and 8 are single ints, and 4–7
		/// are per-turn int arrays written unpacked.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.DoOverState state, ProtoBuf.ProtoWriter writer)
		{
			// The check compares exact types, so a subclass instance is rejected through
			// ThrowUnexpectedSubtype instead of being written as the base type and losing its
			// extra members.
			if ((object)((object)state).GetType() != typeof(TorneVik.Dice.Common.DoOverState))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DoOverState), ((object)state).GetType());
			}
			int gameLimit = state.GameLimit;
			// The scalar limits are written unconditionally, including when they are 0, so they
			// always appear on the wire.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(gameLimit, writer);
			int turnLimit = state.TurnLimit;
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(turnLimit, writer);
			int freeLimit = state.FreeLimit;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(freeLimit, writer);
			int[] paidUsedByTurn = state.PaidUsedByTurn;
			// A null array writes nothing, and an empty array also writes nothing. On reading,
			// both cases leave the target property untouched because no field-4 header ever
			// arrives.
			if (paidUsedByTurn != null)
			{
				// Each element gets its own header (unpacked form). For example, [2, 0, 1] becomes
				// three separate field-4 entries whose order matches the array order.
				foreach (int turnValue in paidUsedByTurn)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(turnValue, writer);
				}
			}
			int[] freeUsedByTurn = state.FreeUsedByTurn;
			if (freeUsedByTurn != null)
			{
				foreach (int turnValue in freeUsedByTurn)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(turnValue, writer);
				}
			}
			int[] bonusRollsUsedByTurn = state.BonusRollsUsedByTurn;
			if (bonusRollsUsedByTurn != null)
			{
				foreach (int turnValue in bonusRollsUsedByTurn)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(turnValue, writer);
				}
			}
			int[] bonusRollsSpentByTurn = state.BonusRollsSpentByTurn;
			if (bonusRollsSpentByTurn != null)
			{
				foreach (int turnValue in bonusRollsSpentByTurn)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(turnValue, writer);
				}
			}
			// GlobalFreeUsed goes last as field 8, after all four arrays. The Read below accepts
			// fields in any order anyway.
			int globalFreeUsed = state.GlobalFreeUsed;
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(globalFreeUsed, writer);
		}

		/// <summary>
		/// Fills a do-over state, merging into the passed instance if there is one. Scalar fields
		/// take the last value read, and array fields grow by appending.
		/// </summary>
		private static TorneVik.Dice.Common.DoOverState Read(TorneVik.Dice.Common.DoOverState state, ProtoBuf.ProtoReader reader)
		{
			int field = default(int);
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
				case 1:
				{
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					// Each occurrence of a scalar field overwrites the property, so a duplicated
					// field 1 keeps only its final value.
					int gameLimit = (state.GameLimit = reader.ReadInt32());
					break;
				}
				case 2:
				{
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					int turnLimit = (state.TurnLimit = reader.ReadInt32());
					break;
				}
				case 3:
				{
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					int freeLimit = (state.FreeLimit = reader.ReadInt32());
					break;
				}
				case 4:
				{
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					// The current array is captured first so new values are appended after it
					// rather than replacing it. This follows protobuf's rule that repeated fields
					// concatenate when messages merge.
					int[] paidUsedByTurn = state.PaidUsedByTurn;
					List<int> values = new List<int>();
					// A Variant wire type means unpacked values. The first value belongs to the
					// header already read, and TryReadFieldHeader keeps consuming values only
					// while the next header carries the same field number.
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int fieldNumber = reader.FieldNumber;
						do
						{
							values.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						// A String wire type means the packed form: one length-delimited block of
						// varints. Values are read until HasSubValue reports the block exhausted,
						// and EndSubItem must follow to restore the outer message position.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							values.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					// Worked example: an existing [1, 2] plus newly read [3] gives existingCount
					// 2, a merged length of 3, and the result [1, 2, 3]. With a null existing
					// array, existingCount is 0 and merged holds only the new values.
					int existingCount = paidUsedByTurn?.Length ?? 0;
					int[] merged = new int[existingCount + values.Count];
					// CopyTo is skipped when there is nothing to copy, which also avoids
					// dereferencing a null array.
					if (existingCount != 0)
					{
						paidUsedByTurn.CopyTo(merged, 0);
					}
					values.CopyTo(merged, existingCount);
					// merged was just allocated, so this test always passes and the property is
					// always replaced by the combined array.
					if ((object)merged != null)
					{
						int[] paidUsedByTurn2 = (state.PaidUsedByTurn = merged);
					}
					// continue, like break in the scalar cases, returns to the header loop. Either
					// way the next field header is read.
					continue;
				}
				case 5:
				{
					// Field 5 uses the same append-and-merge steps as field 4, applied to
					// FreeUsedByTurn.
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					int[] freeUsedByTurn = state.FreeUsedByTurn;
					List<int> values = new List<int>();
					// Both encodings are accepted here too, so a writer that packs this field is
					// read as correctly as the unpacked form Write produces.
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int fieldNumber = reader.FieldNumber;
						do
						{
							values.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							values.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					// Existing entries stay in front and new values follow. For example, [] plus
					// [4, 5] gives [4, 5].
					int existingCount = freeUsedByTurn?.Length ?? 0;
					int[] merged = new int[existingCount + values.Count];
					if (existingCount != 0)
					{
						freeUsedByTurn.CopyTo(merged, 0);
					}
					values.CopyTo(merged, existingCount);
					if ((object)merged != null)
					{
						int[] freeUsedByTurn2 = (state.FreeUsedByTurn = merged);
					}
					continue;
				}
				case 6:
				{
					// Field 6 targets BonusRollsUsedByTurn with identical merge behaviour. A
					// separate run of field-6 headers later in the message appends again.
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					int[] bonusRollsUsedByTurn = state.BonusRollsUsedByTurn;
					List<int> values = new List<int>();
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int fieldNumber = reader.FieldNumber;
						do
						{
							values.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							values.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					// The new array length is the old length plus the number of values read in
					// this run, so every run of the field contributes to the total.
					int existingCount = bonusRollsUsedByTurn?.Length ?? 0;
					int[] merged = new int[existingCount + values.Count];
					if (existingCount != 0)
					{
						bonusRollsUsedByTurn.CopyTo(merged, 0);
					}
					values.CopyTo(merged, existingCount);
					if ((object)merged != null)
					{
						int[] bonusRollsUsedByTurn2 = (state.BonusRollsUsedByTurn = merged);
					}
					continue;
				}
				case 7:
				{
					// Field 7 targets BonusRollsSpentByTurn. Its values are read as 32-bit ints in
					// both encodings.
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					int[] bonusRollsSpentByTurn = state.BonusRollsSpentByTurn;
					List<int> values = new List<int>();
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int fieldNumber = reader.FieldNumber;
						do
						{
							values.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							values.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
					// With an existing [1] and a packed block holding [0, 2], the result is [1, 0,
					// 2].
					int existingCount = bonusRollsSpentByTurn?.Length ?? 0;
					int[] merged = new int[existingCount + values.Count];
					if (existingCount != 0)
					{
						bonusRollsSpentByTurn.CopyTo(merged, 0);
					}
					values.CopyTo(merged, existingCount);
					if ((object)merged != null)
					{
						int[] bonusRollsSpentByTurn2 = (state.BonusRollsSpentByTurn = merged);
					}
					continue;
				}
				case 8:
				{
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					// Field 8 is a single value, so a later duplicate overwrites it.
					int globalFreeUsed = (state.GlobalFreeUsed = reader.ReadInt32());
					break;
				}
				// Unknown field numbers, including any beyond 8, are created-for and then skipped,
				// so the state still comes back even if every field was unrecognised.
				default:
					if ((object)state == null)
					{
						TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						state = created;
					}
					reader.SkipField();
					continue;
				}
			}
			// Covers an empty message with a null target, guaranteeing a non-null result.
			if ((object)state == null)
			{
				TorneVik.Dice.Common.DoOverState created = new TorneVik.Dice.Common.DoOverState();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				state = created;
			}
			return state;
		}

		/// <summary>
		/// Writes a do-over status. The two string keys are optional fields 1 and 2, and the four
		/// counts and the flag (fields 3–7) are always written.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.DoOverStatusModel model, ProtoBuf.ProtoWriter writer)
		{
			if ((object)((object)model).GetType() != typeof(TorneVik.Dice.Common.DoOverStatusModel))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DoOverStatusModel), ((object)model).GetType());
			}
			// A null string is omitted entirely rather than written as an empty string. On
			// reading, the property then keeps whatever value the object already had.
			string costCommodityCategoryKey = model.CostCommodityCategoryKey;
			if (costCommodityCategoryKey != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(costCommodityCategoryKey, writer);
			}
			string costCommodityKey = model.CostCommodityKey;
			if (costCommodityKey != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(costCommodityKey, writer);
			}
			// Cost and the availability counts are written even when they are 0, so a reader
			// always receives them.
			int cost = model.Cost;
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(cost, writer);
			int numberAvailable = model.NumberAvailable;
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(numberAvailable, writer);
			int freeNumberAvailable = model.FreeNumberAvailable;
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(freeNumberAvailable, writer);
			int numberRemainingInGame = model.NumberRemainingInGame;
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(numberRemainingInGame, writer);
			// The bool is written as a varint via WriteBoolean under field 7.
			bool hasGlobalFreeDoOver = model.HasGlobalFreeDoOver;
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(hasGlobalFreeDoOver, writer);
		}

		/// <summary>
		/// Fills a do-over status, merging into the passed instance if present. Later duplicates
		/// overwrite earlier ones for every field.
		/// </summary>
		private static TorneVik.Dice.Common.DoOverStatusModel Read(TorneVik.Dice.Common.DoOverStatusModel model, ProtoBuf.ProtoReader reader)
		{
			int field = default(int);
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
				case 1:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					// The string is assigned only when ReadString returns non-null, so a null
					// result never clears an existing key.
					string costCommodityCategoryKey = reader.ReadString();
					if (costCommodityCategoryKey != null)
					{
						model.CostCommodityCategoryKey = costCommodityCategoryKey;
					}
					break;
				}
				case 2:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					string costCommodityKey = reader.ReadString();
					if (costCommodityKey != null)
					{
						model.CostCommodityKey = costCommodityKey;
					}
					break;
				}
				case 3:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					// Cost is read as a 32-bit varint, matching the WriteInt32 used in Write.
					int cost = (model.Cost = reader.ReadInt32());
					break;
				}
				case 4:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					int numberAvailable = (model.NumberAvailable = reader.ReadInt32());
					break;
				}
				case 5:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					int freeNumberAvailable = (model.FreeNumberAvailable = reader.ReadInt32());
					break;
				}
				case 6:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					int numberRemainingInGame = (model.NumberRemainingInGame = reader.ReadInt32());
					break;
				}
				case 7:
				{
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					// ReadBoolean mirrors the WriteBoolean used for field 7.
					bool hasGlobalFreeDoOver = (model.HasGlobalFreeDoOver = reader.ReadBoolean());
					break;
				}
				// Unknown fields are skipped after the object is ensured, keeping the result
				// non-null.
				default:
					if ((object)model == null)
					{
						TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						model = created;
					}
					reader.SkipField();
					continue;
				}
			}
			// An empty message with no target produces a fresh default status.
			if ((object)model == null)
			{
				TorneVik.Dice.Common.DoOverStatusModel created = new TorneVik.Dice.Common.DoOverStatusModel();
				ProtoBuf.ProtoReader.NoteObject(created, reader);
				model = created;
			}
			return model;
		}

		/// <summary>
		/// Writes a dice commodity. Members reached through the base CommodityDto use fields 1–8,
		/// and the dice-specific members use fields 101–118 so the two number ranges do not
		/// overlap. Nullable and reference members are written only when they hold a value.
		/// </summary>
		private static void Write(TorneVik.Dice.Common.DiceCommodityDto dto, ProtoBuf.ProtoWriter writer)
		{
			if ((object)((object)dto).GetType() != typeof(TorneVik.Dice.Common.DiceCommodityDto))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceCommodityDto), ((object)dto).GetType());
			}
			// The casts read the members declared on the base CommodityDto type.
			string key = ((CommodityDto)dto).Key;
			if (key != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(key, writer);
			}
			string categoryKey = ((CommodityDto)dto).CategoryKey;
			if (categoryKey != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(categoryKey, writer);
			}
			string name = ((CommodityDto)dto).Name;
			if (name != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(name, writer);
			}
			// Nullable ints are written only when HasValue is true, so null is sent as an absent
			// field and is distinguishable from 0. GetValueOrDefault inside the check just yields
			// the held value.
			int? cap = ((CommodityDto)dto).Cap;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			// The local cap is reused for each later int? member. Each use reassigns it before
			// testing, so no earlier value carries over.
			cap = ((CommodityDto)dto).RechargeAmount;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			// The optional TimeSpan is written under wire type String because
			// BclHelpers.WriteTimeSpan encodes it as a length-delimited sub-message, not as a
			// plain varint.
			TimeSpan? rechargeTime = ((CommodityDto)dto).RechargeTime;
			if (rechargeTime.HasValue)
			{
				TimeSpan timeSpanValue = rechargeTime.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
				ProtoBuf.BclHelpers.WriteTimeSpan(timeSpanValue, writer);
			}
			string capIncreaseCommodityKey = ((CommodityDto)dto).CapIncreaseCommodityKey;
			if (capIncreaseCommodityKey != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(capIncreaseCommodityKey, writer);
			}
			// IsExternal is a plain bool and is always written, unlike the optional members around
			// it.
			bool isExternal = ((CommodityDto)dto).IsExternal;
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(isExternal, writer);
			// The local unknownScratcher is reused below for every bool? member (HasVFX,
			// HasOutlineColor, HasOutlineImage), each reassigned before its HasValue test.
			bool? unknownScratcher = dto.UnknownScratcher;
			if (unknownScratcher.HasValue)
			{
				bool boolValue = unknownScratcher.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
			}
			// Fields 102 onward continue in ascending order for the dice-specific members, each
			// optional int skipped when null.
			cap = dto.FeaturePriority;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(102, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			cap = dto.Rarity;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(103, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			// Optional string members, here and through field 118, are skipped when null, like the
			// base-type strings.
			string frameName = dto.FrameName;
			if (frameName != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(104, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(frameName, writer);
			}
			cap = dto.FrameLevel;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(105, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			cap = dto.StoreRarity;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(106, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			string pluralName = dto.PluralName;
			if (pluralName != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(107, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(pluralName, writer);
			}
			unknownScratcher = dto.HasVFX;
			if (unknownScratcher.HasValue)
			{
				bool boolValue = unknownScratcher.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(108, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
			}
			cap = dto.VFXColor;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(109, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			cap = dto.VFXEmissionRate;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(110, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			unknownScratcher = dto.HasOutlineColor;
			if (unknownScratcher.HasValue)
			{
				bool boolValue = unknownScratcher.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(111, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
			}
			unknownScratcher = dto.HasOutlineImage;
			if (unknownScratcher.HasValue)
			{
				bool boolValue = unknownScratcher.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(112, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(boolValue, writer);
			}
			string topOutlineColor = dto.TopOutlineColor;
			if (topOutlineColor != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(113, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(topOutlineColor, writer);
			}
			string bottomOutlineColor = dto.BottomOutlineColor;
			if (bottomOutlineColor != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(114, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(bottomOutlineColor, writer);
			}
			string vfxBundleName = dto.VfxBundleName;
			if (vfxBundleName != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(115, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(vfxBundleName, writer);
			}
			// Value is another int? and is written as field 116 only when present.
			cap = dto.Value;
			if (cap.HasValue)
			{
				int intValue = cap.GetValueOrDefault();
				ProtoBuf.ProtoWriter.WriteFieldHeader(116, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(intValue, writer);
			}
			string checkmarkColor = dto.CheckmarkColor;
			if (checkmarkColor != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(117, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(checkmarkColor, writer);
			}
			// OutlineImageBundleName is the last field written, as field 118. Nothing is written
			// after it, so the message ends here.
			string outlineImageBundleName = dto.OutlineImageBundleName;
			if (outlineImageBundleName != null)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(118, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(outlineImageBundleName, writer);
			}
		}
	}
}
