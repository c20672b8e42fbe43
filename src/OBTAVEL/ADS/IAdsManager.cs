/*
 * The ads manager as the game reaches it through AdsInterop.manager.
 */
namespace OBTAVEL.ADS {
	public interface IAdsManager {
		void InitAds(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized);
		void ShowInterstitial(bool use_home_ads);
		void ShowRewarded(bool use_home_ads);
		bool IsAdLoaded(AdType type);
		bool IsAdLoaded(AdNetwork net, AdType type);
		string GetMediationAdapterClassName(AdNetwork net, AdType type);
		string GetCurrentErrorMessage(AdNetwork net, AdType type);
	}
}
