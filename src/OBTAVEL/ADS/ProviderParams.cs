/*
 * Provider parameters are named after the ad they configure (GOOGLEADS_BANNER_ID,
 * HOMEADS_INTERSTITIAL_ID, ...); GetType reads that ad type from the name.
 */
namespace OBTAVEL.ADS {
	public static class ProviderParams {
		static readonly AdType[] types = { AdType.Banner, AdType.Interstitial, AdType.Rewarded, AdType.Native };

		public static AdType GetType(string param) {
			for (int i = 0; i < types.Length; i++) {
				if (param.Contains(types[i].ToString().ToUpperInvariant())) { return types[i]; }
			}
			return AdType.None;
		}
	}
}
