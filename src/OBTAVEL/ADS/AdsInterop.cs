/*
 * Where the game's side (ManagerGoogle) and the ads manager meet: the game raises the On... calls
 * that the manager subscribes and reaches the manager itself for full-screen ads; the manager's
 * reports come back here and go on to ManagerGoogle and AdEventsListener.
 */
using System;
using OBTAVEL.ADS.Core;

namespace OBTAVEL.ADS {
	public static class AdsInterop {
		public static IAdsManager manager;
		public static Action<bool> OnShowBannerAd;
		public static Action OnHideBannerAd;
		public static Action<AdPosition, AdSize> OnRefreshBannerAd;
		public static Action<bool> OnShowNativeAd;
		public static Action OnHideNativeAd;
		public static Action<AdPosition, AdSize> OnRefreshNativeAd;
		public static Action<bool> OnAdsEnabled;

		public static void BannerEvent(AdNetwork net, bool is_available) {
			AdEventsListener.AdEvent(net, AdType.Banner, is_available);
		}

		public static void NativeEvent(AdNetwork net, bool is_available) {
			AdEventsListener.AdEvent(net, AdType.Native, is_available);
		}

		public static void InterstitialEvent(AdNetwork net, bool is_available) {
			AdEventsListener.AdEvent(net, AdType.Interstitial, is_available);
		}

		public static void RewardedEvent(AdNetwork net, bool is_available) {
			AdEventsListener.AdEvent(net, AdType.Rewarded, is_available);
		}

		public static void InterstitialShown() {
			ManagerGoogle.ResetLastInterstitialTime();
		}

		public static void InterstitialClosed() {
			ManagerGoogle.InterstitialClosed();
		}

		public static void RewardedShown() {
			ManagerGoogle.RewardedShown();
		}

		public static void RewardedCompleted() {
			ManagerGoogle.RewardedCompleted();
		}

		public static void RewardedClosed() {
			ManagerGoogle.RewardedClosed();
		}
	}
}
