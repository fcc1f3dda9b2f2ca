using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// A clip added to the SoundManager.
    /// </summary>
    public class SoundClip
    {
        private readonly SoundManager manager;
        internal readonly AudioSource source;

        internal SoundClip(SoundManager manager, AudioSource source)
        {
            this.manager = manager;
            this.source = source;
        }

        /// <summary>
        /// The clip's length in seconds.
        /// </summary>
        public float Length
        {
            get { return source.clip.length; }
        }

        public AudibleSound Play()
        {
            return manager.Play(this);
        }
    }

    /// <summary>
    /// A sound that was played.
    /// </summary>
    public class AudibleSound
    {
        private readonly AudioSource source;

        internal AudibleSound(AudioSource source)
        {
            this.source = source;
        }

        public void Stop()
        {
            source.Stop();
        }
    }
}
