/*
 * Serializes ranked-play tier data and the recommended-card configuration with protobuf-net, as
 * paired Write and Read overloads on the partial Serializers type model. Each Write emits a
 * non-null member under a fixed field number and sends nested objects to the overload for their
 * type, wrapping each one in a StartSubItem/EndSubItem token pair. Each Read loops over field
 * headers until the current message ends. It creates the target object on its first field if none
 * was passed in, merges nested messages into the values already present, and appends repeated
 * elements to any existing array. Unknown field numbers are skipped, so data with extra fields
 * still loads.
 */
using System;
using TorneVik.Dice.Common;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

namespace Dice.Client
{
public sealed partial class Serializers : TypeModel
{
/// <summary>
/// Fills a RankedPlayThresholdReward from the reader, merging into obj when one is passed. Field 1
/// merges into Threshold, and field 2 appends to the Rewards array.
/// </summary>
static global::TorneVik.Dice.Common.RankedPlayThresholdReward Read(global::TorneVik.Dice.Common.RankedPlayThresholdReward obj, ProtoReader reader)
{
int field;
// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the loop and
// leads to the return below.
while ((field = reader.ReadFieldHeader()) > 0)
switch (field)
{
case 1: {
// The instance is created only when the first field arrives, and NoteObject registers it with the
// reader. Every case, the default included, repeats this check so obj is non-null before any
// property is touched.
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayThresholdReward(), reader);
// The current Threshold is handed to the nested Read so the incoming fields merge into it. When it
// is null, the nested Read creates a new instance.
global::TorneVik.Dice.Common.RankThresholdModel tmp = obj.Threshold;
// StartSubItem reads the length prefix and limits the reader to the nested message. EndSubItem
// must receive the same token afterwards to leave that limit and return to the outer message.
SubItemToken tmp1 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RankThresholdModel _deser = Read(tmp, reader);
ProtoReader.EndSubItem(tmp1, reader);
global::TorneVik.Dice.Common.RankThresholdModel val = _deser;
// A null result leaves the existing Threshold in place rather than clearing it.
if (val != null)
obj.Threshold = val;
continue; }
case 2: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayThresholdReward(), reader);
int tmp2;
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] tmp3 = obj.Rewards;
int tmp5;
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] _result71;
// Repeated elements arrive one per header, so their number is unknown until the run ends. They are
// collected in a list first and turned into an array afterwards.
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> _fastbackup = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel>();
// The field number is remembered so the loop below keeps reading only while the following headers
// repeat it.
tmp2 = reader.FieldNumber;
do {
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> tmp4 = _fastbackup;
SubItemToken tmp6 = ProtoReader.StartSubItem(reader);
// Each element is read with a null target, so every entry becomes a fresh instance instead of
// merging into a previous one.
global::TorneVik.Dice.Common.CommodityAndQuantityModel _deser2 = Read((global::TorneVik.Dice.Common.CommodityAndQuantityModel)null, reader);
ProtoReader.EndSubItem(tmp6, reader);
tmp4.Add(_deser2);
} while (reader.TryReadFieldHeader(tmp2));
int tmp7;
if (!(tmp3 == null))
tmp7 = tmp3.Length;
else
tmp7 = 0;
tmp5 = tmp7;
// The new array holds the old elements followed by the new ones. For example, an existing Rewards
// of length 2 plus three freshly read elements gives length 5, with the old entries at 0–1 and the
// new ones at 2–4.
_result71 = new global::TorneVik.Dice.Common.CommodityAndQuantityModel[tmp7 + _fastbackup.Count];
// The copy is skipped when there was no earlier array, or when it was empty.
if (tmp5 != 0)
((global::System.Array)tmp3).CopyTo(_result71, 0);
_fastbackup.CopyTo(_result71, tmp5);
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] _value71 = (global::TorneVik.Dice.Common.CommodityAndQuantityModel[])_result71;
if (_value71 != null)
obj.Rewards = _value71;
continue; }
default:
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayThresholdReward(), reader);
// An unknown field is skipped without error. The object is still created first, so a message that
// holds only unknown fields yields an instance, not null.
reader.SkipField();
continue; }
// A message with no fields at all also yields a new instance when no obj was passed in.
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayThresholdReward(), reader);
return obj;
}
/// <summary>
/// Writes a RankedPlayTierModel as fields 1 to 6 in order, leaving out every member that is null.
/// The Read overload for this type below uses the same numbers.
/// </summary>
static void Write(global::TorneVik.Dice.Common.RankedPlayTierModel obj, ProtoWriter dest)
{
#pragma warning disable 219
SubItemToken writeToken;
#pragma warning restore 219
// Only the exact type is accepted. A subclass instance throws here, because this writer only knows
// the fields of RankedPlayTierModel.
if (obj.GetType() != typeof(global::TorneVik.Dice.Common.RankedPlayTierModel))
TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RankedPlayTierModel), obj.GetType());
string tmp1 = obj.Name;
// A null Name writes nothing, so on reading the property keeps whatever value the target already
// holds. An empty string is still written.
if (tmp1 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
ProtoWriter.WriteString(tmp1, dest);
}
global::TorneVik.Dice.Common.CommodityAndQuantityModel tmp3 = obj.AnteCost;
if (tmp3 == null)
{ }
else
{
// WireType.String marks a length-delimited field, which covers nested messages as well as text.
ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
// StartSubItem starts a length-prefixed section for the nested message. Passing the same token to
// EndSubItem after the nested Write closes that section with its length.
writeToken = ProtoWriter.StartSubItem(tmp3, dest);
Write(tmp3, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] tmp4 = obj.WinRewards;
if (tmp4 == null)
{ }
else
for (int i = 0; i < tmp4.Length; i++)
{
// Null array elements are skipped. An array [a, null, b] writes two field-3 entries and reads back
// as length 2, with no gap.
if ((object)(tmp4[i]) == null)
continue;
// Every element gets its own header, not one packed block. This is the shape the reader's
// TryReadFieldHeader loop consumes.
ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp4[i], dest);
Write(tmp4[i], dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] tmp5 = obj.CompleteGameIncentive;
if (tmp5 == null)
{ }
else
for (int i = 0; i < tmp5.Length; i++)
{
if ((object)(tmp5[i]) == null)
continue;
ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp5[i], dest);
Write(tmp5[i], dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
// The threshold reward goes through the RankedPlayThresholdReward writer, matching the Read
// overload at the top of this file.
global::TorneVik.Dice.Common.RankedPlayThresholdReward tmp7 = obj.TierThresholdReward;
if (tmp7 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp7, dest);
Write(tmp7, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
// Levels are written one element per field-6 header through the RankedPlayLevelModel overload,
// with null entries skipped as above.
global::TorneVik.Dice.Common.RankedPlayLevelModel[] tmp8 = obj.Levels;
if (tmp8 == null)
{ }
else
for (int i = 0; i < tmp8.Length; i++)
{
if ((object)(tmp8[i]) == null)
continue;
ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp8[i], dest);
Write(tmp8[i], dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
}
/// <summary>
/// Reads a RankedPlayTierModel using the same field numbers as the writer above. It returns obj
/// itself when one was passed in, otherwise a new instance.
/// </summary>
static global::TorneVik.Dice.Common.RankedPlayTierModel Read(global::TorneVik.Dice.Common.RankedPlayTierModel obj, ProtoReader reader)
{
int field;
while ((field = reader.ReadFieldHeader()) > 0)
switch (field)
{
case 1: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
// Name is replaced only when the string read is non-null.
string _val11 = reader.ReadString();
if (_val11 != null)
obj.Name = _val11;
continue; }
case 2: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
// The existing AnteCost is passed in so the nested fields merge into it. A null result keeps the
// current value.
global::TorneVik.Dice.Common.CommodityAndQuantityModel tmp12 = obj.AnteCost;
SubItemToken tmp13 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.CommodityAndQuantityModel _deser12 = Read(tmp12, reader);
ProtoReader.EndSubItem(tmp13, reader);
global::TorneVik.Dice.Common.CommodityAndQuantityModel val1 = _deser12;
if (val1 != null)
obj.AnteCost = val1;
continue; }
case 3: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
int tmp14;
// WinRewards uses the same append scheme as Rewards above: existing elements stay first and the
// new run follows.
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] tmp15 = obj.WinRewards;
int tmp17;
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] _result91;
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> _fastbackup9 = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel>();
tmp14 = reader.FieldNumber;
do {
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> tmp16 = _fastbackup9;
SubItemToken tmp18 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.CommodityAndQuantityModel _deser13 = Read((global::TorneVik.Dice.Common.CommodityAndQuantityModel)null, reader);
ProtoReader.EndSubItem(tmp18, reader);
tmp16.Add(_deser13);
} while (reader.TryReadFieldHeader(tmp14));
int tmp19;
if (!(tmp15 == null))
tmp19 = tmp15.Length;
else
tmp19 = 0;
tmp17 = tmp19;
_result91 = new global::TorneVik.Dice.Common.CommodityAndQuantityModel[tmp19 + _fastbackup9.Count];
if (tmp17 != 0)
((global::System.Array)tmp15).CopyTo(_result91, 0);
_fastbackup9.CopyTo(_result91, tmp17);
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] _value91 = (global::TorneVik.Dice.Common.CommodityAndQuantityModel[])_result91;
if (_value91 != null)
obj.WinRewards = _value91;
continue; }
case 4: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
int tmp20;
// CompleteGameIncentive is field 4 and appends in the same way, so duplicate runs of field 4 grow
// the array rather than replace it.
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] tmp21 = obj.CompleteGameIncentive;
int tmp23;
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] _result101;
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> _fastbackup10 = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel>();
tmp20 = reader.FieldNumber;
do {
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.CommodityAndQuantityModel> tmp22 = _fastbackup10;
SubItemToken tmp24 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.CommodityAndQuantityModel _deser14 = Read((global::TorneVik.Dice.Common.CommodityAndQuantityModel)null, reader);
ProtoReader.EndSubItem(tmp24, reader);
tmp22.Add(_deser14);
} while (reader.TryReadFieldHeader(tmp20));
int tmp25;
if (!(tmp21 == null))
tmp25 = tmp21.Length;
else
tmp25 = 0;
tmp23 = tmp25;
_result101 = new global::TorneVik.Dice.Common.CommodityAndQuantityModel[tmp25 + _fastbackup10.Count];
if (tmp23 != 0)
((global::System.Array)tmp21).CopyTo(_result101, 0);
_fastbackup10.CopyTo(_result101, tmp23);
global::TorneVik.Dice.Common.CommodityAndQuantityModel[] _value101 = (global::TorneVik.Dice.Common.CommodityAndQuantityModel[])_result101;
if (_value101 != null)
obj.CompleteGameIncentive = _value101;
continue; }
case 5: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
// Field 5 is handled by the RankedPlayThresholdReward Read at the top of this file, merging into
// the current TierThresholdReward.
global::TorneVik.Dice.Common.RankedPlayThresholdReward tmp26 = obj.TierThresholdReward;
SubItemToken tmp27 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RankedPlayThresholdReward _deser15 = Read(tmp26, reader);
ProtoReader.EndSubItem(tmp27, reader);
global::TorneVik.Dice.Common.RankedPlayThresholdReward val2 = _deser15;
if (val2 != null)
obj.TierThresholdReward = val2;
continue; }
case 6: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
int tmp28;
// Levels appends RankedPlayLevelModel entries read through their own overload, with each element
// starting from a null target.
global::TorneVik.Dice.Common.RankedPlayLevelModel[] tmp29 = obj.Levels;
int tmp31;
global::TorneVik.Dice.Common.RankedPlayLevelModel[] _result111;
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.RankedPlayLevelModel> _fastbackup11 = new global::System.Collections.Generic.List<global::TorneVik.Dice.Common.RankedPlayLevelModel>();
tmp28 = reader.FieldNumber;
do {
global::System.Collections.Generic.List<global::TorneVik.Dice.Common.RankedPlayLevelModel> tmp30 = _fastbackup11;
SubItemToken tmp32 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RankedPlayLevelModel _deser16 = Read((global::TorneVik.Dice.Common.RankedPlayLevelModel)null, reader);
ProtoReader.EndSubItem(tmp32, reader);
tmp30.Add(_deser16);
} while (reader.TryReadFieldHeader(tmp28));
int tmp33;
if (!(tmp29 == null))
tmp33 = tmp29.Length;
else
tmp33 = 0;
tmp31 = tmp33;
_result111 = new global::TorneVik.Dice.Common.RankedPlayLevelModel[tmp33 + _fastbackup11.Count];
if (tmp31 != 0)
((global::System.Array)tmp29).CopyTo(_result111, 0);
_fastbackup11.CopyTo(_result111, tmp31);
global::TorneVik.Dice.Common.RankedPlayLevelModel[] _value111 = (global::TorneVik.Dice.Common.RankedPlayLevelModel[])_result111;
if (_value111 != null)
obj.Levels = _value111;
continue; }
default:
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
reader.SkipField();
continue; }
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RankedPlayTierModel(), reader);
return obj;
}
/// <summary>
/// Writes RecommendedCardConfigResponse as five optional nested messages, fields 1 to 5. Each goes
/// through the overload for its own config type, and a null member writes nothing.
/// </summary>
static void Write(global::TorneVik.Dice.Common.RecommendedCardConfigResponse obj, ProtoWriter dest)
{
#pragma warning disable 219
SubItemToken writeToken;
#pragma warning restore 219
if (obj.GetType() != typeof(global::TorneVik.Dice.Common.RecommendedCardConfigResponse))
TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RecommendedCardConfigResponse), obj.GetType());
global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto tmp2 = obj.GeneralConfig;
if (tmp2 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp2, dest);
Write(tmp2, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto tmp3 = obj.TournamentConfig;
if (tmp3 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp3, dest);
Write(tmp3, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto tmp4 = obj.FastPlayConfig;
if (tmp4 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp4, dest);
Write(tmp4, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
global::TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto tmp5 = obj.WageringConfig;
if (tmp5 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp5, dest);
Write(tmp5, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto tmp6 = obj.DmsTowerConfig;
if (tmp6 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp6, dest);
Write(tmp6, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
}
/// <summary>
/// Reads RecommendedCardConfigResponse. Each of fields 1 to 5 merges into the matching property's
/// current value, and unknown fields are skipped.
/// </summary>
static global::TorneVik.Dice.Common.RecommendedCardConfigResponse Read(global::TorneVik.Dice.Common.RecommendedCardConfigResponse obj, ProtoReader reader)
{
int field;
while ((field = reader.ReadFieldHeader()) > 0)
switch (field)
{
case 1: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto tmp1 = obj.GeneralConfig;
SubItemToken tmp2 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto _deser1 = Read(tmp1, reader);
ProtoReader.EndSubItem(tmp2, reader);
global::TorneVik.Dice.Common.RecommendedCardGeneralConfigDto val = _deser1;
if (val != null)
obj.GeneralConfig = val;
continue; }
case 2: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto tmp3 = obj.TournamentConfig;
SubItemToken tmp4 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto _deser2 = Read(tmp3, reader);
ProtoReader.EndSubItem(tmp4, reader);
global::TorneVik.Dice.Common.RecommendedCardTournamentConfigDto val1 = _deser2;
if (val1 != null)
obj.TournamentConfig = val1;
continue; }
case 3: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto tmp5 = obj.FastPlayConfig;
SubItemToken tmp6 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto _deser3 = Read(tmp5, reader);
ProtoReader.EndSubItem(tmp6, reader);
global::TorneVik.Dice.Common.RecommendedCardFastPlayTiersConfigDto val2 = _deser3;
if (val2 != null)
obj.FastPlayConfig = val2;
continue; }
case 4: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
global::TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto tmp7 = obj.WageringConfig;
SubItemToken tmp8 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto _deser4 = Read(tmp7, reader);
ProtoReader.EndSubItem(tmp8, reader);
global::TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto val3 = _deser4;
if (val3 != null)
obj.WageringConfig = val3;
continue; }
case 5: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto tmp9 = obj.DmsTowerConfig;
SubItemToken tmp10 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto _deser5 = Read(tmp9, reader);
ProtoReader.EndSubItem(tmp10, reader);
global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto val4 = _deser5;
if (val4 != null)
obj.DmsTowerConfig = val4;
continue; }
default:
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
reader.SkipField();
continue; }
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Dice.Common.RecommendedCardConfigResponse(), reader);
return obj;
}
/// <summary>
/// Writes the Response wrapper around RecommendedCardConfigResponse. Error is field 1, IsSuccess
/// field 2, Trace field 3, and the payload Data field 101.
/// </summary>
static void Write(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse> obj, ProtoWriter dest)
{
#pragma warning disable 219
SubItemToken writeToken;
#pragma warning restore 219
if (obj.GetType() != typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>))
TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>), obj.GetType());
global::TorneVik.Common.Error tmp2 = obj.Error;
if (tmp2 == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp2, dest);
Write(tmp2, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
bool val3 = obj.IsSuccess;
// IsSuccess is written even when false, unlike the nullable members. So every serialized wrapper
// carries field 2 and a reader sees an explicit value.
ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
ProtoWriter.WriteBoolean(val3, dest);
string val = obj.Trace;
if (val == null)
{ }
else
{
ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
ProtoWriter.WriteString(val, dest);
}
global::TorneVik.Dice.Common.RecommendedCardConfigResponse tmp13 = obj.Data;
if (tmp13 == null)
{ }
else
{
// Data goes under field number 101, kept apart from fields 1–3 used by the wrapper's own members.
// The Read overload below matches on 101.
ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
writeToken = ProtoWriter.StartSubItem(tmp13, dest);
Write(tmp13, dest);
ProtoWriter.EndSubItem(writeToken, dest);
}
}
/// <summary>
/// Reads the Response wrapper. The error and payload messages merge into existing values, and the
/// scalar fields overwrite.
/// </summary>
static global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse> Read(global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse> obj, ProtoReader reader)
{
int field;
while ((field = reader.ReadFieldHeader()) > 0)
switch (field)
{
case 1: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>(), reader);
global::TorneVik.Common.Error tmp1 = obj.Error;
SubItemToken tmp2 = ProtoReader.StartSubItem(reader);
global::TorneVik.Common.Error _deser1 = Read(tmp1, reader);
ProtoReader.EndSubItem(tmp2, reader);
global::TorneVik.Common.Error val = _deser1;
if (val != null)
obj.Error = val;
continue; }
case 2: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>(), reader);
bool _val22 = reader.ReadBoolean();
// IsSuccess is set whenever field 2 is present. When the field is absent, the value is left as it
// was.
obj.IsSuccess = _val22;
continue; }
case 3: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>(), reader);
string _val23 = reader.ReadString();
if (_val23 != null)
obj.Trace = _val23;
continue; }
// Field 101 goes to the RecommendedCardConfigResponse Read above, merging into any Data already
// set.
case 101: {
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>(), reader);
global::TorneVik.Dice.Common.RecommendedCardConfigResponse tmp3 = obj.Data;
SubItemToken tmp4 = ProtoReader.StartSubItem(reader);
global::TorneVik.Dice.Common.RecommendedCardConfigResponse _deser2 = Read(tmp3, reader);
ProtoReader.EndSubItem(tmp4, reader);
global::TorneVik.Dice.Common.RecommendedCardConfigResponse val1 = _deser2;
if (val1 != null)
obj.Data = val1;
continue; }
default:
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>(), reader);
reader.SkipField();
continue; }
if (obj == null)
ProtoReader.NoteObject(obj = new global::TorneVik.Common.Response<global::TorneVik.Dice.Common.RecommendedCardConfigResponse>(), reader);
return obj;
}
/// <summary>
/// Writes RecommendedCardDmsTowerConfigDto as two repeated integer fields: PriorityTowers under 1
/// and HiddenTowers under 2.
/// </summary>
static void Write(global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto obj, ProtoWriter dest)
{
if (obj.GetType() != typeof(global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto))
TypeModel.ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.RecommendedCardDmsTowerConfigDto), obj.GetType());
System.Collections.Generic.List<int> tmp2 = obj.PriorityTowers;
// One enumerator variable is reused for both lists, since the loops run one after the other.
System.Collections.Generic.IEnumerator<int> en1;
if (tmp2 == null)
{ }
else
for (en1 = tmp2.GetEnumerator(); en1.MoveNext(); )
{
// Each integer gets its own header as an unpacked varint. A negative value takes ten bytes under
// protobuf's int32 encoding.
int val = en1.Current;
ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
ProtoWriter.WriteInt32(val, dest);
}
// A null list and an empty list both write nothing, so the two states look the same on the wire.
System.Collections.Generic.List<int> tmp6 = obj.HiddenTowers;
if (tmp6 == null)
{ }
else
for (en1 = tmp6.GetEnumerator(); en1.MoveNext(); )
{
int val1 = en1.Current;
ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
ProtoWriter.WriteInt32(val1, dest);
}
}
}
}
