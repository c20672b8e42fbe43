/*
 * Holds the key/value ad settings read from OBTAVELSettings and hands each provider the subset it
 * asks for. Init copies every non-empty configured pair into InitialParams. GetSettings later
 * looks up requested names there and runs each value through CheckForCanstants, which swaps the
 * placeholder words DEMO, HOME, DEMO_VIDEO and DEMO_OBTAVEL for a built-in ad unit chosen by the
 * param's AdType. Init must run before GetSettings, otherwise every lookup misses. The class also
 * carries PlayerPrefs helpers and ReadFromString extensions that change a value only when parsing
 * succeeds.
 */
using System.Collections.Generic;
using OBTAVEL.OBTAVELSettingsData;
using UnityEngine;

namespace OBTAVEL.ADS {
	public static class AdsSettings {
		///<summary>Initial provider settings</summary>
		static Dictionary<string, string> InitialParams = new Dictionary<string, string>();
		/// <summary>
		/// Built-in ad unit ids returned in place of placeholder values; the placeholder word picks
		/// the set, and the param's AdType picks the entry.
		/// </summary>
		const string DEMO_HOME_BANNER			= "ca-app-pub-0000000000000000/0000000001";
		const string DEMO_HOME_INTERSTITIAL		= "ca-app-pub-0000000000000000/0000000002";
		const string DEMO_ADMOB_BANNER			= "ca-app-pub-3940256099942544/6300978111";
		const string DEMO_ADMOB_INTERSTITIAL	= "ca-app-pub-3940256099942544/1033173712";
		const string DEMO_ADMOB_REWARDED		= "ca-app-pub-3940256099942544/5224354917";
		const string DEMO_ADMOB_NATIVE			= "ca-app-pub-3940256099942544/2247696110";
		const string DEMO_ADMOB_INTERSTITIAL_VIDEO	= "ca-app-pub-3940256099942544/8691691433";
		const string DEMO_ADMOB_NATIVE_VIDEO	= "ca-app-pub-3940256099942544/1044960115";

		const string DEMO_OBTAVEL_INTERSTITIAL		= "ca-app-pub-0000000000000001/0000000003";
		const string DEMO_OBTAVEL_BANNER			= "ca-app-pub-0000000000000001/0000000004";
		const string DEMO_OBTAVEL_REWARDED			= "ca-app-pub-0000000000000001/0000000005";

		#region	Listener //////////////////////////////////////////////////////////////

		/// <summary>
		/// Returns val unchanged unless it is exactly one of the four placeholder words; a null or
		/// empty val is returned as is.
		/// </summary>
		static string CheckForCanstants(string param, string val) {
			if (!string.IsNullOrEmpty(val)) {
				switch (val) {
					case "DEMO":
						val = GetDemoSettings(param);
						break;
					case "HOME":
						val = GetDemoHomeSettings(param);
						break;
					case "DEMO_VIDEO":
						val = GetDemoVideoSettings(param);
						break;
					case "DEMO_OBTAVEL":
						val = GetDemoOBTAVELSettings(param);
						break;
				}
			}
			return val;
		}

		/// <summary>
		/// Each Get*Settings maps the AdType that ProviderParams reports for the param to one
		/// constant and returns null for any type outside its switch: the DEMO_VIDEO set has no
		/// banner, and HOME covers only interstitial and banner.
		/// </summary>
		static string GetDemoSettings(string param_name) {
			switch (ProviderParams.GetType(param_name)) {
				case AdType.Interstitial:	return DEMO_ADMOB_INTERSTITIAL;
				case AdType.Banner: 		return DEMO_ADMOB_BANNER;
				case AdType.Rewarded: 		return DEMO_ADMOB_REWARDED;
				case AdType.Native: 		return DEMO_ADMOB_NATIVE;
			}
			return null;
		}

		static string GetDemoVideoSettings(string param_name) {
			switch (ProviderParams.GetType(param_name)) {
				case AdType.Interstitial:	return DEMO_ADMOB_INTERSTITIAL_VIDEO;
				case AdType.Rewarded: 		return DEMO_ADMOB_REWARDED;
				case AdType.Native: 		return DEMO_ADMOB_NATIVE_VIDEO;
			}
			return null;
		}

