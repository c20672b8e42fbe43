/*
 * Static ad mediator that owns the ordered list of IAdProvider instances and routes show, hide and
 * refresh requests from AdsInterop to them. StaticAwake loads settings, builds the provider list
 * from the configured order and hooks AdsInterop. InitAds must follow, since that is where each
 * provider gets its event subscriptions, request interval and settings. For each ad type the Home
 * provider is tried first when requested, then the list in order, and the first provider reporting
 * a loaded ad wins. Provider events go back out through AdsInterop, and banner or native readiness
 * changes rerun the selection.
 */
using System;
using System.Collections.Generic;
using OBTAVEL.ADS;
using OBTAVEL.ADS.TargetAd;
using DG.Tweening;
using UnityEngine;

namespace OBTAVEL
{
	public class AdsManager : IAdsManager
	{
		/// <summary>
		/// Index of the Home provider in ad_providers, or -1 when there is none; in the editor it
		/// always stays -1.
		/// </summary>
		static int home_ads_index = -1;
		const AdNetwork HOME_NETWORK = AdNetwork.Home;
		/// <summary>
		/// Passed to every provider through SetRequestInterval in InitialiseProvider.
		/// </summary>
		public const float REQUEST_INTERVAL = 10f;
		/// <summary>
		/// Last requested state from AdsInterop; UpdateBannerAds and UpdateNativeAds reread these
		/// on every readiness change, so a later readiness event can show an ad that was requested
		/// earlier.
		/// </summary>
		static bool banner_use_home_ads;
		static bool native_use_home_ads;
		static bool banner_visible;
		static bool native_visible;

		///<summary>Mediation class name of last shown interstitial</summary>
		static string last_inter_adapter;
		///<summary>Mediation class name of last shown rewarded</summary>
		static string last_rewarded_adapter;
		///<summary>Network of last shown interstitial</summary>
		static AdNetwork last_inter_network = AdNetwork.None;
		///<summary>Network of last shown rewarded</summary>
		static AdNetwork last_rewarded_network = AdNetwork.None;
		public static Action<string> OnMessageLogged;

		static List<IAdProvider> ad_providers = new List<IAdProvider>();

		[AwakeStatic(false)]
		public static void StaticAwake() {
			// Settings are loaded before SetProviders reads providers_order and before InitAds
			// asks for per-provider settings, and AdsInterop is hooked only after the provider
			// list exists.
			AwakeStatic.Done(typeof(AdsManager));
			AdsSettings.Init();
			SetProviders(AdsSettings.GetProvidersList());
			SubscribeListeners();
		}

		/// <summary>
		/// Returns null for any network without a case here, including None; SetProviders skips
		/// those.
		/// </summary>
		static IAdProvider GetProvider(AdNetwork net) {
			IAdProvider provider = null;

			switch (net) {
				case AdNetwork.NeatPlug: 	provider = new NeatPlugProvider(); break;
				case AdNetwork.GoogleAds: 	provider = new GoogleAdsProvider(); break;
				case AdNetwork.Home: 		provider = new HomeAdsProvider(); break;
				case AdNetwork.AdsHigh: 	provider = new HighGoogleAdsProvider(); break;
				case AdNetwork.AdsMid: 		provider = new MidGoogleAdsProvider(); break;
			}

			return provider;
		}

		#region Listeners //////////////////////////////////////////////////////////////

		static void SubscribeListeners() {
			// The IAdsManager members are implemented explicitly, so this instance is the way
			// AdsInterop reaches ShowInterstitial, ShowRewarded and InitAds.
			AdsInterop.manager				= new AdsManager();
			AdsInterop.OnShowBannerAd		+= ShowBanner;
			AdsInterop.OnHideBannerAd		+= HideBanner;
			AdsInterop.OnShowNativeAd		+= ShowNativeAd;
			AdsInterop.OnHideNativeAd		+= HideNativeAd;
			AdsInterop.OnRefreshBannerAd	+= RefreshBannerAd;
			AdsInterop.OnRefreshNativeAd	+= RefreshNativeAd;
			AdsInterop.OnAdsEnabled			+= EnableAds;
		}
		
		static void ShowBanner(bool use_home_ads) {
			LogMessage("ShowBanner: use_home_ads " + use_home_ads);
			
			banner_visible = true;
			banner_use_home_ads = use_home_ads;
			UpdateBannerAds();
		}

		static void HideBanner() {
			banner_visible = false;
			UpdateBannerAds();
		}

