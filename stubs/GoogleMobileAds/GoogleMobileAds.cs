// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): a plain ad service. LoadAd reports
// OnAdLoaded on the coming frame; a full-screen ad shown stays 2 s of game time, then a rewarded
// video rewards, and the ad closes (MobileAds.CloseAd() closes it at once, unrewarded). Shows and hides print "ad: ...".
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(0, 0);
		public int Width { get; }
		public int Height { get; }
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	// The stand-in serves the same ad whatever the request asks.
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddExtra(string key, string value) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

	public class Reward : EventArgs { }

	public static class MobileAds
	{
		internal const float ShowSeconds = 2f;
		internal static AdBase showing;

		/// <summary>
		/// Does nothing here; in the plugin it sets whether the iOS app pauses while a full-screen
		/// ad is on screen.
		/// </summary>
		public static void SetiOSAppPauseOnBackground(bool pause) { }

		// The user closes the full-screen ad on screen now; a rewarded video closed so gives no reward.
		public static void CloseAd() => showing?.Close(false);

		static MobileAds() { Host.OnReset += () => { showing = null; RewardBasedVideoAd.instance = null; }; }
	}

	public abstract class AdBase
	{
#pragma warning disable CS0067 // nothing fails to load, nobody leaves the app
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067
		protected readonly string kind;
		protected bool loaded, destroyed;

		internal AdBase(string kind) { this.kind = kind; }

		protected void Load() => Host.Later(0f, () =>
		{
			if (destroyed) return;
			loaded = true;
			Changed();
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		});

		public bool IsLoaded() => loaded;
		/// <summary>
		/// A fixed name here; the plugin returns the class name of the mediation adapter that
		/// served the loaded ad.
		/// </summary>
		public string MediationAdapterClassName() => "GoogleMobileAds.Stand-in";

		public virtual void Show()
		{
			if (!loaded || MobileAds.showing != null) return;
			MobileAds.showing = this;
			Host.Print("ad: " + kind + " shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Started();
			Host.Later(MobileAds.ShowSeconds, () => Close(true));
		}

		internal void Close(bool finished)
		{
			if (MobileAds.showing != this) return;
			MobileAds.showing = null;
			loaded = false;
			if (finished) Finished();
			Host.Print("ad: " + kind + " closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
			Changed();
		}

		protected virtual void Changed() { }
		protected virtual void Started() { }
		protected virtual void Finished() { }
	}

	public class BannerView : AdBase
	{
		AdPosition position;
		/// <summary>
		/// visible starts false, so a banner here appears only after Show, while the plugin's
		/// banner shows itself once it has loaded.
		/// </summary>
		bool visible, shown;

		public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner") { this.position = position; }

		public void LoadAd(AdRequest request) => Load();
		public override void Show() { visible = true; Changed(); }
		public void Hide() { visible = false; Changed(); }

		public void SetPosition(AdPosition position)
		{
			this.position = position;
			if (shown) Host.Print("ad: banner moved to " + position);
		}

		protected override void Changed()
		{
			if (shown == (visible && loaded)) return;
			shown = !shown;
			Host.Print(shown ? "ad: banner shown at " + position : "ad: banner hidden");
		}
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId) : base("interstitial") { }
		public void LoadAd(AdRequest request) => Load();
	}

	public class RewardBasedVideoAd : AdBase
	{
		internal static RewardBasedVideoAd instance; // a fresh one after Host.Reset
		public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		RewardBasedVideoAd() : base("rewarded") { }

		public void LoadAd(AdRequest request, string adUnitId) => Load();
		protected override void Started() => OnAdStarted?.Invoke(this, EventArgs.Empty);
		protected override void Finished() => OnAdRewarded?.Invoke(this, new Reward());
	}
}
