/*
 * The kinds of ad a provider serves; None is the kind of a parameter that names no ad.
 */
namespace OBTAVEL.ADS {
	public enum AdType {
		None,
		Banner,
		Interstitial,
		Rewarded,
		Native
	}
}
