/*
 * Unboxes a deserialized value to one concrete enum or KeyValuePair type and passes it, with the
 * same ProtoReader, to the Read overload for that type, then hands the result back boxed as
 * object. Every method has the same (object, ProtoReader) to object shape, so a caller need not
 * know the concrete type. Inside each body the compiler picks the typed Read overload from the
 * static type of the ternary. A null value becomes default(T) before the call, and an object of an
 * unrelated type fails the cast with InvalidCastException before Read runs. The methods keep no
 * state and may be called in any order.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.Net;
using Dice.Client.LocalDtos;
using TorneVik.Common;
using TorneVik.Common.Enums;
using TorneVik.Common.Modules.Buffs;
using TorneVik.Common.Modules.Clubs;
using TorneVik.Common.Presence;
using TorneVik.Common.Subscriptions;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.Maze;
using TorneVik.Dice.Common.Messaging;
using TorneVik.Dice.Common.Rivalry;

namespace Dice.Client
{
	// Deserialize hands value types (enums, key/value pairs) to these: a null value reads into the default.
	public sealed partial class Serializers
	{
		/// <summary>
		/// Every method below works this way. Both arms of the ternary are ClubMembershipRoles, so
		/// Read receives a typed copy rather than the object. When value is null, Read starts from
		/// numeric zero, which the enum need not name.
		/// </summary>
		static object _1(object value, ProtoReader source) { return Read(value == null ? default(ClubMembershipRoles) : (ClubMembershipRoles)value, source); }
		/// <summary>
		/// Read gets a copy of the unboxed value, so nothing it does changes the boxed object
		/// passed in. The caller must take the returned object as the result of the read.
		/// </summary>
		static object _2(object value, ProtoReader source) { return Read(value == null ? default(ClubMembershipUpdates) : (ClubMembershipUpdates)value, source); }
		/// <summary>
		/// For a flags enum such as ClubPerkFlags, the null case starts Read from zero, so no bit
		/// is set when the incoming value is missing.
		/// </summary>
		static object _3(object value, ProtoReader source) { return Read(value == null ? default(ClubPerkFlags) : (ClubPerkFlags)value, source); }
		static object _4(object value, ProtoReader source) { return Read(value == null ? default(ClubRequestStatuses) : (ClubRequestStatuses)value, source); }
		static object _5(object value, ProtoReader source) { return Read(value == null ? default(ClubTypes) : (ClubTypes)value, source); }
		/// <summary>
		/// SubscriptionFlags and SubscriptionGrantFlags follow the same rule: a null value starts
		/// from zero, not from any combination of flags.
		/// </summary>
		static object _6(object value, ProtoReader source) { return Read(value == null ? default(SubscriptionFlags) : (SubscriptionFlags)value, source); }
		static object _7(object value, ProtoReader source) { return Read(value == null ? default(SubscriptionGrantFlags) : (SubscriptionGrantFlags)value, source); }
		/// <summary>
		/// Each achievement enum from here through AchievementType gets its own method, because one
		/// body cannot choose the Read overload for several enum types.
		/// </summary>
		static object _20(object value, ProtoReader source) { return Read(value == null ? default(AchievementIncrementMode) : (AchievementIncrementMode)value, source); }
		static object _30(object value, ProtoReader source) { return Read(value == null ? default(AchievementRewardType) : (AchievementRewardType)value, source); }
		static object _31(object value, ProtoReader source) { return Read(value == null ? default(AchievementScope) : (AchievementScope)value, source); }
		static object _32(object value, ProtoReader source) { return Read(value == null ? default(AchievementStatus) : (AchievementStatus)value, source); }
		static object _33(object value, ProtoReader source) { return Read(value == null ? default(AchievementTrackingMethod) : (AchievementTrackingMethod)value, source); }
		/// <summary>
		/// AchievementType is also the key of several pair types further down. This method reads
		/// only the bare enum, not those pairs.
		/// </summary>
		static object _34(object value, ProtoReader source) { return Read(value == null ? default(AchievementType) : (AchievementType)value, source); }
		/// <summary>
		/// This is the same SsoType that keys the SsoType to DateTime and SsoType to string pairs
		/// read further below.
		/// </summary>
		static object _45(object value, ProtoReader source) { return Read(value == null ? default(SsoType) : (SsoType)value, source); }
		/// <summary>
		/// HttpMethod is unboxed with no other check, so a value of an unrelated type throws at the
		/// cast and never reaches Read.
		/// </summary>
		static object _93(object value, ProtoReader source) { return Read(value == null ? default(HttpMethod) : (HttpMethod)value, source); }
		static object _96(object value, ProtoReader source) { return Read(value == null ? default(FidelityType) : (FidelityType)value, source); }
		static object _97(object value, ProtoReader source) { return Read(value == null ? default(FormFactor) : (FormFactor)value, source); }
		static object _101(object value, ProtoReader source) { return Read(value == null ? default(BuildType) : (BuildType)value, source); }
		/// <summary>
		/// Platform and PlatformStore have separate methods, and each passes its own enum type to
		/// Read, so the overload for one never receives the other.
		/// </summary>
		static object _107(object value, ProtoReader source) { return Read(value == null ? default(Platform) : (Platform)value, source); }
		static object _108(object value, ProtoReader source) { return Read(value == null ? default(PlatformStore) : (PlatformStore)value, source); }
		static object _118(object value, ProtoReader source) { return Read(value == null ? default(CommodityItemType) : (CommodityItemType)value, source); }
		static object _128(object value, ProtoReader source) { return Read(value == null ? default(InventoryItemType) : (InventoryItemType)value, source); }
		static object _133(object value, ProtoReader source) { return Read(value == null ? default(ReferenceAction) : (ReferenceAction)value, source); }
		static object _176(object value, ProtoReader source) { return Read(value == null ? default(EventCategory) : (EventCategory)value, source); }
		static object _186(object value, ProtoReader source) { return Read(value == null ? default(RewardInboxItemType) : (RewardInboxItemType)value, source); }
		static object _197(object value, ProtoReader source) { return Read(value == null ? default(ScreenTrigger) : (ScreenTrigger)value, source); }
		/// <summary>
		/// GameMode, GameOutcome and GameStatus each start from zero when null. Whether zero is a
		/// defined member depends on the enum, and this code does not check it.
		/// </summary>
		static object _200(object value, ProtoReader source) { return Read(value == null ? default(GameMode) : (GameMode)value, source); }
		static object _201(object value, ProtoReader source) { return Read(value == null ? default(GameOutcome) : (GameOutcome)value, source); }
		static object _202(object value, ProtoReader source) { return Read(value == null ? default(GameStatus) : (GameStatus)value, source); }
		static object _206(object value, ProtoReader source) { return Read(value == null ? default(Condition) : (Condition)value, source); }
		static object _207(object value, ProtoReader source) { return Read(value == null ? default(AggregationMethod) : (AggregationMethod)value, source); }
		/// <summary>
		/// StartContext is read here as the enum. DiceGameCreateRequest carries its start context
		/// as int?, so that field is not of this type.
		/// </summary>
		static object _209(object value, ProtoReader source) { return Read(value == null ? default(StartContext) : (StartContext)value, source); }
		static object _210(object value, ProtoReader source) { return Read(value == null ? default(TutorialType) : (TutorialType)value, source); }
		static object _219(object value, ProtoReader source) { return Read(value == null ? default(MessageStatus) : (MessageStatus)value, source); }
		static object _220(object value, ProtoReader source) { return Read(value == null ? default(MessageType) : (MessageType)value, source); }
		/// <summary>
		/// This is the same enum that DiceGameCreateRequest sends in its non-nullable
		/// PhantomUserType property.
		/// </summary>
		static object _221(object value, ProtoReader source) { return Read(value == null ? default(PhantomUserType) : (PhantomUserType)value, source); }
		static object _223(object value, ProtoReader source) { return Read(value == null ? default(PresenceStatus) : (PresenceStatus)value, source); }
		static object _261(object value, ProtoReader source) { return Read(value == null ? default(SitAndGoStatus) : (SitAndGoStatus)value, source); }
		static object _286(object value, ProtoReader source) { return Read(value == null ? default(LeaderboardLoadBehavior) : (LeaderboardLoadBehavior)value, source); }
		static object _287(object value, ProtoReader source) { return Read(value == null ? default(LeaderboardRankMethod) : (LeaderboardRankMethod)value, source); }
		static object _288(object value, ProtoReader source) { return Read(value == null ? default(LeaderboardSparseness) : (LeaderboardSparseness)value, source); }
		static object _293(object value, ProtoReader source) { return Read(value == null ? default(PromoDisplayBehavior) : (PromoDisplayBehavior)value, source); }
		static object _311(object value, ProtoReader source) { return Read(value == null ? default(TournamentPriceCategory) : (TournamentPriceCategory)value, source); }
		static object _312(object value, ProtoReader source) { return Read(value == null ? default(TournamentPrizeCategory) : (TournamentPrizeCategory)value, source); }
		static object _318(object value, ProtoReader source) { return Read(value == null ? default(TournamentStatus) : (TournamentStatus)value, source); }
		static object _319(object value, ProtoReader source) { return Read(value == null ? default(TournamentSubType) : (TournamentSubType)value, source); }
		static object _321(object value, ProtoReader source) { return Read(value == null ? default(TournamentType) : (TournamentType)value, source); }
		static object _355(object value, ProtoReader source) { return Read(value == null ? default(PlayerType) : (PlayerType)value, source); }
		/// <summary>
		/// For BossChallengeGameStatus a null value starts Read from NotFound, the member defined
		/// as 0. The other members use 3, 4, 5 and 9.
		/// </summary>
		static object _392(object value, ProtoReader source) { return Read(value == null ? default(BossChallengeGameStatus) : (BossChallengeGameStatus)value, source); }
		static object _439(object value, ProtoReader source) { return Read(value == null ? default(FacebookRequestType) : (FacebookRequestType)value, source); }
		static object _476(object value, ProtoReader source) { return Read(value == null ? default(RollCategory) : (RollCategory)value, source); }
		/// <summary>
		/// For AvatarSize a null value starts Read from Normal, because Normal is 0 and Large is 1.
		/// </summary>
		static object _492(object value, ProtoReader source) { return Read(value == null ? default(AvatarSize) : (AvatarSize)value, source); }
		static object _514(object value, ProtoReader source) { return Read(value == null ? default(MasterChallengeStatus) : (MasterChallengeStatus)value, source); }
		static object _544(object value, ProtoReader source) { return Read(value == null ? default(MazeCellStatus) : (MazeCellStatus)value, source); }
		static object _561(object value, ProtoReader source) { return Read(value == null ? default(PvEGameStatus) : (PvEGameStatus)value, source); }
		static object _575(object value, ProtoReader source) { return Read(value == null ? default(PvPWageringUserStatus) : (PvPWageringUserStatus)value, source); }
		static object _623(object value, ProtoReader source) { return Read(value == null ? default(SuggestedUserType) : (SuggestedUserType)value, source); }
		/// <summary>
		/// HttpStatusCode defines no member for 0, so in the null case Read gets a value that
		/// matches no named status code.
		/// </summary>
		static object _641(object value, ProtoReader source) { return Read(value == null ? default(HttpStatusCode) : (HttpStatusCode)value, source); }
		/// <summary>
		/// From here on every type is a KeyValuePair struct, whose default holds the default key
		/// and the default value. Here a null value gives key AchievementScope zero and a null
		/// dictionary. The entries of that dictionary have the shape read by the last method in
		/// this class.
		/// </summary>
		static object _642(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<AchievementScope,Dictionary<AchievementType,List<AchievementWithProgress>>>) : (KeyValuePair<AchievementScope,Dictionary<AchievementType,List<AchievementWithProgress>>>)value, source); }
		/// <summary>
		/// Example: a null value gives key 0 and value null, so Read receives a pair with no
		/// AchievementProgressDto in it.
		/// </summary>
		static object _643(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,AchievementProgressDto>) : (KeyValuePair<int,AchievementProgressDto>)value, source); }
		/// <summary>
		/// Key and value are both int, so the null case gives the pair (0, 0). That pair cannot be
		/// told apart from a real pair holding those numbers.
		/// </summary>
		static object _644(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,int>) : (KeyValuePair<int,int>)value, source); }
		static object _645(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<AchievementType,int>) : (KeyValuePair<AchievementType,int>)value, source); }
		/// <summary>
		/// A null value gives key 0 and DateTime.MinValue, because default(DateTime) is that
		/// minimum instant.
		/// </summary>
		static object _646(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,DateTime>) : (KeyValuePair<int,DateTime>)value, source); }
		static object _647(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<SsoType,DateTime>) : (KeyValuePair<SsoType,DateTime>)value, source); }
		static object _648(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<SsoType,string>) : (KeyValuePair<SsoType,string>)value, source); }
		/// <summary>
		/// With string on both sides, the null case gives a pair whose key and value are both null.
		/// </summary>
		static object _649(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,string>) : (KeyValuePair<string,string>)value, source); }
		static object _650(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,BuffDto>) : (KeyValuePair<string,BuffDto>)value, source); }
		static object _651(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,ClubLevelDto>) : (KeyValuePair<int,ClubLevelDto>)value, source); }
		static object _652(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,List<CommodityInfoDto>>) : (KeyValuePair<int,List<CommodityInfoDto>>)value, source); }
		/// <summary>
		/// The overload is chosen from the static pair type. A DiceCommodityDto stored in this pair
		/// still goes through the string to CommodityDto overload, not the DiceCommodityDto one
		/// further down.
		/// </summary>
		static object _653(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,CommodityDto>) : (KeyValuePair<string,CommodityDto>)value, source); }
		static object _654(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,UserInventoryLineItemDto>) : (KeyValuePair<string,UserInventoryLineItemDto>)value, source); }
		static object _655(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,int>) : (KeyValuePair<string,int>)value, source); }
		static object _656(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,StoreFrontMappingDto>) : (KeyValuePair<string,StoreFrontMappingDto>)value, source); }
		static object _657(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,InventoryAdjustmentDto>) : (KeyValuePair<string,InventoryAdjustmentDto>)value, source); }
		/// <summary>
		/// Pairs with a list value default to a null list, not an empty one, so a null value brings
		/// no list object into Read.
		/// </summary>
		static object _658(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,List<string>>) : (KeyValuePair<string,List<string>>)value, source); }
		static object _659(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,SubscriptionDto>) : (KeyValuePair<string,SubscriptionDto>)value, source); }
		static object _660(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,List<int>>) : (KeyValuePair<string,List<int>>)value, source); }
		/// <summary>
		/// String keys with primitive values, here and on the nearby lines, default to a null key
		/// and the zero of the value type: 0 for int and long, false for bool, and 0f for float.
		/// </summary>
		static object _661(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,long>) : (KeyValuePair<string,long>)value, source); }
		static object _662(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,StatsResponse>) : (KeyValuePair<int,StatsResponse>)value, source); }
		static object _663(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,bool>) : (KeyValuePair<string,bool>)value, source); }
		static object _664(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,DiskLRUCacheEntry>) : (KeyValuePair<string,DiskLRUCacheEntry>)value, source); }
		static object _665(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,float>) : (KeyValuePair<string,float>)value, source); }
		static object _666(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,RivalryDto>) : (KeyValuePair<int,RivalryDto>)value, source); }
		static object _667(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,UnreadMessageSummaryDto>) : (KeyValuePair<int,UnreadMessageSummaryDto>)value, source); }
		static object _668(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,DiceCommodityDto>) : (KeyValuePair<string,DiceCommodityDto>)value, source); }
		static object _669(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,AcceptAidResult>) : (KeyValuePair<string,AcceptAidResult>)value, source); }
		/// <summary>
		/// The element type of the list is part of the pair type, so each different list element
		/// type needs its own method.
		/// </summary>
		static object _670(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,List<Roll>>) : (KeyValuePair<int,List<Roll>>)value, source); }
		static object _672(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,List<RewardModel>>) : (KeyValuePair<string,List<RewardModel>>)value, source); }
		static object _673(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,UserMazeCellDto>) : (KeyValuePair<string,UserMazeCellDto>)value, source); }
		static object _674(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,UserMazeRewardProgressDto>) : (KeyValuePair<string,UserMazeRewardProgressDto>)value, source); }
		/// <summary>
		/// This is the only pair with an int key and a string value. Its null case gives key 0 and
		/// a null string.
		/// </summary>
		static object _675(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<int,string>) : (KeyValuePair<int,string>)value, source); }
		static object _676(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<string,RollCategoryStat>) : (KeyValuePair<string,RollCategoryStat>)value, source); }
		/// <summary>
		/// This shape matches one entry of the inner Dictionary&lt;AchievementType,
		/// List&lt;AchievementWithProgress&gt;&gt; in the AchievementScope pair above. A null value
		/// gives AchievementType zero and a null list.
		/// </summary>
		static object _677(object value, ProtoReader source) { return Read(value == null ? default(KeyValuePair<AchievementType,List<AchievementWithProgress>>) : (KeyValuePair<AchievementType,List<AchievementWithProgress>>)value, source); }
	}
}
