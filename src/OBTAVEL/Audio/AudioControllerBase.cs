/*
 * Plays clips, given or found by name in Resources, through AudioSources on the kept service
 * object (see SoundBuilder); keeps the settings of each stream group.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio {
	public class AudioControllerBase : MonoBehaviour {
		static readonly Dictionary<StreamGroup, GroupSettings> groups = new Dictionary<StreamGroup, GroupSettings>();

		public static GroupSettings GetGroup(StreamGroup group) {
			if (!groups.TryGetValue(group, out GroupSettings settings)) {
				groups[group] = settings = new GroupSettings(group);
			}
			return settings;
		}

		public static SoundBuilder Play(AudioClip clip) {
			return new SoundBuilder(clip);
		}

		public static SoundBuilder Play(string name) {
			return new SoundBuilder(Resources.Load<AudioClip>(name));
		}

		///<summary>Plays the clip and returns its length in seconds</summary>
		public static float PlaySound(AudioClip clip, StreamGroup group = StreamGroup.FX, float volume = 1f, bool loop = false) {
			Play(clip).Group(group).Volume(volume).Loop(loop).Start();
			return clip.length;
		}

		public static float PlaySound(string name, StreamGroup group = StreamGroup.FX, float volume = 1f, bool loop = false) {
			return PlaySound(Resources.Load<AudioClip>(name), group, volume, loop);
		}

		public static WaitForSeconds PlayVoice(string name, float volume, bool loop) {
			return Play(name).Group(StreamGroup.VOICE).Volume(volume).Loop(loop).Wait();
		}
	}
}
