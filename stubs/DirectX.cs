// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback.Audio, the mp3 player (a sound device).
// It keeps the player's state and plays nothing.
namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio
    {
        public Audio(string fileName, bool autoRun) { Playing = autoRun; }
        public bool Playing { get; private set; }
        public int Volume { get; set; }
        public void Play() { Playing = true; }
        public void Pause() { Playing = false; }
        public void Stop() { Playing = false; }
        public void Dispose() { }
    }
}
