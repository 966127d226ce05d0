/*
 * Defines a fixed but extendable set of ledger entry kinds as public static readonly instances.
 * Each instance carries an internal string name, an optional transaction-type string taken from
 * the nested constants, and an optional integer legacy value. After all field initializers have
 * run, the static constructor uses reflection to find those instances and registers each one in a
 * list and in two lookup dictionaries, one keyed by legacy value and one keyed by name. The three
 * properties are protobuf tags 1 to 3. Deserializing creates a new object, so equality and hashing
 * compare only the internal name, which lets it match the static instance with the same name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ProtoBuf;
using System.Linq;

namespace TorneVik.Common
{
    /// <summary>
    /// The purpose of this file is to create an extensible enumeration for ledger entry types.
    /// </summary>
    [ProtoContract]
    public class LedgerEntryType
    {
        /// <summary>
        /// Titan has a fixed set of transaction types that can be used as the <seealso cref="ShopItemData.TitanTransactionType"/> property. Brandychat
        /// message builders must map these values to its own values for the <see cref="LedgerEntryType.TitanTransactionType"/> property. In the case
        /// of the values below, use the properties in the <see cref="LedgerEntryType"/> class.
        /// </summary>
        public static class TitanTransactionTypes
        {
            /// <summary>
            /// The value for a Titan Incentive transaction type.
            /// </summary>
            public const string Incentive = "incentive";

            /// <summary>
            /// The value for a Titan Buy transaction type.
            /// </summary>
            public const string Buy = "buy";

            /// <summary>
            /// The value for a Titan Convert transaction type.
            /// </summary>
            public const string Convert = "convert";

            /// <summary>
            /// The value for a Titan Gift transaction type.
            /// </summary>
            public const string Gift = "gift";

            /// <summary>
            /// The value for a Titan Earn transaction type.
            /// </summary>
            public const string Earn = "earn";

            /// <summary>
            /// The value for a Titan Use transaction type.
            /// </summary>
            public const string Consume = "consume";

            /// <summary>
            /// The value for a Titan IAP click through transaction type.
            /// </summary>
            public const string Iap = "iap";
        }

        #region CorePurchases

        /// <summary>
        /// The protobuf serializer uses this constructor and then sets the properties by tag.
        /// Because it is marked Obsolete, calling it directly from code raises a compiler warning.
        /// An instance built this way has a null InternalValue until it is populated, so it hashes
        /// to -1 and equals only other instances whose name is null.
        /// </summary>
        [Obsolete("For serializer use only")]
        public LedgerEntryType()
        {
        }

        /// <summary>
        /// Do not use this constructor directly, instead use the static instantiations below to get values with the desired value
        /// pairings.
        /// </summary>
        /// <param name="internalValue">The value for the <see cref="InternalValue"/> property. It is prefered to have this value the same as the variable
        /// name to which the instance is assigned.</param>
        /// <param name="titanTransactionType">This value must be null unless the type is one of the Titan listed types. In this 
        /// case use the targeted type's property in the LedgerEntryTypes class.</param>
        /// <param name="legacyValue">The legacy value is used by any system that has a fixed database stored mapping of these values.
        /// In such case this value should be looked up in the database and set to the proper value.</param>
        protected internal LedgerEntryType(string internalValue, string titanTransactionType, int? legacyValue = null)
        {
            // The internal value is the identity of the instance. Equals, both operators,
            // GetHashCode and the ValueDictionary key all use it, so two instances with the same
            // internal value but different legacy values are treated as equal.
            InternalValue = internalValue;
            // This is null for entries with no mapped transaction type. The constructor does not
            // check that a non-null value is one of the nested constants.
            TitanTransactionType = titanTransactionType;
            // A null legacy value keeps the instance out of LegacyValueDictionary, but it is still
            // added to List and ValueDictionary.
            LegacyValue = legacyValue;
        }

        /// <summary>
        /// Tag numbers 1 to 3 define the wire format. Renumbering or swapping them makes previously
        /// serialized data load into the wrong properties.
        /// </summary>
        [ProtoMember(1)]
        public string InternalValue { get; set; }

        /// <summary>
        /// The setter is public, so after construction this can hold any string, not only one of
        /// the nested constants.
        /// </summary>
        [ProtoMember(2)]
        public string TitanTransactionType { get; set; }

        /// <summary>
        /// An integer value used for serialization and database storage.
        /// </summary>
        [ProtoMember(3)]
        public int? LegacyValue { get; set; }

        /// <summary>
        /// Unknown has legacy value 0 and no transaction type. It is reachable as
        /// LegacyValueDictionary[0] and as ValueDictionary["Unknown"].
        /// </summary>
        public readonly static LedgerEntryType Unknown = new LedgerEntryType("Unknown", null, legacyValue: 0);

        /// <summary>
        /// Legacy values must be unique across every instance declared in this class, and internal
        /// values must be unique too, because the static constructor adds both with Dictionary.Add.
        /// A repeated key throws ArgumentException inside the type initializer, and every later use
        /// of the type then fails with TypeInitializationException.
        /// </summary>
        public readonly static LedgerEntryType PurchaseCredit = new LedgerEntryType("PurchaseCredit", TitanTransactionTypes.Buy, legacyValue: 1);
        public readonly static LedgerEntryType PurchaseDebit = new LedgerEntryType("PurchaseDebit", TitanTransactionTypes.Buy, legacyValue: 2); // This means user has received FREE bonus rolls
        public readonly static LedgerEntryType InGameBonus = new LedgerEntryType("InGameBonus", TitanTransactionTypes.Earn, legacyValue: 3);
        public readonly static LedgerEntryType InGameUse = new LedgerEntryType("InGameUse", TitanTransactionTypes.Consume, legacyValue: 4);
        public readonly static LedgerEntryType IncentivizedInvite = new LedgerEntryType("IncentivizedInvite", TitanTransactionTypes.Incentive, legacyValue: 5);
        /// <summary>
        /// A null second argument means the entry has no mapped transaction type. It is still
        /// registered by name and by legacy value like the entries around it.
        /// </summary>
        public readonly static LedgerEntryType HolidayPromotion = new LedgerEntryType("HolidayPromotion", null, legacyValue: 6);
        public readonly static LedgerEntryType CustomerServiceAdmin = new LedgerEntryType("CustomerServiceAdmin", null, legacyValue: 7);
        public readonly static LedgerEntryType DataMigration = new LedgerEntryType("DataMigration", null, legacyValue: 8);
        public readonly static LedgerEntryType AddressBookInvite = new LedgerEntryType("AddressBookInvite", TitanTransactionTypes.Incentive, legacyValue: 9);
        public readonly static LedgerEntryType OfferRedemption = new LedgerEntryType("OfferRedemption", TitanTransactionTypes.Incentive, legacyValue: 10);
        public readonly static LedgerEntryType OfferRedemptionRollback = new LedgerEntryType("OfferRedemptionRollback", null, legacyValue: 11);
        public readonly static LedgerEntryType V1Purchase = new LedgerEntryType("V1Purchase", TitanTransactionTypes.Buy, legacyValue: 12);
        public readonly static LedgerEntryType V2Purchase = new LedgerEntryType("V2Purchase", TitanTransactionTypes.Buy, legacyValue: 13);
        public readonly static LedgerEntryType V1RedeemFreeBonusRolls = new LedgerEntryType("V1RedeemFreeBonusRolls", null, legacyValue: 14);
        public readonly static LedgerEntryType V1CreditBonusRolls = new LedgerEntryType("V1CreditBonusRolls", null, legacyValue: 15);
        public readonly static LedgerEntryType V1DebitBonusRolls = new LedgerEntryType("V1DebitBonusRolls", TitanTransactionTypes.Consume, legacyValue: 16);
        /// <summary>
        /// Legacy values are not contiguous: 17 to 19 are skipped here, and similar gaps follow
        /// further down. Code must therefore look entries up through LegacyValueDictionary and
        /// never treat the numbers as indexes.
        /// </summary>
        public readonly static LedgerEntryType JoinGameIncentive = new LedgerEntryType("JoinGameIncentive", TitanTransactionTypes.Incentive, legacyValue: 20);
        public readonly static LedgerEntryType ReferralIncentive = new LedgerEntryType("ReferralIncentive", null, legacyValue: 21);
        public readonly static LedgerEntryType ReferredUserFinishedGame = new LedgerEntryType("ReferredUserFinishedGame", null, legacyValue: 22);
        public readonly static LedgerEntryType Achievement = new LedgerEntryType("Achievement", TitanTransactionTypes.Earn, legacyValue: 23); // Deprecated, use specific achievements types
        public readonly static LedgerEntryType EndOfGameIncentive = new LedgerEntryType("EndOfGameIncentive", TitanTransactionTypes.Earn, legacyValue: 24);
        public readonly static LedgerEntryType IncentivizedGameStart = new LedgerEntryType("IncentivizedGameStart", TitanTransactionTypes.Incentive, legacyValue: 25);
        public readonly static LedgerEntryType DailyAchievement = new LedgerEntryType("DailyAchievement", TitanTransactionTypes.Earn, legacyValue: 26);
        public readonly static LedgerEntryType SeasonalAchievement = new LedgerEntryType("SeasonalAchievement", TitanTransactionTypes.Earn, legacyValue: 27);

        /// <summary>
        /// An event is an arbitrary limited time event unrelated to the seasonal achievement board, like Valentines Day. This kind of incentive will usually not repeat when achieving a certain milestone repeatedly.
        /// </summary>
        public readonly static LedgerEntryType EventAchievement = new LedgerEntryType("EventAchievement", TitanTransactionTypes.Earn);  // Event means it's not tied to anything, but associated to an unrelated temporary occasion or calendar event such as a holiday
        /// <summary>
        /// EventAchievement above has no legacy value, so the numbers go from SeasonalAchievement's
        /// 27 straight to 28 here. EventAchievement can only be found through ValueDictionary or
        /// List.
        /// </summary>
        public readonly static LedgerEntryType LevelAchievement = new LedgerEntryType("LevelAchievement", TitanTransactionTypes.Earn, legacyValue: 28);

        public readonly static LedgerEntryType TutorialFinishBonus = new LedgerEntryType("TutorialFinishBonus", TitanTransactionTypes.Earn, legacyValue: 30);
        public readonly static LedgerEntryType IncentivizedInviteAppRequest = new LedgerEntryType("IncentivizedInviteAppRequest", null, legacyValue: 31);
        public readonly static LedgerEntryType GameOverAward = new LedgerEntryType("GameOverAward", TitanTransactionTypes.Earn, legacyValue: 32);
        public readonly static LedgerEntryType TutorialFacebookConnectBonus = new LedgerEntryType("TutorialFacebookConnectBonus", TitanTransactionTypes.Incentive, legacyValue: 33);
        public readonly static LedgerEntryType FacebookConnectAward = new LedgerEntryType("FacebookConnectAward", TitanTransactionTypes.Incentive, legacyValue: 34);
        public readonly static LedgerEntryType OutageCredit = new LedgerEntryType("OutageCredit", null, legacyValue: 40);

        /// <summary>
        /// Used for certain promotions requested by CS
        /// </summary>
        public readonly static LedgerEntryType PromoLaunchTool = new LedgerEntryType("PromoLaunchTool", null, legacyValue: 50);
        public readonly static LedgerEntryType IncentivizedVideoWatched = new LedgerEntryType("IncentivizedVideoWatched", TitanTransactionTypes.Incentive, legacyValue: 60);
        public readonly static LedgerEntryType HotfixSubscriptionBug = new LedgerEntryType("HotfixSubscriptionBug", null, legacyValue: 70);

        //// TournamentEntry is for the entry fee charged OLD psuedo freeroll tournaments
        public readonly static LedgerEntryType TournamentEntry = new LedgerEntryType("TournamentEntry", TitanTransactionTypes.Consume, legacyValue: 80);
        /// <summary>
        /// Tournament Prize is only for OLD psuedo freerolls and for weekly prizes
        /// </summary>
        public readonly static LedgerEntryType TournamentPrize = new LedgerEntryType("TournamentPrize", TitanTransactionTypes.Earn, legacyValue: 81);
        public readonly static LedgerEntryType TournamentBuddiesListPrize = new LedgerEntryType("TournamentBuddiesListPrize", TitanTransactionTypes.Earn, legacyValue: 82);

        //// Premium is for OLD leaderboard tournaments and prizes associated with that game mode
        public readonly static LedgerEntryType PremiumTournamentEntry = new LedgerEntryType("PremiumTournamentEntry", TitanTransactionTypes.Consume, legacyValue: 83);
        public readonly static LedgerEntryType PremiumTournamentPrize = new LedgerEntryType("PremiumTournamentPrize", TitanTransactionTypes.Earn, legacyValue: 84);
        public readonly static LedgerEntryType PremiumTournamentBuddiesListPrize = new LedgerEntryType("PremiumTournamentBuddiesListPrize", TitanTransactionTypes.Earn, legacyValue: 85);
        public readonly static LedgerEntryType TournamentSeasonPrize = new LedgerEntryType("TournamentSeasonPrize", null, legacyValue: 86);

        public readonly static LedgerEntryType UnlockAchievementWithCoins = new LedgerEntryType("UnlockAchievementWithCoins", null, legacyValue: 90);

        public readonly static LedgerEntryType IAPCorrection = new LedgerEntryType("IAPCorrection", null, legacyValue: 100);

        public readonly static LedgerEntryType SinglePlayerLevelEntryFee = new LedgerEntryType("SinglePlayerLevelEntryFee", TitanTransactionTypes.Consume, legacyValue: 110);
        public readonly static LedgerEntryType SinglePlayerAward = new LedgerEntryType("SinglePlayerAward", TitanTransactionTypes.Earn, legacyValue: 111);
        public readonly static LedgerEntryType InitialCappedInventoryRefil = new LedgerEntryType("InitialCappedInventoryRefil", TitanTransactionTypes.Earn, legacyValue: 120);

        /// <summary>
        /// The gift entries start at 131, and nothing uses 130. A lookup of
        /// LegacyValueDictionary[130] throws KeyNotFoundException, so callers reading stored
        /// numbers should use TryGetValue when a value might be absent.
        /// </summary>
        public readonly static LedgerEntryType GiftDebit = new LedgerEntryType("GiftDebit", TitanTransactionTypes.Gift, legacyValue: 131);
        public readonly static LedgerEntryType GiftCredit = new LedgerEntryType("GiftCredit", TitanTransactionTypes.Gift, legacyValue: 132);
        public readonly static LedgerEntryType GiftDebitRollback = new LedgerEntryType("GiftDebitRollback", TitanTransactionTypes.Gift, legacyValue: 133);


        public readonly static LedgerEntryType DiceUltimateRandomSkinAward = new LedgerEntryType("DiceUltimateRandomSkinAward", null, legacyValue: 140);
        public readonly static LedgerEntryType DiceUltimateNoAdsForPaidUsers = new LedgerEntryType("DiceUltimateNoAdsForPaidUsers", null, legacyValue: 141);

        public readonly static LedgerEntryType IncentivizePhoneNumber = new LedgerEntryType("IncentivizePhoneNumber", TitanTransactionTypes.Incentive, legacyValue: 150);

        public readonly static LedgerEntryType AcceptAid = new LedgerEntryType("AcceptAid", TitanTransactionTypes.Gift, legacyValue: 160);
        public readonly static LedgerEntryType RequestAid = new LedgerEntryType("RequestAid", TitanTransactionTypes.Gift, legacyValue: 161);

        public readonly static LedgerEntryType RemoveUnknownScratcher = new LedgerEntryType("RemoveUnknownScratcher", null, legacyValue: 170);
        public readonly static LedgerEntryType AddKnownScrather = new LedgerEntryType("AddKnownScrather", null, legacyValue: 171);
        public readonly static LedgerEntryType ClearAndroidScratchers = new LedgerEntryType("ClearAndroidScratchers", null, legacyValue: 172);

        public readonly static LedgerEntryType RetentionBonus = new LedgerEntryType("RetentionBonus", TitanTransactionTypes.Earn, legacyValue: 180);

        public readonly static LedgerEntryType CollectibleRewards = new LedgerEntryType("CollectibleRewards", null, legacyValue: 190);

        public readonly static LedgerEntryType StatCompetitionPrize = new LedgerEntryType("StatCompetitionPrize", TitanTransactionTypes.Earn, legacyValue: 200);

        public readonly static LedgerEntryType Redemption = new LedgerEntryType("Redemption", null, legacyValue: 201);

        public readonly static LedgerEntryType DiceMasterShowdownPrize = new LedgerEntryType("DiceMasterShowdownPrize", TitanTransactionTypes.Earn, legacyValue: 202);
        public readonly static LedgerEntryType DiceMasterShowdownSpend = new LedgerEntryType("DiceMasterShowdownSpend", TitanTransactionTypes.Consume, legacyValue: 203);
        public readonly static LedgerEntryType DiceMasterShowdownInGameUse = new LedgerEntryType("DiceMasterShowdownInGameUse", TitanTransactionTypes.Consume, legacyValue: 204);
        public readonly static LedgerEntryType DiceMasterShowdownPayAhead = new LedgerEntryType("DiceMasterShowdownPayAhead", TitanTransactionTypes.Consume, legacyValue: 205);

        public readonly static LedgerEntryType SitAndGoTournamentEntry = new LedgerEntryType("SitAndGoTournamentEntry", TitanTransactionTypes.Consume, legacyValue: 210);
        public readonly static LedgerEntryType SitAndGoPrize = new LedgerEntryType("SitAndGoPrize", TitanTransactionTypes.Earn, legacyValue: 211);
        public readonly static LedgerEntryType PhantomGameJoin = new LedgerEntryType("PhantomGameJoin", TitanTransactionTypes.Incentive, legacyValue: 212);
        public readonly static LedgerEntryType CommunityEventPrize = new LedgerEntryType("CommunityEventPrize", TitanTransactionTypes.Earn, legacyValue: 213);
        public readonly static LedgerEntryType CommunityEventPvPPrize = new LedgerEntryType("CommunityEventPvPPrize", TitanTransactionTypes.Earn, legacyValue: 214);

        public readonly static LedgerEntryType RankedPlayAnte = new LedgerEntryType("RankedPlayAnte", TitanTransactionTypes.Consume, legacyValue: 220);
        public readonly static LedgerEntryType RankedPlayWin = new LedgerEntryType("RankedPlayWin", TitanTransactionTypes.Earn, legacyValue: 221);
        public readonly static LedgerEntryType RankedPlayLevelPrize = new LedgerEntryType("RankedPlayLevelPrize", TitanTransactionTypes.Earn, legacyValue: 222);
        public readonly static LedgerEntryType RankedPlayTierPrize = new LedgerEntryType("RankedPlayTierPrize", TitanTransactionTypes.Earn, legacyValue: 223);
        public readonly static LedgerEntryType RankedPlayGameOverNoSeason = new LedgerEntryType("RankedPlayGameOverNoSeason", null, legacyValue: 224);

        public readonly static LedgerEntryType DoOver = new LedgerEntryType("DoOver", TitanTransactionTypes.Consume, legacyValue: 230);
        public readonly static LedgerEntryType IncentivizedDoOverUsage = new LedgerEntryType("IncentivizedDoOverUsage", null, legacyValue: 231);

        public readonly static LedgerEntryType CreateTeam = new LedgerEntryType("CreateTeam", TitanTransactionTypes.Consume, legacyValue: 240);
        public readonly static LedgerEntryType TeamPrizeLeaderboardPrize = new LedgerEntryType("TeamPrizeLeaderboardPrize", null, legacyValue: 241);

        public readonly static LedgerEntryType GachaMechanic = new LedgerEntryType("GachaMechanic", TitanTransactionTypes.Earn, legacyValue: 250);
        public readonly static LedgerEntryType IncentivizedPlayOnMobile = new LedgerEntryType("IncentivizedPlayOnMobile", null, legacyValue: 251);

        public readonly static LedgerEntryType DebugMenu = new LedgerEntryType("DebugMenu", TitanTransactionTypes.Earn, legacyValue: 260);


        public readonly static LedgerEntryType EnergyRecharge = new LedgerEntryType("EnergyRecharge", TitanTransactionTypes.Buy, legacyValue: 270);
        public readonly static LedgerEntryType GiftBoxPurchase = new LedgerEntryType("GiftBoxPurchase", TitanTransactionTypes.Buy, legacyValue: 280);

        public readonly static LedgerEntryType BonusRoundAccess = new LedgerEntryType("BonusRoundAccess", TitanTransactionTypes.Consume, legacyValue: 400);
        public readonly static LedgerEntryType BonusRoundReplay = new LedgerEntryType("BonusRoundReplay", TitanTransactionTypes.Consume, legacyValue: 401);
        public readonly static LedgerEntryType EndGameReward = new LedgerEntryType("EndGameReward", TitanTransactionTypes.Earn, legacyValue: 402);

        /// <summary>
        /// From here to the end, entries pass no legacy value. They appear in List and
        /// ValueDictionary but not in LegacyValueDictionary, and their LegacyValue stays null.
        /// </summary>
        public readonly static LedgerEntryType DmsSeasonPrize = new LedgerEntryType("DmsSeasonPrize", null);

        public readonly static LedgerEntryType DiceMasterShowdownDynamicPrize = new LedgerEntryType("DiceMasterShowdownDynamicPrize", TitanTransactionTypes.Earn);

        public readonly static LedgerEntryType PrizeBoxReward = new LedgerEntryType("PrizeBoxReward", TitanTransactionTypes.Earn);
        public readonly static LedgerEntryType ClaimPrizeBox = new LedgerEntryType("ClaimPrizeBox", TitanTransactionTypes.Consume);

        public readonly static LedgerEntryType GiftingGameReward = new LedgerEntryType("GiftingGameReward", TitanTransactionTypes.Gift);
        public readonly static LedgerEntryType GiftingGameDebit = new LedgerEntryType("GiftingGameDebit", TitanTransactionTypes.Gift);
        public readonly static LedgerEntryType GiftingGameRefund = new LedgerEntryType("GiftingGameRefund", TitanTransactionTypes.Gift);

        public readonly static LedgerEntryType WeeklyChallengeReward = new LedgerEntryType("WeeklyChallengeReward", TitanTransactionTypes.Earn);
        public readonly static LedgerEntryType PushNotificationIncentive = new LedgerEntryType("PushNotificationIncentive", TitanTransactionTypes.Earn);

        /// <summary>
        /// Used when a wager is made on a PvP game.
        /// </summary>
        public readonly static LedgerEntryType PvPWageringChallenge = new LedgerEntryType("WagerPlaced", TitanTransactionTypes.Consume);

        /// <summary>
        /// Used when a wager is accepted on a PvP game.
        /// </summary>
        public readonly static LedgerEntryType PvPWageringAcceptChallenge = new LedgerEntryType("WagerAccepted", TitanTransactionTypes.Consume);

        /// <summary>
        /// Used when a wager is rejected on a PvP game.
        /// </summary>
        public readonly static LedgerEntryType PvPWageringRefund = new LedgerEntryType("WagerRejected", TitanTransactionTypes.Earn);

        /// <summary>
        /// Used when a wager is won on a PvP game.
        /// </summary>
        public readonly static LedgerEntryType PvPWageringGameEndPayout = new LedgerEntryType("WagerWon", TitanTransactionTypes.Earn);

        /// <summary>
        /// The four wager entries above use internal values that differ from their field names. For
        /// example, PvPWageringChallenge is registered as "WagerPlaced", so name lookups and
        /// equality go by those strings, not by the field names.
        /// </summary>
        public readonly static LedgerEntryType BossChallengeRetry = new LedgerEntryType("BossChallengeRetry", TitanTransactionTypes.Consume);
        public readonly static LedgerEntryType BossChallengeReward = new LedgerEntryType("BossChallengeReward", TitanTransactionTypes.Earn);
        public readonly static LedgerEntryType BossChallengeInGameUse = new LedgerEntryType("BossChallengeInGameUse", TitanTransactionTypes.Consume);

        public readonly static LedgerEntryType LuckyDiceReward = new LedgerEntryType("LuckyDiceReward", TitanTransactionTypes.Earn);

        public readonly static LedgerEntryType RemoveLegacyScratcher = new LedgerEntryType("RemoveLegacyScratcher", TitanTransactionTypes.Consume);
        public readonly static LedgerEntryType RedeemLegacyScratcher = new LedgerEntryType("RedeemLegacyScratcher", TitanTransactionTypes.Earn);

        public readonly static LedgerEntryType RedeemScratcher = new LedgerEntryType("RedeemScratcher", TitanTransactionTypes.Consume);

        #region TreeClimb

        public readonly static LedgerEntryType TreeClimbFixedReward = new LedgerEntryType("TreeClimbFixedReward", TitanTransactionTypes.Earn);
        public readonly static LedgerEntryType TreeClimbTimedReward = new LedgerEntryType("TreeClimbTimedReward", TitanTransactionTypes.Earn);

        public readonly static LedgerEntryType TreeClimbPayAhead = new LedgerEntryType("TreeClimbPayAhead", TitanTransactionTypes.Consume);
        public readonly static LedgerEntryType TreeClimbPayAheadRefund = new LedgerEntryType("TreeClimbPayAheadRefund", TitanTransactionTypes.Gift);

        public readonly static LedgerEntryType TreeClimbCompletion = new LedgerEntryType("TreeClimbCompletion", TitanTransactionTypes.Earn);
        public readonly static LedgerEntryType TreeClimbGame = new LedgerEntryType("TreeClimbGame", TitanTransactionTypes.Earn);

        #endregion TreeClimb

        public readonly static LedgerEntryType Subscription = new LedgerEntryType("Subscription", TitanTransactionTypes.Buy);

        #endregion CorePurchases

        #region Club

        public readonly static LedgerEntryType ClubCreation = new LedgerEntryType("ClubCreation", TitanTransactionTypes.Buy);
        public readonly static LedgerEntryType ClubImage = new LedgerEntryType("ClubImage", TitanTransactionTypes.Buy);
        public readonly static LedgerEntryType ClubPerk = new LedgerEntryType("ClubPerk", TitanTransactionTypes.Gift);
        /// <summary>
        /// The internal value here is "ClubLevelUpAward", not the field name.
        /// ValueDictionary["ClubLeveledUp"] finds nothing, while
        /// ValueDictionary["ClubLevelUpAward"] returns this instance.
        /// </summary>
        public readonly static LedgerEntryType ClubLeveledUp = new LedgerEntryType("ClubLevelUpAward", TitanTransactionTypes.Earn);

        #endregion Club

        #region EnumAccessorsAndCoercionOperators

        /// <summary>
        /// The static constructor fills this registry once. Its order follows the array that
        /// reflection returns, and the runtime does not promise that array is in declaration order,
        /// so code should not rely on position.
        /// </summary>
        public static readonly List<LedgerEntryType> List = new List<LedgerEntryType>();
        /// <summary>
        /// Keyed by legacy value. It holds only instances whose LegacyValue was set at
        /// construction; for example, Subscription is missing.
        /// </summary>
        public static readonly Dictionary<int, LedgerEntryType> LegacyValueDictionary = new Dictionary<int, LedgerEntryType>();
        /// <summary>
        /// Keyed by internal value using the default ordinal, case-sensitive comparer, so "unknown"
        /// does not find Unknown. The keys are captured when each entry is added, so changing
        /// InternalValue later does not move the entry.
        /// </summary>
        public static readonly Dictionary<string, LedgerEntryType> ValueDictionary = new Dictionary<string, LedgerEntryType>();

        /// <summary>
        /// C# runs every static field initializer of the class in textual order before this body.
        /// As a result, all the instances above and the three collections already exist when
        /// reflection reads them.
        /// </summary>
        static LedgerEntryType()
        {
            // Static | Public selects only the public static fields declared on this class. Const
            // members of the nested class belong to that nested type, and instances declared in
            // any other class, including a subclass, are not returned and stay unregistered.
            var fields = typeof(LedgerEntryType).GetFields(BindingFlags.Static | BindingFlags.Public);
            // GetFields also returns the three collection fields. OfType keeps only
            // LedgerEntryType values and drops nulls, so those fields are skipped.
            var ledgerEntryTypes = fields.Select(field => field.GetValue(null)).OfType<LedgerEntryType>();
            foreach (LedgerEntryType ledgerEntryType in ledgerEntryTypes)
            {
                // Each instance found is added here, whether or not it has a legacy value.
                List.Add(ledgerEntryType);
                // For example, DmsSeasonPrize has a null LegacyValue, so it skips this branch and
                // is registered only by name.
                if (ledgerEntryType.LegacyValue != null)
                {
                    LegacyValueDictionary.Add(ledgerEntryType.LegacyValue.Value, ledgerEntryType);
                }
                // This null check guards the Add below, which would throw on a null key. Every
                // instance declared above passes a non-null name.
                if (ledgerEntryType.InternalValue != null)
                {
                    ValueDictionary.Add(ledgerEntryType.InternalValue, ledgerEntryType);
                }
            }
        }

        /// <summary>
        /// Equality compares InternalValue alone, using ordinal string comparison, and ignores the
        /// legacy value and transaction type. Null or an object of another type returns false, and
        /// a subclass instance with the same name compares equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var p = obj as LedgerEntryType;
            // Casting to object makes this a plain reference check instead of a call into the
            // overloaded == operator.
            if ((object) p == null)
            {
                return false;
            }
            return InternalValue == p.InternalValue;
        }

        /// <summary>
        /// The compiler picks this typed overload when the argument is statically a
        /// LedgerEntryType, which skips the as cast. It applies the same name rule as
        /// Equals(object).
        /// </summary>
        public bool Equals(LedgerEntryType p)
        {
            // If parameter is null, return false.                                                                               
            if ((object) p == null)
            {
                return false;
            }

            // Return true if the fields match:                                                                                    
            return InternalValue == p.InternalValue;
        }

        /// <summary>
        /// The hash follows the name so it agrees with Equals: equal names give equal hashes. An
        /// instance with a null name hashes to -1, the same as any other null-named instance, which
        /// Equals also treats as equal.
        /// </summary>
        public override int GetHashCode()
        {
            if (InternalValue == null)
            {
                return -1;
            }
            // On runtimes that randomize string hashing, this value changes between processes, so
            // it must not be persisted or compared across runs.
            return InternalValue.GetHashCode();
        }

        /// <summary>
        /// If both sides are null or are the same reference, the result is true at once. Otherwise
        /// a null side gives false, and two non-null instances compare by name. For example, a
        /// deserialized instance whose InternalValue is "GiftCredit" == GiftCredit is true even
        /// though they are separate objects.
        /// </summary>
        public static bool operator ==(LedgerEntryType left, LedgerEntryType right)
        {
            // If both are null, or both are same instance, return true.                                                                               
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // If one is null, but not both, return false.                                                                               
            if (((object) left == null) || ((object) right == null))
            {
                // Reaching this point means exactly one side is null, since the reference check
                // above already handled both null.
                return false;
            }

            // Return true if the fields match:                                                                                    
            return left.InternalValue == right.InternalValue;
        }

        /// <summary>
        /// C# requires == and != to be overloaded together. Defining this as the negation of ==
        /// keeps the two operators from ever disagreeing.
        /// </summary>
        public static bool operator !=(LedgerEntryType left, LedgerEntryType right)
        {
            return !(left == right);
        }

        #endregion EnumAccessorsAndCoercionOperators
    }
}
