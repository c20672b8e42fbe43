/*
 * Serves in-house full-screen and rewarded ads through two InterstitialListener objects, reporting
 * load results, shows, closes and completion through the IAdProvider events; banner, native,
 * enable, disable and Init calls do nothing. Each listener is created lazily by the first
 * IsAdLoaded query for its type, which also sends the first request. Listener callbacks arrive
 * through explicitly implemented interface members. These record errors and pass to
 * InterstitialReadyChanged or RewardedReadyChanged, which request again at once or after
 * request_interval seconds whenever an ad is not ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.ADS.TargetAd
{
  /// <summary>
  /// Both interfaces declare OnLoaded, OnShown, OnClosed and OnClicked, so they are implemented
  /// explicitly to keep interstitial and rewarded callbacks apart.
  /// </summary>
  public class OBTAVELTargetProvider : IAdProvider, OBTAVEL.ADS.TargetAd.Unity.IInterstitialProvider, OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider
  {
    private OBTAVEL.ADS.TargetAd.Unity.InterstitialListener interstitial;
    private OBTAVEL.ADS.TargetAd.Unity.InterstitialListener rewarded_video;
    /// <summary>
    /// Time.time of the latest request per type; reset to 0 on close so the next request is not
    /// delayed.
    /// </summary>
    private float last_interstitial_request;
    private float last_rewarded_request;
    /// <summary>
    /// Pending retry coroutines, stopped before a new one is scheduled so each type has at most
    /// one.
    /// </summary>
    private Coroutine delayed_load_interstitial;
    private Coroutine delayed_load_rewarded;
    private float request_interval = 10f;
    private Dictionary<AdType, string> currentLoadedErrors = new Dictionary<AdType, string>();

    public event Action<AdNetwork, bool> OnBannerEvent;

    public event Action<AdNetwork, bool> OnNativeEvent;

    public event Action<AdNetwork, bool> OnInterstitialEvent;

    public event Action<AdNetwork, bool> OnRewardedEvent;

    public event Action<string, bool> OnMessageLogged;

    public event Action OnInterstitialShown;

    public event Action OnInterstitialClosed;

    public event Action OnBannerReadyChanged;

    public event Action OnNativeReadyChanged;

    public event Action OnRewardedShown;

    public event Action OnRewardedClosed;

    public event Action OnRewardedCompleted;

    public void DisableAds()
    {
    }

    public void EnableAds()
    {
    }

    public string GetCurrentError(AdType type)
    {
      string error = string.Empty;
      this.currentLoadedErrors.TryGetValue(type, out error);
      return error ?? string.Empty;
    }

    public string GetMediationAdapterClassName(AdType type)
    {
      return "OBTAVELTargetAdapter";
    }

    public string[] GetNecessaryParams()
    {
      return new string[0];
    }

    public AdNetwork GetNetworkType()
    {
      return AdNetwork.GBTeam;
    }

    public void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings)
    {
    }

    /// <summary>
    /// The first query for a type creates its listener, starts a request and returns false; later
    /// queries ask the listener. Banner and native always return false.
    /// </summary>
    public bool IsAdLoaded(AdType type)
    {
      switch (type)
      {
        case AdType.Interstitial:
          if (this.interstitial == null)
          {
            this.interstitial = new OBTAVEL.ADS.TargetAd.Unity.InterstitialListener((OBTAVEL.ADS.TargetAd.Unity.IInterstitialProvider) this, new ServerParams());
            this.RequestInterstitialAD();
            return false;
          }
          return this.interstitial.IsLoaded();
        case AdType.Rewarded:
          if (this.rewarded_video == null)
          {
            this.rewarded_video = new OBTAVEL.ADS.TargetAd.Unity.InterstitialListener((OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider) this, new ServerParams());
            this.RequestRewardedAD();
            return false;
          }
          return this.rewarded_video.IsLoaded();
        default:
          return false;
      }
    }

    public void SetRequestInterval(float interval)
    {
      this.request_interval = interval;
    }

    /// <summary>
    /// Needs the listener created by IsAdLoaded(AdType.Interstitial); before that the field is null
    /// and this call throws a NullReferenceException. ShowInterstitialAd has the same requirement.
    /// </summary>
    public void RequestInterstitialAD()
    {
      this.last_interstitial_request = Time.time;
      this.interstitial.Request();
    }

    public void ShowInterstitialAd()
    {
      this.interstitial.Show();
    }

    void OBTAVEL.ADS.TargetAd.Unity.IInterstitialProvider.OnClicked()
    {
    }

    void OBTAVEL.ADS.TargetAd.Unity.IInterstitialProvider.OnClosed()
    {
      Action interstitialClosed = this.OnInterstitialClosed;
      if (interstitialClosed != null)
        interstitialClosed();
      // Zeroing the timestamp makes the elapsed time equal Time.time. Once the game has run at
      // least request_interval seconds, the replacement is requested at once: at Time.time 120
      // with interval 10, 120 >= 10.
      this.last_interstitial_request = 0.0f;
      this.InterstitialReadyChanged(false);
    }

    void OBTAVEL.ADS.TargetAd.Unity.IInterstitialProvider.OnLoaded(int error_code)
    {
      // An error_code of -1 counts as success; any other code is stored as its decimal string for
      // GetCurrentError.
      bool loaded = error_code == -1;
      if (loaded)
        this.currentLoadedErrors.Remove(AdType.Interstitial);
      else
        this.currentLoadedErrors[AdType.Interstitial] = error_code.ToString();
      this.InterstitialReadyChanged(loaded);
    }

    void OBTAVEL.ADS.TargetAd.Unity.IInterstitialProvider.OnShown()
    {
      Action interstitialShown = this.OnInterstitialShown;
      if (interstitialShown == null)
        return;
      interstitialShown();
    }

    /// <summary>
    /// There is no loading flag here, so a not-ready result always starts a request. It goes out at
    /// once if request_interval has passed since the last one, otherwise as a delayed call after a
    /// full interval. Example: interval 10, request at t=4, failure at t=6 gives a request at t=16.
    /// </summary>
    protected void InterstitialReadyChanged(bool ready)
    {
      if (!ready)
      {
        DelayedCallHandler.StopDelayedCall(this.delayed_load_interstitial);
        if ((double) Time.time - (double) this.last_interstitial_request >= (double) this.request_interval)
          this.RequestInterstitialAD();
        else
          this.delayed_load_interstitial = DelayedCallHandler.DelayedCall(new Action(this.RequestInterstitialAD), this.request_interval, true);
      }
      Action<AdNetwork, bool> onInterstitialEvent = this.OnInterstitialEvent;
      if (onInterstitialEvent == null)
        return;
      onInterstitialEvent(this.GetNetworkType(), ready);
    }

    /// <summary>
    /// Same precondition as RequestInterstitialAD, with the listener created by
    /// IsAdLoaded(AdType.Rewarded).
    /// </summary>
    public void RequestRewardedAD()
    {
      this.last_rewarded_request = Time.time;
      this.rewarded_video.Request();
    }

    public void ShowRewardedAd()
    {
      this.rewarded_video.Show();
    }

    void OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider.OnLoaded(int error_code)
    {
      bool loaded = error_code == -1;
      if (loaded)
        this.currentLoadedErrors.Remove(AdType.Rewarded);
      else
        this.currentLoadedErrors[AdType.Rewarded] = error_code.ToString();
      this.RewardedReadyChanged(loaded);
    }

    void OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider.OnShown()
    {
      Action rewardedShown = this.OnRewardedShown;
      if (rewardedShown == null)
        return;
      rewardedShown();
    }

    void OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider.OnClosed()
    {
      Action rewardedClosed = this.OnRewardedClosed;
      if (rewardedClosed != null)
        rewardedClosed();
      this.last_rewarded_request = 0.0f;
      this.RewardedReadyChanged(false);
    }

    /// <summary>
    /// Completion is raised as its own event, separate from OnClosed.
    /// </summary>
    void OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider.OnCompleted()
    {
      Action rewardedCompleted = this.OnRewardedCompleted;
      if (rewardedCompleted == null)
        return;
      rewardedCompleted();
    }

    void OBTAVEL.ADS.TargetAd.Unity.IRewardedProvider.OnClicked()
    {
    }

    /// <summary>
    /// Same retry rule as InterstitialReadyChanged, using the rewarded timestamp and coroutine, and
    /// raises OnRewardedEvent.
    /// </summary>
    protected void RewardedReadyChanged(bool ready)
    {
      if (!ready)
      {
        DelayedCallHandler.StopDelayedCall(this.delayed_load_rewarded);
        if ((double) Time.time - (double) this.last_rewarded_request >= (double) this.request_interval)
          this.RequestRewardedAD();
        else
          this.delayed_load_rewarded = DelayedCallHandler.DelayedCall(new Action(this.RequestRewardedAD), this.request_interval, true);
      }
      Action<AdNetwork, bool> onRewardedEvent = this.OnRewardedEvent;
      if (onRewardedEvent == null)
        return;
      onRewardedEvent(this.GetNetworkType(), ready);
    }

    public void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size)
    {
    }

    public void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size)
    {
    }

    public void ShowBannerAd(bool show)
    {
    }

    public void ShowNativeAd(bool show)
    {
    }
  }
}
