/*
 * Variant of GoogleAdsProvider reporting AdNetwork.mid_google and reading banner and interstitial
 * IDs from its own keys; GetRewardedParam is private, so rewarded still uses the base key.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
	public class MidGoogleAdsProvider : GoogleAdsProvider
	{
		const string banner_param = "MIDGAD_BANNER_ID";
		const string interstitial_param = "MIDGAD_INTERSTITIAL_ID";
	
		string[] necessary_params = new string[]
		{
			banner_param,
			interstitial_param
		};
	
		public override AdNetwork GetNetworkType()
		{
			return AdNetwork.mid_google;
		}
	
		protected override string GetBannerParam()
		{
			return banner_param;
		}
	
		protected override string GetInterstitialParam()
		{
			return interstitial_param;
		}
		
		public override string[] GetNecessaryParams()
		{
			return necessary_params;
		}
	}
}