		/// <summary>
		/// Chooses at most one provider to show and tells every other one to hide. Example: with
		/// providers [GoogleAds, Home, OBTAVELTargetProvider], home index 1 and use_home_ads true,
		/// a loaded Home banner gives index 1, so only Home shows. If Home has nothing loaded, the
		/// first provider with a loaded banner, GoogleAds at 0, is picked instead. When
		/// banner_visible is false, every provider receives false.
		/// </summary>
		static void UpdateBannerAds() {
			LogMessage($"UpdateBannerAds, banner_visible = {banner_visible}, banner_use_home_ads = {banner_use_home_ads}");
			int banner_provider_index = -1;
			if (banner_visible && banner_use_home_ads) {
				var home_provider = GetHomeAdsProvider();
				if (home_provider != null && home_provider.IsAdLoaded(AdType.Banner)) {
					banner_provider_index = home_ads_index;
				}
			}

			for (int i = 0; i < ad_providers.Count; i++) {
				if (banner_visible && banner_provider_index < 0 && ad_providers[i].IsAdLoaded(AdType.Banner)) {
					banner_provider_index = i;
				}
				ad_providers[i].ShowBannerAd(banner_visible && i == banner_provider_index);
			}
		}

		static void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size) {
			for (int i = 0; i < ad_providers.Count; i++) {
				ad_providers[i].RefreshBannerAd(ad_pos, ad_size);
			}
			UpdateBannerAds();
		}

		static void ShowNativeAd(bool use_home_ads) {
			LogMessage("ShowNativeAd: use_home_ads " + use_home_ads);
			native_visible = true;
			native_use_home_ads = use_home_ads;
			UpdateNativeAds();
		}

		static void HideNativeAd() {
			native_visible = false;
			UpdateNativeAds();
		}

		/// <summary>
		/// Same selection as UpdateBannerAds, applied to native ads.
		/// </summary>
		static void UpdateNativeAds() {
			bool provider_found = false;
			int ad_provider_index = -1;
			if (native_visible && native_use_home_ads) {
				var home_provider = GetHomeAdsProvider();
				if (home_provider != null && home_provider.IsAdLoaded(AdType.Native)) {
					ad_provider_index = home_ads_index;
				}
			}

			for (int i = 0; i < ad_providers.Count; i++) {
				if (native_visible && ad_provider_index < 0 && ad_providers[i].IsAdLoaded(AdType.Native)) {
					ad_provider_index = i;
				}
				ad_providers[i].ShowNativeAd(!provider_found && native_visible && (i == ad_provider_index));
			}
		}

