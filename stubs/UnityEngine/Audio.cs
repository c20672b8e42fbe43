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
        public float volume = 1;
        public bool loop, playOnAwake = true;
        static void Sound(AudioClip c, float vol) { if (c != null && vol > 0) Host.Print("sound: " + c.name); }
        // Playing prints the clip's name, unless the source is inactive or silent (volume 0).
        public void Play() { if (live) Sound(clip, volume); }
        public void Stop() { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => Sound(c, 1);
        internal override void Enabled(bool on) { if (on && playOnAwake) Play(); }
    }
}
