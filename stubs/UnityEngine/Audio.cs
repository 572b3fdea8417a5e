// Engine stand-in, not Unity: audio sources that only keep their state (no sound is made), clips
// with a name and length, the listener's pause, particle systems and sprites as blank placeholders.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;
        float startedAt;

        /// <summary>True while playing; a clip that does not loop plays for its length.</summary>
        public bool isPlaying => playing && (loop || clip == null || Host.clock - startedAt < clip.length);

        public void Play() { playing = true; startedAt = Host.clock; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.Audio
{
    using System.Collections.Generic;

    /// <summary>A mixer holding the float parameters it exposes.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public AudioMixer(params (string name, float value)[] parameters)
        {
            foreach ((string n, float v) in parameters) exposed[n] = v;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }
    }
}
