/*
 * Adapts a native AdMob plugin to the IAdProvider contract for banners and interstitials; native
 * and rewarded calls do nothing. The plugin is reached through AdmobAd.Instance() and the static
 * events of an AdmobAdAgent component. Init finds or creates the agent, stores the child-directed,
 * family and non-personalized flags, subscribes to agent events, passes ad unit ids from the
 * settings dictionary and starts loading both formats. Agent callbacks are deferred to the next
 * frame. BannerReadyChanged or InterstitialReadyChanged then update the ready and loading flags,
 * raise the provider events and, when an ad is not ready, request another at once or after
 * request_interval seconds.
 */
using System;
using System.Collections.Generic;
using OBTAVEL.ADS;
using UnityEngine;

namespace OBTAVEL {
  /// <summary>
  /// Keeps one pending retry coroutine per format and the last error string per format; its ready
  /// flags are read by IsAdLoaded and gate ShowBanner.
  /// </summary>
  public class NeatPlugProvider : IAdProvider {
    private AdmobAdAgent agent;
    private bool non_personalized;
    private bool is_designed_for_families;
    /// <summary>
    /// interstitial_loading and interstitial_ready together block duplicate requests:
    /// LoadInterstitial returns while either is set, and only InterstitialReadyChanged clears
    /// loading.
    /// </summary>
    private bool interstitial_ready;
    private bool interstitial_loading;
    /// <summary>
    /// Same pair for banners, except that LoadBanner(true) ignores both flags.
    /// </summary>
    private bool banner_ready;
    private bool banner_loading;
    /// <summary>
    /// Time.time of the latest request, compared in CanRequestAd to choose between an immediate and
    /// a delayed retry.
    /// </summary>
    private float last_banner_request;
    private float last_interstitial_request;
    /// <summary>
    /// These two defaults hold only until Init overwrites them with its arguments.
    /// </summary>
    private bool tagged_for_children = true;
    private bool ads_enabled = true;
    /// <summary>
    /// Seconds to wait before retrying a failed request; SetRequestInterval changes it for later
    /// retries.
    /// </summary>
    private float request_interval = 10f;
    protected AdPosition ad_pos = AdPosition.BottomCenter;
    /// <summary>
    /// Starts at the AdSize zero value, so the first RefreshBannerAd with any other size forces a
    /// reload.
    /// </summary>
    protected AdSize ad_size;
    /// <summary>
    /// banner_type and banner_position are what LoadBanner sends; RefreshBannerAd recomputes them
    /// from ad_size and ad_pos.
    /// </summary>
    protected AdmobAd.BannerAdType banner_type = AdmobAd.BannerAdType.Universal_Banner_320x50;
    protected AdmobAd.AdLayout banner_position = AdmobAd.AdLayout.Bottom_Centered;
    /// <summary>
    /// Handles of scheduled retries, kept so the ReadyChanged methods can stop one before
    /// scheduling another, leaving at most one pending per format.
    /// </summary>
    private Coroutine delayed_load_banner;
    private Coroutine delayed_load_interstitial;
    private bool is_initialised;
    /// <summary>
    /// Keys looked up in the Init settings dictionary for the banner and interstitial unit ids;
    /// GetNecessaryParams reports the same two.
    /// </summary>
    protected string banner_param = "NEATPLUG_BANNER_ID";
    protected string interstitial_param = "NEATPLUG_INTERSTITIAL_ID";
    /// <summary>
    /// Last failure message per ad type, set by the failure callbacks and removed on a successful
    /// load.
    /// </summary>
    private Dictionary<AdType, string> currentLoadedErrors = new Dictionary<AdType, string>();

    public event Action<AdNetwork, bool> OnBannerEvent;

    public event Action<string, bool> OnMessageLogged;

    public event Action OnInterstitialShown;

    public event Action<AdNetwork, bool> OnNativeEvent;

    public event Action<AdNetwork, bool> OnInterstitialEvent;

    public event Action<AdNetwork, bool> OnRewardedEvent;

    public event Action OnInterstitialClosed;

    public event Action OnBannerReadyChanged;

    public event Action OnNativeReadyChanged;

    public event Action OnRewardedShown;

    public event Action OnRewardedClosed;

    public event Action OnRewardedCompleted;

