/*
 * Plays short sound effects and looping music on Android through the AndroidNativeAudio and
 * ANAMusic wrappers, driven by an AudioManager that runs its coroutines and reports clip
 * durations. A sound name with no extension gets '.wav' for effects or '.ogg' for music. Each name
 * is loaded from the NativeAudio folder and its handle cached in one of two dictionaries, so later
 * calls skip the load. Handle lookups take callbacks because a first load finishes asynchronously.
 * _currentPlayingMusicName tracks the music that is ducked while an effect plays and faded back
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Dice.Client
{
    public class AndroidAudioPlayer : IAudioPlayer
    {
        AudioManager _manager;
        Dictionary<string, int> _nativeFileHandles = new Dictionary<string, int>();
        Dictionary<string, int> _nativeMusicFileHandles = new Dictionary<string, int>();
        /// <summary>
        /// Name, with extension, of the music track currently playing, or null when none. Play and
        /// fade-in set it, stop and fade-out clear it, and effects read it to decide what to duck.
        /// </summary>
        string _currentPlayingMusicName = null;

        public AndroidAudioPlayer(AudioManager manager)
        {
            this._manager = manager;
            // Creates the native effect pool with a size of 2 before any effect is loaded or
            // played.
            AndroidNativeAudio.makePool(2);
        }

        public void PlayFile(string soundName)
        {
            this._manager.StartCoroutine(PlayFileAsync(soundName));
        }

        /// <summary>
        /// Resolves the effect's handle, ducks any current music, then plays the effect. It runs as
        /// a coroutine so it can wait for an asynchronous first load.
        /// </summary>
        IEnumerator PlayFileAsync(string soundName)
        {
            // Defaults to WAV: 'click' becomes 'click.wav', while 'click.mp3' is left as it is.
            if (!soundName.Contains("."))
            {
                soundName += ".wav";
            }

            {
                int? handleToPlay = null;
                // The callback runs at once for a cached handle or later when the load finishes;
                // until then the nullable stays empty.
                GetFileHandle(soundName, (handle) => handleToPlay = handle);

                // Waits frame by frame until the handle arrives, so the Value read below is always
                // set.
                yield return new WaitWhile(() => !handleToPlay.HasValue);

                if (this._currentPlayingMusicName != null)
                {
                    // Ducks the music from 0.75 to 0.1875, a quarter of the default, over half a
                    // second.
                    FadeStreamingFile(this._currentPlayingMusicName, 0.75f, 0.1875f, 0.5f);
                    // After the effect's configured duration, fades music back up to 0.75. The
                    // lambda reads _currentPlayingMusicName when it runs, so it restores whichever
                    // track is current then; if none is, Fade logs a warning and returns.
                    _manager.StartCoroutine(InvokeWhenFinishedPlaying(soundName, () => FadeStreamingFile(this._currentPlayingMusicName, 0.1875f, 0.75f, 0.5f)));
                }

                AndroidNativeAudio.play(handleToPlay.Value, 1f, -1f, 1, 0, 1f);
            }

        }

        /// <summary>
        /// Waits for the duration AudioManager gives for the name, which is its configured value or
        /// 2 seconds when unknown, then calls the handler.
        /// </summary>
        IEnumerator InvokeWhenFinishedPlaying(string soundName, System.Action handler)
        {
            yield return new WaitForSeconds(this._manager.GetClipDuration(soundName));

            handler();
        }

        public void StopFile(string soundName)
        {
            if (!soundName.Contains("."))
            {
                soundName += ".wav";
            }

            // An effect that was never played is loaded here first, just so its new handle can be
            // stopped.
            GetFileHandle(soundName, (handle) =>
            {
                AndroidNativeAudio.stop(handle);
            });
        }

        /// <summary>
        /// Hands a cached handle to fileHandler synchronously. Otherwise it loads
        /// 'NativeAudio/&lt;name&gt;' and caches the handle before calling fileHandler from the
        /// load callback. Cache keys include the extension.
        /// </summary>
        void GetFileHandle(string soundName, System.Action<int> fileHandler)
        {
            int handle = -1;
            if (_nativeFileHandles.TryGetValue(soundName, out handle))
            {
                fileHandler(handle);
            }
            else
            {
                AndroidNativeAudio.load("NativeAudio/" + soundName, false, (newHandle) =>
                {
                    _nativeFileHandles[soundName] = newHandle;
                    fileHandler(newHandle);
                });
            }
        }

        public void PlayStreamingFile(string soundName)
        {
            if (!soundName.Contains("."))
            {
                soundName += ".ogg";
            }

            GetStreamingFileHandle(soundName, (handle) =>
            {
                // Calling again for a track that is already playing leaves its volume and state as
                // they are.
                if (ANAMusic.isPlaying(handle))
                {
                    //already playing
                }
                else
                {
                    // Records the track before starting it so effects know what to duck; volume is
                    // reset to the 0.75 default on each start.
                    this._currentPlayingMusicName = soundName;
                    ANAMusic.setVolume(handle, AudioManager.DefaultStreamingVolume);
                    ANAMusic.play(handle);
                    ANAMusic.setLooping(handle, true);
                }
            });
        }

        public void StopStreamingFile(string soundName)
        {
            if (!soundName.Contains("."))
            {
                soundName += ".ogg";
            }

            GetStreamingFileHandle(soundName, (handle) =>
            {
                if (ANAMusic.isPlaying(handle))
                {
                    // Pauses instead of stopping, and forgets the track as current only if it was
                    // playing.
                    ANAMusic.pause(handle);
                    this._currentPlayingMusicName = null;
                }
            });
        }

        public void FadeStreamingFile(string soundName, float fromVolume, float toVolume, float durationSeconds)
        {
            this._manager.StartCoroutine(Fade(soundName, fromVolume, toVolume, durationSeconds));
        }
        
        /// <summary>
        /// Moves a track's volume from fromVolume to toVolume over durationSeconds, one step per
        /// frame. Only tracks whose handle is already cached can be faded; an unknown name logs a
        /// warning instead of being loaded.
        /// </summary>
        private IEnumerator Fade(string soundName, float fromVolume, float toVolume, float durationSeconds)
        {
            if (soundName == null)
            {
                Debug.LogWarning("Ignoring request to fade null soundName");
                yield break;
            }

            if (this._nativeMusicFileHandles == null)
            {
                Debug.LogWarning("Ignoring attempt to fade sound before sounds are initialized");
                yield break;
            }

            if (!string.IsNullOrEmpty(soundName) && !soundName.Contains("."))
            {
                soundName += ".ogg";
            }

            int handle = 0;

            if (this._nativeMusicFileHandles.TryGetValue(soundName, out handle))
            {
                // A fade upward past 0.1 restarts a paused track, looping, when music is enabled,
                // so a fade-in can bring back music that a fade-out paused.
                if (toVolume > 0.1f && !ANAMusic.isPlaying(handle) && AppConfig.IsMusicEnabled)
                {
                    this._currentPlayingMusicName = soundName;
                    ANAMusic.play(handle);
                    ANAMusic.setLooping(handle, true);
                }

                ANAMusic.setVolume(handle, fromVolume);
                var start = Time.time;
                var end = Time.time + durationSeconds;
                // t runs from 0 toward 1. For example, fading 0.75 to 0.1875 over 0.5 s, a frame
                // 0.25 s in gives t = 0.5 and a volume of about 0.47.
                while (Time.time <= end)
                {
                    var t = (Time.time - start) / durationSeconds;
                    ANAMusic.setVolume(handle, Mathf.Lerp(fromVolume, toVolume, t));

                    yield return null;
                }

                // Below 0.01 counts as silence, so the track is paused and stops being current.
                // Otherwise the exact target is set, because the last loop frame may have ended
                // short of t = 1.
                if (toVolume < 0.01f)
                {
                    ANAMusic.pause(handle);
                    this._currentPlayingMusicName = null;

                }
                else
                {
                    ANAMusic.setVolume(handle, toVolume);
                }
            }
            else
            {
                Debug.LogWarning("Failed to find audio clip named [" + soundName + "] to fade");
            }
        }

        void GetStreamingFileHandle(string soundName, System.Action<int> fileHandler)
        {
            int handle = -1;
            if (_nativeMusicFileHandles.TryGetValue(soundName, out handle))
            {
                fileHandler(handle);
            }
            else
            {
                var fileName = "NativeAudio/" + soundName;
                ANAMusic.load(fileName, false, true, (newHandle) =>
                {
                    _nativeMusicFileHandles[soundName] = newHandle;
                    fileHandler(newHandle);
                });
            }
        }
    }
}
