/*
 * Downloads images by URL in coroutines, decodes them into textures and can keep them in a
 * URL-keyed cache that the release calls clear. Every getter funnels into LoadTexture, which
 * checks the cache, downloads on a miss and always ends by invoking the callback. It passes null
 * for an empty URL, a failed download or bytes that don't decode. The Async variants start the
 * coroutine on this component, while the IEnumerator variants leave that to the caller. Sprites
 * built here wrap the whole texture, so ReleaseSprite destroys both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;

namespace Dice.Client
{
    /// <summary>
    /// Downloads images by URL and turns them into textures and sprites. Images asked for with
    /// cache set are kept until released, so later requests for the same URL don't download again.
    /// </summary>
    [RegisteredSingleton]
    public class TextureManager : MonoBehaviour
    {
        /// <summary>
        /// A cached texture is shared by every caller asking for that URL, so releasing it affects
        /// all of them.
        /// </summary>
        private readonly Dictionary<string, Texture2D> _cachedTextures = new Dictionary<string, Texture2D>();

        private void Awake()
        {
            // Registers this instance so other code can get it from CommonServiceFactory.
            CommonServiceFactory.Register(this);
        }

        public static Sprite BuildSprite(Texture2D texture, Vector4 border)
        {
            // Uses the whole texture, a centred pivot, 100 pixels per unit and a full-rect mesh,
            // which the border needs in order to nine-slice.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.FullRect, border);
        }

        public IEnumerator GetSprite(string url, Action<Sprite> callback)
        {
            // Not cached by default.
            return GetSprite(url, false, callback);
        }

        public IEnumerator GetSprite(string url, bool cache, Action<Sprite> callback)
        {
            return LoadTexture(url, cache, texture => callback(texture == null ? null : BuildSprite(texture, Vector4.zero)));
        }

        public void GetSpriteAsync(string url, Action<Sprite> callback)
        {
            StartCoroutine(GetSprite(url, false, callback));
        }

        public void GetSpriteAsync(string url, bool cache, Action<Sprite> callback)
        {
            StartCoroutine(GetSprite(url, cache, callback));
        }

        public IEnumerator GetTexture(string url, Action<Texture2D> callback)
        {
            // Unlike GetSprite, textures fetched this way are cached by default.
            return LoadTexture(url, true, callback);
        }

        public void GetTextureAsync(string url, Action<Texture2D> callback, bool cache = true)
        {
            StartCoroutine(LoadTexture(url, cache, callback));
        }

        /// <summary>
        /// Downloads a texture of its own that the caller may read and must destroy.
        /// </summary>
        public IEnumerator DownloadReadableTemporaryTexture(string url, Action<Texture2D> callback)
        {
            return LoadTexture(url, false, callback);
        }

        public void ReleaseTexture(Texture texture)
        {
            if (texture == null)
            {
                return;
            }
            // Iterates over a copy because removing entries while enumerating the dictionary
            // throws; every URL holding this texture loses its entry.
            foreach (var entry in new List<KeyValuePair<string, Texture2D>>(_cachedTextures))
            {
                if (entry.Value == texture)
                {
                    _cachedTextures.Remove(entry.Key);
                }
            }
            // Destroyed whether or not it was cached.
            Destroy(texture);
        }

        public void ReleaseSprite(ref Sprite sprite)
        {
            if (sprite != null)
            {
                ReleaseTexture(sprite.texture);
                Destroy(sprite);
                sprite = null;
            }
        }

        private IEnumerator LoadTexture(string url, bool cache, Action<Texture2D> callback)
        {
            Texture2D texture = null;
            // A cache hit fills texture and skips the download, and an empty URL skips both and
            // leaves it null.
            if (!string.IsNullOrEmpty(url) && !_cachedTextures.TryGetValue(url, out texture))
            {
                byte[] data = null;
                // Waits for the download to finish; data stays null unless the download calls back
                // with bytes.
                yield return StartCoroutine(NetworkService.DownloadRawContent(url, bytes => data = bytes));
                if (data != null)
                {
                    // LoadImage replaces this 2 by 2 size with the image's own dimensions.
                    texture = new Texture2D(2, 2);
                    if (!texture.LoadImage(data))
                    {
                        Destroy(texture);
                        texture = null;
                    }
                    else if (cache)
                    {
                        // Only a successful decode is cached, so a URL that failed is downloaded
                        // again on the next request.
                        _cachedTextures[url] = texture;
                    }
                }
            }
            callback(texture);
        }
    }
}
