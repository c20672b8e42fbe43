// Stand-in for the Unity engine: AudioSource and AudioClip. Playing an audible clip prints "sound: <clip name>".
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float _volume = 1;
        bool looping;
        // A looping source that plays silently is heard (printed) once its volume rises above 0.
        public float volume { get => _volume; set { if (looping && live && _volume <= 0 && !Engine.building) Sound(clip, value); _volume = value; } }
        public bool loop, playOnAwake = true;
        static void Sound(AudioClip c, float vol) { if (c != null && vol > 0) Host.Print("sound: " + c.name); }
        // Playing prints the clip's name, unless the source is inactive or silent (volume 0).
        public void Play() { looping = loop; if (live) Sound(clip, volume); }
        public void Stop() { looping = false; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => Sound(c, 1);
        internal override void Enabled(bool on) { if (on && playOnAwake) Play(); }
    }
}
