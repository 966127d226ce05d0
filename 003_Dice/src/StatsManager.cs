using System;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.IO;
using Dice.Client.Modules.Networking;
using Dice.Client;
using Dice.Client.LocalDtos;
using TorneVik.Dice.Common;
using System.Linq;
using System.Globalization;

/// <summary>
/// Stats manager is used to cache and get an updated Stats response.
/// </summary>
[RegisteredSingleton]
public class StatsManager : MonoBehaviour {
	private const int FetchIntervalMinutes = 0; // Time between attempting to download stats from the server, in minutes
	private const string StatsLastFetchedPersistenceKey = "StatsLastFetchedTicks-v2"; // All keys get a -vx suffix to force updates onclient
	private const string PvPStatsLastFetchedPersistenceKey = "PvPStatsLastFetchedTicks-v2"; // All keys get a -vx suffix to force updates onclient

	private StatsResponse _stats; // The user's stats
	private DateTime _lastFetched = DateTime.MinValue; // The datetime that we last fetched stats
	private DateTime _pvpLastFetched = DateTime.MinValue; // The datetime that we last fetched PvP stats

	public bool HasOpenedLeaderboardsMenu { get; set; }

	/// <summary>
	/// Registers the service, then restores both last-fetch times. A missing, zero or unparsable
	/// stored value leaves DateTime.MinValue, so that fetch time counts as never set.
	/// </summary>
	void Start() {
		CommonServiceFactory.Register(this);
		long lastFetchedTicks;
		
		lastFetchedTicks = GetPlayerPrefsLong(StatsLastFetchedPersistenceKey);
		if (lastFetchedTicks != 0)
			_lastFetched = new DateTime(lastFetchedTicks);

		lastFetchedTicks = GetPlayerPrefsLong(PvPStatsLastFetchedPersistenceKey);
		if (lastFetchedTicks != 0)
			_pvpLastFetched = new DateTime(lastFetchedTicks);
	}
	/// <summary>
	/// Gets the stats response for the specified user id.
	/// </summary>
	/// <param name="userId">User ID.</param>
	/// <param name="callback">Callback.</param>
	private void GetCachedStats(long userId, Action<StatsResponse> callback) {            
		LocalStorage.GetObjectAsync(StatsCacheFilename(userId), callback);
	}

	/// <summary>
	/// Caches the stats for the specified user ID.
	/// </summary>
	/// <param name="userId">User ID.</param>
	/// <param name="stats">Stats.</param>
	private void CacheStats(long userId, StatsResponse stats) {
		LocalStorage.SaveObjectAsync(StatsCacheFilename(userId), stats, null);
	}

	/// <summary>
	/// Gets the Cached XP for the specified user ID.
	/// </summary>
	/// <param name="userId"> The User ID. </param>
	/// <param name="callback"> The callback. </param>
	private void GetCachedXP(long userId, Action<XP> callback)
	{
		LocalStorage.GetObjectAsync(XPCacheFilename(userId), callback);
	}

	/// <summary>
	/// Caches the XP for the specified user ID.
	/// </summary>
	/// <param name="userId"> The User ID. </param>
	/// <param name="xp"> The XP. </param>
	private void CacheXP(long userId, XP xp)
	{
		LocalStorage.SaveObjectAsync(XPCacheFilename(userId), xp, null);
	}

	private string StatsCacheFilename(long userId) {
		// One cache file per user. For example, user 42 maps to "UserStats42-v4.dat". Changing the
		// version suffix means files in the older format are no longer read.
		return Path.Combine(IOUtility.PersistentDataPath, "UserStats" + userId + "-v4.dat");
	}
	private string XPCacheFilename(long userId)
	{
		return Path.Combine(IOUtility.PersistentDataPath, "UserXP" + userId + "-v4.dat");
	}

