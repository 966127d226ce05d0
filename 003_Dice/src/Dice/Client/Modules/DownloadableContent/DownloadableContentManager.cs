/*
 * Keeps a manifest of downloadable content items keyed by item name, refreshes it from the server,
 * and deploys items on demand by downloading a zip and extracting it into a per-item directory
 * under the persistent data path. Startup order matters: Awake registers the service and creates
 * the content root, then Start waits for services and authentication, restores the version from
 * PlayerPrefs and the manifest from local storage, and only after that issues the first
 * UpdateContent. A refresh then follows every hour. When the server reports a new version, every
 * extracted directory is purged before the manifest is replaced. Callers get file paths or bytes
 * through GetContentFilename and GetContentData, which both deploy first and pass null on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Networking;
using TorneVik.Dice.Common;

namespace Dice.Client.Modules.DownloadableContent
{
    [RegisteredSingleton]
    public class DownloadableContentManager : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs key holding the manifest version string. HandleGetContentResponse writes it,
        /// Start reads it, and Reset deletes it.
        /// </summary>
        private const string _cachedContentManifestVersionPrefsKey = "DownloadableContentManager.ContentVersion";

        /// <summary>
        /// 3600 seconds, so the manifest is checked for updates once an hour after the first check.
        /// </summary>
        private const float refreshContentManifestPeriodSeconds = 3600.0f;

        /// <summary>
        /// The version of the content manifest the client currently has
        /// </summary>
        private string _cachedContentManifestVersion;

        /// <summary>
        /// Keyed by ContentItem.Item and rebuilt in full whenever a manifest is applied. An unknown
        /// name simply finds no entry.
        /// </summary>
        private Dictionary<string, ContentItem> _contentManifest = new Dictionary<string, ContentItem>();

        private bool _isContentReady;
        
        /// <summary>
        /// Names of items whose deployment is in progress. A second Deploy for the same name waits
        /// on this set instead of downloading the item twice.
        /// </summary>
        HashSet<string> _pendingDeployments = new HashSet<string>();

        /// <summary>
        /// One-element arrays handed to lzip for its progress output. They are static, so every
        /// extraction writes into the same two slots.
        /// </summary>
        private static readonly int[] _lZipFileProgress = new int[1];
        private static readonly int[] _lZipBytesProgress = new int[1];

        private void Awake()
        {
            // Registration must happen here, before Start runs, so that other services can resolve
            // this manager through CommonServiceFactory.
            CommonServiceFactory.Register(this);

            //create the content directory when starting up
            if (!Directory.Exists(CachedContentDataDirectory))
            {
                Directory.CreateDirectory(CachedContentDataDirectory);
            }
        }

        private IEnumerator Start()
        {
            var authManager = CommonServiceFactory.GetService<AuthenticationManager>();

            //Wait until the game is done initializing and is authorized
            yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

            // Falls back to null when no version has ever been saved.
            _cachedContentManifestVersion = PlayerPrefs.GetString(_cachedContentManifestVersionPrefsKey, null);

            // The cached manifest loads asynchronously, and its callback issues the first
            // UpdateContent. The loop below waits an hour before its own first refresh.
            LoadCachedContentManifest();

            while (true)
            {
                yield return new WaitForSeconds(refreshContentManifestPeriodSeconds);

                UpdateContent();
            }
        }

        [ContextMenu("Update Content Manifest")]
        public void UpdateContent()
        {
            // Devices flagged as crippled always request content as an iPad2 at Low fidelity,
            // whatever their real form factor and fidelity are.
            FormFactor formFactor = DeviceQualityManager.IsCrippledDevice ? FormFactor.iPad2 : TorneVik.Client.Services.DeviceInfo.Instance.FormFactor;
            FidelityType fidelity = DeviceQualityManager.IsCrippledDevice ? FidelityType.Low : TorneVik.Client.Services.DeviceInfo.Instance.Fidelity;
            // Sends the version the client already holds along with the request. The response's
            // Version is compared with it below.
            var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetContent(formFactor, fidelity, _cachedContentManifestVersion,
                response =>
                {
                    //Report error
                    if (response.Error != null)
                    {
                        // On error the callback returns early, so _isContentReady keeps whatever
                        // value it had before, for instance true from a manifest loaded out of the
                        // cache.
                        Debug.LogError("Error refreshing downloadable content manifest: " + response.Error);
                        return;
                    }

                    if (response.Data.Version != _cachedContentManifestVersion)
                    {
                        // Purging must come before the new manifest is applied. Deploy treats an
                        // existing item directory as already deployed, so without the purge, files
                        // extracted under the old version would be reused under the new one.
                        PurgeCachedContentData();
                        HandleGetContentResponse(response.Data);

                        //Store for local cache of next execution
                        _cachedContentManifestVersion = response.Data.Version;
                        // Saves the whole response, so the next launch can apply this manifest
                        // through LoadCachedContentManifest before the server answers.
                        TorneVik.Client.Services.LocalStorage.SaveObjectAsync(CachedContentManifestFilename, response.Data);
                    }
                        
                    //Everything is done, no errors reported, mark that the content is ready to use
                    _isContentReady = true;
                });

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// Returns null for a name that is not in the manifest.
        /// </summary>
        public ContentItem GetContentManifestItem(string name)
        {
            ContentItem value = null;
            _contentManifest.TryGetValue(name, out value);
            return value;
        }

        public bool HasContentManifestItem(string name)
        {
            var has = _contentManifest.ContainsKey(name);
            return has;
        }

        /// <summary>
        /// Polls once per frame until the other deployment of this item ends. It then calls Deploy
        /// again, which finds the directory and succeeds, or starts a fresh download if the earlier
        /// attempt failed and removed its directory.
        /// </summary>
        private IEnumerator WaitForDeployment(ContentItem manifestItem, Action<bool> onComplete)
        {
            yield return new WaitWhile(() => _pendingDeployments.Contains(manifestItem.Item));
            
            Deploy(manifestItem, onComplete);
        }

        private void Deploy(ContentItem manifestItem, Action<bool> onComplete)
        {
            // Every path through Deploy ends with onComplete, either right away or after a
            // coroutine finishes.
            if (manifestItem == null || manifestItem.Item == null)
            {
                onComplete(false);
                return;
            }

            if (_pendingDeployments.Contains(manifestItem.Item))
            {
                // someone is already deploying this thing, make sure to wait for it once we're done and then check the callback
                StartCoroutine(WaitForDeployment(manifestItem, onComplete));
                return;
            }

            var deploymentDirectory = GetCachedContentDataDirectory(manifestItem.Item);

            // Compares the resolved item directory with the content root. For example, an item
            // named "../x" resolves beside DownloadableContent rather than inside it, so it is
            // rejected before anything is written.
            if (!IsWithinDirectory(deploymentDirectory, GetCachedContentDataDirectory(string.Empty)))
            {
                Debug.LogError("Downloadable content item resolves outside the content directory: " + manifestItem.Item);
                onComplete(false);
                return;
            }

            // The name is marked as pending before the existence check, and every exit below
            // removes it again before calling onComplete.
            _pendingDeployments.Add(manifestItem.Item);

            //Check if the content version exists on the device
            if (Directory.Exists(deploymentDirectory))
            {
                _pendingDeployments.Remove(manifestItem.Item);
                onComplete(true);
                return;
            }

            //Request the package from the server
            try
            {
                StartCoroutine(ExtractContentToDisk(manifestItem, isSuccessful =>
                {
                    _pendingDeployments.Remove(manifestItem.Item);
                    onComplete(isSuccessful);
                }));
            }
            catch (Exception ex)
            {
                Debug.LogError("Failed to deploy downloadable content: " + ex.Message);

                if (Directory.Exists(deploymentDirectory))
                {
                    //Delete the temporary directory
                    try
                    {
                        FileUtility.DeleteDirectory(deploymentDirectory);
                    }
                    catch (Exception ex2)
                    {
                        Debug.LogError("Failed to cleanup download directory after deployment failed: " + ex2.Message);
                    }
                }

                _pendingDeployments.Remove(manifestItem.Item);
                onComplete(false);
            }
        }

        /// <summary>
        /// Calls back with a full path inside the item's directory, or with null if deployment
        /// fails, the path escapes that directory, or the file is missing.
        /// </summary>
        public void GetContentFilename(ContentItem manifestItem, string contentPath, Action<string> callback)
        {
            Deploy(manifestItem, isDeployed =>
            {
                if (!isDeployed)
                {
                    callback(null);
                    return;
                }

                string filename = GetCachedContentDataFilename(manifestItem.Item, contentPath);
                if (!IsWithinDirectory(filename, GetCachedContentDataDirectory(manifestItem.Item)))
                {
                    Debug.LogError("Content path resolves outside the content directory: " + contentPath);
                    callback(null);
                    return;
                }
                //Check for existence of file then use it @2x, files are cached not deployed anymore, so this is needed for the video files that are automatically upgraded to @2x. Does not affect Image files that are covered by re-deploy  
                if (!File.Exists(filename))
                {
                    string updatedFilename = filename.Replace(".png", "@2x.png").Replace(".jpg", "@2x.jpg");
                    if (File.Exists(updatedFilename))
                    {
                        filename = updatedFilename;
                    }
                }
                
                //Check for existence of the file, this will be false when resources are not on disk because they were purged
                //Deleted the directory if the file doesnt exist. This allows to Re-Deploy the file next time
                if (!File.Exists(filename))
                {
                    // Removing the item directory lets the next Deploy see no directory and
                    // download the item again, instead of reporting the stale copy as deployed.
                    if (Directory.Exists(GetCachedContentDataDirectory(manifestItem.Item)))
                    {
                        FileUtility.DeleteDirectory(GetCachedContentDataDirectory(manifestItem.Item));
                    }
                    filename = null;
                }
                
                callback(filename);
            });
        }

        /// <summary>
        /// Works like GetContentFilename but reads the bytes. When the file is missing it does not
        /// delete the directory; it passes on whatever LocalStorage returns, logging when that is
        /// null.
        /// </summary>
        public void GetContentData(ContentItem manifestItem, string contentPath, Action<byte[]> callback)
        {
            Deploy(manifestItem, isDeployed =>
            {
                if (!isDeployed)
                {
                    callback(null);
                    return;
                }

                var filename = GetCachedContentDataFilename(manifestItem.Item, contentPath);
                if (!IsWithinDirectory(filename, GetCachedContentDataDirectory(manifestItem.Item)))
                {
                    Debug.LogError("Content path resolves outside the content directory: " + contentPath);
                    callback(null);
                    return;
                }
                //Check for existence of file then use it @2x, files are cached not deployed anymore, so this is needed for the video files that are automatically upgraded to @2x. Does not affect Image files that are covered by re-deploy  
                if (!File.Exists(filename))
                {
                    string updatedFilename = filename.Replace(".png", "@2x.png").Replace(".jpg", "@2x.jpg");
                    if (File.Exists(updatedFilename))
                    {
                        filename = updatedFilename;
                    }
                }
                
                LocalStorage.GetDataAsync(filename, bytes =>
                {
                    if (bytes == null)
                    {
                        Debug.LogWarning("Failed to load deployed content from " + filename);
                    }

                    callback(bytes);
                });
            });
        }

        private IEnumerator ExtractContentToDisk(ContentItem manifestItem, Action<bool> callback)
        {
            // Need to escape the `>` character in the download url.
            string url = manifestItem.Url.Replace(">", "%3E");
            // Yields until the download coroutine finishes. A null byte array, meaning the
            // download failed, reports false without touching the disk.
            yield return StartCoroutine(NetworkService.DownloadRawContent(url, 
                bytes => 
                {
                    if (bytes == null)
                    {
                        Debug.LogWarning("Failed to download content data from " + manifestItem.Url);
                        callback(false);
                        return;
                    }

                    ExtractZipToDisk(manifestItem, bytes, bytes.Length, callback);
                }));
        }

        private void ExtractZipToDisk(ContentItem manifestItem, byte[] zipBuffer, int length, Action<bool> callback)
        {
            var success = false;

            var deploymentDirectory = GetCachedContentDataDirectory(manifestItem.Item);

            //Decompress the package
            try
            {
                // Decompresses the whole in-memory zip straight into the item directory. The
                // length argument is not passed on.
                lzip.decompress_File(null, deploymentDirectory, _lZipFileProgress, zipBuffer, _lZipBytesProgress);
                success = true;
            }
            catch (Exception ex)
            {
                Debug.LogError("Failed to extract downloadable contents to directory [" + deploymentDirectory + "]: " + ex);

                // A failed extraction can leave a partial directory. Deleting it stops Deploy from
                // treating the item as present next time.
                if (Directory.Exists(deploymentDirectory))
                {
                    try
                    {
                        FileUtility.DeleteDirectory(deploymentDirectory);
                    }
                    catch (Exception ex2)
                    {
                        Debug.LogError("Failed to cleanup download directory after extraction failed: " + ex2.Message);
                    }
                }
            }

            callback(success);
        }

        /// <summary>
        /// Becomes true once a manifest is applied from the cache or the server, or once the server
        /// confirms the current version. Reset sets it back to false.
        /// </summary>
        public bool IsContentReady
        {
            get { return _isContentReady; }
        }

        private void LoadCachedContentManifest()
        {
            // load the cached manifest then check for update
            LocalStorage.GetObjectAsync<GetContentResponse>(CachedContentManifestFilename, 
                cachedContent =>
                {
                    if(cachedContent != null)
                        HandleGetContentResponse(cachedContent);
                    else
                        _cachedContentManifestVersion = null;

                    UpdateContent();
                });
        }

        /// <summary>
        /// Applies a manifest whether it came from the cache or the server. It sets the version,
        /// saves the version to PlayerPrefs, replaces every entry, marks content ready and raises
        /// DownloadableContentReadyEvent.
        /// </summary>
        private void HandleGetContentResponse(GetContentResponse data)
        {
            _cachedContentManifestVersion = data.Version;
            
            //Store for local cache of next execution
            PlayerPrefs.SetString(_cachedContentManifestVersionPrefsKey, _cachedContentManifestVersion);

            //Update the content manifest
            _contentManifest.Clear();

            foreach (var contentItem in data.Content)
                _contentManifest[contentItem.Item] = contentItem;

            _isContentReady = true;

            DomainEvents.Raise(new DownloadableContentReadyEvent());
        }

        private string CachedContentManifestFilename
        {
            get { return Path.Combine(IOUtility.PersistentDataPath, "DownloadableContentManifest-v3.dat"); }
        }

        private string CachedContentDataDirectory
        {
            get { return Path.Combine(IOUtility.PersistentDataPath, "DownloadableContent"); }
        }

        private string GetCachedContentDataDirectory(string manifestItem)
        {
            // Built by string concatenation, then slashes are converted to the platform separator.
            // For example, item "cards" becomes "<persistent>/DownloadableContent/cards", and on
            // Windows the slashes become backslashes.
            var directory = IOUtility.PersistentDataPath + "/DownloadableContent/" + manifestItem;
            if (Path.DirectorySeparatorChar != '/')
            {
                directory = directory.Replace('/', Path.DirectorySeparatorChar);
            }
            return directory;
        }

        private string GetCachedContentDataFilename(string manifestItem, string path)
        {
            // Appends the caller's relative content path to the item directory. IsWithinDirectory
            // later checks that the result still lies inside that directory.
            var filename = GetCachedContentDataDirectory(manifestItem) + "/" + path;
            if (Path.DirectorySeparatorChar != '/')
            {
                filename = filename.Replace('/', Path.DirectorySeparatorChar);
            }
            return filename;
        }

        /// <summary>
        /// Both paths are normalized with GetFullPath, so ".." segments are resolved before
        /// comparing. A trailing separator is added to the root so that a sibling such as
        /// "DownloadableContentX" does not match. The second test accepts the root itself, and any
        /// exception from path resolution counts as outside.
        /// </summary>
        private static bool IsWithinDirectory(string path, string baseDirectory)
        {
            try
            {
                var root = Path.GetFullPath(baseDirectory);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    root += Path.DirectorySeparatorChar;
                }
                var fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(root, StringComparison.Ordinal) || fullPath + Path.DirectorySeparatorChar == root;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes every extracted item and recreates an empty content root. Neither the manifest
        /// nor _pendingDeployments is changed here.
        /// </summary>
        private void PurgeCachedContentData()
        {
            FileUtility.DeleteDirectory(CachedContentDataDirectory);
            Directory.CreateDirectory(CachedContentDataDirectory);
        }

        /// <summary>
        /// Clears the in-memory manifest, the ready flag and the stored version key. Extracted
        /// files, the cached manifest file and the hourly refresh loop are left as they are.
        /// </summary>
        public void Reset()
        {
            PlayerPrefs.DeleteKey(_cachedContentManifestVersionPrefsKey);
            _cachedContentManifestVersion = null;
            _contentManifest.Clear();
            _isContentReady = false;
        }
    }

    /// <summary>
    /// Raised with no payload each time HandleGetContentResponse applies a manifest.
    /// </summary>
    public class DownloadableContentReadyEvent : IDomainEvent
    {
    }
}
