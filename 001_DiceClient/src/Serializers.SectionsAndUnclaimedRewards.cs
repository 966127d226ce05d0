/*
 * Converts several TorneVik.Common message types to and from protobuf wire format with
 * protobuf-net's ProtoReader and ProtoWriter, inside the partial Serializers type model. Each
 * Write overload rejects subclasses of its exact type, then emits fields in ascending number
 * order, skipping null references and empty nullables. Each Read overload loops over field headers
 * until the current message ends, creates its target lazily and skips unknown fields. Nested
 * messages and list items are wrapped in StartSubItem and EndSubItem around the matching Read or
 * Write overload, so the length prefix bounds each inner read. Read merges into a passed-in
 * instance and appends to its existing lists.
 */
namespace Dice.Client
{
		public sealed partial class Serializers : ProtoBuf.Meta.TypeModel
		{
			/// <summary>
			/// Merges a SectionContentModel from the reader into value, or into a new instance when
			/// value is null. Field 1 fills the int list EventIds and field 2 fills the
			/// GameElements message list. Any other field is skipped. The same instance that was
			/// filled is returned.
			/// </summary>
			private static global::TorneVik.Common.SectionContentModel Read(global::TorneVik.Common.SectionContentModel value, ProtoBuf.ProtoReader reader)
			{
				int field;
				// ReadFieldHeader returns 0 when the current message or sub-item has no more
				// bytes, which ends the loop. Input with no fields therefore skips straight to the
				// null check after the loop.
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							// Every case creates the instance on the first field seen and
							// registers it with the reader through NoteObject before any data is
							// read into it. This order repeats in every Read in this file.
							if (value == null)
							{
								global::TorneVik.Common.SectionContentModel created = new global::TorneVik.Common.SectionContentModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							// eventIds2 keeps the list reference as it was before reading, so the
							// code can tell later whether a new list had to be created.
							System.Collections.Generic.List<int> eventIds = value.EventIds;
							System.Collections.Generic.List<int> eventIds2 = eventIds;
							if (eventIds == null)
							{
								eventIds = new System.Collections.Generic.List<int>();
							}
							// Repeated ints arrive in one of two layouts. With the Variant wire
							// type each element has its own header; TryReadFieldHeader consumes
							// the next header only while it has the same field number, so a run of
							// tagged values is read in one pass. With the String wire type the
							// values are packed into one length-delimited block.
							if (reader.WireType != ProtoBuf.WireType.String)
							{
								int fieldNumber = reader.FieldNumber;
								do
								{
									eventIds.Add(reader.ReadInt32());
								}
								while (reader.TryReadFieldHeader(fieldNumber));
							}
							else
							{
								// In the packed form, StartSubItem limits reading to the block's
								// length. HasSubValue then yields one varint per element until the
								// block is used up. For example, a block of three one-byte varints
								// adds three ints.
								ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
								while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
								{
									eventIds.Add(reader.ReadInt32());
								}
								ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
							}
							// The list is assigned back only when it was newly created. For
							// example, if EventIds was [1,2] and the input holds 3, that same list
							// becomes [1,2,3] in place and the setter is not called. If EventIds
							// was null, the new list [3] is assigned.
							eventIds2 = ((eventIds != eventIds2) ? eventIds : null);
							if (eventIds2 != null)
							{
								value.EventIds = eventIds2;
							}
							break;
						}
						case 2:
						{
							if (value == null)
							{
								global::TorneVik.Common.SectionContentModel created = new global::TorneVik.Common.SectionContentModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							System.Collections.Generic.List<global::TorneVik.Common.GameElementModel> gameElements = value.GameElements;
							System.Collections.Generic.List<global::TorneVik.Common.GameElementModel> gameElements2 = gameElements;
							if (gameElements == null)
							{
								gameElements = new System.Collections.Generic.List<global::TorneVik.Common.GameElementModel>();
							}
							// Message lists have only one layout, one length-delimited entry per
							// element. So unlike field 1 there is no packed branch, and
							// consecutive entries with the same field number are read in one
							// do/while.
							int fieldNumber = reader.FieldNumber;
							do
							{
								System.Collections.Generic.List<global::TorneVik.Common.GameElementModel> list = gameElements;
								ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
								// Each element is read with a null target, so the Read overload
								// for GameElementModel builds a fresh object per entry rather than
								// merging into an existing element.
								global::TorneVik.Common.GameElementModel item = Read((global::TorneVik.Common.GameElementModel) null, reader);
								ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
								list.Add(item);
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							gameElements2 = ((gameElements != gameElements2) ? gameElements : null);
							if (gameElements2 != null)
							{
								value.GameElements = gameElements2;
							}
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.SectionContentModel created = new global::TorneVik.Common.SectionContentModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							// Unknown field numbers are skipped without failing. Data written by a
							// model with extra fields still reads, and those fields are dropped.
							reader.SkipField();
							break;
					}
				}
				// The final null check means a non-null result is returned even when value was
				// null and the input had no fields. Callers never get null back.
				if (value == null)
				{
					global::TorneVik.Common.SectionContentModel created = new global::TorneVik.Common.SectionContentModel();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes a SectionModel as fields 1 to 4. Title, Content and Metadata are left out
			/// when null. Order is written unconditionally.
			/// </summary>
			private static void Write(global::TorneVik.Common.SectionModel value, ProtoBuf.ProtoWriter writer)
			{
				// Only the exact SectionModel type is accepted. A derived instance makes
				// ThrowUnexpectedSubtype throw before anything is written, because its extra
				// members would not be encoded.
				if (value.GetType() != typeof(global::TorneVik.Common.SectionModel))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.SectionModel), value.GetType());
				}
				string title = value.Title;
				if (title != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(title, writer);
				}
				global::TorneVik.Common.SectionContentModel content = value.Content;
				if (content != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
					// StartSubItem and EndSubItem length-prefix the nested content. The content is
					// encoded by the SectionContentModel Write overload.
					ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(content, writer);
					Write(content, writer);
					ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
				}
				// Order gets no default check, so 0 is still written. The header for field 3 with
				// the Variant wire type encodes as (3 << 3) | 0 = 24, a single byte.
				int order = value.Order;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(order, writer);
				string metadata = value.Metadata;
				if (metadata != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(metadata, writer);
				}
			}
			/// <summary>
			/// Merges a SectionModel from the reader. Title and Metadata replace the current values
			/// only when the read string is not null, and Order is overwritten whenever field 3
			/// appears.
			/// </summary>
			private static global::TorneVik.Common.SectionModel Read(global::TorneVik.Common.SectionModel value, ProtoBuf.ProtoReader reader)
			{
				int field;
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							if (value == null)
							{
								global::TorneVik.Common.SectionModel created = new global::TorneVik.Common.SectionModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							string title = reader.ReadString();
							if (title != null)
							{
								value.Title = title;
							}
							break;
						}
						case 2:
						{
							if (value == null)
							{
								global::TorneVik.Common.SectionModel created = new global::TorneVik.Common.SectionModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							// The existing Content is handed to the SectionContentModel Read, so a
							// repeated field 2 merges into the content already there instead of
							// replacing it. Its lists keep growing with each occurrence.
							global::TorneVik.Common.SectionContentModel content = value.Content;
							ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							global::TorneVik.Common.SectionContentModel sectionContentModel = Read(content, reader);
							ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
							global::TorneVik.Common.SectionContentModel sectionContentModel2 = sectionContentModel;
							if (sectionContentModel2 != null)
							{
								value.Content = sectionContentModel2;
							}
							break;
						}
						case 3:
						{
							if (value == null)
							{
								global::TorneVik.Common.SectionModel created = new global::TorneVik.Common.SectionModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							// If field 3 appears more than once, the last value read wins.
							int order = reader.ReadInt32();
							value.Order = order;
							break;
						}
						case 4:
						{
							if (value == null)
							{
								global::TorneVik.Common.SectionModel created = new global::TorneVik.Common.SectionModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							string metadata = reader.ReadString();
							if (metadata != null)
							{
								value.Metadata = metadata;
							}
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.SectionModel created = new global::TorneVik.Common.SectionModel();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							reader.SkipField();
							break;
					}
				}
				if (value == null)
				{
					global::TorneVik.Common.SectionModel created = new global::TorneVik.Common.SectionModel();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes a SimpleLeaderboardRequest. AroundUser, Start and PageSize are nullable and
			/// are written only when they have a value; an unset one is absent from the output, not
			/// written as 0. IncludePlayers is written even when false.
			/// </summary>
			private static void Write(global::TorneVik.Common.SimpleLeaderboardRequest value, ProtoBuf.ProtoWriter writer)
			{
				if (value.GetType() != typeof(global::TorneVik.Common.SimpleLeaderboardRequest))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.SimpleLeaderboardRequest), value.GetType());
				}
				int? aroundUser = value.AroundUser;
				if (aroundUser.HasValue)
				{
					int valueOrDefault = aroundUser.GetValueOrDefault();
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(valueOrDefault, writer);
				}
				long? start = value.Start;
				if (start.HasValue)
				{
					long valueOrDefault2 = start.GetValueOrDefault();
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
					// Start is a long and goes out through WriteInt64. The other numeric fields
					// here go through WriteInt32.
					ProtoBuf.ProtoWriter.WriteInt64(valueOrDefault2, writer);
				}
				// The aroundUser local is reused to hold PageSize. From this point it no longer
				// refers to AroundUser.
				aroundUser = value.PageSize;
				if (aroundUser.HasValue)
				{
					int valueOrDefault3 = aroundUser.GetValueOrDefault();
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(valueOrDefault3, writer);
				}
				bool includePlayers = value.IncludePlayers;
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(includePlayers, writer);
			}
			/// <summary>
			/// Reads a SimpleLeaderboardRequest. Any nullable field that appears in the input ends
			/// up with a value, including 0. An absent field keeps what value held before, which is
			/// null on a new instance.
			/// </summary>
			private static global::TorneVik.Common.SimpleLeaderboardRequest Read(global::TorneVik.Common.SimpleLeaderboardRequest value, ProtoBuf.ProtoReader reader)
			{
				int field;
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							if (value == null)
							{
								global::TorneVik.Common.SimpleLeaderboardRequest created = new global::TorneVik.Common.SimpleLeaderboardRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							// Wrapping the read int in int? lets a present 0 stay distinct from an
							// absent field. This mirrors Write, which skips the field only when
							// HasValue is false.
							int? aroundUser = new int?(reader.ReadInt32());
							value.AroundUser = aroundUser;
							break;
						}
						case 2:
						{
							if (value == null)
							{
								global::TorneVik.Common.SimpleLeaderboardRequest created = new global::TorneVik.Common.SimpleLeaderboardRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							long? start = new long?(reader.ReadInt64());
							value.Start = start;
							break;
						}
						case 3:
						{
							if (value == null)
							{
								global::TorneVik.Common.SimpleLeaderboardRequest created = new global::TorneVik.Common.SimpleLeaderboardRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							int? aroundUser = new int?(reader.ReadInt32());
							value.PageSize = aroundUser;
							break;
						}
						case 4:
						{
							if (value == null)
							{
								global::TorneVik.Common.SimpleLeaderboardRequest created = new global::TorneVik.Common.SimpleLeaderboardRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							bool includePlayers = reader.ReadBoolean();
							value.IncludePlayers = includePlayers;
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.SimpleLeaderboardRequest created = new global::TorneVik.Common.SimpleLeaderboardRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							reader.SkipField();
							break;
					}
				}
				if (value == null)
				{
					global::TorneVik.Common.SimpleLeaderboardRequest created = new global::TorneVik.Common.SimpleLeaderboardRequest();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes a TaggedScoreUpdateRequest. Each tag becomes its own field-1 entry with its
			/// own header; they are not packed into one block. Score is written unconditionally,
			/// and SessionTokenUserId only when set.
			/// </summary>
			private static void Write(global::TorneVik.Common.TaggedScoreUpdateRequest value, ProtoBuf.ProtoWriter writer)
			{
				if (value.GetType() != typeof(global::TorneVik.Common.TaggedScoreUpdateRequest))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.TaggedScoreUpdateRequest), value.GetType());
				}
				System.Collections.Generic.List<string> tags = value.Tags;
				if (tags != null)
				{
					// The list is walked with its struct enumerator. An empty Tags list writes
					// nothing, the same as a null one, so a reader cannot tell the two apart.
					System.Collections.Generic.List<string>.Enumerator enumerator = tags.GetEnumerator();
					while (enumerator.MoveNext())
					{
						string current = enumerator.Current;
						ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
						ProtoBuf.ProtoWriter.WriteString(current, writer);
					}
				}
				long score = value.Score;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(score, writer);
				int? sessionTokenUserId = value.SessionTokenUserId;
				if (sessionTokenUserId.HasValue)
				{
					int valueOrDefault = sessionTokenUserId.GetValueOrDefault();
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
					ProtoBuf.ProtoWriter.WriteInt32(valueOrDefault, writer);
				}
			}
			/// <summary>
			/// Reads a TaggedScoreUpdateRequest. Tags are appended to any existing list, Score is
			/// overwritten, and SessionTokenUserId is set whenever field 3 appears.
			/// </summary>
			private static global::TorneVik.Common.TaggedScoreUpdateRequest Read(global::TorneVik.Common.TaggedScoreUpdateRequest value, ProtoBuf.ProtoReader reader)
			{
				int field;
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							if (value == null)
							{
								global::TorneVik.Common.TaggedScoreUpdateRequest created = new global::TorneVik.Common.TaggedScoreUpdateRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							System.Collections.Generic.List<string> tags = value.Tags;
							System.Collections.Generic.List<string> tags2 = tags;
							if (tags == null)
							{
								tags = new System.Collections.Generic.List<string>();
							}
							// The field number is captured so that TryReadFieldHeader keeps
							// consuming consecutive tag entries. A tag that comes after another
							// field is handled by a later pass through case 1, which appends to
							// the same list.
							int fieldNumber = reader.FieldNumber;
							do
							{
								tags.Add(reader.ReadString());
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							// The same reassign-only-if-new rule as EventIds applies. An existing
							// Tags list is extended in place.
							tags2 = ((tags != tags2) ? tags : null);
							if (tags2 != null)
							{
								value.Tags = tags2;
							}
							break;
						}
						case 2:
						{
							if (value == null)
							{
								global::TorneVik.Common.TaggedScoreUpdateRequest created = new global::TorneVik.Common.TaggedScoreUpdateRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							long score = reader.ReadInt64();
							value.Score = score;
							break;
						}
						case 3:
						{
							if (value == null)
							{
								global::TorneVik.Common.TaggedScoreUpdateRequest created = new global::TorneVik.Common.TaggedScoreUpdateRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							int? sessionTokenUserId = new int?(reader.ReadInt32());
							value.SessionTokenUserId = sessionTokenUserId;
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.TaggedScoreUpdateRequest created = new global::TorneVik.Common.TaggedScoreUpdateRequest();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							reader.SkipField();
							break;
					}
				}
				if (value == null)
				{
					global::TorneVik.Common.TaggedScoreUpdateRequest created = new global::TorneVik.Common.TaggedScoreUpdateRequest();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes an UnclaimedRewardsResponse. Each reward entry becomes a length-prefixed
			/// field-1 message, and Version is written as field 2 when not null.
			/// </summary>
			private static void Write(global::TorneVik.Common.UnclaimedRewardsResponse value, ProtoBuf.ProtoWriter writer)
			{
				if (value.GetType() != typeof(global::TorneVik.Common.UnclaimedRewardsResponse))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.UnclaimedRewardsResponse), value.GetType());
				}
				System.Collections.Generic.List<global::TorneVik.Common.RewardInboxEntryModel> unclaimedRewards = value.UnclaimedRewards;
				if (unclaimedRewards != null)
				{
					System.Collections.Generic.List<global::TorneVik.Common.RewardInboxEntryModel>.Enumerator enumerator = unclaimedRewards.GetEnumerator();
					while (enumerator.MoveNext())
					{
						global::TorneVik.Common.RewardInboxEntryModel current = enumerator.Current;
						ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
						ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(current, writer);
						// Each entry is encoded by the RewardInboxEntryModel Write overload,
						// inside the sub-item opened just before.
						Write(current, writer);
						ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
					}
				}
				string version = value.Version;
				if (version != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(version, writer);
				}
			}
			/// <summary>
			/// Reads an UnclaimedRewardsResponse. Reward entries are appended to any existing
			/// UnclaimedRewards list, and Version replaces the current value only when not null.
			/// </summary>
			private static global::TorneVik.Common.UnclaimedRewardsResponse Read(global::TorneVik.Common.UnclaimedRewardsResponse value, ProtoBuf.ProtoReader reader)
			{
				int field;
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							if (value == null)
							{
								global::TorneVik.Common.UnclaimedRewardsResponse created = new global::TorneVik.Common.UnclaimedRewardsResponse();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							System.Collections.Generic.List<global::TorneVik.Common.RewardInboxEntryModel> unclaimedRewards = value.UnclaimedRewards;
							System.Collections.Generic.List<global::TorneVik.Common.RewardInboxEntryModel> unclaimedRewards2 = unclaimedRewards;
							if (unclaimedRewards == null)
							{
								unclaimedRewards = new System.Collections.Generic.List<global::TorneVik.Common.RewardInboxEntryModel>();
							}
							int fieldNumber = reader.FieldNumber;
							do
							{
								System.Collections.Generic.List<global::TorneVik.Common.RewardInboxEntryModel> list = unclaimedRewards;
								ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
								// Each entry starts from null, so the RewardInboxEntryModel Read
								// creates a new object for it. An existing list gets new items
								// added, and the items already in it are left unchanged.
								global::TorneVik.Common.RewardInboxEntryModel item = Read((global::TorneVik.Common.RewardInboxEntryModel) null, reader);
								ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
								list.Add(item);
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							unclaimedRewards2 = ((unclaimedRewards != unclaimedRewards2) ? unclaimedRewards : null);
							if (unclaimedRewards2 != null)
							{
								value.UnclaimedRewards = unclaimedRewards2;
							}
							break;
						}
						case 2:
						{
							if (value == null)
							{
								global::TorneVik.Common.UnclaimedRewardsResponse created = new global::TorneVik.Common.UnclaimedRewardsResponse();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							string version = reader.ReadString();
							if (version != null)
							{
								value.Version = version;
							}
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.UnclaimedRewardsResponse created = new global::TorneVik.Common.UnclaimedRewardsResponse();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							reader.SkipField();
							break;
					}
				}
				if (value == null)
				{
					global::TorneVik.Common.UnclaimedRewardsResponse created = new global::TorneVik.Common.UnclaimedRewardsResponse();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes a Response wrapping UnclaimedRewardsResponse. Field 1 is the optional Error,
			/// field 2 the unconditional IsSuccess flag, field 3 the optional Trace, and field 101
			/// the optional Data payload.
			/// </summary>
			private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> value, ProtoBuf.ProtoWriter writer)
			{
				if (value.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>), value.GetType());
				}
				global::TorneVik.Common.Error error = value.Error;
				ProtoBuf.SubItemToken subItemToken;
				if (error != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					subItemToken = ProtoBuf.ProtoWriter.StartSubItem(error, writer);
					Write(error, writer);
					ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
				}
				// IsSuccess is written even when false, so a decoded response always carries an
				// explicit success flag from this writer.
				bool isSuccess = value.IsSuccess;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
				string trace = value.Trace;
				if (trace != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(trace, writer);
				}
				global::TorneVik.Common.UnclaimedRewardsResponse data = value.Data;
				if (data != null)
				{
					// The payload uses field number 101 with the String wire type. Its header is
					// (101 << 3) | 2 = 810, which takes two varint bytes, unlike the one-byte
					// headers of fields 1 to 3.
					ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
					subItemToken = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
					Write(data, writer);
					ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
				}
			}
			/// <summary>
			/// Reads a Response wrapping UnclaimedRewardsResponse. Error and Data are merged into
			/// the objects already on value, Trace replaces the current value only when not null,
			/// and IsSuccess is overwritten when present.
			/// </summary>
			private static global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> value, ProtoBuf.ProtoReader reader)
			{
				int field;
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							if (value == null)
							{
								global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> created = new global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							global::TorneVik.Common.Error error = value.Error;
							ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							// The current Error is passed in so its Read can merge into it. A null
							// result leaves the property unchanged.
							global::TorneVik.Common.Error error2 = Read(error, reader);
							ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
							global::TorneVik.Common.Error error3 = error2;
							if (error3 != null)
							{
								value.Error = error3;
							}
							break;
						}
						case 2:
						{
							if (value == null)
							{
								global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> created = new global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							bool isSuccess = reader.ReadBoolean();
							value.IsSuccess = isSuccess;
							break;
						}
						case 3:
						{
							if (value == null)
							{
								global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> created = new global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							string trace = reader.ReadString();
							if (trace != null)
							{
								value.Trace = trace;
							}
							break;
						}
						// Field 101 must match the number Write uses for Data. Any other number
						// would fall to the default case and the payload would be skipped.
						case 101:
						{
							if (value == null)
							{
								global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> created = new global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							global::TorneVik.Common.UnclaimedRewardsResponse data = value.Data;
							ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
							// Data is decoded by the UnclaimedRewardsResponse Read above, within
							// the sub-item's length. Passing the existing Data means its reward
							// list is appended to.
							global::TorneVik.Common.UnclaimedRewardsResponse unclaimedRewardsResponse = Read(data, reader);
							ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
							global::TorneVik.Common.UnclaimedRewardsResponse unclaimedRewardsResponse2 = unclaimedRewardsResponse;
							if (unclaimedRewardsResponse2 != null)
							{
								value.Data = unclaimedRewardsResponse2;
							}
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> created = new global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							reader.SkipField();
							break;
					}
				}
				if (value == null)
				{
					global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse> created = new global::TorneVik.Common.Response<global::TorneVik.Common.UnclaimedRewardsResponse>();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes an FtueLessonsResponse, whose only field is a list of lessons. Each lesson is
			/// a separate length-prefixed field-1 message, and a null or empty list produces no
			/// bytes.
			/// </summary>
			private static void Write(global::TorneVik.Common.FtueLessonsResponse value, ProtoBuf.ProtoWriter writer)
			{
				if (value.GetType() != typeof(global::TorneVik.Common.FtueLessonsResponse))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.FtueLessonsResponse), value.GetType());
				}
				System.Collections.Generic.List<global::TorneVik.Common.FtueLessonModel> lessons = value.Lessons;
				if (lessons != null)
				{
					System.Collections.Generic.List<global::TorneVik.Common.FtueLessonModel>.Enumerator enumerator = lessons.GetEnumerator();
					while (enumerator.MoveNext())
					{
						global::TorneVik.Common.FtueLessonModel current = enumerator.Current;
						ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
						ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(current, writer);
						Write(current, writer);
						ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
					}
				}
			}
			/// <summary>
			/// Reads an FtueLessonsResponse. Each field-1 entry becomes a new lesson object
			/// appended to Lessons.
			/// </summary>
			private static global::TorneVik.Common.FtueLessonsResponse Read(global::TorneVik.Common.FtueLessonsResponse value, ProtoBuf.ProtoReader reader)
			{
				int field;
				while ((field = reader.ReadFieldHeader()) > 0)
				{
					switch (field)
					{
						case 1:
						{
							if (value == null)
							{
								global::TorneVik.Common.FtueLessonsResponse created = new global::TorneVik.Common.FtueLessonsResponse();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							System.Collections.Generic.List<global::TorneVik.Common.FtueLessonModel> lessons = value.Lessons;
							System.Collections.Generic.List<global::TorneVik.Common.FtueLessonModel> lessons2 = lessons;
							if (lessons == null)
							{
								lessons = new System.Collections.Generic.List<global::TorneVik.Common.FtueLessonModel>();
							}
							int fieldNumber = reader.FieldNumber;
							do
							{
								System.Collections.Generic.List<global::TorneVik.Common.FtueLessonModel> list = lessons;
								ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
								// A null target makes the FtueLessonModel Read build a fresh
								// lesson for each entry.
								global::TorneVik.Common.FtueLessonModel item = Read((global::TorneVik.Common.FtueLessonModel) null, reader);
								ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
								list.Add(item);
							}
							while (reader.TryReadFieldHeader(fieldNumber));
							// A newly created list is assigned to Lessons. An existing list was
							// already extended in place and is not reassigned.
							lessons2 = ((lessons != lessons2) ? lessons : null);
							if (lessons2 != null)
							{
								value.Lessons = lessons2;
							}
							break;
						}
						default:
							if (value == null)
							{
								global::TorneVik.Common.FtueLessonsResponse created = new global::TorneVik.Common.FtueLessonsResponse();
								ProtoBuf.ProtoReader.NoteObject((object) created, reader);
								value = created;
							}
							reader.SkipField();
							break;
					}
				}
				if (value == null)
				{
					global::TorneVik.Common.FtueLessonsResponse created = new global::TorneVik.Common.FtueLessonsResponse();
					ProtoBuf.ProtoReader.NoteObject((object) created, reader);
					value = created;
				}
				return value;
			}
			/// <summary>
			/// Writes a Response wrapping FtueLessonsResponse with the same layout as the
			/// UnclaimedRewardsResponse wrapper: Error as field 1, IsSuccess as field 2, Trace as
			/// field 3 and Data as field 101.
			/// </summary>
			private static void Write(global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse> value, ProtoBuf.ProtoWriter writer)
			{
				if (value.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>))
				{
					ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Common.FtueLessonsResponse>), value.GetType());
				}
				global::TorneVik.Common.Error error = value.Error;
				// One token variable serves both the Error and the Data sub-items. Each
				// StartSubItem is paired with its EndSubItem before the variable is reused.
				ProtoBuf.SubItemToken subItemToken;
				if (error != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
					subItemToken = ProtoBuf.ProtoWriter.StartSubItem(error, writer);
					Write(error, writer);
					ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
				}
				bool isSuccess = value.IsSuccess;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(isSuccess, writer);
				string trace = value.Trace;
				if (trace != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(trace, writer);
				}
				global::TorneVik.Common.FtueLessonsResponse data = value.Data;
				if (data != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
					// The payload is encoded by the FtueLessonsResponse Write overload above,
					// inside this length-prefixed sub-item.
					subItemToken = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
					Write(data, writer);
					ProtoBuf.ProtoWriter.EndSubItem(subItemToken, writer);
				}
			}
		}
}
