/*
 * The game's side of ads. Banners and natives go out as AdsInterop's On... calls; interstitials
 * and rewarded go to AdsInterop.manager, and their shows, closes and completion come back from
 * AdsInterop. An interstitial waits INTERSTITIAL_INTERVAL seconds after the last one unless
 * forced. Ads stay enabled (nothing turns them off). A rewarded ad that was shown and completed
 * before it closed calls its success callback, any other close its failure callback.
 */
using System;
using UnityEngine;

namespace OBTAVEL.ADS.Core {
	public static class ManagerGoogle {
		const float INTERSTITIAL_INTERVAL = 60f;
		static float last_interstitial_time;
		static bool rewarded_shown;
		static bool rewarded_completed;
		static Action rewarded_success;
		static Action rewarded_fail;

		public static event Action<bool> OnAdsEnabled;
		public static event Action OnInterstitialClosed;
		public static event Action OnRewardedClosed;

		public static bool IsAdmobEnabled() {
			return true;
		}

		///<summary>Starts the wait before the next interstitial from now</summary>
		public static void ResetLastInterstitialTime() {
			last_interstitial_time = Time.time;
		}

		public static void ShowSmallBanner(bool use_home_ads) {
			AdsInterop.OnShowBannerAd?.Invoke(use_home_ads);
		}

		public static void HideSmallBanner() {
			AdsInterop.OnHideBannerAd?.Invoke();
		}

		public static void RefreshSmallBanner(AdPosition ad_pos, AdSize ad_size) {
			AdsInterop.OnRefreshBannerAd?.Invoke(ad_pos, ad_size);
		}

		public static void ShowNativeBanner(bool use_home_ads) {
			AdsInterop.OnShowNativeAd?.Invoke(use_home_ads);
		}

		public static void HideNativeBanner() {
			AdsInterop.OnHideNativeAd?.Invoke();
		}

		public static void RefreshNativeBanner(AdPosition ad_pos, AdSize ad_size) {
			AdsInterop.OnRefreshNativeAd?.Invoke(ad_pos, ad_size);
		}

		///<summary>True when an interstitial is shown; OnInterstitialClosed follows when it closes</summary>
		public static bool ShowInterstitial(bool use_home_ads, bool ignore_interval) {
			if (AdsInterop.manager == null || !AdsInterop.manager.IsAdLoaded(AdType.Interstitial)) { return false; }
			if (!ignore_interval && Time.time - last_interstitial_time < INTERSTITIAL_INTERVAL) { return false; }
			AdsInterop.manager.ShowInterstitial(use_home_ads);
			return true;
		}

		///<summary>True when a rewarded ad is shown; false (and, if fail_if_unavailable, on_fail) when none is loaded</summary>
		public static bool TryShowRewardedVideoAd(Action on_success, Action on_fail, bool use_home_ads, bool fail_if_unavailable) {
			if (AdsInterop.manager == null || !AdsInterop.manager.IsAdLoaded(AdType.Rewarded)) {
				if (fail_if_unavailable) { on_fail?.Invoke(); }
				return false;
			}
			rewarded_success = on_success;
			rewarded_fail = on_fail;
			rewarded_shown = rewarded_completed = false;
			AdsInterop.manager.ShowRewarded(use_home_ads);
			return true;
		}

		internal static void InterstitialClosed() {
			OnInterstitialClosed?.Invoke();
		}

		internal static void RewardedShown() {
			rewarded_shown = true;
		}

		internal static void RewardedCompleted() {
			rewarded_completed = true;
		}

		internal static void RewardedClosed() {
			Action callback = rewarded_shown && rewarded_completed ? rewarded_success : rewarded_fail;
			rewarded_success = rewarded_fail = null;
			rewarded_shown = rewarded_completed = false;
			callback?.Invoke();
			OnRewardedClosed?.Invoke();
		}
	}
}
