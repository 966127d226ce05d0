/*
 * Reads and writes several recommendation-config and rivalry DTOs, plus response wrappers around
 * them, in protocol buffer wire format for the protobuf-net runtime, with one static Read or Write
 * overload per type. Nested messages go to the overload that matches their static type. Each Read
 * loops over field headers until the reader returns zero. It creates its target lazily and
 * registers it with NoteObject, appends to lists already on the object, skips unknown field
 * numbers and returns a non-null object. Each Write rejects subclasses, then emits its fields in
 * ascending field number and brackets every nested message with a StartSubItem and EndSubItem
 * token pair.
 */
namespace Dice.Client { public sealed partial class Serializers : ProtoBuf.Meta.TypeModel { static TorneVik.Dice.Common.RecommendedCardTournamentConfigDto Read(TorneVik.Dice.Common.RecommendedCardTournamentConfigDto obj, ProtoBuf.ProtoReader reader){
// num holds the field number from the current header; a zero return marks the end of this message
// or sub-item and ends the loop.
int num;
while ((num = reader.ReadFieldHeader()) > 0) {
switch (num) {
case 1:
// The object is created when the first field arrives, and NoteObject registers it with the reader
// before any of its fields are filled.
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardTournamentConfigDto(), reader);
// The list already on the object is reused, so decoded ids are appended to it rather than
// replacing it; __pascal_bulk_value_4 keeps the original reference so the code can later tell
// whether a new list had to be made.
var __pascal_bulk_value_1 = obj.PriorityTournamentIds;
var __pascal_bulk_value_4 = __pascal_bulk_value_1;
if(__pascal_bulk_value_1 == null) __pascal_bulk_value_1 =  new System.Collections.Generic.List<System.String>();
// Repeated strings are unpacked, so each element carries its own header: the do/while reads one
// string, then consumes further headers only while they repeat this field number. For example,
// three consecutive field-1 records "a", "b", "c" are added in one pass, and a later field-1
// record after another field re-enters this case and appends to the same list.
var __pascal_bulk_field_num_2 = reader.FieldNumber;
do { __pascal_bulk_value_1.Add(
reader.ReadString()
);
} while(reader.TryReadFieldHeader(__pascal_bulk_field_num_2));
// The result is null when the list was already on the object, so the property setter runs only for
// a list created here.
__pascal_bulk_value_4 = ((object)__pascal_bulk_value_4 == (object)__pascal_bulk_value_1) ? null : __pascal_bulk_value_1;
if (__pascal_bulk_value_4 != null) obj.PriorityTournamentIds = __pascal_bulk_value_1;
break;
case 2: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardTournamentConfigDto(), reader);
// Same append-or-create handling as the id list: value3 is the target list and check3 its original
// reference.
var value3 = obj.PriorityTournamentTypes;
var check3 = value3;
if(value3 == null) value3 =  new System.Collections.Generic.List<TorneVik.Common.TournamentType>();
// Enum lists accept both encodings: a varint wire type means one header per value, while the
// length-delimited wire type means a packed block of varints that is read until the sub-item ends.
if (reader.WireType != ProtoBuf.WireType.String) {
var field_num3 = reader.FieldNumber;
do {
TorneVik.Common.TournamentType val3;
var raw3 = reader.ReadInt32();
// Each raw value maps to one member; 4, negatives and anything above 12 fall to the default
// branch, which passes the raw value to ThrowEnumException.
switch(raw3) {
default: reader.ThrowEnumException(typeof(TorneVik.Common.TournamentType), raw3); val3 = default(TorneVik.Common.TournamentType); break;
case 0: val3 = TorneVik.Common.TournamentType.Unknown; break;
case 1: val3 = TorneVik.Common.TournamentType.Daily; break;
case 2: val3 = TorneVik.Common.TournamentType.Weekly; break;
case 3: val3 = TorneVik.Common.TournamentType.Monthly; break;
case 5: val3 = TorneVik.Common.TournamentType.Premium; break;
case 6: val3 = TorneVik.Common.TournamentType.BigTop; break;
case 7: val3 = TorneVik.Common.TournamentType.Deluxe; break;
case 8: val3 = TorneVik.Common.TournamentType.FreeDaily; break;
case 9: val3 = TorneVik.Common.TournamentType.FreemiumDaily; break;
case 10: val3 = TorneVik.Common.TournamentType.HSPremiumTier; break;
case 11: val3 = TorneVik.Common.TournamentType.PremiumSitAndGo; break;
case 12: val3 = TorneVik.Common.TournamentType.Pro; break;
}
value3.Add(val3);
} while(reader.TryReadFieldHeader(field_num3));
} else {
// The token records the packed block's limits, and HasSubValue stays true until the reader reaches
// that end. For example, a three-byte block 01 02 06 adds Daily, Weekly and BigTop in that order.
var tokam_3 = ProtoBuf.ProtoReader.StartSubItem(reader);
while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
TorneVik.Common.TournamentType val4;
var raw4 = reader.ReadInt32();
switch(raw4) {
default: reader.ThrowEnumException(typeof(TorneVik.Common.TournamentType), raw4); val4 = default(TorneVik.Common.TournamentType); break;
case 0: val4 = TorneVik.Common.TournamentType.Unknown; break;
case 1: val4 = TorneVik.Common.TournamentType.Daily; break;
case 2: val4 = TorneVik.Common.TournamentType.Weekly; break;
case 3: val4 = TorneVik.Common.TournamentType.Monthly; break;
case 5: val4 = TorneVik.Common.TournamentType.Premium; break;
case 6: val4 = TorneVik.Common.TournamentType.BigTop; break;
case 7: val4 = TorneVik.Common.TournamentType.Deluxe; break;
case 8: val4 = TorneVik.Common.TournamentType.FreeDaily; break;
case 9: val4 = TorneVik.Common.TournamentType.FreemiumDaily; break;
case 10: val4 = TorneVik.Common.TournamentType.HSPremiumTier; break;
case 11: val4 = TorneVik.Common.TournamentType.PremiumSitAndGo; break;
case 12: val4 = TorneVik.Common.TournamentType.Pro; break;
}
value3.Add(val4);
}
// EndSubItem must receive the token from the matching StartSubItem so that the reader returns to
// the enclosing message's limits.
ProtoBuf.ProtoReader.EndSubItem(tokam_3, reader);
}
// As with the id lists, only a newly created list is assigned back to the property.
check3 = ((object)check3 == (object)value3) ? null : value3;
if (check3 != null) obj.PriorityTournamentTypes = value3;
break; }
case 3:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardTournamentConfigDto(), reader);
// Hidden ids use the same unpacked, append-or-create handling as the priority ids in field 1.
var __pascal_bulk_value_5 = obj.HiddenTournamentIds;
var __pascal_bulk_value_8 = __pascal_bulk_value_5;
if(__pascal_bulk_value_5 == null) __pascal_bulk_value_5 =  new System.Collections.Generic.List<System.String>();
var __pascal_bulk_field_num_6 = reader.FieldNumber;
do { __pascal_bulk_value_5.Add(
reader.ReadString()
);
} while(reader.TryReadFieldHeader(__pascal_bulk_field_num_6));
__pascal_bulk_value_8 = ((object)__pascal_bulk_value_8 == (object)__pascal_bulk_value_5) ? null : __pascal_bulk_value_5;
if (__pascal_bulk_value_8 != null) obj.HiddenTournamentIds = __pascal_bulk_value_5;
break;
case 4: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardTournamentConfigDto(), reader);
// Hidden types accept the same two encodings as field 2 and go through the same value mapping.
var value7 = obj.HiddenTournamentTypes;
var check7 = value7;
if(value7 == null) value7 =  new System.Collections.Generic.List<TorneVik.Common.TournamentType>();
if (reader.WireType != ProtoBuf.WireType.String) {
var field_num7 = reader.FieldNumber;
do {
TorneVik.Common.TournamentType val5;
var raw5 = reader.ReadInt32();
switch(raw5) {
default: reader.ThrowEnumException(typeof(TorneVik.Common.TournamentType), raw5); val5 = default(TorneVik.Common.TournamentType); break;
case 0: val5 = TorneVik.Common.TournamentType.Unknown; break;
case 1: val5 = TorneVik.Common.TournamentType.Daily; break;
case 2: val5 = TorneVik.Common.TournamentType.Weekly; break;
case 3: val5 = TorneVik.Common.TournamentType.Monthly; break;
case 5: val5 = TorneVik.Common.TournamentType.Premium; break;
case 6: val5 = TorneVik.Common.TournamentType.BigTop; break;
case 7: val5 = TorneVik.Common.TournamentType.Deluxe; break;
case 8: val5 = TorneVik.Common.TournamentType.FreeDaily; break;
case 9: val5 = TorneVik.Common.TournamentType.FreemiumDaily; break;
case 10: val5 = TorneVik.Common.TournamentType.HSPremiumTier; break;
case 11: val5 = TorneVik.Common.TournamentType.PremiumSitAndGo; break;
case 12: val5 = TorneVik.Common.TournamentType.Pro; break;
}
value7.Add(val5);
} while(reader.TryReadFieldHeader(field_num7));
} else {
var tokam_7 = ProtoBuf.ProtoReader.StartSubItem(reader);
while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader)) {
TorneVik.Common.TournamentType val6;
var raw6 = reader.ReadInt32();
switch(raw6) {
default: reader.ThrowEnumException(typeof(TorneVik.Common.TournamentType), raw6); val6 = default(TorneVik.Common.TournamentType); break;
case 0: val6 = TorneVik.Common.TournamentType.Unknown; break;
case 1: val6 = TorneVik.Common.TournamentType.Daily; break;
case 2: val6 = TorneVik.Common.TournamentType.Weekly; break;
case 3: val6 = TorneVik.Common.TournamentType.Monthly; break;
case 5: val6 = TorneVik.Common.TournamentType.Premium; break;
case 6: val6 = TorneVik.Common.TournamentType.BigTop; break;
case 7: val6 = TorneVik.Common.TournamentType.Deluxe; break;
case 8: val6 = TorneVik.Common.TournamentType.FreeDaily; break;
case 9: val6 = TorneVik.Common.TournamentType.FreemiumDaily; break;
case 10: val6 = TorneVik.Common.TournamentType.HSPremiumTier; break;
case 11: val6 = TorneVik.Common.TournamentType.PremiumSitAndGo; break;
case 12: val6 = TorneVik.Common.TournamentType.Pro; break;
}
value7.Add(val6);
}
ProtoBuf.ProtoReader.EndSubItem(tokam_7, reader);
}
check7 = ((object)check7 == (object)value7) ? null : value7;
if (check7 != null) obj.HiddenTournamentTypes = value7;
break; }
// Unknown field numbers are skipped according to their wire type, so extra fields do not stop
// decoding; the object is still created.
default:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardTournamentConfigDto(), reader);
reader.SkipField();
break;
}
}
// An empty message reaches this point with obj still null, and creating it here means the caller
// never gets null back.
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardTournamentConfigDto(), reader);
return obj;
}
/// <summary>
/// Writes the two tier lists as repeated string fields 1 and 2 with one header per element; a null
/// list and an empty list both produce no bytes.
/// </summary>
static void Write(TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto obj, ProtoBuf.ProtoWriter writer){
// Only the exact type is accepted; any subclass is sent to ThrowUnexpectedSubtype instead of being
// written as its base type.
if(((object)obj).GetType() != typeof(TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto)){ ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto), ((object)obj).GetType()); }
var value1 = obj.PriorityTiers;
if (value1 != null)
{
System.Collections.Generic.List<System.String> check1 = value1;
// Element order is kept: ["x","y"] becomes two field-1 records in that order, which the unpacked
// loop in the matching Read appends back in the same order.
foreach(System.String val1 in check1) {
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(val1, writer);
}
}
var value2 = obj.HiddenTiers;
if (value2 != null)
{
System.Collections.Generic.List<System.String> check2 = value2;
foreach(System.String val2 in check2) {
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(val2, writer);
}
}
}
/// <summary>
/// Reads the two tier lists back, appending into lists already on obj and assigning only the lists
/// it had to create.
/// </summary>
static TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto Read(TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto obj, ProtoBuf.ProtoReader reader){
int num;
while ((num = reader.ReadFieldHeader()) > 0) {
switch (num) {
case 1:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto(), reader);
var __pascal_bulk_value_1 = obj.PriorityTiers;
var __pascal_bulk_value_4 = __pascal_bulk_value_1;
if(__pascal_bulk_value_1 == null) __pascal_bulk_value_1 =  new System.Collections.Generic.List<System.String>();
// The do/while consumes consecutive field-1 headers in one pass, as in the tournament id lists
// above.
var __pascal_bulk_field_num_2 = reader.FieldNumber;
do { __pascal_bulk_value_1.Add(
reader.ReadString()
);
} while(reader.TryReadFieldHeader(__pascal_bulk_field_num_2));
// The setter runs only when a new list replaced a null property.
__pascal_bulk_value_4 = ((object)__pascal_bulk_value_4 == (object)__pascal_bulk_value_1) ? null : __pascal_bulk_value_1;
if (__pascal_bulk_value_4 != null) obj.PriorityTiers = __pascal_bulk_value_1;
break;
case 2:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto(), reader);
var __pascal_bulk_value_5 = obj.HiddenTiers;
var __pascal_bulk_value_8 = __pascal_bulk_value_5;
if(__pascal_bulk_value_5 == null) __pascal_bulk_value_5 =  new System.Collections.Generic.List<System.String>();
var __pascal_bulk_field_num_6 = reader.FieldNumber;
do { __pascal_bulk_value_5.Add(
reader.ReadString()
);
} while(reader.TryReadFieldHeader(__pascal_bulk_field_num_6));
__pascal_bulk_value_8 = ((object)__pascal_bulk_value_8 == (object)__pascal_bulk_value_5) ? null : __pascal_bulk_value_5;
if (__pascal_bulk_value_8 != null) obj.HiddenTiers = __pascal_bulk_value_5;
break;
// Unknown fields are skipped, and the object is still created so that it can be returned.
default:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto(), reader);
reader.SkipField();
break;
}
}
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.RecommendedCardWageringTiersConfigDto(), reader);
return obj;
}
/// <summary>
/// Writes Rivalry as field 1 and User as field 2, each as a length-delimited nested message; a null
/// member is left out entirely.
/// </summary>
static void Write(TorneVik.Dice.Common.Rivalry.RivalUserDto obj, ProtoBuf.ProtoWriter writer){
if(((object)obj).GetType() != typeof(TorneVik.Dice.Common.Rivalry.RivalUserDto)){ ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.Rivalry.RivalUserDto), ((object)obj).GetType()); }
var value1 = obj.Rivalry;
ProtoBuf.SubItemToken tokam_1;
if (value1 != null)
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
// StartSubItem opens a length-prefixed section that EndSubItem closes after the nested Write, so
// the two calls must bracket that Write exactly.
tokam_1 = ProtoBuf.ProtoWriter.StartSubItem(value1, writer);
// The RivalryDto overload of Write is chosen by the static type of value1.
Write(value1, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_1, writer);
}
var value2 = obj.User;
ProtoBuf.SubItemToken tokam_2;
if (value2 != null)
{
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
tokam_2 = ProtoBuf.ProtoWriter.StartSubItem(value2, writer);
// The UserInfo overload of Write is chosen by the static type of value2.
Write(value2, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_2, writer);
}
}
/// <summary>
/// Reads a RivalUserDto, decoding field 1 as a nested RivalryDto and field 2 as a nested UserInfo,
/// and skipping any other field.
/// </summary>
static TorneVik.Dice.Common.Rivalry.RivalUserDto Read(TorneVik.Dice.Common.Rivalry.RivalUserDto obj, ProtoBuf.ProtoReader reader){
int num;
while ((num = reader.ReadFieldHeader()) > 0) {
switch (num) {
case 1: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalUserDto(), reader);
var value1 = obj.Rivalry;
var tokam_1 = ProtoBuf.ProtoReader.StartSubItem(reader);
// The current Rivalry is passed to the nested Read, and the object it returns is what gets stored.
TorneVik.Dice.Common.Rivalry.RivalryDto __pascal_assign_value_1 = Read(value1, reader);
ProtoBuf.ProtoReader.EndSubItem(tokam_1, reader);
value1 = __pascal_assign_value_1;
// Only a non-null result replaces the property, so a null return leaves any existing Rivalry in
// place.
if (value1 != default(TorneVik.Dice.Common.Rivalry.RivalryDto)) obj.Rivalry = value1;
break; }
case 2: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalUserDto(), reader);
var value2 = obj.User;
var tokam_2 = ProtoBuf.ProtoReader.StartSubItem(reader);
TorneVik.Common.UserInfo __pascal_assign_value_2 = Read(value2, reader);
ProtoBuf.ProtoReader.EndSubItem(tokam_2, reader);
value2 = __pascal_assign_value_2;
// Same rule for User: the property changes only when the nested Read returns a non-null value.
if (value2 != default(TorneVik.Common.UserInfo)) obj.User = value2;
break; }
default:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalUserDto(), reader);
reader.SkipField();
break;
}
}
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalUserDto(), reader);
return obj;
}
/// <summary>
/// Writes the response wrapper in the order Error (field 1), IsSuccess (field 2), Trace (field 3),
/// then the RivalUserDto payload (field 101).
/// </summary>
static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto> obj, ProtoBuf.ProtoWriter writer){
if(((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>)){ ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>), ((object)obj).GetType()); }
var value1 = obj.Error;
ProtoBuf.SubItemToken tokam_1;
if (value1 != null)
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
tokam_1 = ProtoBuf.ProtoWriter.StartSubItem(value1, writer);
Write(value1, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_1, writer);
}
// IsSuccess is written on every call, including false, so this writer's output always carries
// field 2.
System.Boolean value2 = obj.IsSuccess;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteBoolean(value2, writer);
System.String value3 = obj.Trace;
// Only a null Trace is left out; an empty string is still written as field 3.
if (value3 != null && value3 != default(System.String))
{
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(value3, writer);
}
var value4 = obj.Data;
ProtoBuf.SubItemToken tokam_4;
if (value4 != null)
{
// The payload uses field 101, which the matching Read below handles in its case 101.
ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
tokam_4 = ProtoBuf.ProtoWriter.StartSubItem(value4, writer);
Write(value4, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_4, writer);
}
}
/// <summary>
/// Reads the RivalUserDto response wrapper, merging Error and Data through their nested Read
/// overloads.
/// </summary>
static TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto> Read(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto> obj, ProtoBuf.ProtoReader reader){
int num;
while ((num = reader.ReadFieldHeader()) > 0) {
switch (num) {
case 1: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>(), reader);
var value1 = obj.Error;
var tokam_1 = ProtoBuf.ProtoReader.StartSubItem(reader);
TorneVik.Common.Error __pascal_assign_value_1 = Read(value1, reader);
ProtoBuf.ProtoReader.EndSubItem(tokam_1, reader);
value1 = __pascal_assign_value_1;
if (value1 != default(TorneVik.Common.Error)) obj.Error = value1;
break; }
case 2: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>(), reader);
var value2 = obj.IsSuccess;
// IsSuccess is assigned on every field-2 record, so a false on the wire overwrites an earlier
// true.
bool __pascal_assign_value_2 = reader.ReadBoolean();
value2 = __pascal_assign_value_2;
obj.IsSuccess = value2;
break; }
case 3: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>(), reader);
var value3 = obj.Trace;
string __pascal_assign_value_3 = reader.ReadString();
value3 = __pascal_assign_value_3;
// A null result from ReadString leaves Trace unchanged.
if (value3 != default(string)) obj.Trace = value3;
break; }
case 101: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>(), reader);
var value4 = obj.Data;
var tokam_4 = ProtoBuf.ProtoReader.StartSubItem(reader);
// The payload is decoded by the RivalUserDto Read above, inside this sub-item's limits.
TorneVik.Dice.Common.Rivalry.RivalUserDto __pascal_assign_value_4 = Read(value4, reader);
ProtoBuf.ProtoReader.EndSubItem(tokam_4, reader);
value4 = __pascal_assign_value_4;
if (value4 != default(TorneVik.Dice.Common.Rivalry.RivalUserDto)) obj.Data = value4;
break; }
default:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>(), reader);
reader.SkipField();
break;
}
}
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalUserDto>(), reader);
return obj;
}
/// <summary>
/// Writes the rivalry config; LevelsPerTrack and StreakCount are written even when they are zero,
/// and the two bonus lists become repeated nested messages under fields 2 and 3.
/// </summary>
static void Write(TorneVik.Dice.Common.Rivalry.RivalryConfigDto obj, ProtoBuf.ProtoWriter writer){
if(((object)obj).GetType() != typeof(TorneVik.Dice.Common.Rivalry.RivalryConfigDto)){ ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.Rivalry.RivalryConfigDto), ((object)obj).GetType()); }
System.Int32 value1 = obj.LevelsPerTrack;
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(value1, writer);
var value2 = obj.FirstTimeBonus;
if (value2 != null)
{
System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto> check2 = value2;
// Each bonus entry becomes its own field-2 record, wrapped in its own sub-item, in list order.
foreach(TorneVik.Common.LineItemAdjustmentDto val2 in check2) {
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
ProtoBuf.SubItemToken tokam_2 = ProtoBuf.ProtoWriter.StartSubItem(val2, writer);
Write(val2, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_2, writer);
}
}
var value3 = obj.StreakBonus;
if (value3 != null)
{
System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto> check3 = value3;
// StreakBonus entries are written the same way under field 3.
foreach(TorneVik.Common.LineItemAdjustmentDto val3 in check3) {
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
ProtoBuf.SubItemToken tokam_3 = ProtoBuf.ProtoWriter.StartSubItem(val3, writer);
Write(val3, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_3, writer);
}
}
System.Int32 value4 = obj.StreakCount;
ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
ProtoBuf.ProtoWriter.WriteInt32(value4, writer);
}
/// <summary>
/// Reads the rivalry config; both integers are assigned whenever their field appears, and each
/// bonus record is appended to its list.
/// </summary>
static TorneVik.Dice.Common.Rivalry.RivalryConfigDto Read(TorneVik.Dice.Common.Rivalry.RivalryConfigDto obj, ProtoBuf.ProtoReader reader){
int num;
while ((num = reader.ReadFieldHeader()) > 0) {
switch (num) {
case 1: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalryConfigDto(), reader);
var value1 = obj.LevelsPerTrack;
int __pascal_assign_value_1 = reader.ReadInt32();
value1 = __pascal_assign_value_1;
// Assigned unconditionally, so a zero on the wire still overwrites an earlier value.
obj.LevelsPerTrack = value1;
break; }
case 2: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalryConfigDto(), reader);
var value2 = obj.FirstTimeBonus;
var check2 = value2;
if(value2 == null) value2 =  new System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto>();
// Consecutive field-2 records are read in one pass, each as a separate length-delimited sub-item.
var __pascal_bulk_field_num_3 = reader.FieldNumber;
do {
var tokam_2 = ProtoBuf.ProtoReader.StartSubItem(reader);
// Each entry is read starting from null, so every element is a new object rather than a merge into
// an existing one.
var item2 = Read((TorneVik.Common.LineItemAdjustmentDto)null, reader);
ProtoBuf.ProtoReader.EndSubItem(tokam_2, reader);
value2.Add(item2);
} while(reader.TryReadFieldHeader(__pascal_bulk_field_num_3));
// Only a list created here is assigned back; an existing list has already been appended to in
// place.
check2 = ((object)check2 == (object)value2) ? null : value2;
if (check2 != null) obj.FirstTimeBonus = value2;
break; }
case 3: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalryConfigDto(), reader);
var value3 = obj.StreakBonus;
var check3 = value3;
if(value3 == null) value3 =  new System.Collections.Generic.List<TorneVik.Common.LineItemAdjustmentDto>();
var __pascal_bulk_field_num_4 = reader.FieldNumber;
do {
var tokam_3 = ProtoBuf.ProtoReader.StartSubItem(reader);
// Streak bonus entries are read the same way, each as a fresh object.
var item3 = Read((TorneVik.Common.LineItemAdjustmentDto)null, reader);
ProtoBuf.ProtoReader.EndSubItem(tokam_3, reader);
value3.Add(item3);
} while(reader.TryReadFieldHeader(__pascal_bulk_field_num_4));
check3 = ((object)check3 == (object)value3) ? null : value3;
if (check3 != null) obj.StreakBonus = value3;
break; }
case 4: {
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalryConfigDto(), reader);
var value4 = obj.StreakCount;
int __pascal_assign_value_4 = reader.ReadInt32();
value4 = __pascal_assign_value_4;
// As with LevelsPerTrack, the last field-4 value seen wins.
obj.StreakCount = value4;
break; }
default:
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalryConfigDto(), reader);
reader.SkipField();
break;
}
}
if((object)obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new TorneVik.Dice.Common.Rivalry.RivalryConfigDto(), reader);
return obj;
}
/// <summary>
/// Writes the RivalryConfigDto response with the same layout as the RivalUserDto response: Error 1,
/// IsSuccess 2, Trace 3, Data 101.
/// </summary>
static void Write(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalryConfigDto> obj, ProtoBuf.ProtoWriter writer){
if(((object)obj).GetType() != typeof(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalryConfigDto>)){ ThrowUnexpectedSubtype(typeof(TorneVik.Common.Response<TorneVik.Dice.Common.Rivalry.RivalryConfigDto>), ((object)obj).GetType()); }
var value1 = obj.Error;
ProtoBuf.SubItemToken tokam_1;
if (value1 != null)
{
ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
tokam_1 = ProtoBuf.ProtoWriter.StartSubItem(value1, writer);
Write(value1, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_1, writer);
}
System.Boolean value2 = obj.IsSuccess;
ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
// IsSuccess is written even when false, as in the RivalUserDto response.
ProtoBuf.ProtoWriter.WriteBoolean(value2, writer);
System.String value3 = obj.Trace;
// Only a null Trace is skipped; an empty string still produces a field-3 record.
if (value3 != null && value3 != default(System.String))
{
ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
ProtoBuf.ProtoWriter.WriteString(value3, writer);
}
var value4 = obj.Data;
ProtoBuf.SubItemToken tokam_4;
if (value4 != null)
{
ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, writer);
tokam_4 = ProtoBuf.ProtoWriter.StartSubItem(value4, writer);
// The RivalryConfigDto overload of Write is chosen by the static type of value4.
Write(value4, writer);
ProtoBuf.ProtoWriter.EndSubItem(tokam_4, writer);
}
}
}
}
