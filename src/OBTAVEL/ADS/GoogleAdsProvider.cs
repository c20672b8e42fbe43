/*
 * Wraps the Google Mobile Ads SDK's banner, interstitial and rewarded video ads behind IAdProvider
 * and reports every state change through events. Init stores the targeting flags, then
 * ProcessParams reads unit IDs from a settings dictionary and force-requests each format whose key
 * is present. Every format runs the same cycle. A Request method sets the loading flag and the
 * request time and calls LoadAd. The SDK callbacks record or clear the per-type error and queue a
 * ReadyChanged call for the next frame. ReadyChanged(false) reloads at once or schedules a delayed
 * reload, depending on request_interval. Subclasses change only the network type and config keys
 * through the virtual getters.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace OBTAVEL.ADS
{
	public class GoogleAdsProvider : IAdProvider
	{
		/// <summary>
		/// Returns the enum name of GetNetworkType, so each subclass reports its own network.
		/// </summary>
		public string ToString()
		{
			return GetNetworkType().ToString();
		}
	
		/// <summary>
		/// Throttle check against Unity's game time: with request_interval 10 and last_time 3,
		/// Time.time 7 gives 4 (too soon) and Time.time 14 gives 11 (allowed); the initial 0
		/// timestamps pass once 10 seconds of game time have elapsed.
		/// </summary>
		private bool CanRequestAd(float last_time)
		{
			return Time.time - last_time >= request_interval;
		}
	
		public event Action<AdNetwork, bool> OnNativeEvent;
	
		public event Action<AdNetwork, bool> OnInterstitialEvent;
		public event Action OnInterstitialShown;
		public event Action OnInterstitialClosed;
	
		public event Action<AdNetwork, bool> OnRewardedEvent;
		public event Action OnRewardedShown;
		public event Action OnRewardedClosed;
	
		public event Action OnRewardedCompleted;
		/// <summary>
		/// Receives the runtime type name plus message, and true for errors.
		/// </summary>
		public event Action<string, bool> OnMessageLogged;
	
		public event Action<AdNetwork, bool> OnBannerEvent;
		public event Action OnBannerReadyChanged;
		public event Action OnNativeReadyChanged;
	
		protected BannerView bannerView;
		protected InterstitialAd interstitial;
		protected RewardBasedVideoAd rewardBasedVideo;
	
		protected GoogleMobileAds.Api.AdSize banner_size = GoogleMobileAds.Api.AdSize.Banner;
		protected GoogleMobileAds.Api.AdPosition banner_position = GoogleMobileAds.Api.AdPosition.Bottom;
	
		/// <summary>
		/// Written only by the ReadyChanged methods; IsAdLoaded uses banner_ready, while
		/// interstitial and rewarded readiness is asked from the SDK objects.
		/// </summary>
		protected bool banner_ready = false;
		protected bool interstitial_ready = false;
		protected bool rewarded_ready = false;
	
		/// <summary>
		/// Gates banner and interstitial requests; RequestRewardedAd does not consult it.
		/// </summary>
		protected bool ads_enabled = true;
		private bool tagged_for_children = true;
	
		private bool non_personalized = false;
		private bool is_designed_for_families = false;
	
		#region IDs
		/// <summary>
		/// Keys looked up in the settings dictionary; ProcessParams reaches them only through the
		/// virtual Get*Param methods, so subclasses can swap them.
		/// </summary>
		const string banner_param = "GOOGLEADS_BANNER_ID";
		const string interstitial_param = "GOOGLEADS_INTERSTITIAL_ID";
		const string rewarded_param = "GOOGLEADS_REWARDED_ID";
	
		/// <summary>
		/// Filled by TryGetValue in ProcessParams; a missing key leaves null, which the Request
		/// methods treat like an empty ID.
		/// </summary>
		string banner_id = string.Empty;
		string interstitial_id = string.Empty;
		string rewarded_id = string.Empty;
	
		readonly string vungle_placement_interstitial_id = string.Empty;
		readonly string vungle_placement_rewarded_id = string.Empty;
	
		readonly string[] necessary_params = new string[] {
			banner_param,
			interstitial_param,
			rewarded_param
		};
		#endregion
	
		/// <summary>
		/// Set when a request is issued and cleared by ReadyChanged or Destroy; while set,
		/// non-forced requests are ignored so loads never stack.
		/// </summary>
		bool rewarded_loading = false;
		bool interstitial_loading = false;
		bool banner_loading = false;
	
		bool banner_visible = false;
	
		#region Reload
		/// <summary>
		/// Seconds, used both as the minimum gap between requests and as the delay of a scheduled
		/// retry.
		/// </summary>
		float request_interval = 10.0f;
	
		float last_banner_request = 0.0f;
		float last_interstitial_request = 0.0f;
		float last_rewarded_request = 0.0f;
	
		/// <summary>
		/// Kept so a pending retry can be cancelled before a new one is scheduled, leaving at most
		/// one queued reload per format.
		/// </summary>
		Coroutine delayed_load_banner;
		Coroutine delayed_load_interstitial;
		Coroutine delayed_load_rewarded;
		#endregion
		
		/// <summary>
		/// Destroys banner and interstitial objects and blocks new requests for them; the rewarded
		/// video object is left as it is.
		/// </summary>
		public void DisableAds()
		{
			ads_enabled = false;
			DestroyBanner();
			DestroyInterstitial();
		}
	
		/// <summary>
		/// LoadBanner requests and then hides the banner; the interstitial request is non-forced,
		/// so it is skipped if one is already loading.
		/// </summary>
		public void EnableAds()
		{
			ads_enabled = true;
			LoadBanner();
			LoadInterstitial();
		}
	
		public virtual AdNetwork GetNetworkType()
		{
			return AdNetwork.google;
		}
	
		protected virtual string GetBannerParam()
		{
			return banner_param;
		}
	
		protected virtual string GetInterstitialParam()
		{
			return interstitial_param;
		}
	
		/// <summary>
		/// Smart_banner maps to the SDK's adaptive SmartBanner; every other size is passed through
		/// as explicit width and height.
		/// </summary>
		public GoogleMobileAds.Api.AdSize ConvertAdSize(ADS.AdSize ad_size)
		{
			if(ad_size == ADS.AdSize.Smart_banner)
			{
				return GoogleMobileAds.Api.AdSize.SmartBanner;
			}
	
			return new GoogleMobileAds.Api.AdSize(ad_size.w, ad_size.h);
		}
	
		private string GetRewardedParam()
		{
			return rewarded_param;
		}
		
		public virtual string[] GetNecessaryParams()
		{
			return necessary_params;
		}
	
		public virtual void SetRequestInterval(float interval)
		{
			request_interval = interval;
		}
	
		/// <summary>
		/// Flags must be stored before ProcessParams, because the initial requests it fires build
		/// their AdRequest from them.
		/// </summary>
		public void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings)
		{
			MobileAds.SetiOSAppPauseOnBackground(true);
	
			this.non_personalized = non_personalized;
			this.tagged_for_children = children_tagged;
			this.is_designed_for_families = for_families;
			this.ads_enabled = ads_enabled;
			LogMessage( "Initializing with ads_enabled=" + this.ads_enabled + ", tagged_for_children="+ tagged_for_children + ", is_designed_for_families=" + is_designed_for_families + ", non_personalized=" + non_personalized );
	
			ProcessParams(settings);
		}
	
		/// <summary>
		/// Does nothing when no listener is subscribed.
		/// </summary>
		protected void LogMessage(string message, bool error = false)
		{
			if (OnMessageLogged != null)
				OnMessageLogged( GetType().ToString() + " " + message, error );
		}
	
		/// <summary>
		/// Left, Right and Center all map to the SDK's Center; a value matching no case falls back
		/// to Bottom.
		/// </summary>
		protected GoogleMobileAds.Api.AdPosition ConvertAdPosition(ADS.AdPosition pos)
		{
			GoogleMobileAds.Api.AdPosition ret = GoogleMobileAds.Api.AdPosition.Bottom;
			switch (pos)
			{
				case ADS.AdPosition.Bottom: ret = GoogleMobileAds.Api.AdPosition.Bottom;
					break;
	
				case ADS.AdPosition.BottomLeft: ret = GoogleMobileAds.Api.AdPosition.BottomLeft;
					break;
	
				case ADS.AdPosition.BottomRight: ret = GoogleMobileAds.Api.AdPosition.BottomRight;
					break;
	
				case ADS.AdPosition.Left:
				case ADS.AdPosition.Right:
				case ADS.AdPosition.Center: ret = GoogleMobileAds.Api.AdPosition.Center;
					break;
	
				case ADS.AdPosition.Top: ret = GoogleMobileAds.Api.AdPosition.Top;
					break;
	
				case ADS.AdPosition.TopLeft: ret = GoogleMobileAds.Api.AdPosition.TopLeft;
					break;
	
				case ADS.AdPosition.TopRight: ret = GoogleMobileAds.Api.AdPosition.TopRight;
					break;
			}
	
			return ret;
		}
	
		protected virtual void ProcessParams(object settings)
		{
			// A settings object that is not this dictionary type becomes null and no ad is
			// requested.
			Dictionary<string, string> _params = settings as Dictionary<string, string>;
			LogMessage("Processing params: " + Utils.ConvertToString(_params));
	
			if (_params != null)
			{
				// Each present key triggers a forced request, which bypasses the loading flag; the
				// banner is also hidden right after its request.
				if (_params.TryGetValue( GetBannerParam(), out banner_id))
				{
					LogMessage( "banner initialized");
					LoadBanner(true);
				}
	
				if (_params.TryGetValue( GetInterstitialParam(), out interstitial_id))
				{
					LogMessage( "interstitial initialized" );
					RequestInterstitial(true);
				}
	
				if(_params.TryGetValue( GetRewardedParam(), out rewarded_id))
				{
					LogMessage( "rewarded initialized" );
					RequestRewardedAd(true);
				}
			}
		}
	
		#region get_id
		protected virtual string GetBannerID()
		{
			return banner_id;
		}
	
		protected virtual string GetInterstitialID()
		{
			return interstitial_id;
		}
	
		protected virtual string GetRewardedID()
		{
			return rewarded_id;
		}
	
		protected virtual string GetVungleInterstitialID()
		{
			return vungle_placement_interstitial_id;
		}
	
		string GetVungleRewardedID()
		{
			return vungle_placement_rewarded_id;
		}
		#endregion
	
		/// <summary>
		/// Returns the unbuilt builder so each caller calls Build itself; it starts with a fixed
		/// extra and adds child-directed treatment, the families extra and the npa=1
		/// non-personalized extra only when their flags are set.
		/// </summary>
		protected GoogleMobileAds.Api.AdRequest.Builder createAdRequest()
		{
			GoogleMobileAds.Api.AdRequest.Builder ret_builder = new GoogleMobileAds.Api.AdRequest.Builder().AddExtra("color_bg","9B30FF");
	
			if(tagged_for_children) ret_builder = ret_builder.TagForChildDirectedTreatment(true);
			if(is_designed_for_families) ret_builder = ret_builder.AddExtra("is_designed_for_families","true");
			if(non_personalized) ret_builder = ret_builder.AddExtra("npa","1");
	
			return ret_builder;
	
		}
	
		/// <summary>
		/// Native has no implementation here, so it always yields false.
		/// </summary>
		public bool IsAdLoaded(AdType type)
		{
			bool ret = false;
	
			switch (type)
			{
				case AdType.Banner:
					ret = bannerView != null && banner_ready;
					break;
	
				case AdType.Interstitial:
					ret = interstitial != null && interstitial.IsLoaded();
					break;
	
				case AdType.Native:
	
					break;
	
				case AdType.Rewarded:
					ret = rewardBasedVideo != null && rewardBasedVideo.IsLoaded();
					break;
			}
	
			return ret;
		}
	
		/// <summary>
		/// Native requests fall through the switch and do nothing.
		/// </summary>
		public void AdRequest(AdType type, bool force = false)
		{
			switch (type)
			{
				case AdType.Banner:
					RequestBanner(force);
					break;
	
				case AdType.Interstitial:
					RequestInterstitial(force);
					break;
	
				case AdType.Rewarded:
					RequestRewardedAd(force);
					break;
			}
		}
	
		/// <summary>
		/// Empty string when the ad object does not exist or for Native.
		/// </summary>
		public string GetMediationAdapterClassName(AdType type)
		{
			switch(type)
			{
				case AdType.Banner:
					if (bannerView != null)
						return bannerView.MediationAdapterClassName();
					break;
	
				case AdType.Interstitial:
					if (interstitial != null)
						return interstitial.MediationAdapterClassName();
					break;
				case AdType.Native:
					break;
				case AdType.Rewarded:
					if (rewardBasedVideo != null)
						return rewardBasedVideo.MediationAdapterClassName();
					break;
			}
			return string.Empty;
		} 
	
		/// <summary>
		/// Last load-failure message per ad type: written by the failure handlers and removed by
		/// the matching loaded handlers.
		/// </summary>
		Dictionary<AdType,string> currentLoadedErrors = new Dictionary<AdType, string>();
	
		/// <summary>
		/// Yields an empty string when no error is recorded, as TryGetValue leaves ret null then.
		/// </summary>
		public string GetCurrentError(AdType type)
		{
			string ret = string.Empty;
			currentLoadedErrors.TryGetValue(type, out ret);
			return ret ?? string.Empty;
		}
	
	#region Banner
		/// <summary>
		/// The old view is destroyed before the ads_enabled and ID checks, so a disabled provider
		/// or a missing ID ends with no banner object. Handlers are attached before LoadAd so no
		/// callback is missed, and a throwing LoadAd goes through BannerReadyChanged(false) and
		/// thus the retry path.
		/// </summary>
		protected void RequestBanner(bool forse)
		{
			if(!banner_loading || forse)
			{
				DestroyBanner();
	
				string banner_id = GetBannerID();
	
				if(ads_enabled)
				{
					if (!string.IsNullOrEmpty(banner_id))
					{
						LogMessage( "Requesting banner");
						last_banner_request = Time.time;
	
						banner_loading = true;
	
						bannerView = new BannerView(banner_id, banner_size, banner_position);
	
						bannerView.OnAdLoaded += this.HandleAdLoaded;
						bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
						bannerView.OnAdOpening += this.HandleAdOpened;
						bannerView.OnAdClosed += this.HandleAdClosed;
						bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
	
						try
						{
							bannerView.LoadAd( createAdRequest().Build() );
						}
						catch (Exception e)
						{
							LogMessage("RequestBanner exception: " + e.Message, true);
							BannerReadyChanged(false);
						}
					}else
					{
						OnBannerRequestError(banner_id);
					}
				}
			}
		}
	
		/// <summary>
		/// Hook for subclasses; called when the banner ID is null or empty.
		/// </summary>
		protected virtual void OnBannerRequestError(string id)
		{
			LogMessage("BannerRequestError empty id", true);
		}
	
		protected void LoadBanner()
		{
			LoadBanner(false);
		}
	
		/// <summary>
		/// Hiding straight after the request keeps a newly loaded banner invisible until
		/// ShowBannerAd(true).
		/// </summary>
		protected void LoadBanner(bool forse)
		{
			RequestBanner(forse);
			HideBanner();
		}
	
		/// <summary>
		/// A position change is applied to the live view in place. A size change needs a new
		/// BannerView, so it goes through BannerReadyChanged(false, true), whose force flag reloads
		/// at once regardless of request_interval.
		/// </summary>
		public void RefreshBannerAd(ADS.AdPosition ad_pos_obtavel, ADS.AdSize ad_size_obtavel)
		{
			bool need_recreate = false;
	
			GoogleMobileAds.Api.AdPosition new_position = ConvertAdPosition(ad_pos_obtavel);
			if (banner_position != new_position)
			{
				LogMessage( "Repositioning Ad" );
				banner_position = new_position;
				if(bannerView != null)
				{
				   bannerView.SetPosition(banner_position);
				}
			}
	
			GoogleMobileAds.Api.AdSize new_size_obtavel = ConvertAdSize(ad_size_obtavel);
			// Compares dimensions rather than the SDK objects.
			if (banner_size.Width != new_size_obtavel.Width || banner_size.Height != new_size_obtavel.Height)
			{
				LogMessage( "Resizing Ad banner_size = " + banner_size.Width + ":" + banner_size.Height + " new_size = " + new_size_obtavel.Width  + ":"  + new_size_obtavel.Height);
				banner_size = new_size_obtavel;
				need_recreate = true;
			}
	
			if (need_recreate)
			{
				BannerReadyChanged(false, true);
			}
		}
	
		public void ShowBannerAd(bool show)
		{
			if (show)
			{
				ShowBanner();
			}
			else
			{
				HideBanner();
			}
		}
	
		/// <summary>
		/// Records the wanted visibility even when no view exists yet.
		/// </summary>
		protected void ShowBanner()
		{
			banner_visible = true;
			if(bannerView != null) bannerView.Show();
		}
	
		protected void HideBanner()
		{
			banner_visible = false;
			if(bannerView != null) bannerView.Hide();
		}
	
		/// <summary>
		/// A failing SDK Destroy is only logged; the reference and loading flag are cleared anyway
		/// so a fresh view can be created.
		/// </summary>
		protected void DestroyBanner()
		{
			if (bannerView != null)
			{
				try
				{
					bannerView.Destroy();
				}
				catch
				{
					LogMessage("Banner destroy fail", true);
				}
				bannerView = null;
				banner_loading = false;
			}
		}
	
		/// <summary>
		/// Always clears the loading flag and notifies listeners; only a not-ready state starts a
		/// reload.
		/// </summary>
		protected void BannerReadyChanged(bool ready, bool force_load = false)
		{
			bool last_ready = banner_ready;
			banner_ready = ready;
			banner_loading = false;
	
			if (!ready)
			{
				DelayedCallHandler.StopDelayedCall( delayed_load_banner );
	
				// Immediate reload when forced, when the banner had been ready, or when the
				// interval has passed. Example with interval 10: a failure 4 seconds after the
				// request schedules LoadBanner 10 seconds later instead.
				if (force_load || last_ready || CanRequestAd(last_banner_request))
				{
					LoadBanner();
				}
				else
				{
					delayed_load_banner = DelayedCallHandler.DelayedCall( LoadBanner, request_interval, true );
				}
			}
	
			if(OnBannerEvent != null)
			{
				OnBannerEvent(GetNetworkType(), ready);
			}
	
			if(OnBannerReadyChanged != null) OnBannerReadyChanged();
		}
	#endregion
	
	#region Interstitial
	
		/// <summary>
		/// Same cycle as RequestBanner. The previous InterstitialAd is destroyed first, because
		/// each instance serves a single load.
		/// </summary>
		protected void RequestInterstitial(bool forse)
		{
			if(!interstitial_loading || forse)
			{
				DestroyInterstitial();
	
				string interstitial_id = GetInterstitialID();
	
				if(ads_enabled)
				{
					if( !string.IsNullOrEmpty(interstitial_id) )
					{
						LogMessage("Requesting interstitial");
						last_interstitial_request = Time.time;
	
						interstitial_loading = true;
	
						interstitial = new InterstitialAd(interstitial_id);
	
						interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
						interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
						interstitial.OnAdOpening += this.HandleInterstitialOpened;
						interstitial.OnAdClosed += this.HandleInterstitialClosed;
						interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
	
						GoogleMobileAds.Api.AdRequest.Builder ret_builder = createAdRequest();
	
						try
						{
							interstitial.LoadAd(ret_builder.Build());
						}
						catch (Exception e)
						{
							LogMessage("RequestInterstitial exception: " + e.Message, true);
							InterstitialReadyChanged(false);
						}
	
					}else
					{
						// Hook for subclasses; called when the interstitial ID is null or empty.
						OnInterstitialRequestError(interstitial_id);
					}
				}
			}
		}
	
		protected virtual void OnInterstitialRequestError(string id)
		{
			LogMessage("InterstitialRequestError empty id", true);
		}
	
		protected void LoadInterstitial()
		{
			RequestInterstitial(false);
		}
	
		/// <summary>
		/// Calls Show whether or not the ad has loaded; IsAdLoaded reports readiness.
		/// </summary>
		public void ShowInterstitialAd()
		{
			if (interstitial != null)
			{
				interstitial.Show();
			}
		}
	
		protected void DestroyInterstitial()
		{
			if (interstitial != null)
			{
				interstitial.Destroy();
				interstitial = null;
				interstitial_loading = false;
			}
		}
	
		/// <summary>
		/// No force option here. After a shown ad closes, last_ready is true, so the next
		/// interstitial loads immediately.
		/// </summary>
		protected void InterstitialReadyChanged(bool ready)
		{
			bool last_ready = interstitial_ready;
			interstitial_ready = ready;
			interstitial_loading = false;
	
			if (!ready)
			{
				DelayedCallHandler.StopDelayedCall( delayed_load_interstitial );
	
				if (last_ready || CanRequestAd(last_interstitial_request))
				{
					LoadInterstitial();
				}
				else
				{
					delayed_load_interstitial = DelayedCallHandler.DelayedCall( LoadInterstitial, request_interval, true );
				}
			}
	
			if(OnInterstitialEvent != null)
			{
				OnInterstitialEvent(GetNetworkType(), ready);
			}
		}
	
		private void InterstitialShown()
		{
			if (OnInterstitialShown != null)
			{
				OnInterstitialShown();
			}
		}
	
		private void InterstitialClosed()
		{
			if (OnInterstitialClosed != null)
			{
				OnInterstitialClosed();
			}
		}
	#endregion
	
	#region Reward
		/// <summary>
		/// RewardBasedVideoAd.Instance is a shared object, so handlers are attached only when the
		/// field is first set; later requests reuse it without destroying anything and pass the
		/// unit ID to LoadAd.
		/// </summary>
		protected void RequestRewardedAd(bool forse)
		{
			if(!rewarded_loading || forse)
			{
				if(rewardBasedVideo == null)
				{
					this.rewardBasedVideo = RewardBasedVideoAd.Instance;
					this.rewardBasedVideo.OnAdClosed += this.OnRewardedVideoAdClosed;
					this.rewardBasedVideo.OnAdFailedToLoad += this.OnRewardedVideoAdFailedToLoad;
					this.rewardBasedVideo.OnAdLoaded += this.OnRewardedVideoAdLoaded;
					this.rewardBasedVideo.OnAdLeavingApplication += this.OnRewardedVideoAdLeavingApplication;
					this.rewardBasedVideo.OnAdOpening += this.OnRewardedVideoAdOpening;
					this.rewardBasedVideo.OnAdRewarded += this.OnRewardedVideoAdRewarded;
					this.rewardBasedVideo.OnAdStarted += this.OnRewardedVideoAdStarted;
				}
	
				string rewarded_id = GetRewardedID();
	
				if( !string.IsNullOrEmpty(rewarded_id) )
				{
					LogMessage( "Requesting rewarded" );
					last_rewarded_request = Time.time;
	
					rewarded_loading = true;
	
					GoogleMobileAds.Api.AdRequest.Builder ret_builder = createAdRequest();
	
					try
					{
						rewardBasedVideo.LoadAd( ret_builder.Build(), rewarded_id);
					}
					catch (Exception e)
					{
						LogMessage("RequestRewardedAd exception: " + e.Message, true);
						RewardedReadyChanged(false);
					}
	
				}
				else
				{
					OnRewardedRequestError(rewarded_id);
				}
			}
		}
	
		/// <summary>
		/// Hook for subclasses; called when the rewarded ID is null or empty.
		/// </summary>
		protected virtual void OnRewardedRequestError(string id)
		{
			LogMessage("RewardedRequestError empty id", true);
		}
	
		protected void LoadRewardedVideoAd()
		{
			RequestRewardedAd(false);
		}
	
		public void ShowRewardedAd()
		{
			if (rewardBasedVideo != null)
			{
				rewardBasedVideo.Show();
			}
		}
	
		/// <summary>
		/// Mirrors InterstitialReadyChanged: a closed rewarded video had been ready and so reloads
		/// at once, while a quick failure waits request_interval seconds.
		/// </summary>
		protected void RewardedReadyChanged(bool ready)
		{
			bool last_ready = rewarded_ready;
			rewarded_ready = ready;
			rewarded_loading = false;
	
			if (!ready)
			{
				DelayedCallHandler.StopDelayedCall( delayed_load_rewarded );
	
				if (last_ready || CanRequestAd(last_rewarded_request))
				{
					LoadRewardedVideoAd();
				}
				else
				{
					delayed_load_rewarded = DelayedCallHandler.DelayedCall( LoadRewardedVideoAd, request_interval, true );
				}
			}
	
			if(OnRewardedEvent != null)
			{
				OnRewardedEvent(GetNetworkType(), ready);
			}
		}
	
		private void RewardedShown()
		{
			if (OnRewardedShown != null)
			{
				OnRewardedShown();
			}
		}
	
		private void RewardedClosed()
		{
			if (OnRewardedClosed != null)
			{
				OnRewardedClosed();
			}
		}
	
		private void RewardedCompleted()
		{
			if (OnRewardedCompleted != null)
			{
				OnRewardedCompleted();
			}
		}
	#endregion
	
	#region Native
		public void ShowNativeAd(bool show)
		{
		}
	
		public void RefreshNativeAd(ADS.AdPosition ad_pos_obtavel, ADS.AdSize ad_size_obtavel)
		{
	
		}
	
		protected void LoadNativeAd(bool forse = false)
		{
	
		}
	
		protected void DestroyNative()
		{
	
		}
	
	
	#endregion
		/// <summary>
		/// The ready change and its events are queued for a later frame through NextFrameCall
		/// rather than run inside the SDK callback; the error map is updated immediately.
		/// </summary>
		protected void HandleAdLoaded(object sender, EventArgs args)
		{
			LogMessage("Banner Ad loaded");
	
			NextFrameCall.Add(()=>
			{
				BannerReadyChanged(true);
			});
	
			currentLoadedErrors.Remove(AdType.Banner);
		}
	
		/// <summary>
		/// Records the SDK message for GetCurrentError and queues the not-ready path, which retries
		/// according to request_interval.
		/// </summary>
		protected void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			string error = args.Message;
	
			LogMessage("Failed to receive Banner Ad with message: "+ error, true);
	
			NextFrameCall.Add(()=>
			{
				BannerReadyChanged(false);
			});
			currentLoadedErrors[AdType.Banner] = error;
		}
	
		protected void HandleAdOpened(object sender, EventArgs args)
		{
			LogMessage("Banner Ad opened");
		}
	
		protected void HandleAdClosing(object sender, EventArgs args)
		{
			LogMessage("Banner Ad closing");
		}
	
		protected void HandleAdClosed(object sender, EventArgs args)
		{
			LogMessage("Banner Ad closed");
		}
	
		protected void HandleAdLeftApplication(object sender, EventArgs args)
		{
			LogMessage("Banner Ad left application");
		}
	
		// Interstitial
		protected void HandleInterstitialClosed(object sender, EventArgs args)
		{
			// Listeners hear the close first; next frame the interstitial is marked not ready, and
			// because it was ready this reloads immediately.
			LogMessage("Interstitial closed");
	
			InterstitialClosed();
	
			NextFrameCall.Add(()=>
			{
				InterstitialReadyChanged(false);
			});
		}
	
		/// <summary>
		/// Stores the failure text and queues a not-ready change, which throttles the next attempt.
		/// </summary>
		protected void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			string error = args.Message;
	
			LogMessage("Interstitial failed to load with message: " + error, true);
	
			NextFrameCall.Add(()=>
			{
				InterstitialReadyChanged(false);
			});
			currentLoadedErrors[AdType.Interstitial] = error;
		}
	
		protected void HandleInterstitialLoaded(object sender, EventArgs args)
		{
			LogMessage("Interstitial loaded");
			NextFrameCall.Add(()=>
			{
				InterstitialReadyChanged(true);
			});
			currentLoadedErrors.Remove(AdType.Interstitial);
		}
	
		/// <summary>
		/// Opening is treated as the shown moment for OnInterstitialShown.
		/// </summary>
		protected void HandleInterstitialOpened(object sender, EventArgs args)
		{
			LogMessage("Interstitial opened");
			InterstitialShown();
		}
	
		protected void HandleInterstitialClosing(object sender, EventArgs args)
		{
			LogMessage("Interstitial Closing");
		}
	
		protected void HandleInterstitialLeftApplication(object sender, EventArgs args)
		{
			LogMessage("Interstitial left Application");
		}
	
		/// <summary>
		/// The closed event fires before the queued not-ready change that reloads the next rewarded
		/// video.
		/// </summary>
		protected void OnRewardedVideoAdClosed(object sender, EventArgs e)
		{
			LogMessage("Rewarded Video Ad Closed");
	
			RewardedClosed();
	
			NextFrameCall.Add(()=>
			{
				RewardedReadyChanged(false);
			});
		}
	
		/// <summary>
		/// Raises OnRewardedCompleted without passing the Reward amount or type on.
		/// </summary>
		protected void OnRewardedVideoAdRewarded(object sender, Reward e)
		{
			LogMessage("Rewarded Video Ad Rewarded");
	
			RewardedCompleted();
		}
	
		/// <summary>
		/// Stores the failure text and queues a not-ready change, which throttles the next attempt.
		/// </summary>
		protected void OnRewardedVideoAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			string error = e.Message;
	
			LogMessage("Rewarded Video Ad Failed To Load: " + e.Message, true);
	
			NextFrameCall.Add(()=>
			{
				RewardedReadyChanged(false);
			});
			currentLoadedErrors[AdType.Rewarded] = error;
		}
	
		protected void OnRewardedVideoAdLeavingApplication(object sender, EventArgs e)
		{
			LogMessage("Rewarded Video Ad Leaving Application");
		}
	
		protected void OnRewardedVideoAdLoaded(object sender, EventArgs e)
		{
			LogMessage("Rewarded Video Ad Loaded");
	
			NextFrameCall.Add(()=>
			{
				RewardedReadyChanged(true);
			});
			currentLoadedErrors.Remove(AdType.Rewarded);
		}
	
		/// <summary>
		/// Opening is treated as the shown moment for OnRewardedShown.
		/// </summary>
		protected void OnRewardedVideoAdOpening(object sender, EventArgs e)
		{
			LogMessage("Rewarded Video Ad Opening");
	
			RewardedShown();
		}
	
		protected void OnRewardedVideoAdStarted(object sender, EventArgs e)
		{
			LogMessage("Rewarded Video Ad Started");
		}
	}
}
