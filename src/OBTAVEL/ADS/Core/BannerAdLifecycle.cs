/*
 * Shows a banner while its object is enabled (if visible, at position) and hides it when disabled.
 * OverrideSettings puts the visibility (null: its own) and the position (UNDEFINED: its own) above
 * these settings, e.g. while the hidden panel is open.
 */
using UnityEngine;

namespace OBTAVEL.ADS.Core {
	public abstract class BannerAdLifecycle : MonoBehaviour {
		public bool visible = true;
		public bool use_home_ads;
		public AdPosition position = AdPosition.Bottom;
		bool? override_visible;
		AdPosition override_position = AdPosition.UNDEFINED;

		public void OverrideSettings(bool? visible, AdPosition position) {
			override_visible = visible;
			override_position = position;
			Apply();
		}

		void OnEnable() {
			Apply();
		}

		void OnDisable() {
			Hide();
		}

		void Apply() {
			if (override_visible ?? visible) {
				Refresh(override_position != AdPosition.UNDEFINED ? override_position : position);
				Show(use_home_ads);
			} else {
				Hide();
			}
		}

		protected abstract void Show(bool use_home_ads);
		protected abstract void Hide();
		protected abstract void Refresh(AdPosition pos);
	}
}
