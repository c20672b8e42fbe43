/*
 * The settings the game ships with: ad providers in the order they are asked and their ids, the
 * store's products, analytics and notification look; isUnlockedProgress is kept in PlayerPrefs
 * ("UnlockedProgress").
 */
using OBTAVEL.ADS;
using OBTAVEL.OBTAVELSettingsData;
using UnityEngine;

namespace OBTAVEL {
	public class OBTAVELSettings {
		/// <summary>
		/// One shared instance that other code reads directly; for example,
		/// BillingManagerBase.GetPropertyByName walks its products_SKU.
		/// </summary>
		public static OBTAVELSettings settings = new OBTAVELSettings();

		public AdNetwork[] providers_order = { AdNetwork.AdsHigh, AdNetwork.AdsMid, AdNetwork.GoogleAds, AdNetwork.NeatPlug, AdNetwork.Home };
		/// <summary>
		/// Each param name carries its ad type for ProviderParams.GetType. For example,
		/// HIGHGAD_BANNER_ID contains BANNER, so it yields AdType.Banner. A name containing none of
		/// the four type words yields None.
		/// </summary>
		public ProviderSettings[] ads_provider_settings = {
			new ProviderSettings("HIGHGAD_BANNER_ID", "DEMO"),
			new ProviderSettings("HIGHGAD_INTERSTITIAL_ID", "DEMO_VIDEO"),
			new ProviderSettings("MIDGAD_BANNER_ID", "DEMO_OBTAVEL"),
			new ProviderSettings("MIDGAD_INTERSTITIAL_ID", "DEMO_OBTAVEL"),
			new ProviderSettings("GOOGLEADS_BANNER_ID", "DEMO"),
			new ProviderSettings("GOOGLEADS_INTERSTITIAL_ID", "DEMO"),
			new ProviderSettings("GOOGLEADS_REWARDED_ID", "DEMO"),
			new ProviderSettings("NEATPLUG_BANNER_ID", "DEMO"),
			new ProviderSettings("NEATPLUG_INTERSTITIAL_ID", "DEMO"),
			new ProviderSettings("HOMEADS_BANNER_ID", "HOME"),
			new ProviderSettings("HOMEADS_INTERSTITIAL_ID", "HOME")
		};
		public bool experimental_logic;
		public bool ads_manager_debug;
		public ProductSKU[] products_SKU = { new ProductSKU("com.example.carnivalapp.full") };
		public string analytics_id = "UA-000000-1";
		public int popul_notify_style;
		public string popul_notify_background_res = "notify_background";

		public static bool isUnlockedProgress {
			get { return PlayerPrefs.GetInt("UnlockedProgress", 0) == 1; }
			// Setting the flag stores 1 or 0 at once and defers the disk write to the next frame
			// through NextFrameCall. Reads before that write already see the new value.
			set { PlayerPrefs.SetInt("UnlockedProgress", value ? 1 : 0); NextFrameCall.SavePrefs(); }
		}
	}
}
