/*
 * Reads and writes a set of game messages in the protobuf wire format through the protobuf-net
 * ProtoReader and ProtoWriter, as overloads on the partial Serializers type model. Each Write
 * first rejects any runtime subtype, then emits fields by number: a header followed by a value,
 * with nested messages placed between StartSubItem and EndSubItem. Each Read loops over field
 * headers until the reader reports zero, creates the instance only when it first needs it, and
 * merges every known field into it while skipping unknown ones. Nested messages, map entries and
 * list elements are handled by calling the matching Read or Write overload, chosen by the static
 * type of the argument. The reader or writer passed in is the only shared state, so every
 * StartSubItem must be closed by EndSubItem with its own token before the next field is handled.
 */
#pragma warning disable 1591, 0612, 3021
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace Dice.Client
{
    public sealed partial class Serializers : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Merges a TurnCreateRequest from the current message or sub-item into instance, or into a
        /// new object when instance is null. Fields missing from the input keep whatever value
        /// instance already had.
        /// </summary>
        private static global::TorneVik.Dice.Common.TurnCreateRequest Read(global::TorneVik.Dice.Common.TurnCreateRequest instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns zero once the current message or sub-item ends, which ends
            // the loop; a positive result is the field number of the next value.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // Every branch creates and registers the object before reading, so the
                        // reader has already noted it before any nested Read runs for fields 4 and
                        // 6.
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // A non-null string replaces GameId; a null result leaves the existing
                        // GameId unchanged.
                        var gameId = source.ReadString();
                        if (gameId != null)
                            instance.GameId = gameId;
                        break;

                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // Plain values simply overwrite the property, so if field 2 appears twice
                        // the last value read wins.
                        instance.UserId = source.ReadInt32();
                    break;

                    case 3:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.IsBotMove = source.ReadBoolean();
                        break;

                    case 4:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // State is a length-prefixed sub-message: StartSubItem limits the reader
                        // to its bytes, and EndSubItem with the same token returns to the outer
                        // message.
                        var token = ProtoReader.StartSubItem(source);
                        // Passing the current State means a second field 4 merges into the object
                        // read earlier instead of replacing it.
                        var tmp = Read(instance.State, source);
                        ProtoReader.EndSubItem(token, source);
                        // The nested Read creates an object even for an empty sub-message, so this
                        // assignment runs whenever State was null before.
                        if (tmp != null)
                            instance.State = tmp;
                        break;

                    case 5:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var stateVersion = source.ReadString();
                        if (stateVersion != null)
                            instance.StateVersion = stateVersion;
                        break;

                    case 6:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                            // RollsContainer is a map encoded as repeated field 6, where each
                            // entry is its own sub-message holding an int key and a list of Roll.
                            var rollsContainer = instance.RollsContainer;
                            var oldRollsContainer = rollsContainer;
                            // The existing map is reused when present, so entries accumulate
                            // across repeated fields and across a merge into an already filled
                            // instance.
                            if (rollsContainer == null)
                                rollsContainer = new global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::TorneVik.Dice.Common.Roll>>();
                            // The field number is kept so the loop below can consume every entry
                            // that directly follows with the same number.
                            int num2 = source.FieldNumber;
                            do
                            {
                                token = ProtoReader.StartSubItem(source);
                                // Each entry starts from a default pair, so it is built from the
                                // entry's bytes alone; with the Dictionary created here, an entry
                                // whose key is already present makes Add throw.
                                var tmp2 = Read(default(KeyValuePair<int, List<global::TorneVik.Dice.Common.Roll>>), source);
                                ProtoReader.EndSubItem(token, source);
                                ((ICollection<KeyValuePair<int, List<global::TorneVik.Dice.Common.Roll>>>)rollsContainer).Add(tmp2);
                            }
                            while (source.TryReadFieldHeader(num2));
                            // The property is assigned only when a new map was created here; a
                            // reused map was filled in place.
                            if (!ReferenceEquals(oldRollsContainer, rollsContainer))
                                instance.RollsContainer = rollsContainer;
                            break;

                    case 7:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Accepted = source.ReadBoolean();
                        break;

                    case 8:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Declined = source.ReadBoolean();
                        break;

                    case 9:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Resigned = source.ReadBoolean();
                        break;

                    case 10:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.UsedBonusRoll = source.ReadBoolean();
                        break;

                    case 11:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.AllowNullVersion = source.ReadBoolean();
                        break;

                    case 12:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var player1Skin = source.ReadString();
                        if (player1Skin != null)
                            instance.Player1Skin = player1Skin;
                        break;

                    case 13:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var player2Skin = source.ReadString();
                        if (player2Skin != null)
                            instance.Player2Skin = player2Skin;
                        break;

                    case 14:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.DisableRollValidation = source.ReadBoolean();
                        break;

                    // Unknown field numbers are read past and dropped, so data from newer message
                    // versions is lost on a later Write instead of causing an error.
                    default:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                            source.SkipField();
                        break;
                }
            }
            // An empty input, such as a zero-length sub-item, still yields a new registered
            // object, so this Read never returns null.
            if (instance == null)
            {
                instance = new global::TorneVik.Dice.Common.TurnCreateRequest();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes a UserTurnInfoDto as field 1 for the user id and one field 2 for each active buff
        /// id.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.UserTurnInfoDto instance, ProtoWriter dest)
        {
            // Only the exact type is accepted; a subclass would have fields that this writer does
            // not know, so it is rejected instead of written incompletely.
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.UserTurnInfoDto))
                ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.UserTurnInfoDto), instance.GetType());
            var userId = instance.UserId;
            
            // UserId is written even when it is zero; a value of 0 still adds the header for field
            // 1 and a one-byte varint 0.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(userId, dest);
            // A null list writes nothing for field 2, and an empty list does the same, so the
            // reader cannot tell the two apart.
            if(instance.ActiveBuffIds != null)
            {
                var __list = instance.ActiveBuffIds;
                foreach(var item in __list)
                {
                    // Each element gets its own header, giving an unpacked repeated string field;
                    // three ids produce three separate field-2 entries.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    ProtoWriter.WriteString(item, dest);
                }
            }
        }
        /// <summary>
        /// Merges a UserTurnInfoDto from the input into instance, creating it when needed, using
        /// the same lazy creation and skipping rules as the other readers.
        /// </summary>
        private static global::TorneVik.Dice.Common.UserTurnInfoDto Read(global::TorneVik.Dice.Common.UserTurnInfoDto instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.UserTurnInfoDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.UserId = source.ReadInt32();
                    break;

                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.UserTurnInfoDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // An existing list is extended, not replaced, so merging into a filled
                        // instance appends the new ids after the old ones.
                        var activeBuffIds = instance.ActiveBuffIds;
                        var oldActiveBuffIds = activeBuffIds;
                        if (activeBuffIds == null)
                            activeBuffIds = new global::System.Collections.Generic.List<System.String>();
                            // The reader stays on the repeated field: TryReadFieldHeader takes the
                            // next header only when it is also field 2, and otherwise leaves it
                            // for the outer loop.
                            int num2 = source.FieldNumber;
                            do
                            {
                                // If field 2 entries are split by other fields, the later run
                                // enters this case again and appends to the same list, since the
                                // property now holds it.
                                activeBuffIds.Add(source.ReadString());
                            }
                            while (source.TryReadFieldHeader(num2));
                            // Assigns the list only when it was created here; a list already held
                            // by the property was filled in place.
                            if (!ReferenceEquals(oldActiveBuffIds, activeBuffIds))
                                instance.ActiveBuffIds = activeBuffIds;
                            break;

                    default:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.UserTurnInfoDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                            source.SkipField();
                        break;
                }
            }
            if (instance == null)
            {
                instance = new global::TorneVik.Dice.Common.UserTurnInfoDto();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes a GiftRewardDto: the commodity key as field 1, the quantity as field 2 and an
        /// optional prize box as a nested message in field 3.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto))
                ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto), instance.GetType());
            // One token variable is enough because only one sub-item is open at a time in this
            // method.
            SubItemToken token;
            var commodityKey = instance.CommodityKey;
            
            // A null key is left out of the output, and the reader then leaves CommodityKey at
            // whatever value its instance already holds.
            if (commodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(commodityKey, dest);
            }
            var quantity = instance.Quantity;
            
            // Quantity is always written, even when zero, so a read always sets it.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(quantity, dest);
            var prizeBox = instance.PrizeBox;
            
            // A null prize box writes nothing; otherwise its fields go inside a length-prefixed
            // sub-item written with the string wire type.
            if (prizeBox != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                // StartSubItem opens the length prefix and EndSubItem closes it with the same
                // token; the cast picks the PrizeBoxDto overload of Write.
                token = ProtoWriter.StartSubItem(prizeBox, dest);
                Write((global::TorneVik.Common.PrizeBoxes.PrizeBoxDto)(prizeBox), dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Merges a GiftRewardDto from the input into instance, creating it lazily, and returns it,
        /// never null.
        /// </summary>
        private static global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto Read(global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var commodityKey = source.ReadString();
                        if (commodityKey != null)
                            instance.CommodityKey = commodityKey;
                        break;

                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        instance.Quantity = source.ReadInt32();
                    break;

                    case 3:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var token = ProtoReader.StartSubItem(source);
                        // The existing PrizeBox is passed in, so repeated field 3 entries merge
                        // into one object instead of replacing each other.
                        var tmp = Read(instance.PrizeBox, source);
                        ProtoReader.EndSubItem(token, source);
                        // Assigns the result only when not null; the nested Read may hand back the
                        // object it was given, making this a plain reassignment.
                        if (tmp != null)
                            instance.PrizeBox = tmp;
                        break;

                    default:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                            source.SkipField();
                        break;
                }
            }
            if (instance == null)
            {
                instance = new global::TorneVik.Dice.Common.GiftingGame.GiftRewardDto();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes a GiftingGameAvailableEvent, whose only field is the commodity key as field 1.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent))
                ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent), instance.GetType());
            // With a null key nothing at all is written, giving an empty message that the reader
            // still turns into a new event object.
            var commodityKey = instance.CommodityKey;
            
            if (commodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(commodityKey, dest);
            }
        }
        /// <summary>
        /// Reads a GiftingGameAvailableEvent by taking field 1 as its commodity key and skipping
        /// every other field.
        /// </summary>
        private static global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent Read(global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var commodityKey = source.ReadString();
                        if (commodityKey != null)
                            instance.CommodityKey = commodityKey;
                        break;

                    default:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent();
                            ProtoReader.NoteObject(instance, source);
                        }
                            source.SkipField();
                        break;
                }
            }
            if (instance == null)
            {
                instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameAvailableEvent();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes a GiftingGameEndGameRewardDto as one flat message: the base class fields use
        /// numbers 1 and 2, and the field declared on this class uses 101.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto))
                ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto), instance.GetType());
            SubItemToken token;
            // Rewards and RewardInboxId belong to BaseEndGameRewardDto and are reached through a
            // cast to that base type.
            var rewards = ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)instance).Rewards;
            
            if (rewards != null)
            {
                // Each reward is a separate field 1 sub-item written by the Write overload for its
                // element type; an empty list writes nothing.
                var __list = ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)instance).Rewards;
                foreach(var item in __list)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            var rewardInboxId = ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)instance).RewardInboxId;
            
            if (rewardInboxId != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(rewardInboxId, dest);
            }
            // Gift is written as a nested LineItemAdjustmentDto under field 101 only when it is
            // not null.
            var gift = instance.Gift;
            
            if (gift != null)
            {
                // Field 101 keeps this class's field clear of the base fields 1 and 2 on the wire.
                ProtoWriter.WriteFieldHeader(101, WireType.String, dest);
                token = ProtoWriter.StartSubItem(gift, dest);
                Write((global::TorneVik.Common.LineItemAdjustmentDto)(gift), dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
        /// <summary>
        /// Merges a GiftingGameEndGameRewardDto, routing fields 1 and 2 into the base class members
        /// and field 101 into Gift.
        /// </summary>
        private static global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto Read(global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                            // The existing Rewards list is reused when present, so new rewards are
                            // appended after any already held.
                            var rewards = ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)instance).Rewards;
                            var oldRewards = rewards;
                            if (rewards == null)
                                rewards = new global::System.Collections.Generic.List<global::TorneVik.Common.GrantedLineItemAdjustmentDto>();
                            // Adjacent field 1 entries are read in one pass; the loop stops at the
                            // first header with another number.
                            int num2 = source.FieldNumber;
                            do
                            {
                                var itemToken = ProtoReader.StartSubItem(source);
                                // The cast null selects the GrantedLineItemAdjustmentDto overload
                                // and makes every element a fresh object, so rewards never merge
                                // into one another.
                                var item = Read((global::TorneVik.Common.GrantedLineItemAdjustmentDto)null, source);
                                ProtoReader.EndSubItem(itemToken, source);
                                rewards.Add(item);
                            }
                            while (source.TryReadFieldHeader(num2));
                            // The base property is set only when a new list was created; a reused
                            // list was already filled in place.
                            if (!ReferenceEquals(oldRewards, rewards))
                                ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)instance).Rewards = rewards;
                            break;

                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var rewardInboxId = source.ReadString();
                        if (rewardInboxId != null)
                            ((global::TorneVik.Dice.Common.BaseEndGameRewardDto)instance).RewardInboxId = rewardInboxId;
                        break;

                    // Field 101 carries Gift, and repeated entries merge into the current Gift
                    // object, as the casts here select the LineItemAdjustmentDto reader.
                    case 101:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                        var token = ProtoReader.StartSubItem(source);
                        // The reader is called with the current Gift, so an existing object is
                        // filled in place and returned.
                        var tmp = Read((global::TorneVik.Common.LineItemAdjustmentDto)instance.Gift, source);
                        ProtoReader.EndSubItem(token, source);
                        if (tmp != null)
                            instance.Gift = (global::TorneVik.Common.LineItemAdjustmentDto)tmp;
                        break;

                    default:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto();
                            ProtoReader.NoteObject(instance, source);
                        }
                            source.SkipField();
                        break;
                }
            }
            if (instance == null)
            {
                instance = new global::TorneVik.Dice.Common.GiftingGame.GiftingGameEndGameRewardDto();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes a DiceCreateGiftingGameRequest with base request fields 1 and 2 followed by this
        /// type's fields 201 and 202.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest))
                ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest), instance.GetType());
            // StartContext is nullable and written only when it has a value, so null and 0 stay
            // apart: null writes nothing, 0 writes field 1 with value 0.
            int? startContext = ((global::TorneVik.Dice.Common.DiceCreateGameRequestBase)instance).StartContext;
            
            if (startContext != null)
            {
                // GetValueOrDefault is safe here because the null case was ruled out just above.
                var startContextValue = startContext.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteInt32(startContextValue, dest);
            }
            var doNotLoadMessages = ((global::TorneVik.Dice.Common.DiceCreateGameRequestBase)instance).DoNotLoadMessages;
            
            // DoNotLoadMessages is written even when false, so a read always sets it explicitly.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(doNotLoadMessages, dest);
            int? opponentUserId = instance.OpponentUserId;
            
            // OpponentUserId follows the same rule: no field 201 when null, and the value
            // otherwise, even 0.
            if (opponentUserId != null)
            {
                var opponentUserIdValue = opponentUserId.GetValueOrDefault();
                ProtoWriter.WriteFieldHeader(201, WireType.Variant, dest);
                ProtoWriter.WriteInt32(opponentUserIdValue, dest);
            }
            var commodityKey = instance.CommodityKey;
            
            // A null commodity key omits field 202, and a read then keeps the instance's existing
            // key.
            if (commodityKey != null)
            {
                ProtoWriter.WriteFieldHeader(202, WireType.String, dest);
                ProtoWriter.WriteString(commodityKey, dest);
            }
        }
        /// <summary>
        /// Merges a DiceCreateGiftingGameRequest from the input, filling base fields 1 and 2 and
        /// this type's fields 201 and 202.
        /// </summary>
        private static global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest Read(global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest instance, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // Any field 1 present gives StartContext a value; when field 1 is absent,
                        // StartContext keeps its prior value, so a written null reads back as the
                        // instance's starting value.
                        int? startContext = source.ReadInt32();
                        ((global::TorneVik.Dice.Common.DiceCreateGameRequestBase)instance).StartContext = startContext;
                        break;

                    case 2:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        ((global::TorneVik.Dice.Common.DiceCreateGameRequestBase)instance).DoNotLoadMessages = source.ReadBoolean();
                        break;

                    case 201:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // Reading field 201 gives OpponentUserId a value; a written value of 7
                        // reads back as 7, and an absent field leaves the property as it was.
                        int? opponentUserId = source.ReadInt32();
                        instance.OpponentUserId = opponentUserId;
                        break;

                    case 202:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                        // Assigned only when non-null, matching the other string fields in this
                        // reader.
                        var commodityKey = source.ReadString();
                        if (commodityKey != null)
                            instance.CommodityKey = commodityKey;
                        break;

                    default:
                        if (instance == null)
                        {
                            instance = new global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest();
                            ProtoReader.NoteObject(instance, source);
                        }
                            source.SkipField();
                        break;
                }
            }
            if (instance == null)
            {
                instance = new global::TorneVik.Dice.Common.DiceCreateGiftingGameRequest();
                ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        /// <summary>
        /// Writes a SuggestedGiftingGameUserDto: the user as a nested message in field 1, then the
        /// games played count and the already-owned flag.
        /// </summary>
        private static void Write(global::TorneVik.Dice.Common.GiftingGame.SuggestedGiftingGameUserDto instance, ProtoWriter dest)
        {
            if (instance.GetType() != typeof(global::TorneVik.Dice.Common.GiftingGame.SuggestedGiftingGameUserDto))
                ThrowUnexpectedSubtype(typeof(global::TorneVik.Dice.Common.GiftingGame.SuggestedGiftingGameUserDto), instance.GetType());
            SubItemToken token;
            var user = instance.User;
            
            // A null user writes no field 1; otherwise the UserInfo overload writes its fields
            // inside a length-prefixed sub-item.
            if (user != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                token = ProtoWriter.StartSubItem(user, dest);
                Write((global::TorneVik.Common.UserInfo)(user), dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            var gamesPlayed = instance.GamesPlayed;
            
            // GamesPlayed is written even when zero, adding field 2 with a varint value.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(gamesPlayed, dest);
            var alreadyOwned = instance.AlreadyOwned;
            
            // AlreadyOwned is written even when false, as field 3 with a varint 0 or 1.
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(alreadyOwned, dest);
        }
    }
}
