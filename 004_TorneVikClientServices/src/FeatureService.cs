/*
 * Tracks which named features are turned on for this client. A rollout set of enabled names is
 * loaded from a disk-cached manifest response and is replaced when RefreshFeatures gets a
 * successful server reply. SetFeatureVersions records a minimum client version for each feature.
 * HasFeature combines the rollout set, those minimum versions and the replaceable
 * CanClientSupportFeature hook. Changes to the rollout raise FeaturesUpdatedEvent. SetVersion and
 * SetFeature let a caller switch the device version or force a known feature on, and both raise
 * VersionUpdatedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class FeatureService : Singleton<FeatureService>
    {
        private readonly Dictionary<string, ClientVersion> _features;
        private readonly NetworkRequestFactory _networkRequestFactory;
        private readonly HashSet<string> _featureRollout;

        private bool _hasRefreshed;

        public FeatureService()
        {
            _features = new Dictionary<string, ClientVersion>();
            _networkRequestFactory = CommonServiceFactory.GetService<NetworkRequestFactory>();
            // If nothing is cached, or the cached response has no Manifest, the null-conditional
            // gives null and an empty set is used instead.
            _featureRollout = DiskBasedCache.Get<FeatureManifestResponse>(CacheKeys.FeatureManifestResponseKey)?.Manifest;
            if (_featureRollout == null)
            {
                _featureRollout = new HashSet<string>();
            }
            // The default accepts every name, so until a caller replaces the hook only the rollout
            // set and the version entries decide.
            CanClientSupportFeature = featureName => true;
        }

        public Func<string, bool> CanClientSupportFeature { get; set; }

        public Dictionary<string, bool> FeatureStatus
        {
            get
            {
                // Rollout names start as true, and then every name that has a version entry is
                // overwritten with HasFeature. A versioned name missing from the rollout shows
                // false. A rollout name with no version entry stays true even if the hook would
                // reject it.
                var status = new Dictionary<string, bool>();
                foreach (var feature in _featureRollout)
                {
                    status[feature] = true;
                }
                foreach (var pair in _features)
                {
                    status[pair.Key] = HasFeature(pair.Key);
                }
                return status;
            }
        }

        public void SetFeatureVersions(Dictionary<string, ClientVersion> featureVersions)
        {
            // Merges the new entries into the existing map: keys that are present are overwritten,
            // and keys not in the argument are kept.
            foreach (var kvp in featureVersions)
            {
                _features[kvp.Key] = kvp.Value;
            }
        }

        public bool HasFeature(string feature)
        {
            // True only if the hook accepts the name, the name is in the rollout, and either no
            // minimum version is recorded or that version is at most the device's ClientVersion.
            // For example, a feature that needs 2.3 on a 2.2 device gives false.
            return CanClientSupportFeature(feature) &&
                _featureRollout.Contains(feature) &&
                (!_features.ContainsKey(feature) ||
                _features.ContainsKey(feature) && _features[feature] <= DeviceInfo.Instance.ClientVersion);
        }

        public bool HasRefreshed { get { return _hasRefreshed; } }

        public void RefreshFeatures()
        {
            var refreshFeaturesRequest = _networkRequestFactory.RefreshFeatures((response) =>
                {
                    // A null or failed response changes nothing, and HasRefreshed stays false.
                    if (response != null && response.IsSuccess)
                    {
                        // The response is cached before it is checked, so the next construction
                        // starts from it. It is removed below only when an empty manifest clears a
                        // rollout that was not empty.
                        DiskBasedCache.Set(CacheKeys.FeatureManifestResponseKey, response.Data);
                        if (response.Data?.Manifest?.Count > 0)
                        {
                            // The event is raised only when the contents differ. The set is
                            // cleared and refilled in place because the field is readonly.
                            if (!response.Data.Manifest.SetEquals(_featureRollout))
                            {
                                _featureRollout.Clear();
                                foreach (var feature in response.Data.Manifest)
                                {
                                    _featureRollout.Add(feature);
                                }
                                DomainEvents.Raise(new FeaturesUpdatedEvent());
                            }
                        }
                        else if (_featureRollout.Count > 0)
                        {
                            // An empty or missing manifest turns off every feature. If the rollout
                            // was already empty, nothing is raised and the cached response stays.
                            _featureRollout.Clear();
                            DiskBasedCache.Remove(CacheKeys.FeatureManifestResponseKey);
                            DomainEvents.Raise(new FeaturesUpdatedEvent());
                        }
                        // Set only after a successful response has been applied.
                        _hasRefreshed = true;
                    }
                });
            // The request is only queued here. The callback runs later, so HasRefreshed and the
            // rollout keep their old values until then.
            NetworkService.QueueNetworkRequest(refreshFeaturesRequest);
        }

        public bool IsValidVersion(string version)
        {
            return _features.Values.Any(x => x.VersionString == version);
        }

        public IEnumerable<string> Versions()
        {
            return _features.Values.Select(x => x.VersionString);
        }

        public void SetVersion(string version)
        {
            // Ignored unless the string matches the VersionString of some recorded feature version
            // and differs from the current one, so repeat calls raise no event.
            if (IsValidVersion(version) && DeviceInfo.Instance.Version != version)
            {
                DeviceInfo.Instance.Version = version;
                DomainEvents.Raise(new VersionUpdatedEvent());
            }
        }

        public void SetFeature(string feature)
        {
            // Only names that have a version entry can be forced on. The name is added to the
            // rollout and nothing is removed.
            if (IsValidFeature(feature))
            {
                _featureRollout.Add(feature);
                // This raises VersionUpdatedEvent, not FeaturesUpdatedEvent, even though the
                // rollout set has changed.
                DomainEvents.Raise(new VersionUpdatedEvent());
            }
        }

        private bool IsValidFeature(string feature)
        {
            return _features.Keys.Any(x => x == feature);
        }
    }
}
