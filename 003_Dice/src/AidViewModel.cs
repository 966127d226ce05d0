using System.Collections.Generic;
using System.Linq;
using TorneVik.Common;
using TorneVik.Dice.Common;
using System;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;
using RentaFen;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;

/// <summary>
/// Backs the gifting screen. One list holds received gifts, help requests and invitable requests
/// together, and _receivedAids records which entries are gifts, since the entries alone don't tell
/// them apart.
/// </summary>
public class AidViewModel : ViewModel
{
	public AidViewModel ()
	{
	}

	bool _isLoaded;

	private void OnLoaded ()
	{
		// Registered so the Facebook connect callback can reach this instance through
		// GetService<AidViewModel>.
		CommonServiceFactory.Register (this);
		_isLoaded = false;

		// when the user logs out of Facebook we need to clear the records that list gifts from the previous user
		// we don't want them to see the previous users records and want to hide the accept all buttons 
		DomainEvents.RegisterDomainEventHandler<FacebookDisconnectedEvent>((evt) => {
			ClearGiftsList();
		});
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
	
		// when you navigate back to Dice aid screen we want to update the gifts list. We clear the gifts list even if fb is not connected so that
		// the gift is cleared if you navigate to dice aid screen while connected to facebook then disconnect from fb then navigate back to dice aid screen
		this.RefreshGiftsList();
	}
	
	List<BaseAidInboxEntry> _aidList = new List<BaseAidInboxEntry>();
	public IEnumerable<BaseAidInboxEntry> AidInbox { get { return _aidList.AsEnumerable(); } }

	public bool ShowAcceptAllButton
	{
		get
		{
			// Two or more entries are needed; a single entry is handled by its own row button.
			return (IsLoaded && _aidList.Count > 1);
		}
	}

	public bool ShowEmptyNotice
	{
		get
		{
			// Shown only after a load has finished, so the empty notice doesn't appear while a
			// fetch is still pending.
			return (IsLoaded && _aidList.Count < 1);
		}
	}

	public bool IsLoaded
	{
		get
		{
			return _isLoaded;
		}
	}
	
	public void NavigateBack ()
	{
		CommonServiceFactory.GetService<RootViewStack> ().Pop (null);
	}

	public override void HandleSegueComplete ()
	{
		base.HandleSegueComplete ();

		if (this.IsVisible) 
		{
			var fbManager = CommonServiceFactory.GetService<FacebookManager> ();

			// when the segue is complete if we are not connected to Facebook we ask the user if they want to connect
			// on accept we attempt to connect to fb and if we succeed we clear out the gift inbox and get the new inbox from the server
			// (so that all gifts sent from the current Facebook user are shown)
			if (!fbManager.IsConnected)
			{
				DomainEvents.Raise<AlertEvent>(new AlertEvent() {
					Title = LocalizationManager.GetString("AidConnectToFacebookPromptTitle", "Connect to Facebook", 
					                                      "Shown as popup question when non Facebook connected users navigate to Dice Aid"),
					Message = LocalizationManager.GetString("AidConnectToFacebookPromptBody", "Gifting is only available to Facebook connected users",
					                                        "Shown as popup question when non Facebook connected users navigate to Dice Aid"),
					ActionLabel = LocalizationManager.GetString("AidConnectToFacebookActionLabel", "Connect", 
					                                            "Label on button to allow user to connect to Facebook to use aid"),
					DeclineLabel = LocalizationManager.GetString("AidConnectToFacebookDeclineLabel", "Later", 
					                                             "Label on button to allow user to not connect to Facebook to use aid"),
					IsConfirm = true,
					IsConfirmOnRight = true,
					OnAccept = () => {
						// After a successful connect, the inbox is fetched again for the newly
						// connected Facebook user.
						fbManager.ConnectCurrentAccount(true, null, null, () => {
							var aidVM = CommonServiceFactory.GetService<AidViewModel>();
							aidVM.RefreshGiftsList();
							this.RaiseAllPropertiesChanged();
						});
					}
				});
			}

		}
	}

	public void RefreshView ()
	{
		RefreshGiftsList ();
	}

	protected override void Start ()
	{
		base.Start ();

		RefreshGiftsList ();
	}

