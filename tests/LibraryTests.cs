/*
 * Runs a full load, show and close cycle through two ad providers and checks both the provider's
 * events and the printed log. Cycle subscribes to every interstitial and rewarded event and maps
 * each given id to "test-" plus that id in the settings. It then initialises, asks IsAdLoaded
 * once, waits 0.2 s and requires the ad to be loaded before showing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.ADS.TargetAd;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	// Loads, shows and lets the ad close by itself through the stand-in services.
	static void Cycle(IAdProvider p, AdType type, params string[] ids)
	{
		Host.Reset();
		var output = new StringWriter();
		Host.Out = output;
		var log = new List<string>();
		p.OnInterstitialShown += () => log.Add("shown");
		p.OnInterstitialClosed += () => log.Add("closed");
		p.OnRewardedShown += () => log.Add("shown");
		p.OnRewardedCompleted += () => log.Add("completed");
		p.OnRewardedClosed += () => log.Add("closed");
		var settings = new Dictionary<string, string>();
		foreach (string id in ids) settings[id] = "test-" + id;
		p.Init(true, true, true, true, settings);
		p.IsAdLoaded(type);
		Host.Wait(0.2f);
		Assert.True(p.IsAdLoaded(type));
		if (type == AdType.Rewarded) p.ShowRewardedAd(); else p.ShowInterstitialAd();
		Host.Wait(3f);
		string kind = type == AdType.Rewarded ? "rewarded" : "interstitial";
		// A rewarded ad must report shown, completed and closed in that order. An interstitial
		// reports only shown and then closed.
		Assert.Equal(type == AdType.Rewarded ? new[] { "shown", "completed", "closed" } : new[] { "shown", "closed" }, log);
		Assert.Contains("ad: " + kind + " shown\nad: " + kind + " closed", output.ToString().Replace("\r", ""));
		Assert.Empty(Host.Errors);
		// Restores console output, because Host.Out was replaced at the top.
		Host.Out = Console.Out;
	}

	[Fact]
	public void NeatPlugInterstitialShowsAndCloses() =>
		Cycle(new NeatPlugProvider(), AdType.Interstitial, "NEATPLUG_BANNER_ID", "NEATPLUG_INTERSTITIAL_ID");

	[Fact]
	public void TargetRewardedCompletesAndCloses() =>
		Cycle(new OBTAVELTargetProvider(), AdType.Rewarded);
}
