// Stand-in for the TargetAd in-house ad SDK's Unity layer (OBTAVEL.ADS.TargetAd.Unity): a plain ad service.
// Request answers OnLoaded(-1) on the coming frame; a shown ad closes by itself after 2 s of game time, a rewarded
// one completing first; InterstitialListener.CloseAd() closes the ad on screen at once, uncompleted. Prints "ad: ...".
using System;
using UnityEngine;

namespace OBTAVEL.ADS.TargetAd.Unity
{
	public interface IInterstitialProvider
	{
		void OnLoaded(int error_code); // -1: loaded
		void OnShown();
		void OnClosed();
		void OnClicked();
	}

	public interface IRewardedProvider
	{
		void OnLoaded(int error_code); // -1: loaded
		void OnShown();
		void OnClosed();
		void OnCompleted();
		void OnClicked();
	}

	public class InterstitialListener
	{
		const float ShowSeconds = 2f;
		static InterstitialListener showing;
		readonly string kind;
		readonly Action<int> loaded_cb;
		readonly Action shown_cb, closed_cb, completed_cb;
		bool loaded;

		// server_params: the game's own OBTAVEL.ADS.TargetAd.ServerParams; the stand-in serves every request alike.
		public InterstitialListener(IInterstitialProvider p, object server_params)
		{
			kind = "interstitial"; loaded_cb = p.OnLoaded; shown_cb = p.OnShown; closed_cb = p.OnClosed;
		}

		public InterstitialListener(IRewardedProvider p, object server_params)
		{
			kind = "rewarded"; loaded_cb = p.OnLoaded; shown_cb = p.OnShown; closed_cb = p.OnClosed; completed_cb = p.OnCompleted;
		}

		public void Request() => Host.Later(0f, () => { loaded = true; loaded_cb(-1); });

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded || showing != null) return;
			showing = this;
			Host.Print("ad: " + kind + " shown");
			shown_cb();
			Host.Later(ShowSeconds, () => Close(true));
		}

		// The user closes the ad on screen now: a rewarded one so closed is not completed.
		public static void CloseAd() => showing?.Close(false);

		void Close(bool finished)
		{
			if (showing != this) return;
			showing = null;
			loaded = false;
			if (finished) completed_cb?.Invoke();
			Host.Print("ad: " + kind + " closed");
			closed_cb();
		}

		static InterstitialListener() { Host.OnReset += () => showing = null; }
	}
}
