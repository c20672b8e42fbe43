/*
 * A sound started by AudioController; Stop ends it. Empty (the default) plays nothing.
 */
using UnityEngine;

namespace OBTAVEL.Audio {
	public struct PlayingSound {
		public static readonly PlayingSound Empty = new PlayingSound();
		readonly AudioSource source;

		public PlayingSound(AudioSource source) {
			this.source = source;
		}

		public void Stop() {
			if (source != null) {
				source.Stop();
				Object.Destroy(source);
			}
		}
	}
}
