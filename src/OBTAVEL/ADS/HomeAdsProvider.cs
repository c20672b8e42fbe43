/*
 * Variant of GoogleAdsProvider reporting AdNetwork.home and reading banner and interstitial IDs
 * from its own keys; GetRewardedParam is private, so rewarded still uses the base key.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
	public class HomeAdsProvider : GoogleAdsProvider
	{
		const string banner_param = "HOMEADS_BANNER_ID";
		const string interstitial_param = "HOMEADS_INTERSTITIAL_ID";
	
		string[] necessary_params = new string[]
		{
			banner_param,
			interstitial_param
		};
		public override AdNetwork GetNetworkType()
		{
			return AdNetwork.home;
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