    protected delegate void LoadAd();

    public void ShowNativeAd(bool show) {
    }

    public void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size) {
    }

    public void ShowRewardedAd() {
    }

    /// <summary>
    /// Returns the AdNetwork name, which GetNetworkType fixes at AdMob.
    /// </summary>
    public string ToString() {
      return this.GetNetworkType().ToString();
    }

    /// <summary>
    /// True once request_interval seconds of game time have passed since last_time; with interval
    /// 10 and last_time 3, it is false at 12.9 and true at 13.
    /// </summary>
    private bool CanRequestAd(float last_time) {
      return (double) Time.time - (double) last_time >= (double) this.request_interval;
    }

    /// <summary>
    /// Prefixes the runtime type name and forwards to OnMessageLogged; with no subscriber the
    /// message is dropped.
    /// </summary>
    protected void LogMessage(string message, bool error = false) {
      Action<string, bool> onMessageLogged = this.OnMessageLogged;
      if (onMessageLogged == null)
        return;
      onMessageLogged(this.GetType().ToString() + " " + message, error);
    }

    public AdNetwork GetNetworkType() {
      return AdNetwork.AdMob;
    }

    public string[] GetNecessaryParams() {
      return new string[2] {
        this.banner_param,
        this.interstitial_param
      };
    }

    public virtual void SetRequestInterval(float interval) {
      this.request_interval = interval;
    }

