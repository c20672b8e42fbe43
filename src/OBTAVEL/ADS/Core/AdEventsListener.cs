/*
 * Keeps, per ad type, whether each network last reported an ad available, and passes every report
 * on through OnAdEvent.
 */
using System;
using System.Collections.Generic;

namespace OBTAVEL.ADS.Core {
	public static class AdEventsListener {
		static readonly Dictionary<AdType, Dictionary<AdNetwork, bool>> ad_ready = new Dictionary<AdType, Dictionary<AdNetwork, bool>>();

		public static event Action<AdNetwork, AdType, bool> OnAdEvent;

		public static Dictionary<AdNetwork, bool> GetAdReady(AdType type) {
			if (!ad_ready.TryGetValue(type, out var networks)) {
				ad_ready[type] = networks = new Dictionary<AdNetwork, bool>();
			}
			return networks;
		}

		internal static void AdEvent(AdNetwork net, AdType type, bool is_ready) {
			GetAdReady(type)[net] = is_ready;
			OnAdEvent?.Invoke(net, type, is_ready);
		}
	}
}
