// Stand-in for NeatPlug's AdMob plugin (AdmobAd): a plain ad service reporting through AdmobAdAgent's static events.
// Loads answer on the coming frame (a failure until Init got the ad unit ids); a shown interstitial closes by itself
// after 2 s of game time. Shows and hides print "ad: ...".
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { Universal_Banner_320x50, Universal_SmartBanner, Tablets_IAB_Banner_468x60,
		Tablets_IAB_LeaderBoard_728x90, Tablets_IAB_MRect_300x250, Tablets_IAB_SkyScraper_160x600 }

	// Named as OBTAVEL.ADS.AdPosition's members, which the by-name conversion reads; Bottom_Centered is the default.
	public enum AdLayout { Top, TopLeft, TopRight, Left, Center, Right, Bottom_Centered, BottomLeft, BottomRight,
		Bottom = Bottom_Centered, BottomCenter = Bottom_Centered, BOTTOM_CENTER = Bottom_Centered, BOTTOM_LEFT = BottomLeft, BOTTOM_RIGHT = BottomRight }

	public enum TagForChildrenDirectedTreatment { No, Yes }

	const float ShowSeconds = 2f;
	static AdmobAd instance = new AdmobAd(); // a fresh one after Host.Reset
	bool initialised, banner_loaded, banner_visible, banner_shown, interstitial_loaded, interstitial_showing;
	string banner_place;

	public static AdmobAd Instance() => instance;

	/// <summary>
	/// The ad unit ids are dropped, and loads here only check that Init ran, whereas the plugin
	/// requests its ads for these ids.
	/// </summary>
	public void Init(string bannerAdUnitId, string interstitialAdUnitId) { initialised = true; }

	public Vector2 GetAdSizeInPixels(BannerAdType type)
	{
		switch (type)
		{
			case BannerAdType.Universal_SmartBanner: return new Vector2(Screen.width, 50);
			case BannerAdType.Tablets_IAB_Banner_468x60: return new Vector2(468, 60);
			case BannerAdType.Tablets_IAB_LeaderBoard_728x90: return new Vector2(728, 90);
			case BannerAdType.Tablets_IAB_MRect_300x250: return new Vector2(300, 250);
			case BannerAdType.Tablets_IAB_SkyScraper_160x600: return new Vector2(160, 600);
			default: return new Vector2(320, 50);
		}
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout, Vector2 offset, bool hide, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagging) =>
		LoadBanner(layout.ToString(), hide);

	public void LoadBannerAd(BannerAdType type, int x, int y, bool hide, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagging) =>
		LoadBanner(x + "," + y, hide);

	void LoadBanner(string place, bool hide)
	{
		banner_place = place;
		banner_loaded = false;
		banner_visible = !hide;
		BannerChanged();
		Host.Later(0f, () =>
		{
			banner_loaded = initialised;
			BannerChanged();
			AdmobAdAgent.BannerLoaded(initialised ? null : "AdmobAd is not initialised");
		});
	}

	public void RepositionBannerAd(AdLayout layout)
	{
		banner_place = layout.ToString();
		if (banner_shown) Host.Print("ad: banner moved to " + banner_place);
	}

	public void ShowBannerAd() { banner_visible = true; BannerChanged(); }
	public void HideBannerAd() { banner_visible = false; BannerChanged(); }

	void BannerChanged()
	{
		if (banner_shown == (banner_visible && banner_loaded)) return;
		banner_shown = !banner_shown;
		Host.Print(banner_shown ? "ad: banner shown at " + banner_place : "ad: banner hidden");
		AdmobAdAgent.BannerShown(banner_shown);
	}

	public void LoadInterstitialAd(bool testMode, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagging) =>
		Host.Later(0f, () =>
		{
			interstitial_loaded = initialised;
			AdmobAdAgent.InterstitialLoaded(initialised ? null : "AdmobAd is not initialised");
		});

	public void ShowInterstitialAd()
	{
		if (!interstitial_loaded || interstitial_showing) return;
		interstitial_showing = true;
		Host.Print("ad: interstitial shown");
		AdmobAdAgent.InterstitialShown(true);
		Host.Later(ShowSeconds, () =>
		{
			interstitial_showing = interstitial_loaded = false;
			Host.Print("ad: interstitial closed");
			AdmobAdAgent.InterstitialShown(false);
		});
	}

	static AdmobAd() { Host.OnReset += () => { instance = new AdmobAd(); AdmobAdAgent.Reset(); }; }
}
