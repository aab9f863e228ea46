using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Short sounds from Resources "Audio/Tone/", and one looping music track from "Audio/Music/".
    /// </summary>
    public class AudioManager
    {
        public static AudioManager Instance
        {
            get { return Singleton<AudioManager>.Instance; }
        }

        private AudioSource toneSource;
        private AudioSource musicSource;

        public void PlayTone(string toneName)
        {
            GetSources();
            toneSource.PlayOneShot(Resources.Load<AudioClip>("Audio/Tone/" + toneName));
        }

        /// <summary>
        /// Replaces the current track, if any, and loops the new one.
        /// </summary>
        public void PlayMusic(string musicName)
        {
            GetSources();
            musicSource.clip = Resources.Load<AudioClip>("Audio/Music/" + musicName);
            musicSource.loop = true;
            musicSource.Play();
        }

        public void StopMusic()
        {
            GetSources();
            musicSource.Stop();
        }

        /// <summary>
        /// The sources sit on an object kept across scenes, made again after it was destroyed.
        /// </summary>
        private void GetSources()
        {
            if (musicSource == null)
            {
                GameObject go = new GameObject("AudioManager");
                Object.DontDestroyOnLoad(go);
                toneSource = go.AddComponent<AudioSource>();
                musicSource = go.AddComponent<AudioSource>();
            }
        }
    }
}