		static void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size) {
			for (int i = 0; i < ad_providers.Count; i++) {
				ad_providers[i].RefreshNativeAd(ad_pos, ad_size);
			}
			UpdateNativeAds();
		}

		/// <summary>
		/// Home is tried first only when requested, and the loop below may try it again at its
		/// place in the list. If no provider has an interstitial loaded, the closed event is sent
		/// straight away, so callers still get a close even though nothing was shown.
		/// </summary>
		void IAdsManager.ShowInterstitial(bool use_home_ads) {
			LogMessage("ShowInterstitial: use_home_ads " + use_home_ads);
			var ad_provider = GetHomeAdsProvider();
			if (use_home_ads && ad_provider != null && TryShowInterstitial(ad_provider)) {
				return;
			}
			for (int i = 0; i < ad_providers.Count; i++) {
				if (TryShowInterstitial(ad_providers[i])) {
					return;
				}
			}
			OnInterClosed();
		}

		/// <summary>
		/// The adapter class and network of the shown ad are recorded only when experimental_logic
		/// is on; otherwise the GetLast methods keep returning earlier values or the initial null
		/// and None.
		/// </summary>
		static bool TryShowInterstitial(IAdProvider provider) {
			if (provider.IsAdLoaded(AdType.Interstitial)) {
				if (OBTAVELSettings.settings.experimental_logic) {
					last_inter_adapter = provider.GetMediationAdapterClassName(AdType.Interstitial);
					last_inter_network = provider.GetNetworkType();
				}
				provider.ShowInterstitialAd();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same fallback as ShowInterstitial; with nothing loaded, the rewarded closed event is
		/// sent without any completion.
		/// </summary>
		void IAdsManager.ShowRewarded(bool use_home_ads) {
			LogMessage("ShowRewarded: use_home_ads " + use_home_ads);
			var ad_provider = GetHomeAdsProvider();
			if (use_home_ads && ad_provider != null && TryShowRewarded(ad_provider)) {
				return;
			}
			for (int i = 0; i < ad_providers.Count; i++) {
				if (TryShowRewarded(ad_providers[i])) {
					return;
				}
			}
			OnRewardedClosed();
		}

		static bool TryShowRewarded(IAdProvider provider) {
			if (provider.IsAdLoaded(AdType.Rewarded)) {
				if (OBTAVELSettings.settings.experimental_logic) {
					last_rewarded_adapter	= provider.GetMediationAdapterClassName(AdType.Rewarded);
					last_rewarded_network	= provider.GetNetworkType();
				}
				provider.ShowRewardedAd();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each provider is subscribed before its Init call, so availability events raised during
		/// Init, such as those from DummyProvider, already reach the handlers.
		/// </summary>
		void IAdsManager.InitAds(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized) {
			bool home_ads_found = false;
			LogMessage("Initializing providers count " + ad_providers.Count);
			for (int i = 0; i < ad_providers.Count; i++) {
				InitialiseProvider(ad_providers[i], ads_enabled, children_tagged, for_families, non_personalized);
				if (!home_ads_found && (ad_providers[i].GetNetworkType() == HOME_NETWORK)) {
					home_ads_found = true;
				}
			}
		}

		/// <summary>
		/// True if any provider has the type loaded, whatever its network.
		/// </summary>
		public bool IsAdLoaded(AdType type) {
			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers[i].IsAdLoaded(type)) {
					return true;
				}
			}
			return false;
		}

		public bool IsAdLoaded(AdNetwork net, AdType type) {
			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers[i].GetNetworkType() == net && ad_providers[i].IsAdLoaded(type)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// This lookup and GetCurrentErrorMessage stop at the first provider of that network and
		/// return empty text when none matches.
		/// </summary>
		public string GetMediationAdapterClassName(AdNetwork net, AdType type) {
			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers[i].GetNetworkType() == net) {
					return ad_providers[i].GetMediationAdapterClassName(type);
				}
			}
			return string.Empty;
		}

		public string GetCurrentErrorMessage(AdNetwork net, AdType type) {
			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers[i].GetNetworkType() == net) {
					return ad_providers[i].GetCurrentError(type);
				}
			}
			return string.Empty;
		}
		
		#endregion //////////////////////////////////////////////////////////////
		#region Logic //////////////////////////////////////////////////////////////

		static void InitialiseProvider(IAdProvider provider, bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized) {
			SubscribeProvider(provider);
			provider.SetRequestInterval(REQUEST_INTERVAL);
			provider.Init(ads_enabled, children_tagged, for_families, non_personalized, AdsSettings.GetSettings(provider.GetNecessaryParams()));
		}

		static void SubscribeProvider(IAdProvider provider) {
			provider.OnInterstitialClosed		+= OnInterClosed;
			provider.OnBannerReadyChanged		+= BannerReadyChanged;
			provider.OnNativeReadyChanged		+= NativeReadyChanged;
			provider.OnRewardedClosed			+= OnRewardedClosed;
			provider.OnRewardedCompleted		+= OnRewardedCompleted;
			provider.OnInterstitialShown		+= InterstitialShown;
			provider.OnRewardedShown			+= RewardedShown;
			provider.OnBannerEvent				+= SendBannerAvailable;
			provider.OnInterstitialEvent		+= SendInterstitialAvailable;
			provider.OnNativeEvent				+= SendNativeAvailable;
			provider.OnRewardedEvent			+= SendRewardedAvailable;
			provider.OnMessageLogged			+= LogMessage;
		}



		#region Initialization //////////////////////////////////////////////////////////////

		/// <summary>
		/// In the editor, the list is a single DummyProvider when the configured order is
		/// non-empty, and the home index stays -1. On device, the configured order is kept,
		/// repeated networks and networks GetProvider doesn't know are dropped, and
		/// OBTAVELTargetProvider is always appended last. Example: [GoogleAds, Home, GoogleAds,
		/// None] gives [GoogleAds, Home, OBTAVELTargetProvider] with home index 1.
		/// </summary>
		public static void SetProviders(AdNetwork[] providers) {
			int home_provider_idx = -1;
			List<IAdProvider> provs = new List<IAdProvider>();

			if (Application.isEditor) {
				if (providers.Length > 0) {
					provs.Add(DummyProvider.Create());
				}
			} else {
				for (int i = 0; i < providers.Length; i++) {
					var net = providers[i];

					if (provs.FindIndex(X => X.GetNetworkType() == net) >= 0) {	continue; }
					
					var prov = GetProvider(net);
					if (prov != null) {
						provs.Add(prov);
						if (net == HOME_NETWORK) {
							home_provider_idx = provs.Count - 1;
						}
					}
				}

				provs.Add(new OBTAVELTargetProvider());
			}

			// The new list replaces the old one, and InitAds has to run afterwards for these
			// providers to be subscribed and initialised.
			home_ads_index = home_provider_idx;
			ad_providers = provs;
		}

		static IAdProvider GetHomeAdsProvider() {
			IAdProvider provider = null;
			// Returns null rather than throwing when the index is -1 or past the end of the list.
			if (home_ads_index >= 0 && home_ads_index < ad_providers.Count) {
				provider = ad_providers[home_ads_index];
			}
			return provider;
		}

		static bool HasProvider(AdNetwork net) {
			for (int i = 0; i < ad_providers.Count; i++) {
				if (ad_providers[i].GetNetworkType() == net) {
					return true;
				}
			}
			return ad_providers.FindIndex(X => X.GetNetworkType() == net) >= 0;
		}

		#endregion //////////////////////////////////////////////////////////////

		/// <summary>
		/// Forwards the flag to every provider; banners and natives are not reselected here, so a
		/// re-show depends on the providers raising readiness events.
		/// </summary>
		static void EnableAds(bool enabled) {
			for (int i = 0; i < ad_providers.Count; i++) {
				if (enabled) {
					ad_providers[i].EnableAds();
				} else {
					ad_providers[i].DisableAds();
				}
			}
		}

		/// <summary>
		/// Errors always reach Debug.LogError, while other messages reach the console only when
		/// ads_manager_debug is set. Every message is forwarded to OnMessageLogged, with errors
		/// prefixed by ~.
		/// </summary>
		public static void LogMessage(string message, bool error = false) {
			if (error) {
				Debug.LogError("@ AdsError @ " + message);
			} else if (OBTAVELSettings.settings.ads_manager_debug) {
				Debug.Log("@ Ads @ " + message);
			}
			OnMessageLogged?.Invoke((error ? "~" : string.Empty) + message);
		}

		#region Ads Utils //////////////////////////////////////////////////////////////

		/// <summary>
		/// Returns the values recorded by TryShowInterstitial and TryShowRewarded; other types give
		/// empty text here and None from GetLastNetwork.
		/// </summary>
		public static string GetLastMediationAdapterClassName(AdType type) {
			switch (type) {
				case AdType.Interstitial: 	return last_inter_adapter;
				case AdType.Rewarded: 		return last_rewarded_adapter;
			}
			return string.Empty;
		}

		public static AdNetwork GetLastNetwork(AdType type) {
			switch (type) {
				case AdType.Interstitial: 	return last_inter_network;
				case AdType.Rewarded: 		return last_rewarded_network;
			}
			return AdNetwork.None;
		}

		#endregion

		#region Event handlers //////////////////////////////////////////////////////////////

		/// <summary>
		/// Availability events from providers pass straight to AdsInterop with the reporting
		/// network; only the banner and native readiness-changed handlers trigger a reselection.
		/// </summary>
		public static void SendBannerAvailable(AdNetwork net, bool is_available) {
			AdsInterop.BannerEvent(net, is_available);
		}

		static void BannerReadyChanged() {
			UpdateBannerAds();
		}

		static void InterstitialShown() {
			AdsInterop.InterstitialShown();
		}

		/// <summary>
		/// Also called directly by ShowInterstitial when no provider could show an interstitial.
		/// </summary>
		static void OnInterClosed() {
			AdsInterop.InterstitialClosed();
		}

		public static void SendInterstitialAvailable(AdNetwork net, bool is_available) {
			AdsInterop.InterstitialEvent(net, is_available);
		}

		static void RewardedShown() {
			AdsInterop.RewardedShown();
		}

		static void OnRewardedCompleted() {
			AdsInterop.RewardedCompleted();
		}

		static void OnRewardedClosed() {
			AdsInterop.RewardedClosed();
		}

		public static void SendRewardedAvailable(AdNetwork net, bool is_available) {
			AdsInterop.RewardedEvent(net, is_available);
		}

		static void NativeReadyChanged() {
			UpdateNativeAds();
		}

		public static void SendNativeAvailable(AdNetwork net, bool is_available) {
			AdsInterop.NativeEvent(net, is_available);
		}

		#endregion

		#endregion //////////////////////////////////////////////////////////////
	}
}
