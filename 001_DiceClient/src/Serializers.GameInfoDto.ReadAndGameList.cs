/*
 * Decodes and encodes the protobuf messages for a player's game list, working directly against
 * protobuf-net's ProtoReader and ProtoWriter. Writing starts at the Response<GameListResponse>
 * wrapper, which emits its error, success flag and trace, then nests the GameListResponse as field
 * 101. That in turn writes each game of its two lists as a length-delimited sub-message. Reading a
 * GameListResponse calls the GameInfoDto reader once per list item, and that reader hands each
 * nested message to the Read overload for its type. Every nested read or write is bracketed by a
 * StartSubItem/EndSubItem pair on the same reader or writer, and the pair must stay balanced for
 * the outer message to resume at the right position.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;
using TorneVik.Dice.Common.Rivalry;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Fills a GameInfoDto from the current message by reading one field header per loop pass
        /// and dispatching on its field number. When instance is non-null, fields found in the
        /// stream overwrite or merge into it and absent fields keep their existing values, so this
        /// merges rather than resets. When instance is null, the object is created at the first
        /// field of any kind. The result is never null: a message with no fields still returns a
        /// fresh GameInfoDto holding default values.
        /// </summary>
        private static GameInfoDto Read(GameInfoDto instance, ProtoReader source)
        {
            int key;
            GameInfoDto obj;
            // obj1 is a temporary shared by the Player1 and Player2 cases only; each of those
            // cases assigns it before reading it.
            PlayerInfoDto obj1;
            // ReadFieldHeader yields the field number of the next field, and zero at the end of
            // the current message or sub-item, which ends the loop.
            while ((key = source.ReadFieldHeader()) > 0)
            {
                switch (key)
                {
                    case 1:
                        {
                            // Every case repeats this creation check because whichever field
                            // arrives first, known or unknown, has to create the object; later
                            // cases then find instance already set and skip it.
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                // The new object is registered with the reader right after
                                // construction and before any of its fields are assigned, the same
                                // order used at every creation site in this method.
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // A null string is never stored, so it cannot wipe a GameId that a
                            // merged instance already holds; any non-null value, including an
                            // empty one, replaces it.
                            string str = source.ReadString();
                            if (str != null)
                            {
                                instance.GameId = str;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Every date field in this method is decoded with
                            // BclHelpers.ReadDateTime, so all of them share one wire encoding for
                            // DateTime.
                            instance.CreatedDate = BclHelpers.ReadDateTime(source);
                            continue;
                        }
                    case 3:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // ReadInt32 takes the value as a signed 32-bit number with no range
                            // check; zero or negative ids are stored as they are.
                            instance.OpponentUserId = source.ReadInt32();
                            continue;
                        }
                    case 4:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str1 = source.ReadString();
                            if (str1 != null)
                            {
                                instance.OpponentName = str1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 5:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str2 = source.ReadString();
                            if (str2 != null)
                            {
                                instance.OpponentDisplayName = str2;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 6:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // A boolean that is absent from the stream leaves IsYourTurn at its
                            // current value, which is false on a newly created object.
                            instance.IsYourTurn = source.ReadBoolean();
                            continue;
                        }
                    case 7:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // The current Player1 is passed in, so the nested read merges into it.
                            // If field 7 appears twice, the second occurrence updates the same
                            // object instead of replacing it, and when Player1 is null the nested
                            // read creates one.
                            PlayerInfoDto player1 = instance.Player1;
                            // StartSubItem limits the reader to the nested message's bytes, and
                            // EndSubItem returns it to this message; dropping either call would
                            // leave the outer loop reading at the wrong position.
                            SubItemToken subItemToken = ProtoReader.StartSubItem(source);
                            PlayerInfoDto player1a = Read(player1, source);
                            ProtoReader.EndSubItem(subItemToken, source);
                            obj1 = player1a;
                            // The assignment is skipped for a null result, so an existing Player1
                            // is never cleared by this step.
                            if (obj1 != null)
                            {
                                instance.Player1 = obj1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 8:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Player2 follows the same merge path as Player1 but uses field 8. It
                            // reuses the shared obj1 temporary, which is safe because each case
                            // writes obj1 before it reads it.
                            PlayerInfoDto player2 = instance.Player2;
                            SubItemToken subItemToken1 = ProtoReader.StartSubItem(source);
                            PlayerInfoDto player2a = Read(player2, source);
                            ProtoReader.EndSubItem(subItemToken1, source);
                            obj1 = player2a;
                            if (obj1 != null)
                            {
                                instance.Player2 = obj1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 9:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str3 = source.ReadString();
                            if (str3 != null)
                            {
                                instance.OpponentPictureUrlSmall = str3;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 10:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str4 = source.ReadString();
                            if (str4 != null)
                            {
                                instance.OpponentPictureUrlMedium = str4;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 11:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // The integer is cast to StartContext without checking that it names a
                            // defined member, so an unrecognised wire value is kept as a raw
                            // number rather than rejected.
                            instance.StartContext = (StartContext)source.ReadInt32();
                            continue;
                        }
                    case 12:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Wrapping in a nullable makes the presence of field 12 visible: after
                            // reading, HasValue is true. If the field never appears, the property
                            // keeps its prior value, which is null on a fresh object.
                            instance.LastMoveDate = new DateTime?(BclHelpers.ReadDateTime(source));
                            continue;
                        }
                    case 13:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str5 = source.ReadString();
                            if (str5 != null)
                            {
                                instance.LastMove = str5;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 14:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // LastRoll is merged the same way as the players: the current value
                            // goes into the nested read, and only a non-null result is stored
                            // back.
                            LastRollDto lastRoll = instance.LastRoll;
                            SubItemToken subItemToken2 = ProtoReader.StartSubItem(source);
                            LastRollDto lastRollDto = Read(lastRoll, source);
                            ProtoReader.EndSubItem(subItemToken2, source);
                            LastRollDto lastRollDto1 = lastRollDto;
                            if (lastRollDto1 != null)
                            {
                                instance.LastRoll = lastRollDto1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 15:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // UsersTurn is a plain int, so a stream without field 15 cannot be
                            // told apart from one that sends 0.
                            instance.UsersTurn = source.ReadInt32();
                            continue;
                        }
                    case 16:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            instance.UnreadMessageCount = source.ReadInt32();
                            continue;
                        }
                    case 17:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Version is read as an unsigned 64-bit value, so numbers above
                            // long.MaxValue are kept without wrapping to negative.
                            instance.Version = source.ReadUInt64();
                            continue;
                        }
                    case 18:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Status uses the same unchecked enum cast as StartContext.
                            instance.Status = (GameStatus)source.ReadInt32();
                            continue;
                        }
                    case 19:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // A wire value of 0 here gives SeasonProgress a value of 0 with
                            // HasValue true, which differs from a message that omits field 19 and
                            // leaves it null.
                            instance.SeasonProgress = new int?(source.ReadInt32());
                            continue;
                        }
                    case 20:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // WinningPlayerId and ResigningPlayerId below are read the same way;
                            // each is set only when its own field is present, so a game can carry
                            // neither, one or both.
                            instance.WinningPlayerId = new int?(source.ReadInt32());
                            continue;
                        }
                    case 21:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            instance.ResigningPlayerId = new int?(source.ReadInt32());
                            continue;
                        }
                    case 22:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            instance.GameOverDate = new DateTime?(BclHelpers.ReadDateTime(source));
                            continue;
                        }
                    case 23:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str6 = source.ReadString();
                            if (str6 != null)
                            {
                                instance.TournamentId = str6;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 24:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Unlike the plain casts elsewhere, the tournament type is checked
                            // value by value. Wire values 0 to 5 map to Unknown, Daily, Weekly,
                            // Monthly, 4 and Premium, in that order. Any other number is stored
                            // as it is.
                            int num = source.ReadInt32();
                            // Each branch sets TournamentType with HasValue true, even for wire
                            // value 0, so a present field is never read back as null. For example,
                            // wire 7 and wire -1 both fall through every test to the final branch
                            // and are stored as those numbers.
                            if (num == 0)
                            {
                                instance.TournamentType = new TournamentType?(TournamentType.Unknown);
                                continue;
                            }
                            else if (num != 1)
                            {
                                if (num == 2)
                                {
                                    instance.TournamentType = new TournamentType?(TournamentType.Weekly);
                                    continue;
                                }
                                else if (num == 3)
                                {
                                    instance.TournamentType = new TournamentType?(TournamentType.Monthly);
                                    continue;
                                }
                                else if (num == 4)
                                {
                                    instance.TournamentType = new TournamentType?((TournamentType)4);
                                    continue;
                                }
                                else if (num == 5)
                                {
                                    instance.TournamentType = new TournamentType?(TournamentType.Premium);
                                    continue;
                                }
                                else
                                {
                                    instance.TournamentType = (TournamentType)num;
                                    continue;
                                }
                            }
                            else
                            {
                                instance.TournamentType = new TournamentType?(TournamentType.Daily);
                                continue;
                            }
                        }
                    case 25:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Expiration, like the other nullable dates, is set only when field 25
                            // is present; nothing here compares it with the other dates.
                            instance.Expiration = new DateTime?(BclHelpers.ReadDateTime(source));
                            continue;
                        }
                    case 26:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            instance.SitAndGoTierId = new int?(source.ReadInt32());
                            continue;
                        }
                    case 27:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str7 = source.ReadString();
                            if (str7 != null)
                            {
                                instance.SitAndGoRoomId = str7;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 28:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // The cast runs before the nullable wrap, so an undefined number still
                            // ends up as a non-null PhantomUserType holding that raw value.
                            instance.PhantomUserType = new PhantomUserType?((PhantomUserType)source.ReadInt32());
                            continue;
                        }
                    case 29:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str8 = source.ReadString();
                            if (str8 != null)
                            {
                                instance.PhantomUserId = str8;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 30:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // IsRanked is a plain bool, so a missing field 30 reads as false on a
                            // new object.
                            instance.IsRanked = source.ReadBoolean();
                            continue;
                        }
                    case 31:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // The ante rewards for field 31 merge into the existing
                            // PlayerCreatedRankedPlayAnteRewards object, in the same pattern as
                            // the other nested messages.
                            RankedPlayAnteRewardData playerCreatedRankedPlayAnteRewards = instance.PlayerCreatedRankedPlayAnteRewards;
                            SubItemToken subItemToken3 = ProtoReader.StartSubItem(source);
                            RankedPlayAnteRewardData rankedPlayAnteRewardDatum = Read(playerCreatedRankedPlayAnteRewards, source);
                            ProtoReader.EndSubItem(subItemToken3, source);
                            RankedPlayAnteRewardData rankedPlayAnteRewardDatum1 = rankedPlayAnteRewardDatum;
                            if (rankedPlayAnteRewardDatum1 != null)
                            {
                                instance.PlayerCreatedRankedPlayAnteRewards = rankedPlayAnteRewardDatum1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 32:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Field 32 fills Player2RankedPlayAnteRewards the same way,
                            // independently of field 31.
                            RankedPlayAnteRewardData player2RankedPlayAnteRewards = instance.Player2RankedPlayAnteRewards;
                            SubItemToken subItemToken4 = ProtoReader.StartSubItem(source);
                            RankedPlayAnteRewardData rankedPlayAnteRewardDatum2 = Read(player2RankedPlayAnteRewards, source);
                            ProtoReader.EndSubItem(subItemToken4, source);
                            RankedPlayAnteRewardData rankedPlayAnteRewardDatum3 = rankedPlayAnteRewardDatum2;
                            if (rankedPlayAnteRewardDatum3 != null)
                            {
                                instance.Player2RankedPlayAnteRewards = rankedPlayAnteRewardDatum3;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 33:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // No range check is applied: zero or negative minutes are stored as
                            // sent.
                            instance.TurnTimeLimitMinutes = new int?(source.ReadInt32());
                            continue;
                        }
                    case 34:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            instance.TimeLimitLastTurnDate = new DateTime?(BclHelpers.ReadDateTime(source));
                            continue;
                        }
                    case 35:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // The nested context is merged and written back only when non-null, as
                            // with the other sub-messages.
                            EndGameRewardContext endGameRewardContext = instance.EndGameRewardContext;
                            SubItemToken subItemToken5 = ProtoReader.StartSubItem(source);
                            EndGameRewardContext endGameRewardContext1 = Read(endGameRewardContext, source);
                            ProtoReader.EndSubItem(subItemToken5, source);
                            EndGameRewardContext endGameRewardContext2 = endGameRewardContext1;
                            if (endGameRewardContext2 != null)
                            {
                                instance.EndGameRewardContext = endGameRewardContext2;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 36:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // strs keeps the dictionary reference that was there before reading,
                            // so it can be compared with the working dictionary at the end.
                            Dictionary<string, List<RewardModel>> communityEventsPvPRewards = instance.CommunityEventsPvPRewards;
                            Dictionary<string, List<RewardModel>> strs = communityEventsPvPRewards;
                            Dictionary<string, List<RewardModel>> communityEventsPvPReward = communityEventsPvPRewards;
                            if (communityEventsPvPRewards == null)
                            {
                                // A new dictionary is made only when the property is null;
                                // otherwise entries are added straight into the existing
                                // dictionary, so earlier entries stay.
                                communityEventsPvPReward = new Dictionary<string, List<RewardModel>>();
                            }
                            // The map is stored as repeated field 36 entries, each a key/value
                            // sub-message. Keeping the field number lets the loop below consume a
                            // whole run of adjacent entries in one pass through this case.
                            int num1 = source.FieldNumber;
                            do
                            {
                                // Adding through ICollection<KeyValuePair> on a Dictionary uses
                                // Dictionary's Add, which throws ArgumentException on a duplicate
                                // key. Two entries with the same key in one stream, or a key
                                // already present in a merged dictionary, stop the read.
                                ICollection<KeyValuePair<string, List<RewardModel>>> strs1 = communityEventsPvPReward;
                                // Each entry starts from a default pair with a null key and null
                                // list, so nothing carries over from the previous entry.
                                KeyValuePair<string, List<RewardModel>> keyValuePair = new KeyValuePair<string, List<RewardModel>>();
                                KeyValuePair<string, List<RewardModel>> keyValuePair1 = keyValuePair;
                                SubItemToken subItemToken6 = ProtoReader.StartSubItem(source);
                                KeyValuePair<string, List<RewardModel>> keyValuePair2 = Read(keyValuePair1, source);
                                ProtoReader.EndSubItem(subItemToken6, source);
                                // Entries are added in stream order; the dictionary itself gives
                                // no ordering guarantee when read back.
                                strs1.Add(keyValuePair2);
                            }
                            while (source.TryReadFieldHeader(num1));
                            // If the existing dictionary was used, it is already attached to
                            // instance, so null is chosen and no assignment happens. Only a newly
                            // created dictionary needs to be stored. For example, a property that
                            // starts null, followed by two adjacent entries, gives one new
                            // dictionary with two keys, and that dictionary is assigned here.
                            Dictionary<string, List<RewardModel>> strs2 = (object.ReferenceEquals(strs, communityEventsPvPReward) ? null : communityEventsPvPReward);
                            if (strs2 != null)
                            {
                                instance.CommunityEventsPvPRewards = strs2;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    // Field numbers with no case, such as 37 and 38, fall to the default branch
                    // and are skipped.
                    case 39:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            PvPWageringTierDto pvPWageringTier = instance.PvPWageringTier;
                            SubItemToken subItemToken7 = ProtoReader.StartSubItem(source);
                            PvPWageringTierDto pvPWageringTierDto = Read(pvPWageringTier, source);
                            ProtoReader.EndSubItem(subItemToken7, source);
                            PvPWageringTierDto pvPWageringTierDto1 = pvPWageringTierDto;
                            if (pvPWageringTierDto1 != null)
                            {
                                instance.PvPWageringTier = pvPWageringTierDto1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 40:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // The gift for field 40 merges into Player1Gift, and field 41 does the
                            // same for Player2Gift; the two do not affect each other.
                            GiftRewardDto player1Gift = instance.Player1Gift;
                            SubItemToken subItemToken8 = ProtoReader.StartSubItem(source);
                            GiftRewardDto giftRewardDto = Read(player1Gift, source);
                            ProtoReader.EndSubItem(subItemToken8, source);
                            GiftRewardDto giftRewardDto1 = giftRewardDto;
                            if (giftRewardDto1 != null)
                            {
                                instance.Player1Gift = giftRewardDto1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 41:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            GiftRewardDto player2Gift = instance.Player2Gift;
                            SubItemToken subItemToken9 = ProtoReader.StartSubItem(source);
                            GiftRewardDto giftRewardDto2 = Read(player2Gift, source);
                            ProtoReader.EndSubItem(subItemToken9, source);
                            GiftRewardDto giftRewardDto3 = giftRewardDto2;
                            if (giftRewardDto3 != null)
                            {
                                instance.Player2Gift = giftRewardDto3;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 42:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            string str9 = source.ReadString();
                            if (str9 != null)
                            {
                                // TreeClimbKey is stored as received; no format or length check is
                                // applied.
                                instance.TreeClimbKey = str9;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 43:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Outcome uses an unchecked enum cast, so a value outside GameOutcome
                            // is kept as its raw number.
                            instance.Outcome = (GameOutcome)source.ReadInt32();
                            continue;
                        }
                    case 44:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // IsRandom follows the plain-bool rule: it stays false unless field 44
                            // is present and true.
                            instance.IsRandom = source.ReadBoolean();
                            continue;
                        }
                    case 45:
                        {
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Rivalry is merged into the existing RivalryDto in the same way as
                            // the other nested messages.
                            RivalryDto rivalry = instance.Rivalry;
                            SubItemToken subItemToken10 = ProtoReader.StartSubItem(source);
                            RivalryDto rivalryDto = Read(rivalry, source);
                            ProtoReader.EndSubItem(subItemToken10, source);
                            RivalryDto rivalryDto1 = rivalryDto;
                            if (rivalryDto1 != null)
                            {
                                instance.Rivalry = rivalryDto1;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    default:
                        {
                            // Even an unknown field creates the object, so a message that holds
                            // only unknown fields still returns a non-null instance.
                            if (instance == null)
                            {
                                obj = new GameInfoDto();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // SkipField consumes the unknown field's whole payload whatever its
                            // wire type, so the next ReadFieldHeader starts at the following
                            // field.
                            source.SkipField();
                            continue;
                        }
                }
            }
            // This runs only when the message had no fields at all and instance was passed as
            // null.
            if (instance == null)
            {
                obj = new GameInfoDto();
                ProtoReader.NoteObject(obj, source);
                instance = obj;
            }
            return instance;
        }

        /// <summary>
        /// Writes both game lists of a GameListResponse as repeated length-delimited sub-messages,
        /// field 1 for shown games and field 2 for hidden ones. Each game is encoded by the
        /// GameInfoDto Write overload. A null list and an empty list both produce no bytes for that
        /// field, so the reader cannot tell them apart.
        /// </summary>
        private static void Write(GameListResponse instance, ProtoWriter dest)
        {
            // Only the exact GameListResponse type is accepted; a derived instance makes
            // ThrowUnexpectedSubtype throw before anything is written.
            if (instance.GetType() != typeof(GameListResponse))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(GameListResponse), instance.GetType());
            }

            if (instance.ShowGames != null)
            {
                // Each element gets its own field header, so a list of three games writes field 1
                // three times, in list order.
                foreach (GameInfoDto showGame in instance.ShowGames)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // StartSubItem reserves the length prefix for this game's bytes and EndSubItem
                    // completes it; the pair must wrap exactly one nested Write.
                    SubItemToken subItemToken = ProtoWriter.StartSubItem(showGame, dest);
                    Write(showGame, dest);
                    ProtoWriter.EndSubItem(subItemToken, dest);
                }
            }

            if (instance.HideGames != null)
            {
                foreach (GameInfoDto hideGame in instance.HideGames)
                {
                    // Hidden games are written only after all shown games, so in this writer's
                    // output every field 1 entry comes before any field 2 entry.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    SubItemToken subItemToken1 = ProtoWriter.StartSubItem(hideGame, dest);
                    Write(hideGame, dest);
                    ProtoWriter.EndSubItem(subItemToken1, dest);
                }
            }
        }

        /// <summary>
        /// Reads a GameListResponse by collecting repeated field 1 and field 2 sub-messages into
        /// ShowGames and HideGames. New games are appended to any lists the instance already holds.
        /// As with the GameInfoDto reader, the result is never null, and unknown fields are
        /// skipped.
        /// </summary>
        private static GameListResponse Read(GameListResponse instance, ProtoReader source)
        {
            int key;
            GameListResponse obj;
            while ((key = source.ReadFieldHeader()) > 0)
            {
                switch (key)
                {
                    case 1:
                        {
                            if (instance == null)
                            {
                                obj = new GameListResponse();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // gameInfoDtos holds the list reference from before reading, so that
                            // after the loop the code can tell whether a new list was made.
                            IList<GameInfoDto> showGames = instance.ShowGames;
                            IList<GameInfoDto> gameInfoDtos = showGames;
                            IList<GameInfoDto> gameInfoDtos1 = showGames;
                            if (showGames == null)
                            {
                                // A new List<GameInfoDto> is created only when ShowGames is null.
                                // An existing list is appended to in place, not replaced.
                                gameInfoDtos1 = new List<GameInfoDto>();
                            }
                            // num is 1 here. TryReadFieldHeader below continues the loop only
                            // while the next header repeats this field number, and does not
                            // consume a different header.
                            int num = source.FieldNumber;
                            do
                            {
                                IList<GameInfoDto> gameInfoDtos2 = gameInfoDtos1;
                                SubItemToken subItemToken = ProtoReader.StartSubItem(source);
                                // Passing null means each list item is a fresh GameInfoDto rather
                                // than a merge into an existing element, so every sub-message adds
                                // exactly one item.
                                GameInfoDto gameInfoDto = Read((GameInfoDto)null, source);
                                ProtoReader.EndSubItem(subItemToken, source);
                                gameInfoDtos2.Add(gameInfoDto);
                            }
                            while (source.TryReadFieldHeader(num));
                            // Null is picked when the list was already attached, which avoids a
                            // needless reassignment. For example, the wire order field 1, field 2,
                            // field 1 enters this case twice. The first pass creates the list and
                            // assigns it here. The second pass finds ShowGames set, appends the
                            // third game to the same list, and skips the assignment.
                            IList<GameInfoDto> gameInfoDtos3 = (object.ReferenceEquals(gameInfoDtos, gameInfoDtos1) ? null : gameInfoDtos1);
                            if (gameInfoDtos3 != null)
                            {
                                instance.ShowGames = gameInfoDtos3;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    case 2:
                        {
                            if (instance == null)
                            {
                                obj = new GameListResponse();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // HideGames uses the same pattern as ShowGames under field 2: append
                            // to the existing list or create one, with fresh items read in stream
                            // order.
                            IList<GameInfoDto> hideGames = instance.HideGames;
                            IList<GameInfoDto> gameInfoDtos4 = hideGames;
                            IList<GameInfoDto> gameInfoDtos5 = hideGames;
                            if (hideGames == null)
                            {
                                gameInfoDtos5 = new List<GameInfoDto>();
                            }
                            int num1 = source.FieldNumber;
                            do
                            {
                                IList<GameInfoDto> gameInfoDtos6 = gameInfoDtos5;
                                SubItemToken subItemToken1 = ProtoReader.StartSubItem(source);
                                GameInfoDto gameInfoDto1 = Read((GameInfoDto)null, source);
                                ProtoReader.EndSubItem(subItemToken1, source);
                                gameInfoDtos6.Add(gameInfoDto1);
                            }
                            while (source.TryReadFieldHeader(num1));
                            // Same reference test as for ShowGames, so only a newly created
                            // hidden-games list is assigned.
                            IList<GameInfoDto> gameInfoDtos7 = (object.ReferenceEquals(gameInfoDtos4, gameInfoDtos5) ? null : gameInfoDtos5);
                            if (gameInfoDtos7 != null)
                            {
                                instance.HideGames = gameInfoDtos7;
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    default:
                        {
                            if (instance == null)
                            {
                                obj = new GameListResponse();
                                ProtoReader.NoteObject(obj, source);
                                instance = obj;
                            }
                            // Unknown fields are skipped rather than rejected, and they still
                            // cause the instance to be created.
                            source.SkipField();
                            continue;
                        }
                }
            }
            // This is reached with instance null only for a message that has no fields at all,
            // which then yields an object whose lists are both null.
            if (instance == null)
            {
                obj = new GameListResponse();
                ProtoReader.NoteObject(obj, source);
                instance = obj;
            }
            return instance;
        }

        /// <summary>
        /// Writes the response wrapper: error as field 1, success flag as field 2, trace as field 3
        /// and the payload as field 101. Only the exact generic type is accepted; a subclass throws
        /// before output begins.
        /// </summary>
        private static void Write(Response<GameListResponse> instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(Response<GameListResponse>))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(Response<GameListResponse>), instance.GetType());
            }

            // Error is written as a nested message only when present, so a successful response
            // normally carries no field 1.
            if (instance.Error != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken subItemToken = ProtoWriter.StartSubItem(instance.Error, dest);
                // The error object is encoded by the Write overload that matches its type, inside
                // its own length-delimited sub-item.
                Write(instance.Error, dest);
                ProtoWriter.EndSubItem(subItemToken, dest);
            }

            // IsSuccess is written every time, even when false, so field 2 is always present in
            // this writer's output.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(instance.IsSuccess, dest);

            // Trace is a plain length-delimited string and is omitted when null; an empty string
            // is still written.
            if (instance.Trace != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(instance.Trace, dest);
            }

            // A null Data writes nothing for field 101, which leaves a response holding only the
            // error, flag and trace.
            if (instance.Data != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                SubItemToken subItemToken1 = ProtoWriter.StartSubItem(instance.Data, dest);
                // The payload is encoded by the GameListResponse Write overload above, nested
                // inside field 101's length prefix.
                Write(instance.Data, dest);
                ProtoWriter.EndSubItem(subItemToken1, dest);
            }
        }
    }
}