    /// <summary>
    /// The agent is looked up in the scene first, and a GameObject kept across scene loads is
    /// created with a new AdmobAdAgent only when none exists. Flags are stored before loading, and
    /// listeners are attached before any load can report back.
    /// </summary>
    public void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings) {
      this.agent = UnityEngine.Object.FindObjectOfType<AdmobAdAgent>();
      if (this.agent == null) {
        this.LogMessage("AdmobAdAgent not found - creating new instance");
        GameObject agent_object = new GameObject();
        UnityEngine.Object.DontDestroyOnLoad(agent_object);
        this.agent = agent_object.AddComponent<AdmobAdAgent>();
      }
      this.non_personalized = non_personalized;
      this.is_designed_for_families = for_families;
      this.tagged_for_children = children_tagged;
      this.ads_enabled = ads_enabled;
      this.LogMessage(string.Format("Initializing with ads_enabled={0}, tagged_for_children={1}, is_designed_for_families={2}, non_personalized={3}", this.ads_enabled, this.tagged_for_children, this.is_designed_for_families, non_personalized));
      // The agent events are static, so each Init call attaches another set of handlers until
      // UnsubscribeListeners removes them.
      this.SubscribeListeners();
      this.InitAdMob(settings);
      // Loading starts even when InitAdMob returned without ids; is_initialised only appears in
      // log messages.
      this.LoadBanner();
      this.LoadInterstitial();
    }

    /// <summary>
    /// settings must be a Dictionary&lt;string, string&gt;; any other object becomes null through
    /// the as cast. The plugin is initialised, and is_initialised set, only when both keys are
    /// present; otherwise the method returns without logging.
    /// </summary>
    protected void InitAdMob(object settings) {
      Dictionary<string, string> ids = settings as Dictionary<string, string>;
      this.LogMessage("Processing params: " + Utils.ConvertToString(ids));
      string banner_id;
      string interstitial_id;
      if (ids == null || !ids.TryGetValue(this.banner_param, out banner_id) || !ids.TryGetValue(this.interstitial_param, out interstitial_id))
        return;
      AdmobAd.Instance().Init(banner_id, interstitial_id);
      this.is_initialised = true;
    }

    /// <summary>
    /// Hides the banner and leaves loaded state as it is; while disabled, LoadBanner returns early
    /// and IsAdLoaded reports interstitials as not loaded.
    /// </summary>
    public void DisableAds() {
      this.ads_enabled = false;
      this.HideBanner();
    }

    /// <summary>
    /// Requests both formats again; each load returns early if that format is already loading or
    /// ready.
    /// </summary>
    public void EnableAds() {
      this.ads_enabled = true;
      this.LoadBanner();
      this.LoadInterstitial();
    }

    /// <summary>
    /// Maps by enum member name, passing Bottom_Centered as the default value.
    /// </summary>
    protected AdmobAd.AdLayout ConvertPosition(AdPosition pos) {
      return Utils.ToEnum<AdmobAd.AdLayout>(pos.ToString(), AdmobAd.AdLayout.Bottom_Centered);
    }

    /// <summary>
    /// Same name-based mapping onto AdmobAdAgent.AdLayout, with BottomCenter as the default value.
    /// </summary>
    protected AdmobAdAgent.AdLayout ConvertAgentPosition(AdPosition pos) {
      return Utils.ToEnum<AdmobAdAgent.AdLayout>(pos.ToString(), AdmobAdAgent.AdLayout.BottomCenter);
    }

    /// <summary>
    /// Sizes not listed here fall through to Universal_Banner_320x50, the same type as
    /// Standard_banner_320x50.
    /// </summary>
    protected AdmobAd.BannerAdType ConvertAdSize(AdSize size) {
      if (size == AdSize.IAB_fullsize_banner_468x60)
        return AdmobAd.BannerAdType.Tablets_IAB_Banner_468x60;
      if (size == AdSize.IAB_leaderboard_728x90)
        return AdmobAd.BannerAdType.Tablets_IAB_LeaderBoard_728x90;
      if (size == AdSize.IAB_medium_rectangle_300x250)
        return AdmobAd.BannerAdType.Tablets_IAB_MRect_300x250;
      if (size == AdSize.IAB_SkyScraper_160x600)
        return AdmobAd.BannerAdType.Tablets_IAB_SkyScraper_160x600;
      if (size == AdSize.Standard_banner_320x50)
        return AdmobAd.BannerAdType.Universal_Banner_320x50;
      return size == AdSize.Smart_banner ? AdmobAd.BannerAdType.Universal_SmartBanner : AdmobAd.BannerAdType.Universal_Banner_320x50;
    }

    /// <summary>
    /// Every handler added here has a matching removal in UnsubscribeListeners, which works because
    /// both build delegates to the same instance methods.
    /// </summary>
    protected void SubscribeListeners() {
      AdmobAdAgent.OnReceiveAd += new AdmobAdAgent.OnReceiveAd_Delegate(this.OnReceiveAd);
      AdmobAdAgent.OnFailedToReceiveAd += new AdmobAdAgent.OnFailedToReceiveAd_Delegate(this.OnFailedToReceiveAd);
      AdmobAdAgent.OnReceiveAdInterstitial += new AdmobAdAgent.OnReceiveAdInterstitial_Delegate(this.OnReceiveAdInterstitial);
      AdmobAdAgent.OnFailedToReceiveAdInterstitial += new AdmobAdAgent.OnFailedToReceiveAdInterstitial_Delegate(this.OnFailedToReceiveAdInterstitial);
      AdmobAdAgent.OnPresentScreenInterstitial += new AdmobAdAgent.OnPresentScreenInterstitial_Delegate(this.OnPresentScreenInterstitial);
      AdmobAdAgent.OnDismissScreenInterstitial += new AdmobAdAgent.OnDismissScreenInterstitial_Delegate(this.OnDismissScreenInterstitial);
      AdmobAdAgent.OnAdShown += new AdmobAdAgent.OnAdShown_Delegate(this.OnAdShown);
      AdmobAdAgent.OnAdHidden += new AdmobAdAgent.OnAdHidden_Delegate(this.OnAdHidden);
      AdmobAdAgent.OnLeaveApplicationInterstitial += new AdmobAdAgent.OnLeaveApplicationInterstitial_Delegate(this.OnLeaveApplicationInterstitial);
      AdmobAdAgent.OnLeaveApplication += new AdmobAdAgent.OnLeaveApplication_Delegate(this.OnLeaveApplication);
    }

    protected void UnsubscribeListeners() {
      AdmobAdAgent.OnReceiveAd -= new AdmobAdAgent.OnReceiveAd_Delegate(this.OnReceiveAd);
      AdmobAdAgent.OnFailedToReceiveAd -= new AdmobAdAgent.OnFailedToReceiveAd_Delegate(this.OnFailedToReceiveAd);
      AdmobAdAgent.OnReceiveAdInterstitial -= new AdmobAdAgent.OnReceiveAdInterstitial_Delegate(this.OnReceiveAdInterstitial);
      AdmobAdAgent.OnFailedToReceiveAdInterstitial -= new AdmobAdAgent.OnFailedToReceiveAdInterstitial_Delegate(this.OnFailedToReceiveAdInterstitial);
      AdmobAdAgent.OnPresentScreenInterstitial -= new AdmobAdAgent.OnPresentScreenInterstitial_Delegate(this.OnPresentScreenInterstitial);
      AdmobAdAgent.OnDismissScreenInterstitial -= new AdmobAdAgent.OnDismissScreenInterstitial_Delegate(this.OnDismissScreenInterstitial);
      AdmobAdAgent.OnAdShown -= new AdmobAdAgent.OnAdShown_Delegate(this.OnAdShown);
      AdmobAdAgent.OnAdHidden -= new AdmobAdAgent.OnAdHidden_Delegate(this.OnAdHidden);
      AdmobAdAgent.OnLeaveApplicationInterstitial -= new AdmobAdAgent.OnLeaveApplicationInterstitial_Delegate(this.OnLeaveApplicationInterstitial);
      AdmobAdAgent.OnLeaveApplication -= new AdmobAdAgent.OnLeaveApplication_Delegate(this.OnLeaveApplication);
    }

    /// <summary>
    /// Banner and interstitial report the literal "Unknown"; any other type gets an empty string.
    /// </summary>
    public string GetMediationAdapterClassName(AdType type) {
      return type == AdType.Banner || type == AdType.Interstitial ? "Unknown" : string.Empty;
    }

    /// <summary>
    /// When the type has no entry, the result is an empty string.
    /// </summary>
    public string GetCurrentError(AdType type) {
      string error = string.Empty;
      this.currentLoadedErrors.TryGetValue(type, out error);
      return error ?? string.Empty;
    }

    /// <summary>
    /// Banner readiness ignores ads_enabled, while an interstitial also needs ads to be enabled.
    /// </summary>
    public bool IsAdLoaded(AdType type) {
      switch (type) {
        case AdType.Banner:
          return this.banner_ready;
        case AdType.Interstitial:
          return this.ads_enabled && this.interstitial_ready;
        default:
          return false;
      }
    }

    public void AdRequest(AdType type, bool force) {
    }

    protected void LoadBanner() {
      this.LoadBanner(false);
    }

    /// <summary>
    /// Without force, a request goes out only when the banner is neither loading nor ready. Force
    /// skips that check, so a reload can start while one is in flight, but ads_enabled false blocks
    /// both.
    /// </summary>
    protected void LoadBanner(bool force) {
      if (!this.ads_enabled || !(force || !this.banner_loading && !this.banner_ready))
        return;
      this.LogMessage("Requesting banner is_initialised = " + this.is_initialised.ToString());
      // The flag and timestamp are set before the plugin call, so BannerReadyChanged measures the
      // retry interval from this request.
      this.banner_loading = true;
      this.last_banner_request = Time.time;
      // Queried from the plugin for the current banner_type; only the iOS branch uses it.
      Vector2 adSizeInPixels = AdmobAd.Instance().GetAdSizeInPixels(this.banner_type);
      // Child-directed tag as enum value 1 when tagged and 0 otherwise; interstitials use the same
      // conversion.
      AdmobAd.TagForChildrenDirectedTreatment tagging = (AdmobAd.TagForChildrenDirectedTreatment) (this.tagged_for_children ? 1 : 0);
      Dictionary<string, string> extras = new Dictionary<string, string>();
      extras.Add(nameof (is_designed_for_families), this.is_designed_for_families ? "true" : "false");
      // The non_personalized flag goes out as "1" or "0" under the "pma" key; only banner requests
      // carry it.
      extras.Add("pma", this.non_personalized ? "1" : "0");
      try {
        // Android places the banner by banner_position. iOS passes two computed ints: half the
        // screen height minus half the banner height, and a quarter of the screen width minus a
        // quarter of the banner width. On a 1920x1080 screen with a reported 320x50 banner, that
        // gives 960-25=935 and 270-80=190. On other platforms no call is made and banner_loading
        // stays set, so non-forced requests return early.
        if (Application.platform == RuntimePlatform.Android)
          AdmobAd.Instance().LoadBannerAd(this.banner_type, this.banner_position, Vector2.zero, true, extras, tagging);
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
          AdmobAd.Instance().LoadBannerAd(this.banner_type, (int) (Screen.height * 0.5 - adSizeInPixels.y * 0.5), (int) (Screen.width * 0.25 - adSizeInPixels.x * 0.25), true, extras, tagging);
      } catch (Exception ex) {
        // A thrown plugin error is treated like a failed load, which starts the retry logic.
        this.LogMessage("LoadBanner exception: " + ex.Message, true);
        this.BannerReadyChanged(false);
      }
    }

    public void ShowBannerAd(bool show) {
      if (show)
        this.ShowBanner();
      else
        this.HideBanner();
    }

    /// <summary>
    /// A size change forces a new load with the converted type. A position change only moves the
    /// existing banner through RepositionBannerAd. Both can happen in one call, size first.
    /// </summary>
    public void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size) {
      if (this.ad_size != ad_size) {
        this.ad_size = ad_size;
        this.banner_type = this.ConvertAdSize(ad_size);
        this.LoadBanner(true);
      }
      if (this.ad_pos == ad_pos)
        return;
      this.ad_pos = ad_pos;
      this.banner_position = this.ConvertPosition(ad_pos);
      this.LogMessage("RepositionBannerAd is_initialised = " + this.is_initialised.ToString());
      AdmobAd.Instance().RepositionBannerAd(this.banner_position);
    }

    /// <summary>
    /// Shows only when a banner has loaded; otherwise the request is dropped, not queued, and a
    /// later ShowBannerAd call is needed.
    /// </summary>
    protected void ShowBanner() {
      this.LogMessage("ShowBanner: banner_ready - " + this.banner_ready.ToString() + " is_initialised=" + this.is_initialised.ToString());
      if (!this.banner_ready)
        return;
      AdmobAd.Instance().ShowBannerAd();
    }

    /// <summary>
    /// Hides whether or not a banner is loaded.
    /// </summary>
    protected void HideBanner() {
      this.LogMessage("HideBanner is_initialised=" + this.is_initialised.ToString());
      AdmobAd.Instance().HideBannerAd();
    }

    /// <summary>
    /// Runs on every load result. banner_loading is cleared before any retry, since LoadBanner
    /// returns early while it is set. On not ready, any pending retry is stopped. The banner
    /// reloads at once if it had been ready or the interval has passed, otherwise after
    /// request_interval seconds. Example: interval 10, request at t=3, failure at t=5 gives a load
    /// at t=15.
    /// </summary>
    protected void BannerReadyChanged(bool ready) {
      bool last_ready = this.banner_ready;
      this.banner_ready = ready;
      this.banner_loading = false;
      if (!this.banner_ready) {
        DelayedCallHandler.StopDelayedCall(this.delayed_load_banner);
        if (last_ready || this.CanRequestAd(this.last_banner_request))
          this.LoadBanner();
        else
          this.delayed_load_banner = DelayedCallHandler.DelayedCall(new Action(this.LoadBanner), this.request_interval, true);
      }
      // Events fire after state and any retry are set up, so handlers see the new ready value.
      Action<AdNetwork, bool> onBannerEvent = this.OnBannerEvent;
      if (onBannerEvent != null)
        onBannerEvent(this.GetNetworkType(), ready);
      Action bannerReadyChanged = this.OnBannerReadyChanged;
      if (bannerReadyChanged == null)
        return;
      bannerReadyChanged();
    }

    /// <summary>
    /// Unlike LoadBanner, there is no ads_enabled check and no force option. The extras hold only
    /// the families flag and are null when it is off.
    /// </summary>
    private void LoadInterstitial() {
      if (this.interstitial_loading || this.interstitial_ready)
        return;
      this.LogMessage("Requesting interstitial is_initialised=" + this.is_initialised.ToString());
      this.interstitial_loading = true;
      this.last_interstitial_request = Time.time;
      AdmobAd.TagForChildrenDirectedTreatment tagging = (AdmobAd.TagForChildrenDirectedTreatment) (this.tagged_for_children ? 1 : 0);
      Dictionary<string, string> extras = !this.is_designed_for_families ? null : new Dictionary<string, string>() {
        {
          "is_designed_for_families",
          "true"
        }
      };
      try {
        AdmobAd.Instance().LoadInterstitialAd(true, extras, tagging);
      } catch (Exception ex) {
        this.LogMessage("LoadInterstitial exception: " + ex.Message, true);
        this.InterstitialReadyChanged(false);
      }
    }

    /// <summary>
    /// Passes straight to the plugin without checking interstitial_ready.
    /// </summary>
    public void ShowInterstitialAd() {
      this.LogMessage("Show Interstitial is_initialised=" + this.is_initialised.ToString());
      AdmobAd.Instance().ShowInterstitialAd();
    }

    /// <summary>
    /// Same retry rule as BannerReadyChanged. A just-shown interstitial counts as previously ready,
    /// so its replacement is requested immediately. Only OnInterstitialEvent is raised.
    /// </summary>
    protected void InterstitialReadyChanged(bool ready) {
      bool last_ready = this.interstitial_ready;
      this.interstitial_loading = false;
      this.interstitial_ready = ready;
      if (!ready) {
        DelayedCallHandler.StopDelayedCall(this.delayed_load_interstitial);
        if (last_ready || this.CanRequestAd(this.last_interstitial_request))
          this.LoadInterstitial();
        else
          this.delayed_load_interstitial = DelayedCallHandler.DelayedCall(new Action(this.LoadInterstitial), this.request_interval, true);
      }
      Action<AdNetwork, bool> onInterstitialEvent = this.OnInterstitialEvent;
      if (onInterstitialEvent == null)
        return;
      onInterstitialEvent(this.GetNetworkType(), ready);
    }

    private void InterstitialShown() {
      Action interstitialShown = this.OnInterstitialShown;
      if (interstitialShown == null)
        return;
      interstitialShown();
    }

    private void InterstitialClosed() {
      Action interstitialClosed = this.OnInterstitialClosed;
      if (interstitialClosed == null)
        return;
      interstitialClosed();
    }

    /// <summary>
    /// Error state is updated immediately, but the ready change is deferred to the next frame
    /// through NextFrameCall.
    /// </summary>
    private void OnReceiveAd() {
      this.LogMessage("OnReceiveAd() Fired.");
      NextFrameCall.Add(() => this.BannerReadyChanged(true));
      this.currentLoadedErrors.Remove(AdType.Banner);
    }

    /// <summary>
    /// Stores the message for GetCurrentError; the deferred false result starts the retry logic.
    /// </summary>
    private void OnFailedToReceiveAd(string error) {
      this.LogMessage("OnFailedToReceiveAd() Fired. Error: " + error, true);
      NextFrameCall.Add(() => this.BannerReadyChanged(false));
      this.currentLoadedErrors[AdType.Banner] = error;
    }

    private void OnAdShown() {
      this.LogMessage("OnAdShown() Fired.");
    }

    private void OnAdHidden() {
      this.LogMessage("OnAdHidden() Fired.");
    }

    private void OnLeaveApplication() {
      this.LogMessage("OnLeaveApplication() Fired.");
    }

    private void OnReceiveAdInterstitial() {
      this.LogMessage("OnReceiveAdInterstitial() Fired.");
      NextFrameCall.Add(() => this.InterstitialReadyChanged(true));
      this.currentLoadedErrors.Remove(AdType.Interstitial);
    }

    private void OnFailedToReceiveAdInterstitial(string error) {
      this.LogMessage("OnFailedToReceiveAdInterstitial() Fired. Error: " + error, true);
      NextFrameCall.Add(() => this.InterstitialReadyChanged(false));
      this.currentLoadedErrors[AdType.Interstitial] = error;
    }

    private void OnPresentScreenInterstitial() {
      this.LogMessage("OnPresentScreenInterstitial() Fired.");
      this.InterstitialShown();
    }

    /// <summary>
    /// The close event fires first; the deferred not-ready change then requests a new interstitial
    /// at once because the ready flag was still true.
    /// </summary>
    private void OnDismissScreenInterstitial() {
      this.LogMessage("OnDismissScreenInterstitial() Fired.");
      this.InterstitialClosed();
      NextFrameCall.Add(() => this.InterstitialReadyChanged(false));
    }

    private void OnLeaveApplicationInterstitial() {
      this.LogMessage("OnLeaveApplicationInterstitial() Fired.");
    }
  }
}
