// Stand-in for Unity's UnityEngine.AudioSource: keeps what would play (clips are silent placeholders).
namespace UnityEngine
{
    /// <summary>Plays a clip; here it only remembers the clip, the loop flag and whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>A one-shot sound; it does not touch <see cref="clip"/>.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
