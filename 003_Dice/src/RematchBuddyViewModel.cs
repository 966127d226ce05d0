/*
 * Backs a buddy-picker screen that lists either rematch buddies fetched from the game's network
 * API or, in Facebook-only mode, the player's Facebook friends and invitable friends.
 * RefreshBuddiesList reloads the local buddy list each time the view is about to appear. Each
 * change to the mode, the search term or the loaded data is published as a RematchBuddiesList
 * change. That list is a lazily built sequence that mixes string section headers with buddy
 * objects. A deep link to the challenge path switches the view into Facebook-only mode and pushes
 * it onto the root view stack. Start must run before the list is read in Facebook-only mode or
 * refreshed, because only Start fetches the Facebook manager.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using RentaFen;

using TorneVik.Common;
using TorneVik.Client.Services;

using Dice.Client.Modules.Game;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;


public class RematchBuddyViewModel : ViewModel
{
	[SerializeField]
	private RematchBuddyHeaderViewModel _headerViewModelPrefab;

	[SerializeField]
	private Transform _contentVerticalLayoutTransform;

	private FacebookManager _facebookManager;
	/// <summary>
	/// Selects the list source: true for Facebook friends, false for the fetched rematch buddies.
	/// It is changed only through SetFacebookOnly.
	/// </summary>
	private bool _facebookOnly;
	/// <summary>
	/// Holds the last successful GetBuddies result. It is cleared at the start of every response,
	/// so a failed fetch leaves it empty.
	/// </summary>
	private List<BuddyListItem> _rematchBuddiesList = new List<BuddyListItem>();
	private string _searchTerm = String.Empty;
	private string _headerTitle;

	public RematchBuddyViewModel()
	{
		
	}

	void OnLoaded ()
	{
		CommonServiceFactory.Register(this);
	}

	protected override void Start ()
	{
		base.Start ();
		RaisePropertyChanged("HeaderTitle", HeaderTitle);

		_facebookManager = CommonServiceFactory.GetService<FacebookManager>();

		// Re-publishes the list and the connect-button state whenever the Facebook manager reports
		// a change to either friend collection.
		_facebookManager.OnPropertyChanged += (property) =>
		{
			if (property == "Friends" || property == "InvitableFriends")
			{
				RaisePropertyChanged("RematchBuddiesList", RematchBuddiesList);
				RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
			}
		};

		DomainEvents.RegisterDomainEventHandler<Dice.Client.DeepLinkRequestedEvent>(evt =>
		{
			// Reacts only to deep links whose host is "game" and whose path is "/challenge/open",
			// comparing the path without regard to case. If this view is already current it is
			// left as is, so it is never pushed twice.
			if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/challenge/open", StringComparison.OrdinalIgnoreCase))
			{
				if (CommonServiceFactory.GetService<RootViewStack>().Current != this)
				{
					SetFacebookOnly(true);
					CommonServiceFactory.GetService<RootViewStack>().Push(this, false, true);
				}
			}
		});
	}

	public void NavigateBack ()
	{
		CommonServiceFactory.GetService<RootViewStack>().Pop();
	}

	public override void OnWillTransitionIn ()
	{
		// Reloads the buddies from the server every time the view is about to be shown.
		RefreshBuddiesList();
	}

	public IEnumerable<object> RematchBuddiesList
	{
		get
		{
			// Because the getter is an iterator, nothing runs until the sequence is enumerated,
			// and each enumeration re-reads the current mode, search term and lists.
			IEnumerable<object> buddies = Enumerable.Empty<object>();

			if (FacebookOnly)
			{
				// In Facebook-only mode, friends already using the game come first under one
				// localized header, with no letter headers. That header is emitted only when at
				// least one friend passes the search filter.
				var applicableFriends = _facebookManager.Friends
					.Where(f => ShouldBeInSearchResults(f.Name))
					.OrderBy(f => f.Name)
					.Select(f => (object)f);

				if (applicableFriends.Any())
				{
					yield return Dice.Client.Modules.Localization.LocalizationManager.GetString("DiceBuddiesHeaderAny", "Your Dice Buddies", "Header for any buddies section in Facebook matching view");

					foreach (var friend in applicableFriends)
					{
						yield return friend;
					}
				}

				// Invitable friends then go through the same letter grouping as the rematch
				// buddies below.
				buddies = _facebookManager.InvitableFriends
					.Where(f => ShouldBeInSearchResults(f.Name))
					.OrderBy(f => f.Name)
					.Select(f => (object)f);	
			}
			else
			{
				buddies = _rematchBuddiesList
					.Where(f => ShouldBeInSearchResults(f.Name))
					.OrderBy(f => f.Name)
					.Select(f => (object)f);
			}

			// Starts at the null character so the first item always gets a header. Each time the
			// uppercase first letter changes, a one-letter string header is yielded before the
			// item. For sorted names Amy, Bill, Bob the output is "A", Amy, "B", Bill, Bob.
			var prevHeader = '\0';

			foreach (var friend in buddies)
			{
				// Items are either BuddyListItem or, in Facebook mode, InvitableFriendDto; any
				// other type fails the cast.
				char upperStartingChar = friend is BuddyListItem? ((BuddyListItem)friend).Name.ToUpper()[0] : ((InvitableFriendDto)friend).Name.ToUpper()[0];
				if (upperStartingChar != prevHeader)
				{
					prevHeader = upperStartingChar;
					yield return prevHeader.AsString();
				}

				yield return friend;
			}
		}
	}

	private bool ShouldBeInSearchResults (string name)
	{
		// Matches a case-insensitive substring, and an empty term matches every name. For example,
		// the term "bo" keeps both "Bob" and "Jimbo".
		return !HasEnteredSearchTerm || name.ToLowerInvariant().Contains(_searchTerm.ToLowerInvariant());
	}

	public bool HasEnteredSearchTerm
	{
		get
		{
			// A null term counts as not entered.
			return (_searchTerm??String.Empty).Length > 0;
		}
	}

	public void SetSearchTerm (string searchTerm)
	{
		SearchTerm = searchTerm;
	}

	public string SearchTerm
	{
		get
		{
			return _searchTerm;
		}
		set
		{
			// One assignment raises three changes, so bindings for the flag, the text and the
			// filtered list all update together.
			_searchTerm = value;
			RaisePropertyChanged("HasEnteredSearchTerm", HasEnteredSearchTerm);
			RaisePropertyChanged("SearchTerm", _searchTerm);
			RaisePropertyChanged("RematchBuddiesList", RematchBuddiesList);
		}
	}

	public void SearchBuddies()
	{
		SearchBuddies(SearchTerm);
	}

	private void SearchBuddies (string searchTerm)
	{
		// The alert depends on the whole rematch list being empty, not on the filtered result. In
		// that case the term is cleared, which re-publishes the flag, the text and the list
		// through the setter.
		if (searchTerm.Length > 0 && _rematchBuddiesList.Count == 0)
		{
			DomainEvents.Raise(new AlertEvent() { 
				Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("NoRematchBuddiesFoundError", "No Buddies Found", "Shown when the user searches for a user that does not exist"),
				Message = "\"" + SearchTerm + "\" " + Dice.Client.Modules.Localization.LocalizationManager.GetString("AccessBonusRollErrorMessage", "could not be found", "This message is preceded by the players search term and is when no buddies are found.") });
			SearchTerm = string.Empty;
		}
		// Re-publishes the list in every case, whether or not an alert was shown.
		RaisePropertyChanged("RematchBuddiesList", RematchBuddiesList);
	}

	public void RefreshBuddiesList ()
	{
		// The popup is created before the request and released once at the end of the response
		// callback.
		IndeterminateOperationPopup popUp = new IndeterminateOperationPopup(Dice.Client.Modules.Localization.LocalizationManager.GetString("LoadingFriendsDialog", "Loading...", "Shown as an indeterminate progress message when the user finding buddies."));
		NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetBuddies(
			(buddiesResponse) =>
			{
				// Go ahead and refetch the friends for the API
				if (_facebookManager.IsConnected)
				{
					// The Facebook refresh is started but not awaited, and the buddies response
					// below is handled at once. Any Friends or InvitableFriends change the manager
					// raises reaches the view through the handler set up in Start. This extra
					// reservation is paired with the release in the friends callback.
					popUp.AddReservation();
					_facebookManager.UpdateFriends((facebookResponse) =>
					{
						popUp.ReleaseReservation();
						if (facebookResponse.Error != null)
						{
							Debug.LogError("Error fetching friends from API: " + facebookResponse.Error);
							
							// Display error popup:
							DomainEvents.Raise(new AlertEvent() {
								Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("FetchFriendsErrorTitle", "Sorry!", "Shown when a request to get friends has failed"),
								Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("FetchFriendsErrorMessage", "We could not find any facebook friends. Please try again in a moment.", "Shown when a request to get buddes to rematch has failed") 
							});
							// This return only leaves the friends callback; the buddies handling
							// does not wait for it.
							return;
						}
					});
				}



				// The list is cleared before the error is checked, so a failed request leaves it
				// empty.
				_rematchBuddiesList.Clear();
				if (buddiesResponse.Error != null)
				{
					Debug.LogError("Error fetching rivals from API: " + buddiesResponse.Error);

					// Display error popup:
					DomainEvents.Raise(new AlertEvent() {
						Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("FetchRivalsErrorTitle", "Sorry!", "Shown when a request to get buddes to rematch has failed"),
						Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("FetchRivalsErrorMessage", "We could not find any buddies to rematch at this time. Please try again in a moment.", "Shown when a request to get buddes to rematch has failed")
					});
				} 
				else
				{
					_rematchBuddiesList.AddRange(buddiesResponse.Data.Items.NullSafeEnumerable());
					RaisePropertyChanged("RematchBuddiesList", RematchBuddiesList);
				}
				// Releases the popup reservation on both the success and the error path.
				popUp.ReleaseReservation();
			}));
	}

	public void RemoveBuddyFromList (BuddyListItem buddy)
	{
		var popUp = new IndeterminateOperationPopup();
		// On success the whole list is fetched again through RefreshBuddiesList instead of
		// removing the item locally. On failure the list is left unchanged.
		NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().RemoveBuddy(buddy.Id.AsString(), (response) =>
		{
			popUp.ReleaseReservation();
			if (response.Error != null)
			{
				Debug.LogError("Error removing buddy from API: " + response.Error);

				// Display error popup:
				DomainEvents.Raise(new AlertEvent() {
					Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("RemoveBuddyErrorTitle", "Sorry!", "Shown when a request to get remove a buddy has failed"),
					Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("RemoveBuddyErrorMessage", "We were unable to remove this buddy. Please try again in a moment.", "Shown when a request to get remove a buddy has failed")
				});
			}
			else {
				RefreshBuddiesList();
			}
		}));
	}

	/// <summary>
	/// Publishes every property that depends on the mode: header title, flag, connect-button
	/// visibility and the list.
	/// </summary>
	public void SetFacebookOnly (bool facebookOnly)
	{
		_facebookOnly = facebookOnly;
		
		RaisePropertyChanged("HeaderTitle", HeaderTitle);
		RaisePropertyChanged("FacebookOnly", FacebookOnly);
		RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
		RaisePropertyChanged("RematchBuddiesList", RematchBuddiesList);
	}

	public bool FacebookOnly
	{
		get
		{
			return _facebookOnly;
		}
	}

	public bool ShowFacebookConnect
	{
		get
		{
			// True only in Facebook-only mode while no Facebook account is connected. It reads the
			// manager from the service factory instead of the cached field.
			return FacebookOnly && !CommonServiceFactory.GetService<FacebookManager>().IsConnected;
		}
	}

	public string HeaderTitle
	{
		get
		{
			// Recomputes the localized title on every read and stores it in _headerTitle.
			if (_facebookOnly)
			{
				_headerTitle = Dice.Client.Modules.Localization.LocalizationManager.GetString("FacebookTitle", "Facebook", "The word facebook at the top of the Facebook Buddies screen.");
			}
			else
			{
				_headerTitle = Dice.Client.Modules.Localization.LocalizationManager.GetString("RematchTitle", "Rematch", "The word Rematch at the top of the Rematch buddies page.");
			}

			return _headerTitle;
		}
	}

	public void AttemptFacebookLogin ()
	{
		// Connects the current account, then fetches friends. The buddy list is reloaded only when
		// that fetch fails with the EmailInUse error code; any other outcome leaves it as is.
		_facebookManager.ConnectCurrentAccount(true, null, null, () =>
		{
			_facebookManager.UpdateFriends((response) =>
			{
				if(response.Error != null && response.Error.ErrorCode == Errors.Users.EmailInUse.ErrorCode)
				{
					RefreshBuddiesList();
				}
			});
		});
	}
}
