// Stand-in for the Unity engine: audio, Animator and ParticleSystem as plain state (no sound, no animation).
namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0 }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public void Play() { }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public sealed class ParticleSystem : Component
    {
        bool playing;

        public bool isEmitting { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }
}
