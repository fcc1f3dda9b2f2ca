using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays the added sounds, each with its own AudioSource on the manager's object.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager instance;

        private readonly List<SoundClip> sounds = new List<SoundClip>();

        /// <summary>
        /// The one manager, made again when its object was destroyed with the scene.
        /// </summary>
        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return instance;
        }

        /// <summary>
        /// Stops and forgets every added sound.
        /// </summary>
        public static void reset()
        {
            if (instance == null)
            {
                return;
            }
            foreach (SoundClip sound in instance.sounds)
            {
                sound.source.Stop();
                Destroy(sound.source);
            }
            instance.sounds.Clear();
        }

        /// <summary>
        /// type names the group (SoundTypes); every group plays the same way.
        /// </summary>
        public SoundClip addSound(AudioClip clip, string type)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            SoundClip sound = new SoundClip(this, source);
            sounds.Add(sound);
            return sound;
        }

        public List<SoundClip> addSounds(AudioClip[] clips, string type)
        {
            List<SoundClip> added = new List<SoundClip>();
            foreach (AudioClip clip in clips)
            {
                added.Add(addSound(clip, type));
            }
            return added;
        }

        /// <summary>
        /// Plays the sound from its start, stopping it first if it was playing.
        /// </summary>
        public AudibleSound Play(SoundClip sound)
        {
            sound.source.Stop();
            sound.source.Play();
            return new AudibleSound(sound.source);
        }

        public bool IsPlaying(SoundClip sound)
        {
            return sound.source.isPlaying;
        }

        public void StopAll()
        {
            foreach (SoundClip sound in sounds)
            {
                sound.source.Stop();
            }
        }
    }
}
