// Stand-in for Unity's renderers, animator, particles and audio. Nothing is drawn: renderers keep
// their values, the animator keeps the state last played, a particle system lives for its
// duration, and an AudioSource writes "Sound: <clip name>" when it plays (this host's speaker).
// Not Unity's code.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public bool flipY;
    }

    public class Animator : Behaviour
    {
        [SerializeField] string state;

        public void Play(string stateName) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        /// <summary>Seconds it plays for once its object is active (set by the scene).</summary>
        public float duration = 1;
        float startTime = float.NegativeInfinity;

        internal override void OnWake() => startTime = Time.time;

        public bool IsAlive() => Time.time < startTime + duration;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying => clip != null && Time.time < playedAt + clip.length;

        public void Play()
        {
            playedAt = Time.time;
            Host.Output.WriteLine("Sound: " + clip.name);
        }

        public void Stop() => playedAt = float.NegativeInfinity;
    }
}
