/*
 * Keeps the client's towers in a map keyed by tower id. The map is filled first from a local cache
 * file and then from a GetTowers network request, and it is written back to disk after tower
 * entity-received events. Start waits for services and login, registers its event handlers, and
 * then loads the cache. The cache load calls UpdateTowers whether or not a cache was found. Every
 * tower taken from the server, whether from GetTowers or from the rewind, resurrect and reset
 * requests, goes through ProcessReceivedTower. That method merges the tower into the map and
 * raises the entity event that schedules the deferred save.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;
using System.Linq;
using Dice.Client.DiceMasters;
using System.Text;
using JetBrains.Annotations;

namespace Dice.Client.Modules.Game
{
	/// <summary>
	/// Awake registers this instance with CommonServiceFactory, so other code reaches it through
	/// GetService&lt;TowersManager&gt;().
	/// </summary>
	[RegisteredSingleton]
	public class TowersManager : PropertyNotifyingMonoBehaviour
	{
		public bool FinishedOverlayAnimations { get; set; }

		/// <summary>
		/// Maps Tower.Id to its model. Entries are added or refreshed by ProcessReceivedTower and
		/// overwritten by cache loads. They are removed only in DoUpdateTowers, when a successful
		/// response leaves an id out or has no tower list.
		/// </summary>
		[NotNull]
		private Dictionary<string,TowerInfoModel> _towers = new Dictionary<string, TowerInfoModel>();
		
		/// <summary>
		/// Set true after the first response that has Data, and never set back to false; the login
		/// handler at the end of Start uses it to decide whether to reload.
		/// </summary>
		public bool AreTowersLoaded { get; private set; }
		
		/// <summary>
		/// True while a GetTowers request is outstanding; UpdateTowers uses it to fold overlapping
		/// calls into that one request.
		/// </summary>
		public bool IsUpdating { get; private set; }
		/// <summary>
		/// Batches saves: the first entity event in a frame starts SaveTowers, further events
		/// before it runs do nothing, and SaveTowers clears the flag.
		/// </summary>
		bool _hasPendingSaves;
		
		void Awake()
		{
			//Register with the services framework
			TorneVik.Common.CommonServiceFactory.Register<TowersManager>(this);
		}
		
		
		/// <summary>
		/// Runs as a coroutine, so every handler below is registered only after services are
		/// initialised and the user is ready to play; events raised before then are not seen here.
		/// </summary>
		IEnumerator Start()
		{
			AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();
			
			//Wait until the WB services are initialized and we're logged in before updating towers
			yield return new WaitWhile(() => { return !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay; });
			
			
			
			//Serialize our towers when anything updates a tower status
			DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<TowerInfoModel>>((evt) => {
				if (!_hasPendingSaves)
				{
					_hasPendingSaves = true;
					// The save waits one frame inside SaveTowers, so a burst of tower events, such
					// as a full GetTowers response, produces a single write.
					StartCoroutine(SaveTowers());
				}
			});
			
			//Update them again whenever we log in after a logout or for a new user
			DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt => UpdateTowers());

			// Example: game host with path /diceMaster/open and towerid=012 parses to 12 and looks
			// up "12". Any other host or path does nothing, and so does the open path when towerid
			// is missing.
			DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>((DeepLinkRequestedEvent evt) => {
				if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/diceMaster/lobby/open" , StringComparison.OrdinalIgnoreCase))
				{
					ServiceUtility.WaitForService<EventsDMSViewmodel>((dmsLobby) => {
						RootViewStack viewStack = CommonServiceFactory.GetService<RootViewStack>();
						viewStack.Push(dmsLobby,false,true);
					});
				}
				else if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals("/diceMaster/open" , StringComparison.OrdinalIgnoreCase)) {
					string towerIdString = null;
					if (evt.QueryParameters.TryGetValue("towerid", out towerIdString)) {	
						int towerId = 0;
						if (!int.TryParse(towerIdString, out towerId)) {
							Debug.LogWarning("DMS towerId in deeplink couldn't be parsed as a number");
							return;
						}
						// GetTowerForId falls back to the first stored tower when the id is
						// unknown, so the null check below fires only when the map is empty.
						TowerInfoModel tower = GetTowerForId(towerId.ToString());
						if (tower == null) {
							Debug.LogWarning("Deeplink requested for tower that doesn't exist");
							return;
						}
						DMSTowerViewModel towerView = CommonServiceFactory.GetService<Views>().DMSTowerView;
						if (towerView != null) {
							towerView.Tower = tower;
							RootViewStack viewStack = CommonServiceFactory.GetService<RootViewStack>();
							viewStack.Push(towerView,false,true);
						}
					}
				}
			});

			
			// Called only after the handlers are registered, so entity events raised by the
			// cache-triggered update already schedule saves.
			LoadCachedTowers();
			
			// Both login handlers run on one login: UpdateTowers directly, and again after this
			// cache reload. If the first request is still in flight, the IsUpdating guard folds
			// the second call into it.
			DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>((evt) => {
				if (AreTowersLoaded)
				{
					Debug.Log("Reloading towers due to login...");
					LoadCachedTowers();
				}
			});
		}
		
		/// <summary>
		/// Gets a value indicating whether a the player has any game progress in any tower
		/// </summary>
		/// <value><c>true</c> if this instance has any progress; otherwise, <c>false</c>.</value>
		public bool HasAnyProgress {
			// Stops at the first tower with non-null Status that has been played or has
			// MasterChallengeIndex or TierIndex above zero; towers whose Status is null are
			// skipped, and an empty map gives false.
			get {
					bool progress = false;
					if (_towers != null) {
						foreach(TowerInfoModel tower in _towers.Values) {
							if (tower.Status != null) {
							if (!tower.Status.NeverPlayed || tower.Status.MasterChallengeIndex > 0 || tower.Status.TierIndex > 0) {
									progress = true;
									break;
								}

							}
						}
					}
				return progress;
			}
		}
		
		/// <summary>
		/// Writes a snapshot list of the map's values one frame after being started.
		/// PropertyChanged("Towers") is raised even when the flag was already cleared.
		/// </summary>
		IEnumerator SaveTowers()
		{
			yield return null;
			
			if (_hasPendingSaves)
			{	
				LocalStorage.SaveObjectAsync(CachedTowersFilename, new List<TowerInfoModel>(_towers.Values));
				
				Debug.Log("Saved towers...");
				_hasPendingSaves = false;
			}
			
			RaisePropertyChanged("Towers");
		}

		public IEnumerable<TowerInfoModel> Towers
		{
			get
			{
				return _towers.Values.NullSafeEnumerable();
			}
		}

		/// <summary>
		/// Falls back to the first value in dictionary enumeration order when the id is missing, so
		/// it returns null only for an empty map; a null id makes TryGetValue throw
		/// ArgumentNullException.
		/// </summary>
		public TorneVik.Dice.Common.TowerInfoModel GetTowerForId(string id) {
			TowerInfoModel value;
			if (_towers.TryGetValue (id, out value) == false) {
				foreach (var entry in _towers.Values) {
					return entry;
				}
			}

			return value;
		}
		
		/// <summary>
		/// Cached entries overwrite map entries with the same id but remove none. UpdateTowers then
		/// runs whether or not a cache existed, so server data always follows the cached view.
		/// </summary>
		private void LoadCachedTowers()
		{
			LocalStorage.GetObjectAsync<List<TowerInfoModel>>(CachedTowersFilename, (cachedTowers) => 
			{
				if (cachedTowers != null)
				{
					foreach(TowerInfoModel t in cachedTowers)
						_towers[t.Tower.Id] = t;
					
					RaisePropertyChanged("Towers");
				}
				
				UpdateTowers();
			});
		}
		
		/// <summary>
		/// Callbacks gathered from every UpdateTowers call made while a request is pending; the
		/// next response, success or failure, fires them once and clears them.
		/// </summary>
		event Action _onTowersComplete;
		
		/// <summary>
		/// Example: call A while idle starts a request; call B before the response only adds its
		/// callback; both callbacks run once that single response is handled. Passing null adds
		/// nothing.
		/// </summary>
		public void UpdateTowers(Action onComplete = null)
		{
			//add the handler during the updates
			_onTowersComplete += onComplete;
			
			if (!IsUpdating)
				DoUpdateTowers();
		}
		
		void DoUpdateTowers()
		{
			IsUpdating = true;
			
			//Create a network request for towers
			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetTowers((response) =>
			{
				// On failure the map and AreTowersLoaded are left as they were, but IsUpdating is
				// cleared and callbacks still fire, so callbacks cannot tell failure from success.
				if (response == null || response.Error != null) {
					if (response != null) {
						Debug.LogWarning("Failed to get towers for user: " + response.Error);
					} else {
						Debug.LogWarning("Failed to get towers: No response");
					}
				} else if (response.Data != null){
					if (response.Data.Towers != null) {
						// Skin property values on the tower and on each tier are flattened before
						// anything is merged into the map.
						foreach(TowerInfoModel towerInfo in response.Data.Towers)
						{
							if (towerInfo.Tower != null && towerInfo.Tower.Skin != null) {
								JsonUtilities.FlattenJValues(towerInfo.Tower.Skin.Properties);
							}
							if (towerInfo.Tower != null && towerInfo.Tower.Tiers != null) {
								foreach(TierModel tier in towerInfo.Tower.Tiers)
								{
									if (tier.Skin != null) {
										JsonUtilities.FlattenJValues(tier.Skin.Properties);
									}
								}
							}
						}

						// Example: local ids {1,2,3} and response ids {2,3,4}: 1 is removed, 2 and
						// 3 are refreshed, 4 is added. Removals are collected first because
						// removing from a Dictionary while enumerating it throws.
						var newTowerIds = new HashSet<string>();
						foreach(TowerInfoModel tower in response.Data.Towers)
						{
							if (tower.Tower != null)
								newTowerIds.Add(tower.Tower.Id);
						}

						var towersToRemove = new HashSet<TowerInfoModel>();
						foreach(TowerInfoModel tower in _towers.Values)
						{
							// Assumes every stored entry has a non-null Tower.
							if (!newTowerIds.Contains(tower.Tower.Id))
							{
								towersToRemove.Add (tower);
							}
						}

						foreach(TowerInfoModel tower in towersToRemove)
						{
							_towers.Remove(tower.Tower.Id);
						}

						foreach(TowerInfoModel tower in response.Data.Towers)
						{
							if (tower.Tower != null && tower.Tower.Id != null) {
								ProcessReceivedTower(tower);
							}
						}
					}
					else
					{
						// A response with Data but no tower list empties the map.
						_towers.Clear();
					}

					RaisePropertyChanged("Towers");
					AreTowersLoaded = true;
				}
				
				IsUpdating = false;
				
				//Let any callbacks know if there were any
				var onTowersComplete = _onTowersComplete;
				_onTowersComplete = null;
				if (onTowersComplete != null)
					onTowersComplete();
			});
			
			NetworkService.QueueNetworkRequest(request);
		}

		/// <summary>
		/// RewindCost must have a value, or .Value throws. The request uses the tower's
		/// Status.GameId, not the passed game's id. Example: cost 3 with 1 owned shows the
		/// shortfall dialog for 2 and reports (false, null) without any network call.
		/// </summary>
		public void RequestRewindDMSGame (TowerInfoModel tower, GameModel game, Action<bool, GameModel> onComplete) {
			bool isFree = true;
			int requiredQuantity = game.RewindCost.Value;
			int availableQuantity = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(game.RewindCostKey);
			if (availableQuantity < requiredQuantity) {
				InsufficientInventoryViewModel.Show(
					requiredQuantity - availableQuantity, 
					game.RewindCostKey, 
					LocalizationManager.GetString("InsufficientDMSFreshStartInventoryAction", "make a fresh start on this game", "Shown as the action text when the user doesn't have enough inventory to use a fresh start on a DMS game"), 
					"BonusRollStore");
				onComplete(false, null);
				return;
			}
			if (requiredQuantity > 0) {
				isFree = false;
			}

			// The popup is held from here until the response callback releases it, whatever the
			// outcome.
			var popup = new IndeterminateOperationPopup();

			//Middle of an fullscreen transition (in), will go out when we get a response
			DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.In));

			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsRewind(tower.Tower.Id, tower.Status.GameId, (mutateGameResponse) =>
			{
				// The transition out and the popup release run before the branch, so both happen
				// on failure too.
				DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
				popup.ReleaseReservation();
				if (mutateGameResponse == null || mutateGameResponse.Error != null)
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent()
							       {
							       Title = LocalizationManager.GetString("DMSRewindPopupError", "Unable to Restart Game", "This message is called when an error is recieved while trying to fresh start a DMS game before a loss"),
							       Message = LocalizationManager.GetString("DMSRewindPopupErrorMessage", "We ran into an error while starting a fresh game. Please try again in a moment.", "This message is called when an error is recieved while trying to fresh start a DMS game before a loss")
						       });}
				else
				{
					// Inventory is deducted locally only after the server succeeds and only when
					// the cost was above zero.
					if (!isFree) {
						// reflect inventory change locally and take inventory from the player
						CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(game.RewindCostKey, -requiredQuantity);
					}

					// The server's status replaces the tower's status, and the map is saved at
					// once. The entity event raised inside ProcessReceivedTower may also schedule
					// the deferred SaveTowers.
					tower.Status = mutateGameResponse.Data.TowerStatus;
					ProcessReceivedTower(tower);
					LocalStorage.SaveObjectAsync(CachedTowersFilename, new List<TowerInfoModel>(_towers.Values));
				}
				// The game is null when the response or its Data is null. The callback runs before
				// the optional weekly challenge refresh, which happens whether or not the request
				// succeeded.
				onComplete(mutateGameResponse != null && mutateGameResponse.Error == null, mutateGameResponse == null || mutateGameResponse.Data == null ? null : mutateGameResponse.Data.Game);
				if (Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) {
					CommonServiceFactory.GetService<WeeklyChallengeManager>().UpdateCurrentChallenge();	
				}								
			});

			NetworkService.QueueNetworkRequest(request);
		}

		public enum ResurrectionCostType {
			Paid,
			AdsVideoFree
		};

		/// <summary>
		/// Free when paid by ad video, or when there is no option, the cost is zero or the cost key
		/// is empty. Example: cost 5 on a Paid request needs 5 owned, while AdsVideoFree skips the
		/// check. onComplete gets null for an inventory shortfall, false for a server failure and
		/// true for success.
		/// </summary>
		public void RequestResurrectDMSGame (TowerInfoModel tower, ResurrectionCostType costType, Action<bool?> onComplete) {
			bool isFree = (costType == ResurrectionCostType.AdsVideoFree) || (tower.Status.ResurrectionOption == null || tower.Status.ResurrectionOption.Cost == 0 || string.IsNullOrEmpty(tower.Status.ResurrectionOption.CostKey));
			if (!isFree) {
				var inventoryService = CommonServiceFactory.GetService<InventoryService>();
				int availableQuantity = inventoryService.Inventory.GetQuantity(tower.Status.ResurrectionOption.CostKey);
				int requiredQuantity = tower.Status.ResurrectionOption.Cost;
				if (availableQuantity < requiredQuantity) {
					InsufficientInventoryViewModel.Show(
						requiredQuantity - availableQuantity, 
						tower.Status.ResurrectionOption.CostKey, 
						LocalizationManager.GetString("InsufficientDMSFreshStartInventoryAction", "make a fresh start on this game", "Shown as the action text when the user doesn't have enough inventory to use a fresh start on a DMS game"), 
						"BonusRollStore");
					onComplete(null);
					return;
				}
			}
			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsResurrect(tower.Tower.Id, costType == ResurrectionCostType.AdsVideoFree, (mutateGameResponse) =>
			{
				if (mutateGameResponse == null || mutateGameResponse.Error != null)
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent()
							       {
							       Title =  LocalizationManager.GetString("DMSRewindError", "Unable to Restart Game", "This message is called when an error is recieved while trying to fresh start a DMS game after a loss"),
							       Message = LocalizationManager.GetString("DMSRewindErrorMessage", "We ran into an error while starting a fresh game. Please try again in a moment.", "This message is called when an error is recieved while trying to fresh start a DMS game after a loss")
						       });}
				else
				{
					// Must run before tower.Status is replaced below, because it reads the cost
					// from the old status.
					if (!isFree) {
						// reflect inventory change locally and take inventory from the player
						CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(tower.Status.ResurrectionOption.CostKey, -tower.Status.ResurrectionOption.Cost);
					}

					tower.Status = mutateGameResponse.Data.TowerStatus;
					ProcessReceivedTower(tower);
					LocalStorage.SaveObjectAsync(CachedTowersFilename, new List<TowerInfoModel>(_towers.Values));
				}
				onComplete(mutateGameResponse != null && mutateGameResponse.Error == null);		
			});

			NetworkService.QueueNetworkRequest(request);
		}

		/// <summary>
		/// Needs no inventory check and no transition; maintainPosition is passed to the server
		/// unchanged, and success updates and saves the tower in the same way as rewind.
		/// </summary>
		public void RequestResetDMSGame (TowerInfoModel tower, bool maintainPosition, Action<bool> onComplete) {
			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsReset(tower, maintainPosition, (mutateGameResponse) =>
			{
				if (mutateGameResponse == null || mutateGameResponse.Error != null)
				{
					DomainEvents.Raise<AlertEvent>(new AlertEvent()
							       {
							       Title =  LocalizationManager.GetString("DMSLoseProgressError", "Unable to Reset Progress", "This message is called when an error is recieved while trying to reset a DMS game after a loss"),
							       Message = LocalizationManager.GetString("DMSLoseProgressErrorMessage", "We ran into an error while resetting the tower. Please try again in a moment.", "This message is called when an error is recieved while trying to reset a DMS game after a loss")
						       });
				}
				else
				{
					tower.Status = mutateGameResponse.Data.TowerStatus;
					ProcessReceivedTower(tower);
					LocalStorage.SaveObjectAsync(CachedTowersFilename, new List<TowerInfoModel>(_towers.Values));
				}
				onComplete(mutateGameResponse != null && mutateGameResponse.Error == null);		
			});

			NetworkService.QueueNetworkRequest(request);
		}	
		
		/// <summary>
		/// A new id stores the incoming object itself. A known id keeps the stored instance and
		/// calls Refresh(tower, current). The entity event therefore always carries the map's
		/// instance.
		/// </summary>
		void ProcessReceivedTower(TowerInfoModel tower) {
			TowerInfoModel currentTowerStatus = null;
			if (!_towers.TryGetValue(tower.Tower.Id, out currentTowerStatus))
			{
				_towers[tower.Tower.Id] = tower;
				currentTowerStatus = tower;
			}
			else
			{
				Dice.Client.DiceMasters.TowerInfoModelExtensions.Refresh(tower, currentTowerStatus);
			}

			DomainEvents.Raise(new DomainEntityReceivedEvent<TowerInfoModel>(){ Entity = currentTowerStatus });			
			// An expired tower asks the player to save or lose its progress.
			if (currentTowerStatus.Status != null && currentTowerStatus.Status.MasterChallengeStatus == MasterChallengeStatus.Expired)
				DomainEvents.Raise(new TowerExpiredEvent(){ Tower = currentTowerStatus });
			// Tier events come from the incoming tower's tiers, not from the stored instance's.
			if (tower.Tower.Tiers != null)
			foreach (var tourney in tower.Tower.Tiers) {
				DomainEvents.Raise(new DomainEntityReceivedEvent<TierModel>(){ Entity = tourney });
			}
		}
		
		/// <summary>
		/// Renaming this file means an existing cache is no longer read.
		/// </summary>
		string CachedTowersFilename
		{
			get { return Path.Combine(IOUtility.PersistentDataPath, "Towers-v3.dat"); }
		}

		/// <summary>
		/// On success only tower.Status is updated: no ProcessReceivedTower, no events and no save.
		/// A null response calls the handler with (null, null). The code assumes Data is present
		/// whenever Error is null.
		/// </summary>
		public void DownloadTowerGame (TowerInfoModel tower, Action<Error, GameModel> handler) {
			NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().DmsGetGame(tower.Tower.Id, (response) =>
			                                                                                                 {
				GameModel model = null;
				if (response != null && response.Error == null && response.Data.Game != null) {
					model = response.Data.Game;
					tower.Status = response.Data.TowerStatus;
				}
				handler(response != null ? response.Error : null, model);
			});
			NetworkService.QueueNetworkRequest(request);
		}
		
		
	}
}
