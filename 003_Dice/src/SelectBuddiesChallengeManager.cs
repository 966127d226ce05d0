/*
 * Holds selection flags and suggested-opponent lists for a buddy challenge screen. The flag
 * setters raise change notifications so bound views refresh; the list, tier-key and sprite setters
 * raise none. Each Update method queues a network request whose handler, on success, replaces the
 * matching list (and, for PvP wagering, the tier key) and then calls the optional callback. On an
 * error nothing changes and the callback is not called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;
using Opencoding.CommandHandlerSystem;

[RegisteredSingleton]
public class SelectBuddiesChallengeManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Null until the first successful gift-duplicate fetch.
    /// </summary>
    private List<SuggestedGiftingGameUserDto> _suggestedGiftingGameUserDtoList;
    private bool _buddySelected;
    private bool _isGiftingGame;
    private SuggestedGiftingGameUserDto _giftDuplicateBuddySelectedInList;
    private bool _isFeelLucky;
    private bool _hasEnterSearchTerm;
    private List<PvPWageringBuddy> _suggestedUsers = new List<PvPWageringBuddy>();
    /// <summary>
    /// Empty until a PvP wagering response supplies a tier key.
    /// </summary>
    private string _currentTierKey = string.Empty;

    public List<SuggestedGiftingGameUserDto> SuggestedGiftingGameUserDtoList
    {
        get { return _suggestedGiftingGameUserDtoList; }
        set { _suggestedGiftingGameUserDtoList = value; }
    }
    public List<PvPWageringBuddy> SuggestedUsers
    {
        get { return _suggestedUsers; }
        set { _suggestedUsers = value; }
    }

    public string CurrentTierKey {
        get { return _currentTierKey; }
        set { _currentTierKey = value; }
    }

    /// <summary>
    /// Each setter assigns the value and then raises a notification named after the property, even
    /// when the value is unchanged.
    /// </summary>
    public bool BuddySelected
    {
        get { return _buddySelected; }
        set { _buddySelected = value; RaisePropertyChanged( "BuddySelected" ); }
    }
    public bool IsGiftingGame
    {
        get { return _isGiftingGame; }
        set { _isGiftingGame = value; RaisePropertyChanged( "IsGiftingGame" ); }
    }
    public SuggestedGiftingGameUserDto GiftDuplicateBuddySelectedInList
    {
        get { return _giftDuplicateBuddySelectedInList; }
        set { _giftDuplicateBuddySelectedInList = value; RaisePropertyChanged( "GiftDuplicateBuddySelectedInList" ); }
    }
    public bool IsFeelLucky
    {
        get { return _isFeelLucky; }
        set { _isFeelLucky = value; RaisePropertyChanged( "IsFeelLucky" ); }
    }
    public bool HasEnteredSearchTerm
    {
        get { return _hasEnterSearchTerm; }
        set { _hasEnterSearchTerm = value; RaisePropertyChanged( "HasEnteredSearchTerm" ); }
    }

    /// <summary>
    /// Plain properties with no change notification.
    /// </summary>
    public Sprite LastSelectedFriendProfilePicture { get; set; }
    public Sprite LastSelectedFriendFramePicture { get; set; }

    private void Awake()
    {
        CommonServiceFactory.Register( this );
    }

    public void UpdateSuggestedGiftDuplicateUsers( Action onComplete = null )
    {
        NetworkRequest req = null;
        // Requests suggestions for the commodity key that GiftDuplicateManager holds at the time
        // of the call.
        req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetSuggestedBuddies( CommonServiceFactory.GetService<GiftDuplicateManager>().DuplicateItemCommodityKey, (response) => 
        {
            HandleReceivedSuggestedBuddies(response, onComplete);
        }, true);

        NetworkService.QueueNetworkRequest(req);
    }
    /// <summary>
    /// Same flow as the gift fetch, but fills SuggestedUsers and CurrentTierKey.
    /// </summary>
    public void UpdateSuggestedPvPWageringUsers( Action onComplete = null )
    {
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetPvPWageringBuddies( response => HandleReceivedSuggestedUsers(response, onComplete) ));
    }
    private void HandleReceivedSuggestedBuddies( Response<SuggestedGiftingGameUsersResponse> response, Action onComplete ) 
    {
        // Callers waiting on onComplete get no call when the response carries an error.
        if( response.Error == null ) 
        {
            _suggestedGiftingGameUserDtoList = response.Data.SuggestedUsers;
            if( onComplete != null )
            {
                onComplete();
            }
        }       
    }
    private void HandleReceivedSuggestedUsers(Response<PvPWageringBuddiesListResponse> response, Action onComplete )
    {
        if( response.Error == null ) 
        {
            // Replaces the list instance, so references taken from SuggestedUsers earlier keep the
            // old list.
            _suggestedUsers = response.Data.Buddies;
            CurrentTierKey = response.Data.TierKey;

            if( onComplete != null ) 
            {
                onComplete();
            }
        } 
    }

    /// <summary>
    /// Console command that returns without opening anything unless the RecurringChallenges feature
    /// is enabled.
    /// </summary>
    [CommandHandler(Name="loadselectbuddieschallenge", Description="Just opens panel")]
    public void LoadSelectBuddyChallengePanel()
    {
        if( !Singleton<FeatureService>.Instance.HasFeature( "RecurringChallenges" ) )
        {
            return;
        }
        CommonServiceFactory.GetService<RootViewStack>().Push( CommonServiceFactory.GetService<Views>().RChallengeGiftDuplicateViewModel, false, true );
    }
}
