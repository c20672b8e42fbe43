/*
 * A sound to play, set up by AudioController.Play(...): group (FX by default), volume, endless
 * loop, or a count of plays with a delay before the first and a pause between them.
 * Start plays it unless its group is muted; Wait plays it and yields for the clip's length.
 */
using System.Collections;
using UnityEngine;

namespace OBTAVEL.Audio {
	public class SoundBuilder {
		readonly AudioClip clip;
		StreamGroup group = StreamGroup.FX;
		float volume = 1f;
		bool loop;
		int loops = 1;
		float delay;
		float interval;

		public SoundBuilder(AudioClip clip) {
			this.clip = clip;
		}

		public SoundBuilder Group(StreamGroup group) { this.group = group; return this; }

		public SoundBuilder Volume(float volume) { this.volume = volume; return this; }

		public SoundBuilder Loop(bool loop) { this.loop = loop; return this; }

		public SoundBuilder Loops(int loops) { this.loops = loops; return this; }

		public SoundBuilder Intervals(float delay, float interval) {
			this.delay = delay;
			this.interval = interval;
			return this;
		}

		public PlayingSound Start() {
			GroupSettings settings = AudioControllerBase.GetGroup(group);
			if (settings.IsMuted()) { return PlayingSound.Empty; }
			AudioController controller = ServiceContainer.Get<AudioController>();
			AudioSource source = controller.gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume * settings.Volume;
			source.loop = loop;
			controller.StartCoroutine(Run(source));
			return new PlayingSound(source);
		}

		public WaitForSeconds Wait() {
			Start();
			return new WaitForSeconds(clip.length);
		}

		IEnumerator Run(AudioSource source) {
			if (delay > 0) { yield return new WaitForSeconds(delay); }
			for (int i = 0; i < loops; i++) {
				if (i > 0) { yield return new WaitForSeconds(interval); }
				if (source == null) { yield break; }
				source.Play();
				if (loop) { yield break; }
				yield return new WaitForSeconds(clip.length);
			}
			if (source != null) { Object.Destroy(source); }
		}
	}
}
