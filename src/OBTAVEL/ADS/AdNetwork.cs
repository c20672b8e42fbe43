/*
 * The ad networks a provider reports as its own; each joined pair is one network under the name the
 * settings and the manager use and the name its provider uses. None (255) is "no network".
 */
namespace OBTAVEL.ADS {
	public enum AdNetwork {
		Home,
		home = Home,
		GoogleAds,
		google = GoogleAds,
		AdsHigh,
		high_google = AdsHigh,
		AdsMid,
		mid_google = AdsMid,
		NeatPlug,
		AdMob = NeatPlug,
		GBTeam,
		None = 255
	}
}
