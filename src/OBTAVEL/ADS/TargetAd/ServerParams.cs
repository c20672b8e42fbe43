/*
 * The request parameters OBTAVELTargetProvider hands to each TargetAd InterstitialListener; the
 * in-house server takes its defaults, so there are none to set.
 */
namespace OBTAVEL.ADS.TargetAd {
	public class ServerParams {
	}
}
