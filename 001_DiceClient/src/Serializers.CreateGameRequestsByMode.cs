/*
 * Protobuf serialization for five game-creation request types, one Write and one Read per type,
 * all in the shared Serializers partial class over ProtoWriter and ProtoReader. Every type carries
 * two common fields from DiceCreateGameRequestBase at tags 1 (StartContext) and 2
 * (DoNotLoadMessages), then its own fields starting at tag 201. Each Write first rejects any
 * instance whose runtime type is not exactly the expected type. It then emits fields in ascending
 * tag order and omits null nullables and null strings. Each Read loops over field headers until
 * the reader returns a value of zero or less. It builds the target instance on first need,
 * registers it with NoteObject, and skips unknown tags, so a Write/Read pair round-trips every
 * field listed here.
 */
namespace Dice.Client { using System; using ProtoBuf; using ProtoBuf.Meta;

    public sealed partial class
   Serializers : TypeModel {
        /// <summary>
        /// Encodes a PvP wagering request: the base fields at tags 1 and 2, then tags 201 to 206.
        /// Null-valued properties produce no bytes at all, so the matching Read leaves them at the
        /// new instance's defaults.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest a, ProtoWriter b) {
            // Exact type comparison, not an "is" test: an instance of a derived class would
            // otherwise be written with only this type's fields and silently lose its own.
            // ThrowUnexpectedSubtype rejects it instead.
            if ((object)((object)a).GetType() != (object)typeof(TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest))
                ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest), ((object)a).GetType());
            {
                // StartContext is only written when it has a value. Its header is field 1 with the
                // Variant wire type, so the key is (1 << 3) | 0 = 8, a single 0x08 byte, followed
                // by the int32 as a varint. A negative value such as -1 takes ten bytes, because
                // protobuf sign-extends int32 varints.
                Nullable<int> c = ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext;
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            };
            {
                // DoNotLoadMessages is a plain bool and is written unconditionally, even when
                // false. Field 2 Variant gives key 0x10, then 0x00 or 0x01.
                var e = (bool)((bool)((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages);
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean((bool)(e), b);
            }
            {
                string f = ((string)a.WageringTierKey);
                if (f != null) {
                    // Tags above 127 need a two-byte key. For field 201 with wire type String (2),
                    // the key is 201 * 8 + 2 = 1610, encoded as the varint bytes 0xCA 0x0C,
                    // followed by the UTF-8 length and bytes. An empty string is still written,
                    // since only null is skipped.
                    ProtoWriter.WriteFieldHeader(201, WireType.String, b);
                    ProtoWriter.WriteString(((string)(f)), b);
                }
            }
            {
                string g = ((string)a.ExpectedEntryCommodityKey);
                if (g != null) {
                    ProtoWriter.WriteFieldHeader(202, WireType.String, b);
                    ProtoWriter.WriteString(((string)(g)), b);
                }
            }
            {
                // The same Nullable<int> pattern as StartContext, at tag 203. A cost of 0 is
                // written and distinguishable from an absent cost.
                Nullable<int> c = ((Nullable<int>)a.ExpectedEntryCost);
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(203, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            }
            {
                string f = ((string)a.OpponentName);
                if (f != null) {
                    ProtoWriter.WriteFieldHeader(204, WireType.String, b);
                    ProtoWriter.WriteString(((string)(f)), b);
                }
            }
            {
                // OpponentUserId follows the same rule: null is omitted, while any value,
                // including 0 or negative ids, is emitted at tag 205.
                Nullable<int> c = ((Nullable<int>)a.OpponentUserId);
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(205, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            }
            {
                string f = ((string)a.CounterChallengeForGameId);
                if (f != null) {
                    ProtoWriter.WriteFieldHeader(206, WireType.String, b);
                    ProtoWriter.WriteString(((string)(f)), b);
                }
            }
        }
        /// <summary>
        /// Decodes a PvP wagering request. When a is non-null, the fields found are merged into
        /// that existing instance and fields not present keep their current values. If a tag
        /// appears more than once, the last occurrence wins because each case simply assigns.
        /// </summary>
        private
   static TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   Read(TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest a,
   ProtoReader b) { int c; while ((c = b.ReadFieldHeader()) > 0)
        switch (c) {
            case 1: {
                // The instance is created lazily on the first field of any kind and registered
                // with NoteObject before its fields are filled. This lets the reader's reference
                // tracking point at this object. The same guard repeats in every case, because any
                // tag may arrive first.
                if (a == null) {
                    var 
   g = new TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(g)), b); a = g;
                }
                {
                    Nullable<int> d;
                    // Any value read here becomes a set Nullable, so an explicit 0 on the wire
                    // yields StartContext == 0 rather than null. Only the absence of tag 1 leaves
                    // it null.
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext = d;
                }
                continue;
            }
            case 2: {
                if (a == null) {
                    var 
   h = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(h)), b); a = h;
                }
                {
                    bool e;
                    e = ((bool)b.ReadBoolean());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages = e;
                }
                continue;
            }
            case 201: {
                if (a == null) {
                    var 
   i = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(i)), b); a = i;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    // The null check keeps an existing WageringTierKey in place if ReadString
                    // yields null. An empty string read from the wire does replace it.
                    if (f != null) ((TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a).WageringTierKey = f;
                }
                continue;
            }
            case 202: {
                if (a == null) {
                    var 
   j = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(j)), b); a = j;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    if (f != null) ((TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a).ExpectedEntryCommodityKey = f;
                }
                continue;
            }
            case 203: {
                if (a == null) {
                    var 
   k = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(k)), b); a = k;
                }
                {
                    Nullable<int> d;
                    // ExpectedEntryCost is read as a plain int32 and wrapped, mirroring Write's
                    // tag 203 Variant encoding.
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a).ExpectedEntryCost = d;
                }
                continue;
            }
            case 204: {
                if (a == null) {
                    var 
   l = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(l)), b); a = l;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    if (f != null) ((TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a).OpponentName = f;
                }
                continue;
            }
            case 205: {
                if (a == null) {
                    var 
   m = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(m)), b); a = m;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a).OpponentUserId = d;
                }
                continue;
            }
            case 206: {
                if (a == null) {
                    var 
   n = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(n)), b); a = n;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    // CounterChallengeForGameId at tag 206 is the last known field for this type;
                    // any higher or unlisted tag goes to the default branch.
                    if (f != null) ((TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a).CounterChallengeForGameId = f;
                }
                continue;
            }
            // Unknown tags still force the instance to exist and are then skipped with SkipField,
            // which consumes the payload according to its wire type. Data written by a newer
            // schema is therefore tolerated rather than failing the read.
            default: {
                if (a == null) {
                    var 
   o = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(o)), b); a = o;
                }
                b.SkipField(); continue;
            }
        }
        // Reached when the stream held no fields at all. The caller still gets a fresh, registered
        // instance with default property values instead of null.
        if (a == null) {
            var 
   p = new
   TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest
   (); ProtoReader.NoteObject(((object)(p)), b); a = p;
        }
        // The returned object is either the caller's instance, updated, or the one created above;
        // never null.
        return (TorneVik.Dice.Common.DiceCreatePvPWageringGameRequest)a; }
        /// <summary>
        /// Encodes a random-game request: base tags 1 and 2, then three optional fields at 201 to
        /// 203. Nothing type-specific is written unconditionally.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.DiceCreateRandomGameRequest a, ProtoWriter b) {
            if ((object)((object)a).GetType() != (object)typeof(TorneVik.Dice.Common.DiceCreateRandomGameRequest))
                ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceCreateRandomGameRequest), ((object)a).GetType());
            {
                Nullable<int> c = ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext;
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            };
            {
                var e = (bool)((bool)((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages);
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean((bool)(e), b);
            }
            {
                // Nullable<bool> is written only when it has a value, so false is still emitted at
                // tag 201, as key bytes 0xC8 0x0C then 0x00. Only null is dropped.
                Nullable<bool> f = a.FembotLust;
                if (f != null) {
                    var g = (bool)(bool)(f);
                    ProtoWriter.WriteFieldHeader(201, WireType.Variant, b);
                    ProtoWriter.WriteBoolean((bool)(g), b);
                }
            };
            {
                Nullable<bool> f = a.IsTutorialGame;
                if (f != null) {
                    var g = (bool)(bool)(f);
                    ProtoWriter.WriteFieldHeader(202, WireType.Variant, b);
                    ProtoWriter.WriteBoolean((bool)(g), b);
                }
            };
            {
                // RankedContext at tag 203 is written only when non-null, so an empty string and
                // null are distinguishable on the wire.
                string h = ((string)a.RankedContext);
                if (h != null) {
                    ProtoWriter.WriteFieldHeader(203, WireType.String, b);
                    ProtoWriter.WriteString(((string)(h)), b);
                }
            }
        }
        /// <summary>
        /// Decodes a random-game request with the same loop, lazy creation and merge behaviour as
        /// the PvP Read above. Tags 201 to 203 map to this type's own properties.
        /// </summary>
        private
   static TorneVik.Dice.Common.DiceCreateRandomGameRequest
   Read(TorneVik.Dice.Common.DiceCreateRandomGameRequest a,
   ProtoReader b) { int c; while ((c = b.ReadFieldHeader()) > 0)
        switch (c) {
            case 1: {
                if (a == null) {
                    var 
   h = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(h)), b); a = h;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext = d;
                }
                continue;
            }
            case 2: {
                if (a == null) {
                    var 
   i = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(i)), b); a = i;
                }
                {
                    bool e;
                    e = ((bool)b.ReadBoolean());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages = e;
                }
                continue;
            }
            case 201: {
                if (a == null) {
                    var 
   j = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(j)), b); a = j;
                }
                {
                    Nullable<bool> f;
                    // Reading tag 201 always yields a set Nullable<bool>, true or false. Null
                    // results only when the tag is absent and the instance's default is null.
                    f = new Nullable<bool>(b.ReadBoolean());
                    a.FembotLust = f;
                }
                continue;
            }
            case 202: {
                if (a == null) {
                    var 
   k = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(k)), b); a = k;
                }
                {
                    Nullable<bool> f;
                    f = new Nullable<bool>(b.ReadBoolean());
                    a.IsTutorialGame = f;
                }
                continue;
            }
            case 203: {
                if (a == null) {
                    var 
   l = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(l)), b); a = l;
                }
                {
                    string g;
                    g = ((string)b.ReadString());
                    // RankedContext is replaced only by a non-null string, keeping any value
                    // already on a merged instance otherwise.
                    if (g != null) ((TorneVik.Dice.Common.DiceCreateRandomGameRequest)a).RankedContext = g;
                }
                continue;
            }
            default: {
                if (a == null) {
                    var 
   m = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(m)), b); a = m;
                }
                // Skips unknown tags such as a stray 204, after ensuring the instance exists.
                b.SkipField(); continue;
            }
        }
        // An empty stream still produces an instance, so callers never receive null from this
        // method.
        if (a == null) {
            var 
   n = new TorneVik.Dice.Common.DiceCreateRandomGameRequest
   (); ProtoReader.NoteObject(((object)(n)), b); a = n;
        }
        return (TorneVik.Dice.Common.DiceCreateRandomGameRequest)a; }
        /// <summary>
        /// Encodes a ranked-game request. Tag numbers are assigned per type:
        /// ExpectedEntryCommodityKey is 201 here but 202 in the PvP request, and FembotLust is 204
        /// here but 201 in the random request. Any renumbering must change Write and Read together
        /// for this type only.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.DiceCreateRankedGameRequest a, ProtoWriter b) {
            if ((object)((object)a).GetType() != (object)typeof(TorneVik.Dice.Common.DiceCreateRankedGameRequest))
                ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceCreateRankedGameRequest), ((object)a).GetType());
            {
                Nullable<int> c = ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext;
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            };
            {
                var e = (bool)((bool)((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages);
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean((bool)(e), b);
            }
            {
                // ExpectedEntryCommodityKey is omitted when null, so Read leaves it at the default
                // of a new instance.
                string f = ((string)a.ExpectedEntryCommodityKey);
                if (f != null) {
                    ProtoWriter.WriteFieldHeader(201, WireType.String, b);
                    ProtoWriter.WriteString(((string)(f)), b);
                }
            }
            {
                Nullable<int> c = ((Nullable<int>)a.ExpectedEntryCost);
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(202, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            }
            {
                // SeasonKey at tag 203 uses the String wire type, so its key is 203 * 8 + 2 =
                // 1626, the bytes 0xDA 0x0C.
                string f = ((string)a.SeasonKey);
                if (f != null) {
                    ProtoWriter.WriteFieldHeader(203, WireType.String, b);
                    ProtoWriter.WriteString(((string)(f)), b);
                }
            }
            {
                // FembotLust is written at tag 204 only when it has a value. False is emitted,
                // null is not.
                Nullable<bool> g = a.FembotLust;
                if (g != null) {
                    var h = (bool)(bool)(g);
                    ProtoWriter.WriteFieldHeader(204, WireType.Variant, b);
                    ProtoWriter.WriteBoolean((bool)(h), b);
                }
            }
        }
        /// <summary>
        /// Decodes a ranked-game request. Cases 201 to 204 must keep the same tag-to-property
        /// mapping as the Write above, or values will land in the wrong properties without any
        /// error.
        /// </summary>
        private
   static TorneVik.Dice.Common.DiceCreateRankedGameRequest
   Read(TorneVik.Dice.Common.DiceCreateRankedGameRequest a,
   ProtoReader b) { int c; while ((c = b.ReadFieldHeader()) > 0)
        switch (c) {
            case 1: {
                if (a == null) {
                    var 
   h = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(h)), b); a = h;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext = d;
                }
                continue;
            }
            case 2: {
                if (a == null) {
                    var 
   i = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(i)), b); a = i;
                }
                {
                    bool e;
                    e = ((bool)b.ReadBoolean());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages = e;
                }
                continue;
            }
            case 201: {
                if (a == null) {
                    var 
   j = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(j)), b); a = j;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    // A null string leaves ExpectedEntryCommodityKey untouched on a merged
                    // instance.
                    if (f != null) a.ExpectedEntryCommodityKey = f;
                }
                continue;
            }
            case 202: {
                if (a == null) {
                    var 
   k = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(k)), b); a = k;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    // ExpectedEntryCost receives whatever int32 was sent, including 0 or
                    // negatives. No range check happens here.
                    a.ExpectedEntryCost = d;
                }
                continue;
            }
            case 203: {
                if (a == null) {
                    var 
   l = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(l)), b); a = l;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    // SeasonKey only overwrites when the read string is non-null.
                    if (f != null) a.SeasonKey = f;
                }
                continue;
            }
            case 204: {
                if (a == null) {
                    var 
   m = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(m)), b); a = m;
                }
                {
                    Nullable<bool> g;
                    g = new Nullable<bool>(b.ReadBoolean());
                    a.FembotLust = g;
                }
                continue;
            }
            default: {
                if (a == null) {
                    var 
   n = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(n)), b); a = n;
                }
                // Unknown tags are consumed and discarded. They are not kept anywhere, so
                // re-serializing the result drops them.
                b.SkipField(); continue;
            }
        }
        // No fields read means a default ranked request is created and returned.
        if (a == null) {
            var 
   p = new TorneVik.Dice.Common.DiceCreateRankedGameRequest
   (); ProtoReader.NoteObject(((object)(p)), b); a = p;
        }
        return (TorneVik.Dice.Common.DiceCreateRankedGameRequest)a; }
        /// <summary>
        /// Encodes a sit-and-go request. Its tier id is the only non-nullable type-specific field,
        /// so it is always present on the wire.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest a, ProtoWriter b) {
            if ((object)((object)a).GetType() != (object)typeof(TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest))
                ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest), ((object)a).GetType());
            {
                Nullable<int> c = ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext;
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            };
            {
                var e = (bool)((bool)((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages);
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean((bool)(e), b);
            }
            {
                // SitAndGoTierId is written unconditionally, so a tier id of 0 still costs key
                // bytes 0xC8 0x0C plus 0x00. A negative id is encoded as a ten-byte varint.
                var f = (int)((int)a.SitAndGoTierId);
                ProtoWriter.WriteFieldHeader(201, WireType.Variant, b);
                ProtoWriter.WriteInt32((int)(f), b);
            }
            {
                string g = ((string)a.ExpectedEntryCommodityKey);
                if (g != null) {
                    ProtoWriter.WriteFieldHeader(202, WireType.String, b);
                    ProtoWriter.WriteString(((string)(g)), b);
                }
            }
            {
                // ExpectedEntryCost at tag 203 is omitted when null, unlike the tier id above.
                Nullable<int> c = ((Nullable<int>)a.ExpectedEntryCost);
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(203, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            }
        }
        /// <summary>
        /// Decodes a sit-and-go request using the same loop and lazy-creation pattern. If tag 201
        /// is absent, SitAndGoTierId keeps the default of the new or supplied instance.
        /// </summary>
        private
   static TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   Read(TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest a,
   ProtoReader b) { int c; while ((c = b.ReadFieldHeader()) > 0)
        switch (c) {
            case 1: {
                if (a == null) {
                    var 
   h = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(h)), b); a = h;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext = d;
                }
                continue;
            }
            case 2: {
                if (a == null) {
                    var 
   i = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(i)), b); a = i;
                }
                {
                    bool e;
                    e = ((bool)b.ReadBoolean());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages = e;
                }
                continue;
            }
            case 201: {
                if (a == null) {
                    var 
   j = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(j)), b); a = j;
                }
                {
                    int f;
                    // The int32 is assigned directly to the non-nullable SitAndGoTierId, with no
                    // wrapping in Nullable.
                    f = ((int)b.ReadInt32());
                    a.SitAndGoTierId = f;
                }
                continue;
            }
            case 202: {
                if (a == null) {
                    var 
   k = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(k)), b); a = k;
                }
                {
                    string g;
                    g = ((string)b.ReadString());
                    // ExpectedEntryCommodityKey is only replaced by a non-null string.
                    if (g != null) a.ExpectedEntryCommodityKey = g;
                }
                continue;
            }
            case 203: {
                if (a == null) {
                    var 
   l = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(l)), b); a = l;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    a.ExpectedEntryCost = d;
                }
                continue;
            }
            default: {
                if (a == null) {
                    var 
   m = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(m)), b); a = m;
                }
                // Unknown tags are skipped after ensuring the instance exists.
                b.SkipField(); continue;
            }
        }
        // An empty payload still returns a registered default instance.
        if (a == null) {
            var 
   n = new TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest
   (); ProtoReader.NoteObject(((object)(n)), b); a = n;
        }
        return (TorneVik.Dice.Common.DiceCreateSitAndGoGameRequest)a; }
        /// <summary>
        /// Encodes a tournament request: TournamentId and the entry commodity key and cost are
        /// optional, and IncentivizedVideoOverrideCost is always written.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.DiceCreateTournamentGameRequest a, ProtoWriter b) {
            if ((object)((object)a).GetType() != (object)typeof(TorneVik.Dice.Common.DiceCreateTournamentGameRequest))
                ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.DiceCreateTournamentGameRequest), ((object)a).GetType());
            {
                Nullable<int> c = ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext;
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            };
            {
                var e = (bool)((bool)((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages);
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteBoolean((bool)(e), b);
            }
            {
                // TournamentId at tag 201 is skipped when null, so a request without it decodes
                // with the new instance's default.
                string f = ((string)a.TournamentId);
                if (f != null) {
                    ProtoWriter.WriteFieldHeader(201, WireType.String, b);
                    ProtoWriter.WriteString(((string)(f)), b);
                }
            }
            {
                string g = ((string)a.ExpectedEntryCommodityKey);
                if (g != null) {
                    ProtoWriter.WriteFieldHeader(202, WireType.String, b);
                    ProtoWriter.WriteString(((string)(g)), b);
                }
            }
            {
                Nullable<int> c = ((Nullable<int>)a.ExpectedEntryCost);
                if (c != null) {
                    int d = (int)(c);
                    ProtoWriter.WriteFieldHeader(203, WireType.Variant, b);
                    ProtoWriter.WriteInt32(d, b);
                }
            }
            {
                // IncentivizedVideoOverrideCost is a plain bool and is always emitted at tag 204,
                // even when false.
                var h = (bool)((bool)a.IncentivizedVideoOverrideCost);
                ProtoWriter.WriteFieldHeader(204, WireType.Variant, b);
                ProtoWriter.WriteBoolean((bool)(h), b);
            }
        }
        /// <summary>
        /// Decodes a tournament request. Cases 201 to 204 mirror the tags in the Write above, and
        /// merging into a supplied instance works as in the other Read methods.
        /// </summary>
        private
   static TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   Read(TorneVik.Dice.Common.DiceCreateTournamentGameRequest a,
   ProtoReader b) { int c; while ((c = b.ReadFieldHeader()) > 0)
        switch (c) {
            case 1: {
                if (a == null) {
                    var 
   g = new TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(g)), b); a = g;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).StartContext = d;
                }
                continue;
            }
            case 2: {
                if (a == null) {
                    var 
   h = new TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(h)), b); a = h;
                }
                {
                    bool e;
                    e = ((bool)b.ReadBoolean());
                    ((TorneVik.Dice.Common.DiceCreateGameRequestBase)a).DoNotLoadMessages = e;
                }
                continue;
            }
            case 201: {
                if (a == null) {
                    var 
   i = new
   TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(i)), b); a = i;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    // TournamentId is only replaced by a non-null string.
                    if (f != null) a.TournamentId = f;
                }
                continue;
            }
            case 202: {
                if (a == null) {
                    var 
   j = new
   TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(j)), b); a = j;
                }
                {
                    string f;
                    f = ((string)b.ReadString());
                    if (f != null) a.ExpectedEntryCommodityKey = f;
                }
                continue;
            }
            case 203: {
                if (a == null) {
                    var 
   k = new
   TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(k)), b); a = k;
                }
                {
                    Nullable<int> d;
                    d = new Nullable<int>(b.ReadInt32());
                    // Any int32 read becomes a set ExpectedEntryCost; absence of tag 203 is the
                    // only way it stays at its default.
                    a.ExpectedEntryCost = d;
                }
                continue;
            }
            case 204: {
                if (a == null) {
                    var 
   l = new
   TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(l)), b); a = l;
                }
                {
                    bool e;
                    e = ((bool)b.ReadBoolean());
                    // The bool from tag 204 is assigned directly. A merged instance's earlier
                    // value survives only if the tag is absent.
                    a.IncentivizedVideoOverrideCost = e;
                }
                continue;
            }
            default: {
                if (a == null) {
                    var 
   m = new
   TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(m)), b); a = m;
                }
                // Unknown tags are consumed and dropped after ensuring an instance exists.
                b.SkipField(); continue;
            }
        }
        // Guarantees a non-null result when the stream contained no fields at all.
        if (a == null) {
            var 
   o = new
   TorneVik.Dice.Common.DiceCreateTournamentGameRequest
   (); ProtoReader.NoteObject(((object)(o)), b); a = o;
        }
        // The result is either the caller's updated instance or the newly created one.
        return (TorneVik.Dice.Common.DiceCreateTournamentGameRequest)a; }
    }
}
