// Stands in for the Android Native Audio plugin (AndroidNativeAudio for effects, ANAMusic for music):
// there is no audio device here, so sounds load as handles and play silently.
using System;

public static class AndroidNativeAudio
{
    static int _nextHandle;

    public static void makePool(int streams)
    {
    }

    public static void load(string path, bool usePersistentDataPath, Action<int> onLoaded)
    {
        onLoaded(++_nextHandle);
    }

    public static int play(int handle, float leftVolume, float rightVolume, int priority, int loop, float rate)
    {
        return handle;
    }

    public static void stop(int streamId)
    {
    }
}

public static class ANAMusic
{
    static int _nextHandle;

    public static void load(string path, bool usePersistentDataPath, bool loadAsynchronously, Action<int> onLoaded)
    {
        onLoaded(++_nextHandle);
    }

    public static void play(int handle)
    {
    }

    public static void pause(int handle)
    {
    }

    public static bool isPlaying(int handle)
    {
        return false;
    }

    public static void setVolume(int handle, float volume)
    {
    }

    public static void setLooping(int handle, bool looping)
    {
    }
}