	private void ClearGiftsList ()
	{
		_aidList.Clear ();
		// Marked as loaded so the view shows the empty notice rather than waiting for a fetch that
		// will never come.
		_isLoaded = true;
		RaisePropertyChanged ("IsLoaded", IsLoaded);
		RaisePropertyChanged ("AidInbox", AidInbox);
		RaisePropertyChanged ("ShowAcceptAllButton", ShowAcceptAllButton);
		RaisePropertyChanged ("ShowEmptyNotice", ShowEmptyNotice);
	}
	
	// communicates with the server to fetch the gifts in the aid inbox
	public void RefreshGiftsList ()
	{
		// No property change is raised here, so bound views only see the in-flight state at the
		// next raise.
		this._isLoaded = false;

		var fbManager = CommonServiceFactory.GetService<FacebookManager> ();

		// we don't show any gifts if the user is not connected to facebook because we have no way of identifiying user on the server to fetch their inbox
		if (!fbManager.IsConnected) {
			ClearGiftsList ();
			return;
		}

		var diceNetworkRequestFactory = CommonServiceFactory.GetService<DiceNetworkRequestFactory> ();
		var request = diceNetworkRequestFactory.GetAidInbox (true, delegate(Response<AidInboxResponse> response) {

			// Cleared on both success and error, so a failed fetch leaves an empty, loaded list
			// behind its alert.
			this._aidList.Clear ();

			if (null != response.Error) {
				DomainEvents.Raise<AlertEvent> (new AlertEvent () {
					Title = LocalizationManager.GetString ("GetAidInboxErrorTitle", "Sorry!",
				                                      "Shown when attempting to get the contents of a users aid inbox."),
					Message = LocalizationManager.GetString ("GetAidInboxErrorMessage", "We ran into an error while trying to acces your aid inbox. Please try again in a moment.",
				                                        "Shown when attempting to get the contents of a users aid inbox.")
				});
			} else {
				// Entries are listed as received, then requested, then invitable. A null array
				// from the server adds nothing.
				this._aidList.AddRange (response.Data.AidReceived.NullSafeEnumerable ().Cast<BaseAidInboxEntry> ());
				this._aidList.AddRange (response.Data.AidRequested.NullSafeEnumerable ().Cast<BaseAidInboxEntry> ());
				this._aidList.AddRange (response.Data.InvitableAidRequested.NullSafeEnumerable ().Cast<BaseAidInboxEntry> ());

				// When a gift arrives the user must click the Accept button to add it to their inventory. Until it is accepted the gift will
				// still remain in the gift inbox, but teh user will have no way of distinugishing gifts from requests. So we keep track of the gifts
				// that are waiting to be accepted in Received List so that we can tell between the two
				this._receivedAids.Clear ();
				// The gift set is rebuilt on every successful load, so entry objects from an
				// earlier fetch no longer count as gifts.
				if (null != response.Data.AidReceived) {
					foreach (var a in response.Data.AidReceived)
					{
						this._receivedAids.Add (a);
					}
				}
			}

			this._isLoaded = true;
			RaisePropertyChanged ("IsLoaded", IsLoaded);
			RaisePropertyChanged ("AidInbox", AidInbox);
			RaisePropertyChanged ("ShowAcceptAllButton", ShowAcceptAllButton);
			RaisePropertyChanged ("ShowEmptyNotice", ShowEmptyNotice);

		});
		NetworkService.QueueNetworkRequest (request);
	}
	
	HashSet<BaseAidInboxEntry> _receivedAids = new HashSet<BaseAidInboxEntry>();
	public bool IsReceivedAid(BaseAidInboxEntry entry){
		return _receivedAids.Contains(entry);
	}

	// accept a single gift
	public void ReceiveAidAndSend(BaseAidInboxEntry userInfo)
	{
		// The Facebook dialog and server send run asynchronously. The accept request below is
		// queued without waiting for them.
		HelpAndAsk (userInfo);

		var diceNetworkRequestFactory = CommonServiceFactory.GetService<DiceNetworkRequestFactory> ();
		var request = diceNetworkRequestFactory.AcceptAid(new string[] { userInfo.FacebookRequestId }, delegate(Response<AcceptAidResults> response) {

			if (response == null)
			{
				UnityEngine.Debug.LogWarning("Null response from accept aid");
			}
			else if (response.Error != null)
			{
				UnityEngine.Debug.LogError("Error while accepting aid: " + response.Error);
			}
			else
			{
				// Only a successful accept removes the entry from the gift set, so a failed one is
				// still shown as a gift.
				_receivedAids.Remove(userInfo);
			}


			// The credit is cleared whatever the outcome, and the inventory is refetched at high
			// priority so the server's counts replace any local guess.
			userInfo.CommodityCredit = null;

			var inventoryService = CommonServiceFactory.GetService<InventoryService>();
			NetworkService.QueueNetworkRequest(inventoryService.UpdateInventory(delegate(Error error) {}, NetworkRequestPriority.HIGH));
		});
		NetworkService.QueueNetworkRequest(request);
	}
		
