namespace Dice.Client
{
    /// <summary>
    /// Plays the game's sound effects and streamed music for AudioManager.
    /// </summary>
    public interface IAudioPlayer
    {
        void PlayFile(string soundName);
        void StopFile(string soundName);
        void PlayStreamingFile(string soundName);
        void StopStreamingFile(string soundName);
        void FadeStreamingFile(string soundName, float fromVolume, float toVolume, float durationSeconds);
    }
}
