/*
 * Turns protobuf-net wire data into a GameDto and turns a GameGetResponse into wire data, using
 * explicit field-number tables for both directions. Reading walks the field headers of one message
 * and creates the GameDto lazily. It writes each known field into its property and hands nested
 * messages to the matching Read overload between StartSubItem and EndSubItem. Writing goes the
 * other way: it emits each set member under a fixed field number and hands nested objects to the
 * matching Write overload inside a length-prefixed sub-item. The only shared state is the reader
 * or writer passed in, whose position must stay in step with every header and sub-item boundary.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
using GiftingGame = TorneVik.Dice.Common.GiftingGame;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Rebuilds a GameDto from a protobuf stream by dispatching on each field number until the
        /// reader reports no more fields. A null instance is created lazily on the first field, or
        /// at the end if the stream is empty, so the caller always gets a non-null object back.
        /// Fields not present in the stream leave the instance's existing values untouched, which
        /// lets this method merge into an object that is already populated.
        /// </summary>
        private static GameDto Read(GameDto instance, ProtoReader source)
        {
            // Holds the field number of the header just read. On the wire a header is the field
            // number shifted left by three, combined with the wire type, and ReadFieldHeader
            // returns only the field part. For example, the header byte 10 gives field 1 with wire
            // type 2, the length-delimited form that carries the GameId string.
            int num;
            // Holds the last validated tournament type outside the loop. If an out-of-range value
            // is read and the enum check does not throw, the previous value, or the enum default,
            // is what gets assigned.
            TournamentType tournamentType = default(TournamentType);
            // ReadFieldHeader returns zero at the end of the message or sub-message, which ends
            // the loop. Fields may arrive in any order and may repeat; for scalar fields the last
            // occurrence wins.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                // The field-number tests are not in numeric order: 9 comes before 8, 12 before 10
                // and 11, and so on. Each number maps to exactly one property, so reordering the
                // tests does not change the result as long as each number keeps its property.
                if (num != 1)
                {
                    // Field 2 is CreatedDate. Its else branch sits far below this test, so
                    // test-to-property pairs are matched from the innermost test outwards. The
                    // outermost else, at the very bottom of the loop, handles field 1, GameId.
                    if (num != 2)
                    {
                        // Field 3 is GameOverDate, a nullable date. A stream without field 3
                        // leaves whatever GameOverDate the passed-in instance already held.
                        if (num != 3)
                        {
                            // Field 4 is CurrentPlayerId, read as a varint whose header byte is
                            // 32: four shifted left by three, with wire type 0.
                            if (num != 4)
                            {
                                // Field 5 is WinningPlayerId, a nullable int whose varint header
                                // byte is 40.
                                if (num != 5)
                                {
                                    // Field 6 is ResigningPlayerId, header byte 48. Fields 1 to 7
                                    // are tested in ascending order, so these small numbers are
                                    // reached after few comparisons.
                                    if (num != 6)
                                    {
                                        // Field 7 is Status. After this test the order changes to
                                        // 9 before 8. That changes only how many comparisons a
                                        // header needs, not which property gets it.
                                        if (num != 7)
                                        {
                                            // Field 9 is LastMoveDate, a nullable date read
                                            // through BclHelpers like the other date fields.
                                            if (num != 9)
                                            {
                                                // Field 8 is LastMove, a string with header byte 66:
                                                // field 8 with the length-delimited wire type 2.
                                                if (num != 8)
                                                {
                                                    // Field 12 is Player2, a nested PlayerDto. Its
                                                    // header byte is 98, followed by a varint length
                                                    // that bounds the sub-message.
                                                    if (num != 12)
                                                    {
                                                        // Field 11 is Player1, read the same way as Player2
                                                        // but stored in the Player1 property. Its header
                                                        // byte is 90.
                                                        if (num != 11)
                                                        {
                                                            // Field 10 is LastRoll, a nested LastRollDto that is
                                                            // merged into the existing LastRoll when one is
                                                            // already set.
                                                            if (num != 10)
                                                            {
                                                                // Field 14 is AcceptedDate, a nullable date. Field
                                                                // 13, tested next, is the IsGameAccepted flag, so
                                                                // this pair is also swapped.
                                                                if (num != 14)
                                                                {
                                                                    // Field 13 is IsGameAccepted, a boolean carried as a
                                                                    // varint, so its header byte is 104.
                                                                    if (num != 13)
                                                                    {
                                                                        // Field 15 is IsRandom. It is the last field whose
                                                                        // header fits in one byte: 15 shifted left by three
                                                                        // is 120, while field 16 gives 128 and needs two
                                                                        // varint bytes.
                                                                        if (num != 15)
                                                                        {
                                                                            // Field 16 is Version, the unsigned 64-bit value
                                                                            // read with ReadUInt64.
                                                                            if (num != 16)
                                                                            {
                                                                                // Field 17 is StartContext, an enum read as a plain
                                                                                // varint and cast without a range check.
                                                                                if (num != 17)
                                                                                {
                                                                                    // Field 18 is GameMode, another enum cast straight
                                                                                    // from the int with no range check.
                                                                                    if (num != 18)
                                                                                    {
                                                                                        // Field 19 is TournamentId, a string. Field 20,
                                                                                        // tested next, is the only enum in this method whose
                                                                                        // range is checked.
                                                                                        if (num != 19)
                                                                                        {
                                                                                            // Field 20 is TournamentType. Its varint header is
                                                                                            // 160, which does not fit in seven bits and so goes
                                                                                            // on the wire as the two bytes 0xA0 0x01.
                                                                                            if (num != 20)
                                                                                            {
                                                                                                // Field 21 is Expiration, a nullable date.
                                                                                                if (num != 21)
                                                                                                {
                                                                                                    // Field 22 is TournamentEntryCommodityKey, a string.
                                                                                                    if (num != 22)
                                                                                                    {
                                                                                                        // Field 23 is TournamentPricePaid, a decimal read
                                                                                                        // through BclHelpers.
                                                                                                        if (num != 23)
                                                                                                        {
                                                                                                            // Field 24 is SitAndGoTierId, a nullable int.
                                                                                                            if (num != 24)
                                                                                                            {
                                                                                                                // Field 25 is SitAndGoRoomId, a string.
                                                                                                                if (num != 25)
                                                                                                                {
                                                                                                                    // Field 26 is PhantomUserType, a nullable enum cast
                                                                                                                    // without a range check.
                                                                                                                    if (num != 26)
                                                                                                                    {
                                                                                                                        // Field 27 is PhantomUserId, a string.
                                                                                                                        if (num != 27)
                                                                                                                        {
                                                                                                                            // Field 28 is IsRanked. From here on the tests run
                                                                                                                            // 30 before 29 and 32 before 31. Each number still
                                                                                                                            // maps to one property, so only the comparison count
                                                                                                                            // changes.
                                                                                                                            if (num != 28)
                                                                                                                            {
                                                                                                                                // Field 30 is Player2RankedPlayAnteRewards, a nested
                                                                                                                                // RankedPlayAnteRewardData.
                                                                                                                                if (num != 30)
                                                                                                                                {
                                                                                                                                    // Field 29 is PlayerCreatedRankedPlayAnteRewards.
                                                                                                                                    // Both reward properties share one reader type, so
                                                                                                                                    // swapping these two numbers would put each player's
                                                                                                                                    // rewards on the other player with no error raised.
                                                                                                                                    if (num != 29)
                                                                                                                                    {
                                                                                                                                        // Field 32 is TimeLimitLastTurnDate, a nullable
                                                                                                                                        // date.
                                                                                                                                        if (num != 32)
                                                                                                                                        {
                                                                                                                                            // Field 31 is TurnTimeLimitMinutes, a nullable int.
                                                                                                                                            // Neither 33 nor 34 is tested anywhere in the chain,
                                                                                                                                            // so headers with those numbers reach the skip at
                                                                                                                                            // the end.
                                                                                                                                            if (num != 31)
                                                                                                                                            {
                                                                                                                                                // Field 35 is Player1Gift and field 36 is
                                                                                                                                                // Player2Gift. Both are GiftRewardDto messages from
                                                                                                                                                // the GiftingGame alias declared at the top of the
                                                                                                                                                // file.
                                                                                                                                                if (num != 35)
                                                                                                                                                {
                                                                                                                                                    if (num != 36)
                                                                                                                                                    {
                                                                                                                                                        // Field 37 is PvPWageringTier, a nested
                                                                                                                                                        // PvPWageringTierDto.
                                                                                                                                                        if (num != 37)
                                                                                                                                                        {
                                                                                                                                                            // Field 38 is PvPWageringCounterChallengeForGameId,
                                                                                                                                                            // a string.
                                                                                                                                                            if (num != 38)
                                                                                                                                                            {
                                                                                                                                                                // Field 39 is TreeClimbKey. Every test costs one
                                                                                                                                                                // comparison, and the chain holds 38 distinct
                                                                                                                                                                // numbers. A field-40 header, or any unknown one,
                                                                                                                                                                // therefore passes all 38 tests before it is
                                                                                                                                                                // handled.
                                                                                                                                                                if (num != 39)
                                                                                                                                                                {
                                                                                                                                                                    // Field 40 is the game outcome. Any other field
                                                                                                                                                                    // number falls through to the skip below.
                                                                                                                                                                    if (num != 40)
                                                                                                                                                                    {
                                                                                                                                                                        // The instance is created before skipping, so a
                                                                                                                                                                        // message made only of unknown fields still yields a
                                                                                                                                                                        // GameDto rather than null.
                                                                                                                                                                        if (instance == null)
                                                                                                                                                                        {
                                                                                                                                                                            // NoteObject registers the new object with the
                                                                                                                                                                            // reader so that reference tracking resolves back to
                                                                                                                                                                            // this instance. This must happen before any nested
                                                                                                                                                                            // reads that might refer back to it.
                                                                                                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                                        }
                                                                                                                                                                        // Unknown field numbers are skipped rather than
                                                                                                                                                                        // rejected, so data written with extra fields can
                                                                                                                                                                        // still be read here.
                                                                                                                                                                        source.SkipField();
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        // Every branch starts with the same lazy creation
                                                                                                                                                                        // check. Whichever field arrives first creates the
                                                                                                                                                                        // GameDto, and the checks in later branches find it
                                                                                                                                                                        // already set.
                                                                                                                                                                        if (instance == null)
                                                                                                                                                                        {
                                                                                                                                                                            // NoteObject is called only when this method creates
                                                                                                                                                                            // the GameDto. A non-null instance passed in is used
                                                                                                                                                                            // as it is and is not registered here.
                                                                                                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                                        }
                                                                                                                                                                        // The outcome value is cast without a range check,
                                                                                                                                                                        // so an unknown number is stored as an undefined
                                                                                                                                                                        // enum value rather than failing. Only
                                                                                                                                                                        // TournamentType below is range-checked.
                                                                                                                                                                        GameOutcome outcome = (GameOutcome)source.ReadInt32();
                                                                                                                                                                        // Outcome is non-nullable, so a present field 40
                                                                                                                                                                        // always overwrites it. Trace: the header 320
                                                                                                                                                                        // arrives as 0xC0 0x02, a varint 2 follows, and
                                                                                                                                                                        // Outcome becomes the GameOutcome whose underlying
                                                                                                                                                                        // value is 2.
                                                                                                                                                                        instance.Outcome = outcome;
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    if (instance == null)
                                                                                                                                                                    {
                                                                                                                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                                    }
                                                                                                                                                                    // ReadString can return null. Only non-null strings
                                                                                                                                                                    // overwrite the property, so a key already on the
                                                                                                                                                                    // instance is kept in that case. The same pattern
                                                                                                                                                                    // applies to every string field in this method.
                                                                                                                                                                    string treeClimbKey = source.ReadString();
                                                                                                                                                                    // If the stream repeats field 39, TreeClimbKey is
                                                                                                                                                                    // overwritten each time, so two entries with
                                                                                                                                                                    // different text leave the later one.
                                                                                                                                                                    if (treeClimbKey != null)
                                                                                                                                                                    {
                                                                                                                                                                        instance.TreeClimbKey = treeClimbKey;
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                if (instance == null)
                                                                                                                                                                {
                                                                                                                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                                }
                                                                                                                                                                // ReadString consumes the length prefix and then
                                                                                                                                                                // that many UTF-8 bytes. The field-38 header is 306,
                                                                                                                                                                // which takes two bytes on the wire.
                                                                                                                                                                string pvPWageringCounterChallengeForGameId = source.ReadString();
                                                                                                                                                                if (pvPWageringCounterChallengeForGameId != null)
                                                                                                                                                                {
                                                                                                                                                                    instance.PvPWageringCounterChallengeForGameId = pvPWageringCounterChallengeForGameId;
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if (instance == null)
                                                                                                                                                            {
                                                                                                                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                            }
                                                                                                                                                            // Nested messages pass the existing sub-object in,
                                                                                                                                                            // so the fields read are merged into it. A new
                                                                                                                                                            // object is created only when the property was null.
                                                                                                                                                            PvPWageringTierDto pvPWageringTier = instance.PvPWageringTier;
                                                                                                                                                            // StartSubItem bounds the reader to the
                                                                                                                                                            // length-prefixed sub-message. EndSubItem must
                                                                                                                                                            // follow with the same token, or the outer field
                                                                                                                                                            // stream goes out of step.
                                                                                                                                                            ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(source);
                                                                                                                                                            // The sub-item bounds the nested Read for
                                                                                                                                                            // PvPWageringTierDto, so its header loop sees only
                                                                                                                                                            // the tier's own fields. It stops at that boundary
                                                                                                                                                            // instead of reading on into the GameDto's fields.
                                                                                                                                                            PvPWageringTierDto pvPWageringTier2 = Read(pvPWageringTier, source);
                                                                                                                                                            // EndSubItem is reached only if the nested Read
                                                                                                                                                            // returns normally. There is no try/finally, so an
                                                                                                                                                            // exception there leaves the reader inside the
                                                                                                                                                            // sub-message and propagates straight out of this
                                                                                                                                                            // method.
                                                                                                                                                            ProtoReader.EndSubItem(token, source);
                                                                                                                                                            // The result is copied to a further local before the
                                                                                                                                                            // null test. Both locals refer to the same object,
                                                                                                                                                            // so the copy does not change what is stored.
                                                                                                                                                            PvPWageringTierDto pvPWageringTier3 = pvPWageringTier2;
                                                                                                                                                            // The nested Read is expected to return an object,
                                                                                                                                                            // and the assignment is guarded so a null result
                                                                                                                                                            // never clears the current tier.
                                                                                                                                                            if (pvPWageringTier3 != null)
                                                                                                                                                            {
                                                                                                                                                                // When PvPWageringTier was null before this field,
                                                                                                                                                                // this assignment is the only way the tier built by
                                                                                                                                                                // Read reaches the GameDto.
                                                                                                                                                                instance.PvPWageringTier = pvPWageringTier3;
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if (instance == null)
                                                                                                                                                        {
                                                                                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                        }
                                                                                                                                                        // Player2Gift and Player1Gift (fields 36 and 35) use
                                                                                                                                                        // the same merge-into-existing pattern as the
                                                                                                                                                        // wagering tier.
                                                                                                                                                        GiftingGame.GiftRewardDto player2Gift = instance.Player2Gift;
                                                                                                                                                        // This branch handles field 36 and fills
                                                                                                                                                        // Player2Gift. The field-35 branch just below fills
                                                                                                                                                        // Player1Gift with the same steps.
                                                                                                                                                        ProtoBuf.SubItemToken token2 = ProtoReader.StartSubItem(source);
                                                                                                                                                        // Overload resolution picks the GiftRewardDto Read
                                                                                                                                                        // from the static type of player2Gift. The
                                                                                                                                                        // variable's declared type, not the runtime value,
                                                                                                                                                        // decides which reader parses these bytes.
                                                                                                                                                        GiftingGame.GiftRewardDto giftRewardDto = Read(player2Gift, source);
                                                                                                                                                        ProtoReader.EndSubItem(token2, source);
                                                                                                                                                        GiftingGame.GiftRewardDto giftRewardDto2 = giftRewardDto;
                                                                                                                                                        // Player2Gift is never set to null here. A null
                                                                                                                                                        // result leaves any earlier gift in place.
                                                                                                                                                        if (giftRewardDto2 != null)
                                                                                                                                                        {
                                                                                                                                                            instance.Player2Gift = giftRewardDto2;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (instance == null)
                                                                                                                                                    {
                                                                                                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                    }
                                                                                                                                                    // Field 35 merges into Player1Gift. If the stream
                                                                                                                                                    // holds field 35 twice, the second sub-message is
                                                                                                                                                    // passed the object the first one stored, so both
                                                                                                                                                    // feed the same GiftRewardDto.
                                                                                                                                                    GiftingGame.GiftRewardDto player1Gift = instance.Player1Gift;
                                                                                                                                                    ProtoBuf.SubItemToken token3 = ProtoReader.StartSubItem(source);
                                                                                                                                                    GiftingGame.GiftRewardDto giftRewardDto3 = Read(player1Gift, source);
                                                                                                                                                    ProtoReader.EndSubItem(token3, source);
                                                                                                                                                    GiftingGame.GiftRewardDto giftRewardDto4 = giftRewardDto3;
                                                                                                                                                    // As with the other nested fields, only a non-null
                                                                                                                                                    // result replaces Player1Gift.
                                                                                                                                                    if (giftRewardDto4 != null)
                                                                                                                                                    {
                                                                                                                                                        instance.Player1Gift = giftRewardDto4;
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                // Field 31 feeds TurnTimeLimitMinutes. Like every
                                                                                                                                                // int field here it uses ReadInt32, so a value of 30
                                                                                                                                                // is one varint byte, while a negative value takes
                                                                                                                                                // ten bytes on the wire.
                                                                                                                                                if (instance == null)
                                                                                                                                                {
                                                                                                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                                }
                                                                                                                                                // A present field always produces a value.
                                                                                                                                                // TurnTimeLimitMinutes becomes null only when field
                                                                                                                                                // 32 is absent and it was null before.
                                                                                                                                                int? num2 = instance.TurnTimeLimitMinutes = source.ReadInt32();
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            // Field 32 sets TimeLimitLastTurnDate, which sits
                                                                                                                                            // next to TurnTimeLimitMinutes (field 31) in the
                                                                                                                                            // swapped test order above.
                                                                                                                                            if (instance == null)
                                                                                                                                            {
                                                                                                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                            }
                                                                                                                                            // BclHelpers.ReadDateTime reads protobuf-net's own
                                                                                                                                            // DateTime encoding, which is itself a sub-message.
                                                                                                                                            // A writer must use the matching BclHelpers encoding
                                                                                                                                            // for this field.
                                                                                                                                            DateTime? value2 = instance.TimeLimitLastTurnDate = BclHelpers.ReadDateTime(source);
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (instance == null)
                                                                                                                                        {
                                                                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                        }
                                                                                                                                        // Field 30 fills the ranked-play ante rewards for
                                                                                                                                        // the player who created the game. Field 28 fills
                                                                                                                                        // those for player 2.
                                                                                                                                        RankedPlayAnteRewardData playerCreatedRankedPlayAnteRewards = instance.PlayerCreatedRankedPlayAnteRewards;
                                                                                                                                        // This branch handles field 29. The
                                                                                                                                        // PlayerCreatedRankedPlayAnteRewards already on the
                                                                                                                                        // instance is passed in for merging, and the token
                                                                                                                                        // pairs the start and end of the sub-message as in
                                                                                                                                        // the other nested branches.
                                                                                                                                        ProtoBuf.SubItemToken token4 = ProtoReader.StartSubItem(source);
                                                                                                                                        RankedPlayAnteRewardData rankedPlayAnteRewardData = Read(playerCreatedRankedPlayAnteRewards, source);
                                                                                                                                        ProtoReader.EndSubItem(token4, source);
                                                                                                                                        RankedPlayAnteRewardData rankedPlayAnteRewardData2 = rankedPlayAnteRewardData;
                                                                                                                                        // A null result leaves the player-created rewards as
                                                                                                                                        // they were.
                                                                                                                                        if (rankedPlayAnteRewardData2 != null)
                                                                                                                                        {
                                                                                                                                            instance.PlayerCreatedRankedPlayAnteRewards = rankedPlayAnteRewardData2;
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (instance == null)
                                                                                                                                    {
                                                                                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                    }
                                                                                                                                    // Field 30 fills Player2RankedPlayAnteRewards
                                                                                                                                    // through the same RankedPlayAnteRewardData reader.
                                                                                                                                    // The two properties share one wire layout and
                                                                                                                                    // differ only in field number.
                                                                                                                                    RankedPlayAnteRewardData player2RankedPlayAnteRewards = instance.Player2RankedPlayAnteRewards;
                                                                                                                                    ProtoBuf.SubItemToken token5 = ProtoReader.StartSubItem(source);
                                                                                                                                    RankedPlayAnteRewardData rankedPlayAnteRewardData3 = Read(player2RankedPlayAnteRewards, source);
                                                                                                                                    ProtoReader.EndSubItem(token5, source);
                                                                                                                                    RankedPlayAnteRewardData rankedPlayAnteRewardData4 = rankedPlayAnteRewardData3;
                                                                                                                                    if (rankedPlayAnteRewardData4 != null)
                                                                                                                                    {
                                                                                                                                        instance.Player2RankedPlayAnteRewards = rankedPlayAnteRewardData4;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                // Field 28 sets IsRanked, which is non-nullable. The
                                                                                                                                // last field-28 value wins, and a missing field
                                                                                                                                // leaves the flag as the instance had it.
                                                                                                                                if (instance == null)
                                                                                                                                {
                                                                                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                                }
                                                                                                                                // ReadBoolean reads a varint: the byte 1 gives true
                                                                                                                                // and 0 gives false.
                                                                                                                                bool isRanked = source.ReadBoolean();
                                                                                                                                instance.IsRanked = isRanked;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (instance == null)
                                                                                                                            {
                                                                                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                            }
                                                                                                                            // Field 27 sets PhantomUserId. As with the other
                                                                                                                            // strings, a null result from ReadString leaves the
                                                                                                                            // earlier value in place.
                                                                                                                            string phantomUserId = source.ReadString();
                                                                                                                            if (phantomUserId != null)
                                                                                                                            {
                                                                                                                                instance.PhantomUserId = phantomUserId;
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // Field 26 sets PhantomUserType. Even a value of 0
                                                                                                                        // produces a non-null enum, so only an absent field
                                                                                                                        // can leave the property unchanged.
                                                                                                                        if (instance == null)
                                                                                                                        {
                                                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                        }
                                                                                                                        // The value is cast to the nullable enum without
                                                                                                                        // validation. Any integer, including an undefined
                                                                                                                        // value, is stored.
                                                                                                                        PhantomUserType? phantomUserType = instance.PhantomUserType = (PhantomUserType)source.ReadInt32();
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (instance == null)
                                                                                                                    {
                                                                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                    }
                                                                                                                    // Field 25 sets SitAndGoRoomId, which each non-null
                                                                                                                    // occurrence overwrites.
                                                                                                                    string sitAndGoRoomId = source.ReadString();
                                                                                                                    if (sitAndGoRoomId != null)
                                                                                                                    {
                                                                                                                        instance.SitAndGoRoomId = sitAndGoRoomId;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // Field 24 sets SitAndGoTierId. The int converts to
                                                                                                                // int? implicitly, so a zero on the wire becomes 0,
                                                                                                                // which is distinct from null.
                                                                                                                if (instance == null)
                                                                                                                {
                                                                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                                }
                                                                                                                // SitAndGoTierId is nullable and is set only when
                                                                                                                // field 22 appears in the stream.
                                                                                                                int? num2 = instance.SitAndGoTierId = source.ReadInt32();
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // Field 23 sets TournamentPricePaid. The property is
                                                                                                            // a non-nullable decimal, so a missing field leaves
                                                                                                            // the instance's existing or default price.
                                                                                                            if (instance == null)
                                                                                                            {
                                                                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                            }
                                                                                                            // The decimal uses the BclHelpers encoding rather
                                                                                                            // than a plain protobuf scalar, so it is not a
                                                                                                            // single varint or double on the wire.
                                                                                                            decimal value3 = instance.TournamentPricePaid = BclHelpers.ReadDecimal(source);
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (instance == null)
                                                                                                        {
                                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                        }
                                                                                                        // Field 22 sets TournamentEntryCommodityKey. Only a
                                                                                                        // non-null result replaces it.
                                                                                                        string tournamentEntryCommodityKey = source.ReadString();
                                                                                                        if (tournamentEntryCommodityKey != null)
                                                                                                        {
                                                                                                            instance.TournamentEntryCommodityKey = tournamentEntryCommodityKey;
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (instance == null)
                                                                                                    {
                                                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                    }
                                                                                                    // Field 21 sets Expiration. The non-null DateTime
                                                                                                    // from ReadDateTime is assigned to the nullable
                                                                                                    // property, so a present field never leaves it null.
                                                                                                    DateTime? value2 = instance.Expiration = BclHelpers.ReadDateTime(source);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Field 20 sets TournamentType. Trace: a value of 3
                                                                                                // passes both bounds and is cast. A value of -1
                                                                                                // fails the lower bound and 6 fails the upper one,
                                                                                                // and both go to ThrowEnumException.
                                                                                                if (instance == null)
                                                                                                {
                                                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                                }
                                                                                                // Field 19 is validated against the range 0 to 5
                                                                                                // inclusive. For example, 5 is accepted and 6 is
                                                                                                // rejected.
                                                                                                int tournamentTypeValue = source.ReadInt32();
                                                                                                // The two bounds together accept exactly six values,
                                                                                                // 0 through 5. A TournamentType member added at 6
                                                                                                // would still fail this test until the upper bound
                                                                                                // is raised.
                                                                                                if (tournamentTypeValue >= 0 && tournamentTypeValue <= 5)
                                                                                                {
                                                                                                    // The checked value is kept in the local declared
                                                                                                    // before the loop. If the stream carries field 20
                                                                                                    // twice, first 2 and then 4, TournamentType ends up
                                                                                                    // as 4.
                                                                                                    tournamentType = (TournamentType)tournamentTypeValue;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // ThrowEnumException is expected to throw. If it
                                                                                                    // returns, TournamentType still gets the previously
                                                                                                    // accepted value held in the local declared above.
                                                                                                    source.ThrowEnumException(typeof(TournamentType), tournamentTypeValue);
                                                                                                }
                                                                                                // The validated value is stored as nullable. A game
                                                                                                // without field 19 keeps whatever TournamentType it
                                                                                                // had before.
                                                                                                TournamentType? tournamentType2 = instance.TournamentType = tournamentType;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (instance == null)
                                                                                            {
                                                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                            }
                                                                                            // Field 19 sets TournamentId. Only a non-null result
                                                                                            // replaces it.
                                                                                            string tournamentId = source.ReadString();
                                                                                            if (tournamentId != null)
                                                                                            {
                                                                                                instance.TournamentId = tournamentId;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (instance == null)
                                                                                        {
                                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                        }
                                                                                        // Field 18 sets GameMode. The int is cast straight
                                                                                        // to the enum, so a value the enum does not define
                                                                                        // is stored unchanged rather than causing an error.
                                                                                        GameMode gameMode = (GameMode)source.ReadInt32();
                                                                                        instance.GameMode = gameMode;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (instance == null)
                                                                                    {
                                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                    }
                                                                                    // Field 17 sets StartContext, cast in the same
                                                                                    // unchecked way as GameMode and Outcome.
                                                                                    StartContext startContext = (StartContext)source.ReadInt32();
                                                                                    instance.StartContext = startContext;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Field 16 sets Version. Its header 128 takes the
                                                                                // two bytes 0x80 0x01, and it is the lowest field
                                                                                // number in this message whose header needs more
                                                                                // than one byte.
                                                                                if (instance == null)
                                                                                {
                                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                                }
                                                                                // Version is read as an unsigned 64-bit varint. A
                                                                                // writer must use the same unsigned encoding, or
                                                                                // large values will not round-trip.
                                                                                ulong version = source.ReadUInt64();
                                                                                // Version is overwritten by the last field-16 value.
                                                                                // For example, 300 arrives as the varint bytes 0xAC
                                                                                // 0x02: the low seven bits 44 with the continuation
                                                                                // bit set, then 2.
                                                                                instance.Version = version;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (instance == null)
                                                                            {
                                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                            }
                                                                            // Field 15 sets IsRandom, a varint boolean like
                                                                            // IsRanked.
                                                                            bool isRandom = source.ReadBoolean();
                                                                            instance.IsRandom = isRandom;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (instance == null)
                                                                        {
                                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                        }
                                                                        // Field 13 sets IsGameAccepted. The last occurrence
                                                                        // wins.
                                                                        bool isGameAccepted = source.ReadBoolean();
                                                                        instance.IsGameAccepted = isGameAccepted;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (instance == null)
                                                                    {
                                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                    }
                                                                    // Field 14 sets AcceptedDate. A present field always
                                                                    // produces a value.
                                                                    DateTime? value2 = instance.AcceptedDate = BclHelpers.ReadDateTime(source);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (instance == null)
                                                                {
                                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                                }
                                                                // Field 10 passes the current LastRoll in. Once the
                                                                // first field-10 entry has been stored, repeated
                                                                // entries go to the same LastRollDto.
                                                                LastRollDto lastRoll = instance.LastRoll;
                                                                ProtoBuf.SubItemToken token6 = ProtoReader.StartSubItem(source);
                                                                // The LastRollDto overload of Read is chosen by the
                                                                // static type of lastRoll.
                                                                LastRollDto lastRollDto = Read(lastRoll, source);
                                                                ProtoReader.EndSubItem(token6, source);
                                                                LastRollDto lastRollDto2 = lastRollDto;
                                                                // LastRoll is never cleared here. Only a non-null
                                                                // result replaces it.
                                                                if (lastRollDto2 != null)
                                                                {
                                                                    instance.LastRoll = lastRollDto2;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (instance == null)
                                                            {
                                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                                            }
                                                            // Field 11 reads Player1 into the existing PlayerDto
                                                            // if one is already set. A null property hands null
                                                            // to the nested Read.
                                                            PlayerDto player = instance.Player1;
                                                            ProtoBuf.SubItemToken token7 = ProtoReader.StartSubItem(source);
                                                            // Player1 (field 11) and Player2 (field 12) are read
                                                            // the same way. If the stream repeats the field, the
                                                            // data merges into the same PlayerDto.
                                                            PlayerDto playerDto = Read(player, source);
                                                            // EndSubItem must get token7 from this branch's own
                                                            // StartSubItem. A token from another sub-item would
                                                            // close the wrong length boundary.
                                                            ProtoReader.EndSubItem(token7, source);
                                                            PlayerDto playerDto2 = playerDto;
                                                            if (playerDto2 != null)
                                                            {
                                                                instance.Player1 = playerDto2;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (instance == null)
                                                        {
                                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                                        }
                                                        // Field 12 reads Player2 with the same PlayerDto
                                                        // reader as Player1. The two players share one wire
                                                        // layout and differ only in field number.
                                                        PlayerDto player2 = instance.Player2;
                                                        ProtoBuf.SubItemToken token8 = ProtoReader.StartSubItem(source);
                                                        PlayerDto playerDto3 = Read(player2, source);
                                                        ProtoReader.EndSubItem(token8, source);
                                                        PlayerDto playerDto4 = playerDto3;
                                                        if (playerDto4 != null)
                                                        {
                                                            // A null result leaves Player2 unchanged, matching
                                                            // the other nested properties.
                                                            instance.Player2 = playerDto4;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (instance == null)
                                                    {
                                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                                    }
                                                    // Field 8 sets LastMove, with header byte 66.
                                                    string lastMove = source.ReadString();
                                                    if (lastMove != null)
                                                    {
                                                        instance.LastMove = lastMove;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (instance == null)
                                                {
                                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                                }
                                                // Field 9 sets LastMoveDate through the same
                                                // BclHelpers date reader as the other dates.
                                                DateTime? value2 = instance.LastMoveDate = BclHelpers.ReadDateTime(source);
                                            }
                                        }
                                        else
                                        {
                                            // Field 7 sets Status.
                                            if (instance == null)
                                            {
                                                ProtoReader.NoteObject(instance = new GameDto(), source);
                                            }
                                            // Status is cast without a range check, so
                                            // unrecognized numbers pass through as undefined
                                            // GameStatus values.
                                            GameStatus status = (GameStatus)source.ReadInt32();
                                            // Status is non-nullable, so a missing field 7 leaves
                                            // the instance's earlier Status.
                                            instance.Status = status;
                                        }
                                    }
                                    else
                                    {
                                        // Field 6 sets ResigningPlayerId.
                                        if (instance == null)
                                        {
                                            ProtoReader.NoteObject(instance = new GameDto(), source);
                                        }
                                        // ResigningPlayerId and WinningPlayerId are nullable.
                                        // Their presence on the wire is what marks them as set.
                                        int? resigningPlayerId = instance.ResigningPlayerId = source.ReadInt32();
                                    }
                                }
                                else
                                {
                                    if (instance == null)
                                    {
                                        ProtoReader.NoteObject(instance = new GameDto(), source);
                                    }
                                    // Field 5 sets WinningPlayerId. A present value of 0 is stored
                                    // as 0, not as null.
                                    int? winningPlayerId = instance.WinningPlayerId = source.ReadInt32();
                                }
                            }
                            else
                            {
                                if (instance == null)
                                {
                                    ProtoReader.NoteObject(instance = new GameDto(), source);
                                }
                                // CurrentPlayerId is non-nullable. If field 4 is absent, the
                                // instance's existing or default value remains.
                                int currentPlayerId = source.ReadInt32();
                                // CurrentPlayerId takes the last field-4 value. For example, 7
                                // arrives as the header byte 32 followed by the byte 7.
                                instance.CurrentPlayerId = currentPlayerId;
                            }
                        }
                        else
                        {
                            if (instance == null)
                            {
                                ProtoReader.NoteObject(instance = new GameDto(), source);
                            }
                            // Field 3 sets GameOverDate.
                            DateTime? value2 = instance.GameOverDate = BclHelpers.ReadDateTime(source);
                        }
                    }
                    else
                    {
                        // Field 2 sets CreatedDate, which is overwritten whenever the field is
                        // present.
                        if (instance == null)
                        {
                            ProtoReader.NoteObject(instance = new GameDto(), source);
                        }
                        // CreatedDate is a non-nullable DateTime, unlike the other dates read in
                        // this method, which are nullable.
                        DateTime value4 = instance.CreatedDate = BclHelpers.ReadDateTime(source);
                    }
                }
                else
                {
                    if (instance == null)
                    {
                        ProtoReader.NoteObject(instance = new GameDto(), source);
                    }
                    // Field 1 sets GameId, read like the other strings, with header byte 10.
                    string gameId = source.ReadString();
                    if (gameId != null)
                    {
                        instance.GameId = gameId;
                    }
                }
            }
            // An empty stream still returns a new, registered GameDto, so callers never receive
            // null.
            if (instance == null)
            {
                // This creation runs only when the loop ran zero times. Any field, known or
                // unknown, would already have created the instance inside the loop.
                ProtoReader.NoteObject(instance = new GameDto(), source);
            }
            // When a GameDto was passed in, that same object is returned. When null was passed,
            // the result is the object created and registered during this call.
            return instance;
        }
        /// <summary>
        /// Writes a GameGetResponse as a protobuf message. Null reference fields and null nullable
        /// fields are left out. The three int counts, fields 3 to 5, are always written, even when
        /// they are zero.
        /// </summary>
        private static void Write(GameGetResponse instance, ProtoWriter dest)
        {
            // Only the exact GameGetResponse type is accepted. A subclass would carry members this
            // writer does not know about, so it throws instead of silently dropping them.
            if (instance.GetType() != typeof(GameGetResponse))
            {
                // The type check runs before any byte is written, so a rejected call leaves dest
                // as it was. A null instance fails even earlier, with a NullReferenceException
                // from GetType.
                TypeModel.ThrowUnexpectedSubtype(typeof(GameGetResponse), instance.GetType());
            }
            // One token variable serves every sub-item written below. Each value lives only
            // between its own StartSubItem and EndSubItem.
            ProtoBuf.SubItemToken token;
            // Field 1 holds Game as a nested GameDto message. Field numbers then rise through this
            // method, although a reader such as the Read loop above accepts any order.
            GameDto game = instance.Game;
            if (game != null)
            {
                // Header byte 10 is field 1 with wire type 2. Every nested message in this method
                // uses this length-delimited type.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                // Sub-messages are written with a length prefix, and each StartSubItem must pair
                // with its own EndSubItem. The reused token variable is safe only because each
                // pair completes before the next one starts.
                token = ProtoWriter.StartSubItem(game, dest);
                // Write resolves to the GameDto overload from the static type of game.
                Write(game, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // Messages go out as repeated field 2. A null list and an empty list both write
            // nothing, so a reader cannot tell them apart.
            IList<MessageDto> messages = instance.Messages;
            if (messages != null)
            {
                IList<MessageDto> list = messages;
                // Each message is written as its own repeated field-2 entry, not as one packed
                // block. The items are not null-checked, unlike the incentives below, so a null
                // entry goes to Write(MessageDto) as is.
                foreach (MessageDto message in list)
                {
                    // Header byte 18 is written once per message. For example, three messages give
                    // three field-2 entries, each with its own length prefix.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(message, dest);
                    Write(message, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Fields 3, 4 and 5 carry GlobalBonusRollCount, BonusRollCount and MessageCount, in
            // that order.
            int globalBonusRollCount = instance.GlobalBonusRollCount;
            // Non-nullable counts are written unconditionally. Zero goes on the wire as a one-byte
            // varint after the header.
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            // With header 24 and a value of 0, this field takes two bytes. A negative count is
            // sign-extended by WriteInt32 into a ten-byte varint.
            ProtoWriter.WriteInt32(globalBonusRollCount, dest);
            int bonusRollCount = instance.BonusRollCount;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            // Header byte 32 is field 4 as a varint.
            ProtoWriter.WriteInt32(bonusRollCount, dest);
            int messageCount = instance.MessageCount;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            // Header byte 40 is field 5 as a varint.
            ProtoWriter.WriteInt32(messageCount, dest);
            // ProjectedScore, SeasonProgress and SitAndGoNextEntryCommodityQuantity are nullable,
            // and each is written only when it has a value.
            int? projectedScore = instance.ProjectedScore;
            // A null ProjectedScore writes nothing, so a reader sees it as absent rather than as
            // zero.
            if (projectedScore != null)
            {
                // After the null test, GetValueOrDefault returns the held value. For example, 42
                // is written after header 48 as the single byte 42.
                int valueOrDefault3 = projectedScore.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt32(valueOrDefault3, dest);
            }
            // Prompt is field 7. A null string writes nothing, while an empty string writes header
            // 58 and a length of zero.
            string prompt = instance.Prompt;
            if (prompt != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(prompt, dest);
            }
            // CompletedAchievements go out as repeated field 8, header 66, with one sub-message
            // per item in list order.
            IList<AchievementWithProgress> completedAchievements = instance.CompletedAchievements;
            if (completedAchievements != null)
            {
                foreach (AchievementWithProgress achievementWithProgress in completedAchievements)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(achievementWithProgress, dest);
                    // The AchievementWithProgress overload of Write is chosen by the loop
                    // variable's static type.
                    Write(achievementWithProgress, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // SeasonProgress is field 9, header 72, written only when it has a value.
            int? seasonProgress = instance.SeasonProgress;
            if (seasonProgress != null)
            {
                int valueOrDefault = seasonProgress.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
                ProtoWriter.WriteInt32(valueOrDefault, dest);
            }
            // SitAndGoNextEntryCommodityKey is field 10, header 82, written only when it is
            // non-null.
            string sitAndGoNextEntryCommodityKey = instance.SitAndGoNextEntryCommodityKey;
            if (sitAndGoNextEntryCommodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                ProtoWriter.WriteString(sitAndGoNextEntryCommodityKey, dest);
            }
            // The local seasonProgress is reused to hold SitAndGoNextEntryCommodityQuantity. Its
            // own value has already been written by this point, so the reuse has no effect on
            // field 9.
            seasonProgress = instance.SitAndGoNextEntryCommodityQuantity;
            // SitAndGoNextEntryCommodityQuantity is field 11, header 88. For example, a quantity
            // of 3 writes the two bytes 88 and 3.
            if (seasonProgress != null)
            {
                int valueOrDefault2 = seasonProgress.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
                ProtoWriter.WriteInt32(valueOrDefault2, dest);
            }
            // CommunityEventsPvPRewards is written as field 12, header 98, with one sub-message
            // per key. A null dictionary writes nothing.
            Dictionary<string, List<RewardModel>> communityEventsPvPRewards = instance.CommunityEventsPvPRewards;
            if (communityEventsPvPRewards != null)
            {
                Dictionary<string, List<RewardModel>> dictionary = communityEventsPvPRewards;
                // Each dictionary entry becomes one field-12 sub-message, a key and value pair,
                // which follows the protobuf map-entry convention. Dictionary enumeration order is
                // not guaranteed, so byte output may differ for equal maps.
                foreach (KeyValuePair<string, List<RewardModel>> data in dictionary)
                {
                    ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                    // A null object is passed for entries because a KeyValuePair is a value type
                    // and takes no part in reference tracking.
                    token = ProtoWriter.StartSubItem(null, dest);
                    // Write resolves to the KeyValuePair<string, List<RewardModel>> overload, so
                    // the pair as a whole, key and value, goes inside this field-12 sub-item.
                    Write(data, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Incentives is field 13, header 106. The array is walked in index order.
            IncentiveModel[] incentives = instance.Incentives;
            if (incentives != null)
            {
                foreach (IncentiveModel incentiveModel in incentives)
                {
                    // Null array slots are skipped, so a reader gets fewer incentives than the
                    // array length. For example, an array of three holding one null yields two
                    // field-13 entries.
                    if (incentiveModel != null)
                    {
                        ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                        // Only non-null incentives reach this point, so every field-13 sub-item
                        // written holds a real IncentiveModel.
                        token = ProtoWriter.StartSubItem(incentiveModel, dest);
                        Write(incentiveModel, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            // PvpStatistics is field 14, header 114, written as a single nested
            // DicePvPStatisticsDocument.
            DicePvPStatisticsDocument pvpStatistics = instance.PvpStatistics;
            if (pvpStatistics != null)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                token = ProtoWriter.StartSubItem(pvpStatistics, dest);
                Write(pvpStatistics, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // EndGameRewardContext is field 15, header 122. It is the last field in this method
            // whose header fits in one byte.
            EndGameRewardContext endGameRewardContext = instance.EndGameRewardContext;
            if (endGameRewardContext != null)
            {
                ProtoWriter.WriteFieldHeader(15, WireType.String, dest);
                token = ProtoWriter.StartSubItem(endGameRewardContext, dest);
                Write(endGameRewardContext, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // EndGameRewards is written with header 138, which needs the two varint bytes 0x8A
            // 0x01.
            EndGameRewardsDto endGameRewards = instance.EndGameRewards;
            if (endGameRewards != null)
            {
                // Field 16 is never written. End-game rewards go out under field 17, directly
                // after the reward context in field 15.
                ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
                token = ProtoWriter.StartSubItem(endGameRewards, dest);
                // The EndGameRewardsDto overload of Write is chosen by the static type of
                // endGameRewards.
                Write(endGameRewards, dest);
                // No end marker follows the last field. The enclosing sub-item length or the end
                // of the stream tells a reader where the message stops, which is what makes a
                // reader's field-header loop return zero.
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
}
