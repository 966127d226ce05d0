/*
 * Keeps the signed-in user's list of blocked users, first from a local cache file and then from
 * the server. Start waits until services are initialized and the user is ready to play, records
 * the user id, and reads the cache. Only after that read completes is the server fetch queued, so
 * a late cache read cannot overwrite fresher server data. A successful fetch refills the list,
 * raises a BlockList change notification and writes the list back to the cache. BlockBuddy and
 * RemoveBuddy change the block list on the server and, on success, refetch the whole list instead
 * of editing it locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.IO;
using Dice.Client;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;

[RegisteredSingleton]
public class BlockedManager:PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Server id of the current user, sent with every block-list request. It stays 0 until Start's
    /// wait finishes, so requests made earlier carry 0.
    /// </summary>
    private int _userId;

    /// <summary>
    /// In-memory block list. A cache load may replace the whole instance, while server responses
    /// clear and refill it in place.
    /// </summary>
    private List<BlockListItem> _blockedUsers = new List<BlockListItem>();

    void Awake()
    {
        // Registers this instance with the service factory so other code can look it up through
        // GetService<BlockedManager>.
        CommonServiceFactory.Register(this);
    }

    IEnumerator Start()
    {
        AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // WaitWhile is checked every frame and resumes only once services are initialized and the
        // auth manager reports ready, so the user id read below is available.
        yield return new WaitWhile( () => 
                                       !AppConfig.IsTorneVikServicesInitialized || 
                                       !authManager.IsReadyToPlay ) ;

        UserService userService = CommonServiceFactory.GetService<UserService>();
        _userId = userService.User.Id;

        LoadCachedBlockList();
    }

    /// <summary>
    /// Iterator over the live list. The in-place sort by Name runs when enumeration starts, not
    /// when the property is read, and changing the list mid-enumeration makes List&lt;T&gt; throw.
    /// </summary>
    public IEnumerable<BlockListItem> BlockList {
        get {
            _blockedUsers.Sort((x, y) => x.Name.CompareTo(y.Name));
            foreach (var blockedUser in _blockedUsers)
            {
                yield return blockedUser;
            }
        }
    }

    string CachedBlockListFilename {
        get { return Path.Combine(IOUtility.PersistentDataPath, "BlockList-v2.dat"); }
    }

    void HandleBlockListResponse(List<BlockListItem> data)
    {
        // A null data list empties the block list rather than being ignored.
        _blockedUsers.Clear();
        if (data != null)
        {
            foreach (var item in data)
            {
                _blockedUsers.Add(item);
            }
        }
        // The notification goes out before the asynchronous save, so listeners see the new list
        // without waiting for the disk write.
        RaisePropertyChanged("BlockList");
        LocalStorage.SaveObjectAsync(CachedBlockListFilename, _blockedUsers);
    }

    void LoadCachedBlockList()
    {
        LocalStorage.GetObjectAsync<List<BlockListItem>>(CachedBlockListFilename, cachedList =>
            {
                // A null result leaves the current list in place; the server fetch below is
                // started either way.
                if (cachedList != null)
                {
                    _blockedUsers = cachedList;
                }
                UpdateBlockList();
            });
    }

    void UpdateBlockList()
    {
        var req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetBlockList(_userId, response =>
            {
                // A null response, an error or missing data keeps the current list and raises no
                // notification. Missing data without an error returns without logging.
                if (response == null || response.Error != null || response.Data == null)
                {
                    if (response == null)
                    {
                        Debug.LogWarning("GetBlockList response is null!");
                    }
                    else if (response.Error != null)
                    {
                        Debug.LogWarning("Failed to get block list for user: " + response.Error);
                    }
                    return;
                }
                else
                {
                    // Null Items clears the list through HandleBlockListResponse.
                    HandleBlockListResponse(response.Data.Items);
                }
            });

        NetworkService.QueueNetworkRequest(req);
    }

    public void BlockBuddy(string buddyName)
    {
        var req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().BlockBuddy(_userId, buddyName, response =>
            {
                if (response.Error != null)
                {
                    // Error code 2001 is shown as "already blocked"; every other error code is
                    // shown to the user as a name that could not be found.
                    if (response.Error.ErrorCode == 2001)
                    {
                        DomainEvents.Raise(new AlertEvent
                            {
                                Title = LocalizationManager.GetString("BlockBuddyTwiceError", "User Already Blocked", "Shown as the title of a popup message when a buddy is trying to be blocked twice"),
                                Message = string.Format(LocalizationManager.GetString("BlockBuddyTwiceErrorMessage", "You have already blocked {0}.", "Shown as the body of a popup message when the user attempts to block a buddy that is already blocked"), buddyName)
                            });
                    }
                    else
                    {
                        DomainEvents.Raise(new AlertEvent
                            {
                                Title = LocalizationManager.GetString("BlockBuddyError", "User Not Found", "Shown as the title of a popup message when there's an error trying to add a buddy to the block list"),
                                Message = string.Format(LocalizationManager.GetString("BlockBuddyErrorMessage", "We could not find a user named: {0}. \n Please check spelling and try again.", "Shown as the body of a popup message when there's an error trying to add a buddy to the block list"), buddyName)
                            });
                    }
                }
                else
                {
                    DomainEvents.Raise(new AlertEvent
                        {
                            Title = LocalizationManager.GetString("BlockBuddySuccess", "Block Successful", "Shown as the title of a popup message when there's success trying to add a buddy to the block list"),
                            Message = string.Format(LocalizationManager.GetString("BlockBuddySuccessrMessage", "You have successfully blocked {0}.", "Shown as the body of a popup message when there's success trying to add a buddy to the block list"), buddyName)
                        });
                    // Refetching on success lets BlockList and IsUserBlocked pick up the new
                    // entry.
                    UpdateBlockList();
                }
            });

        NetworkService.QueueNetworkRequest(req);
    }

    /// <summary>
    /// Unblocks by id. A failure is only logged, with no alert, and leaves the list unchanged.
    /// </summary>
    public void RemoveBuddy(long buddyId)
    {
        var req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().UnblockBuddy(_userId, buddyId, response =>
            {
                if (response.Error != null)
                {
                    Debug.LogError("Failed to unblock buddy for user: " + response.Error);
                }
                else
                {
                    UpdateBlockList();
                }
            });

        NetworkService.QueueNetworkRequest(req);
    }

    public bool IsUserBlocked(int id)
    {
        // Linear scan of the in-memory list, which may still hold the cached copy until the server
        // answers. Returns false when the list is null.
        return _blockedUsers != null ? _blockedUsers.Any(x => x.Id == id) : false;
    }
}
