/*
 * Implements IAudioPlayer with Unity AudioSources: one 2D source for effects and one streaming
 * source for music. Clips are found by asset name in a dictionary built at construction. Playing
 * an effect ducks the music and schedules it to fade back after the clip's length, using
 * coroutines started on the AudioManager. Fades run per frame on the streaming source and stop it
 * when the target is near zero. Names that match no clip log a warning and do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Dice.Client
{
    public class AudioPlayer : IAudioPlayer
    {
        AudioSource _2dSource;
        AudioSource _streamingSource;
        Dictionary<string, AudioClip> _clipsByName = new Dictionary<string, AudioClip>();
        AudioManager _manager;

        public AudioPlayer(AudioManager manager, AudioSource source2d, AudioSource streamingSource, AudioClip[] clips)
        {
            this._manager = manager;
            this._2dSource = source2d;
            this._streamingSource = streamingSource;

            // Null entries are skipped, and a later clip with the same name replaces an earlier
            // one.
            foreach (var clip in clips)
            {
                if (clip != null)
                {
                    this._clipsByName[clip.name] = clip;
                }
            }
        }

        public void PlayFile(string soundName)
        {
            var fadedOutStreaming = false;
            // Music is ducked from 0.75 to 0.1875 over half a second only if something is
            // streaming, and the flag makes the restore run only in that case.
            if (this._streamingSource.isPlaying)
            {
                FadeStreamingFile(this._streamingSource.clip.name, AudioManager.DefaultStreamingVolume, 0.75f * 0.25f, 0.5f);
                fadedOutStreaming = true;
            }

            Play(soundName, this._2dSource, () => 
            {
                if (fadedOutStreaming)
                {
                    // Uses the streaming source's clip at completion time, so it restores whatever
                    // music is loaded then.
                    FadeStreamingFile(this._streamingSource.clip.name, 0.75f * 0.25f, AudioManager.DefaultStreamingVolume, 0.5f);
                }
            });
        }

        public void StopFile(string soundName)
        {
            Stop(soundName, this._2dSource);
        }

        public void PlayStreamingFile(string soundName)
        {
            Play(soundName, this._streamingSource);
        }

        public void StopStreamingFile(string soundName)
        {
            Stop(soundName, this._streamingSource);
        }

        public void FadeStreamingFile(string soundName, float fromVolume, float toVolume, float fadeDurationSeconds)
        {
            this._manager.StartCoroutine(Fade(soundName, fromVolume, toVolume, fadeDurationSeconds));
        }

        IEnumerator Fade(string soundName, float fromVolume, float toVolume, float fadeDurationSeconds)
        {
            AudioClip clip = null;

            // Only clips known by name can be faded.
            if (this._clipsByName.TryGetValue(soundName, out clip))
            {
                if (AppConfig.IsMusicEnabled && toVolume > 0.01f)
                {
                    // A fade above 0.01 starts the clip on the streaming source when music is
                    // enabled and that clip isn't already playing, replacing any other music.
                    if (this._streamingSource.clip != clip || !this._streamingSource.isPlaying)
                    {
                        PlayStreamingFile(soundName);
                    }
                }
                    

                // The fade runs only while the streaming source is playing this clip, so a fade-in
                // of a track that isn't playing and wasn't started above does nothing.
                if (this._streamingSource.clip != null && this._streamingSource.clip.name == clip.name && this._streamingSource.isPlaying)
                {
                    this._streamingSource.volume = fromVolume;
                    var start = Time.time;
                    var end = Time.time + fadeDurationSeconds;
                    while (Time.time <= end)
                    {
                        var t = (Time.time - start) / fadeDurationSeconds;
                        this._streamingSource.volume = Mathf.Lerp(fromVolume, toVolume, t);

                        yield return null;
                    }

                    // A near-zero target stops the source outright. Otherwise the exact target is
                    // set, because the last loop frame can stop short of t = 1.
                    if (toVolume < 0.01f)
                    {
                        this._streamingSource.Stop();
                    }
                    else
                    {
                        this._streamingSource.volume = toVolume;
                    }
                }
            }
            else
            {
                Debug.LogWarning("Failed to find audo clip named [" + soundName + "] to fade");
            }
        }

        /// <summary>
        /// Replaces the source's clip and plays it, cutting off anything the source was playing.
        /// onComplete fires after clip.length seconds in scaled time, the time WaitForSeconds uses.
        /// </summary>
        void Play(string soundName, AudioSource source, System.Action onComplete = null)
        {
            AudioClip clip = null;

            if (this._clipsByName.TryGetValue(soundName, out clip))
            {
                source.clip = clip;
                source.Play();

                if (onComplete != null)
                {
                    this._manager.StartCoroutine(CallLater(clip.length, onComplete));
                }
            }
            else
            {
                Debug.LogWarning("Failed to find audo clip named [" + soundName + "] to play");
            }
        }

        void Stop(string soundName, AudioSource source)
        {
            AudioClip clip = null;

            if (this._clipsByName.TryGetValue(soundName, out clip))
            {
                // Stops only when the source is playing this clip, so stopping a name that has
                // since been replaced leaves the newer sound running.
                if (source.clip != null && source.clip.name == clip.name && source.isPlaying)
                {
                    source.Stop();
                }
            }
            else
            {
                Debug.LogWarning("Failed to find audo clip named [" + soundName + "] to stop");
            }
        }

        IEnumerator CallLater(float seconds, System.Action handler)
        {
            yield return new WaitForSeconds(seconds);

            handler();
        }
    }
}
