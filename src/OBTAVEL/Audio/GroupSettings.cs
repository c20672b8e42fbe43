/*
 * Settings of one stream group: mute (kept in PlayerPrefs under "<GROUP>Muted", e.g. "MUSICMuted"),
 * volume and solo.
 */
using UnityEngine;

namespace OBTAVEL.Audio {
	public class GroupSettings {
		public readonly StreamGroup group;
		public float Volume = 1f;
		public bool Solo;

		public GroupSettings(StreamGroup group) {
			this.group = group;
		}

		public bool IsMusicLike() {
			return group == StreamGroup.MUSIC;
		}

		public bool IsMuted() {
			return PlayerPrefs.GetInt(group + "Muted", 0) == 1;
		}

		public void Mute(bool mute) {
			PlayerPrefs.SetInt(group + "Muted", mute ? 1 : 0);
			NextFrameCall.SavePrefs();
		}
	}
}
