/*
 * Loads dice skins, dice thumbnails and community event images as Unity coroutines. The content
 * manager resolves each image's local file, and the texture manager turns that file into a sprite
 * or texture. Each loader fires one asynchronous request per image and counts completions in the
 * callbacks. It yields every frame until the expected count is reached, then passes the filled
 * array to its handler. The component registers itself with the common service factory in Awake
 * and fetches its two collaborators in Start, and several loaders fetch the content manager again
 * if it is still null. Callers must run the IEnumerator methods with StartCoroutine or use the
 * Start wrappers.
 */
using System;
using System.Collections;

using Dice.Client.Modules.DownloadableContent;
using UnityEngine;
using TorneVik.Common;

namespace Dice.Client.Modules.Economy
{
    [RegisteredSingleton]
    public class CommodityAssetManager : MonoBehaviour
    {
        private DownloadableContentManager _dlcManager;
        private TextureManager _textureManager;

        /// <summary>
        /// Set while a dice skin load is in progress, so concurrent GetDiceSkinSprite calls run one
        /// at a time; it is cleared only after the handler has returned.
        /// </summary>
        private bool _isGettingDiceSkinSprite;

        private void Awake()
        {
            // Registering in Awake makes the instance available to other components that look it
            // up from their own Start.
            CommonServiceFactory.Register(this);
        }

        private void Start()
        {
            // Looked up in Start rather than Awake, so services that register themselves in Awake
            // are already present; the loaders re-check _dlcManager for calls that arrive before
            // Start.
            _dlcManager = CommonServiceFactory.GetService<DownloadableContentManager>();
            _textureManager = CommonServiceFactory.GetService<TextureManager>();
        }

        /// <summary>
        /// Produces twelve sprites for a skin: indices 0 to 5 hold the unselected faces 1 to 6, and
        /// indices 6 to 11 hold the selected faces, so die_selected_3.png lands in slot 6 + 3 - 1 =
        /// 8.
        /// </summary>
        public IEnumerator GetDiceSkinSprite(string skin, bool opponentDice, Action<Sprite[]> handler)
        {
            // A second caller waits here until the first has delivered its sprites and cleared the
            // flag.
            yield return new WaitWhile(()=> _isGettingDiceSkinSprite);
            _isGettingDiceSkinSprite = true;

            int count = 0;
            // Allocated up front so that callbacks can fill their slots in whatever order they
            // complete.
            Sprite[] skins = new Sprite[12];

            if (_dlcManager == null)
            {
                _dlcManager = CommonServiceFactory.GetService<DownloadableContentManager>();
            }

            // The classic skin skips downloads entirely and hands over the array of default
            // sprites without waiting a frame.
            if (skin == VanityItemManager.ClassicVanityDiceCommodityKey)
            {
                skins = CommonServiceFactory.GetService<StaticImages>().DefaultDiceSkinSprite;
            }
            else
            {
                // When the manifest has no item for this key, the handler receives the freshly
                // allocated array of twelve null entries.
                var item = _dlcManager.GetContentManifestItem(skin);
                if (item != null)
                {
                    // Each request nests two callbacks: the content manager resolves the local
                    // filename, then the texture manager loads it as a sprite from a file URL; the
                    // slot is filled and count incremented only inside the inner one.
                    _dlcManager.GetContentFilename(item, "die_unselected_1.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[0] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_unselected_2.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[1] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_unselected_3.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[2] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_unselected_4.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[3] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_unselected_5.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[4] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_unselected_6.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[5] = texture; count++; }); });

                    _dlcManager.GetContentFilename(item, "die_selected_1.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[6] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_selected_2.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[7] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_selected_3.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[8] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_selected_4.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[9] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_selected_5.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[10] = texture; count++; }); });
                    _dlcManager.GetContentFilename(item, "die_selected_6.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[11] = texture; count++; }); });

                    // wait until all images have been loaded or skip this if the dlc is disabled
                    while (count < 12)
                    {
                        yield return null;
                    }
                }
            }
            // Because the flag is cleared only after the handler returns, any load the handler
            // itself starts stays queued until this call has finished.
            handler(skins);
            _isGettingDiceSkinSprite = false;
        }

        /// <summary>
        /// Loads five currency textures for a community event once the content manager reports its
        /// content ready, looking the key up under the InlineIcons&gt; prefix.
        /// </summary>
        public IEnumerator GetCommunityEventCurrency(string key, Action<Texture2D[]> handler)
        {
            Texture2D[] images = new Texture2D[5];

            if (_dlcManager == null)
            {
                _dlcManager = CommonServiceFactory.GetService<DownloadableContentManager>();
            }

            while (!_dlcManager.IsContentReady)
            {
                yield return null;
            }

            var item = _dlcManager.GetContentManifestItem("InlineIcons>" + key);
            if (item != null)
            {
                // Counts finished callbacks, whether or not they produced a texture.
                int count = 0;

                for (int i = 0; i < 5; ++i)
                {
                    // Copies the loop variable because every iteration of a for loop shares one i;
                    // without the copy, callbacks that run later would all see its final value.
                    int index = i;
                    _dlcManager.GetContentFilename(item, CommunityEventContentStrings.CurrencyImageStrings[index], filename =>
                    {
                        // A missing file still counts toward the five so the wait below can end;
                        // its slot stays null, as does the slot of a texture that fails to build.
                        if (filename == null)
                        {
                            Debug.LogWarning("Failed to find community event currency image " + filename);
                            count++;
                        }
                        else
                        {                         
                            _textureManager.GetTextureAsync("file://" + filename, texture =>
                            {
                                if (texture == null)
                                {
                                    Debug.LogWarning("Failed to build texture for event currency from " + filename);
                                }
                                images[index] = texture; count++;
                            }, true);
                        }
                    });
                }

                yield return new WaitWhile(() => count < 5);
            }
            else
            {
                // With no manifest item, the handler receives null instead of an array.
                handler(null);
                yield break;
            }

            handler(images);
        }

        /// <summary>
        /// Same completion-counting pattern as the currency loader, but for twelve sprites under
        /// the CommunityEvent&gt; prefix; file names are taken from ImageStrings in order, so slot
        /// n matches entry n.
        /// </summary>
        public IEnumerator GetCommunityImages(string key, Action<Sprite[]> handler)
        {
            int count = 0;
            Sprite[] images = new Sprite[12];

            if (_dlcManager == null)
            {
                _dlcManager = CommonServiceFactory.GetService<DownloadableContentManager>();
            }

            yield return new WaitWhile(()=> !_dlcManager.IsContentReady);

            var item = _dlcManager.GetContentManifestItem("CommunityEvent>" + key);
            if(item != null)
            {                
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[0], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[0] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[1], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[1] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[2], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[2] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[3], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[3] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[4], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[4] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[5], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[5] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[6], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[6] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[7], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[7] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[8], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[8] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[9], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[9] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[10], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[10] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, CommunityEventContentStrings.ImageStrings[11], filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { images[11] = texture; count++; }); });
            }
            else
            {
                handler(null);
                yield break;
            }

            // wait until all images have been loaded
            while (count < 12)
            {
                yield return null;
            }
            handler(images);
        }    
        
