/*
 * Reads and writes the tree-climb payloads (the acknowledge response, its generic Response
 * wrapper, the tree DTO and its fixed rewards) directly against protobuf-net's ProtoReader and
 * ProtoWriter. Each Read loops over field headers until the current message or sub-message ends,
 * creating its target lazily, and merges the values into any instance passed in. Each Write shown
 * emits its fields in ascending field-number order. Nested objects are wrapped in
 * StartSubItem/EndSubItem and handed to the Read or Write overload for their type, so the field
 * numbers used on the two sides must stay identical. No state is shared between the methods beyond
 * the reader or writer passed through them.
 */
namespace Dice.Client
{
	using System;
	using System.Collections.Generic;
	using ProtoBuf;
	using ProtoBuf.Meta;
	using TorneVik.Dice.Common.TreeClimb;

	/// <summary>
	/// Protobuf serializers
	/// </summary>
	public sealed partial class Serializers : TypeModel
	{
		/// <summary>
		/// Builds or merges a TreeClimbAcknowledgeResponse from the current message: field 1 is the
		/// nested tree and field 2 the last acknowledged score. When response is non-null, only the
		/// fields present on the wire overwrite its values.
		/// </summary>
		private static TreeClimbAcknowledgeResponse Read(TreeClimbAcknowledgeResponse response, ProtoReader source)
		{
			int field;
			// ReadFieldHeader returns 0 at the end of the current message or sub-item, so the loop
			// stops at the boundary set by the caller's StartSubItem and does not run on into
			// sibling fields.
			while ((field = source.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
						// Every case creates the object on first use, so it exists before any
						// property is assigned, whichever field arrives first.
						if ((object) response == null)
						{
							response = new TreeClimbAcknowledgeResponse();
							// Registers the newly built object with the reader as the object under
							// construction.
							ProtoReader.NoteObject(response, source);
						}
						var subHead = ProtoReader.StartSubItem(source);
						// Passes the existing Tree so that a repeated field 1 merges into the same
						// object instead of replacing it. The result is assigned only when
						// non-null.
						var tree = Read(response.Tree, source);
						ProtoReader.EndSubItem(subHead, source);
						if ((object) tree != null)
							response.Tree = tree;
						continue;
					case 2:
						if ((object) response == null)
						{
							response = new TreeClimbAcknowledgeResponse();
							ProtoReader.NoteObject(response, source);
						}
						int lastAcknowledgedScore = source.ReadInt32();
						response.LastAcknowledgedScore = lastAcknowledgedScore;
						continue;
					default:
						if ((object) response == null)
						{
							response = new TreeClimbAcknowledgeResponse();
							ProtoReader.NoteObject(response, source);
						}
						// Unknown field numbers are skipped, so fields this model does not map do
						// not stop the parse.
						source.SkipField();
						continue;
				}
			}
			// A message with no fields at all, such as a zero-length sub-item, still yields a new
			// default instance rather than null.
			if ((object) response == null)
			{
				response = new TreeClimbAcknowledgeResponse();
				ProtoReader.NoteObject(response, source);
			}
			var result = response;
			return result;
		}
		/// <summary>
		/// Writes the generic Response wrapper: Error as field 1, IsSuccess as 2, Trace as 3 and
		/// the payload as 101. The reader below uses the same four numbers.
		/// </summary>
		private static void Write(TorneVik.Common.Response<TreeClimbAcknowledgeResponse> instance, ProtoWriter dest)
		{
			// Only the exact Response<TreeClimbAcknowledgeResponse> type is accepted. Any derived
			// type throws instead of being written with its extra members dropped.
			if ((object) instance.GetType() != typeof (TorneVik.Common.Response<TreeClimbAcknowledgeResponse>))
				TypeModel.ThrowUnexpectedSubtype(typeof (TorneVik.Common.Response<TreeClimbAcknowledgeResponse>), instance.GetType());

			TorneVik.Common.Error error = instance.Error;
			SubItemToken token;
			// A null Error writes nothing, so on reading, a missing field 1 leaves Error at
			// whatever the target already holds.
			if ((object) error != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				token = ProtoWriter.StartSubItem(error, dest);
				Write(error, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			bool isSuccess = instance.IsSuccess;
			// IsSuccess is written even when false. It is a value type, so it has no null case to
			// omit.
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isSuccess, dest);
			string trace = instance.Trace;
			if (trace != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(trace, dest);
			}
			TreeClimbAcknowledgeResponse data = instance.Data;
			if ((object) data != null)
			{
				// The payload sits at field 101, apart from the wrapper's own fields 1 to 3, and
				// is delegated to the TreeClimbAcknowledgeResponse writer overload inside a
				// length-prefixed sub-item.
				ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
				token = ProtoWriter.StartSubItem(data, dest);
				Write(data, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		/// <summary>
		/// Reverse of the wrapper Write above. It maps field numbers 1, 2, 3 and 101 back onto
		/// Error, IsSuccess, Trace and Data, and merges into response when one is supplied.
		/// </summary>
		private static TorneVik.Common.Response<TreeClimbAcknowledgeResponse> Read(TorneVik.Common.Response<TreeClimbAcknowledgeResponse> response, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
						if ((object) response == null)
						{
							response = new TorneVik.Common.Response<TreeClimbAcknowledgeResponse>();
							ProtoReader.NoteObject(response, source);
						}
						var error = response.Error;
						var errorHead = ProtoReader.StartSubItem(source);
						// The current Error is passed in so that its existing values survive any
						// fields the nested message leaves out.
						var readError = Read(error, source);
						ProtoReader.EndSubItem(errorHead, source);
						if ((object) readError != null)
							response.Error = readError;
						continue;
					case 2:
						if ((object) response == null)
						{
							response = new TorneVik.Common.Response<TreeClimbAcknowledgeResponse>();
							ProtoReader.NoteObject(response, source);
						}
						bool isSuccess = source.ReadBoolean();
						response.IsSuccess = isSuccess;
						continue;
					case 3:
						if ((object) response == null)
						{
							response = new TorneVik.Common.Response<TreeClimbAcknowledgeResponse>();
							ProtoReader.NoteObject(response, source);
						}
						string trace = source.ReadString();
						// A null string does not overwrite an existing Trace.
						if (trace != null)
							response.Trace = trace;
						continue;
					case 101:
						if ((object) response == null)
						{
							response = new TorneVik.Common.Response<TreeClimbAcknowledgeResponse>();
							ProtoReader.NoteObject(response, source);
						}
						var data = response.Data;
						var dataHead = ProtoReader.StartSubItem(source);
						// Data is read through the TreeClimbAcknowledgeResponse Read at the top of
						// this file. A fresh object is created there only when response.Data is
						// null.
						var readData = Read(data, source);
						ProtoReader.EndSubItem(dataHead, source);
						if ((object) readData != null)
							response.Data = readData;
						continue;
					default:
						if ((object) response == null)
						{
							response = new TorneVik.Common.Response<TreeClimbAcknowledgeResponse>();
							ProtoReader.NoteObject(response, source);
						}
						source.SkipField();
						continue;
				}
			}
			if ((object) response == null)
			{
				response = new TorneVik.Common.Response<TreeClimbAcknowledgeResponse>();
				ProtoReader.NoteObject(response, source);
			}
			var result = response;
			return result;
		}
		/// <summary>
		/// Writes every TreeClimbDto member as fields 1 to 20. Reference-typed and nullable members
		/// are left out when empty, and value-typed members are always written.
		/// </summary>
		private static void Write(TreeClimbDto instance, ProtoWriter dest)
		{
			if ((object) instance.GetType() != typeof (TreeClimbDto))
				TypeModel.ThrowUnexpectedSubtype(typeof (TreeClimbDto), instance.GetType());

			string key = instance.Key;
			if (key != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(key, dest);
			}
			DateTime startDate = instance.StartDate;
			// Dates use the length-delimited wire type because BclHelpers encodes a DateTime as a
			// nested value, not as a single varint.
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			BclHelpers.WriteDateTime(startDate, dest);
			DateTime endDate = instance.EndDate;
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			BclHelpers.WriteDateTime(endDate, dest);
			// The three optional dates are written only when HasValue. A null date therefore
			// produces no field, and the reader never sets it.
			DateTime? optionalDate = instance.WarningDate;
			if (optionalDate.HasValue)
			{
				DateTime warningDate = optionalDate.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				BclHelpers.WriteDateTime(warningDate, dest);
			}
			optionalDate = instance.GracePeriodEndDate;
			if (optionalDate.HasValue)
			{
				DateTime gracePeriodEndDate = optionalDate.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				BclHelpers.WriteDateTime(gracePeriodEndDate, dest);
			}
			optionalDate = instance.NextEntryDate;
			if (optionalDate.HasValue)
			{
				DateTime nextEntryDate = optionalDate.GetValueOrDefault();
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				BclHelpers.WriteDateTime(nextEntryDate, dest);
			}
			// The single entry cost goes into field 7 as a sub-item, using the
			// LineItemAdjustmentDto writer overload.
			TorneVik.Common.LineItemAdjustmentDto entryCost = instance.EntryCost;
			SubItemToken token;
			if ((object) entryCost != null)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
				token = ProtoWriter.StartSubItem(entryCost, dest);
				Write(entryCost, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
			// The score and goal integers are always written, including zero. A zero CurrentScore
			// still emits field 8 with the value 0.
			int currentScore = instance.CurrentScore;
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(currentScore, dest);
			int acknowledgedScore = instance.AcknowledgedScore;
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(acknowledgedScore, dest);
			int goal = instance.Goal;
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt32(goal, dest);
			// Each reward is written as its own field-11 record rather than as one packed block.
			// An empty list writes nothing, exactly like a null list, so the reader cannot tell
			// the two apart.
			List<TorneVik.Common.LineItemAdjustmentDto> completionRewards = instance.CompletionRewards;
			if (completionRewards != null)
			{
				List<TorneVik.Common.LineItemAdjustmentDto> completionCollection = completionRewards;
				foreach (TorneVik.Common.LineItemAdjustmentDto completionItem in completionCollection)
				{
					ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
					token = ProtoWriter.StartSubItem(completionItem, dest);
					Write(completionItem, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			bool complete = instance.Complete;
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(complete, dest);
			// Fixed rewards repeat field 13 once per element and are delegated to the
			// TreeClimbFixedRewardDto writer at the end of this file.
			List<TreeClimbFixedRewardDto> fixedRewards = instance.FixedRewards;
			if (fixedRewards != null)
			{
				List<TreeClimbFixedRewardDto> fixedCollection = fixedRewards;
				foreach (TreeClimbFixedRewardDto fixedItem in fixedCollection)
				{
					ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
					token = ProtoWriter.StartSubItem(fixedItem, dest);
					Write(fixedItem, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			// Timed rewards repeat field 14 in the same way, one sub-item per element.
			var timedRewards = instance.TimedRewards;
			if (timedRewards != null)
			{
				var timedCollection = timedRewards;
				foreach (var timedItem in timedCollection)
				{
					ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
					token = ProtoWriter.StartSubItem(timedItem, dest);
					Write(timedItem, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			// Win, loss and tie scores take fields 15 to 17 and, like the other integers, are
			// emitted even when zero.
			int winScore = instance.WinScore;
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
			ProtoWriter.WriteInt32(winScore, dest);
			int lossScore = instance.LossScore;
			ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
			ProtoWriter.WriteInt32(lossScore, dest);
			int tieScore = instance.TieScore;
			ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tieScore, dest);
			// The name and the two image strings take fields 18 to 20 and are skipped when null.
			String name = instance.Name;
			if (name != null)
			{
				ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
				ProtoWriter.WriteString(name, dest);
			}
			String lobbyHeaderImage = instance.LobbyHeaderImage;
			if (lobbyHeaderImage != null)
			{
				ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
				ProtoWriter.WriteString(lobbyHeaderImage, dest);
			}
			String gameCellImage = instance.GameCellImage;
			if (gameCellImage != null)
			{
				ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
				ProtoWriter.WriteString(gameCellImage, dest);
			}
		}
		/// <summary>
		/// Builds or merges a TreeClimbDto, the counterpart of the Write above. Scalars are
		/// overwritten per field. The repeated fields 11, 13 and 14 append to existing lists.
		/// </summary>
		private static TreeClimbDto Read(TreeClimbDto tree, ProtoReader source)
		{
			int i;
			while ((i = source.ReadFieldHeader()) > 0)
			{
				switch (i)
				{
					case 1:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						string text;
						text = source.ReadString();
						if (text != null)
							tree.Key = text;
						continue;
					case 2:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						DateTime date;
						date = BclHelpers.ReadDateTime(source);
						tree.StartDate = date;
						continue;
					case 3:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						date = BclHelpers.ReadDateTime(source);
						tree.EndDate = date;
						continue;
					case 4:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						// Any occurrence of fields 4 to 6 makes the matching date HasValue. When
						// the field is absent, the property keeps its prior value, which is null
						// on a new object.
						DateTime? optionalDate = new DateTime?(BclHelpers.ReadDateTime(source));
						tree.WarningDate = optionalDate;
						continue;
					case 5:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						optionalDate = new DateTime?(BclHelpers.ReadDateTime(source));
						tree.GracePeriodEndDate = optionalDate;
						continue;
					case 6:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						optionalDate = new DateTime?(BclHelpers.ReadDateTime(source));
						tree.NextEntryDate = optionalDate;
						continue;
					case 7:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						// The existing EntryCost is passed in, so a field-7 sub-item merges into
						// it. A fresh object is kept only if the read returns non-null.
						TorneVik.Common.LineItemAdjustmentDto entryCost = tree.EntryCost;
						SubItemToken token;
						token = ProtoReader.StartSubItem(source);
						TorneVik.Common.LineItemAdjustmentDto readEntryCost = Read(entryCost, source);
						ProtoReader.EndSubItem(token, source);
						if ((object) readEntryCost != null)
							tree.EntryCost = readEntryCost;
						continue;
					case 8:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						int number;
						number = source.ReadInt32();
						tree.CurrentScore = number;
						continue;
					case 9:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						number = source.ReadInt32();
						tree.AcknowledgedScore = number;
						continue;
					case 10:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						number = source.ReadInt32();
						tree.Goal = number;
						continue;
					case 11:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						// The original list reference is kept so that, after reading, the code can
						// tell whether a new list had to be created.
						List<TorneVik.Common.LineItemAdjustmentDto> completionList = tree.CompletionRewards;
						List<TorneVik.Common.LineItemAdjustmentDto> originalCompletion = completionList;
						if (completionList == null)
							completionList = new List<TorneVik.Common.LineItemAdjustmentDto>();
						// Reuses i to hold the current field number (11) for TryReadFieldHeader.
						// This is harmless because the outer loop reassigns i before its next
						// switch.
						i = source.FieldNumber;
						do
						{
							List<TorneVik.Common.LineItemAdjustmentDto> completionTarget = completionList;
							token = ProtoReader.StartSubItem(source);
							// Each element is read from null, so every record becomes a new
							// LineItemAdjustmentDto that is appended, never merged.
							TorneVik.Common.LineItemAdjustmentDto completionItem = Read((TorneVik.Common.LineItemAdjustmentDto) null, source);
							ProtoReader.EndSubItem(token, source);
							completionTarget.Add(completionItem);
						}
						while (source.TryReadFieldHeader(i));
						// The list is assigned back only when it was newly created. If tree
						// already had a list, the items were added to it in place and reassigning
						// would change nothing.
						originalCompletion = ((object) originalCompletion == (object) completionList ? null : completionList);
						if (originalCompletion != null)
							tree.CompletionRewards = originalCompletion;
						continue;
					case 12:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						bool complete;
						complete = source.ReadBoolean();
						tree.Complete = complete;
						continue;
					case 13:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						List<TreeClimbFixedRewardDto> fixedList = tree.FixedRewards;
						List<TreeClimbFixedRewardDto> originalFixed = fixedList;
						if (fixedList == null)
							fixedList = new List<TreeClimbFixedRewardDto>();
						i = source.FieldNumber;
						do
						{
							List<TreeClimbFixedRewardDto> fixedTarget = fixedList;
							token = ProtoReader.StartSubItem(source);
							// Fixed rewards follow the same batch pattern under field 13, each
							// element read by the TreeClimbFixedRewardDto Read overload.
							TreeClimbFixedRewardDto fixedItem = Read((TreeClimbFixedRewardDto) null, source);
							ProtoReader.EndSubItem(token, source);
							fixedTarget.Add(fixedItem);
						}
						while (source.TryReadFieldHeader(i));
						originalFixed = ((object) originalFixed == (object) fixedList ? null : fixedList);
						if (originalFixed != null)
							tree.FixedRewards = originalFixed;
						continue;
					case 14:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						var timedList = tree.TimedRewards;
						var originalTimed = timedList;
						if (timedList == null)
							timedList = new List<TreeClimbTimedRewardDto>();
						i = source.FieldNumber;
						do
						{
							var timedTarget = timedList;
							token = ProtoReader.StartSubItem(source);
							// Timed rewards repeat the pattern under field 14, appending a new
							// TreeClimbTimedRewardDto per record.
							var timedItem = Read((TreeClimbTimedRewardDto) null, source);
							ProtoReader.EndSubItem(token, source);
							timedTarget.Add(timedItem);
						}
						while (source.TryReadFieldHeader(i));
						// A non-contiguous field 14 found later comes back through this case, sees
						// the list now attached to tree, and appends to it without reassigning.
						originalTimed = ((object) originalTimed == (object) timedList ? null : timedList);
						if (originalTimed != null)
							tree.TimedRewards = originalTimed;
						continue;
					case 15:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						number = source.ReadInt32();
						tree.WinScore = number;
						continue;
					case 16:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						number = source.ReadInt32();
						tree.LossScore = number;
						continue;
					case 17:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						number = source.ReadInt32();
						tree.TieScore = number;
						continue;
					case 18:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						// As with Key, a null string read for Name or the image fields leaves the
						// current value untouched.
						text = source.ReadString();
						if (text != null)
							tree.Name = text;
						continue;
					case 19:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						text = source.ReadString();
						if (text != null)
							tree.LobbyHeaderImage = text;
						continue;
					case 20:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						text = source.ReadString();
						if (text != null)
							tree.GameCellImage = text;
						continue;
					default:
						if ((object) tree == null)
						{
							tree = new TreeClimbDto();
							ProtoReader.NoteObject(tree, source);
						}
						source.SkipField();
						continue;
				}
			}
			// If the sub-item held no fields, an empty TreeClimbDto is still returned, so the
			// callers' null checks keep any previous object only when the field was absent
			// altogether.
			if ((object) tree == null)
			{
				tree = new TreeClimbDto();
				ProtoReader.NoteObject(tree, source);
			}
			var result = tree;
			return result;
		}
		/// <summary>
		/// Writes a fixed reward as Key (1), Score (2), a repeated Rewards field (3) and Claimed
		/// (4). Score and Claimed are always emitted, and Key and Rewards only when non-null.
		/// </summary>
		private static void Write(TreeClimbFixedRewardDto instance, ProtoWriter dest)
		{
			if ((object) instance.GetType() != typeof (TreeClimbFixedRewardDto))
				TypeModel.ThrowUnexpectedSubtype(typeof (TreeClimbFixedRewardDto), instance.GetType());

			string key = instance.Key;
			if (key != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(key, dest);
			}
			int score = instance.Score;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(score, dest);
			List<TorneVik.Common.LineItemAdjustmentDto> rewards = instance.Rewards;
			if (rewards != null)
			{
				List<TorneVik.Common.LineItemAdjustmentDto> rewardCollection = rewards;
				foreach (TorneVik.Common.LineItemAdjustmentDto rewardItem in rewardCollection)
				{
					// Each reward gets its own field-3 header and sub-item. An empty Rewards list
					// produces no field-3 records.
					ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
					SubItemToken token = ProtoWriter.StartSubItem(rewardItem, dest);
					Write(rewardItem, dest);
					ProtoWriter.EndSubItem(token, dest);
				}
			}
			bool claimed = instance.Claimed;
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			// Claimed is written even when false, so a reader always receives field 4 from this
			// writer.
			ProtoWriter.WriteBoolean(claimed, dest);
		}
	}
}
