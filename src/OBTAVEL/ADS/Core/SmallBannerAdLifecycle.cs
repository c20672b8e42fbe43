/*
 * The small (320x50) banner's lifecycle.
 */
namespace OBTAVEL.ADS.Core {
	public class SmallBannerAdLifecycle : BannerAdLifecycle {
		protected override void Show(bool use_home_ads) {
			ManagerGoogle.ShowSmallBanner(use_home_ads);
		}

		protected override void Hide() {
			ManagerGoogle.HideSmallBanner();
		}

		protected override void Refresh(AdPosition pos) {
			// Every refresh sends the fixed 320x50 standard size with the position the base class
			// chose: the override first, else its own.
			ManagerGoogle.RefreshSmallBanner(pos, AdSize.Standard_banner_320x50);
		}
	}
}