	/// <summary>
	/// Fetches the stats for the specified user id.
	/// </summary>
	/// <param name="userId">User ID.</param>
	/// <param name="force">If set to <c>true</c> then network stats will be called even if the cached stats are recent.</param>
	/// <param name="callbackStats">Called with the stats.</param>
	/// <param name="callbackXP">Called with the XP when the network XP returns.</param>
	public void FetchStatsAndXp(int userId, bool force, Action<StatsResponse> callbackStats, Action<XP> callbackXP = null) {
		// Stats are read from the local cache first. A network request is queued only when there
		// is no cached entry, when the interval check passes, or when force is set. If the network
		// response has an error or no data, callbackStats is never called.
		GetCachedStats(userId, cachedStats => {
			if (cachedStats == null || (NetworkService.ApproximateServerTime - _lastFetched).Minutes > FetchIntervalMinutes || force) {
				var statsRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetStatsForUser(userId, response =>
				{
					if (response.Error == null && response.Data != null && response.Data.StatsResponsesPerUser != null)
					{
						// The per-user entry may be null. The cache is still overwritten with it,
						// but the fetch time only advances for a non-null entry.
						cachedStats = response.Data.StatsResponsesPerUser[userId];
						if (cachedStats != null)
						{
							_lastFetched = NetworkService.ApproximateServerTime;
							SetPlayerPrefsLong(StatsLastFetchedPersistenceKey, _lastFetched.Ticks);
						}
						CacheStats(userId, cachedStats);
						_stats = response.Data.StatsResponsesPerUser[userId];
						callbackStats(_stats);
					}
				});
				NetworkService.QueueNetworkRequest(statsRequest);
			}
			else
			{
				callbackStats(cachedStats);
			}
		});
		// The XP request does not depend on the stats path. It is only queued when a callback is
		// given.
		if (callbackXP != null) {
			var xpRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetXPForUser(userId, false, response =>
			{
				// A result of -1 means no XP for this user, and callbackXP is not called.
				if (response.Error == null && response.Data != null && response.Data.GetXpByUserId(userId) != -1)
				{
					var xp = new XP(response.Data.GetXpByUserId(userId));
					callbackXP(xp);
				}
			});
			NetworkService.QueueNetworkRequest(xpRequest);
		}
	}

	public void FetchPvPStats(long[] userIds, bool force, Action<DicePvPStatisticsDocument> callback)
	{
		// With fewer than two ids the callback is never called. Only the first two ids are used.
		if (userIds.Length < 2)
			return;

		// Unlike the stats cache, this read is synchronous.
		DicePvPStatisticsDocument cachedPvPStats = GetCachedPvPStats(userIds);
		if (cachedPvPStats == null || (NetworkService.ApproximateServerTime - _pvpLastFetched).Minutes >= 0 || force)
		{
			var pvpStatsRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetPvPStatsForUsers(userIds[0], userIds[1], response =>
			{
				if (response.Error == null && response.Data != null)
				{
					cachedPvPStats = response.Data;
					if (cachedPvPStats != null)
					{
						_pvpLastFetched = NetworkService.ApproximateServerTime;
						SetPlayerPrefsLong(PvPStatsLastFetchedPersistenceKey, _pvpLastFetched.Ticks);
					}
					CachePvPStats(userIds, cachedPvPStats);
				}
				// Called even when the request fails. It then receives the cached value, which may
				// be null.
				callback(cachedPvPStats);
			});
			NetworkService.QueueNetworkRequest(pvpStatsRequest); 
		}
		else
		{
			callback(cachedPvPStats);
		}
	}

	private DicePvPStatisticsDocument GetCachedPvPStats(long[] userIds)
	{
		return LocalStorage.GetObject<DicePvPStatisticsDocument>(PvPCacheFilename(userIds));
	}

	private void CachePvPStats(long[] userIds, DicePvPStatisticsDocument stats)
	{
		LocalStorage.SaveObjectAsync(PvPCacheFilename(userIds), stats, null);
	}

	private string PvPCacheFilename(long[] userIds)
	{
		// Order matters. For example, [5, 9] gives "5v9PvPStats-v2.dat", and [9, 5] is a different
		// file.
		return Path.Combine(IOUtility.PersistentDataPath, userIds[0] + "v" + userIds[1] + "PvPStats-v2.dat");
	}

	private long GetPlayerPrefsLong(string key, long defaultValue = 0)
	{
		var value = defaultValue;
		var prefsString = PlayerPrefs.GetString(key, null);
		if (prefsString != null) {
			// When parsing fails, TryParse sets value to 0, which replaces any non-zero default.
			long.TryParse(prefsString, out value);
		}
		return value;
	}

	private void SetPlayerPrefsLong(string key, long val)
	{
		// PlayerPrefs has no long setter and its ints are 32-bit, while tick counts exceed that
		// range. The invariant culture keeps the stored string parseable under any locale.
		PlayerPrefs.SetString(key, val.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}
}
