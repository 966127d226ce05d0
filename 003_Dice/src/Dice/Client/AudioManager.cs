/*
 * MonoBehaviour front end for game audio: it checks the audio and music settings and forwards
 * effect and music calls to an IAudioPlayer, which Awake sets to an AndroidAudioPlayer. Start
 * registers the component as a shared service, starts the configured background music and links
 * music to the ad manager's incentivized-ad events. Effect durations come from the serialized
 * _clipInfos list, which the player uses to time music ducking. The fade helpers move music
 * between silence and the 0.75 default over one second.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using TorneVik.Common;

namespace Dice.Client
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Volume that music plays at, and returns to after ducking or fading in.
        /// </summary>
        public const float DefaultStreamingVolume = 0.75f;

        [SerializeField]
        AudioClip[] _clips;

        IAudioPlayer _player;

        /// <summary>
        /// Track started in Start and used as the default background music; when empty, neither
        /// happens.
        /// </summary>
        [SerializeField]
        string _streamOnAwake;

        [SerializeField]
        AudioSource _2dAudioSource;

        [SerializeField]
        AudioSource _streamingAudioSource;

        /// <summary>
        /// Per-clip durations, looked up by name in GetClipDuration.
        /// </summary>
        [SerializeField]
        GameAudioClip[] _clipInfos;

        private void Awake()
        {
            this._player = new AndroidAudioPlayer(this);
        }
        
        /// <summary>
        /// Drops everything from the first dot, so 'roll.wav' matches an entry named 'roll'. A name
        /// with no entry falls back to 2 seconds.
        /// </summary>
        public float GetClipDuration(string clipName)
        {
            var duration = 2f;

            if (clipName.Contains("."))
            {
                clipName = clipName.Substring(0, clipName.IndexOf(".", System.StringComparison.Ordinal));
            }

            var clip = _clipInfos.FirstOrDefault(x => x.name == clipName);
            if (clip != null)
            {
                duration = clip.durationSeconds;
            }

            return duration;
        }

        private void Start()
        {
            CommonServiceFactory.Register(this);

            if (!string.IsNullOrEmpty(this._streamOnAwake))
            {
                PlayStreaming(this._streamOnAwake);
            }


            // After a rewarded ad finishes, music fades back in unless music is off or the game
            // board is the current root view.
            Cymetec.CymetecPlatform.Instance.AdsManager.OnIncentivizedFinished += () =>
            {
                if (AppConfig.IsMusicEnabled && !(CommonServiceFactory.GetService<RootViewStack>().Current is BaseGameBoardViewModel))
                {
                    this.FadeInStreaming(DefaultBackgroundStreamingSound);
                }
            };

            // Music fades out while a rewarded ad is shown, and the player halts it at the end of
            // the fade.
            Cymetec.CymetecPlatform.Instance.AdsManager.OnIncentivizedShown += () =>
            {
                this.FadeOutStreaming(DefaultBackgroundStreamingSound);
            };

            // A failed show is treated like a finished ad: music fades back in under the same
            // conditions.
            Cymetec.CymetecPlatform.Instance.AdsManager.OnIncentivizedShowFailed += (reason) =>
            {
                if (AppConfig.IsMusicEnabled && !(CommonServiceFactory.GetService<RootViewStack>().Current is BaseGameBoardViewModel))
                {
                    this.FadeInStreaming(DefaultBackgroundStreamingSound);
                }
            };
        }

        public string DefaultBackgroundStreamingSound
        {
            get
            {
                return this._streamOnAwake;
            }
        }

        /// <summary>
        /// Effects are dropped when audio is disabled. A positive delay goes through a coroutine
        /// only while the object is active in the hierarchy, because Unity can't start coroutines
        /// on an inactive object; otherwise the effect plays at once.
        /// </summary>
        public void Play(string soundName, int delayInSeconds = 0)
        {
            if(AppConfig.IsAudioEnabled)
            {
                if (delayInSeconds > 0 && this.gameObject.activeInHierarchy)
                {
                    StartCoroutine(FireDelayed(soundName, delayInSeconds));
                }
                else
                {
                    this._player.PlayFile(soundName);
                }
            }
        }

        /// <summary>
        /// Stopping skips the settings check, so sounds can be stopped even when audio is disabled.
        /// </summary>
        public void Stop(string soundName)
        {
            this._player.StopFile(soundName);
        }

        public void PlayStreaming(string soundName)
        {
            if (AppConfig.IsMusicEnabled)
            {
                this._player.PlayStreamingFile(soundName);
            }
            else
            {
                Debug.LogWarning("Music not enabled");
            }
        }

        public void StopStreaming(string soundName)
        {
            this._player.StopStreamingFile(soundName);
        }

        /// <summary>
        /// Fades from 0.75 to silence over one second, after which the player halts the track.
        /// </summary>
        public void FadeOutStreaming(string soundName)
        {
            this._player.FadeStreamingFile(soundName, AudioManager.DefaultStreamingVolume, 0f, 1f);
        }

        /// <summary>
        /// Fades from silence to 0.75 over one second; the player starts the track first if it
        /// isn't playing and music is enabled.
        /// </summary>
        public void FadeInStreaming(string soundName)
        {
            this._player.FadeStreamingFile(soundName, 0f, AudioManager.DefaultStreamingVolume, 1f);
        }

        public void StartDefaultStreaming()
        {
            if (!string.IsNullOrEmpty(this._streamOnAwake))
            {
                PlayStreaming(this._streamOnAwake);
            }
        }

        /// <summary>
        /// Do not use unless you have a VERY good reason. Menu music is mostly on always.
        /// </summary>
        public void StopDefaultStreaming()
        {
            if (!string.IsNullOrEmpty(this._streamOnAwake))
            {
                StopStreaming(this._streamOnAwake);
            }
        }

        /// <summary>
        /// The delay arrives from Play as whole seconds and is widened to float here.
        /// </summary>
        private IEnumerator FireDelayed(string soundName, float delayInSeconds)
        {
            yield return new WaitForSeconds(delayInSeconds);

            this._player.PlayFile(soundName);
        }
    }
}
