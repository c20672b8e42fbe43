/*
 * The application's fixed names: its alias (package id) and its store page.
 */
namespace OBTAVEL {
	public static class ConstSettings {
		public static string GetApplicationAlias() {
			return "com.example.carnivalapp";
		}

		public static string GetApplicationMarketURL() {
			return "market://details?id=" + GetApplicationAlias();
		}
	}
}
