// Stand-in for NeatPlug's AdmobAdAgent (the component through whose static events the AdMob plugin reports).
using UnityEngine;

public class AdmobAdAgent : MonoBehaviour
{
	// Named as OBTAVEL.ADS.AdPosition's members, which the by-name conversion reads.
	public enum AdLayout { Top, TopLeft, TopRight, Left, Center, Right, BottomCenter, BottomLeft, BottomRight,
		Bottom = BottomCenter, BOTTOM_CENTER = BottomCenter, BOTTOM_LEFT = BottomLeft, BOTTOM_RIGHT = BottomRight }

	public delegate void OnReceiveAd_Delegate();
	public delegate void OnFailedToReceiveAd_Delegate(string err);
	public delegate void OnReceiveAdInterstitial_Delegate();
	public delegate void OnFailedToReceiveAdInterstitial_Delegate(string err);
	public delegate void OnPresentScreenInterstitial_Delegate();
	public delegate void OnDismissScreenInterstitial_Delegate();
	public delegate void OnAdShown_Delegate();
	public delegate void OnAdHidden_Delegate();
	public delegate void OnLeaveApplicationInterstitial_Delegate();
	public delegate void OnLeaveApplication_Delegate();

	public static event OnReceiveAd_Delegate OnReceiveAd;
	public static event OnFailedToReceiveAd_Delegate OnFailedToReceiveAd;
	public static event OnReceiveAdInterstitial_Delegate OnReceiveAdInterstitial;
	public static event OnFailedToReceiveAdInterstitial_Delegate OnFailedToReceiveAdInterstitial;
	public static event OnPresentScreenInterstitial_Delegate OnPresentScreenInterstitial;
	public static event OnDismissScreenInterstitial_Delegate OnDismissScreenInterstitial;
	public static event OnAdShown_Delegate OnAdShown;
	public static event OnAdHidden_Delegate OnAdHidden;
#pragma warning disable CS0067, CS0414 // nobody taps an ad here
	public static event OnLeaveApplicationInterstitial_Delegate OnLeaveApplicationInterstitial;
	public static event OnLeaveApplication_Delegate OnLeaveApplication;
#pragma warning restore CS0067, CS0414

	internal static void Reset()
	{
		OnReceiveAd = null; OnFailedToReceiveAd = null; OnReceiveAdInterstitial = null; OnFailedToReceiveAdInterstitial = null; OnAdShown = null;
		OnPresentScreenInterstitial = null; OnDismissScreenInterstitial = null; OnAdHidden = null; OnLeaveApplicationInterstitial = null; OnLeaveApplication = null;
	}

	// What the native side would send to the agent; error null means success.
	internal static void BannerLoaded(string error) { if (error == null) OnReceiveAd?.Invoke(); else OnFailedToReceiveAd?.Invoke(error); }
	internal static void InterstitialLoaded(string error) { if (error == null) OnReceiveAdInterstitial?.Invoke(); else OnFailedToReceiveAdInterstitial?.Invoke(error); }
	internal static void BannerShown(bool shown) { if (shown) OnAdShown?.Invoke(); else OnAdHidden?.Invoke(); }
	internal static void InterstitialShown(bool shown) { if (shown) OnPresentScreenInterstitial?.Invoke(); else OnDismissScreenInterstitial?.Invoke(); }
}
