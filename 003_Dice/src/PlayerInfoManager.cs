/*
 * Holds the signed-in player's info for the rest of the client and registers itself as a service
 * in Awake. Until UserInfo is set, the getters fall back to an empty string, 0 or a default
 * profile picture; setting UserInfo also marks the player as loaded. In Start it listens to
 * GamesManager, and on each "Games" change, while LatestPlayerData is still null, it points
 * LastOpponentAdded at the opponent of the game with the latest move. It also caches PlayerDto
 * objects as per-user files under persistent storage, which are written and read asynchronously
 * through LocalStorage.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Game;

[RegisteredSingleton]
public class PlayerInfoManager : PropertyNotifyingMonoBehaviour
{
    public string PlayerName
    {
        get
        {
            return _userInfo == null ? string.Empty : _userInfo.DisplayName;
        }
    }
    
    public Sprite SmallProfilePicture
    {
        get
        {
            // -1 stands in for the user id when info is not loaded; it is still passed on to pick
            // a default picture.
            var userId = _userInfo == null ? -1 : _userInfo.UserId;
            // Falls back to the default picture whenever this size has not been assigned.
            return _profilePictures.SmallProfilePicture == null
                ? CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId)
                : _profilePictures.SmallProfilePicture;
        }
    }

    public Sprite MediumProfilePicture
    {
        get
        {
            var userId = _userInfo == null ? -1 : _userInfo.UserId;
            return _profilePictures.MediumProfilePicture == null
                ? CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId)
                : _profilePictures.MediumProfilePicture;
        }
    }

    public Sprite LargeProfilePicture
    {
        get
        {
            var userId = _userInfo == null ? -1 : _userInfo.UserId;
            return _profilePictures.LargeProfilePicture == null
                ? CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId)
                : _profilePictures.LargeProfilePicture;
        }
    }
    
    public int BonusRolls
    {
        get
        {
            return _userInfo == null ? 0 : _userInfo.BonusRollCount;
        }
    }
    
    public string PlayerEmail
    {
        get
        {
            return _userInfo == null ? string.Empty : _userInfo.Email;
        }
    }
    
    public bool IsPlayerLoaded
    {
        get { return _isPlayerLoaded; }
    }

    public UserGetResponse UserInfo
    {
        // Write-only, and no property change is raised, so bound views are not told about the new
        // info.
        set
        {
            _userInfo = value;
            _isPlayerLoaded = true;
        }
    }
    
    public PlayerDto LastOpponentAdded
    {
        get {
            return _lastOpponentAdded;
        }
        set {
            _lastOpponentAdded = value;
            // Raised with the name only, unlike the view models that also pass the value.
            RaisePropertyChanged("LastOpponentAdded");
        }
    }
    
    public PlayerDto LatestPlayerData
    {
        get
        {
            return _latestPlayerData;
        }
        set
        {
            _latestPlayerData = value;
        }
    }

    private UserGetResponse _userInfo;
    private bool _isPlayerLoaded;
    private PlayerDto _latestPlayerData;
    private PlayerDto _lastOpponentAdded;

    private PlayerProfilePictures _profilePictures = new PlayerProfilePictures();

    void Awake()
    {
        CommonServiceFactory.Register<PlayerInfoManager>(this);
    }

    void Start()
    {
        // Start runs after Awake, so GamesManager must already be registered by then.
        var gamesManager = CommonServiceFactory.GetService<GamesManager>();
        gamesManager.OnPropertyChanged += property => {
            // Once LatestPlayerData is set, game list changes stop updating LastOpponentAdded.
            if (_latestPlayerData == null && property == "Games")
            {
                var lastOpponentGameSummary = gamesManager.GameSummaries
                    .Where(game => game.LastMoveDate.HasValue)
                    .MaxBy(game => game.LastMoveDate.Value, true);
                if (lastOpponentGameSummary == null)
                {
                    // No game with a move date clears the last opponent instead of keeping an old
                    // one.
                    LastOpponentAdded = null;
                    return;
                }
                LastOpponentAdded = lastOpponentGameSummary.GameInfoOpponentToPlayerDto();
            }
        };
    }

    public string GetPlayerDtoCacheFilename(string id)
    {
        // For id "42" this gives the file "PlayerId+42-v3.dat" in the persistent data folder.
        return Path.Combine(IOUtility.PersistentDataPath, "PlayerId+" + id + "-v3.dat");
    }

    public void AddPlayerToCache(PlayerDto player)
    {
        // The save is not awaited and passes no callback, so nothing reports completion or
        // failure.
        LocalStorage.SaveObjectAsync(GetPlayerDtoCacheFilename(player.UserId.ToString()), player, null);
    }

    public bool IsPlayerCached(string id)
    {
        // Checks only that the file exists, not that it can be read back.
        return File.Exists(GetPlayerDtoCacheFilename(id));
    }

    public void GetPlayerFromCacheFromId(string id, System.Action<PlayerDto> callback)
    {
        // The callback receives the loaded PlayerDto asynchronously.
        LocalStorage.GetObjectAsync(GetPlayerDtoCacheFilename(id), callback);
    }
}
