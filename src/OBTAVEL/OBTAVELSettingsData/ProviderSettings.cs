/*
 * One ad provider parameter and its value (an id, or a word AdsSettings resolves: DEMO, HOME,
 * DEMO_VIDEO, DEMO_OBTAVEL).
 */
namespace OBTAVEL.OBTAVELSettingsData {
	public class ProviderSettings {
		public string param;
		public string value;

		public ProviderSettings(string param, string value) {
			this.param = param;
			this.value = value;
		}
	}
}