		static string GetDemoHomeSettings(string param_name) {
			switch (ProviderParams.GetType(param_name)) {
				case AdType.Interstitial: 	return DEMO_HOME_INTERSTITIAL;
				case AdType.Banner: 		return DEMO_HOME_BANNER;
			}
			return null;
		}

		static string GetDemoOBTAVELSettings(string param_name) {
			switch (ProviderParams.GetType(param_name)) {
				case AdType.Interstitial:	return DEMO_OBTAVEL_INTERSTITIAL;
				case AdType.Banner: 		return DEMO_OBTAVEL_BANNER;
				case AdType.Rewarded: 		return DEMO_OBTAVEL_REWARDED;
			}
			return null;
		}

		#endregion //////////////////////////////////////////////////////////////
		#region	Initialisation and logic //////////////////////////////////////////////////////////////

		public static void Init() {
			LogMessage("AdsSettings initializing");
			LoadInitialParams();
		}

		/// <summary>
		/// Later entries with the same param overwrite earlier ones. Entries with a null or empty
		/// value are skipped, so those params count as unconfigured and GetSettings logs them as
		/// missing. Nothing is cleared first, so a second call merges over the first.
		/// </summary>
		static void LoadInitialParams() {
			var params_array = OBTAVELSettings.settings.ads_provider_settings;
			if (params_array != null) {
				for(int i = 0; i < params_array.Length; i++) {
					if (!string.IsNullOrEmpty(params_array[i].value)) {
						InitialParams[params_array[i].param] = params_array[i].value;
					}
				}
			}
		}

		static void LogMessage(string message, bool error = false) {
			OBTAVEL.AdsManager.LogMessage("AdsSettings: " + message, error);
		}

		#endregion
		#region External access //////////////////////////////////////////////////////////////

		public static AdNetwork[] GetProvidersList() {
			return OBTAVELSettings.settings.providers_order;
		}

		///<summary>Get initial settings</summary>
		public static Dictionary<string, string> GetSettings(string[] _params) {
			// Only params whose resolved value is non-null and non-empty are added, so callers
			// must treat absent keys as unset. Example: a banner-type param stored as HOME yields
			// DEMO_HOME_BANNER, while the same param stored as DEMO_VIDEO resolves to null and is
			// left out. A name repeated in _params makes Add throw.
			var stored = new Dictionary<string, string>();
			for (int i = 0; i < _params.Length; i++) {
				var param = _params[i];
				string value = null;
				if (InitialParams.TryGetValue(param, out value)) {
					value = CheckForCanstants(param, value);
					if (!string.IsNullOrEmpty(value)) { stored.Add(_params[i], value); }
				} else {
					LogMessage("no settings found for param " + param, false);
				}
			}
			return stored;
		}

		#endregion

		#region Helpers //////////////////////////////////////////////////////////////

		static string GetLocalParam(string key) {
			return PlayerPrefs.GetString(key, string.Empty);
		}

		/// <summary>
		/// Writes the value to the log and to PlayerPrefs, then calls NextFrameCall.SavePrefs.
		/// </summary>
		static void SetLocalParam(string key, string value) {
			LogMessage("Setting param " + key + " = " + value);
			PlayerPrefs.SetString(key, value);
			NextFrameCall.SavePrefs();
		}

		/// <summary>
		/// Each ReadFromString overload leaves target untouched when val is null, empty or not
		/// parseable, so the caller's prior value acts as the default; float.TryParse already fails
		/// on null or empty, so this overload has no separate check.
		/// </summary>
		public static void ReadFromString(this ref float target, string val) {
			if (float.TryParse(val, out var parsed)) {
				target = parsed;
			}
		}

		public static void ReadFromString(this ref bool target, string val) {
			if (!string.IsNullOrEmpty(val) && bool.TryParse(val, out var parsed)) {
				target = parsed;
			}
		}

		public static void ReadFromString(this ref int target, string val) {
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out var parsed)) {
				target = parsed;
			}
		}
		#endregion
	}
}
