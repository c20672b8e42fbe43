// Stand-in for the Unity engine: AudioSource and AudioClip. Playing an audible clip prints "sound: <clip name>".
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples, channels = 1, frequency = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] double startTime = double.NaN;
        [NonSerialized] AudioClip playing;

        // Playing until the clip's length has passed (or until stopped, when looping); an inactive source is silent.
        public bool isPlaying => live && playing != null && (loop || Engine.time < startTime + playing.length - 1e-4);
        public float time => isPlaying ? (float)((Engine.time - startTime) % Math.Max(playing.length, 1e-3f)) : 0;

        internal static void Sound(AudioClip c, float vol, bool muted) { if (c != null && !muted && vol > 0) Host.Print("sound: " + c.name); }
        public void Play()
        {
            if (clip == null || !live) return;
            playing = clip; startTime = Engine.time;
            Sound(clip, volume, mute);
        }
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { if (live) Sound(c, volume * volumeScale, mute); }
        public void Stop() => playing = null;
        public void Pause() => playing = null;
        public void UnPause() { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float vol = 1) => Sound(c, vol, false);
        internal override void Enabled(bool on) { if (on && playOnAwake) Play(); if (!on) Stop(); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }
}
