/*
 * An ad network as the ads manager drives it: initialised with the values of the parameters it
 * names, asked what is loaded, told to show; it reports availability per network, shows, closes
 * and completion through its events.
 */
using System;

namespace OBTAVEL.ADS {
	public interface IAdProvider {
		event Action<AdNetwork, bool> OnBannerEvent;
		event Action<AdNetwork, bool> OnNativeEvent;
		event Action<AdNetwork, bool> OnInterstitialEvent;
		event Action<AdNetwork, bool> OnRewardedEvent;
		event Action<string, bool> OnMessageLogged;
		event Action OnBannerReadyChanged;
		event Action OnNativeReadyChanged;
		event Action OnInterstitialShown;
		event Action OnInterstitialClosed;
		event Action OnRewardedShown;
		event Action OnRewardedClosed;
		event Action OnRewardedCompleted;

		AdNetwork GetNetworkType();
		string[] GetNecessaryParams();
		void SetRequestInterval(float interval);
		void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings);
		void EnableAds();
		void DisableAds();
		bool IsAdLoaded(AdType type);
		string GetMediationAdapterClassName(AdType type);
		string GetCurrentError(AdType type);
		void ShowBannerAd(bool show);
		void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size);
		void ShowNativeAd(bool show);
		void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size);
		void ShowInterstitialAd();
		void ShowRewardedAd();
	}
}
