/*
 * Keeps one commodity manifest per service instance. The manifest is loaded lazily from the disk
 * cache and refreshed from the server when the server's version differs from the cached one. The
 * manifest and its version are stored under separate cache keys. UpdateCommodities queues its
 * request, and the response callback replaces the manifest through the private setter, which
 * writes it back to disk.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class CommodityService<T> where T : CommodityDto
    {
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();

        private CommodityManifest<T> _manifest;

        public CommodityService()
        {
        }

        public CommodityManifest<T> CommodityManifest
        {
            get
            {
                // If the cache holds nothing, the field stays null and the next read tries the
                // disk again.
                if (_manifest == null)
                {
                    var commodities = DiskBasedCache.Get<Dictionary<string, T>>(CacheKeys.CommodityManifestKey);

                    if (commodities != null)
                    {
                        _manifest = new CommodityManifest<T>(commodities);
                    }
                }

                return _manifest;
            }
            private set
            {
                _manifest = value;
                // Only the dictionary is cached here; UpdateCommodities writes the version
                // separately, after the manifest.
                DiskBasedCache.Set(CacheKeys.CommodityManifestKey, _manifest.AllCommodities);
            }
        }

        public NetworkRequest UpdateCommodities(Action<Error> onComplete, NetworkRequestPriority priority = NetworkRequestPriority.High)
        {
            // Null when no version has been stored yet, so the first request sends no version.
            var cachedVersion = DiskBasedCache.Get<ResponseVersion>(CacheKeys.CommodityManifestVersionKey)?.Value;

            var netRequest = CommonServiceFactory.GetService<NetworkRequestFactory>().CommodityManifest<T>(cachedVersion, response =>
            {
                if (response.IsSuccess)
                {
                    // Reading CommodityManifest here may load it from disk, so a manifest already
                    // on disk counts as present and is only replaced when the version differs.
                    if ((response.Data.Version != cachedVersion) ||
                        (CommodityManifest == null))
                    {
                        Logger.Debug("Commodity manifest version difference or existing was null, so setting");
                        CommodityManifest = new CommodityManifest<T>(response.Data);
                        DiskBasedCache.Set(CacheKeys.CommodityManifestVersionKey, new ResponseVersion(response.Data.Version));
                    }
                }

                // Called whether or not the request succeeded, with the response's error.
                if (onComplete != null)
                    onComplete(response.Error);
            }, priority);

            NetworkService.QueueNetworkRequest(netRequest);
            return netRequest;
        }
    }
}
