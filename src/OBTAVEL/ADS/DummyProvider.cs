using System;
using UnityEngine;

namespace OBTAVEL.ADS {
	/// <summary>
	/// An empty menu path keeps the component out of Unity's Add Component menu; instances come
	/// from Create.
	/// </summary>
	[AddComponentMenu("")]
	public class DummyProvider : MonoBehaviour, IAdProvider {
		/// <summary>
		/// rewarded_ready is independent of ads_enabled: DisableAds leaves it set, and
		/// ShowRewardedAd ignores ads_enabled.
		/// </summary>
		public bool rewarded_ready;
		public bool rewarded_visible;
		public bool interstitial_visible;
		public bool banner_visible;
		public bool native_visible;
		protected AdSize banner_size = AdSize.Standard_banner_320x50;
		protected AdSize native_size = AdSize.Native_banner_minimal_320x80;
		public AdPosition banner_position = AdPosition.Bottom;
		public AdPosition native_position = AdPosition.Bottom;
		public bool ads_enabled = true;
		public event Action<AdNetwork, bool> OnBannerEvent;
		public event Action<string, bool> OnMessageLogged;

		readonly string[] necessary_params = new string[0];

		public void OnGUI() {
			if (Application.isEditor) {
				if (banner_visible) { AdUtils.DrawBannerRectGUI(banner_size, banner_position, 0f, default(Color), "BANNER_AD "); }
				if (native_visible) { AdUtils.DrawBannerRectGUI(native_size, native_position, 0f, default(Color), "NATIVE_AD "); }

				// The interstitial is one full-screen button; the flag is cleared before the close
				// event so the button is not drawn on later frames.
				if (interstitial_visible && GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Close\n\ninterstitial")) {
					interstitial_visible = false;
					InterstitialClosed();
				}
				if (rewarded_visible) {
					// The rewarded overlay is split into halves: the top one closes without a
					// reward, and the bottom one raises completion before closing so listeners see
					// the reward before the close.
					if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height * 0.5f), "Close\n\nrewarded")) {
						rewarded_visible = false;
						RewardedClosed();
					}
					if (GUI.Button(new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.5f), "Complete\n\nrewarded")) {
						rewarded_visible = false;
						RewardedComplete();
						RewardedClosed();
					}
				}
			}
		}

		/// <summary>
		/// Returns null outside the editor; in the editor the component is added through
		/// ServiceContainer.AddComponent.
		/// </summary>
		public static DummyProvider Create() {
			if (Application.isEditor) {
				return ServiceContainer.AddComponent<DummyProvider>();
			}
			return null;
		}

		public override string ToString() {
			return GetNetworkType().ToString();
		}

		protected void LogMessage(string message, bool error = false) {
			OnMessageLogged?.Invoke(GetType().ToString() + " " + message, error);
		}

		public void DisableAds() {
			// Hides banner and native at once but raises no readiness event and leaves
			// rewarded_ready as it is.
			banner_visible = native_visible = ads_enabled = false;
		}
		
		public void EnableAds() {
			// Raising both readiness events lets a subscriber such as AdsManager rerun its banner
			// and native selection now that IsAdLoaded reports true again.
			ads_enabled = true;
			OnBannerReadyChanged?.Invoke();
			OnNativeReadyChanged?.Invoke();
		}

		public virtual AdNetwork GetNetworkType() {
			return AdNetwork.Home;
		}

		public virtual string[] GetNecessaryParams() {
			return necessary_params;
		}

		public virtual void SetRequestInterval(float interval) {
		}

		public void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings) {
			this.ads_enabled = ads_enabled;
			LogMessage($"Initializing with ads_enabled={this.ads_enabled}, tagged_for_children={children_tagged}, is_designed_for_families={for_families}, non_personalized={non_personalized}");
			// Interstitial, banner and native availability follow ads_enabled, while rewarded is
			// marked ready and announced as available regardless.
			OnBannerEvent?.Invoke(GetNetworkType(), ads_enabled);
			OnNativeEvent?.Invoke(GetNetworkType(), ads_enabled);
			rewarded_ready = true;
			OnRewardedEvent?.Invoke(GetNetworkType(), true);
			OnInterstitialEvent?.Invoke(GetNetworkType(), ads_enabled);
		}
		
		/// <summary>
		/// Rewarded readiness comes from rewarded_ready; every other type counts as loaded whenever
		/// ads are enabled.
		/// </summary>
		public bool IsAdLoaded(AdType type) {
			if (type == AdType.Rewarded) {
				return rewarded_ready;
			}
			return ads_enabled;
		}

		public string GetMediationAdapterClassName(AdType type) {
			return "Dummy";
		}

		public string GetCurrentError(AdType type) {
			return string.Empty;
		}

		public void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size) {
			banner_position = ad_pos;
			banner_size = ad_size;
		}

		public void ShowBannerAd(bool show) {
			if (show) { ShowBanner(); } else { HideBanner(); }
		}

		#region Banner //////////////////////////////////////////////////////////////

		protected void ShowBanner() {
			// This is an assignment, not a comparison: banner_visible takes the value of
			// ads_enabled, and the log line is written only when that value is true; ShowNativeAd
			// works the same way.
			if (banner_visible = ads_enabled) {
				LogMessage("ShowBanner");
			}
		}
		protected void HideBanner() {
			LogMessage("HideBanner");
			banner_visible = false;
		}

		#endregion

		#region Interstitial //////////////////////////////////////////////////////////////

		public event Action OnInterstitialShown;

		public void ShowInterstitialAd() {
			LogMessage("ShowInterstitialAd");
			interstitial_visible = ads_enabled;
			InterstitialShown();
		}

		void InterstitialShown() {
			LogMessage("InterstitialShown");
			OnInterstitialShown?.Invoke();
		}

		void InterstitialClosed() {
			LogMessage("InterstitialClosed");
			OnInterstitialClosed?.Invoke();
		}

		#endregion
		#region Rewarded //////////////////////////////////////////////////////////////

		public event Action OnRewardedShown;
		public event Action OnRewardedClosed;
		public event Action OnRewardedCompleted;

		public void ShowRewardedAd() {
			LogMessage("ShowRewardedAd");
			// Unlike the interstitial, the rewarded overlay is shown without checking ads_enabled.
			rewarded_visible = true;
			RewardedShown();
		}

		void RewardedShown() {
			LogMessage("RewardedShown");
			OnRewardedShown?.Invoke();
		}

		void RewardedComplete() {
			LogMessage("RewardedComplete");
			OnRewardedCompleted?.Invoke();
		}
		
		void RewardedClosed() {
			LogMessage("RewardedClosed");
			// Readiness is dropped and announced before the close event, so IsAdLoaded reports
			// false until RewardedLoaded runs. RewardedLoaded is scheduled through
			// DelayedCallHandler with a delay argument of 10.
			rewarded_ready = false;
			OnRewardedEvent?.Invoke(GetNetworkType(), false);
			DelayedCallHandler.Invoke(this, RewardedLoaded, 10, true, true);
			OnRewardedClosed?.Invoke();
		}

		void RewardedLoaded() {
			LogMessage("RewardedLoaded");
			rewarded_ready = true;
			OnRewardedEvent?.Invoke(GetNetworkType(), true);
		}

		#endregion
		#region Native //////////////////////////////////////////////////////////////

		public event Action<AdNetwork, bool> OnNativeEvent;

		public void ShowNativeAd(bool show) {
			if (show) { ShowNativeAd(); } else { HideNativeAd(); }
		}

		public void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size) {
			native_position = ad_pos;
			native_size = ad_size;
		}

		protected void ShowNativeAd() {
			if (native_visible = ads_enabled) {
				LogMessage("ShowNativeAd");
			}
		}

		protected void HideNativeAd() {
			LogMessage("HideNativeAd");
			native_visible = false;
		}

		#endregion
		public event Action<AdNetwork, bool> OnInterstitialEvent;
		public event Action<AdNetwork, bool> OnRewardedEvent;
		public event Action OnInterstitialClosed;
		public event Action OnBannerReadyChanged;
		public event Action OnNativeReadyChanged;
	}
}
