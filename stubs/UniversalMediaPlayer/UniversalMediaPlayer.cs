// Stand-in for UniversalMediaPlayer (UMP), the asset-store video player the room plays its live
// stream with. It keeps the path, loop and volume it is given and whether it was told to play;
// it plays nothing.
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
    public string Path { get; set; }

    public bool Loop { get; set; }

    public float Volume { get; set; }

    public bool IsPlaying { get; private set; }

    public void Play()
    {
        IsPlaying = true;
    }

    public void Stop()
    {
        IsPlaying = false;
    }
}
