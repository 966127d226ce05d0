/*
 * Converts maze, messaging and PvE game objects to and from the protobuf wire format through one
 * Write and Read overload per type on the shared Serializers model. Each writer first rejects
 * subtypes, then emits fields in ascending field-number order. Value-typed fields are written on
 * every call, while null strings, objects and nullable values are left out entirely. Each reader
 * loops over field headers until the reader returns zero, creates the target object when it sees
 * its first field, fills it field by field and skips unknown numbers. Nested objects are framed
 * with StartSubItem/EndSubItem tokens and handled by the matching overload for their type.
 */
using TorneVik.Dice.Common.Maze;
using TorneVik.Common;

using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Dice.Client
{
    public sealed partial class Serializers : TypeModel
    {
        /// <summary>
        /// Reads a PurchaseMazeRewardRequest whose only known field is 1, RewardId. If a is passed
        /// in, fields are merged into that instance; if it is null, a new one is created. A message
        /// with no fields still returns a fresh object, never null.
        /// </summary>
        private static PurchaseMazeRewardRequest Read(PurchaseMazeRewardRequest a, ProtoReader proto)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, so the loop
            // stops at the boundary the caller opened.
            while ((field = proto.ReadFieldHeader()) > 0) switch (field)
                {
                    case 1:
                        if (a == null)
                        {
                            PurchaseMazeRewardRequest b = new PurchaseMazeRewardRequest();
                            // NoteObject registers the new instance with the reader before any
                            // field is stored on it, so reference-tracked data read later can
                            // point back to it.
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        string RewardIdtmp = proto.ReadString();
                        // A null result leaves any RewardId already on a merged instance untouched
                        // instead of clearing it.
                        if (RewardIdtmp != null) a.RewardId = RewardIdtmp;
                        break;
                    // An unknown field number still creates the object, so a message holding only
                    // unrecognised fields yields an empty request rather than null.
                    default:
                        if (a == null)
                        {
                            PurchaseMazeRewardRequest b = new PurchaseMazeRewardRequest();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // SkipField consumes the unknown field's payload according to its wire
                        // type, keeping the reader aligned on the next header.
                        proto.SkipField();
                        break;
                }
            // Runs when the message had no fields at all, so every caller gets a usable instance
            // back.
            if (a == null)
            {
                PurchaseMazeRewardRequest b = new PurchaseMazeRewardRequest();
                ProtoReader.NoteObject(b, proto);
                a = b;
            }
            return a;
        }

        /// <summary>
        /// Writes a maze cell as five fields: 1 status, 2 cost, 3 optional reward, 4 hidden-reward
        /// flag and 5 fixed-cost flag.
        /// </summary>
        private static void Write(UserMazeCellDto a, ProtoWriter proto)
        {
            // Only the exact UserMazeCellDto type is accepted; a derived instance throws, since
            // this writer knows only the base type's fields.
            if (a.GetType() != typeof(UserMazeCellDto)) TypeModel.ThrowUnexpectedSubtype(typeof(UserMazeCellDto), a.GetType());
            MazeCellStatus value = a.Status;
            // The header is written before the switch, so an unmapped status throws after field
            // 1's header is already in the output.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, proto);
            // Maps each status to a fixed wire number: Hidden to 0, Explorable to 1 and Explored
            // to 2. The reader's switch at field 1 must use the same numbers.
            switch (value)
            {
                case MazeCellStatus.Hidden:
                    ProtoWriter.WriteInt32((int)0, proto);
                    break;
                case MazeCellStatus.Explorable:
                    ProtoWriter.WriteInt32((int)1, proto);
                    break;
                case MazeCellStatus.Explored:
                    ProtoWriter.WriteInt32((int)2, proto);
                    break;
                // Any other enum value, such as a value cast from an out-of-range integer, throws
                // instead of being written.
                default:
                    ProtoWriter.ThrowEnumException(proto, value);
                    break;
            }
            // Cost is written on every call, zero included, so a reader cannot tell a zero cost
            // from a missing one by field presence.
            int CostValue = a.Cost;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, proto);
            ProtoWriter.WriteInt32(CostValue, proto);
            LineItemAdjustmentDto Rewardvalue = a.Reward;
            // A null reward writes nothing for field 3; the reader then keeps whatever Reward the
            // target already held.
            if (Rewardvalue != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, proto);
                // StartSubItem opens a length-prefixed nested message, and EndSubItem with the
                // same token closes it. The two calls must stay paired around the nested Write.
                SubItemToken token = ProtoWriter.StartSubItem(Rewardvalue, proto);
                // Picks the LineItemAdjustmentDto overload of Write by the argument's static type.
                Write(Rewardvalue, proto);
                ProtoWriter.EndSubItem(token, proto);
            }
            // Both flags are written even when false, so a false value appears explicitly on the
            // wire.
            bool HiddenRewardValue = a.HiddenReward;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, proto);
            ProtoWriter.WriteBoolean(HiddenRewardValue, proto);
            bool FixedCostValue = a.FixedCost;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, proto);
            ProtoWriter.WriteBoolean(FixedCostValue, proto);
        }
        /// <summary>
        /// Reads a maze cell, merging into a if it is non-null, otherwise into a new instance.
        /// Fields may arrive in any order; each case sets only its own property.
        /// </summary>
        private static UserMazeCellDto Read(UserMazeCellDto a, ProtoReader proto)
        {
            MazeCellStatus statustmp;
            int field;
            // Field numbers not listed below, including any a newer writer adds, fall to the
            // default case and are skipped.
            while ((field = proto.ReadFieldHeader()) > 0) switch (field)
                {
                    case 1:
                        if (a == null)
                        {
                            UserMazeCellDto b = new UserMazeCellDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // The raw integer is cast to the enum first only to hold it; the switch
                        // below turns wire numbers back into members. For example, wire 2 becomes
                        // Explored.
                        statustmp = (MazeCellStatus)proto.ReadInt32();
                        switch ((int)statustmp)
                        {
                            case 0:
                                statustmp = MazeCellStatus.Hidden;
                                break;
                            case 1:
                                statustmp = MazeCellStatus.Explorable;
                                break;
                            case 2:
                                statustmp = MazeCellStatus.Explored;
                                break;
                            // A wire number other than 0, 1 or 2 throws here, so the cell's Status
                            // is never set from an unmapped value.
                            default:
                                proto.ThrowEnumException(typeof(MazeCellStatus), (int)statustmp);
                                break;
                        }
                        a.Status = statustmp;
                        break;
                    case 2:
                        if (a == null)
                        {
                            UserMazeCellDto b = new UserMazeCellDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // A repeated field 2 in one message overwrites the previous value, so the
                        // last occurrence wins.
                        int CostValue = proto.ReadInt32();
                        a.Cost = CostValue;
                        break;
                    case 3:
                        if (a == null)
                        {
                            UserMazeCellDto b = new UserMazeCellDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // The current Reward is passed into the nested Read, so incoming fields
                        // merge into an existing object rather than replacing it.
                        LineItemAdjustmentDto RewardellipseDto = a.Reward;
                        SubItemToken RewardelltToken = ProtoReader.StartSubItem(proto);
                        // Inside the sub-item the nested Read's header loop ends at the sub-item
                        // boundary, not at the end of the outer cell.
                        RewardellipseDto = Read(RewardellipseDto, proto);
                        ProtoReader.EndSubItem(RewardelltToken, proto);
                        // The property is assigned only when the nested Read returns an object,
                        // which also stores a newly created reward on a cell that had none.
                        if (RewardellipseDto != null) a.Reward = RewardellipseDto;
                        break;
                    case 4:
                        if (a == null)
                        {
                            UserMazeCellDto b = new UserMazeCellDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        bool HiddenRewardValue = proto.ReadBoolean();
                        a.HiddenReward = HiddenRewardValue;
                        break;
                    case 5:
                        if (a == null)
                        {
                            UserMazeCellDto b = new UserMazeCellDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        bool FixedCostValue = proto.ReadBoolean();
                        a.FixedCost = FixedCostValue;
                        break;
                    // Unknown fields are skipped after the instance exists, matching the
                    // known-field cases.
                    default:
                        if (a == null)
                        {
                            UserMazeCellDto b = new UserMazeCellDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        proto.SkipField();
                        break;
                }
            // An empty cell message still produces an instance whose properties keep their
            // constructor defaults.
            if (a == null)
            {
                UserMazeCellDto b = new UserMazeCellDto();
                ProtoReader.NoteObject(b, proto);
                a = b;
            }
            return a;
        }
        /// <summary>
        /// Writes reward progress as fields 1 to 7: id, name, reward, unlock cost, owned amount,
        /// instant unlock cost and the claimed flag.
        /// </summary>
        private static void Write(UserMazeRewardProgressDto a, ProtoWriter proto)
        {
            // Derived types are refused, as in the other writers, to keep the layout fixed to
            // UserMazeRewardProgressDto.
            if (a.GetType() != typeof(UserMazeRewardProgressDto)) TypeModel.ThrowUnexpectedSubtype(typeof(UserMazeRewardProgressDto), a.GetType());
            string Idvalue = a.Id;
            // Null strings are omitted; an empty string is still written, because only null is
            // tested.
            if (Idvalue != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, proto);
                ProtoWriter.WriteString(Idvalue, proto);
            }
            string Namevalue = a.Name;
            if (Namevalue != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, proto);
                ProtoWriter.WriteString(Namevalue, proto);
            }
            // Reward, UnlockCost and InstantUnlockCost all use LineItemAdjustmentDto and the same
            // nested framing, each under its own field number: 3, 4 or 6.
            LineItemAdjustmentDto Rewardvalue = a.Reward;
            if (Rewardvalue != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, proto);
                SubItemToken token = ProtoWriter.StartSubItem(Rewardvalue, proto);
                Write(Rewardvalue, proto);
                ProtoWriter.EndSubItem(token, proto);
            }
            // The token names differ per field only so each block has its own variable; each
            // StartSubItem is closed before the next field starts.
            LineItemAdjustmentDto UnlockCostvalue = a.UnlockCost;
            if (UnlockCostvalue != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, proto);
                SubItemToken token_UnlockCostvalue = ProtoWriter.StartSubItem(UnlockCostvalue, proto);
                Write(UnlockCostvalue, proto);
                ProtoWriter.EndSubItem(token_UnlockCostvalue, proto);
            }
            // UnlockCostOwned is an int and is written on every call, even when zero, between the
            // two optional cost objects.
            int UnlockCostOwnedValue = a.UnlockCostOwned;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, proto);
            ProtoWriter.WriteInt32(UnlockCostOwnedValue, proto);
            // Field 6 is written after field 5, keeping field numbers in ascending order in the
            // output.
            LineItemAdjustmentDto InstantUnlockCostvalue = a.InstantUnlockCost;
            if (InstantUnlockCostvalue != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, proto);
                SubItemToken token_InstantUnlockCostvalue = ProtoWriter.StartSubItem(InstantUnlockCostvalue, proto);
                Write(InstantUnlockCostvalue, proto);
                ProtoWriter.EndSubItem(token_InstantUnlockCostvalue, proto);
            }
            // Claimed is written last, as field 7, whether true or false.
            bool ClaimedValue = a.Claimed;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, proto);
            ProtoWriter.WriteBoolean(ClaimedValue, proto);
        }
        /// <summary>
        /// Reads reward progress by merging fields 1 to 7 into a, creating the instance on the
        /// first field if a was null.
        /// </summary>
        private static UserMazeRewardProgressDto Read(UserMazeRewardProgressDto a, ProtoReader proto)
        {
            int field;
            while ((field = proto.ReadFieldHeader()) > 0) switch (field)
                {
                    case 1:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        string Idvalue = proto.ReadString();
                        // A null string from the reader does not clear an Id already set on a
                        // merged instance.
                        if (Idvalue != null) a.Id = Idvalue;
                        break;
                    case 2:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        string Namevalue = proto.ReadString();
                        if (Namevalue != null) a.Name = Namevalue;
                        break;
                    case 3:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // Each cost-like field reuses the object already stored on a, so reading
                        // into an existing progress record updates its nested objects in place.
                        LineItemAdjustmentDto RewardellipseDto = a.Reward;
                        SubItemToken RewardelltToken = ProtoReader.StartSubItem(proto);
                        RewardellipseDto = Read(RewardellipseDto, proto);
                        ProtoReader.EndSubItem(RewardelltToken, proto);
                        if (RewardellipseDto != null) a.Reward = RewardellipseDto;
                        break;
                    case 4:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // UnlockCost gets its own sub-item token; mixing tokens between fields
                        // would misalign the reader.
                        LineItemAdjustmentDto UnlockCostellipseDto = a.UnlockCost;
                        SubItemToken UnlockCostelltToken = ProtoReader.StartSubItem(proto);
                        UnlockCostellipseDto = Read(UnlockCostellipseDto, proto);
                        ProtoReader.EndSubItem(UnlockCostelltToken, proto);
                        if (UnlockCostellipseDto != null) a.UnlockCost = UnlockCostellipseDto;
                        break;
                    case 5:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // A missing field 5 leaves UnlockCostOwned at its previous or default
                        // value.
                        int UnlockCostOwnedValue = proto.ReadInt32();
                        a.UnlockCostOwned = UnlockCostOwnedValue;
                        break;
                    case 6:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // Same merge-then-assign pattern as Reward: the nested Read may return a
                        // new object or the one passed in.
                        LineItemAdjustmentDto InstantUnlockCostellipseDto = a.InstantUnlockCost;
                        SubItemToken InstantUnlockCostelltToken = ProtoReader.StartSubItem(proto);
                        InstantUnlockCostellipseDto = Read(InstantUnlockCostellipseDto, proto);
                        ProtoReader.EndSubItem(InstantUnlockCostelltToken, proto);
                        if (InstantUnlockCostellipseDto != null) a.InstantUnlockCost = InstantUnlockCostellipseDto;
                        break;
                    case 7:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // Claimed is set only when field 7 appears; the writer always emits it, so
                        // data from that writer sets it explicitly.
                        bool ClaimedValue = proto.ReadBoolean();
                        a.Claimed = ClaimedValue;
                        break;
                    default:
                        if (a == null)
                        {
                            UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        proto.SkipField();
                        break;
                }
            // Guarantees a non-null result even for an empty progress message.
            if (a == null)
            {
                UserMazeRewardProgressDto b = new UserMazeRewardProgressDto();
                ProtoReader.NoteObject(b, proto);
                a = b;
            }
            return a;
        }
        /// <summary>
        /// Writes an unread-message summary: field 1 is the count, and field 2 the last unread
        /// message text, omitted when null.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto a, ProtoWriter proto)
        {
            if (a.GetType() != typeof(TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto), a.GetType());
            // The count is written on every call, so a summary of zero unread messages still
            // carries field 1.
            int UnreadCountValue = a.UnreadCount;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, proto);
            ProtoWriter.WriteInt32(UnreadCountValue, proto);
            // A null last message writes nothing, so a reader keeps whatever text the target
            // already had.
            string LastUnreadMessagevalue = a.LastUnreadMessage;
            if (LastUnreadMessagevalue != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, proto);
                ProtoWriter.WriteString(LastUnreadMessagevalue, proto);
            }
        }
        /// <summary>
        /// Reads an unread-message summary into a, or into a new instance if a is null, skipping
        /// unknown fields.
        /// </summary>
        private static TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto Read(TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto a, ProtoReader proto)
        {
            int field;
            while ((field = proto.ReadFieldHeader()) > 0) switch (field)
                {
                    case 1:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto b = new TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        int UnreadCountValue = proto.ReadInt32();
                        a.UnreadCount = UnreadCountValue;
                        break;
                    case 2:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto b = new TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        string LastUnreadMessagevalue = proto.ReadString();
                        // Only a non-null string replaces LastUnreadMessage.
                        if (LastUnreadMessagevalue != null) a.LastUnreadMessage = LastUnreadMessagevalue;
                        break;
                    default:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto b = new TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        proto.SkipField();
                        break;
                }
            // An empty message still gives back a summary with default values.
            if (a == null)
            {
                TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto b = new TorneVik.Dice.Common.Messaging.UnreadMessageSummaryDto();
                ProtoReader.NoteObject(b, proto);
                a = b;
            }
            return a;
        }
        /// <summary>
        /// Writes a PvE game as fields 1 to 10 and 17; numbers 11 to 16 are not used by this
        /// writer. Optional parts such as the winner, player, opponent, dates and last roll are
        /// left out when null.
        /// </summary>
        private static void Write(TorneVik.Dice.Common.PvEGameModel a, ProtoWriter proto)
        {
            // Subtypes of PvEGameModel throw, as their extra fields would have no place in this
            // layout.
            if (a.GetType() != typeof(TorneVik.Dice.Common.PvEGameModel)) TypeModel.ThrowUnexpectedSubtype(typeof(TorneVik.Dice.Common.PvEGameModel), a.GetType());
            string Idvalue = a.Id;
            if (Idvalue != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, proto);
                ProtoWriter.WriteString(Idvalue, proto);
            }
            // CurrentPlayerId is written even when zero, unlike WinningPlayerId below, which is
            // written only when it has a value.
            int CurrentPlayerIdValue = a.CurrentPlayerId;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, proto);
            ProtoWriter.WriteInt32(CurrentPlayerIdValue, proto);
            // A null winner writes no field 3, so on reading the property stays at its previous or
            // default value instead of being set to a number.
            int? WinningPlayerIdValue = a.WinningPlayerId;
            if (WinningPlayerIdValue != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, proto);
                ProtoWriter.WriteInt32(WinningPlayerIdValue.Value, proto);
            }
            TorneVik.Dice.Common.PvEGameStatus StatusValue = a.Status;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, proto);
            // Status uses wire numbers 0 to 8. For example, PlayerLost is sent as
            // 4 and TowerExpired as 8, whatever the C# enum values are. The reader's switch must
            // list exactly the same numbers.
            switch (StatusValue)
            {
                case TorneVik.Dice.Common.PvEGameStatus.Unknown:
                    ProtoWriter.WriteInt32((int)0, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.Available:
                    ProtoWriter.WriteInt32((int)1, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.InProgress:
                    ProtoWriter.WriteInt32((int)2, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.PlayerWon:
                    ProtoWriter.WriteInt32((int)3, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.PlayerLost:
                    ProtoWriter.WriteInt32((int)4, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.Win:
                    ProtoWriter.WriteInt32((int)5, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.Loss:
                    ProtoWriter.WriteInt32((int)6, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.Tie:
                    ProtoWriter.WriteInt32((int)7, proto);
                    break;
                case TorneVik.Dice.Common.PvEGameStatus.TowerExpired:
                    ProtoWriter.WriteInt32((int)8, proto);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(proto, StatusValue);
                    break;
            }
            // StatusOrdinal is written as a plain integer next to the mapped Status, with no check
            // that the two agree.
            int StatusOrdinalValue = a.StatusOrdinal;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, proto);
            ProtoWriter.WriteInt32(StatusOrdinalValue, proto);
            // Player and Opponent are nested messages in fields 6 and 7, each framed by its own
            // sub-item token.
            TorneVik.Dice.Common.PvEPlayerModel Playervalue = a.Player;
            if (Playervalue != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, proto);
                SubItemToken token_Playervalue = ProtoWriter.StartSubItem(Playervalue, proto);
                Write(Playervalue, proto);
                ProtoWriter.EndSubItem(token_Playervalue, proto);
            }
            TorneVik.Dice.Common.PvEOpponentModel Opponentvalue = a.Opponent;
            if (Opponentvalue != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, proto);
                SubItemToken token_Opponentvalue = ProtoWriter.StartSubItem(Opponentvalue, proto);
                Write(Opponentvalue, proto);
                ProtoWriter.EndSubItem(token_Opponentvalue, proto);
            }
            // Each date is written only when it has a value; BclHelpers encodes the DateTime
            // itself after the String-typed header.
            DateTime? LastMoveDateValue = a.LastMoveDate;
            if (LastMoveDateValue != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, proto);
                DateTime DateTimetmp = LastMoveDateValue.Value;
                // The nullable is unwrapped into a plain DateTime because BclHelpers writes only
                // non-nullable values.
                BclHelpers.WriteDateTime(DateTimetmp, proto);
            }
            DateTime? GameOverDateValue = a.GameOverDate;
            if (GameOverDateValue != null)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, proto);
                DateTime DateTimetmp_GameOverDateValue = GameOverDateValue.Value;
                BclHelpers.WriteDateTime(DateTimetmp_GameOverDateValue, proto);
            }
            DateTime? ExpirationValue = a.Expiration;
            if (ExpirationValue != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, proto);
                DateTime DateTimetmp_ExpirationValue = ExpirationValue.Value;
                BclHelpers.WriteDateTime(DateTimetmp_ExpirationValue, proto);
            }
            // LastRoll jumps to field 17; a reader that does not know 17 skips it through its
            // default case.
            TorneVik.Dice.Common.TurnModel LastRollvalue = a.LastRoll;
            if (LastRollvalue != null)
            {
                ProtoWriter.WriteFieldHeader(17, WireType.String, proto);
                SubItemToken token_LastRollvalue = ProtoWriter.StartSubItem(LastRollvalue, proto);
                Write(LastRollvalue, proto);
                ProtoWriter.EndSubItem(token_LastRollvalue, proto);
            }
        }
        /// <summary>
        /// Reads a PvE game by merging known fields into a, or a new instance if a is null. Numbers
        /// 11 to 16 and any others fall to the default case and are skipped.
        /// </summary>
        private static TorneVik.Dice.Common.PvEGameModel Read(TorneVik.Dice.Common.PvEGameModel a, ProtoReader proto)
        {
            TorneVik.Dice.Common.PvEGameStatus statustmp;
            // One DateTime? variable is shared by the three date fields; each case assigns it
            // right before storing it, so no value leaks between them.
            DateTime? DateTimetmp;
            int field;
            while ((field = proto.ReadFieldHeader()) > 0) switch (field)
                {
                    case 1:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        string Idvalue = proto.ReadString();
                        if (Idvalue != null) a.Id = Idvalue;
                        break;
                    case 2:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        int CurrentPlayerIdValue = proto.ReadInt32();
                        a.CurrentPlayerId = CurrentPlayerIdValue;
                        break;
                    case 3:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // The read int is stored as a non-null int?, so the presence of field 3
                        // sets a winner even when its value is 0.
                        int? WinningPlayerIdValue = proto.ReadInt32();
                        a.WinningPlayerId = WinningPlayerIdValue;
                        break;
                    case 4:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // The reverse of the writer's status mapping. Any wire number other than
                        // 0 to 8 throws.
                        statustmp = (TorneVik.Dice.Common.PvEGameStatus)proto.ReadInt32();
                        switch ((int)statustmp)
                        {
                            case 0:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.Unknown;
                                break;
                            case 1:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.Available;
                                break;
                            case 2:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.InProgress;
                                break;
                            case 3:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.PlayerWon;
                                break;
                            case 4:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.PlayerLost;
                                break;
                            case 5:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.Win;
                                break;
                            case 6:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.Loss;
                                break;
                            case 7:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.Tie;
                                break;
                            case 8:
                                statustmp = TorneVik.Dice.Common.PvEGameStatus.TowerExpired;
                                break;
                            default:
                                proto.ThrowEnumException(typeof(TorneVik.Dice.Common.PvEGameStatus), (int)statustmp);
                                break;
                        }
                        a.Status = statustmp;
                        break;
                    case 5:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // The ordinal is read as it was written, with no check against Status.
                        int StatusOrdinalValue = proto.ReadInt32();
                        a.StatusOrdinal = StatusOrdinalValue;
                        break;
                    case 6:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // The existing Player is passed in so nested fields merge into it; a null
                        // result leaves Player unchanged.
                        TorneVik.Dice.Common.PvEPlayerModel PlayerellipseDto = a.Player;
                        SubItemToken PlayerelltToken = ProtoReader.StartSubItem(proto);
                        PlayerellipseDto = Read(PlayerellipseDto, proto);
                        ProtoReader.EndSubItem(PlayerelltToken, proto);
                        if (PlayerellipseDto != null) a.Player = PlayerellipseDto;
                        break;
                    case 7:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // Opponent follows the same sub-item and merge pattern as Player, under
                        // field 7.
                        TorneVik.Dice.Common.PvEOpponentModel OpponentellipseDto = a.Opponent;
                        SubItemToken OpponentelltToken = ProtoReader.StartSubItem(proto);
                        OpponentellipseDto = Read(OpponentellipseDto, proto);
                        ProtoReader.EndSubItem(OpponentelltToken, proto);
                        if (OpponentellipseDto != null) a.Opponent = OpponentellipseDto;
                        break;
                    case 8:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        // BclHelpers reads the encoded DateTime, which is then stored into the
                        // nullable LastMoveDate.
                        DateTimetmp = BclHelpers.ReadDateTime(proto);
                        a.LastMoveDate = DateTimetmp;
                        break;
                    case 9:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        DateTimetmp = BclHelpers.ReadDateTime(proto);
                        a.GameOverDate = DateTimetmp;
                        break;
                    case 10:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        DateTimetmp = BclHelpers.ReadDateTime(proto);
                        a.Expiration = DateTimetmp;
                        break;
                    // Field 17 mirrors the writer: the existing LastRoll is merged into and
                    // assigned back only when non-null.
                    case 17:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        TorneVik.Dice.Common.TurnModel LastRollellipseDto = a.LastRoll;
                        SubItemToken LastRollelltToken = ProtoReader.StartSubItem(proto);
                        LastRollellipseDto = Read(LastRollellipseDto, proto);
                        ProtoReader.EndSubItem(LastRollelltToken, proto);
                        if (LastRollellipseDto != null) a.LastRoll = LastRollellipseDto;
                        break;
                    // Unknown field numbers, including 11 to 16, are skipped so the loop can go on
                    // to the next header.
                    default:
                        if (a == null)
                        {
                            TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                            ProtoReader.NoteObject(b, proto);
                            a = b;
                        }
                        proto.SkipField();
                        break;
                }
            // A game message with no fields still returns a new PvEGameModel with default values.
            if (a == null)
            {
                TorneVik.Dice.Common.PvEGameModel b = new TorneVik.Dice.Common.PvEGameModel();
                ProtoReader.NoteObject(b, proto);
                a = b;
            }
            return a;
        }
    }
}