        /// <summary>
        /// Loads only the six unselected faces of a dice item, using the key exactly as given; when
        /// the manifest has no item, the handler is not called at all.
        /// </summary>
        public IEnumerator GetCommunityDice(string key, Action<Sprite[]> handler)
        {
            int count = 0;
            Sprite[] skins = new Sprite[6];
            
            var item = _dlcManager.GetContentManifestItem(key);
            if (item != null)
            {
                _dlcManager.GetContentFilename(item, "die_unselected_1.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[0] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, "die_unselected_2.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[1] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, "die_unselected_3.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[2] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, "die_unselected_4.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[3] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, "die_unselected_5.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[4] = texture; count++; }); });
                _dlcManager.GetContentFilename(item, "die_unselected_6.png", filename => { _textureManager.GetSpriteAsync("file://" + filename, texture => { skins[5] = texture; count++; }); });
                
                // wait until all images have been loaded or skip this if the dlc is disabled
                while (count < 6)
                {
                    yield return null;
                }
                handler(skins);
            }
        }

        public void ReleaseDiceTextures(bool opponent = false)
        {
        }
    

        /// <summary>
        /// Fire-and-forget entry point that runs the thumbnail coroutine on this component.
        /// </summary>
        public void StartGetDiceThumbnailSprite(string key, Action<Sprite> handler)
        {
            StartCoroutine(GetDiceThumbnailSprite(key, handler));
        }

        public IEnumerator GetDiceThumbnailSprite(string key, Action<Sprite> handler)
        {
            // Yielding the started coroutine suspends this one until the thumbnail has been
            // delivered.
            yield return StartCoroutine(GetDiceThumbnail(key, texture => { handler(texture); }));
        }

        public void StartGetDiceThumbnail(string key, Action<Sprite> handler)
        {
            StartCoroutine(GetDiceThumbnail(key, handler));
        }

        /// <summary>
        /// Delivers exactly one sprite: the default die sprite, unless the item's large thumbnail
        /// URL loads to a non-null sprite.
        /// </summary>
        public IEnumerator GetDiceThumbnail(string key, Action<Sprite> handler)
        {
            bool complete = false;

            var image = CommonServiceFactory.GetService<StaticImages>().DefaultDieSprite;

            var item = _dlcManager.GetContentManifestItem(key);
            if (item != null)
            {
                // Uses the manifest's thumbnail URL directly, rather than a file URL built from a
                // resolved local filename.
                _textureManager.GetSpriteAsync(item.ThumbnailLargeUrl, texture =>
                {
                    if (texture != null)
                    {
                        image = texture;
                    }
                    complete = true;
                });
            }
            else
            {
                // With no manifest item, the loop below is skipped and the handler runs without
                // the coroutine yielding at all.
                complete = true;
            }

            while (!complete)
            {
                yield return null;
            }

            handler(image);
        }
    }
}