	public void HelpAndAsk(BaseAidInboxEntry userInfo)
	{
		string requestInviteID = string.Empty;

		// if the invite request was to a native only user (ie. user has not Dice facebook app install)
		// then when sending aid on the invite request the user probably wants to invite their friend. However,
		// the WebView games allow users to accept without installing Dice so they want to accept the gift if
		// the invite flow is finished and the friend joins - that or they want to send their own gift to their
		// friend
		if (userInfo is InvitableAidInboxEntry)
		{
			// Invitable entries are addressed by invite token and plain entries by friend user id.
			// HelpAndAskHelper resolves the same ids again.
			requestInviteID = (userInfo as InvitableAidInboxEntry).FriendFacebookInviteToken;
		}
		else if (userInfo is AidInboxEntry)
		{
			requestInviteID = (userInfo as AidInboxEntry).FriendFacebookUserId;
		}
		else
		{
			// if the user does not send any UI to accept this gift and there is no need to phone the server
			// so we call the helper straight away
			HelpAndAskHelper (userInfo, null);
			return;
		}

		var fbManager = CommonServiceFactory.GetService<FacebookManager> ();
		fbManager.SendGiftMessage (new string[] { requestInviteID }, delegate(Facebook.Unity.IAppRequestResult result) {

			// A cancelled dialog is silently ignored and an error shows an alert. Only a completed
			// dialog passes its Facebook request id on to the server.
			if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
			{
				HelpAndAskHelper(userInfo, result.RequestID);
			}
			else if (!result.Cancelled)
			{
				HelpAndAskFailureMessage ();
			}

		});
	}

	// a helper that is used to show an error
	private void HelpAndAskFailureMessage ()
	{
		DomainEvents.Raise<AlertEvent>(new AlertEvent()
		                               {
			Title = LocalizationManager.GetString("HelpAndAskErrorTitle", "Sorry!", 
			                                      "The title of a popup message that's shown when the user encounters a server error while trying to help and ask for aid."), 
			Message = LocalizationManager.GetString("HelpAndAskErrorMessage", "There was an error while sending aid. Please try again soon.",
			                                        "The message of a popup message that's shown when the user encounters a server error while trying to help and ask for aid.")
		});
	}

	// helper to send aid to a user
	private void HelpAndAskHelper (BaseAidInboxEntry userInfo, string requestId)
	{
		// get the request ID for the server
		string requestInviteID;
		if (userInfo is AidInboxEntry) 
		{
			requestInviteID = (userInfo as AidInboxEntry).FriendFacebookUserId;
		} 
		else if (userInfo is InvitableAidInboxEntry)
		{
			requestInviteID = (userInfo as InvitableAidInboxEntry).FriendFacebookInviteToken;
		}
		else
		{
			return;
		}

		// show the people that the server is sending the aid
		var loadingMessage = LocalizationManager.GetString("HelpAndAskLoadingPopup", "Sending Aid...", "The message of a popup message that's shown when the");
		var popup = new IndeterminateOperationPopup (loadingMessage);
		
		var diceNetworkRequestFactory = CommonServiceFactory.GetService<DiceNetworkRequestFactory> ();
		var request = diceNetworkRequestFactory.SendAid (new string[] { requestInviteID }, requestId, delegate(Response<FacebookClientRequestsResponse> sendAidResponse) {

			// The popup is released before the error check, so it closes on both paths.
			popup.ReleaseReservation();
			if (sendAidResponse.Error != null)
			{
				HelpAndAskFailureMessage();
			}
			else
			{
				// The entry is removed only on success, so a failed send leaves it in place to
				// retry.
				this._aidList.Remove (userInfo);
				RaisePropertyChanged ("AidInbox", AidInbox);
				RaisePropertyChanged ("ShowAcceptAllButton", ShowAcceptAllButton);
				RaisePropertyChanged ("ShowEmptyNotice", ShowEmptyNotice);
			}
		});
		NetworkService.QueueNetworkRequest (request);

	}

