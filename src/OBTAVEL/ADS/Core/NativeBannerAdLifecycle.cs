/*
 * The native (320x80) banner's lifecycle.
 */
namespace OBTAVEL.ADS.Core {
	/// <summary>
	/// Each call goes through ManagerGoogle to AdsInterop's native On... calls; Refresh always
	/// sends the fixed 320x80 size, so only the position varies.
	/// </summary>
	public class NativeBannerAdLifecycle : BannerAdLifecycle {
		protected override void Show(bool use_home_ads) {
			ManagerGoogle.ShowNativeBanner(use_home_ads);
		}

		protected override void Hide() {
			ManagerGoogle.HideNativeBanner();
		}

		protected override void Refresh(AdPosition pos) {
			ManagerGoogle.RefreshNativeBanner(pos, AdSize.Native_banner_minimal_320x80);
		}
	}
}
