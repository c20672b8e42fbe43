using System.IO;
using GoogleMobileAds.Api;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.ADS.Core;
using OBTAVEL.OBTAVELSettingsData;
using UnityEngine;
using Xunit;
using AdPosition = OBTAVEL.ADS.AdPosition;
using AdSize = OBTAVEL.ADS.AdSize;

public class AdsTests
{
	/// <summary>
	/// Written by the rewarded callbacks in ShowRewarded as "success" or "fail". It is set to null
	/// before a step so that a later callback can be seen writing it again.
	/// </summary>
	string result;
	/// <summary>
	/// Counts OnInterstitialClosed events. The handler is removed right after each check so that
	/// later steps don't add to the count.
	/// </summary>
	int closed;

	// The game's start on an empty scene, as the editor or a device runs it; returns what the engine prints.
	static StringWriter StartGame(bool editor)
	{
		Host.Reset();
		Host.IsEditor = editor;
		var output = new StringWriter();
		Host.Out = output;
		Host.RegisterScene("startup", () => { });
		Host.Start("startup");
		// The tests check ad readiness straight after this, so the half second of game time has to
		// cover the first loads.
		Host.Wait(0.5f);
		return output;
	}

	/// <summary>
	/// Returns whether an ad was shown. The outcome reaches result through the callbacks, either
	/// later or at once: the reloading case below writes "fail" during this call.
	/// </summary>
	bool ShowRewarded() => ManagerGoogle.TryShowRewardedVideoAd(() => result = "success", () => result = "fail", false, true);

	void Closed() => closed++;

	[Fact]
	public void SettingsTurnDemoIntoTestIdAndSkipUnknownParams()
	{
		// The test settings are swapped in only around Init and the shipped ones are put back
		// straight after. GetSettings then reads what Init kept.
		var shipped = OBTAVELSettings.settings.ads_provider_settings;
		OBTAVELSettings.settings.ads_provider_settings = new[] {
			new ProviderSettings("GOOGLEADS_BANNER_ID", "DEMO"), new ProviderSettings("NO_AD_ID", "DEMO"), new ProviderSettings("HOMEADS_REWARDED_ID", "HOME") };
		AdsSettings.Init();
		OBTAVELSettings.settings.ads_provider_settings = shipped;
		var values = AdsSettings.GetSettings(new[] { "GOOGLEADS_BANNER_ID", "NO_AD_ID", "HOMEADS_REWARDED_ID", "NOT_SET_ID" });
		// Of the four keys asked for, only the Google banner comes back, with DEMO turned into a
		// test id. The other two keys that were set are dropped, and so is the key that was never
		// set.
		Assert.Equal("ca-app-pub-3940256099942544/6300978111", values["GOOGLEADS_BANNER_ID"]);
		Assert.Single(values);
	}

	[Fact]
	public void EditorServesEveryAdThroughTheDummy()
	{
		StartGame(true);
		var dummy = Object.FindObjectOfType<DummyProvider>();
		// In the editor, the Home network reports an interstitial ready once start-up is done.
		Assert.True(AdEventsListener.GetAdReady(AdType.Interstitial)[AdNetwork.Home]);

		ManagerGoogle.ShowSmallBanner(false);
		// BOTTOM_LEFT goes in and the dummy reports BottomLeft, so the two position enums are
		// mapped on the way.
		ManagerGoogle.RefreshSmallBanner(AdPosition.BOTTOM_LEFT, AdSize.Standard_banner_320x50);
		Assert.True(dummy.banner_visible);
		Assert.Equal(AdPosition.BottomLeft, dummy.banner_position);
		ManagerGoogle.HideSmallBanner();
		Assert.False(dummy.banner_visible);

		ManagerGoogle.OnInterstitialClosed += Closed;
		Assert.True(ManagerGoogle.ShowInterstitial(false, true));
		// The assert checks that the dummy put up a Close button. Pressing it closes the ad and
		// raises OnInterstitialClosed once.
		Assert.True(Host.PressGUI("Close"));
		ManagerGoogle.OnInterstitialClosed -= Closed;
		Assert.Equal(1, closed);
		Assert.False(ManagerGoogle.ShowInterstitial(false, false)); // too soon after the last one

		Assert.True(ShowRewarded());
		Host.PressGUI("Complete");
		Assert.Equal("success", result);
		// A rewarded ad that was watched leaves Home without one until it reloads. The next try
		// therefore fails at once, and by 10.5 seconds later one is ready again.
		Assert.False(AdEventsListener.GetAdReady(AdType.Rewarded)[AdNetwork.Home]);
		Assert.False(ShowRewarded()); // reloading
		Assert.Equal("fail", result);
		Host.Wait(10.5f);
		Assert.True(ShowRewarded());
		// Clearing result shows that the "fail" written after Close comes from this ad: a rewarded
		// ad closed before Complete counts as a failure.
		result = null;
		Host.PressGUI("Close");
		Assert.Equal("fail", result);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DeviceServesAdsThroughTheProviders()
	{
		StringWriter output = StartGame(false);
		// On a device the banner comes from AdsHigh and the rewarded ad from GoogleAds. Both are
		// loaded within the half second that StartGame waits.
		Assert.True(AdEventsListener.GetAdReady(AdType.Banner)[AdNetwork.AdsHigh]);
		Assert.True(AdEventsListener.GetAdReady(AdType.Rewarded)[AdNetwork.GoogleAds]);

		ManagerGoogle.ShowSmallBanner(false);
		ManagerGoogle.RefreshSmallBanner(AdPosition.BOTTOM_RIGHT, AdSize.Standard_banner_320x50);
		ManagerGoogle.HideSmallBanner();
		// The banner is first shown at Bottom and only then moved. Carriage returns are stripped
		// so that the expected text matches whatever line ending the writer uses.
		Assert.Contains("ad: banner shown at Bottom\nad: banner moved to BottomRight\nad: banner hidden", output.ToString().Replace("\r", ""));

		ManagerGoogle.OnInterstitialClosed += Closed;
		Assert.True(ManagerGoogle.ShowInterstitial(false, true));
		Host.Wait(2.5f);
		ManagerGoogle.OnInterstitialClosed -= Closed;
		Assert.Equal(1, closed);

		Assert.True(ShowRewarded());
		Host.Wait(2.5f);
		Assert.Equal("success", result);
		// The extra half second lets the rewarded ad load again before it is shown a second time.
		Host.Wait(0.5f);
		Assert.True(ShowRewarded());
		// Closing this ad early through MobileAds calls the fail callback at once.
		MobileAds.CloseAd();
		Assert.Equal("fail", result);
		ManagerGoogle.RefreshSmallBanner(AdPosition.BOTTOM_RIGHT, AdSize.IAB_fullsize_banner_468x60); // a new size reloads the banner
		AdsInterop.OnAdsEnabled(false); // ads turned off while it loads: no banner is left to show
		Assert.False(AdsInterop.manager.IsAdLoaded(AdNetwork.AdsHigh, AdType.Banner));
		AdsInterop.OnAdsEnabled(true); // and on again: it loads once more
		Host.Wait(0.5f);
		Assert.True(AdsInterop.manager.IsAdLoaded(AdNetwork.AdsHigh, AdType.Banner));
		Assert.Empty(Host.Errors);
	}
}