	/// <summary>
	/// Sends one Facebook dialog to every recipient, then one SendAid call that shares that
	/// dialog's request id. Entries without a usable id are skipped, and if none remain nothing is
	/// sent.
	/// </summary>
	public void SendAll ()
	{
		// assemble a list of all the user's facebook userids gathered from the 
		// gift request invite tokens
		var facebookUserIds = new List<string>();
		foreach (var aid in AidInbox)
		{
			string userId = null;

			InvitableAidInboxEntry invAid = aid as InvitableAidInboxEntry;
			AidInboxEntry aidReceived = aid as AidInboxEntry;
			
			if (null != invAid)
			{
				userId = invAid.FriendFacebookInviteToken;
			}
			else if (null != aidReceived)
			{
				userId = aidReceived.FriendFacebookUserId;
			}
			
			if (null != userId)
			{
				facebookUserIds.Add (userId);
			}
			
		}

		if (facebookUserIds.Count > 0)
		{
			var fbManager = CommonServiceFactory.GetService<FacebookManager> ();
			fbManager.SendGiftMessage (facebookUserIds.ToArray(), delegate(Facebook.Unity.IAppRequestResult result) {

				// A null result, an error or a cancel ends here with no message.
				if (null != result && string.IsNullOrEmpty(result.Error) && !result.Cancelled)
				{
					var diceNetworkRequestFactory = CommonServiceFactory.GetService<DiceNetworkRequestFactory> ();
					var request = diceNetworkRequestFactory.SendAid (facebookUserIds.ToArray(), result.RequestID, delegate(Response<FacebookClientRequestsResponse> sendAidResponse) {

						if (sendAidResponse.Error != null)
						{
							HelpAndAskFailureMessage();
						}
						else
						{
							// The whole list is cleared on success, including entries that had no
							// recipient id.
							this._aidList.Clear ();
							RaisePropertyChanged ("AidInbox", AidInbox);
							RaisePropertyChanged ("ShowAcceptAllButton", ShowAcceptAllButton);
							RaisePropertyChanged ("ShowEmptyNotice", ShowEmptyNotice);
						}

					});
					NetworkService.QueueNetworkRequest (request);
				}

			});
		}

	}

	/// <summary>
	/// Accepts every entry in a single request, not just gifts, and then starts SendAll right away
	/// without waiting for the accept response. Both responses clear the list.
	/// </summary>
	public void AcceptAll ()
	{
		var sendAidLoadingPopup = new IndeterminateOperationPopup (LocalizationManager.GetString("HelpAndAskLoadingPopup", "Sending Aid...", "The message of a popup message that's shown when the"));
		
		// The ids are taken now, before any callback can empty the list.
		var requestIds = AidInbox.Select (a => a.FacebookRequestId).ToArray();
		var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory> ().AcceptAid (requestIds, delegate(Response<AcceptAidResults> response) {

			sendAidLoadingPopup.ReleaseReservation();
			if (response.Error != null) 
			{
				DomainEvents.Raise<AlertEvent>(new AlertEvent() {
					Title = LocalizationManager.GetString("AcceptAllAidErrorTitle", "Sorry!",
				                                      "The title of a popup message that's shown when the user encounters a server error while trying to accept all aid in the aid inbox"),
					Message = LocalizationManager.GetString("AcceptAllAidErrorMessage", "There was an error while accepting your aid requests. Please try again soon.",
				                                        "The message of a popup message that's shown when the user encounters a server error while trying to accept all aid in the aid inbox")
				});
			} 
			else if (null != response.Data && null != response.Data.Results)
			{	
				var inventoryService = CommonServiceFactory.GetService<InventoryService>();
				foreach (var result in response.Data.Results.Values)
				{
					foreach (var reward in result.Rewards)
					{
						// Rewards are applied to the local inventory from the response rather than
						// by refetching it.
						inventoryService.AdjustInventoryLocally(reward.CommodityKey, reward.Quantity);
					}
				}

				this._aidList.Clear ();
				RaisePropertyChanged ("AidInbox", AidInbox);
				RaisePropertyChanged ("ShowAcceptAllButton", ShowAcceptAllButton);
				RaisePropertyChanged ("ShowEmptyNotice", ShowEmptyNotice);
			}

		});
		NetworkService.QueueNetworkRequest (request);

		this.SendAll ();
	
	}

}
